/*
 * Shows a grid of languages, each with a check box, bound to the view model's Werte list, with OK
 * and cancel buttons tied to its OkCommand and AbbrechenCommand. OnInitializeComponent resolves
 * the grid and buttons from their item IDs. BindControlsAsync then binds them to the view model,
 * so it depends on those fields being set first.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen.NcSprachauswahlV", "View/Einstellungen/NcSprachauswahlV.b1f")]
    class NcSprachauswahlV : NcUserFormBase
    {
        #region Fields

        private Grid grdListe;
        private Button btnOk;
        private Button btnCancel;

        private NcSprachauswahlVM mVM;

        #endregion

        #region Constructor

        public NcSprachauswahlV(NcSprachauswahlVM pVM)
        {
            this.mVM = pVM;
        }

        #endregion

        #region Methods

        public override async Task BindControlsAsync()
        {
            // The form stays frozen while the grid columns and buttons are bound, and is thawed at
            // the end so the finished layout draws in one step.
            this.UIAPIRawForm.Freeze(true);

            this.BindFormCloseEventAsync(this.mVM);

            _ = new NcLanguageSelectionVM();
            // Each spec names a property of the row items. Name shows as alphanumeric text under
            // the heading Sprache, and IsSelected shows as a check box under Auswahl, the one
            // column given editable: true.
            var colspecs = new List<NcGridBaseColumn>()
            {
                new NcGridEditTextColumn(nameof(NcLanguageSelectionVM.Name), "Sprache", BoFieldsType.ft_AlphaNumeric),
                new NcGridCheckBoxColumn(nameof(NcLanguageSelectionVM.IsSelected), "Auswahl", editable: true),
            };
            await this.BindGridValuesAsync(this.grdListe, this.mVM, nameof(NcSprachauswahlVM.Werte), colspecs);
            this.BindButtonCommand(this.btnOk, this.mVM, nameof(NcSprachauswahlVM.OkCommand));
            this.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcSprachauswahlVM.AbbrechenCommand));

            this.UIAPIRawForm.Freeze(false);
        }

        public override void OnInitializeComponent()
        {
            // Initalisiere UI - Elemente
            this.grdListe = (SAPbouiCOM.Grid)this.GetItem("Item_0").Specific;
            this.btnOk = (SAPbouiCOM.Button)this.GetItem("Item_1").Specific;
            this.btnCancel = (SAPbouiCOM.Button)this.GetItem("Item_2").Specific;

            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {

        }

        private void OnCustomInitialize()
        {

        }
        #endregion
    }
}
