/*
 * Represents one query group column with a selection flag. Both properties start empty and false
 * and raise change notification through SetField.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcQryGroupsVM : NcBaseVM
    {
        #region Variablen

        private string mColumnName = string.Empty;
        private bool mIsSelected = false;

        #endregion Variablen

        #region Konstruktor

        /// <summary>
        /// Nothing is set here; callers fill ColumnName and IsSelected afterwards through the
        /// properties.
        /// </summary>
        public NcQryGroupsVM() : base(null)
        {

        }

        #endregion Konstruktor

        #region Properties

        public string ColumnName
        {
            get { return mColumnName; }
            set { SetField(ref mColumnName, value); }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
            set { SetField(ref mIsSelected, value); }
        }

        #endregion Properties
    }
}
