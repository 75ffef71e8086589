/*
 * Password prompt for the maintenance mode. The masked edit text is bound to the view model's
 * Passwort, and OK and Abbrechen run its OkCommand and AbbrechenCommand. Pressing Enter in the
 * field clicks OK, so the password can be confirmed from the keyboard.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using System;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.NcMigrationPassword", "View/NcWartungsmodusV.b1f")]
    internal class NcWartungsmodusV : NcUserFormBase
    {
        private StaticText lbPasswort;
        private SAPbouiCOM.EditText etxtPasswort;
        private Button btnOK;
        private Button btnAbbrechen;

        #region Datenbindungen

        #region Events

        /// <summary>
        /// Runs after the key has been handled. Character code 13 is Enter, and clicking the button
        /// goes down the same path as a mouse click, running OkCommand through the button binding.
        /// </summary>
        private void etxtPasswort_KeyDownAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            int IntEnter = 13;
            int Char = pVal.CharPressed;

            if (Char == IntEnter)
            {
                btnOK.Item.Click();
            }
        }

        #endregion 
        public async override Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mWartungsmodusVM);
            await BindFormFreezeValueAsync(mWartungsmodusVM, nameof(NcWartungsmodusVM.Updating));
            await BindEditTextValueAsync(etxtPasswort, mWartungsmodusVM, nameof(NcWartungsmodusVM.Passwort));
            BindButtonCommand(btnOK, mWartungsmodusVM, nameof(NcWartungsmodusVM.OkCommand));
            BindButtonCommand(btnAbbrechen, mWartungsmodusVM, nameof(NcWartungsmodusVM.AbbrechenCommand));
        }

        #endregion

        #region Initialisierungen

        public override void OnInitializeComponent()
        {
            this.lbPasswort = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.etxtPasswort = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.etxtPasswort.KeyDownAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.etxtPasswort_KeyDownAfter);
            this.btnOK = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // The password is shown masked.
            this.etxtPasswort.IsPassword = true;
        }

        #endregion 

        NcWartungsmodusVM mWartungsmodusVM;
        public NcWartungsmodusV(NcWartungsmodusVM pWartungsmodusVM)
        {
            mWartungsmodusVM = pWartungsmodusVM;
        }
    }
}
