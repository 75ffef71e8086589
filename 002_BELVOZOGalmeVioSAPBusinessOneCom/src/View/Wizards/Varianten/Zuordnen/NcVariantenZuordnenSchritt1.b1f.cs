/*
 * Lets the user search items into one grid and move them into a second grid, with add, remove,
 * back, next and cancel buttons. The constructor takes the shared store view model and keeps only
 * its step-one part. BindControlsAsync then ties every control to named properties and commands of
 * that part, so the form holds no item data of its own. OnInitializeComponent looks up the
 * controls by their item IDs from the .b1f layout, hooks the Enter-key handler to the search box
 * and ends with OnCustomInitialize for header styling. Pressing Enter in the search box becomes a
 * click on the search button.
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

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen.NcVariantenZuordnenSchritt1", "View/Wizards/Varianten/Zuordnen/NcVariantenZuordnenSchritt1.b1f")]
    class NcVariantenZuordnenSchritt1 : NcUserFormBase
    {
        #region VARIABLEN

        /// <summary>
        /// Step view model taken from the store in the constructor. Every binding and command below
        /// goes through it, so it must be set before BindControlsAsync runs.
        /// </summary>
        private NcVariantenZuordnen1VM mVM;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="NcVariantenZuordnenSchritt1"/> class.
        /// </summary>
        public NcVariantenZuordnenSchritt1(NcVariantenZuordnenStoreVM pVM)
        {
            this.mVM = pVM.mSchritt1VM;
        }

        /// <summary>
        /// Properties and commands are named by plain strings, so the compiler cannot check them
        /// against the view model; a renamed member shows up only at run time.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            this.BindFormCloseEventAsync(this.mVM);
            // Ties the form's freeze state to the view model's Updating property.
            await this.BindFormFreezeValueAsync(this.mVM, "Updating");

            // The search text goes to Artikelsuche. The search button runs SearchItemsCommand,
            // which the Enter-key handler also reaches.
            await this.BindEditTextValueAsync(this.etxSuche, this.mVM, "Artikelsuche");
            base.BindButtonCommand(this.btnSuche, this.mVM, "SearchItemsCommand");
            base.BindButtonCommand(this.btnArtikelAdd, this.mVM, "AddItemCommand");
            base.BindButtonCommand(this.btnArtikelRemove, this.mVM, "RemoveItemCommand");

            base.BindButtonCommand(this.btnNext, this.mVM, "NextCmd");
            base.BindButtonCommand(this.btnPrevious, this.mVM, "PreviousCmd");
            base.BindButtonCommand(this.btnCancel, this.mVM, "CancelCmd");

            //Artikelsuche
            NcDoOITM OITM = new NcDoOITM();

            // Search result grid. The first string of each column names the item field shown, and
            // the second is the column name in the grid.
            List<NcGridBaseColumn> ArtikelListeColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColArtikelnr = new NcGridEditTextColumn("ItemCode", "Artikelnummer");
            NcGridEditTextColumn ColBezeichnung = new NcGridEditTextColumn("ItemName", "Name");
            ArtikelListeColumns.Add(ColArtikelnr);
            ArtikelListeColumns.Add(ColBezeichnung);

            await this.BindGridValuesAsync(this.grdArtikel, this.mVM, "ArtikelListe", ArtikelListeColumns);
            base.BindGridSelectedRow(this.grdArtikel, this.mVM, "SelectedArtikel");

            // The assigned-items grid gets its own column objects with the same fields instead of
            // reusing the list built for the search grid.
            List<NcGridBaseColumn> ArtikelZuordnungColumns = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColArtikelnrZuordnung = new NcGridEditTextColumn("ItemCode", "Artikelnummer");
            NcGridEditTextColumn ColBezeichnungZuordnung = new NcGridEditTextColumn("ItemName", "Name");
            ArtikelZuordnungColumns.Add(ColArtikelnrZuordnung);
            ArtikelZuordnungColumns.Add(ColBezeichnungZuordnung);

            await this.BindGridValuesAsync(this.grdArtikelZuordnung, this.mVM, "ListItems", ArtikelZuordnungColumns);
            base.BindGridSelectedRow(this.grdArtikelZuordnung, this.mVM, "SelectedListItem");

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
            this.btnArtikelRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.grdArtikelZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("Item_8").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_10").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_11").Specific));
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
            // The header image is loaded from a Resources folder under Application.StartupPath,
            // the WinForms start-up directory. Each wizard step uses its own image file.
            this.pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWizAdd1.jpg");
            // The step caption is shown at font size 11 in bold.
            this.stxSchritt.Item.FontSize = 11;
            this.stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }

        private SAPbouiCOM.EditText etxSuche;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.Button btnSuche;
        private SAPbouiCOM.Button btnArtikelRemove;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Grid grdArtikel;
        private SAPbouiCOM.Button btnArtikelAdd;
        private SAPbouiCOM.Grid grdArtikelZuordnung;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.StaticText stxSchritt;

        /// <summary>
        /// Raises the <see cref="E:SAPbouiCOM.Framework.FormBase.KeyDownBefore" /> event.
        /// </summary>
        /// <param name="sboObject">The sbo object.</param>
        /// <param name="pVal">The p value.</param>
        /// <param name="BubbleEvent">if set to <c>true</c> [bubble event].</param>
        private void etxSuche_KeyDownBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Keys other than Enter pass on to SAP's default handling unchanged.
            BubbleEvent = true;

            // Character code 13 is Enter. Its default handling is cancelled and a regular click on
            // the search button is simulated instead, so Enter runs the same bound search command
            // as the button.
            if (pVal.CharPressed == 13)
            {
                BubbleEvent = false;
                this.btnSuche.Item.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
            }
        }
    }
}
