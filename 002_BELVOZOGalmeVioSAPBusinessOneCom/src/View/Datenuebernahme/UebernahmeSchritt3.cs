/*
 * Third page of the migration wizard, working on the Migration3VM taken from the store given to
 * the constructor. Four grids show customer groups with their price lists, price lists, properties
 * with their fields, and item fields. Each grid's rows and selected row are bound to view-model
 * properties, and the add, remove, search, navigation and cancel buttons run its commands.
 * OnInitializeComponent fetches the controls and hooks Enter in the search box. On every resize
 * the grids are resized in two side-by-side pairs.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.UebernahmeSchritt3", "View/Datenuebernahme/UebernahmeSchritt3.b1f")]
    internal class UebernahmeSchritt3 : NcUserFormBase
    {
        /// <summary>
        /// Supplied by the store, not created here. Every binding in BindControlsAsync uses this
        /// instance.
        /// </summary>
        private NcMigration3VM mVM;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.Grid grdKundengruppe;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.Grid grdPreisliste;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.Button btnPreislisteRemove;
        private SAPbouiCOM.Button btnPreislisteAdd;
        private SAPbouiCOM.Grid grdEigenschaften;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.Grid grdUserFields;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.Button btnUserFieldRemove;
        private SAPbouiCOM.Button btnUserFieldAdd;
        private SAPbouiCOM.StaticText StaticText5;
        private SAPbouiCOM.Button btnPreislisteAlleAdd;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.EditText etxSearch;
        private SAPbouiCOM.Button btnSearch;

        #region Datenbindungen

        #region Events

        #endregion 
        public async override Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            // The form is frozen while Updating is set, so refilling the four grids does not
            // redraw on each change.
            await BindFormFreezeValueAsync(mVM, nameof(NcMigration3VM.Updating));
            new NcSboStandardFieldsVM(null);
            new NcPreislisteVM(0, null);
            new NcEigenschaftVM(null, null);
            new NcKundengruppeVM(0, null);

            List<NcGridBaseColumn> FieldListe = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColFieldName = new NcGridEditTextColumn(nameof(NcSboStandardFieldsVM.DatabaseColumnName), "Feld", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            FieldListe.Add(ColFieldName);
            // Fields and SelectedField feed the item-field grid, whose single column shows the
            // database column name.
            await BindGridValuesAsync(grdUserFields, mVM, nameof(NcMigration3VM.Fields), FieldListe);
            BindGridSelectedRow(grdUserFields, mVM, nameof(NcMigration3VM.SelectedField));

            List<NcGridBaseColumn> PreisListe = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColPreisname = new NcGridEditTextColumn(nameof(NcPreislisteVM.Name), "Preisliste", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            PreisListe.Add(ColPreisname);
            await BindGridValuesAsync(grdPreisliste, mVM, nameof(NcMigration3VM.Preislisten), PreisListe);
            BindGridSelectedRow(grdPreisliste, mVM, nameof(NcMigration3VM.SelectedPreisliste));

            List<NcGridBaseColumn> EigenListe = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColEigen = new NcGridEditTextColumn(nameof(NcEigenschaftVM.Name), "Eigenschaft", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn ColEigenFeld = new NcGridEditTextColumn(nameof(NcEigenschaftVM.Field), "Feld", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            EigenListe.Add(ColEigen);
            EigenListe.Add(ColEigenFeld);
            await BindGridValuesAsync(grdEigenschaften, mVM, nameof(NcMigration3VM.Eigenschaften), EigenListe);
            BindGridSelectedRow(grdEigenschaften, mVM, nameof(NcMigration3VM.SelectedEigenschaft));

            List<NcGridBaseColumn> KundenListe = new List<NcGridBaseColumn>();
            NcGridEditTextColumn ColKunde = new NcGridEditTextColumn(nameof(NcKundengruppeVM.GroupName), "Kundengruppe", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            // Each customer-group row shows its GroupName next to its Preisliste value.
            NcGridEditTextColumn ColKundePreis = new NcGridEditTextColumn(nameof(NcKundengruppeVM.Preisliste), "Preisliste", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            KundenListe.Add(ColKunde);
            KundenListe.Add(ColKundePreis);
            await BindGridValuesAsync(grdKundengruppe, mVM, nameof(NcMigration3VM.Kundengruppen), KundenListe);
            BindGridSelectedRow(grdKundengruppe, mVM, nameof(NcMigration3VM.SelectedKundengruppe));

            // Searchbox receives the text typed here. The search button and Enter in the box both
            // run FilterCmd.
            await BindEditTextValueAsync(etxSearch, mVM, nameof(NcMigration3VM.Searchbox));

            BindButtonCommand(btnNext, mVM, nameof(NcMigration3VM.NextCmd));
            BindButtonCommand(btnPrevious, mVM, nameof(NcMigration3VM.PreviousCmd));
            BindButtonCommand(btnPreislisteAdd, mVM, nameof(NcMigration3VM.PreislisteAddCmd));
            BindButtonCommand(btnPreislisteRemove, mVM, nameof(NcMigration3VM.PreislisteRemoveCmd));
            BindButtonCommand(btnPreislisteAlleAdd, mVM, nameof(NcMigration3VM.PreislisteAddAllCmd));
            BindButtonCommand(btnUserFieldAdd, mVM, nameof(NcMigration3VM.FieldAddCmd));
            BindButtonCommand(btnUserFieldRemove, mVM, nameof(NcMigration3VM.FieldRemoveCmd));
            BindButtonCommand(btnSearch, mVM, nameof(NcMigration3VM.FilterCmd));
            BindButtonCommand(btnCancel, mVM, nameof(NcMigration3VM.CancelCmd));
        }

        #endregion

        /// <summary>
        /// Only the view model is taken here. The controls are assigned later, in
        /// OnInitializeComponent.
        /// </summary>
        public UebernahmeSchritt3(NcMigrationVMStore pVMStore)
        {
            mVM = pVMStore.Migration3VM;
        }

        #region Initialisierungen

        /// <summary>
        /// The "Item_n" identifiers match the item UIDs in the .b1f layout.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.grdKundengruppe = ((SAPbouiCOM.Grid)(this.GetItem("Item_1").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.grdPreisliste = ((SAPbouiCOM.Grid)(this.GetItem("Item_5").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_6").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_8").Specific));
            this.btnPreislisteAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.btnPreislisteRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_10").Specific));
            this.btnPreislisteAlleAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_11").Specific));
            this.grdEigenschaften = ((SAPbouiCOM.Grid)(this.GetItem("Item_12").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_13").Specific));
            this.grdUserFields = ((SAPbouiCOM.Grid)(this.GetItem("Item_14").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_15").Specific));
            this.btnUserFieldAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_16").Specific));
            this.btnUserFieldRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_17").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_18").Specific));
            this.StaticText5 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_19").Specific));
            this.etxSearch = ((SAPbouiCOM.EditText)(this.GetItem("Item_20").Specific));
            this.etxSearch.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.etxSearch_KeyDownBefore);
            this.btnSearch = ((SAPbouiCOM.Button)(this.GetItem("Item_21").Specific));
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
            // Handled after the form has changed size, so UIAPIRawForm.Width and Height already
            // hold the new size when the grids are measured.
            this.ResizeAfter += this.Form_ResizeAfter;
        }

        /// <summary>
        /// Each pair of grids (customer groups and price lists, properties and item fields) shares
        /// the form width, with buttons between them.
        /// </summary>
        private void Form_ResizeAfter(SBOItemEventArg pVal)
        {
            Item tmpItem1;
            Item tmpItem2;
            // Both calls pass true for four grids and for buttons in between, so each pair gets
            // half the form height and the narrower width.
            TabellenGroessenAnpassen(grdKundengruppe.Item, grdPreisliste.Item, true, true, out tmpItem1, out tmpItem2);
            TabellenGroessenAnpassen(grdEigenschaften.Item, grdUserFields.Item, true, true, out tmpItem1, out tmpItem2);
        }

        private void OnCustomInitialize()
        {
            // This step loads its own header image, MigWiz3.jpg, from the Resources folder under
            // the startup directory.
            pbxHeader.Picture = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources", "MigWiz3.jpg");
            stxSchritt.Item.FontSize = 11;
            stxSchritt.Item.TextStyle = 1;
        }

        #endregion 
        /// <summary>
        /// Runs before the edit text handles the key. For Enter, BubbleEvent false stops the
        /// default handling and clicking btnSearch runs FilterCmd. Every other key passes through
        /// unchanged.
        /// </summary>
        private void etxSearch_KeyDownBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            int IntEnter = 13;
            int Char = pVal.CharPressed;

            if (Char == IntEnter)
            {
                BubbleEvent = false;
                btnSearch.Item.Click();
            }
        }

        /// <summary>
        /// Sets the width of two side-by-side grids, and their height when four grids share the
        /// form. It then places pItem2 from pItem1's new width and Left. The out parameters return
        /// the same items that were passed in.
        /// </summary>
        private void TabellenGroessenAnpassen(Item pItem1, Item pItem2, bool pIstTabellenAnzahlVier, bool pIstButtonZwischen, out Item pItem1Bearbeitet, out Item pItem2Bearbeitet)
        {
            int ZusatzBreiteButton = 0;
            int HoeheTabelle = 0;

            // 45 pixels come off each grid's width to leave room for the buttons between the pair.
            if (pIstButtonZwischen)
            {
                ZusatzBreiteButton = 45;
            }

            // Worked example for a 1000×700 form with buttons between: halbeBreite = 500 − 15 =
            // 485, each height = 350 − 100 = 250, and each width = 485 − 27 − 45 = 413.
            int halbeBreite = UIAPIRawForm.Width / 2 - 15;

            if (pIstTabellenAnzahlVier)
            {
                // Half the form height minus 100 lets two rows of grids fit one above the other.
                HoeheTabelle = UIAPIRawForm.Height / 2 - 100;
                pItem1.Height = HoeheTabelle;
                pItem2.Height = HoeheTabelle;
            }

            pItem1.Width = halbeBreite - 27 - ZusatzBreiteButton;
            pItem2.Width = halbeBreite - 27 - ZusatzBreiteButton;
            // pItem2's position depends on pItem1's width set just above, so the widths must be
            // assigned before this line.
            pItem2.Left = pItem1.Width + pItem1.Left + 10 - ZusatzBreiteButton;
            pItem1Bearbeitet = pItem1;
            pItem2Bearbeitet = pItem2;
        }
    }
}
