/*
 * Builds an SAP Business One form from its .b1f layout and binds two grids of selectable entries
 * to Migration1VM, which the constructor takes from a shared view-model store.
 * OnInitializeComponent looks up each control by item UID and then styles the header.
 * BindControlsAsync then connects the grids, their row selection, and the next and cancel buttons
 * to that view model. BindControlsAsync uses the control fields, so OnInitializeComponent must
 * have assigned them first.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM;
    using SAPbouiCOM.Framework;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.UebernahmeSchritt1", "View/Datenuebernahme/UebernahmeSchritt1.b1f")]
	internal class UebernahmeSchritt1 : NcUserFormBase
    {
        /// <summary>
        /// The whole store is kept here, but every binding in this form goes through mVM alone.
        /// </summary>
        public NcMigrationVMStore mVMStore { get; set; }

        /// <summary>
        /// Read from the store once, in the constructor. Every binding below targets this object.
        /// </summary>
        private NcMigration1VM mVM;

        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.Grid grdQueryGroups;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.Grid grdItemGroups;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.StaticText stxSchritt;

        public UebernahmeSchritt1(NcMigrationVMStore pVMStore)
        {
            mVMStore = pVMStore;
            this.mVM = pVMStore.Migration1VM;
        }

        public override async Task BindControlsAsync()
        {
            try
            {
                base.BindFormCloseEventAsync(this.mVM);
                await base.BindFormFreezeValueAsync(this.mVM);

                var qryGroupHeaderVM = new NcQryGroupsVM();
                var cols = new List<NcGridBaseColumn>();
                var nameColumn = new NcGridEditTextColumn("ColumnName", "Eigenschaft", BoFieldsType.ft_AlphaNumeric, 50);
                var isSelectedColumn = new NcGridCheckBoxColumn("IsSelected", "Auswahl", true);
                cols.Add(nameColumn);
                cols.Add(isSelectedColumn);
                // The grid is filled from QueryGroups using the ColumnName text column and the
                // IsSelected checkbox column. The next line writes the row the user selects into
                // SelectedQueryGroup.
                await base.BindGridValuesAsync(this.grdQueryGroups, this.mVM, nameof(NcMigration1VM.QueryGroups), cols);
                base.BindGridSelectedRow(this.grdQueryGroups, this.mVM, nameof(NcMigration1VM.SelectedQueryGroup));

                var itemGroupHeaderVM = new NcItemGroupsVM();
                var cols2 = new List<NcGridBaseColumn>();
                var nameColumn2 = new NcGridEditTextColumn("GroupName", "Artikelgruppe", BoFieldsType.ft_AlphaNumeric, 50);
                var isSelectedColumn2 = new NcGridCheckBoxColumn("IsSelected", "Auswahl", true);
                cols2.Add(nameColumn2);
                cols2.Add(isSelectedColumn2);
                // ItemGroups follows the same pattern, with GroupName as the text column and the
                // selected row going to SelectedItemGroup.
                await base.BindGridValuesAsync(this.grdItemGroups, this.mVM, nameof(NcMigration1VM.ItemGroups), cols2);
                base.BindGridSelectedRow(this.grdItemGroups, this.mVM, nameof(NcMigration1VM.SelectedItemGroup));               

                base.BindButtonCommand(this.btnNext, this.mVM, nameof(NcMigration1VM.NextCmd));

                base.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcMigration1VM.CancelCmd));
            }
            catch (Exception ex)
            {
                // A failure during binding is shown with its message and stack trace instead of
                // being thrown. Bindings after the failing step are not made.
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
            }
        }

        /// <summary>
        /// Each Specific is cast to its control type, so an item of another type throws
        /// InvalidCastException. OnCustomInitialize runs last because it uses pbxHeader and
        /// stxSchritt, which are assigned just before.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.grdQueryGroups = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_4").Specific));
            this.grdItemGroups = ((SAPbouiCOM.Grid)(this.GetItem("Item_5").Specific));
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_2").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_8").Specific));
            this.OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            try
            {
                // The path resolves to <startup folder>\Resources\MigWiz1.jpg, based on the
                // executable's directory and not the current working directory.
                this.pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "MigWiz1.jpg");
                this.stxSchritt.Item.FontSize = 11;
                this.stxSchritt.Item.TextStyle = 1; //bold
            }
            catch (Exception ex)
            {
                // The error is only reported, so the exception does not escape
                // OnInitializeComponent.
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
            }
        }
    }
}
