/*
 * Main wizard form for creating item variants: it shows the article number and name and a grid of
 * variant properties with their value text, all bound to one wizard view model received in the
 * constructor. The grid's selected row feeds SelectedVariantenEigenschaft, and three buttons run
 * the generate, move-up and move-down commands. Clicking a cell in the Werte column opens a
 * separate view for that row's property view model. Abbrechen closes the form directly.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege.Varianten.Wizard
{
    /// <summary>
    /// Form type id and .b1f layout; the layout provides Item_0 to Item_9 looked up in
    /// OnInitializeComponent.
    /// </summary>
    [SAPbouiCOM.Framework.FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcVariantenWizard", "View/Artikelpflege/Varianten/Wizard/NcVariantenWizardV.b1f")]
    class NcVariantenWizardV : NcUserFormBase
    {

        private NcVariantenWizardVM mVariantenWizardVM;

        public NcVariantenWizardV(NcVariantenWizardVM pVariantenWizardVM)
        {
            mVariantenWizardVM = pVariantenWizardVM;
        }

        private void btnAbbrechen_ClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // BubbleEvent false suppresses the button's default handling, so closing the form is
            // the whole action.
            BubbleEvent = false;
            this.UIAPIRawForm.Close();
        }

        public override async Task BindControlsAsync()
        {
            // The freeze around the binding stops the form from redrawing after each control is
            // bound; later freezes follow the view model's Updating value.
            this.UIAPIRawForm.Freeze(true);
            NcVariantenEigenschaftVM lVariantenEigenschaftVM = new NcVariantenEigenschaftVM(null, null);
            await this.BindEditTextValueAsync(etxtArtikelNr, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.Artikelnummer));
            await this.BindEditTextValueAsync(etxtArtikelname, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.Artikelname));
            await this.BindFormFreezeValueAsync(this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.Updating));

            List<NcGridBaseColumn> lColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn lEigenschaftSpalte = new NcGridEditTextColumn("Name", "Eigenschaft", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, editable: false);
            // WerteText is the only column with a click handler; a click on a value cell passes
            // that row's view model to EigenschaftWertColumn_CellClickedEvent.
            NcGridEditTextColumn lWertSpalte = new NcGridEditTextColumn("WerteText", "Werte", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, editable: true);
            lWertSpalte.CellClickedEvent += EigenschaftWertColumn_CellClickedEvent;

            lColumns.Add(lEigenschaftSpalte);
            lColumns.Add(lWertSpalte);

            await this.BindGridValuesAsync(grdArtikelEigenschaften, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.VariantenEigenschaften), lColumns);
            // Keeps SelectedVariantenEigenschaft in step with the grid's selected row.
            this.BindGridSelectedRow(this.grdArtikelEigenschaften, this.mVariantenWizardVM, nameof(mVariantenWizardVM.SelectedVariantenEigenschaft));
            this.BindButtonCommand(this.btnGenerateVariantsCmd, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.GenerateVariantsCommand));
            this.BindButtonCommand(this.btnEigenschaftNachOben, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.EigenschaftNachObenCommand));
            this.BindButtonCommand(this.btnEigenschaftNachUnten, this.mVariantenWizardVM, nameof(this.mVariantenWizardVM.EigenschaftNachUntenCommand));

            this.UIAPIRawForm.Freeze(false);
        }

        private async void EigenschaftWertColumn_CellClickedEvent(NcBaseVM pVM)
        {
            // The cast uses as, so a row view model of another type reaches the view service as
            // null.
            NcVariantenEigenschaftVM lEigenschaftVM = pVM as NcVariantenEigenschaftVM;

            // Because the handler is async void, it returns to the grid at the first await, and an
            // exception from the view service does not reach the code that raised the event.
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(lEigenschaftVM);
        }

        private void tmpAuswahlListe_CloseAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            (this.mVariantenWizardVM.GenerateVariantsCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.etxtArtikelNr = ((SAPbouiCOM.EditText)(this.GetItem("Item_2").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_3").Specific));
            this.etxtArtikelname = ((SAPbouiCOM.EditText)(this.GetItem("Item_4").Specific));
            this.grdArtikelEigenschaften = ((SAPbouiCOM.Grid)(this.GetItem("Item_5").Specific));
            this.btnEigenschaftNachOben = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.btnEigenschaftNachUnten = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.btnGenerateVariantsCmd = ((SAPbouiCOM.Button)(this.GetItem("Item_8").Specific));
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.btnAbbrechen.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.btnAbbrechen_ClickBefore);
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // The header image is loaded from the Resources folder under the application's startup
            // directory.
            pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWizNew1.jpg");
        }

        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.EditText etxtArtikelNr;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.EditText etxtArtikelname;
        private SAPbouiCOM.Grid grdArtikelEigenschaften;
        private SAPbouiCOM.Button btnGenerateVariantsCmd;
        private SAPbouiCOM.Button btnAbbrechen;
        private SAPbouiCOM.Button btnEigenschaftNachOben;
        private SAPbouiCOM.Button btnEigenschaftNachUnten;
        private SAPbouiCOM.PictureBox pbxHeader;
		private SAPbouiCOM.Button Button1;
	}
}
