/*
 * Wraps one item-image data object for the item-maintenance image list and exposes its file name,
 * description, order and language binding as view-model properties. Every setter writes into the
 * wrapped object through the inherited SetProperty, and every getter reads straight from it, so
 * the object passed to the constructor is the only store of state. The parent images view model
 * supplies the view state for the base class. When an image is marked language-specific, the
 * parent also supplies the current language code.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Bilder
{
    public class NcBildVM : NcBaseVM
    {
        private NcDoNCITEMIMAGE mArtikelBilderDo;
        private NcBilderArtikelpflegeVM mBilderArtikelpflegeVM;

        public NcDoNCITEMIMAGE BildDo
        {
            set
            {
                SetProperty(mArtikelBilderDo, x => x, value);
            }
            get { return mArtikelBilderDo; }
        }

        /// <summary>
        /// The flag has no field of its own: it is encoded in USysLangCode, where 0 means not
        /// language-specific and any other value is the language the image is tied to.
        /// </summary>
        public bool Sprachenbezogen
        {
            set
            {
                if (value == false)
                {
                    SetProperty(mArtikelBilderDo, x => x.USysLangCode, 0, true);
                }
                else
                {
                    // Setting true stamps the image with the language currently selected in the
                    // parent's static data, so a SysLangCode of "3" is stored as USysLangCode 3.
                    SetProperty(mArtikelBilderDo, x => x.USysLangCode, Convert.ToInt32(mBilderArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.Sprache.SysLangCode), true);
                }
            }
            // Null and 0 both read as false, so an image whose language code was never set counts
            // as not language-specific.
            get { return (mArtikelBilderDo.USysLangCode == null || mArtikelBilderDo.USysLangCode == 0) ? false : true; }
        }

        public string Bild
        {
            set
            {
                SetProperty(mArtikelBilderDo, x => x.UFileName, value);
            }
            get { return mArtikelBilderDo.UFileName; }
        }

        public string Beschreibung
        {
            set
            {
                SetProperty(mArtikelBilderDo, x => x.UDescription, value, true);
            }
            get { return mArtikelBilderDo.UDescription; }
        }

        public int Reihenfolge
        {
            set
            {
                SetProperty(mArtikelBilderDo, x => x.UOrder, value, true);
            }
            // A null order reads as 0.
            get { return (mArtikelBilderDo.UOrder == null) ? 0 : mArtikelBilderDo.UOrder.Value; }
        }

        /// <summary>
        /// The parent reference is kept so the language setter can read the current language when
        /// it is called.
        /// </summary>
        public NcBildVM(NcDoNCITEMIMAGE pBild, NcBilderArtikelpflegeVM pBilderArtikelpflegeVM) : base(pBilderArtikelpflegeVM?.ArtikelpflegeVM.ViewState)
        {
            mArtikelBilderDo = pBild;
            this.mBilderArtikelpflegeVM = pBilderArtikelpflegeVM;
        }
    }
}
