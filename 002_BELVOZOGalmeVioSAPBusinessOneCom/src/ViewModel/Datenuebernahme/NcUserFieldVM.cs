/*
 * Represents one user-defined field by its column name. FieldName and ToString show a separate
 * display name when one is set, and otherwise the column name.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Database;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    class NcUserFieldVM : NcBaseVM
    {
        #region Variablen

        private string mFieldName = string.Empty;
        private string mFieldShowName = string.Empty;

        #endregion Variablen

        #region Konstruktor

        public NcUserFieldVM(string pColumnName) : base(null)
        {
            this.mFieldName = pColumnName;
        }

        #endregion Konstruktor

        #region Properties

        /// <summary>
        /// Hier wird der anzuzeigende (übersetzte) Spaltenname zurückgegeben
        /// </summary>
        public string FieldName
        {
            get
            {
                // An empty or null display name falls back to mFieldName. The setter always writes
                // mFieldName, so a set display name takes precedence over a newly set value.
                if (!string.IsNullOrEmpty(mFieldShowName))
                    return mFieldShowName;
                else
                    return mFieldName;
            }
            set { SetField(ref mFieldName, value); }
        }

        #endregion Properties

        #region Überschriebene Methoden

        public override string ToString()
        {
            return this.FieldName;
        }

        #endregion Überschriebene Methoden
    }
}
