/*
 * Collects a new item code and name, an "open master" check box and a review grid of variants,
 * with check, back, start and cancel buttons. The constructor keeps the store's step-three view
 * model. BindControlsAsync binds every input, the grid and the buttons to named members of that
 * model, and the item-code box is also linked to the AutoItemDocumentNumbering property. A grid
 * click handler passes the row's item number to OpenPropertyMapping when a "Werte Ok?" cell is
 * clicked. When the form closes, OnFormCloseAfter detaches the form's CloseView handler from the
 * view model's CloseViewEvent.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren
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
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren.NcVariantenZusamenfuehrenSchritt3", "View/Wizards/Varianten/Zusammenfuehren/NcVariantenZusamenfuehrenSchritt3.b1f")]
    class NcVariantenZusammenfuehrenSchritt3 : NcUserFormBase
    {
        #region Binding fields
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.EditText etxBezeichnungNeu;
        private SAPbouiCOM.EditText etxItemCodeNeu;
        private SAPbouiCOM.Button btnCheckItemCode;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.Grid grdVarianten;
        private SAPbouiCOM.Button btnStart;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.CheckBox cbxOpenMaster;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText stxSchritt;
        #endregion

        public NcVariantenZusammenfuehrenSchritt3(NcVariantenZusammenfuehrenStoreVM pVM)
        {
            // Only the step-three part of the store is kept. The bindings, the click handler and
            // the close handler all use it.
            this.mVM = pVM.mSchritt3VM;
        }

        /// <summary>
        /// Raises the <see cref="E:SAPbouiCOM.Framework.FormBase.ClickBefore" /> event.
        /// </summary>
        /// <param name="sboObject">The sbo object.</param>
        /// <param name="pVal">The p value.</param>
        /// <param name="BubbleEvent">if set to <c>true</c> [bubble event].</param>
        private void grdVarianten_ClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // SAP's default handling is cancelled for every click on this grid. Only the branch
            // below reacts to a click.
            BubbleEvent = false;

            // Acts only on the "Werte Ok?" column and on rows with index 0 or more, so a row index
            // of -1, such as a header click, is ignored.
            if (pVal.ColUID == "Werte Ok?" && pVal.Row > -1)
            {
                // Maps the visible row to its data table row before reading "Artikelnr.", because
                // sorting can reorder them; visible row 0 may hold data row 3.
                String lArtikelnr = this.grdVarianten.DataTable.GetValue("Artikelnr.", this.grdVarianten.GetDataTableRowIndex(pVal.Row)).ToString();
                this.mVM.OpenPropertyMapping(lArtikelnr);

            }
        }

        #region VARIABLEN

        /// <summary>
        /// Step view model taken from the store in the constructor.
        /// </summary>
        private NcVariantenZusammenfuehrenSchritt3VM mVM;

        #endregion

        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);
            await this.BindFormFreezeValueAsync(this.mVM, "Updating");

            // The item-code box shows MasterItemCode. Its Item is also passed to
            // BindControlDisabledAsync with AutoItemDocumentNumbering, tying whether it can be
            // edited to that property.
            await this.BindEditTextValueAsync(this.etxItemCodeNeu, this.mVM, "MasterItemCode");
            await this.BindControlDisabledAsync(this.etxItemCodeNeu.Item, this.mVM, "AutoItemDocumentNumbering");

            await this.BindEditTextValueAsync(this.etxBezeichnungNeu, this.mVM, "MasterItemName");

            // The check box value is bound to OpenMaster.
            await this.BindCheckBoxValueAsync(this.cbxOpenMaster, this.mVM, "OpenMaster");

          //Varianten

            NcVarianteFinalVM VarianteFinalVM = new NcVarianteFinalVM(null);

            // The handler grdVarianten_ClickBefore reads the column names "Artikelnr." and "Werte
            // Ok?", so they must stay as they are. Only the "Werte Ok?" column passes type, size
            // and the extra flag here.
            List<NcGridBaseColumn> VariantenColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn Artikelnummer = new NcGridEditTextColumn("ItemCode", "Artikelnr.");
            NcGridEditTextColumn Bezeichnung = new NcGridEditTextColumn("ItemName", "Bezeichnung");
            NcGridEditTextColumn WerteOk = new NcGridEditTextColumn("WerteOk", "Werte Ok?", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50, true);

            VariantenColumns.Add(Artikelnummer);
            VariantenColumns.Add(Bezeichnung);
            VariantenColumns.Add(WerteOk);

            await this.BindGridValuesAsync(this.grdVarianten, this.mVM, "Varianten", VariantenColumns);
            base.BindGridSelectedRow(this.grdVarianten, this.mVM, "SelectedVariante");

            // The check button runs ItemCodePruefenCmd. Back, start and cancel run PreviousCmd,
            // StartCmd and CancelCmd.
            base.BindButtonCommand(this.btnCheckItemCode, this.mVM, "ItemCodePruefenCmd");
            base.BindButtonCommand(this.btnPrevious, this.mVM, "PreviousCmd");
            base.BindButtonCommand(this.btnStart, this.mVM, "StartCmd");
            base.BindButtonCommand(this.btnCancel, this.mVM, "CancelCmd");

        }

        /// <summary>
        /// Called when [form close after].
        /// </summary>
        /// <param name="pVal">The p value.</param>
        protected override void OnFormCloseAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Base close handling runs first, and only then is the view model handler detached.
            base.OnFormCloseAfter(pVal);

            // Removes this form's CloseView from the view model's CloseViewEvent, so a later raise
            // of that event no longer calls into the closed form.
            this.mVM.CloseViewEvent -= this.CloseView;
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.etxItemCodeNeu = ((SAPbouiCOM.EditText)(this.GetItem("Item_3").Specific));
            this.btnCheckItemCode = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_5").Specific));
            this.etxBezeichnungNeu = ((SAPbouiCOM.EditText)(this.GetItem("Item_6").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_7").Specific));
            this.grdVarianten = ((SAPbouiCOM.Grid)(this.GetItem("Item_8").Specific));
            this.grdVarianten.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.grdVarianten_ClickBefore);
            this.cbxOpenMaster = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_9").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_10").Specific));
            this.btnStart = ((SAPbouiCOM.Button)(this.GetItem("Item_11").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_12").Specific));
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
            // Same header setup as the other steps, using the VarWiz3 image.
            this.pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWiz3.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }
    }
}
