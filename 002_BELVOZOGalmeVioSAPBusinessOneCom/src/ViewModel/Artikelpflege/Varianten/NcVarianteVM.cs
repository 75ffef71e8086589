/*
 * Presents one item variant to the variant list by reading and writing straight through to the
 * wrapped NcDoOITM, so the view model keeps no values of its own. Each setter passes the change to
 * SetProperty with an expression that names the matching data-object member.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten
{
    public class NcVarianteVM : NcBaseVM
    {
        #region Properties

        public string Artikelnummer
        {
            set { SetProperty(mOITM, x => x.ItemCode, value); }
            get { return mOITM.ItemCode; }
        }

        public string Artikelname
        {
            set { SetProperty(mOITM, x => x.ItemName, value); }
            get { return mOITM.ItemName; }
        }

        public double OnHand
        {
            set { SetProperty(mOITM, x => x.OnHand, value); }
            get { return mOITM.OnHand.Value; }
        }

        public double IsCommited
        {
            set { SetProperty(mOITM, x => x.IsCommited, value); }
            get { return mOITM.IsCommited.Value; }
        }

        public double OnOrder
        {
            set { SetProperty(mOITM, x => x.OnOrder, value); }
            get { return mOITM.OnOrder.Value; }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// If no parent view model is passed, the null-conditional chain gives null to the base as
        /// view state. The data object is stored as given, with no null check.
        /// </summary>
        public NcVarianteVM(NcDoOITM pOITM, NcVariantenArtikelpflegeVM pVariantenArtikelpflegeVM)
            : base(pVariantenArtikelpflegeVM?.ArtikelpflegeVM.ViewState)
        {
            mOITM = pOITM;
        }

        #endregion Constructor

        #region Variablen

        private NcDoOITM mOITM;

        #endregion Variablen
    }
}
