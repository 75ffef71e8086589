/*
 * Holds the selections for a data migration as lists of view models, plus three boolean flags.
 * Every member is a plain get/set property except PropertyMappingDict, which reads PropertyMapping
 * once, builds a lookup keyed by Code and caches it. PropertyMapping must therefore be assigned
 * before the dictionary is first read.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcMigrationDatenFinal
    {
        private List<NcQryGroupsVM> mEigenschaftFilter;
        public List<NcQryGroupsVM> ItemPropertyFilter
        {
            get { return mEigenschaftFilter; }
            set { mEigenschaftFilter = value; }

        }

        private List<NcItemGroupsVM> mItemGroupFilter;
        public List<NcItemGroupsVM> ItemGroupFilter
        {
            get { return mItemGroupFilter; }
            set { mItemGroupFilter = value; }

        }

        private List<NcFieldMappingVM> mFieldMapping;
        public List<NcFieldMappingVM> FieldMapping
        {
            get { return mFieldMapping; }
            set { mFieldMapping = value; }
        }

        private List<NcKundengruppeVM> mPriceMapping;
        public List<NcKundengruppeVM> PriceMapping
        {
            get { return mPriceMapping; }
            set { mPriceMapping = value; }
        }

        /// <summary>
        /// Cache for PropertyMappingDict. The PropertyMapping setter never clears it, so replacing
        /// the list after the first read leaves the dictionary built from the old list.
        /// </summary>
        private Dictionary<string, NcEigenschaftVM> mPropertyMappingDict;
        public Dictionary<string, NcEigenschaftVM> PropertyMappingDict
        {
            get
            {
                // The dictionary is built only on the first read. A null PropertyMapping at that
                // point makes the foreach throw.
                if (mPropertyMappingDict == null)
                {
                    mPropertyMappingDict = new Dictionary<string, NcEigenschaftVM>();
                    foreach (var eig in PropertyMapping)
                    {
                        // Entries without a Code are skipped, since a dictionary cannot take a
                        // null key.
                        if (eig.Code != null)
                        {
                            // The first entry wins on a duplicate Code. For example, codes "A",
                            // "A" and null give one key "A", mapped to the first entry.
                            if (!mPropertyMappingDict.ContainsKey(eig.Code))
                            {
                                mPropertyMappingDict.Add(eig.Code, eig);
                            }
                        }
                    }
                }
                return mPropertyMappingDict;
            }
        }


        private List<NcEigenschaftVM> mPropertyMapping;
        public List<NcEigenschaftVM> PropertyMapping
        {
            get { return mPropertyMapping; }
            set { mPropertyMapping = value; }
        }

        private List<NcUserFieldSelectionVM> mImageMapping;
        public List<NcUserFieldSelectionVM> ImageMapping
        {
            get { return mImageMapping; }
            set { mImageMapping = value; }
        }

        private List<NcUserFieldSelectionVM> mDocumentMapping;
        public List<NcUserFieldSelectionVM> DocumentMapping
        {
            get { return mDocumentMapping; }
            set { mDocumentMapping = value; }
        }

        private List<NcPlatformSelectionVM> mPlatformMapping;
        public List<NcPlatformSelectionVM> PlatformMapping
        {
            get { return mPlatformMapping; }
            set { mPlatformMapping = value; }
        }

        private List<NcLanguageSelectionVM> mLanguageMapping;
        public List<NcLanguageSelectionVM> LanguageMapping
        {
            get { return mLanguageMapping; }
            set { mLanguageMapping = value; }
        }

        /// <summary>
        /// These are independent flags. Nothing in this class links them to each other or to the
        /// lists.
        /// </summary>
        public bool Insert { get; set; }
        public bool Update { get; set; }

        public bool FehlendeBilder { get; set; }


    }
}
