/*
 * Builds the second wizard step, which works from the same store as the first. Here the user
 * searches for items, moves them between a left grid of results and a right grid of chosen items,
 * picks a target platform and starts the run. The search text, both grids and their row
 * selections, the combobox and every button are bound to the view model's lists, selections and
 * commands. Pressing Enter in the search field clicks the search button. A resize handler gives
 * each grid about half of the form's width and keeps the add and remove buttons in the gap between
 * the grids.
 */
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren.NcArtikelKopierenSchritt2", "View/Wizards/Kopieren/NcArtikelKopierenSchritt2.b1f")]
    class NcArtikelKopierenSchritt2 : Framework.General.View.NcUserFormBase
    {
        #region ViewModel
        NcArtikelKopieren2VM mVM;

        /// <summary>
        /// Reads mSchritt2VM from the store that the first step also reads, so both steps work
        /// against one store object.
        /// </summary>
        public NcArtikelKopierenSchritt2(NcArtikelKopierenStoreVM pVM)
        {
            mVM = pVM.mSchritt2VM;
        }
        #endregion
        #region Controls
        SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Button btnStart;
        SAPbouiCOM.Button btnPrevious;
        SAPbouiCOM.Button btnCancel;
        SAPbouiCOM.StaticText stxSchritt;
        SAPbouiCOM.StaticText StaticText0;
        SAPbouiCOM.ComboBox cbxPlattform;
        SAPbouiCOM.Grid grdArtikel;
        SAPbouiCOM.Grid grdArtikelZuordnung;
        SAPbouiCOM.Button btnArtikelAdd;
        SAPbouiCOM.EditText etxSuche;
        SAPbouiCOM.Button btnSuche;
        SAPbouiCOM.Button btnArtikelRemove;

        public override async Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            await BindFormFreezeValueAsync(mVM, nameof(NcArtikelKopieren2VM.Updating));

            #region Linkes Grid
            await BindEditTextValueAsync(etxSuche, mVM, nameof(NcArtikelKopieren2VM.Artikelsuche));
            BindButtonCommand(btnSuche, mVM, nameof(NcArtikelKopieren2VM.SearchItemsCommand));
            BindButtonCommand(btnArtikelAdd, mVM, nameof(NcArtikelKopieren2VM.AddItemCommand));
            BindButtonCommand(btnArtikelRemove, mVM, nameof(NcArtikelKopieren2VM.RemoveItemCommand));

            NcDoOITM lDo = new NcDoOITM();
            List<NcGridBaseColumn> lCols = new List<NcGridBaseColumn>();
            // Each grid shows only the ItemCode and ItemName fields of its bound list, under the
            // captions given here.
            lCols.Add(new NcGridEditTextColumn("ItemCode", "Artikelnummer"));
            lCols.Add(new NcGridEditTextColumn("ItemName", "Name"));
            await BindGridValuesAsync(grdArtikel, mVM, nameof(NcArtikelKopieren2VM.ArtikelListe), lCols);
            // Row selection in the left grid goes to SelectedArtikels, kept apart from the right
            // grid's SelectedListItems.
            BindGridSelectedRows(grdArtikel, mVM, nameof(NcArtikelKopieren2VM.SelectedArtikels));
            #endregion
            #region Rechtes Grid (Zuordnungsliste)
            List<NcGridBaseColumn> lCols2 = new List<NcGridBaseColumn>();
            lCols2.Add(new NcGridEditTextColumn("ItemCode", "Artikelnummer"));
            lCols2.Add(new NcGridEditTextColumn("ItemName", "Name"));
            await BindGridValuesAsync(grdArtikelZuordnung, mVM, nameof(NcArtikelKopieren2VM.ZielArtikelListe), lCols2);
            BindGridSelectedRows(grdArtikelZuordnung, mVM, nameof(NcArtikelKopieren2VM.SelectedListItems));
            #endregion

            BindComboBoxValidValues(cbxPlattform, mVM, nameof(NcArtikelKopieren2VM.Plattformen), true);
            await BindComboBoxValueAsync(cbxPlattform, mVM, nameof(NcArtikelKopieren2VM.SelektierteZielPlattform));

            BindButtonCommand(btnPrevious, mVM, nameof(NcArtikelKopieren2VM.PreviousCmd));
            BindButtonCommand(btnStart, mVM, nameof(NcArtikelKopieren2VM.StartCmd));
            BindButtonCommand(btnCancel, mVM, nameof(NcArtikelKopieren2VM.CancelCmd));
        }

        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.btnStart = ((SAPbouiCOM.Button)(this.GetItem("Item_8").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_10").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_11").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_12").Specific));
            this.cbxPlattform = ((SAPbouiCOM.ComboBox)(this.GetItem("Item_13").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_15").Specific));
            this.grdArtikel = ((SAPbouiCOM.Grid)(this.GetItem("Item_14").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_17").Specific));
            this.grdArtikelZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("Item_16").Specific));
            this.btnArtikelAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_1").Specific));
            this.etxSuche = ((SAPbouiCOM.EditText)(this.GetItem("Item_3").Specific));
            this.etxSuche.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.etxSuche_KeyDownBefore);
            this.btnSuche = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnArtikelRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            OnCustomInitialize();
        }
        #endregion

        public override void OnInitializeFormEvents()
        {
            // Grid sizes are recalculated after every resize, not only once when the form is
            // created.
            this.ResizeAfter += new ResizeAfterHandler(this.Form_ResizeAfter);
        }

        private void OnCustomInitialize()
        {
            pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "VarWizKopieren2.jpg");

            stxSchritt.Item.FontSize = 11;
            stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.StaticText StaticText4;
        private void etxSuche_KeyDownBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Keys pass through by default, and only Enter is intercepted.
            BubbleEvent = true;

            if (pVal.CharPressed == 13) //13 = Enter
            {
                // Cancelling the event stops the field's own Enter handling. Clicking the button
                // then runs SearchItemsCommand through its binding, so Enter and the button behave
                // the same.
                BubbleEvent = false;
                btnSuche.Item.Click();
            }
        }

        private void Form_ResizeAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Each grid gets half of the form width minus 45. For a form 800 wide, each grid is
            // 355; with the left grid at Left 10, the right grid starts at 10 + 355 + 60 = 425 and
            // both buttons sit at 370, inside the 60-unit gap.
            int lGridWidth = (UIAPIRawForm.Width / 2) - 45;

            grdArtikel.Item.Width = lGridWidth;
            grdArtikelZuordnung.Item.Width = lGridWidth;
            grdArtikelZuordnung.Item.Left = grdArtikel.Item.Width + grdArtikel.Item.Left + 60;
            btnArtikelAdd.Item.Left = grdArtikel.Item.Width + grdArtikel.Item.Left + 5;
            btnArtikelRemove.Item.Left = grdArtikel.Item.Width + grdArtikel.Item.Left + 5;
        }
    }
}
