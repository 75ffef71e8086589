using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    /// <summary>
    /// Fills a grid from an observable collection of NcBaseVM objects and keeps each cell in step
    /// with property changes on those objects.
    /// </summary>
    public class NcGridValuesBinding : NcControlBinding
    {

        /// <summary>
        /// Creating or reusing the DataTable happens under a lock, so two callers cannot both add a
        /// table with the same UID.
        /// </summary>
        object mCreateDataTableLock = new object();

        /// <summary>
        /// VMs, on which VM_PropertyChanged is currently registered
        /// </summary>
        private List<NcBaseVM> mSubscribedVMs = new List<NcBaseVM>();

        /// <summary>
        /// Event das ausgelöst wird, wenn sich Werte im Observable-Collection ändern
        /// </summary>
        public event NdRowsChanged RowsChangedEvent;
        public delegate void NdRowsChanged();

        public SAPbouiCOM.DataTable DataTable { get; set; }
        public List<NcGridBaseColumn> GridColumns { get; set; }
        public IEnumerable ObservableCollection { get; set; }

        public NcGridValuesBinding(NcUserFormBase pForm, SAPbouiCOM.Grid pControl, NcBaseVM pVM, string pVMPropertyName, List<NcGridBaseColumn> pGridColumns)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            GridColumns = pGridColumns;
            pControl.ClickAfter += Grid_ClickAfter;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            UnRegisterObservableCollection();
            foreach (NcBaseVM tmpOldVM in mSubscribedVMs)
            {
                tmpOldVM.PropertyChanged -= VM_PropertyChanged;
            }
            mSubscribedVMs.Clear();
            ((SAPbouiCOM.Grid)Control).ClickAfter -= Grid_ClickAfter;
        }

        /// <summary>
        /// Observable-Collection-Änderungen im VM-Property auswerten und in Datatable speichern
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ObservableCollectiony_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                SetValues();
            }
            catch (Exception tmpExc)
            {
                NcEnvironment.Log.Error(tmpExc, "Fehler beim Aktualisieren des GridValues-Bindings: {0}", tmpExc.Message);
            }
        }

        /// <summary>
        /// Wert des Grid-Elements im VM-Property aktualisieren
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // OC des Property-Names ermitteln
            NcBaseVM tmpVM = ObservableCollection.OfType<NcBaseVM>()
                                                 .FirstOrDefault(o => o == sender);
            if (tmpVM == null)
            {
                return;
            }

            // Column des sich änderndem Zelle ermitteln
            var tmpColumn = GridColumns.FirstOrDefault(g => g.VMPropertyName == e.PropertyName);
            if (tmpColumn == null)
            {
                return;
            }

            // Row-Index in Datatable ermitteln, in der die Zelle liegt
            var tmpPreviousElementsCount = ObservableCollection.Cast<NcBaseVM>().TakeWhile(x => x != sender).Count();

            // Wert in Datatable setzen
            tmpColumn.SetDataTableCellValue(tmpVM, DataTable, tmpPreviousElementsCount);
        }

        private void Grid_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Clicked-Colum und damit Grid-Colum bestimmen
            var tmpGridBaseColumn = GridColumns.FirstOrDefault(c => c.ColumnName == pVal.ColUID);
            if (tmpGridBaseColumn == null) { return; }

            tmpGridBaseColumn.GridCellClicked(pVal.Row);
        }

        public override async Task BindControlAsync()
        {
            await base.BindControlAsync();

            // The handler is removed from the old collection before the property is read again, so
            // a replaced collection stops rebuilding this grid.
            UnRegisterObservableCollection();

            // ObservableCollection ermitteln
            Type tmpVMType = VM.GetType();
            VMPropertyInfo = tmpVMType.GetProperty(VMPropertyName);

            RegisterObservableCollection();

            // Werte setzen
            SetValues();
        }

        private void RegisterObservableCollection()
        {
            // The property value must implement INotifyCollectionChanged; otherwise the cast
            // throws.
            ObservableCollection = (IEnumerable)VMPropertyInfo.GetValue(VM);
            ((INotifyCollectionChanged)ObservableCollection).CollectionChanged += ObservableCollectiony_CollectionChanged;
        }

        /// <summary>
        /// Wenn ein Eventhandler registriert wird, der die Grids neuaufbauen darf, wird auf dem alten Event keine mehr ausgeführt.
        /// </summary>
        private void UnRegisterObservableCollection()
        {
            if (this.ObservableCollection != null)
            {
                ((System.Collections.Specialized.INotifyCollectionChanged)ObservableCollection).CollectionChanged -= ObservableCollectiony_CollectionChanged;
            }
        }

        /// <summary>
        /// Werte aus Collection in Datatable schreiben
        /// Row-Count aktualisieren
        /// Alle Property-Changed-Eventhandler aktualisieren (notwendig, da dann die Colume-Definitionen und Werte wieder von vorne erstellt werden)
        /// </summary>
        private void SetValues()
        {
            lock (mCreateDataTableLock)
            {
                // The table UID comes from a hash of the property name, so bindings to the same
                // property name on one form share and reuse a table.
                string tmpDataTableName = NcBindingHelper.GetHashUID(VMPropertyName);
                DataTable = Form.GetExistingDatatable(tmpDataTableName);
                if (DataTable == null)
                {
                    // Datatable erzeugen falls noch nicht vorhanden
                    DataTable = Form.UIAPIRawForm.DataSources.DataTables.Add(tmpDataTableName);
                    Form.DataTables.Add(DataTable);
                }
                else
                {
                    // A reused table is cleared, but the columns are then added again by
                    // AddDataTableColumn.
                    DataTable.Clear();
                }
            }

            // Columns definieren
            foreach (NcGridBaseColumn tmpColumn in GridColumns)
            {
                tmpColumn.GridValuesBinding = this;
                tmpColumn.AddDataTableColumn(DataTable);
            }

            // Werte setzen und auswerten
            foreach (NcBaseVM tmpOldVM in mSubscribedVMs)
            {
                tmpOldVM.PropertyChanged -= VM_PropertyChanged;
            }
            mSubscribedVMs.Clear();
            int tmpRowIndex = 0;
            // Every item must be an NcBaseVM, or the loop throws an invalid cast.
            foreach (NcBaseVM tmpVM in ObservableCollection)
            {
                // Zeile hinzufügen
                DataTable.Rows.Add();
                foreach (NcGridBaseColumn tmpColumn in GridColumns)
                {
                    // Werte in Datatable speichern
                    tmpColumn.SetDataTableCellValue(tmpVM, DataTable, tmpRowIndex);
                }

                // Eventhandler für PropertyChanged aufbauen
                tmpVM.PropertyChanged += VM_PropertyChanged;
                mSubscribedVMs.Add(tmpVM);
                tmpRowIndex++;
            }

            // Grid-Daten setzen
            ((SAPbouiCOM.Grid)Control).DataTable = DataTable;
            foreach (NcGridBaseColumn tmpColumn in GridColumns)
            {
                tmpColumn.ChangeGridColumn((SAPbouiCOM.Grid)Control);
            }

            // Event wird ausgelöst, wenn sich Daten geändert haben, damit die ausgewählte Zeile wieder im Grid selektiert werden kann
            RowsChangedEvent?.Invoke();
        }

        internal NcBaseVM GetVMByRowIndex(int pRowIndex)
        {
            // ElementAt throws when the index is out of range instead of returning null.
            return ObservableCollection.Cast<NcBaseVM>().ElementAt(pRowIndex);
        }
    }
}
