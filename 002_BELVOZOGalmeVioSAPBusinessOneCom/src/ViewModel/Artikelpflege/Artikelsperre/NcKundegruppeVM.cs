using NcFrw = BELVOZO.GalmeVio.SAP.BusinessOne.Framework;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;




#region

#endregion


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Artikelsperre
{
    /// <summary>
    /// One selectable customer group in the block list; GroupCode is the key stored in the block
    /// rows.
    /// </summary>
    public class NcKundegruppeVM : NcFrw.General.ViewModel.NcBaseVM
    {
        #region Felder

        /// <summary>
        /// -1 marks an instance whose code was never set; the constructor always overwrites it.
        /// </summary>
        private int mGroupCode = -1;
        private string mGroupName = string.Empty;
        private bool mIsChecked = false;

        #endregion Felder


        #region Properties

        public int GroupCode { get => mGroupCode; set => SetField(ref mGroupCode, value, true); }
        public string GroupName { get => mGroupName; set => SetField(ref mGroupName, value, true); }
        public bool IsChecked { get => mIsChecked; set => SetField(ref mIsChecked, value, true); }

        #endregion Properties


        #region Konstruktor

        /// <summary>
        /// Assigns the fields directly, so no change notifications are raised during construction.
        /// pViewState is the item maintenance's view state, so a tick marks the item changed.
        /// </summary>
        public NcKundegruppeVM(int pGroupCode, string pGroupName, bool pIsChecked, NcViewState pViewState = null) : base(pViewState)
        {
            mGroupCode = pGroupCode;
            mGroupName = pGroupName;
            mIsChecked = pIsChecked;
        }

        #endregion
    }
}
