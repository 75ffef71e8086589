/*
 * Provides the SAP Business One form for initializing an item's SBO fields and user-defined
 * fields, where the title and the copy column's caption depend on whether a master or its variants
 * are being set up. OnInitializeComponent looks up the controls by item ID, and BindControlsAsync
 * then binds them to the shared view model: the OK and Cancel commands, the form close event, the
 * numbering combo box and two grids. Both grids use the same five-column layout over their own
 * collections, and each grid's selected row goes back into the view model. Clicking a value cell
 * opens either a selection list of valid values or an editor typed by the field's SBO data type.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbobsCOM;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften.Initialize
{
    /// <summary>
    /// Beschreibung der Initialize SBO / UDF Felder-Maske.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften.Initialize.NcInitializeUDFsV", "View/Einstellungen/Initialize/NcInitializeSBOFieldsV.b1f")]
    class NcInitializeSBOFieldsV : NcUserFormBase
    {
        /// <summary>
        /// Das zu dieser Maske gehörende ViewModel.
        /// </summary>
        private NcInitializeSBOFieldsVM mInitializeSBOFieldsVM = null;

        /// <summary>
        /// Tab folders; they are resolved from items Item_2, Item_3 and Item_6 in
        /// OnInitializeComponent.
        /// </summary>
        private Folder fldSBOFields;
        private Folder fldUDFs;
        private Folder fldAllgemein;

        private StaticText StaticText0;
        /// <summary>
        /// Filled from Item_9 and bound to the view model's ItemDocumentNumbering value.
        /// </summary>
        private ComboBox cbxItemDocumentNumbering;

        /// <summary>
        /// Grid controls for the SBO fields (Item_4) and the UDFs (Item_0).
        /// </summary>
        private Grid grdSBOFields;
        private Grid grdUDFs;

        /// <summary>
        /// Bound to OKCommand and CancelCommand of the view model.
        /// </summary>
        private Button btnOK;
        private Button btnCancel;

        /// <summary>
        /// Initialisiert eine neue Instanz.
        /// </summary>
        /// <param name="pInitializeSBOFieldsVM">Das zu dieser Maske gehörende ViewModel.</param>
        public NcInitializeSBOFieldsV(NcInitializeSBOFieldsVM pInitializeSBOFieldsVM)
        {
            //Das VM übernehmen.
            this.mInitializeSBOFieldsVM = pInitializeSBOFieldsVM;
        }

        /// <summary>
        /// Klick auf die Wert-Spalte.
        /// </summary>
        /// <param name="pVM">Das angeklickte ViewModel.</param>
        private async void ValueColumn_CellClickedEvent(NcBaseVM pVM)
        {
            // A click without a bound row has nothing to edit, so the handler stops here.
            if (pVM == null)
            {
                return;
            }

            NcInitializeSBOFieldVM tmpInitializeSBOFieldVM = pVM as NcInitializeSBOFieldVM;


            //Auswahlliste anzeigen, wenn validValues initialisiert ist.
            if (tmpInitializeSBOFieldVM.ValidValues != null && tmpInitializeSBOFieldVM.ValidValues.Count > 0)
            {
                NcInitializeSBOValidValue tmpInitializeSBOValidValue = new NcInitializeSBOValidValue(null);

                // The selection list takes plain objects, so the valid values are projected to a
                // List<object>.
                List<object> tmpValidValuesVMs = tmpInitializeSBOFieldVM.ValidValues.Select(e => (object)e).ToList();

                // Pairs the property name Value with the caption Wert for the selection list.
                Dictionary<string, string> tmpContentProperties = new Dictionary<string, string>();
                tmpContentProperties.Add("Value", "Wert");

                // Passes the clicked row and the property name ValidValue to the selection list,
                // and waits until that view has been created and shown.
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcAuswahlListeVM(tmpValidValuesVMs, tmpContentProperties, pVM, "ValidValue"));
            }
            // Ansonsten Editor anbieten, der abhängig vom DataType arbeitet.
            else
            {
                Type tmpPropertyType = null;
                // Maps the SBO data type to a .NET type for the editor; for example, db_Numeric
                // gives int and db_Float gives double.
                switch (((NcInitializeSBOFieldVM)pVM).DataType)
                {
                    case BoFieldTypes.db_Alpha:
                        tmpPropertyType = typeof(string);
                        break;
                    case BoFieldTypes.db_Date:
                        tmpPropertyType = typeof(DateTime);
                        break;
                    case BoFieldTypes.db_Float:
                        tmpPropertyType = typeof(double);
                        break;
                    case BoFieldTypes.db_Memo:
                        tmpPropertyType = typeof(string);
                        break;
                    case BoFieldTypes.db_Numeric:
                        tmpPropertyType = typeof(int);
                        break;
                }

                // A data type without a case above leaves the type null, so no editor opens and
                // the click has no effect.
                if (tmpPropertyType != null)
                {
                    // The editor works on the row's Value property using the .NET type chosen
                    // above.
                    new NcEditorV(pVM, "Value", tmpPropertyType).Show();
                }
            }

        }

        /// <summary>
        /// Aktualisiert die Bindung aller Controls mit den Values des ViewModels.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            //Die Bindung zu den Commands binden.
            this.BindFormCloseEventAsync(mInitializeSBOFieldsVM);
            // Commands are bound by property name, so they must match the view model's member
            // names exactly.
            this.BindButtonCommand(this.btnOK, mInitializeSBOFieldsVM, "OKCommand");
            this.BindButtonCommand(this.btnCancel, mInitializeSBOFieldsVM, "CancelCommand");

            // Used as the caption of the Copy column in both grids, so it is set before the grids
            // are built.
            string tmpCopyMessage = string.Empty;

            //Titel für Maske und Spalte anpassen.
            if (mInitializeSBOFieldsVM.InitType == NeInitType.Master)
            {
                // For a master, values are taken from the (first) variant; any other InitType
                // copies from the master.
                UIAPIRawForm.Title = "Hauptartikel initialisieren";
                tmpCopyMessage = "Aus (erster) Variante übernehmen";
            }
            else
            {
                UIAPIRawForm.Title = "Varianten initialisieren";
                tmpCopyMessage = "Aus Master übernehmen";
            }


            //Nummerierung.
            this.BindComboBoxValidValues(this.cbxItemDocumentNumbering, mInitializeSBOFieldsVM, "ItemDocumentNumberingList", false);
            // The combo box gets its list from ItemDocumentNumberingList, and the value bound here
            // must be one of those entries.
            await this.BindComboBoxValueAsync(this.cbxItemDocumentNumbering, mInitializeSBOFieldsVM, "ItemDocumentNumbering");

            NcInitializeSBOFieldVM tmpInitializeSBOFieldVM = new NcInitializeSBOFieldVM();


            //UDFs-Grid.
            List<NcGridBaseColumn> tmpUDFsColumns = new List<NcGridBaseColumn>();
            // Columns bind by property name through nameof, so renaming a property on
            // NcInitializeSBOFieldVM keeps the grid in step.
            NcGridCheckBoxColumn tmpActivColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Activ), "Aktiv", true);
            NcGridEditTextColumn tmpTitleColumn = new NcGridEditTextColumn(nameof(NcInitializeSBOFieldVM.Title), "Feld", BoFieldsType.ft_AlphaNumeric, 254, false);
            NcGridCheckBoxColumn tmpMandatoryColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Mandatory), "Pflicht", false);
            NcGridEditTextColumn tmpValueColumn = new NcGridEditTextColumn(nameof(NcInitializeSBOFieldVM.Value), "Wert", BoFieldsType.ft_AlphaNumeric, 254, true);
            // Clicks on a value cell go to ValueColumn_CellClickedEvent instead of plain text
            // entry in the cell.
            tmpValueColumn.CellClickedEvent += ValueColumn_CellClickedEvent;
            NcGridCheckBoxColumn tmpCopyColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Copy), tmpCopyMessage, true);
            tmpUDFsColumns.Add(tmpActivColumn);
            tmpUDFsColumns.Add(tmpTitleColumn);
            tmpUDFsColumns.Add(tmpMandatoryColumn);
            tmpUDFsColumns.Add(tmpValueColumn);
            tmpUDFsColumns.Add(tmpCopyColumn);

            // Rows come from the view model's UDFs collection, using the five columns in the order
            // they were added.
            await this.BindGridValuesAsync(grdUDFs, this.mInitializeSBOFieldsVM, nameof(NcInitializeSBOFieldsVM.UDFs), tmpUDFsColumns);
            // The row the user selects is written back to SelectedUDF.
            BindGridSelectedRow(this.grdUDFs, this.mInitializeSBOFieldsVM, nameof(NcInitializeSBOFieldsVM.SelectedUDF));


            //SBOFields-Grid zusammenbauen.
            List<NcGridBaseColumn> tmpSBOFieldsColumns = new List<NcGridBaseColumn>();
            // Same layout as the UDFs grid, but built from new column instances for the SBO fields
            // grid.
            NcGridCheckBoxColumn tmpSBOFieldsActivColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Activ), "Aktiv", true);
            NcGridEditTextColumn tmpSBOFieldsTitleColumn = new NcGridEditTextColumn(nameof(NcInitializeSBOFieldVM.Title), "Feld", BoFieldsType.ft_AlphaNumeric, 254, false);
            NcGridCheckBoxColumn tmpSBOFieldsMandatoryColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Mandatory), "Pflicht", false);
            NcGridEditTextColumn tmpSBOFieldsValueColumn = new NcGridEditTextColumn(nameof(NcInitializeSBOFieldVM.Value), "Wert", BoFieldsType.ft_AlphaNumeric, 254, true);
            // Value clicks in this grid use the same handler, so both grids offer the same
            // selection-list and editor behavior.
            tmpSBOFieldsValueColumn.CellClickedEvent += ValueColumn_CellClickedEvent;
            NcGridCheckBoxColumn tmpSBOFieldsCopyColumn = new NcGridCheckBoxColumn(nameof(NcInitializeSBOFieldVM.Copy), tmpCopyMessage, true);
            tmpSBOFieldsColumns.Add(tmpSBOFieldsActivColumn);
            tmpSBOFieldsColumns.Add(tmpSBOFieldsTitleColumn);
            tmpSBOFieldsColumns.Add(tmpSBOFieldsMandatoryColumn);
            tmpSBOFieldsColumns.Add(tmpSBOFieldsValueColumn);
            tmpSBOFieldsColumns.Add(tmpSBOFieldsCopyColumn);

            // Rows come from the view model's SBOFields collection.
            await this.BindGridValuesAsync(grdSBOFields, this.mInitializeSBOFieldsVM, nameof(NcInitializeSBOFieldsVM.SBOFields), tmpSBOFieldsColumns);

            // The selected SBO field row is written back to SelectedSBOField.
            BindGridSelectedRow(this.grdSBOFields, this.mInitializeSBOFieldsVM, nameof(NcInitializeSBOFieldsVM.SelectedSBOField));


            //Die erste Seite des Folders vorauswählen.
            fldAllgemein.Select();
        }

        //Initialisiert die Komponenten dieser Maske.
        public override void OnInitializeComponent()
        {
            this.grdUDFs = ((Grid)(this.GetItem("Item_0").Specific));
            this.btnOK = ((Button)(this.GetItem("Item_5").Specific));
            this.btnCancel = ((Button)(this.GetItem("Item_7").Specific));
            this.fldSBOFields = ((Folder)(this.GetItem("Item_2").Specific));
            this.fldUDFs = ((Folder)(this.GetItem("Item_3").Specific));
            this.grdSBOFields = ((Grid)(this.GetItem("Item_4").Specific));
            this.fldAllgemein = ((Folder)(this.GetItem("Item_6").Specific));
            this.StaticText0 = ((StaticText)(this.GetItem("Item_8").Specific));
            this.cbxItemDocumentNumbering = ((ComboBox)(this.GetItem("Item_9").Specific));
            this.OnCustomInitialize();
        }

        //Initialisiert die Event Subscription.
        public override void OnInitializeFormEvents()
        {
        }

        /// <summary>
        /// Runs last in OnInitializeComponent, after all controls are assigned; it does nothing
        /// yet.
        /// </summary>
        private void OnCustomInitialize()
        {
        }
    }
}
