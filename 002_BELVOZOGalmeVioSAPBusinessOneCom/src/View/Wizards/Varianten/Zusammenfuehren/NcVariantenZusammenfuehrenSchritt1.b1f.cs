/*
 * Shows step one of the merge wizard as an SAP Business One form and ties its controls to the
 * step-one view model taken from the wizard's store. OnInitializeComponent looks up the form items
 * by their item IDs, hooks Enter in the search field and styles the header. BindControlsAsync then
 * connects the search text and button, both grids with their selected rows, the four add and
 * remove buttons and Next and Cancel to view-model properties and commands. It needs the fields
 * OnInitializeComponent fills, so it must run after it. Search results, the assigned list and
 * selections all live in the shared view model; the form only forwards input.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM.Framework;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;

    /// <summary>
    /// Schritt 1 des Assistenten "Artikel unter neuem Hauptartikel zusammenführen": Artikel suchen
    /// und in die Liste der zusammenzuführenden Artikel übernehmen.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren.NcVariantenZusammenfuehrenSchritt1", "View/Wizards/Varianten/Zusammenfuehren/NcVariantenZusammenfuehrenSchritt1.b1f")]
    class NcVariantenZusammenfuehrenSchritt1 : NcUserFormBase
    {
        #region VARIABLEN
        private NcVariantenZusammenfuehrenSchritt1VM mVM;
        #endregion

        /// <summary>
        /// Übernimmt das Schritt-1-ViewModel aus dem Store, damit die gesammelten Artikel beim
        /// Wechsel zwischen den Schritten erhalten bleiben.
        /// </summary>
        public NcVariantenZusammenfuehrenSchritt1(NcVariantenZusammenfuehrenStoreVM pVM)
        {
            // mVM is the store's own instance, not a copy, so whatever this form changes is seen
            // by every holder of the same store.
            this.mVM = pVM.mSchritt1VM;
        }

        /// <summary>
        /// Bindet Suche, Suchergebnis- und Zuordnungs-Grid mit ihrer Auswahl sowie die Buttons.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);
            // The form's freeze state follows the view model's Updating flag; this binding is
            // awaited before any other.
            await this.BindFormFreezeValueAsync(this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.Updating));

            await this.BindEditTextValueAsync(this.etxSuche, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.Artikelsuche));
            base.BindButtonCommand(this.btnSuche, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.SearchItemsCommand));

            List<NcGridBaseColumn> tmpArtikelListeColumns = new List<NcGridBaseColumn>();
            // Column names are string literals, not nameof, so the compiler does not check them;
            // they must match the fields of the rows in ArtikelListe.
            tmpArtikelListeColumns.Add(new NcGridEditTextColumn("ItemCode", "Artikelnummer"));
            tmpArtikelListeColumns.Add(new NcGridEditTextColumn("ItemName", "Name"));
            await this.BindGridValuesAsync(this.grdArtikel, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.ArtikelListe), tmpArtikelListeColumns);
            base.BindGridSelectedRow(this.grdArtikel, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.SelectedArtikel));

            List<NcGridBaseColumn> tmpArtikelZuordnungColumns = new List<NcGridBaseColumn>();
            // Same two columns as the search grid, so rows in ListItems must carry ItemCode and
            // ItemName as well.
            tmpArtikelZuordnungColumns.Add(new NcGridEditTextColumn("ItemCode", "Artikelnummer"));
            tmpArtikelZuordnungColumns.Add(new NcGridEditTextColumn("ItemName", "Name"));
            await this.BindGridValuesAsync(this.grdArtikelZuordnung, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.ListItems), tmpArtikelZuordnungColumns);
            base.BindGridSelectedRow(this.grdArtikelZuordnung, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.SelectedListItem));

            // Each button runs the view-model command named here; nameof makes a renamed command a
            // compile error instead of a dead button.
            base.BindButtonCommand(this.btnArtikelAdd, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.AddItemCommand));
            base.BindButtonCommand(this.btnAlleArtikelAdd, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.AddAllItemsCommand));
            base.BindButtonCommand(this.btnArtikelRemove, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.RemoveItemCommand));
            base.BindButtonCommand(this.btnAlleArtikelRemove, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.RemoveAllItemsCommand));

            // The step-one view model names these two NextCmd and CancelCmd, unlike the ...Command
            // names above.
            base.BindButtonCommand(this.btnNext, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.NextCmd));
            base.BindButtonCommand(this.btnCancel, this.mVM, nameof(NcVariantenZusammenfuehrenSchritt1VM.CancelCmd));
        }

        /// <summary>
        /// Initialize components. Called by framework after form created.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.etxSuche = ((SAPbouiCOM.EditText)(this.GetItem("Item_3").Specific));
            this.etxSuche.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.etxSuche_KeyDownBefore);
            this.btnSuche = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.grdArtikel = ((SAPbouiCOM.Grid)(this.GetItem("Item_5").Specific));
            this.btnArtikelAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_6").Specific));
            this.btnAlleArtikelAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.btnArtikelRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_8").Specific));
            this.btnAlleArtikelRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.grdArtikelZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("Item_10").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_11").Specific));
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
            // The header image is loaded from the Resources folder beside the running executable,
            // so VarWiz1.jpg must be deployed there.
            this.pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "VarWiz1.jpg");
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }

        /// <summary>
        /// Enter im Suchfeld sucht wie der Suchen-Button.
        /// </summary>
        private void etxSuche_KeyDownBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Any key but Enter passes on to SAP unchanged.
            BubbleEvent = true;

            if (pVal.CharPressed == 13) //13 = Enter
            {
                // Stops SAP's own handling of Enter, then clicks the search button, so the search
                // runs through the same bound command as a mouse click.
                BubbleEvent = false;
                this.btnSuche.Item.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
            }
        }

        #region Binding fields
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.EditText etxSuche;
        private SAPbouiCOM.Button btnSuche;
        private SAPbouiCOM.Grid grdArtikel;
        private SAPbouiCOM.Button btnArtikelAdd;
        private SAPbouiCOM.Button btnAlleArtikelAdd;
        private SAPbouiCOM.Button btnArtikelRemove;
        private SAPbouiCOM.Button btnAlleArtikelRemove;
        private SAPbouiCOM.Grid grdArtikelZuordnung;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnCancel;
        #endregion
    }
}
