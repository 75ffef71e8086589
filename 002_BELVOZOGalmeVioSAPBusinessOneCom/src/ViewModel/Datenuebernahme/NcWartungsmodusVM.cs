/*
 * Guards entry into maintenance mode with a password. LoadData creates the OK and cancel commands.
 * OK hashes the entered password with the helper, compares it with the stored constant, and on a
 * match sets WartungsmodusAktiv and closes the view. Cancel only closes the view, so callers read
 * WartungsmodusAktiv after the view has closed.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    class NcWartungsmodusVM : NcBaseVM
    {
        #region Variablen

        private readonly string mAdminPasswort = "3e1c0576995190c8e7d751f1db9a72cf";

        private string mPasswort = string.Empty;
        private bool mWartungsmodusAktiv = false;

        #endregion Variablen

        #region Properties

        public System.Windows.Input.ICommand OkCommand { get; protected set; }

        public System.Windows.Input.ICommand AbbrechenCommand { get; protected set; }

        public string Passwort
        {
            get { return mPasswort; }
            set { SetField(ref mPasswort, value); }
        }

        /// <summary>
        /// Gibt an, ob der Wartungsmodus aktiv ist
        /// </summary>
        public bool WartungsmodusAktiv
        {
            get { return mWartungsmodusAktiv; }
            private set { SetField(ref mWartungsmodusAktiv, value); }
        }

        #endregion Properties

        #region Konstruktor

        public NcWartungsmodusVM() : base(null)
        {
        }

        /// <summary>
        /// The commands exist only after this call. Until LoadData runs, OkCommand and
        /// AbbrechenCommand are null, so it must precede binding the view.
        /// </summary>
        public void LoadData()
        {
            OkCommand = new NcCommand(PasswortPruefen);
            AbbrechenCommand = new NcCommand(parameter => CloseView());
        }

        #endregion Konstruktor

        #region Commands

        /// <summary>
        /// Passwort des Administrators abfragen und prüfen
        /// </summary>
        /// <param name="pParameter"></param>
        private void PasswortPruefen(object pParameter)
        {
            // The comparison is an exact string comparison of the helper's result with
            // mAdminPasswort. On a mismatch the view stays open and WartungsmodusAktiv keeps its
            // value.
            if (NcCryptographyHelper.MD5HashCodeErzeugen(Passwort) != mAdminPasswort)
            {
                ShowNotification("Das Passwort für den Wartungsmodus ist falsch!");
            }
            else
            {
                WartungsmodusAktiv = true;
                CloseView();
            }
        }

        #endregion Commands
    }
}
