/*
 * Landing form of the data-migration area. It lists the saved migration profiles in a grid and
 * sends the five buttons to commands of the view model given to the constructor.
 * OnInitializeComponent puts the layout items into fields, and OnCustomInitialize loads the header
 * picture. BindControlsAsync then wires those fields to the view model, so it depends on the
 * fields being assigned first.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.NcMigrationLandingPage", "View/Datenuebernahme/NcMigrationLandingPage.b1f")]
    internal class NcMigrationLandingPage : NcUserFormBase
    {
        private SAPbouiCOM.Grid grdProfiles;
        private SAPbouiCOM.Button btnNew;
        private SAPbouiCOM.Button btnTest;
        private SAPbouiCOM.Button btnEdit;
        private SAPbouiCOM.Button btnMigrate;
        private SAPbouiCOM.Button btnDelete;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText StaticText0;

        #region Datenbindungen

        #region Events

        #endregion 
        public async override Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            new NcDoNCMIGRATION();

            // For each column, the first argument names the row property to read and the second is
            // the header text. So the Code property appears under the caption "ID".
            List<NcGridBaseColumn> ColumnList = new List<NcGridBaseColumn>();
            NcGridEditTextColumn Num = new NcGridEditTextColumn("Num", "Num", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn Code = new NcGridEditTextColumn("Code", "ID", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn Name = new NcGridEditTextColumn("Name", "Name", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            ColumnList.Add(Num);
            ColumnList.Add(Code);
            ColumnList.Add(Name);
            await BindGridValuesAsync(grdProfiles, mVM, nameof(NcMigrationLandingPageVM.Configurations), ColumnList);
            // The selected grid row is written to SelectedConfiguration, and the rows come from
            // Configurations, bound just above.
            BindGridSelectedRow(grdProfiles, mVM, nameof(NcMigrationLandingPageVM.SelectedConfiguration));
            BindButtonCommand(btnNew, mVM, nameof(NcMigrationLandingPageVM.NewCmd));
            BindButtonCommand(btnTest, mVM, nameof(NcMigrationLandingPageVM.TestCmd));
            BindButtonCommand(btnEdit, mVM, nameof(NcMigrationLandingPageVM.EditCmd));
            BindButtonCommand(btnMigrate, mVM, nameof(NcMigrationLandingPageVM.MigrateCmd));
            BindButtonCommand(btnDelete, mVM, nameof(NcMigrationLandingPageVM.DeleteCmd));

        }

        #endregion

        #region Initialisierungen

        /// <summary>
        /// The "Item_0" to "Item_7" UIDs must match the .b1f layout, because every field below is
        /// read from those items.
        /// </summary>
        public override void OnInitializeComponent()
        {

            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.grdProfiles = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.btnNew = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.btnTest = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnEdit = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnMigrate = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnDelete = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_7").Specific));
            OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {

            // The image is loaded from the Resources folder under the application's startup
            // directory, not from the layout file.
            pbxHeader.Picture = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources", "MigWizMain.jpg");
        }

        #endregion

        private NcMigrationLandingPageVM mVM;

        /// <summary>
        /// Only stores the view model. The controls do not exist in the fields until
        /// OnInitializeComponent has run.
        /// </summary>
        public NcMigrationLandingPage (NcMigrationLandingPageVM pVM)
        {
            mVM = pVM;
        }
    }
}
