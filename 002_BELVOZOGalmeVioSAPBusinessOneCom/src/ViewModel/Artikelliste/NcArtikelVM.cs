/*
 * Wraps one item data object for display in the item list, reading and writing each property
 * straight through to the item record, its platform and translation sub-objects or its SAP item
 * master via the base class's SetProperty. Getters on a sub-object return null when that
 * sub-object is absent.
 */
using NcCom = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using NcFrw = BELVOZO.GalmeVio.SAP.BusinessOne.Framework;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste
{
    /// <summary>
    /// Die View Model Definition für den Artikel
    /// </summary>
    public class NcArtikelVM : NcFrw.General.ViewModel.NcBaseVM
    {
        #region Felder

        /// <summary>
        /// The wrapped object is held by reference, so every property reads its current values; a
        /// null constructor argument fails only when a property is first read.
        /// </summary>
        private NcDoNCITEM mArtikelDo;

        #endregion Felder

        #region Properties

        public string ItemCode { set => SetProperty(mArtikelDo, x => x.Code, value); get => mArtikelDo.Code; }

        public string ComSuiteEAN { set => SetProperty(mArtikelDo.StandardItemPlatform, x => x.UEAN, value); get => mArtikelDo.StandardItemPlatform?.UEAN; }
        public string SAPEAN { set => SetProperty(mArtikelDo.OITM, x => x.CodeBars, value); get => mArtikelDo.OITM?.CodeBars; }

        public string ComSuiteBezeichnung { set => SetProperty(mArtikelDo.StandardItemTran, x => x.UTitle, value); get => mArtikelDo.StandardItemTran?.UTitle; }
        public string SAPBezeichnung { set => SetProperty(mArtikelDo.OITM, x => x.ItemName, value); get => mArtikelDo.OITM?.ItemName; }

        public string MasterItemCode { set => SetProperty(mArtikelDo, x => x.UMasterItemCode, value); get => mArtikelDo.UMasterItemCode; }

        #endregion Properties

        #region Konstruktoren

        public NcArtikelVM(NcDoNCITEM pArtikel) : base()
        {
            mArtikelDo = pArtikel;
        }

        #endregion Konstruktoren
    }
}
