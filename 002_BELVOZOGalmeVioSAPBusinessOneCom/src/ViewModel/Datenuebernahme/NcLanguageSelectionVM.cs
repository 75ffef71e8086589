/*
 * Holds one selectable language entry, made up of a system language code, a display name and a
 * checked flag, for language choice lists; each property raises change notification through
 * SetField.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcLanguageSelectionVM : NcBaseVM
    {
        #region Variablen

        private int mSysLangCode = -1;
        private string mName = string.Empty;
        private bool mChecked = false;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>
        /// Leere Auswahlzeile ohne Sprache.
        /// </summary>
        public NcLanguageSelectionVM() : this(-1, string.Empty)
        {
        }

        /// <summary>
        /// The constructor writes the fields directly, so no change notifications are raised during
        /// construction. It passes null as view state to the base. The parameterless overload gives
        /// code -1 and an empty name.
        /// </summary>
        public NcLanguageSelectionVM(int pCode, string pName, bool pChecked = false) : base(null)
        {
            this.mSysLangCode = pCode;
            this.mName = pName;
            this.mChecked = pChecked;
        }

        #endregion Konstruktoren

        #region Properties

        public int SysLangCode
        {
            get { return mSysLangCode; }
            set { SetField(ref mSysLangCode, value); }
        }

        public string Name
        {
            get { return mName; }
            set { SetField(ref mName, value); }
        }

        public bool IsSelected
        {
            get { return mChecked; }
            set { SetField(ref mChecked, value); }
        }

        /// <summary>
        /// Returning Name lets lists and combo boxes show the language name without a display
        /// template.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        #endregion Properties
    }
}
