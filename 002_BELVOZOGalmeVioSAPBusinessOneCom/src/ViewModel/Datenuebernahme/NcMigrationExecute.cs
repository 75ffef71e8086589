/*
 * Loads rows for the item master, manufacturers and the NCITEM and NCPROPERTY tables on first
 * request, caches each result, and offers string-keyed dictionaries over them for lookups. Each
 * list property creates a table reader bound to mSQLAnbieter and calls GetAllPaginated only while
 * its backing field is null. The provider held at that moment decides the source, and later reads
 * reuse the cached rows. Each dictionary property fills itself once from its matching list
 * property, which triggers that load if needed. Rows with a null key are skipped, and for a
 * repeated key only the first row is kept; since a dictionary is built only once, rows added to
 * its list afterwards are not found through it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using SAPbouiCOM;
using SAPbobsCOM;
using DateTime = System.DateTime;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        #region Private Properties

        /// <summary>
        /// Provider passed to every table reader the list getters create. Each list is loaded with
        /// whatever this field holds at that list's first read, and replacing it later does not
        /// reload lists already cached.
        /// </summary>
        private NiSQLAnbieter mSQLAnbieter;
        private NcMigrationDatenFinal mMigrationsdaten;
        private NeMigrationStatus mStatus;

        private IList<NcDoOITM> mItems;
        private List<NcDoCUFD> mItemUDFFields;

        private IList<NcDoOITB> mArtikelGruppen;
        private IList<NcDoOUOM> mMEGruppen;
        private IList<NcDoOSHP> mVersandarten;

        /// <summary>
        /// Backing fields for the lazily loaded lists. Null means not loaded, and a null value
        /// makes the next getter call query the database again.
        /// </summary>
        private IList<NcDoOITM> mAllSAPItems;
        private IList<NcDoNCITEM> mAllItems;
        private IList<NcDoNCPROPERTY> mAllProperties;
        private IList<NcDoNCPROPERTYTRAN> mAllPropertyTrans;
        private IList<NcDoNCPROPERTYVALUE> mAllPropertyValues;
        private IList<NcDoNCPROPERTYVALUETRAN> mAllPropertyValueTrans;
        private IList<NcDoNCITEMPROPERTY> mAllItemProperties;
        private IList<NcDoNCITEMPROPERTYVALUE> mAllItemPropertyValues;
        private IList<NcDoNCITEMPLATFORM> mAllItemPlatforms;
        private IList<NcDoNCITEMTRAN> mAllItemTrans;
        /// <summary>
        /// These five are List&lt;T&gt; instead of IList&lt;T&gt;, so their getters convert the
        /// reader result with ToList() before storing it.
        /// </summary>
        private List<NcDoNCITEMPRICE> mAllItemPrices;
        private List<NcDoNCITEMIMAGE> mAllItemImages;
        private List<NcDoNCITEMCROSS> mAllItemCross;
        private List<NcDoNCITEMCATEGORY> mAllItemCategories;
        private List<NcDoNCITEMDOCUMENT> mAllItemDocuments;
        private IList<NcDoOMRC> mAllManufacturers;


        private NcStopwatchService mStopwatchService;

        /// <summary>
        /// Lookup caches derived from the lists above, each built once on first access. They use
        /// the default ordinal, case-sensitive string comparer, so "A100" and "a100" are separate
        /// keys.
        /// </summary>
        private Dictionary<string, NcDoOITM> mAllSAPItemsDict;
        private Dictionary<string, NcDoNCITEM> mAllItemsDict;
        private Dictionary<string, NcDoNCPROPERTY> mAllPropertiesDict;
        private Dictionary<string, NcDoNCPROPERTYTRAN> mAllPropertiesTransDict;
        private Dictionary<string, NcDoNCPROPERTYVALUE> mAllPropertyValuesDict;
        private Dictionary<string, NcDoNCPROPERTYVALUETRAN> mAllPropertyValueTransDict;
        private Dictionary<string, NcDoNCITEMPROPERTY> mAllItemPropertiesDict;
        private Dictionary<string, NcDoNCITEMPROPERTYVALUE> mAllItemPropertyValuesDict;
        private Dictionary<string, NcDoNCITEMPLATFORM> mAllItemPlatformsDict;
        private Dictionary<string, NcDoNCITEMTRAN> mAllItemTransDict;
        private Dictionary<string, NcDoNCITEMPRICE> mAllItemPricesDict;
        private Dictionary<string, NcDoNCITEMIMAGE> mAllItemImageDict;
        private Dictionary<string, NcDoNCITEMCROSS> mAllItemCrossDict;
        private Dictionary<string, NcDoNCITEMCATEGORY> mAllItemCategoriesDict;
        private Dictionary<string, NcDoNCITEMDOCUMENT> mAllItemDocumentsDict;
        private Dictionary<string, NcDoOMRC> mAllManufacturesDict;

        private bool mIsBatching = false;
        #endregion

        #region Public Properties
        /// <summary>
        /// Maps ItemCode to its row from AllSAPItems. For example, rows with ItemCode "A1", null
        /// and "A1" again give one entry, "A1", holding the first of those rows.
        /// </summary>
        public Dictionary<string, NcDoOITM> AllSAPItemsDict
        {
            get
            {

                // A null field is the only trigger for building. Once created, the dictionary is
                // returned as is, even if AllSAPItems has changed since.
                if (this.mAllSAPItemsDict == null)
                {
                    this.mAllSAPItemsDict = new Dictionary<string, NcDoOITM>();
                    // Reads the property rather than the field, so the items are queried here if
                    // nothing has loaded them yet.
                    foreach (NcDoOITM tmpDo in AllSAPItems)
                    {

                        // Skipping a null code avoids the ArgumentNullException that Add throws
                        // for a null key. The ContainsKey test avoids the ArgumentException on a
                        // repeated key, so the first row with a code wins.
                        if (tmpDo.ItemCode != null && !this.mAllSAPItemsDict.ContainsKey(tmpDo.ItemCode))
                        {
                            this.mAllSAPItemsDict.Add(tmpDo.ItemCode, tmpDo);


                        }
                    }
                }
                return this.mAllSAPItemsDict;
            }
        }
        /// <summary>
        /// Returns the cached item list. Callers share the same instance, so changes made to it are
        /// seen by every other reader and by AllSAPItemsDict if that dictionary is built
        /// afterwards.
        /// </summary>
        public IList<NcDoOITM> AllSAPItems
        {
            get
            {

                if (this.mAllSAPItems == null)
                {
                    // A new NcDbOITM reader is created for this one query and is not kept.
                    this.mAllSAPItems = new NcDbOITM(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllSAPItems;
            }
        }

        /// <summary>
        /// Keyed by Code rather than ItemCode. Rows from AllItems with a null Code are left out,
        /// and for a repeated Code only the first occurrence is kept.
        /// </summary>
        public Dictionary<string, NcDoNCITEM> AllItemsDict
        {
            get
            {

                if (this.mAllItemsDict == null)
                {
                    this.mAllItemsDict = new Dictionary<string, NcDoNCITEM>();
                    foreach (NcDoNCITEM tmpDo in this.AllItems)
                    {

                        if (tmpDo.Code != null && !this.mAllItemsDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemsDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemsDict;
            }
        }
        public IList<NcDoNCITEM> AllItems
        {
            get
            {


                if (this.mAllItems == null)
                {
                    // Loaded only while the field is null, using the provider current at this
                    // access.
                    this.mAllItems = new NcDbNCITEM(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllItems;
            }
        }

        /// <summary>
        /// Property lookup keyed by Code, built from AllProperties on first access with the same
        /// null and duplicate handling as the item dictionaries.
        /// </summary>
        public Dictionary<string, NcDoNCPROPERTY> AllPropertiesDict
        {
            get
            {

                if (this.mAllPropertiesDict == null)
                {
                    this.mAllPropertiesDict = new Dictionary<string, NcDoNCPROPERTY>();
                    foreach (NcDoNCPROPERTY tmpDo in this.AllProperties)
                    {

                        if (tmpDo.Code != null && !this.mAllPropertiesDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllPropertiesDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllPropertiesDict;
            }
        }
        public IList<NcDoNCPROPERTY> AllProperties
        {
            get
            {


                if (this.mAllProperties == null)
                {
                    this.mAllProperties = new NcDbNCPROPERTY(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllProperties;
            }
        }

        /// <summary>
        /// Keyed by each translation row's Code. Where several rows share a Code, the dictionary
        /// holds only the one that comes first in AllPropertyTrans.
        /// </summary>
        public Dictionary<string, NcDoNCPROPERTYTRAN> AllPropertiesTransDict
        {
            get
            {

                if (this.mAllPropertiesTransDict == null)
                {
                    this.mAllPropertiesTransDict = new Dictionary<string, NcDoNCPROPERTYTRAN>();
                    foreach (NcDoNCPROPERTYTRAN tmpDo in this.AllPropertyTrans)
                    {

                        if (tmpDo.Code != null && !this.mAllPropertiesTransDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllPropertiesTransDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllPropertiesTransDict;
            }
        }
        public IList<NcDoNCPROPERTYTRAN> AllPropertyTrans
        {
            get
            {


                if (this.mAllPropertyTrans == null)
                {
                    this.mAllPropertyTrans = new NcDbNCPROPERTYTRAN(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllPropertyTrans;
            }
        }

        /// <summary>
        /// Property values keyed by Code, filled once from AllPropertyValues.
        /// </summary>
        public Dictionary<string, NcDoNCPROPERTYVALUE> AllPropertyValuesDict
        {
            get
            {

                if (this.mAllPropertyValuesDict == null)
                {
                    this.mAllPropertyValuesDict = new Dictionary<string, NcDoNCPROPERTYVALUE>();
                    foreach (NcDoNCPROPERTYVALUE tmpDo in this.AllPropertyValues)
                    {

                        if (tmpDo.Code != null && !this.mAllPropertyValuesDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllPropertyValuesDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllPropertyValuesDict;
            }
        }
        public IList<NcDoNCPROPERTYVALUE> AllPropertyValues
        {
            get
            {


                if (this.mAllPropertyValues == null)
                {
                    this.mAllPropertyValues = new NcDbNCPROPERTYVALUE(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllPropertyValues;
            }
        }

        /// <summary>
        /// Value translations keyed by Code, built from AllPropertyValueTrans, which is loaded here
        /// if it is still null.
        /// </summary>
        public Dictionary<string, NcDoNCPROPERTYVALUETRAN> AllPropertyValueTransDict
        {
            get
            {

                if (this.mAllPropertyValueTransDict == null)
                {
                    this.mAllPropertyValueTransDict = new Dictionary<string, NcDoNCPROPERTYVALUETRAN>();
                    foreach (NcDoNCPROPERTYVALUETRAN tmpDo in this.AllPropertyValueTrans)
                    {

                        if (tmpDo.Code != null && !this.mAllPropertyValueTransDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllPropertyValueTransDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllPropertyValueTransDict;
            }
        }
        public IList<NcDoNCPROPERTYVALUETRAN> AllPropertyValueTrans
        {
            get
            {


                if (this.mAllPropertyValueTrans == null)
                {
                    this.mAllPropertyValueTrans = new NcDbNCPROPERTYVALUETRAN(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllPropertyValueTrans;
            }
        }

        /// <summary>
        /// Item-property links keyed by Code. A link without a Code can only be reached through
        /// AllItemProperties.
        /// </summary>
        public Dictionary<string, NcDoNCITEMPROPERTY> AllItemPropertiesDict
        {
            get
            {

                if (this.mAllItemPropertiesDict == null)
                {
                    this.mAllItemPropertiesDict = new Dictionary<string, NcDoNCITEMPROPERTY>();
                    foreach (NcDoNCITEMPROPERTY tmpDo in this.AllItemProperties)
                    {

                        if (tmpDo.Code != null && !this.mAllItemPropertiesDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemPropertiesDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemPropertiesDict;
            }
        }
        public IList<NcDoNCITEMPROPERTY> AllItemProperties
        {
            get
            {


                if (this.mAllItemProperties == null)
                {
                    this.mAllItemProperties = new NcDbNCITEMPROPERTY(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllItemProperties;
            }
        }

        /// <summary>
        /// Unlike the others, this is keyed by UItemPropertyCode, so it holds at most one value per
        /// item-property code. If values V1 and V2 both carry UItemPropertyCode "P7", looking up
        /// "P7" returns V1, and V2 is reachable only through AllItemPropertyValues.
        /// </summary>
        public Dictionary<string, NcDoNCITEMPROPERTYVALUE> AllItemPropertyValuesDict
        {
            get
            {

                if (this.mAllItemPropertyValuesDict == null)
                {
                    this.mAllItemPropertyValuesDict = new Dictionary<string, NcDoNCITEMPROPERTYVALUE>();
                    foreach (NcDoNCITEMPROPERTYVALUE tmpDo in this.AllItemPropertyValues)
                    {

                        if (tmpDo.UItemPropertyCode != null && !this.mAllItemPropertyValuesDict.ContainsKey(tmpDo.UItemPropertyCode))
                        {
                            this.mAllItemPropertyValuesDict.Add(tmpDo.UItemPropertyCode, tmpDo);


                        }
                    }
                }
                return this.mAllItemPropertyValuesDict;
            }
        }
        public IList<NcDoNCITEMPROPERTYVALUE> AllItemPropertyValues
        {
            get
            {


                if (this.mAllItemPropertyValues == null)
                {
                    this.mAllItemPropertyValues = new NcDbNCITEMPROPERTYVALUE(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllItemPropertyValues;
            }
        }

        /// <summary>
        /// Platform rows keyed by Code, built once from AllItemPlatforms.
        /// </summary>
        public Dictionary<string, NcDoNCITEMPLATFORM> AllItemPlatformsDict
        {
            get
            {

                if (this.mAllItemPlatformsDict == null)
                {
                    this.mAllItemPlatformsDict = new Dictionary<string, NcDoNCITEMPLATFORM>();
                    foreach (NcDoNCITEMPLATFORM tmpDo in this.AllItemPlatforms)
                    {

                        if (tmpDo.Code != null && !this.mAllItemPlatformsDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemPlatformsDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemPlatformsDict;
            }
        }
        public IList<NcDoNCITEMPLATFORM> AllItemPlatforms
        {
            get
            {


                if (this.mAllItemPlatforms == null)
                {
                    this.mAllItemPlatforms = new NcDbNCITEMPLATFORM(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllItemPlatforms;
            }
        }
        /// <summary>
        /// Item translations keyed by Code. As with the property translations, rows that repeat a
        /// Code collapse to the first one.
        /// </summary>
        public Dictionary<string, NcDoNCITEMTRAN> AllItemTransDict
        {
            get
            {

                if (this.mAllItemTransDict == null)
                {
                    this.mAllItemTransDict = new Dictionary<string, NcDoNCITEMTRAN>();
                    foreach (NcDoNCITEMTRAN tmpDo in this.AllItemTrans)
                    {

                        if (tmpDo.Code != null && !this.mAllItemTransDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemTransDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemTransDict;
            }
        }
        public IList<NcDoNCITEMTRAN> AllItemTrans
        {
            get
            {


                if (this.mAllItemTrans == null)
                {
                    this.mAllItemTrans = new NcDbNCITEMTRAN(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllItemTrans;
            }
        }
        /// <summary>
        /// Prices keyed by Code, built from the List&lt;T&gt; cache behind AllItemPrices.
        /// </summary>
        public Dictionary<string, NcDoNCITEMPRICE> AllItemPricesDict
        {
            get
            {

                if (this.mAllItemPricesDict == null)
                {
                    this.mAllItemPricesDict = new Dictionary<string, NcDoNCITEMPRICE>();
                    foreach (NcDoNCITEMPRICE tmpDo in this.AllItemPrices)
                    {

                        if (tmpDo.Code != null && !this.mAllItemPricesDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemPricesDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemPricesDict;
            }
        }
        /// <summary>
        /// Returns the List&lt;T&gt; itself, so callers get the List methods and share the cached
        /// instance.
        /// </summary>
        public List<NcDoNCITEMPRICE> AllItemPrices
        {
            get
            {


                if (this.mAllItemPrices == null)
                {
                    // ToList() copies the reader result into a new List<T> to match the field
                    // type. That new list, not the reader's own result, is what gets cached.
                    this.mAllItemPrices = new NcDbNCITEMPRICE(this.mSQLAnbieter).GetAllPaginated().ToList();
                }

                return this.mAllItemPrices;
            }
        }

        /// <summary>
        /// Images keyed by Code, filled once from AllItemImages.
        /// </summary>
        public Dictionary<string, NcDoNCITEMIMAGE> AllItemImageDict
        {
            get
            {

                if (this.mAllItemImageDict == null)
                {
                    this.mAllItemImageDict = new Dictionary<string, NcDoNCITEMIMAGE>();
                    foreach (NcDoNCITEMIMAGE tmpDo in this.AllItemImages)
                    {

                        if (tmpDo.Code != null && !this.mAllItemImageDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemImageDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemImageDict;
            }
        }
        /// <summary>
        /// Declared as IList&lt;T&gt; although the backing field is List&lt;T&gt;. Callers see only
        /// the interface, while the cached object is still a List&lt;T&gt;.
        /// </summary>
        public IList<NcDoNCITEMIMAGE> AllItemImages
        {
            get
            {


                if (this.mAllItemImages == null)
                {
                    this.mAllItemImages = new NcDbNCITEMIMAGE(this.mSQLAnbieter).GetAllPaginated().ToList();

                }

                return this.mAllItemImages;
            }
        }


        /// <summary>
        /// Cross rows keyed by Code, built once from AllItemCross.
        /// </summary>
        public Dictionary<string, NcDoNCITEMCROSS> AllItemCrossDict
        {
            get
            {

                if (this.mAllItemCrossDict == null)
                {
                    this.mAllItemCrossDict = new Dictionary<string, NcDoNCITEMCROSS>();
                    foreach (NcDoNCITEMCROSS tmpDo in this.AllItemCross)
                    {

                        if (tmpDo.Code != null && !this.mAllItemCrossDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemCrossDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemCrossDict;
            }
        }
        public List<NcDoNCITEMCROSS> AllItemCross
        {
            get
            {


                if (this.mAllItemCross == null)
                {
                    this.mAllItemCross = new NcDbNCITEMCROSS(this.mSQLAnbieter).GetAllPaginated().ToList();
                }

                return this.mAllItemCross;
            }
        }

        /// <summary>
        /// Categories keyed by Code, built once from AllItemCategories.
        /// </summary>
        public Dictionary<string, NcDoNCITEMCATEGORY> AllItemCategoriesDict
        {
            get
            {

                if (this.mAllItemCategoriesDict == null)
                {
                    this.mAllItemCategoriesDict = new Dictionary<string, NcDoNCITEMCATEGORY>();
                    foreach (NcDoNCITEMCATEGORY tmpDo in this.AllItemCategories)
                    {

                        if (tmpDo.Code != null && !this.mAllItemCategoriesDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemCategoriesDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemCategoriesDict;
            }
        }
        public List<NcDoNCITEMCATEGORY> AllItemCategories
        {
            get
            {


                if (this.mAllItemCategories == null)
                {
                    this.mAllItemCategories = new NcDbNCITEMCATEGORY(this.mSQLAnbieter).GetAllPaginated().ToList();
                }

                return this.mAllItemCategories;
            }
        }
        /// <summary>
        /// Documents keyed by Code, built once from AllItemDocuments.
        /// </summary>
        public Dictionary<string, NcDoNCITEMDOCUMENT> AllItemDocumentsDict
        {
            get
            {

                if (this.mAllItemDocumentsDict == null)
                {
                    this.mAllItemDocumentsDict = new Dictionary<string, NcDoNCITEMDOCUMENT>();
                    foreach (NcDoNCITEMDOCUMENT tmpDo in this.AllItemDocuments)
                    {

                        if (tmpDo.Code != null && !this.mAllItemDocumentsDict.ContainsKey(tmpDo.Code))
                        {
                            this.mAllItemDocumentsDict.Add(tmpDo.Code, tmpDo);


                        }
                    }
                }
                return this.mAllItemDocumentsDict;
            }
        }
        public List<NcDoNCITEMDOCUMENT> AllItemDocuments
        {
            get
            {


                if (this.mAllItemDocuments == null)
                {
                    this.mAllItemDocuments = new NcDbNCITEMDOCUMENT(this.mSQLAnbieter).GetAllPaginated().ToList();
                }

                return this.mAllItemDocuments;
            }
        }
        /// <summary>
        /// Manufacturers are keyed by the string form of FirmCode, so a lookup must pass that text:
        /// a FirmCode of 12 is found under "12".
        /// </summary>
        public Dictionary<string, NcDoOMRC> AllManufacturesDict
        {
            get
            {

                if (this.mAllManufacturesDict== null)
                {
                    this.mAllManufacturesDict = new Dictionary<string, NcDoOMRC>();
                    foreach (NcDoOMRC tmpDo in this.AllManufacturers)
                    {

                        // Rows whose FirmCode is null are skipped here, before ToString() is
                        // called on it.
                        if (tmpDo.FirmCode != null)
                        {
                            // ToString() runs twice per row, once for the test and once for the
                            // key. Both calls give the same text, and the first row for each code
                            // is kept.
                            if (!this.mAllManufacturesDict.ContainsKey(tmpDo.FirmCode.ToString()))
                            {
                                this.mAllManufacturesDict.Add(tmpDo.FirmCode.ToString(), tmpDo);
                            }

                        }                        
                    }
                }
                return this.mAllManufacturesDict;
            }
        }
        /// <summary>
        /// Manufacturer rows are loaded through NcDbOMRC on first read and cached like the other
        /// lists.
        /// </summary>
        public IList<NcDoOMRC> AllManufacturers
        {
            get
            {


                if (this.mAllManufacturers == null)
                {
                    this.mAllManufacturers = new NcDbOMRC(this.mSQLAnbieter).GetAllPaginated();
                }

                return this.mAllManufacturers;
            }
        }
        #endregion
        /// <summary>
        /// sizeof(Int64) is the compile-time constant 8, the number of bytes in one 64-bit integer.
        /// </summary>
        private const int BYTES_TO_READ = sizeof(Int64);
    }
}
