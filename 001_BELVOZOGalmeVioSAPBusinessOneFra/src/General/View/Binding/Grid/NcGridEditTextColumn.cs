using System;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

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
        private Type mVMPropertyType;

        public SAPbouiCOM.EditTextColumn Column { get; set; }

        public NcGridEditTextColumn(string pVMPropertyName, string pColumnName, SAPbouiCOM.BoFieldsType pFieldType = SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, int pSize = 254, bool editable = false, string pLinkedObjectType = null)
            : base(pVMPropertyName, pColumnName, editable)
        {
            mFieldType = pFieldType;
            mSize = pSize;
            mLinkedObjectType = pLinkedObjectType;
        }

        /// <summary>
        /// Merkt sich den Typ der ViewModel-Eigenschaft, damit ein bearbeiteter Zellwert in ihn
        /// zurückgewandelt werden kann.
        /// </summary>
        public override void SetDataTableCellValue(NcBaseVM pVM, SAPbouiCOM.DataTable pDataTable, int pRowIndex)
        {
            mVMPropertyType = pVM.GetType().GetProperty(VMPropertyName).PropertyType;
            base.SetDataTableCellValue(pVM, pDataTable, pRowIndex);
        }

        /// <summary>
        /// Wandelt den Zellwert in den Typ der ViewModel-Eigenschaft (Zahlen mit Punkt, Datum als
        /// JJJJ-MM-TT); ein leerer Wert wird bei Nullable- und Referenztypen null.
        /// </summary>
        public override object ConvertGridCellValueToVMValue(object pValue)
        {
            if (pValue == null || mVMPropertyType == null || mVMPropertyType.IsInstanceOfType(pValue))
            {
                return pValue;
            }
            Type tmpType = Nullable.GetUnderlyingType(mVMPropertyType) ?? mVMPropertyType;
            string tmpText = Convert.ToString(pValue, CultureInfo.InvariantCulture);
            if (string.IsNullOrEmpty(tmpText) && (tmpType != mVMPropertyType || !tmpType.IsValueType))
            {
                return null;
            }
            if (tmpType == typeof(DateTime))
            {
                return DateTime.Parse(tmpText, CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(pValue, tmpType, CultureInfo.InvariantCulture);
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
