using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using SAPbouiCOM.Framework;
using SAPbouiCOM;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    /// <summary>
    ///   Klasse zur Bindung an ein Grid bzw. Matrix, Selection nach rows
    /// </summary>
    public class NcGridSelectedRowsBinding : NcControlBinding
    {
        /// <summary>
        ///   aktuelle Zeile im Grid/Matrix, default -1 falls keine Datenzeile aktiv
        /// </summary>
        private int mCurrentRowIndex = -1;

        /// <summary>
        ///   zuletzt empfangenes Event-Argument
        /// </summary>
        private SBOItemEventArg mLastItemEventArg;

        public NcGridSelectedRowsBinding(NcUserFormBase pForm, SAPbouiCOM.Grid pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            pControl.ClickAfter += ControlValueChanged;
            NcGridValuesBinding tmpGridValuesBinding = GetGridValueBinding();
            if (tmpGridValuesBinding != null)
            {
                tmpGridValuesBinding.RowsChangedEvent += GridValuesBinding_RowsChangedEvent;
            }
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            ((SAPbouiCOM.Grid)Control).ClickAfter -= ControlValueChanged;
            NcGridValuesBinding tmpGridValuesBinding = GetGridValueBinding();
            if (tmpGridValuesBinding != null)
            {
                tmpGridValuesBinding.RowsChangedEvent -= GridValuesBinding_RowsChangedEvent;
            }
        }

        /// <summary>
        ///   Passes the event params to VM, when the event is raised.
        /// </summary>
        /// <param name="sboObject">The sender object.</param>
        /// <param name="pVal">The pVal.</param>
        protected void ControlValueChanged(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                // evtl zum Freigeben der Variablen bei ReleaseBinding
                mLastItemEventArg = pVal;
                // pVal is stored first because SetVMPropertyValues reads its modifier keys.
                SetVMPropertyValues(pVal.Row);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Aktualisieren des GridSelectedRow-Bindings: {0}", ex.Message);
            }
        }

        /// <summary>
        ///   Passes the event params to VM, when the event is raised.
        /// </summary>
        /// <param name="sboObject">The sender object.</param>
        /// <param name="pVal">The pVal.</param>
        private void ControlValueChanged1(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                // evtl zum Freigeben der Variablen bei ReleaseBinding
                mLastItemEventArg = pVal;
                SetVMPropertyValues(pVal.Row);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Aktualisieren des GridSelectedRow-Bindings: {0}", ex.Message);
            }
        }

        /// <summary>
        ///   Updates the binding. Event on GridValuesbinding raised if rows changed.
        /// </summary>
        private void GridValuesBinding_RowsChangedEvent()
        {
            // wenn die Rows geändert wurden muss auch die SelectedRow geändert werden
            SetGridSelectedRow();
        }

        /// <summary>
        ///   Syncronize the Grid/Matrix SelectedRow with the VM Propertyvalue
        /// </summary>
        protected virtual void SetGridSelectedRow()
        {
            List<int> tmpSelectedRowList = new List<int>();

            SAPbouiCOM.Grid tmpControl = (SAPbouiCOM.Grid) Control;

            // Zuerst die Zeilen zu den Werten des VM-Property ermitteln, um diese hinten zu setzen
            if (VMPropertyInfo.GetValue(VM) == null)
            {
                return;
            }
            var tmpVMValues = VMPropertyInfo.GetValue(VM) as System.Collections.IEnumerable;
            NcGridValuesBinding tmpGridValueBinding = GetGridValueBinding();
            if (tmpVMValues == null || tmpGridValueBinding == null || tmpGridValueBinding.ObservableCollection == null)
            {
                return;
            }
            // Grid row index equals the position in the collection of the values binding.
            int tmpIndex = 0;
            foreach (var tmpValue in tmpGridValueBinding.ObservableCollection)
            {
                foreach (var tmpVMValue in tmpVMValues)
                {
                    if (Equals(tmpVMValue, tmpValue))
                    {
                        tmpSelectedRowList.Add(tmpIndex);
                        break;
                    }
                }
                tmpIndex++;
            }

            tmpControl.Rows.SelectedRows.Clear();
            foreach (int tmpSelectedRow in tmpSelectedRowList)
            {
                // Selects the rows that hold the view model values.
                tmpControl.Rows.SelectedRows.Add(tmpSelectedRow);
            }
        }

        protected void SetVMPropertyValues(int pSelectedRowIndex)
        {
            SAPbouiCOM.Grid tmpControl = (SAPbouiCOM.Grid)Control;
            // Without Ctrl or Shift a click starts a new selection; with a modifier the clicked
            // row is added to the ones already selected. mLastItemEventArg must be set before this
            // method is called.
            if (mLastItemEventArg.Modifiers == BoModifiersEnum.mt_None)
            {
                tmpControl.Rows.SelectedRows.Clear();
            }
            NcObservableCollection<object> tmpVMPropValue = new NcObservableCollection<object>();

            List<int> tmpSelectedRowList = new List<int>();
            // Negative rows, such as header clicks, give an empty collection and clear the view
            // model selection.
            if (pSelectedRowIndex >= 0)
            {
                // Datenzeile ausgewählt
                tmpControl.Rows.SelectedRows.Add(pSelectedRowIndex);

                // Items are resolved through the values binding on the same grid; without it the
                // view model is not updated.
                NcGridValuesBinding tmpGridValueBinding = GetGridValueBinding();
                if (tmpGridValueBinding == null)
                {
                    return;
                }
                if (tmpGridValueBinding.ObservableCollection == null)
                {
                    return;
                }
                for (int intRow = 0; intRow < tmpControl.Rows.SelectedRows.Count; intRow++)
                {
                    int tmpIndex = 0;
                    int tmpSelectedRowIndex = tmpControl.Rows.SelectedRows.Item(intRow);
                    tmpSelectedRowList.Add(tmpSelectedRowIndex);
                    // Grid row index equals the position in the collection, so this holds only
                    // while the grid is unsorted and unfiltered against it. Example: selected rows
                    // 0 and 2 take the first and third items.
                    foreach (var tmpValue in tmpGridValueBinding.ObservableCollection)
                    {
                        if (tmpIndex == tmpSelectedRowIndex)
                        {
                            tmpVMPropValue.Add(tmpValue);
                            break;
                        }
                        tmpIndex++;
                    }
                }
            }

            // Setting the property can make the grid redraw and drop its selection, so the rows
            // are reselected afterwards.
            SetVMPropertyValue(tmpVMPropValue);

            // nach SetVMPropertyValue müssen die selektierten Zeilen wieder gesetzt werden
            foreach (var tmpSelectedRow in tmpSelectedRowList)
            {
                tmpControl.Rows.SelectedRows.Add(tmpSelectedRow);
            }

            mCurrentRowIndex = pSelectedRowIndex;
        }

        /// <summary>
        /// Setz die ausgewählte Zeile
        /// </summary>
        /// <param name="pSelectedRowIndex"></param>
        protected void SetVMPropertyValue(int pSelectedRowIndex)
        {
            SAPbouiCOM.Grid tmpControl = (SAPbouiCOM.Grid)Control;
            // Single selection: any earlier selection is always cleared.
            tmpControl.Rows.SelectedRows.Clear();

            object tmpVMPropValue = null;
            if (pSelectedRowIndex >= 0)
            {
                // Datenzeile ausgewählt
                tmpControl.Rows.SelectedRows.Add(pSelectedRowIndex);

                NcGridValuesBinding tmpGridValueBinding = GetGridValueBinding();
                if (tmpGridValueBinding == null)
                {
                    return;
                }
                if (tmpGridValueBinding.ObservableCollection == null)
                {
                    return;
                }
                int tmpIndex = 0;
                foreach (var tmpValue in tmpGridValueBinding.ObservableCollection)
                {
                    if (tmpIndex == pSelectedRowIndex)
                    {
                        tmpVMPropValue = tmpValue;
                        break;
                    }
                    tmpIndex++;
                }
            }

            var tmpVMPropValueCol = new NcObservableCollection<object>();
            // A single row is still passed as a one-item collection; for a negative row that item
            // is null.
            tmpVMPropValueCol.Add(tmpVMPropValue);
            SetVMPropertyValue(tmpVMPropValueCol);

            mCurrentRowIndex = pSelectedRowIndex;
        }

        /// <summary>
        /// Liefert die GridValuebinding-Instanz, welches das gleiche Control-Objekt als NcGridSelectedRowBinding hat
        /// </summary>
        /// <returns></returns>
        private NcGridValuesBinding GetGridValueBinding()
        {
            var tmpForm = Form;
            if (tmpForm == null)
            {
                return null;
            }
            // First values binding on the same control object; the order of registration decides
            // which one is used.
            return (NcGridValuesBinding) tmpForm.BindingItems.FirstOrDefault(b => b is NcGridValuesBinding && (b as NcGridValuesBinding).Control == Control);
        }

        protected override void VMPropertyChanged()
        {
            SetGridSelectedRow();
        }
    }
}
