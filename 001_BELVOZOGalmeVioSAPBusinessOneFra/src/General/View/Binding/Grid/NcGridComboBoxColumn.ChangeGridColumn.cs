namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    public partial class NcGridComboBoxColumn
    {
        private bool mEventsBereitsRegistriert = false;

        /// <summary>
        /// Macht die Grid-Spalte zur Combobox-Spalte mit den Einträgen der ValidValues-Collection;
        /// eine Auswahl schreibt das Objekt ins ViewModel der Zeile.
        /// </summary>
        public override void ChangeGridColumn(SAPbouiCOM.Grid pGrid)
        {
            Grid = pGrid;
            pGrid.Columns.Item(ColumnName).Type = SAPbouiCOM.BoGridColumnType.gct_ComboBox;
            Column = pGrid.Columns.Item(ColumnName);
            Column.Editable = Editable;
            SetValidValues();
            if (!mEventsBereitsRegistriert)
            {
                pGrid.ComboSelectAfter += (sboObject, pVal) => { if (pVal.ColUID == ColumnName) GridCellValueChangend(sboObject, pVal); };
                mEventsBereitsRegistriert = true;
            }
        }
    }
}
