/*
 * Drives an item's Enabled state from a view-model property, optionally inverted. The value is
 * read by reflection on each property change and once on BindControlAsync. It is then normalised
 * to bool and written to the item.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcControlEnabledBinding : NcControlBinding
    {
        public ICommand Command { get; private set; }
        public bool Invert { get; private set; }

        public NcControlEnabledBinding(NcUserFormBase pForm, SAPbouiCOM.Item pItem, ViewModel.NcBaseVM pVM, string pVMPropertyName, bool pInvert = false)
            : base(pForm, null, pItem, pVM, pVMPropertyName)
        {
            this.Invert = pInvert;
        }

        protected override void VMPropertyChanged()
        {
            System.Type vmType = this.VM.GetType();
            this.VMPropertyInfo = vmType.GetProperty(VMPropertyName);
            object value = this.VMPropertyInfo.GetValue(this.VM);

            // Null gives false. A non-bool value is true only when its text is "y" in any case, so
            // "Y" enables and "N" disables (before inversion).
            if (value == null)
                value = false;
            else if (value.GetType() != typeof(bool))
            {
                if (value.ToString().ToLower() == "y")
                    value = true;
                else
                    value = false;
            }

            if (!Invert)
                value = (bool)value;
            else
                value = !(bool)value;
            try
            {
                this.Item.Enabled = (bool)value;
            }
            catch
            {
                // If setting Enabled throws, the first other enabled item on the form bound to an
                // EditText is clicked and the setting is retried once. A second failure is
                // ignored, and when no such item exists the item stays as it was.
                if (this.Form.BindingItems != null && this.Form.BindingItems.Count > 0)
                {
                    NcControlBinding control = (NcControlBinding)this.Form.BindingItems.FirstOrDefault(c => (c is NcControlBinding) && ((c as NcControlBinding).Control is SAPbouiCOM.EditText) &&
                    (c as NcControlBinding).Item != null && (c as NcControlBinding).Item.UniqueID != this.Item.UniqueID &&
                    (c as NcControlBinding).Item.Enabled == true);
                    if (control != null)
                    {
                        control.Item.Click();
                        try
                        {
                            this.Item.Enabled = (bool)value;
                        }
                        catch
                        {
                        }
                    }
                }
            }
        }

        public override async Task BindControlAsync()
        {
            await base.BindControlAsync();
            this.VMPropertyChanged();
        }
    }
}
