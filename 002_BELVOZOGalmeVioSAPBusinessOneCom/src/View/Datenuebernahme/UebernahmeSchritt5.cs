/*
 * Fifth page of the data-migration wizard, an SAP Business One form whose state lives in
 * NcMigration5VM, taken from the shared NcMigrationVMStore. OnInitializeComponent fetches the
 * controls and styles the header and step label. BindControlsAsync then connects two selectable
 * grids for platforms and languages, the insert and update options and a configuration name. It
 * also binds the previous, save, test, migrate and cancel commands. Any exception raised while
 * binding is shown in a message box instead of being rethrown, so the form still opens, possibly
 * only partly bound.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    using System;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using SAPbobsCOM;
    using SAPbouiCOM.Framework;
    using Framework = SAPbouiCOM.Framework;

    /// <summary>
    /// Links the class to its form type id and to the .b1f layout file that defines the item ids
    /// used in OnInitializeComponent.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.UebernahmeSchritt5", "View/Datenuebernahme/UebernahmeSchritt5.b1f")]
    internal class UebernahmeSchritt5 : NcUserFormBase
    {
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.CheckBox cbxAdd;
        private SAPbouiCOM.CheckBox cbxUpdate;
        private SAPbouiCOM.Button btnTest;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.EditText etxConfigName;
        private SAPbouiCOM.Button btnSaveConfig;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.Grid grdPlatforms;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.Grid grdLanguages;
        private SAPbouiCOM.Button btnMigrate;
        private SAPbouiCOM.CheckBox cbxNewImport;
        /// <summary>
        /// View model for this step; every binding and command on the form goes through it.
        /// </summary>
        private NcMigration5VM mVM;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.Button btnCancel;

        /// <summary>
        /// Only picks this step's view model out of the store. The controls do not exist yet at
        /// this point; they are fetched in OnInitializeComponent.
        /// </summary>
        public UebernahmeSchritt5(NcMigrationVMStore pVMStore)
        {
            this.mVM = pVMStore.Migration5VM;
        }

        public async override System.Threading.Tasks.Task BindControlsAsync()
        {
            try
            {
                this.BindFormCloseEventAsync(this.mVM);
                // Ties freezing of the form to the view model's Updating property, so the form is
                // frozen while that property is true.
                await this.BindFormFreezeValueAsync(this.mVM, "Updating");
                // The new-import checkbox is hidden and never bound, so it has no effect on this
                // step.
                this.cbxNewImport.Item.Visible = false;

                NcPlatformSelectionVM tmpPlatformVM = new NcPlatformSelectionVM(null, null, false);
                NcLanguageSelectionVM tmpLanguageVM = new NcLanguageSelectionVM(0, null, false);

                //Plattformen
                System.Collections.Generic.List<BusinessOne.Framework.General.View.Binding.Grid.NcGridBaseColumn> lColumns = new System.Collections.Generic.List<BusinessOne.Framework.General.View.Binding.Grid.NcGridBaseColumn>();
                // Property names here are plain strings and must match the row view-model
                // properties. A renamed property is not caught by the compiler, and the column
                // would stop binding.
                BusinessOne.Framework.General.View.Binding.Grid.NcGridEditTextColumn lColumnName = new BusinessOne.Framework.General.View.Binding.Grid.NcGridEditTextColumn("Name", "Plattform", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50, false, null);
                BusinessOne.Framework.General.View.Binding.Grid.NcGridCheckBoxColumn lColumnSelected = new BusinessOne.Framework.General.View.Binding.Grid.NcGridCheckBoxColumn("IsSelected", "Auswahl", true);

                lColumns.Add(lColumnName);
                lColumns.Add(lColumnSelected);

                // Platforms supplies the rows, while SelectedPlatform follows the grid's current
                // row; this is separate from the IsSelected ticks in the checkbox column.
                await this.BindGridValuesAsync(this.grdPlatforms, this.mVM, "Platforms", lColumns);
                this.BindGridSelectedRow(this.grdPlatforms, this.mVM, "SelectedPlatform");

                //Sprachen
                lColumns = new System.Collections.Generic.List<BusinessOne.Framework.General.View.Binding.Grid.NcGridBaseColumn>();
                // The language grid gets its own new column list with the same two-column layout
                // as the platform grid.
                lColumnName = new BusinessOne.Framework.General.View.Binding.Grid.NcGridEditTextColumn("Name", "Language", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50, false, null);
                lColumnSelected = new BusinessOne.Framework.General.View.Binding.Grid.NcGridCheckBoxColumn("IsSelected", "Auswahl", true);

                lColumns.Add(lColumnName);
                lColumns.Add(lColumnSelected);

                await this.BindGridValuesAsync(this.grdLanguages, this.mVM, "Languages", lColumns);
                this.BindGridSelectedRow(this.grdLanguages, this.mVM, "SelectedLanguage");

                // Insert and Update are independent checkboxes, so both, one or neither may be
                // ticked.
                await this.BindCheckBoxValueAsync(this.cbxAdd, this.mVM, "Insert");
                await this.BindCheckBoxValueAsync(this.cbxUpdate, this.mVM, "Update");
                await this.BindEditTextValueAsync(this.etxConfigName, this.mVM, "ConfigName");

                // Each button only forwards to the view-model command named here; the wizard's
                // navigation and migration logic lives in the view model.
                this.BindButtonCommand(this.btnPrevious, this.mVM, "PreviousCmd");
                this.BindButtonCommand(this.btnSaveConfig, this.mVM, "SaveConfigCmd");
                this.BindButtonCommand(this.btnTest, this.mVM, "TestCmd");
                this.BindButtonCommand(this.btnMigrate, this.mVM, "MigrateCmd");
                this.BindButtonCommand(this.btnCancel, this.mVM, "CancelCmd");
            }
            catch (Exception ex)
            {
                // ex.ToString puts the exception type, message and stack trace into the text shown
                // to the user.
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.MessageBox(string.Format("Fehler beim erstellen der Migrationsansicht Schritt 5: {0}", ex.ToString()), BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations.NeMessageBoxType.OkTicket);
            }
        }

        public override void OnInitializeComponent()
        {
            this.StaticText0 = (SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific);
            this.cbxAdd = (SAPbouiCOM.CheckBox)(this.GetItem("Item_2").Specific);
            this.cbxUpdate = (SAPbouiCOM.CheckBox)(this.GetItem("Item_3").Specific);
            this.btnTest = (SAPbouiCOM.Button)(this.GetItem("Item_4").Specific);
            this.btnPrevious = (SAPbouiCOM.Button)(this.GetItem("Item_5").Specific);
            this.StaticText1 = (SAPbouiCOM.StaticText)(this.GetItem("Item_6").Specific);
            this.StaticText2 = (SAPbouiCOM.StaticText)(this.GetItem("Item_7").Specific);
            this.etxConfigName = (SAPbouiCOM.EditText)(this.GetItem("Item_8").Specific);
            this.btnSaveConfig = (SAPbouiCOM.Button)(this.GetItem("Item_9").Specific);
            this.StaticText3 = (SAPbouiCOM.StaticText)(this.GetItem("Item_10").Specific);
            this.grdPlatforms = (SAPbouiCOM.Grid)(this.GetItem("Item_11").Specific);
            this.StaticText4 = (SAPbouiCOM.StaticText)(this.GetItem("Item_12").Specific);
            this.grdLanguages = (SAPbouiCOM.Grid)(this.GetItem("Item_13").Specific);
            this.btnMigrate = (SAPbouiCOM.Button)(this.GetItem("Item_14").Specific);
            this.cbxNewImport = (SAPbouiCOM.CheckBox)(this.GetItem("Item_15").Specific);
            this.pbxHeader = (SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific);
            this.stxSchritt = (SAPbouiCOM.StaticText)(this.GetItem("Item_16").Specific);
            this.btnCancel = (SAPbouiCOM.Button)(this.GetItem("Item_17").Specific);
            this.OnCustomInitialize();
        }

        /// <summary>
        /// No direct events are hooked here; all interaction goes through the bindings.
        /// </summary>
        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // The header image is loaded from the Resources folder under the application's startup
            // path.
            this.pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "MigWiz5.jpg");
            // Sets a larger font size and a different text style on the step label.
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = 1;
        }
    }
}
