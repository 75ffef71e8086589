/*
 * Presents one item document record to the view, reading and writing its file name, description
 * and language code directly on the wrapped data object through the base class setters. Language
 * relevance is not stored as a flag; it is derived from the language code, which is copied from
 * the parent view model's current language when switched on.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Dokumente
{
    public class NcDokumentVM : NcBaseVM
    {
        #region Felder und Eigenschaften

        private NcDoNCITEMDOCUMENT  mArtikelDokumenteDo;
        private NcDokumenteArtikelpflegeVM mDokumenteArtikelpflegeVM;

        public NcDoNCITEMDOCUMENT DokumentDo
        {
            get { return mArtikelDokumenteDo; }
            set { SetField(ref mArtikelDokumenteDo, value); }
        }

        public string Dokument
        {
            set { SetProperty(mArtikelDokumenteDo, x => x.UFileName, value); }
            get { return mArtikelDokumenteDo.UFileName; }
        }

        public string Beschreibung
        {
            set { SetProperty(mArtikelDokumenteDo, x => x.UDescription, value); }
            get { return mArtikelDokumenteDo.UDescription; }
        }

        /// <summary>
        /// Stored only in USysLangCode: false writes 0, true writes the parent's current language
        /// code, so a code of 3 makes the getter return true and null or 0 makes it false.
        /// </summary>
        public bool Sprachenbezogen
        {
            set
            {
                if (value == false)
                {
                    SetProperty(mArtikelDokumenteDo, x => x.USysLangCode, 0, true);
                }
                else
                {
                    SetProperty(mArtikelDokumenteDo, x => x.USysLangCode,
                        Convert.ToInt32(mDokumenteArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Sprache.SysLangCode), true);
                }
            }

            get { return !(mArtikelDokumenteDo.USysLangCode == null || mArtikelDokumenteDo.USysLangCode == 0); }
        }


        #endregion


        #region Konstruktoren

        /// <summary>
        /// The parent supplies both the base view state and the language used by Sprachenbezogen; a
        /// null parent gives the base a null view state.
        /// </summary>
        public NcDokumentVM(NcDoNCITEMDOCUMENT pDokumente, NcDokumenteArtikelpflegeVM pDokumenteArtikelpflegeVM)
            : base(pDokumenteArtikelpflegeVM?.ArtikelpflegeVM?.ViewState)
        {
            mArtikelDokumenteDo = pDokumente;
            mDokumenteArtikelpflegeVM = pDokumenteArtikelpflegeVM;
        }

        #endregion
    }
}
