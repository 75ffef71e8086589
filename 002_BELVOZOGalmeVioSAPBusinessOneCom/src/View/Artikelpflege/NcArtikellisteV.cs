/*
 * Shows a searchable item list in an SAP Business One form and passes every user action to
 * NcArtikellisteVM. The constructor only stores the view model. OnInitializeComponent looks up the
 * form's controls by their item ids, and OnInitializeFormEvents hooks the grid double-click.
 * BindControlsAsync then ties the search inputs, result grid, row selection, header sort and
 * buttons to view-model properties and commands. It reads the control fields, so it relies on
 * OnInitializeComponent having filled them first.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
    using SAPbouiCOM.Framework;
    using Windows = System.Windows;

    /// <summary>
    /// Links the class to its form type id and to the .b1f layout file, which defines the item ids
    /// looked up in OnInitializeComponent.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.GUI.Artikelliste", "View/Artikelliste/NcArtikellisteV.b1f")]
    internal class NcArtikellisteV : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.NcUserFormBase
    {
        #region private
        /// <summary>
        /// The one view model used by every binding and by the double-click handler; it is set once
        /// in the constructor and never replaced.
        /// </summary>
        private ViewModel.Artikelliste.NcArtikellisteVM mArtikellisteVM;
        #endregion private

        #region Constructor
        public NcArtikellisteV(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste.NcArtikellisteVM pArtikellisteVM)
        {
            this.mArtikellisteVM = pArtikellisteVM;
        }
        #endregion Constructor
        #region Properties
        /// <summary>
        /// Result grid: it takes its rows from ArtikelListe, reports its current row through
        /// SelectedArtikel and sorts through GridSortCommand.
        /// </summary>
        private SAPbouiCOM.Grid grdArtikel;
        private SAPbouiCOM.EditText etxtSuchtext;
        private SAPbouiCOM.StaticText StaticText0;

        private SAPbouiCOM.Button btnSuchen;
        private SAPbouiCOM.Button btnArtikelKopieren;
        private SAPbouiCOM.Button btnArtikelOeffnen;

        private SAPbouiCOM.Button btnArtikelLoeschen;
        private SAPbouiCOM.CheckBox cbVariantenAnzeigen;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.EditText etxtAnzahlSuchergebnisse;
        #endregion
        #region public
        /// <summary>
        /// Binds the search fields, the result grid with its selected row and header sort, and the
        /// item commands.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            // Each input is bound to the view-model property named through nameof, so renaming a
            // property there is caught by the compiler.
            await BindCheckBoxValueAsync(this.cbVariantenAnzeigen, this.mArtikellisteVM, nameof(NcArtikellisteVM.VariantenAnzeigen));
            await BindEditTextValueAsync(this.etxtAnzahlSuchergebnisse, this.mArtikellisteVM, nameof(NcArtikellisteVM.AnzahlSuchergebnisse));
            await BindEditTextValueAsync(this.etxtSuchtext, this.mArtikellisteVM, nameof(NcArtikellisteVM.Suchtext));
            // Each column pairs an NcArtikelVM property name with a German header. The same list
            // goes to the sort binding, so a header click maps back to these property names.
            var tmpSpalten = new List<NcGridBaseColumn>
            {
                new NcGridEditTextColumn(nameof(NcArtikelVM.ItemCode), "Artikelnummer"),
                new NcGridEditTextColumn(nameof(NcArtikelVM.SAPBezeichnung), "Bezeichnung SAP"),
                new NcGridEditTextColumn(nameof(NcArtikelVM.ComSuiteBezeichnung), "Bezeichnung ComSuite"),
                new NcGridEditTextColumn(nameof(NcArtikelVM.SAPEAN), "EAN SAP"),
                new NcGridEditTextColumn(nameof(NcArtikelVM.ComSuiteEAN), "EAN ComSuite"),
                new NcGridEditTextColumn(nameof(NcArtikelVM.MasterItemCode), "Master-Artikel")
            };
            // Each row's cells are read from the row-model properties named in tmpSpalten, in the
            // order of that list.
            await BindGridValuesAsync(this.grdArtikel, this.mArtikellisteVM, nameof(NcArtikellisteVM.ArtikelListe), tmpSpalten);
            BindGridSelectedRow(this.grdArtikel, this.mArtikellisteVM, nameof(NcArtikellisteVM.SelectedArtikel));
            BindGridSortCommand(this.grdArtikel, this.mArtikellisteVM, nameof(NcArtikellisteVM.GridSortCommand), tmpSpalten);
            // Buttons hold no logic of their own; each runs the view-model command with the given
            // name.
            this.BindButtonCommand(this.btnSuchen, this.mArtikellisteVM, nameof(NcArtikellisteVM.SearchItemCommand));
            this.BindButtonCommand(this.btnArtikelOeffnen, this.mArtikellisteVM, nameof(NcArtikellisteVM.OpenItemCommand));
            this.BindButtonCommand(this.btnArtikelKopieren, this.mArtikellisteVM, nameof(NcArtikellisteVM.CopyItemCommand));
            this.BindButtonCommand(this.btnArtikelLoeschen, this.mArtikellisteVM, nameof(NcArtikellisteVM.DeleteItemCommand));
        }
        #endregion

        #region private
        /// <summary>
        /// Runs before SAP handles a double-click on the result grid. BubbleEvent is set to false
        /// on every path, so SAP's own double-click handling never runs for this grid. A row index
        /// above -1 means a data row was hit, and only then does the view model open its selected
        /// item.
        /// </summary>
        private void grdItems_DoubleClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = false;
            if (pVal.Row > -1)
            {
                this.mArtikellisteVM.OpenSelectedItem();
            }
        }
        #endregion

        #region UI-Code
        /// <summary>
        /// Initialisieren der Komponenten.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.grdArtikel = ((SAPbouiCOM.Grid)(this.GetItem("Item_0").Specific));
            this.etxtSuchtext = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.btnSuchen = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_6").Specific));
            this.btnArtikelKopieren = ((SAPbouiCOM.Button)(this.GetItem("Item_120").Specific));
            this.btnArtikelOeffnen = ((SAPbouiCOM.Button)(this.GetItem("Item_7").Specific));
            this.btnArtikelLoeschen = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.cbVariantenAnzeigen = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_8").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_9").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_11").Specific));
            this.etxtAnzahlSuchergebnisse = ((SAPbouiCOM.EditText)(this.GetItem("Item_12").Specific));
            this.OnCustomInitialize();
        }

        /// <summary>
        /// Benutzerdefinierter Initialisierungscode.
        /// </summary>
        private void OnCustomInitialize()
        {
        }

        private void PaintForm()
        {
            string lInfoPath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "HilfeButton_14x14.png");
            string lUpdatePath = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "Update.png");
        }

        /// <summary>
        /// Initialisieren, der Events.
        /// </summary>
        public override void OnInitializeFormEvents()
        {
            // Only the double-click needs a direct event hookup; the buttons act through their
            // command bindings.
            this.grdArtikel.DoubleClickBefore += this.grdItems_DoubleClickBefore;
        }

        private void grdDokumente_DoubleClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = false;
        }
        #endregion UI-Code
    }
}
