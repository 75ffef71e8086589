/*
 * Fills a combo box's list of entries from a collection held in a view-model property. Each item's
 * ToString becomes both the value and the description of an entry. The item itself is kept in
 * ValidValuesMapping, so NcComboBoxValueBinding can turn a selected key back into the original
 * object. The list is rebuilt when the collection raises CollectionChanged. When the view model
 * replaces the collection, the handler moves to the new one and the list is rebuilt as well. An
 * optional empty entry is appended last.
 */
using SAPbouiCOM;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcComboBoxValidValuesBinding : NcControlBinding
    {
        /// <summary>
        /// The key is the item's ToString; the value is the item as returned by
        /// ConvertVMToComboBoxValue.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> mValidValuesMapping = new System.Collections.Generic.Dictionary<string, object>();
        public IEnumerable ValidValues { get; set; }
        public Dictionary<string, object> ValidValuesMapping { get { return this.mValidValuesMapping; } }
        public bool SupportEmptyEntry { get; set; }
        public string EmptyEntryKey { get { return "---"; } }

        public NcComboBoxValidValuesBinding(NcUserFormBase pForm, SAPbouiCOM.ComboBox pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName, bool pSupportEmptyEntry)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            this.SupportEmptyEntry = pSupportEmptyEntry;
            // Runs the full register-and-fill path once, so the combo box is populated at
            // construction.
            this.VMPropertyChanged();
        }

        private void ObservableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.SetValidValues();
        }

        private void RegisterCollection()
        {
            this.ValidValues = (IEnumerable)VMPropertyInfo.GetValue(this.VM);
            if (this.ValidValues is INotifyCollectionChanged)
            {
                (this.ValidValues as INotifyCollectionChanged).CollectionChanged += this.ObservableCollection_CollectionChanged;
            }
        }
        
        private void UnRegisterCollection()
        {
            if (this.ValidValues != null && this.ValidValues is INotifyCollectionChanged)
            {
                (this.ValidValues as INotifyCollectionChanged).CollectionChanged -= this.ObservableCollection_CollectionChanged;
            }
        }
        
        protected override void VMPropertyChanged()
        {
            UnRegisterCollection();
            System.Type vmType = this.VM.GetType();
            this.VMPropertyInfo = vmType.GetProperty(VMPropertyName);
            RegisterCollection();
            SetValidValues();
        }

        private void SetValidValues()
        {
            // Rebuilt from scratch each time: the mapping is cleared and combo entries are removed
            // at index 0 until none are left, before refilling.
            this.mValidValuesMapping.Clear();
            SAPbouiCOM.ComboBox vControl = this.Control as SAPbouiCOM.ComboBox;
            IEnumerable validValues = (IEnumerable)VMPropertyInfo.GetValue(VM);
            validValues = ConvertVMToComboBoxValue(validValues);
            while (vControl.ValidValues.Count > 0)
            {
                vControl.ValidValues.Remove(0, BoSearchKey.psk_Index);
            }
            foreach (var item in validValues)
            {
                string key = item.ToString();
                // Items whose ToString collides keep only the first. For example, items 1 and "1"
                // both give key "1", so the second is skipped.
                if (!this.mValidValuesMapping.ContainsKey(key))
                {
                    this.mValidValuesMapping.Add(key, item);
                    vControl.ValidValues.Add(key, key);
                }
            }
            // The empty entry uses key "---" with a single-space description and is not put into
            // the mapping. NcComboBoxValueBinding relies on that to turn it back into null.
            if (this.SupportEmptyEntry)
                vControl.ValidValues.Add(this.EmptyEntryKey, " ");
        }

        protected virtual IEnumerable ConvertVMToComboBoxValue(IEnumerable pValidValues)
        {
            return pValidValues;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            this.UnRegisterCollection();
        }
    }
}
