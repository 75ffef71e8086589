/*
 * Keeps a combo box's selection and a view-model property in step in both directions. A user
 * selection (ComboSelectAfter) is turned back into the original view-model object. The binding
 * finds the NcComboBoxValidValuesBinding registered on the form for the same control and looks the
 * selected key up in its ValidValuesMapping. In the other direction, the view-model value is
 * matched against the mapping's values and the matching key is selected. Without a valid-values
 * binding on the same control, selections pass through as plain strings and view-model values are
 * not shown.
 */
using SAPbouiCOM;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcComboBoxValueBinding : NcControlBinding
    {
        public NcComboBoxValueBinding(NcUserFormBase pForm, SAPbouiCOM.ComboBox pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName) : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            pControl.ComboSelectAfter += ControlValueChanged;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            (Control as SAPbouiCOM.ComboBox).ComboSelectAfter -= ControlValueChanged;
        }

        protected void ControlValueChanged(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Selected is null when nothing is chosen, and that case writes null to the view
            // model.
            if ((Control as SAPbouiCOM.ComboBox).Selected != null)
            {
                this.SetVMPropertyValue((Control as SAPbouiCOM.ComboBox).Selected.Value);
            }
            else
            {
                this.SetVMPropertyValue(null);
            }
        }

        public override async Task BindControlAsync()
        {
            await base.BindControlAsync();
            SetValue();
        }

        protected override void SetVMPropertyValue(object pValue)
        {
            if (pValue == null)
            {
                base.SetVMPropertyValue(pValue);
                return;
            }
            NcComboBoxValidValuesBinding validValueBinding = (NcComboBoxValidValuesBinding)this.Form?.BindingItems.FirstOrDefault((binding) => binding is NcComboBoxValidValuesBinding && ((NcComboBoxValidValuesBinding)binding).Control == this.Control);
            if (validValueBinding == null)
            {
                base.SetVMPropertyValue(pValue);
                return;
            }
            string key = pValue.ToString();
            // A key missing from the mapping is either the empty entry, written as null when
            // SupportEmptyEntry is set, or any other key, written as its raw string.
            if (!validValueBinding.ValidValuesMapping.ContainsKey(key))
            {
                if (validValueBinding.EmptyEntryKey == key && validValueBinding.SupportEmptyEntry)
                {
                    base.SetVMPropertyValue(null);
                    return;
                }
                base.SetVMPropertyValue(key);
                return;
            }
            object tmpValue = validValueBinding.ValidValuesMapping[key];
            tmpValue = this.ConvertComboBoxToVMValue(tmpValue);
            base.SetVMPropertyValue(tmpValue);
        }

        protected void SetValue()
        {
            object tmpValue = this.VMPropertyInfo.GetValue(this.VM);
            tmpValue = this.ConvertVMToComboBoxValue(tmpValue);
            NcComboBoxValidValuesBinding validValueBinding = (NcComboBoxValidValuesBinding)this.Form?.BindingItems.FirstOrDefault((binding) => binding is NcComboBoxValidValuesBinding && ((NcComboBoxValidValuesBinding)binding).Control == this.Control);
            if (validValueBinding == null)
            {
                SetValue(null);
                return;
            }
            // When no entry matches, a fallback is selected: the empty entry if the value is null
            // and that entry is allowed, otherwise the first mapped key. The lookup below then
            // yields a null key, which SetValue(string) ignores, so the fallback stays.
            if (!validValueBinding.ValidValuesMapping.ContainsValue(tmpValue))
            {
                if (tmpValue == null && validValueBinding.SupportEmptyEntry)
                    SetValue(validValueBinding.EmptyEntryKey);
                else if(validValueBinding.ValidValuesMapping.Count > 0)
                    SetValue(validValueBinding.ValidValuesMapping.First().Key);
                else
                    return;
            }
            // Values are matched by value (object.Equals), the same way as the presence check above.
            string key = validValueBinding.ValidValuesMapping.FirstOrDefault((v) => object.Equals(v.Value, tmpValue)).Key;
            SetValue(key);
        }

        private void SetValue(string pKey)
        {
            // A null key leaves the current selection untouched.
            if (pKey != null)
                (Control as SAPbouiCOM.ComboBox).Select(pKey);
        }

        protected override void VMPropertyChanged()
        {
            SetValue();
        }

        protected virtual object ConvertVMToComboBoxValue(object pValue)
        {
            return pValue;
        }

        protected virtual object ConvertComboBoxToVMValue(object pValue)
        {
            return pValue;
        }
    }
}
