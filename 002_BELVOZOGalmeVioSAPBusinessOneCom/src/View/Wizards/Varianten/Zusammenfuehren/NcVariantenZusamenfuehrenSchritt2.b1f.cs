/*
 * Shows a wizard step with two single-column grids of properties, one of available entries and one
 * of assigned entries. Add and remove buttons sit between them, and next, back and cancel buttons
 * are below. The constructor keeps the store's step-two view model. BindControlsAsync binds both
 * grids, their selected rows and all five buttons to named members of that model.
 * OnInitializeComponent fetches the controls by item ID, and OnCustomInitialize sets the header
 * image and caption style. No item events are hooked up here, so all behaviour comes through the
 * bound commands.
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

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren.NcVariantenZusamenfuehrenSchritt2", "View/Wizards/Varianten/Zusammenfuehren/NcVariantenZusamenfuehrenSchritt2.b1f")]
    class NcVariantenZusammenfuehrenSchritt2 : NcUserFormBase
    {
        #region VARIABLEN
        /// <summary>
        /// Step view model taken from the store. Every binding in BindControlsAsync goes through
        /// it.
        /// </summary>
        private NcVariantenZusammenfuehrenSchritt2VM mVM;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NcVariantenZusammenfuehrenSchritt2"/> class.
        /// </summary>
        public NcVariantenZusammenfuehrenSchritt2(NcVariantenZusammenfuehrenStoreVM pVM)
        {
            this.mVM = pVM.mSchritt2VM;
        }

        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);
            // Ties the form's freeze state to the view model's Updating property.
            await this.BindFormFreezeValueAsync(this.mVM, "Updating");

            NcDoNCPROPERTYTRAN lPropertyTran = new NcDoNCPROPERTYTRAN();

            // Both grids show the UTitle field under the column name "Eigenschaft", using the same
            // type and size arguments. Each grid gets its own column object.
            List<NcGridBaseColumn> EigenschaftColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColEigenschaft = new NcGridEditTextColumn("UTitle", "Eigenschaft", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            EigenschaftColumns.Add(ColEigenschaft);
            // Available properties come from Eigenschaften, and the selected row is reported to
            // SelectedEigenschaft.
            await this.BindGridValuesAsync(this.grdEigenschaften, this.mVM, "Eigenschaften", EigenschaftColumns);
            base.BindGridSelectedRow(this.grdEigenschaften, this.mVM, "SelectedEigenschaft");

            List<NcGridBaseColumn> EigenschaftZuordnungColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColEigenschaftZuordnung = new NcGridEditTextColumn("UTitle", "Eigenschaft", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            EigenschaftZuordnungColumns.Add(ColEigenschaftZuordnung);
            // Assigned properties come from EigenschaftenZuordnung, and the selected row is
            // reported to SelectedEigenschaftZuordnung.
            await this.BindGridValuesAsync(this.grdEigenschaftenZuordnung, this.mVM, "EigenschaftenZuordnung", EigenschaftZuordnungColumns);
            base.BindGridSelectedRow(this.grdEigenschaftenZuordnung, this.mVM, "SelectedEigenschaftZuordnung");

            // The add and remove buttons run AddCmd and RemoveCmd on the view model.
            base.BindButtonCommand(this.btnEigenschaftAdd, this.mVM, "AddCmd");
            base.BindButtonCommand(this.btnEigenschaftRemove, this.mVM, "RemoveCmd");

            // Navigation buttons run NextCmd, PreviousCmd and CancelCmd.
            base.BindButtonCommand(this.btnNext, this.mVM, "NextCmd");
            base.BindButtonCommand(this.btnPrevious, this.mVM, "PreviousCmd");
            base.BindButtonCommand(this.btnCancel, this.mVM, "CancelCmd");
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.grdEigenschaften = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.grdEigenschaftenZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("Item_2").Specific));
            this.btnEigenschaftAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnEigenschaftRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_8").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_9").Specific));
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
            // Same header setup as the other steps, using the VarWiz2 image.
            this.pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWiz2.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }
        #region Binding fields
        private SAPbouiCOM.Grid grdEigenschaften;
        private SAPbouiCOM.Grid grdEigenschaftenZuordnung;
        private SAPbouiCOM.Button btnEigenschaftAdd;
        private SAPbouiCOM.Button btnEigenschaftRemove;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText stxSchritt;
        #endregion
    }
}
