/*
 * Wraps a category data object for a view and forwards most properties to it, writing changes
 * through the base SetProperty helper. Categories form a tree through the parent link
 * UebergeordneteKategorie and the child list UntergeordneteKategorien, both of which are set from
 * outside this class. The four breadcrumb properties are built together by BreadCrumbErstellen,
 * which walks the parent chain up to the root. They are cached in fields on first read, and
 * ToString returns the full breadcrumb.
 */
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
    public class NcKategorieVM : NcBaseVM
    {
        private NcDoNCCATEGORY mKategorieDo;
        /// <summary>
        /// Breadcrumb caches, where an empty string means not built yet; nothing here clears them,
        /// so later changes to names or parents don't show until a new instance is made.
        /// </summary>
        private string mBreadCrumb = string.Empty;
        private string mBreadCrumbUebersetzt = string.Empty;
        private string mBreadCrumbKurz = string.Empty;
        private string mBreadCrumbKurzUebersetzt = string.Empty;
        private List<NcKategorieVM> mUntergeordneteKategorien = new List<NcKategorieVM>();

        public NcKategorieVM(NcDoNCCATEGORY pKategorie)
            : base(null)
        {
            this.mKategorieDo = pKategorie;
        }

        /// <summary>
        /// Leaves mKategorieDo null, so every forwarding property throws NullReferenceException
        /// until KategorieDo is assigned.
        /// </summary>
        public NcKategorieVM()
            : base(null)
        {
        }

        #region Properties

        #region BaseData

        public string Code
        {
            get { return this.mKategorieDo.Code; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.Code, value); }
        }

        public string Name
        {
            get { return this.mKategorieDo.Title; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.Title, value); }
        }

        public string StandardName
        {
            get { return this.mKategorieDo.StandardTitle; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.StandardTitle, value); }
        }

        public string NameUebersetzt
        {
            // Read-only here; the breadcrumb builder uses it to decide whether translated paths
            // are built.
            get { return this.mKategorieDo.UebersetzterTitle; }
        }

        public string Beschreibung
        {
            get { return this.mKategorieDo.Beschreibung; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.Beschreibung, value); }
        }

        public string MetaTitel
        {
            get { return this.mKategorieDo.MetaTitle; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.MetaTitle, value); }
        }

        public string MetaBeschreibung
        {
            get { return this.mKategorieDo.MetaBeschreibung; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.MetaBeschreibung, value); }
        }

        public string Keywords
        {
            get { return this.mKategorieDo.Keywords; }
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.Keywords, value); }
        }

        #endregion


        public string ParentCode
        {
            set { SetProperty<NcDoNCCATEGORY, string>(this.mKategorieDo, x => x.UParentCode, value); }
            get { return this.mKategorieDo.UParentCode; }
        }

        public string BreadCrumb
        {
            get 
            {
                // An empty cache triggers a rebuild of all four breadcrumb fields at once.
                if (string.IsNullOrEmpty(this.mBreadCrumb))
                {
                    BreadCrumbErstellen();
                }
                return this.mBreadCrumb; 
            }
        }

        public string BreadCrumbUebersetzt
        {
            get
            {
                // This cache stays empty when the translated path equals the plain one, so each
                // such read rebuilds and returns an empty string.
                if (string.IsNullOrEmpty(this.mBreadCrumbUebersetzt))
                {
                    BreadCrumbErstellen();
                }
                return this.mBreadCrumbUebersetzt;
            }
        }

        public string BreadCrumbKurz
        {
            get
            {
                if (string.IsNullOrEmpty(this.mBreadCrumbKurz))
                {
                    BreadCrumbErstellen();
                }
                return this.mBreadCrumbKurz;
            }
        }

        public string BreadCrumbKurzUebersetzt
        {
            get
            {
                if (string.IsNullOrEmpty(this.mBreadCrumbKurzUebersetzt))
                {
                    BreadCrumbErstellen();
                }
                return this.mBreadCrumbKurzUebersetzt;
            }
        }

        public List<NcKategorieVM> UntergeordneteKategorien
        {
            get { return this.mUntergeordneteKategorien; }
            // Replaces the whole list; the class itself never adds children to it.
            set { mUntergeordneteKategorien = value; }
        }

        /// <summary>
        /// Parent link read by BreadCrumbErstellen; null marks a root category.
        /// </summary>
        public NcKategorieVM UebergeordneteKategorie { get; set; }

        public NcDoNCCATEGORY KategorieDo
        {
            get { return this.mKategorieDo; }
            set { mKategorieDo = value; }
        }


        #endregion

        /// <summary>
        /// Prepends each ancestor's name while climbing. For example, with root A (translated Ax),
        /// child B (Bx) and this C (Cx), the results are "A-&gt;B-&gt;C", "&gt;  &gt;  C",
        /// "Ax-&gt;Bx-&gt;Cx" and "&gt;  &gt;  Cx". The short forms add one "&gt;  " per level
        /// instead of ancestor names.
        /// </summary>
        private void BreadCrumbErstellen()
        {
            NcKategorieVM vKategorie = this;
            string vBreadCrumb = this.StandardName;
            string vBreadCrumbKurz = this.StandardName;
            string vBreadCrumbUebersetzt = this.StandardName;
            string vBreadCrumbKurzUebersetzt = this.StandardName;

            if (!string.IsNullOrEmpty(this.NameUebersetzt))
            {
                vBreadCrumbUebersetzt = this.NameUebersetzt;
                vBreadCrumbKurzUebersetzt = this.NameUebersetzt;
            }

            // The parent chain must end at a node without a parent, because the loop only stops
            // there.
            while (vKategorie.UebergeordneteKategorie != null)
            {
                vBreadCrumb = string.Format("{0}->{1}", vKategorie.UebergeordneteKategorie.StandardName, vBreadCrumb);
                vBreadCrumbKurz = string.Format(">  {0}", vBreadCrumbKurz);

                vBreadCrumbKurzUebersetzt = string.Format(">  {0}", vBreadCrumbKurzUebersetzt);


                // The check uses this node's own translation, not the ancestor's, so ancestors
                // contribute translated names only when the current category has one.
                if (!string.IsNullOrEmpty(this.NameUebersetzt))
                {
                    vBreadCrumbUebersetzt = string.Format("{0}->{1}", vKategorie.UebergeordneteKategorie.NameUebersetzt, vBreadCrumbUebersetzt);
                }
                else
                {
                    vBreadCrumbUebersetzt = string.Format("{0}->{1}", vKategorie.UebergeordneteKategorie.StandardName, vBreadCrumbUebersetzt);
                }
                
                vKategorie = vKategorie.UebergeordneteKategorie;
            }

            this.mBreadCrumb = vBreadCrumb;
            this.mBreadCrumbKurz = vBreadCrumbKurz;

            // The translated caches are filled only when the text differs, so an empty translated
            // breadcrumb means it matches the plain one.
            if (vBreadCrumb != vBreadCrumbUebersetzt)
            {
                this.mBreadCrumbUebersetzt = vBreadCrumbUebersetzt;
            }

            if (vBreadCrumbKurz != vBreadCrumbKurzUebersetzt)
            {
                this.mBreadCrumbKurzUebersetzt = vBreadCrumbKurzUebersetzt;
            }
            
        }



        public override string ToString()
        {
            // Builds the breadcrumb on first call, so the full ancestor path is what appears
            // wherever the object is shown as text.
            return this.BreadCrumb;
        }

    }


  
}
