namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM.Framework;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten;

    /// <summary>
    /// Zuordnung der Eigenschaftswerte einer Variante: ein Klick auf eine Eigenschaft öffnet die
    /// Auswahlliste ihrer Werte; schließt sich, sobald alle Eigenschaften einen Wert haben, oder
    /// mit OK.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren.NcPropertyValueSelection", "View/Wizards/Varianten/Zusammenfuehren/NcPropertyValueSelection.b1f")]
    class NcPropertyValueSelection : NcUserFormBase
    {
        #region VARIABLEN
        private NcPropertyValueSelectionVM mVM;
        #endregion

        /// <summary>
        /// Erstellt die Zuordnung über den Eigenschaften der Variante pItemName; die gewählten Werte
        /// landen direkt in den übergebenen Einträgen.
        /// </summary>
        public NcPropertyValueSelection(List<NcItemPropertyValueVM> pItemProperties, string pItemName)
        {
            this.mVM = new NcPropertyValueSelectionVM(pItemProperties);
            this.stxArtikel.Caption = pItemName;
        }

        /// <summary>
        /// Bindet das Eigenschaften-Grid (Eigenschaft, gewählter Wert) mit seiner Auswahl und den
        /// OK-Button.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);

            List<NcGridBaseColumn> tmpColumns = new List<NcGridBaseColumn>();
            tmpColumns.Add(new NcGridEditTextColumn(nameof(NcItemPropertyValueVM.PropertyName), "Eigenschaft"));
            tmpColumns.Add(new NcGridEditTextColumn(nameof(NcItemPropertyValueVM.Value), "Wert"));
            await this.BindGridValuesAsync(this.grdEigenschaften, this.mVM, nameof(NcPropertyValueSelectionVM.ItemProperties), tmpColumns);
            base.BindGridSelectedRow(this.grdEigenschaften, this.mVM, nameof(NcPropertyValueSelectionVM.SelectedItemProperty));

            base.BindButtonCommand(this.btnOk, this.mVM, nameof(NcPropertyValueSelectionVM.OkCmd));
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.stxArtikel = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.grdEigenschaften = ((SAPbouiCOM.Grid)(this.GetItem("Item_2").Specific));
            this.btnOk = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
        }

        /// <summary>
        /// Initialize form events. Called by framework before form creation.
        /// </summary>
        public override void OnInitializeFormEvents()
        {
        }

        #region Binding fields
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText stxArtikel;
        private SAPbouiCOM.Grid grdEigenschaften;
        private SAPbouiCOM.Button btnOk;
        #endregion
    }
}
