/*
 * Freezes or unfreezes the whole form from a bool view-model property, both on BindControlAsync
 * and whenever the property changes.
 */
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcFormFreezeValueBinding : NcControlBinding
    {
        /// <summary>
        /// The last state passed to Freeze; it is null until the first call, so the first value is
        /// always applied.
        /// </summary>
        private bool? mCurrentFreezeState = null;

        public NcFormFreezeValueBinding(NcUserFormBase pForm, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pForm, null, pVM, pVMPropertyName)
        {
        }

        public override async Task BindControlAsync()
        {
            await this.VMPropertyChangedAsync();
        }

        protected override async Task VMPropertyChangedAsync()
        {
            try
            {
                await base.VMPropertyChangedAsync();
                bool value = (bool)this.VMPropertyInfo.GetValue(this.VM);
                // Skips repeated values, so Freeze is called only when the state actually changes.
                if (this.mCurrentFreezeState != null && this.mCurrentFreezeState == value)
                {
                    return;
                }
                this.Form.UIAPIRawForm.Freeze(value);
                this.mCurrentFreezeState = value;
            }
            catch (System.Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim setzen des FormFreeze Wertes: {0}", ex.Message);
            }
        }
    }
}
