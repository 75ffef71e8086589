/*
 * Shows a search field and a grid of values for one variant property, each row with a checkbox
 * column, all bound to the single property view model given to the constructor. BindControlsAsync
 * ties the grid to Werte, the field to SuchFilter and the search button to SearchWertCommand, so
 * filtering runs through the view model. Pressing Enter in the field is turned into a click on the
 * search button. OK and Abbrechen share one handler that closes the form and does nothing else.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege.Varianten.Wizard
{
    /// <summary>
    /// Ties the form type id to the .b1f layout that supplies the items Item_0 to Item_5 read in
    /// OnInitializeComponent.
    /// </summary>
    [SAPbouiCOM.Framework.FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcWizardAuswahlListe",  "View/Artikelpflege/Varianten/Wizard/NcVariantenWizardEigenschaftsWerteAuswahlV.b1f")]
    class NcVariantenWizardEigenschaftsWerteAuswahlV : NcUserFormBase
    {
        public NcVariantenEigenschaftVM VariantenEigenschaftVM { get; set; }

        /// <summary>
        /// The explicit cast throws InvalidCastException for any view model that is not an
        /// NcVariantenEigenschaftVM, while null is stored as is.
        /// </summary>
        public NcVariantenWizardEigenschaftsWerteAuswahlV(NcBaseVM pVM)
        {
            this.VariantenEigenschaftVM = (NcVariantenEigenschaftVM)pVM;
        }

        private void btnCommand_ClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Leaving BubbleEvent true lets the click continue normally while the form is closed.
            BubbleEvent = true;
            this.UIAPIRawForm.Close();
        }

        public override async Task BindControlsAsync()
        {
            NcVariantenEigenschaftsWertVM lEigenschaftsWertVM = new NcVariantenEigenschaftsWertVM(null, null);
            // Ties the form's freeze state to the view model's Updating value.
            await this.BindFormFreezeValueAsync(this.VariantenEigenschaftVM, nameof(VariantenEigenschaftVM.Updating));

            List<NcGridBaseColumn> lColumns = new List<NcGridBaseColumn>();
            // Wert is created with editable false, so the value text cannot be changed in the
            // grid.
            NcGridEditTextColumn lWertSpalte = new NcGridEditTextColumn("Wert", "Wert", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, editable:false);
            NcGridCheckBoxColumn lAuswahlSpalte = new NcGridCheckBoxColumn("Checked", "Auswahl", true);

            lColumns.Add(lWertSpalte);
            lColumns.Add(lAuswahlSpalte);

            await this.BindGridValuesAsync(this.grdEigenschaftswerte, this.VariantenEigenschaftVM, nameof(this.VariantenEigenschaftVM.Werte), lColumns);
            await this.BindEditTextValueAsync(this.etxtSuchFeld, this.VariantenEigenschaftVM, nameof(VariantenEigenschaftVM.SuchFilter));
            this.BindButtonCommand(this.btnSuchen, this.VariantenEigenschaftVM, nameof(VariantenEigenschaftVM.SearchWertCommand));
        }

        private void EtxtSuchFeld_KeyDownBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            // 13 is the Enter key; setting BubbleEvent false keeps the key from the field, and the
            // click on btnSuchen runs the bound search command, so Enter and the button behave the
            // same.
            if (pVal.CharPressed == 13)
            {
                BubbleEvent = false;
                this.btnSuchen.Item.Click();
            }
        }

        /// <summary>
        /// Initialize components. Called by framework after form created. OK and Abbrechen both
        /// close the list, because each check takes effect at once.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.etxtSuchFeld = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.etxtSuchFeld.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.EtxtSuchFeld_KeyDownBefore);
            this.btnSuchen = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.grdEigenschaftswerte = ((SAPbouiCOM.Grid)(this.GetItem("Item_3").Specific));
            this.btnOkCommand = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnOkCommand.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.btnCommand_ClickBefore);
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnAbbrechen.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.btnCommand_ClickBefore);
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
        }

        void OnCustomInitialize()
        {

        }

        private SAPbouiCOM.Button btnOkCommand;
        private SAPbouiCOM.Grid grdEigenschaftswerte;
        private SAPbouiCOM.Button btnAbbrechen;
        private SAPbouiCOM.EditText etxtSuchFeld;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.Button btnSuchen;
    }
}
