/*
 * Holds one item group row for the migration screen: a numeric group code, its name and a
 * selection flag. Each property writes its field through the base class's SetField.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcItemGroupsVM : NcBaseVM
    {
        /// <summary>
        /// -1 stays only while no code is assigned; the loader in NcMigration1VM always sets the
        /// converted database code.
        /// </summary>
        private int mGroupCode = -1;

        private string mGroupName = string.Empty;

        /// <summary>
        /// Rows start unselected.
        /// </summary>
        private bool mIsSelected = false;

        public NcItemGroupsVM() : base() { }

        public int GroupCode
        {
            get => mGroupCode;
            set => SetField(ref mGroupCode, value);
        }

        public string GroupName
        {
            get => mGroupName;
            set => SetField(ref mGroupName, value);
        }

        public bool IsSelected
        {
            get => mIsSelected;
            set => SetField(ref mIsSelected, value);
        }
    }
}
