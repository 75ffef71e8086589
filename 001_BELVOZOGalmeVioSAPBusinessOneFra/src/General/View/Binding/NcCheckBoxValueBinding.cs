/*
 * Binds a checkbox to a view-model property through NcValueBinding, handing it the checkbox's
 * DataBind object; BindControlAsync adds nothing to the base binding.
 */
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcCheckBoxValueBinding : NcValueBinding
    {
        public NcCheckBoxValueBinding(NcUserFormBase pForm, SAPbouiCOM.CheckBox pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pControl, pControl.DataBind, pVM, pVMPropertyName)
        {
        }

        public override async Task BindControlAsync()
        {
            await base.BindControlAsync();
        }
    }
}
