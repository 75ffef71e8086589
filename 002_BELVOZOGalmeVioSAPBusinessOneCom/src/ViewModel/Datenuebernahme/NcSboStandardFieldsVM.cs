/*
 * Represents one standard item column by its database name. For display, it maps that name through
 * the OITM field translations and falls back to the raw name. ColumnName and ToString show the
 * translated name, while DatabaseColumnName gives the raw name.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Database;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcSboStandardFieldsVM : NcBaseVM
    {
        #region Variablen

        private string mColumnName = string.Empty;
        private string mColumnShowName = string.Empty;

        #endregion Variablen

        #region Konstruktor

        public NcSboStandardFieldsVM(string pColumnName) : base(null)
        {
            this.mColumnName = pColumnName;
        }

        #endregion Konstruktor

        #region Überschriebene Methoden

        public override string ToString()
        {
            return this.ColumnName;
        }

        #endregion Überschriebene Methoden

        #region Properties

        /// <summary>
        /// Hier wird der anzuzeigende (übersetzte) Spaltenname zurückgegeben
        /// </summary>
        public string ColumnName
        {
            // Reading gives the translated name from ColumnShowName, but writing sets the raw
            // database name in mColumnName. A value written here can therefore read back
            // differently.
            get { return this.ColumnShowName; }
            set { SetField(ref mColumnName, value); }
        }

        public string DatabaseColumnName
        {
            get { return mColumnName; }
            set { SetField(ref mColumnName, value); }
        }

        public string ColumnShowName
        {
            get
            {
                var tmpReplacedName = string.Empty;
                // The translation is looked up on every read and cached in mColumnShowName. A name
                // with no entry is shown unchanged, for example a column missing from the table
                // displays its database name.
                if(NcFieldTranslations.OITM.TryGetValue(mColumnName, out tmpReplacedName))
                {
                    mColumnShowName = tmpReplacedName;
                }
                else
                {
                    mColumnShowName = mColumnName;
                }
                return mColumnShowName;
            }
        }

        #endregion Properties
    }
}
