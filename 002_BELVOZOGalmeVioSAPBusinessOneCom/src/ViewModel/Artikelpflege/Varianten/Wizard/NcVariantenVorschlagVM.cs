/*
 * Holds one proposed variant row for the wizard preview: the item number and name it would be
 * created with, the chosen value for each property, and a Checked flag. Only rows whose Checked
 * flag is set are checked for existing items and generated by the preview. Every setter goes
 * through SetField with updating enabled.
 */
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard
{
    class NcVariantenVorschlagVM : NcBaseVM
    {
        public NcVariantenVorschlagVM()
            : base(null)
        {
        }

        private string mArtikelnummer = string.Empty;
        
        public string Artikelnummer
        {
            get { return mArtikelnummer; }
            set { SetField(ref mArtikelnummer, value, updating: true, propertyNames:"Artikelnummer"); }
        }

        private string mArtikelname = string.Empty;

        public string Artikelname
        {
            get { return mArtikelname; }
            set { SetField(ref mArtikelname, value, true, propertyNames: "Artikelname"); }
        }
        /// <summary>
        /// Keyed by property. When property rows are saved, entries are looked up by Key.Code, and
        /// a property without an entry here gets no row.
        /// </summary>
        private Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> mEigenschaften = new Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE>();

        public Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> Eigenschaften
        {
            get { return mEigenschaften; }
            set { SetField(ref mEigenschaften, value, updating: true, propertyNames:"Eigenschaften"); }
        }

        private bool mChecked;

        /// <summary>
        /// Only rows with Checked set are checked against existing items and created by Generieren.
        /// </summary>
        public bool Checked
        {
            get { return mChecked; }
            set { SetField(ref mChecked, value, updating: true, propertyNames: "Checked"); }
        }
    }    
}
