/*
 * Shows a registration form with a license key field and three buttons, and passes all behavior to
 * a view model it creates itself. The key text is two-way bound to LicenseKey, the buttons run the
 * register, next and cancel commands, and the form is frozen while the view model's Updating flag
 * is set.
 */
using SAPbouiCOM.Framework;
using System;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Registrierung;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Registrierung
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Registrierung.NcRegistrationV", "View/Registrierung/NcRegistrationV.b1f")]

    class NcRegistrationV : Framework.General.View.NcUserFormBase
    {
        #region ViewModel
        /// <summary>
        /// Created together with the form and held privately, so no other view shares this form's
        /// state.
        /// </summary>
        NcRegistrationVM mVM = new NcRegistrationVM();
        #endregion

        #region Controls
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.etxtLicenseKey = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_15").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_16").Specific));
            this.btnRegister = ((SAPbouiCOM.Button)(this.GetItem("Item_17").Specific));
            OnCustomInitialize();
        }

        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.EditText etxtLicenseKey;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.Button btnRegister;

        public override void OnInitializeFormEvents()
        {
        }

        #endregion

        #region Binden der Controls
        /// <summary>
        /// Uses the control fields that OnInitializeComponent fills, so it has to run after that
        /// method.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            await BindFormFreezeValueAsync(mVM, nameof(NcRegistrationVM.Updating));
            await BindEditTextValueAsync(etxtLicenseKey, mVM, nameof(NcRegistrationVM.LicenseKey));
            BindButtonCommand(btnRegister, mVM, nameof(NcRegistrationVM.RegisterCmd));
            BindButtonCommand(btnNext, mVM, nameof(NcRegistrationVM.NextCmd));
            BindButtonCommand(btnCancel, mVM, nameof(NcRegistrationVM.CancelCmd));
        }
        #endregion

        private void OnCustomInitialize()
        {
        }
    }
}
