/*
 * Represents one user-defined field in a selection list, holding a position, a field name and a
 * checked flag. The properties raise change notification through SetField, and position defaults
 * to -1.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcUserFieldSelectionVM : NcBaseVM
    {
        #region Variablen

        private int mPosition = -1;
        private string mFieldName = string.Empty; 
        private bool mChecked = false;
        
        #endregion Variablen

        #region Konstruktor

        /// <summary>
        /// The constructor writes the fields directly, so creating a checked entry raises no change
        /// notification. The base receives null as view state.
        /// </summary>
        public NcUserFieldSelectionVM(int pPosition, string pFieldName, bool pChecked = false) : base(null)
        {
            this.mPosition = pPosition;
            this.mFieldName = pFieldName;
            this.mChecked = pChecked;
        }

        #endregion Konstruktor

        #region Properties

        public int Position
        {
            get { return mPosition; }
            set { SetField(ref mPosition, value); }
        }

        public string FieldName
        {
            get { return mFieldName; }
            set { SetField(ref mFieldName, value); }
        }

        public bool IsSelected
        {
            get { return mChecked; }
            set { SetField(ref mChecked, value); }
        }

        #endregion Properties
    }
}
