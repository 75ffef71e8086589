namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    /// <summary>
    /// Textspalte eines Grids für eine ViewModel-Eigenschaft; ohne Angabe eine nicht bearbeitbare
    /// Textspalte. Eine bearbeitete Zelle schreibt ihren Wert ins ViewModel der Zeile.
    /// </summary>
    public class NcGridEditTextColumn : NcGridBaseColumn
    {
        private readonly SAPbouiCOM.BoFieldsType mFieldType;
        private readonly int mSize;
        private readonly string mLinkedObjectType;
        private bool mEventsBereitsRegistriert = false;

        public SAPbouiCOM.EditTextColumn Column { get; set; }

        public NcGridEditTextColumn(string pVMPropertyName, string pColumnName, SAPbouiCOM.BoFieldsType pFieldType = SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, int pSize = 254, bool editable = false, string pLinkedObjectType = null)
            : base(pVMPropertyName, pColumnName, editable)
        {
            mFieldType = pFieldType;
            mSize = pSize;
            mLinkedObjectType = pLinkedObjectType;
        }

        public override void AddDataTableColumn(SAPbouiCOM.DataTable pDataTable)
        {
            pDataTable.Columns.Add(ColumnName, mFieldType, mSize);
        }

        public override void ChangeGridColumn(SAPbouiCOM.Grid pGrid)
        {
            Column = (SAPbouiCOM.EditTextColumn)pGrid.Columns.Item(ColumnName);
            Column.Editable = Editable;
            if (mLinkedObjectType != null)
            {
                Column.LinkedObjectType = mLinkedObjectType;
            }
            if (!mEventsBereitsRegistriert)
            {
                pGrid.ValidateAfter += (sboObject, pVal) => { if (pVal.ColUID == ColumnName) GridCellValueChangend(sboObject, pVal); };
                mEventsBereitsRegistriert = true;
            }
        }
    }
}
