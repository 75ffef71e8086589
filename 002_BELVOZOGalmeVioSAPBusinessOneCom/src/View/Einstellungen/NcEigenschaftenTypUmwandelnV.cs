/*
 * Binds a form with a combo box and two buttons to the view model given to the constructor. The
 * combo lists EigenschaftsTypen and holds SelektierterEigenschaftsTyp, and the buttons run
 * UmwandelnCmd and CancelCmd. OnInitializeComponent first resolves the controls from the item IDs
 * of the .b1f layout, and BindControlsAsync needs those fields to be set before it runs.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System.Threading.Tasks;
using SAPbouiCOM.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen.NcEigenschaftenTypUmwandeln", "View/Einstellungen/NcEigenschaftenTypUmwandelnV.b1f")]
    class NcEigenschaftenTypUmwandelnV : NcUserFormBase
    {
        #region Fields

        private Button btnUmwandeln;
        private Button btnCancel;

        private NcEigenschaftenTypUmwandelnVM mVM;

        #endregion

        #region Constructor

        /// <summary>
        /// The view model is only stored here; nothing is bound until BindControlsAsync runs.
        /// </summary>
        public NcEigenschaftenTypUmwandelnV(NcEigenschaftenTypUmwandelnVM pVM)
        {
            this.mVM = pVM;
        }

        #endregion

        #region Initialize Component

        public override async Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);

            // Freezing follows the view model's Updating flag, so the form does not redraw while
            // the view model is changing bound values.
            await this.BindFormFreezeValueAsync(mVM, nameof(NcBaseVM.Updating));

            this.BindButtonCommand(this.btnUmwandeln, this.mVM, nameof(NcEigenschaftenTypUmwandelnVM.UmwandelnCmd));
            this.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcEigenschaftenTypUmwandelnVM.CancelCmd));
            // The valid values are bound before the selected value, so the combo already holds the
            // entry that the selected value refers to.
            this.BindComboBoxValidValues(this.cbxEigenschaftsTyp, this.mVM, nameof(NcEigenschaftenTypUmwandelnVM.EigenschaftsTypen));
            await this.BindComboBoxValueAsync(this.cbxEigenschaftsTyp, this.mVM, nameof(NcEigenschaftenTypUmwandelnVM.SelektierterEigenschaftsTyp));
        }

        public override void OnInitializeComponent()
        {
            // Initalisiere UI - Elemente
            this.btnUmwandeln = (SAPbouiCOM.Button)this.GetItem("Item_8").Specific;
            this.btnCancel = (SAPbouiCOM.Button)this.GetItem("Item_10").Specific;
            this.StaticText3 = (SAPbouiCOM.StaticText)this.GetItem("Item_15").Specific;
            this.cbxEigenschaftsTyp = (SAPbouiCOM.ComboBox)this.GetItem("Item_16").Specific;

            this.OnCustomInitialize();
        }
        public override void OnInitializeFormEvents()
        {

        }

        private void OnCustomInitialize()
        {

        }

        #endregion

        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.ComboBox cbxEigenschaftsTyp;
    }
}
