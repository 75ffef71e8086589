/*
 * Represents one selectable platform, with code, display name and checked flag, for platform
 * choice lists. A change of the checked state raises LoadLanguagesEvent so a listener can reload
 * the languages that match the selected platforms.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcPlatformSelectionVM : NcBaseVM
    {
        #region Variablen

        private string mCode = string.Empty;
        private string mName = string.Empty;
        private bool mChecked = false;

        #endregion Variablen

        #region Konstruktoren

        /// <summary>
        /// The fields are set directly, so a platform created as checked raises no
        /// LoadLanguagesEvent. Listeners must load languages for the initial state themselves.
        /// </summary>
        public NcPlatformSelectionVM(string pCode, string pName, bool pChecked = false) : base(null)
        {
            this.mCode = pCode;
            this.mName = pName;
            this.mChecked = pChecked;
        }

        #endregion Konstruktoren

        #region Überschriebene Methoden

        public override string ToString()
        {
            return this.Name;
        }

        #endregion Überschriebene Methoden

        #region Properties

        public string Code
        {
            get { return mCode; }
            set { SetField(ref mCode, value); }
        }

        public string Name
        {
            get { return mName; }
            set { SetField(ref mName, value); }
        }

        /// <summary>
        /// A change raises LoadLanguagesEvent, so the language choice follows the platforms.
        /// </summary>
        public bool IsSelected
        {
            get { return mChecked; }
            set
            {
                // SetField's result gates the event. Assigning the same value again does not raise
                // it, and the event is raised after the change notification.
                if (SetField(ref mChecked, value))
                {
                    LoadLanguagesEvent?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        #endregion Properties

        #region Events

        public delegate void LoadLanguages(object sender, EventArgs e);
        public event LoadLanguages LoadLanguagesEvent;

        #endregion Events
    }
}
