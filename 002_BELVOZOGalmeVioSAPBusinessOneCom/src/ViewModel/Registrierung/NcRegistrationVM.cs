/*
 * Drives the registration dialog. Register opens a registration browser form and copies the
 * license key it reports into LicenseKey. Next stores a non-empty key as the common setting
 * LicenseKey, runs the application startup event and closes the dialog. Cancel only closes it. The
 * CanExecute checks of all three commands return true, so an empty key makes Next return without
 * doing anything.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Forms;
using System.Threading;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Registrierung
{
    internal class NcRegistrationVM : NcBaseVM
    {

        #region Fields

        private String mLicenseKey = string.Empty;
        public string LicenseKey
        {
            get { return mLicenseKey; }
            set { SetField(ref mLicenseKey, value, true); }
        }

        public ICommand RegisterCmd { get; internal set; }
        public ICommand NextCmd { get; internal set; }
        public ICommand CancelCmd { get; internal set; }

        #endregion Fields

        #region Constructor

        /// <summary>
        /// Creates the commands during construction, so they exist before a view binds to them.
        /// </summary>
        public NcRegistrationVM()
            : base(null)
        {
            // Add Commands
            AddCommands();
        }

        #endregion Constructor

        #region Methods

        private void AddCommands()
        {
            this.RegisterCmd = new NcCommand(Register, RegisterCanExecute);
            this.NextCmd = new NcCommand(Next, NextCanExecute);
            this.CancelCmd = new NcCommand(Cancel, CancelCanExecute);
        }

        private void Cancel(Object pParameter)
        {
            this.CloseView();
        }

        private bool CancelCanExecute(Object pParameter)
        {
            return true;
        }

        private bool NextCanExecute(Object pParameter)
        {
            return true;
        }

        private void Next(Object pParameter)
        {
            // With an empty key the dialog stays open and nothing else happens.
            if (string.IsNullOrEmpty(this.LicenseKey))
                return;

            try
            {
                NcDbNCCOMMONSETTINGS tmpDbNCCOMMONSETTINGS = new NcDbNCCOMMONSETTINGS(new NcBusinessOneInterfaceItemModel());
                tmpDbNCCOMMONSETTINGS.SaveSetting("LicenseKey", this.LicenseKey);
            }
            catch (Exception ex)
            {
                // A failed save is only reported; startup still runs and the dialog still closes
                // afterwards.
                Framework.General.NcEnvironment.MessageBox(ex.ToString(), NeMessageBoxType.OkTicket);
            }

            NcEnvironment.Menue.StartUpShutDown_StartupEvent();

            this.CloseView();
        }

        private void Register(Object pParameter)
        {

            // The helper builds the form through CreateForm. Its key is read after a pause of 500
            // ms and assigned through the LicenseKey setter.
            Form tmpForm = NcWindowsFormsHelper.ShowForm(CreateForm);

            Thread.Sleep(500);
            // Get registrationKey...
            this.LicenseKey = (tmpForm as NcRegistrierungBrowser).LicenseKey;
        }

        public static Form CreateForm()
        {
            // Opens the registration browser at a fixed licensing start page.
            return new NcRegistrierungBrowser("https://licensing.example/comsuite");
        }

        private bool RegisterCanExecute(Object pParameter)
        {
            return true;
        }

        #endregion Methods
    }
}
