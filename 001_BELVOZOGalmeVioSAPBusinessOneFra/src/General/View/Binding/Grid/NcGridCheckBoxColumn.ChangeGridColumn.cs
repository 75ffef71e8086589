namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    public partial class NcGridCheckBoxColumn
    {
        /// <summary>
        /// Spalte, die ohne Angabe nicht bearbeitbar ist (editable: bearbeitbar).
        /// </summary>
        public NcGridCheckBoxColumn(string pVMPropertyName, string pColumnName, bool? editable = false) : this(pVMPropertyName, pColumnName, editable == true)
        { }

        /// <summary>
        /// Macht die Grid-Spalte zur Checkbox-Spalte; ein Klick auf eine Zelle schreibt den Wert ins
        /// ViewModel der Zeile (einmal angemeldet, auch wenn das Grid neu aufgebaut wird).
        /// </summary>
        public override void ChangeGridColumn(SAPbouiCOM.Grid pGrid)
        {
            pGrid.Columns.Item(ColumnName).Type = SAPbouiCOM.BoGridColumnType.gct_CheckBox;
            Column = (SAPbouiCOM.CheckBoxColumn)pGrid.Columns.Item(ColumnName);
            Column.Editable = Editable;
            if (!mEventsBereitsRegistriert)
            {
                pGrid.PressedAfter += (sboObject, pVal) => { if (pVal.ColUID == ColumnName) GridCellValueChangend(sboObject, pVal); };
                mEventsBereitsRegistriert = true;
            }
        }
    }
}
