/*
 * Selection list form whose controls are bound to an NcAuswahlListeVM. The search field feeds
 * SuchFilter, and both the search button and Enter in that field run SearchWertCommand. The grid
 * shows Elemente with one text column per entry of Spalten, and the chosen row goes to
 * SelektiertesElement. BindControlsAsync needs the controls that OnInitializeComponent looks up,
 * and it builds the columns from Spalten only once, at binding time.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM.Framework;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View
{
    /// <summary>
    /// Auswahlliste: zeigt die Elemente des ViewModels mit den Spalten aus dessen Spalten-Liste,
    /// filtert über das Suchfeld und übernimmt das gewählte Element mit OK.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcAuswahlListeV", "View/NcAuswahlListeV.b1f")]
    class NcAuswahlListeV : NcUserFormBase
    {
        #region ViewModel
        /// <summary>
        /// Set by the constructor and used by every binding; BindControlsAsync reads Spalten from
        /// it directly.
        /// </summary>
        private NcAuswahlListeVM mVM;

        /// <summary>
        /// Erstellt die Auswahlliste zum übergebenen ViewModel (auch über den ViewService).
        /// </summary>
        public NcAuswahlListeV(NcAuswahlListeVM pVM)
        {
            mVM = pVM;
        }
        #endregion

        #region Binden der Controls
        /// <summary>
        /// Bindet Suchfeld, Elemente-Grid (eine Spalte je Eintrag in Spalten: Eigenschaft und
        /// Überschrift), Auswahl und Buttons.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            // The form's freeze state follows the ViewModel's Updating flag; this binding is
            // awaited before the other controls are bound.
            await BindFormFreezeValueAsync(mVM, nameof(NcAuswahlListeVM.Updating));

            await BindEditTextValueAsync(etxtSuchFeld, mVM, nameof(NcAuswahlListeVM.SuchFilter));
            BindButtonCommand(btnSuchen, mVM, nameof(NcAuswahlListeVM.SearchWertCommand));

            // Each Spalten entry passes its key and value to one NcGridEditTextColumn. Because the
            // list is built only here, later changes to Spalten add no columns to the grid.
            List<NcGridBaseColumn> tmpColumns = new List<NcGridBaseColumn>();
            foreach (KeyValuePair<string, string> tmpSpalte in mVM.Spalten)
            {
                tmpColumns.Add(new NcGridEditTextColumn(tmpSpalte.Key, tmpSpalte.Value));
            }
            await BindGridValuesAsync(grdElemente, mVM, nameof(NcAuswahlListeVM.Elemente), tmpColumns);
            BindGridSelectedRow(grdElemente, mVM, nameof(NcAuswahlListeVM.SelektiertesElement));

            BindButtonCommand(btnOk, mVM, nameof(NcAuswahlListeVM.OkCommand));
            BindButtonCommand(btnAbbrechen, mVM, nameof(NcAuswahlListeVM.AbbrechenCommand));
        }
        #endregion

        #region Controls
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.etxtSuchFeld = ((SAPbouiCOM.EditText)(this.GetItem("Item_1").Specific));
            this.etxtSuchFeld.KeyDownBefore += new SAPbouiCOM._IEditTextEvents_KeyDownBeforeEventHandler(this.etxtSuchFeld_KeyDownBefore);
            this.btnSuchen = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            this.grdElemente = ((SAPbouiCOM.Grid)(this.GetItem("Item_3").Specific));
            this.btnOk = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("Item_5").Specific));
        }

        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.EditText etxtSuchFeld;
        private SAPbouiCOM.Button btnSuchen;
        private SAPbouiCOM.Grid grdElemente;
        private SAPbouiCOM.Button btnOk;
        private SAPbouiCOM.Button btnAbbrechen;

        public override void OnInitializeFormEvents()
        {
        }
        #endregion

        /// <summary>
        /// Enter im Suchfeld sucht wie der Suchen-Button.
        /// </summary>
        private void etxtSuchFeld_KeyDownBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;

            // Other keys leave BubbleEvent true and pass through. For Enter, setting BubbleEvent
            // to false stops the default handling, and the simulated click runs SearchWertCommand
            // through the button binding.
            if (pVal.CharPressed == 13) //13 = Enter
            {
                BubbleEvent = false;
                btnSuchen.Item.Click();
            }
        }
    }
}
