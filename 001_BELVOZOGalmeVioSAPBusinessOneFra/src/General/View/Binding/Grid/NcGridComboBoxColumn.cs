/*
 * Grid combo box column whose cell text selects an object from a collection property of a second
 * VM. Objects are cached by their ToString text, which serves as value and description of the
 * combo entries and as the DataTable cell text. The first AddDataTableColumn call resolves the
 * collection by reflection, subscribes to its CollectionChanged and fills the cache. Each later
 * change reloads the cache and rebuilds the combo entries, which needs Grid to be set.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    public partial class NcGridComboBoxColumn : NcGridBaseColumn
    {
        public NcBaseVM VMValidValues { get; set; }
        public string VMPropertyNameValidValues { get; set; }
        public System.Reflection.PropertyInfo VMValidValuesPropertyInfo { get; set; }
        public INotifyCollectionChanged ObservableCollection { get; set; }
        /// <summary>
        /// Die Validvalues werden in interne Variable gecached, damit schneller auf BOs zugrgriffen werden kann.
        /// </summary>
        private Dictionary<string, object> mValidValues = new Dictionary<string, object>();
        public SAPbouiCOM.Grid Grid { get; set; }
        public SAPbouiCOM.GridColumn Column { get; set; }

        public NcGridComboBoxColumn(string pVMPropertyName, string pColumnName, NcBaseVM pVMValidValues, string pVMPropertyNameValidValues, bool pEditable) 
                                   : base(pVMPropertyName, pColumnName, pEditable)
        {
            VMValidValues = pVMValidValues;
            VMPropertyNameValidValues = pVMPropertyNameValidValues;
        }

        /// <summary>
        /// Order matters: the cache is rebuilt first because SetValidValues copies its keys into
        /// the combo.
        /// </summary>
        private void ObservableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            LoadValidValues();
            SetValidValues();
        }

        public override void AddDataTableColumn(SAPbouiCOM.DataTable pDataTable)
        {
            // SetValues calls this on every rebuild of the grid, so the guard keeps the collection
            // from getting a second CollectionChanged handler and the cache from reloading each
            // time.
            if (this.ObservableCollection == null)
            {
                // ObservableCollection von VMValidValues-Property ermitteln
                System.Type tmpVmType = VMValidValues.GetType();
                VMValidValuesPropertyInfo = tmpVmType.GetProperty(VMPropertyNameValidValues);
                ObservableCollection = (INotifyCollectionChanged)VMValidValuesPropertyInfo.GetValue(VMValidValues);
                ObservableCollection.CollectionChanged += ObservableCollection_CollectionChanged;
                LoadValidValues();
            }
            // Text column of maximal length, since cells hold the ToString text of the chosen
            // object.
            pDataTable.Columns.Add(ColumnName, SAPbouiCOM.BoFieldsType.ft_Text, int.MaxValue);
        }

        private void LoadValidValues()
        {
            mValidValues.Clear();
            // ObservableCollection aus VM-Property ermitteln
            foreach (var tmpVMInDropDownList in (System.Collections.IEnumerable)VMValidValuesPropertyInfo.GetValue(VMValidValues))
            {
                // Two items with the same text keep only the first, so for items A1 and A2 both
                // shown as "A", selecting "A" yields A1.
                string tmpKey = tmpVMInDropDownList.ToString();
                if (!mValidValues.ContainsKey(tmpKey))
                {
                    mValidValues.Add(tmpKey, tmpVMInDropDownList);
                }
            }
        }

        private void SetValidValues()
        {
            // Löschen und Wiederhinzufügen, damit die Values aktuell bleiben
            // Objektvariablen an dieser Stelle, damit bei InitialSetData die Werte korrekt ermittelt werden.
            SAPbouiCOM.ComboBoxColumn tmpComboBoxColumn = (SAPbouiCOM.ComboBoxColumn)Grid.Columns.Item(ColumnName);
            // Entry 0 is removed until none remain, then every cached key is added in dictionary
            // order.
            while (tmpComboBoxColumn.ValidValues.Count > 0)
            {
                tmpComboBoxColumn.ValidValues.Remove(0, SAPbouiCOM.BoSearchKey.psk_Index);
            }
            foreach (KeyValuePair<string, object> tmpValidValue in mValidValues)
            {
                tmpComboBoxColumn.ValidValues.Add(tmpValidValue.Key, tmpValidValue.Key);
            }
        }

        public override object ConvertGridCellValueToVMValue(object pValue)
        {
            if (pValue == null) { return null; }
            // Wert aus Datatable ermitteln
            string tmpValidValue = pValue.ToString();


            // For a cache {"A": objA}, cell text "A" returns objA, while text not in the cache,
            // such as "Z", returns null.
            if (!mValidValues.ContainsKey(tmpValidValue))
            {
                return null;
            }

            return mValidValues[tmpValidValue];
            
        }

        public override object ConvertVMValueToGridCellValue(object pValue, System.Type pVMType)
        {
            // Null and objects not in the cache both show as an empty cell instead of going
            // through the base conversion.
            if (pValue == null)
            {
                return string.Empty;
            }
            // Matched through Equals, so an equal but distinct instance finds its cached entry.
            if (!mValidValues.ContainsValue(pValue))
            {
                return string.Empty;
            }
            // ValidValue-Text ermitteln, an der Index liegt
            return mValidValues.FirstOrDefault(v => Equals(v.Value, pValue)).Key;
        }
    }
}
