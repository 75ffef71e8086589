/*
 * Builds a fourth SAP Business One form with two user-field grids, both bound to Migration4VM from
 * the shared store. The ImageUserFields grid shows Position, FieldName and an IsSelected checkbox,
 * while the DocumentUserFields grid shows only FieldName and IsSelected. Each grid has its own up
 * and down buttons bound to view-model commands. Next, previous and cancel are bound to further
 * commands, and a checkbox is bound to FehlendeBilder. OnInitializeComponent must assign the
 * controls before BindControlsAsync can bind them.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM;
    using SAPbouiCOM.Framework;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.UebernahmeSchritt4", "View/Datenuebernahme/UebernahmeSchritt4.b1f")]
    internal class UebernahmeSchritt4 : NcUserFormBase
    {
        /// <summary>
        /// Taken from the store in the constructor; the store itself is not kept.
        /// </summary>
        private NcMigration4VM mVM;

        private SAPbouiCOM.Grid grdImageUserFields;
        private SAPbouiCOM.StaticText lbImageText;
        private SAPbouiCOM.Button btnImageUp;
        private SAPbouiCOM.Button btnImageDown;
        private SAPbouiCOM.Grid grdDocumentUserFields;
        private SAPbouiCOM.StaticText lbDocumentText;
        private SAPbouiCOM.Button btnDocumentUp;
        private SAPbouiCOM.Button btnDocumentDown;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.CheckBox cbxFehlendeBilder;

        public UebernahmeSchritt4(NcMigrationVMStore pVMStore)
        {
            this.mVM = pVMStore.Migration4VM;
        }

        public override async Task BindControlsAsync()
        {
            base.BindFormCloseEventAsync(this.mVM);
            await base.BindFormFreezeValueAsync(this.mVM);

            var imageFieldHeaderVM = new NcUserFieldSelectionVM(0, null);

            var cols = new List<NcGridBaseColumn>();

            // Position is typed ft_Integer with size 10, unlike the alphanumeric text columns.
            // Only the image grid has this column.
            var columnPosition = new NcGridEditTextColumn("Position", "Pos", SAPbouiCOM.BoFieldsType.ft_Integer, 10);
            var columnName = new NcGridEditTextColumn("FieldName", "Feld", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            var isSelectedColumn = new NcGridCheckBoxColumn("IsSelected", "Auswahl", true);
            cols.Add(columnPosition);
            cols.Add(columnName);
            cols.Add(isSelectedColumn);
            await base.BindGridValuesAsync(this.grdImageUserFields, this.mVM, nameof(NcMigration4VM.ImageUserFields), cols);
            // Selecting an image row updates SelectedImageUserField on the view model.
            base.BindGridSelectedRow(this.grdImageUserFields, this.mVM, nameof(NcMigration4VM.SelectedImageUserField));

            // These buttons only forward clicks to ImageFieldUpCmd and ImageFieldDownCmd; the form
            // has no ordering logic of its own.
            base.BindButtonCommand(this.btnImageUp, this.mVM, nameof(NcMigration4VM.ImageFieldUpCmd));
            base.BindButtonCommand(this.btnImageDown, this.mVM, nameof(NcMigration4VM.ImageFieldDownCmd));

            var cols2 = new List<NcGridBaseColumn>();

            var columnName2 = new NcGridEditTextColumn("FieldName", "Feld", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            var isSelectedColumn2 = new NcGridCheckBoxColumn("IsSelected", "Auswahl", true);
            cols2.Add(columnName2);
            cols2.Add(isSelectedColumn2);
            // The document grid binds the same way to DocumentUserFields and
            // SelectedDocumentUserField, but without a Position column.
            await base.BindGridValuesAsync(this.grdDocumentUserFields, this.mVM, nameof(NcMigration4VM.DocumentUserFields), cols2);
            base.BindGridSelectedRow(this.grdDocumentUserFields, this.mVM, nameof(NcMigration4VM.SelectedDocumentUserField));

            // The document buttons use their own commands, separate from the image ones.
            base.BindButtonCommand(this.btnDocumentUp, this.mVM, nameof(NcMigration4VM.DocumentFieldUpCmd));
            base.BindButtonCommand(this.btnDocumentDown, this.mVM, nameof(NcMigration4VM.DocumentFieldDownCmd));


            base.BindButtonCommand(this.btnNext, this.mVM, nameof(NcMigration4VM.NextCmd));

            base.BindButtonCommand(this.btnPrevious, this.mVM, nameof(NcMigration4VM.PreviousCmd));
            base.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcMigration4VM.CancelCmd));

            // Bound last. The checkbox state maps to FehlendeBilder on the view model.
            await base.BindCheckBoxValueAsync(this.cbxFehlendeBilder, this.mVM, nameof(NcMigration4VM.FehlendeBilder));
        }

        /// <summary>
        /// Controls can be looked up by UID in any order, because only OnCustomInitialize, called
        /// last, depends on them. An item of another type makes its cast throw.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.grdImageUserFields = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.lbImageText = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnImageUp = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnImageDown = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_8").Specific));
            this.grdDocumentUserFields = ((SAPbouiCOM.Grid)(this.GetItem("Item_9").Specific));
            this.lbDocumentText = ((SAPbouiCOM.StaticText)(this.GetItem("Item_10").Specific));
            this.btnDocumentUp = ((SAPbouiCOM.Button)(this.GetItem("Item_11").Specific));
            this.btnDocumentDown = ((SAPbouiCOM.Button)(this.GetItem("Item_12").Specific));
            this.cbxFehlendeBilder = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_14").Specific));
            this.OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {
        }
        /// <summary>
        /// Sets the header image to &lt;startup folder&gt;\Resources\MigWiz4.jpg and enlarges
        /// stxSchritt. With no try/catch here, any failure escapes OnInitializeComponent.
        /// </summary>
        private void OnCustomInitialize()
        {
            this.pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "MigWiz4.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = 1; //bold
        }
    }
}
