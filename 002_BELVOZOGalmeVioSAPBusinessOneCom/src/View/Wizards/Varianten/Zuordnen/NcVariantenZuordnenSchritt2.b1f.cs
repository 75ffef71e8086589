/*
 * Shows a wizard step with a grid of variants listing item number, name and a "Werte Ok?" column,
 * plus back, start and cancel buttons. As in step one, the constructor keeps only the store's
 * step-two view model. BindControlsAsync then ties the grid, its selected row and the buttons to
 * that model's named properties and commands. A click handler on the grid turns a click in a
 * "Werte Ok?" cell into a call to the view model's OpenPropertyMapping with that row's item
 * number.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM.Framework;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Application = System.Windows.Forms.Application;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zuordnen;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen.NcVariantenZuordnenSchritt2", "View/Wizards/Varianten/Zuordnen/NcVariantenZuordnenSchritt2.b1f")]
    class NcVariantenZuordnenSchritt2 : NcUserFormBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NcVariantenZuordnenSchritt2"/> class.
        /// </summary>
        public NcVariantenZuordnenSchritt2(NcVariantenZuordnenStoreVM pVM)
        {
            // Only the step-two part of the store is kept. The bindings and the grid click handler
            // both depend on it.
            this.mVM = pVM.mSchritt2VM;
        }

        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);
            // Ties the form's freeze state to the view model's Updating property.
            await this.BindFormFreezeValueAsync(this.mVM, "Updating");

            //Varianten
            NcVarianteFinalVM VarianteFinalVM = new NcVarianteFinalVM(null);

            // The column names passed as second argument, "Artikelnr." and "Werte Ok?", are read
            // back by grdVarianten_ClickBefore. Changing them here breaks that handler without any
            // compile error.
            List<NcGridBaseColumn> VariantenColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn Artikelnummer = new NcGridEditTextColumn("ItemCode", "Artikelnr.", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn Bezeichnung = new NcGridEditTextColumn("ItemName", "Bezeichnung", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn WerteOk = new NcGridEditTextColumn("WerteOk", "Werte Ok?", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50, true);

            VariantenColumns.Add(Artikelnummer);
            VariantenColumns.Add(Bezeichnung);
            VariantenColumns.Add(WerteOk);

            // Grid rows come from the view model's Varianten property, and the selected row is
            // reported to SelectedVariante.
            await this.BindGridValuesAsync(this.grdVarianten, this.mVM, "Varianten", VariantenColumns);
            base.BindGridSelectedRow(this.grdVarianten, this.mVM, "SelectedVariante");

            // Back, start and cancel run PreviousCmd, StartCmd and CancelCmd on the view model.
            base.BindButtonCommand(this.btnPrevious, this.mVM, "PreviousCmd");
            base.BindButtonCommand(this.btnStart, this.mVM, "StartCmd");
            base.BindButtonCommand(this.btnCancel, this.mVM, "CancelCmd");
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.grdVarianten = ((SAPbouiCOM.Grid)(this.GetItem("Item_3").Specific));
            this.grdVarianten.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.grdVarianten_ClickBefore);
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnStart = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.OnCustomInitialize();
        }

        /// <summary>
        /// Initialize form events. Called by framework before form creation.
        /// </summary>
        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // Same header setup as step one, but with the step-two image file.
            this.pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWizAdd2.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }

        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.Grid grdVarianten;
        private SAPbouiCOM.Button btnStart;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.StaticText stxSchritt;

        #region VARIABLEN

        private NcVariantenZuordnen2VM mVM;

        #endregion

        /// <summary>
        /// Raises the <see cref="E:SAPbouiCOM.Framework.FormBase.ClickBefore" /> event.
        /// </summary>
        /// <param name="sboObject">The sbo object.</param>
        /// <param name="pVal">The p value.</param>
        /// <param name="BubbleEvent">if set to <c>true</c> [bubble event].</param>
        private void grdVarianten_ClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // SAP's default handling is cancelled for every click on this grid, wherever it lands.
            // Only the branch below reacts to a click.
            BubbleEvent = false;

            // Acts only on the "Werte Ok?" column and on rows with index 0 or more, so a row index
            // of -1, such as a header click, is ignored.
            if (pVal.ColUID == "Werte Ok?" && pVal.Row > -1)
            {
                // GetDataTableRowIndex maps the clicked grid row to its data table row, and these
                // can differ when the grid is sorted. For example, visible row 0 may hold data row
                // 3, and the item number is read from data row 3.
                String lArtikelnr = this.grdVarianten.DataTable.GetValue("Artikelnr.", this.grdVarianten.GetDataTableRowIndex(pVal.Row)).ToString();
                // The item number is passed as text, and the view model decides what to open for
                // it.
                this.mVM.OpenPropertyMapping(lArtikelnr);

            }
        }
    }
}
