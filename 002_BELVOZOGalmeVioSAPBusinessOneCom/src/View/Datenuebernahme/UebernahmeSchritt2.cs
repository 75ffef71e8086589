/*
 * Builds a second SAP Business One form whose controls all bind to Migration2VM from the shared
 * store. One grid shows FieldMappings with ColumnShowName and SboField columns, and another lists
 * SboStandardFields, which a search box can filter. Buttons are bound to next, previous, cancel,
 * add mapping, remove mapping and filter commands. Pressing Enter in the search box becomes a
 * click on the search button, so it runs the same filter command. Binding and styling have no
 * try/catch, so their errors reach the caller.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM;
    using SAPbouiCOM.Framework;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.UebernahmeSchritt2", "View/Datenuebernahme/UebernahmeSchritt2.b1f")]
    internal class UebernahmeSchritt2 : NcUserFormBase
    {
        /// <summary>
        /// Only the view model is kept; the store itself is not stored on this form.
        /// </summary>
        private NcMigration2VM mVM;

        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.Grid grdMapping;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.Grid grdSboFields;
        private SAPbouiCOM.Button btnRemoveMapping;
        private SAPbouiCOM.Button btnAddMapping;
        private SAPbouiCOM.EditText etxSearch;
        private SAPbouiCOM.Button btnSearch;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.Button btnCancel;

        public UebernahmeSchritt2(NcMigrationVMStore pVMStore)
        {

            this.mVM = pVMStore.Migration2VM;
        }

        public override async Task BindControlsAsync()
        {
            base.BindFormCloseEventAsync(this.mVM);
            await base.BindFormFreezeValueAsync(this.mVM);

            var mappingHeaderVM = new NcFieldMappingVM();
            var sboStandardFields = new NcSboStandardFieldsVM(null);

            //feldmapping datenquelle
            var cols = new List<NcGridBaseColumn>();
            var nameColumn = new NcGridEditTextColumn("ColumnShowName", "Eigenschaft", BoFieldsType.ft_AlphaNumeric, 50);
            var fieldNameCol=new NcGridEditTextColumn("SboField", "Zuordnung", BoFieldsType.ft_AlphaNumeric, 50);
            cols.Add(nameColumn);
            cols.Add(fieldNameCol);
            // Mapping rows come from FieldMappings, and the selected row is written to
            // SelectedFieldMapping.
            await base.BindGridValuesAsync(this.grdMapping, this.mVM, nameof(NcMigration2VM.FieldMappings), cols);
            base.BindGridSelectedRow(this.grdMapping, this.mVM, nameof(NcMigration2VM.SelectedFieldMapping));

            
            //standardFields
            var cols2 = new List<NcGridBaseColumn>();
            var nameColumn2 = new NcGridEditTextColumn("ColumnName", "Feldname", BoFieldsType.ft_AlphaNumeric, 50);            
            cols2.Add(nameColumn2);       ;
            // The field list has the single ColumnName column. Its selected row is written to
            // SelectedSboStandardField.
            await base.BindGridValuesAsync(this.grdSboFields, this.mVM, nameof(NcMigration2VM.SboStandardFields), cols2);
            base.BindGridSelectedRow(this.grdSboFields, this.mVM, nameof(NcMigration2VM.SelectedSboStandardField));


            // Typed text is bound to Searchbox. Filtering only starts through btnSearch and its
            // FilterCmd, or through Enter via etxSuche_KeyDownBefore.
            await base.BindEditTextValueAsync(this.etxSearch, this.mVM, nameof(NcMigration2VM.Searchbox));

            base.BindButtonCommand(this.btnNext, this.mVM, nameof(NcMigration2VM.NextCmd));

            base.BindButtonCommand(this.btnPrevious, this.mVM, nameof(NcMigration2VM.PreviousCmd));

            // The add and remove commands take no arguments from the form. The view model already
            // holds the two selected rows bound above.
            base.BindButtonCommand(this.btnAddMapping, this.mVM, nameof(NcMigration2VM.AddMappingCmd));

            base.BindButtonCommand(this.btnRemoveMapping, this.mVM, nameof(NcMigration2VM.RemoveMappingCmd));
            base.BindButtonCommand(this.btnSearch, this.mVM, nameof(NcMigration2VM.FilterCmd));

            base.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcMigration2VM.CancelCmd));
        }

        /// <summary>
        /// The "Item_n" identifiers match the item UIDs in the .b1f layout.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.grdMapping = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnAddMapping = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnRemoveMapping = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_8").Specific));
            this.grdSboFields = ((SAPbouiCOM.Grid)(this.GetItem("Item_9").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_10").Specific));
            this.etxSearch = ((SAPbouiCOM.EditText)(this.GetItem("Item_11").Specific));
            this.etxSearch.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.etxSuche_KeyDownBefore);
            this.btnSearch = ((SAPbouiCOM.Button)(this.GetItem("Item_12").Specific));
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
        }

        /// <summary>
        /// Called at the end of OnInitializeComponent, after pbxHeader and stxSchritt are assigned.
        /// The header image is &lt;startup folder&gt;\Resources\MigWiz2.jpg.
        /// </summary>
        private void OnCustomInitialize()
        {
            this.pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "MigWiz2.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = 1; //bold
        }

        /// <summary>
        /// Attached to etxSearch.KeyDownBefore in OnInitializeComponent, so it runs before the edit
        /// text processes the key.
        /// </summary>
        private void etxSuche_KeyDownBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // The out flag must be set on every path. The default of true lets every key except
            // Enter through unchanged.
            BubbleEvent = true;
            // Character 13 is the carriage return that the Enter key produces.
            if (pVal.CharPressed == 13)
            {
                // Cancelling the event keeps Enter from reaching the edit text. The simulated
                // click then runs the button's bound FilterCmd, just as a mouse click would.
                BubbleEvent = false;
                this.btnSearch.Item.Click(); 
            }
        }
    }
}
