using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    /// <summary>
    /// Keeps a grid's selected row and a view-model property in step both ways, using the row order
    /// of the NcGridValuesBinding on the same control.
    /// </summary>
    public class NcGridSelectedRowBinding : NcControlBinding
    {
        /// <summary>
        /// Starts at -1, meaning no row selected.
        /// </summary>
        private int mCurrentRowIndex = -1;

        public NcGridSelectedRowBinding(NcUserFormBase pForm, SAPbouiCOM.Grid pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            pControl.ClickAfter += GridControlValueChanged;
            NcGridValuesBinding tmpGridValuesBinding = GetGridValueBinding();
            if (tmpGridValuesBinding != null)
            {
                tmpGridValuesBinding.RowsChangedEvent += GridValuesBinding_RowsChangedEvent;
            }
            SetGridSelectedRow();
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            ((SAPbouiCOM.Grid)Control).ClickAfter -= GridControlValueChanged;
            NcGridValuesBinding tmpGridValuesBinding = GetGridValueBinding();
            if (tmpGridValuesBinding != null)
            {
                tmpGridValuesBinding.RowsChangedEvent -= GridValuesBinding_RowsChangedEvent;
            }
        }

        protected void ControlValueChanged(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            try
            {
                // Ausgewählte Row selektieren
                SetVMPropertyValue(pVal.Row);
            }
            catch (System.Exception e)
            {
                NcEnvironment.Log.Error(e, "Fehler beim Aktualisieren des GridSelectedRow-Bindings: {0}", e.Message);
            }
        }

        private void GridControlValueChanged(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            try
            {
                // Ausgewählte Row selektieren
                SetVMPropertyValue(pVal.Row);
            }
            catch (System.Exception e)
            {
                NcEnvironment.Log.Error(e, "Fehler beim Aktualisieren des GridSelectedRow-Bindings: {0}", e.Message);
            }
        }

        private void GridValuesBinding_RowsChangedEvent()
        {
            // Ausgewählte Zeile im Grid selektieren
            SetGridSelectedRow();
        }

        /// <summary>
        /// Ermittelt die anzuzeigende Row anhand des aktuell ausgewählten Objektes und sorgt dafür, dass die entsprechende Row im Grid selektiert wird
        /// </summary>
        protected virtual void SetGridSelectedRow()
        {
            // DataTable und benötigte Properties ermitteln
            SAPbouiCOM.Grid tmpGrid = (SAPbouiCOM.Grid)Control;
            // Selection is cleared first, so a null value or a missing binding leaves the grid
            // with no row selected.
            tmpGrid.Rows.SelectedRows.Clear();
            object tmpVMValue = VMPropertyInfo.GetValue(VM);
            if (tmpVMValue == null)
            {
                return;
            }
            NcGridValuesBinding tmpGridValueBinding = GetGridValueBinding();
            if (tmpGridValueBinding == null)
            {
                return;
            }
            var tmpObservableCollection = tmpGridValueBinding.ObservableCollection;
            if (tmpObservableCollection == null)
            {
                return;
            }
            // Jede Row durchgehen und prüfen ob darauf der ausgewählte BO liegt
            int tmpIndex = -1;
            // Rows are matched through Equals, so an equal but distinct object finds its row.
            foreach (var tmpObject in tmpObservableCollection)
            {
                tmpIndex += 1;
                if (Equals(tmpObject, tmpVMValue))
                {
                    // Row ist in der Datatable vorhanden (nach deren Insert/Update/Delete)
                    if (tmpGrid.Rows.Count > tmpIndex)
                    {
                        tmpGrid.Rows.SelectedRows.Clear();
                        tmpGrid.Rows.SelectedRows.Add(tmpIndex);
                        break;
                    }
                }
            }
            // If no match is found, the index ends at collection count minus one rather than -1;
            // for three items and no match it is 2.
            mCurrentRowIndex = tmpIndex;
        }

        /// <summary>
        /// Aktuell ausgewählter BO im Grid wird bestimmt und als VM-Property-Value 
        /// </summary>
        /// <param name="pSelectedRowIndex"></param>
        protected void SetVMPropertyValue(int pSelectedRowIndex)
        {
            // Vorherige Selektion entfernen
            SAPbouiCOM.Grid tmpGrid = (SAPbouiCOM.Grid)Control;
            tmpGrid.Rows.SelectedRows.Clear();

            // Neue Selektion ermitteln
            object tmpVMNewValue = null;
            // A negative row index, such as a header click, sets the view-model property to null.
            if (pSelectedRowIndex >= 0)
            {
                tmpGrid.Rows.SelectedRows.Add(pSelectedRowIndex);

                // Neuen VM-Wert ermitteln
                NcGridValuesBinding tmpGridValueBinding = GetGridValueBinding();
                // With no values binding or collection, the method returns before the property is
                // set, so the grid row stays selected while the property keeps its old value.
                if (tmpGridValueBinding == null)
                {
                    return;
                }
                if (tmpGridValueBinding.ObservableCollection == null)
                {
                    return;
                }
                // Richtigen BO des Grids anhand der Selektion ermitteln.
                int tmpRowIndex = 0;
                // Walks the collection up to the clicked position; an index past the end leaves
                // the new value null.
                foreach (var tmpObject in tmpGridValueBinding.ObservableCollection)
                {
                    if (tmpRowIndex == pSelectedRowIndex)
                    {
                        tmpVMNewValue = tmpObject;
                        break;
                    }
                    tmpRowIndex += 1;
                }
            }

            // VM-Wert setzen
            base.SetVMPropertyValue(tmpVMNewValue);
            mCurrentRowIndex = pSelectedRowIndex;
        }

        /// <summary>
        /// Finds the values binding registered on the same form for the same control; returns null
        /// when the form or the binding is missing.
        /// </summary>
        private NcGridValuesBinding GetGridValueBinding()
        {
            // Form des Controls
            NcUserFormBase tmpForm = base.Form;
            if (tmpForm == null)
            {
                return null;
            }
            // Binding zum Control
            return (NcGridValuesBinding)tmpForm.BindingItems.FirstOrDefault(b => b is NcGridValuesBinding
                                                                              && (b as NcGridValuesBinding).Control == Control);
        }

        protected override void VMPropertyChanged()
        {
            // Ausgewählte Row im Grid selektieren
            SetGridSelectedRow();
        }
    }
}
