/*
 * Base for a grid column that ties one view-model property, looked up by name through reflection,
 * to one DataTable column. NcGridValuesBinding sets GridValuesBinding, has each column add its
 * DataTable column, and fills every row through SetDataTableCellValue. It then calls
 * ChangeGridColumn once the grid has its DataTable. Subclasses override the two conversions to map
 * between cell text and property values. The click and edit handlers find the row's VM through
 * GridValuesBinding, so it must be set before they run.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    public abstract class NcGridBaseColumn
    {
        public delegate void NdCellClicked(NcBaseVM pVM);
        public event NdCellClicked CellClickedEvent;

        public string VMPropertyName { get; set; }
        public virtual bool Editable { get; set; }
        public string ColumnName { get; set; }
        public NcGridValuesBinding GridValuesBinding { get; set; }
        /// <summary>
        /// True whenever any handler is subscribed to CellClickedEvent; such a column counts as
        /// clickable, and edits to its cells are overwritten again from the VM.
        /// </summary>
        public bool ColumnLocked
        {
            get
            {
                return CellClickedEvent != null;
            }
        }

        public NcGridBaseColumn(string pVMPropertyName, string pColumnName, bool pEditable)
        {
            VMPropertyName = pVMPropertyName;
            ColumnName = pColumnName;
            Editable = pEditable;
        }

        public abstract void AddDataTableColumn(SAPbouiCOM.DataTable pDataTable);
        public abstract void ChangeGridColumn(SAPbouiCOM.Grid pGrid);

        public virtual object ConvertGridCellValueToVMValue(object pValue)
        {
            return pValue;
        }

        public virtual object ConvertVMValueToGridCellValue(object pValue, Type pVMType)
        {
            return NcBindingHelper.GetBoDataTypeValueOfVMProperty(pVMType, pValue);
        }

        /// <summary>
        /// Reads the edited cell from the DataTable, converts it and sets it on the row's VM by
        /// reflection; a locked column instead restores the cell from the VM.
        /// </summary>
        protected void GridCellValueChangend(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Wenn Zelle ein Button ist, abbrechen
            if (pVal.Row < 0)
                return;

            // VM aus Grid-Row ermitteln
            NcBaseVM tmpVM = GridValuesBinding.GetVMByRowIndex(pVal.Row);
            if (tmpVM == null)
            {
                return;
            }

            // Wert aus DataTable ermitteln
            SAPbouiCOM.DataTable tmpDataTable = GridValuesBinding.DataTable;

            // Wenn "ClickableColumn" dann die Werte aus dem objekt holen
            if (ColumnLocked)
            {
                SetDataTableCellValue(tmpVM, tmpDataTable, pVal.Row);
                return;
            }

            object tmpRowValue = tmpDataTable.GetValue(ColumnName, pVal.Row);
            
            // Wert aus Datatable in VM-Wert konvertieren
            tmpRowValue = ConvertGridCellValueToVMValue(tmpRowValue);
            
            // Wert in VM schreiben
            Type tmpVmType = tmpVM.GetType();
            // The property is looked up on the runtime type of the row VM, so it may be declared
            // on a subclass of NcBaseVM.
            tmpVmType.GetProperty(VMPropertyName).SetValue(tmpVM, tmpRowValue);
        }

        /// <summary>
        /// Wert aus VM ermitteln und in die Datatable schreiben
        /// </summary>
        /// <param name="pVM"></param>
        /// <param name="pDataTable"></param>
        public virtual void SetDataTableCellValue(NcBaseVM pVM, SAPbouiCOM.DataTable pDataTable, int pRowIndex)
        {
            // Wert im VM ermitteln
            System.Type tmpVmType = pVM.GetType();
            System.Reflection.PropertyInfo tmpVMPropertyInfo = tmpVmType.GetProperty(VMPropertyName);
            object tmpVMValue = tmpVMPropertyInfo.GetValue(pVM);

            // Wert in Datatable-Format konvertieren
            tmpVMValue = ConvertVMValueToGridCellValue(tmpVMValue, tmpVMPropertyInfo.PropertyType);
            // A null conversion result is written as an empty string.
            if (tmpVMValue == null)
            {
                tmpVMValue = string.Empty;
            }      

            // Wert in Datatable setzen
            try
            {
                // Any exception from SetValue is swallowed, leaving the cell as it was.
                pDataTable.SetValue(ColumnName, pRowIndex, tmpVMValue);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Called by NcGridValuesBinding for clicks in this column; negative rows, columns without
        /// subscribers and rows without a VM raise nothing.
        /// </summary>
        internal void GridCellClicked(int pRowIndex)
        {
            if (pRowIndex < 0) { return; }

            if (CellClickedEvent == null) { return; }

            // VM aus Grid-Row ermitteln
            NcBaseVM tmpVM = GridValuesBinding.GetVMByRowIndex(pRowIndex);
            if (tmpVM == null)
            {
                return;
            }

            CellClickedEvent.Invoke(tmpVM);
        }
    }
}
