/*
 * Base class for bindings between one SAP Business One form control and one named view-model
 * property. The constructor resolves the property by reflection and subscribes to the view model's
 * PropertyChanged. When a change for that property name arrives, VMPropertyChangedAsync and then
 * VMPropertyChanged run; subclasses override them to push the new value to the control.
 * SetVMPropertyValue is the reverse path and converts control text into the property's type.
 * ReleaseBinding removes the subscription.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public abstract class NcControlBinding : NcBinding
    {
        public SAPbouiCOM.Item Item { get; private set; }
        /// <summary>
        /// Typed as object because subclasses pass a UI control, the form itself, or null for
        /// item-only bindings.
        /// </summary>
        public object Control { get; set; }
        public string VMPropertyName { get; set; }
        public PropertyInfo VMPropertyInfo { get; set; }

        public NcControlBinding(NcUserFormBase pForm, object pControl, SAPbouiCOM.Item pItem, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pVM)
        {
            this.Item = pItem;
            this.Control = pControl;
            this.VMPropertyName = pVMPropertyName;
            Type vmType = pVM.GetType();
            this.VMPropertyInfo = vmType.GetProperty(pVMPropertyName);
            pVM.PropertyChanged += this.VM_PropertyChanged;
        }

        /// <summary>
        /// Runs as async void from the event, so exceptions are caught here because nothing awaits
        /// this handler. Messages containing "COM" are dropped without logging.
        /// </summary>
        private async void VM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != this.VMPropertyName)
                return;

            try
            {
                await this.VMPropertyChangedAsync();
                this.VMPropertyChanged();
            }
            catch (System.Exception ex)
            {
                if(!ex.Message.Contains("COM"))
                    NcEnvironment.Log.Error(ex, "Fehler beim Aktualisieren des Bindings: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Maps a .NET type to an SAP data type and writes a length through pLength. String and int
        /// give unlimited length, bool gives short text of length 1, and double gives a measure of
        /// length 10. DateTime and DateTime? give a date, and any other type falls back to long
        /// text.
        /// </summary>
        protected SAPbouiCOM.BoDataType GetBoDataType(Type pDataType, ref int pLength)
        {
            if (pDataType == typeof(string))
            {
                pLength = int.MaxValue;
                return SAPbouiCOM.BoDataType.dt_LONG_TEXT;
            }
            if (pDataType == typeof(int))
            {
                pLength = int.MaxValue;
                return SAPbouiCOM.BoDataType.dt_LONG_NUMBER;
            }
            if (pDataType == typeof(bool))
            {
                pLength = 1;
                return SAPbouiCOM.BoDataType.dt_SHORT_TEXT;
            }
            if (pDataType == typeof(System.Double))
            {
                pLength = 10;
                return SAPbouiCOM.BoDataType.dt_MEASURE;
            }
            if (pDataType == typeof(System.DateTime) || pDataType == typeof(Nullable<System.DateTime>))
            {
                pLength = int.MaxValue;
                return SAPbouiCOM.BoDataType.dt_DATE;
            }
            pLength = int.MaxValue;
            return SAPbouiCOM.BoDataType.dt_LONG_TEXT;
        }

        protected virtual void SetVMPropertyValue(object pValue)
        {
            Type vType = this.VMPropertyInfo.PropertyType;

            if (vType == typeof(int))
                this.VMPropertyInfo.SetValue(this.VM, Convert.ToInt32(pValue));
            else if (vType == typeof(bool))
            {
                // "Y" or "y" gives true; anything else, including null, gives false.
                if (pValue != null && pValue.ToString().ToLower() == "y")
                    this.VMPropertyInfo.SetValue(this.VM, true);
                else
                    this.VMPropertyInfo.SetValue(this.VM, false);
            }
            else if (vType == typeof(double))
            {
                // Parsed with en-GB, so a dot is the decimal separator whatever the user's
                // culture, e.g. "1,500.5" gives 1500.5.
                System.IFormatProvider culture = System.Globalization.CultureInfo.CreateSpecificCulture("en-GB");
                this.VMPropertyInfo.SetValue(this.VM, Convert.ToDouble(pValue, culture));
            }
            else if (vType == typeof(System.DateTime))
                this.VMPropertyInfo.SetValue(this.VM, pValue == null ? default(System.DateTime) : System.DateTime.Parse(pValue.ToString()));
            else if (vType == typeof(Nullable<System.DateTime>))
            {
                // For DateTime?, null or empty text gives null; for plain DateTime above, null
                // gives default(DateTime). Both parse other text with the current culture.
                if (pValue != null && !string.IsNullOrEmpty(pValue.ToString()))
                    this.VMPropertyInfo.SetValue(this.VM, System.DateTime.Parse(pValue.ToString()));
                else
                    this.VMPropertyInfo.SetValue(this.VM, null);
            }
            else
                this.VMPropertyInfo.SetValue(this.VM, pValue);
        }

        protected virtual async Task VMPropertyChangedAsync()
        {
            await Task.FromResult(0);
        }
        
        protected virtual void VMPropertyChanged()
        {
        }
        
        public override void ReleaseBinding()
        {
            this.VM.PropertyChanged -= this.VM_PropertyChanged;
        }

        protected object GetDefaultValue(Type pType)
        {
            if (pType.IsValueType)
            {
                return Activator.CreateInstance(pType);
            }
            return null;
        }
    }
}
