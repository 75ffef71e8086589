/*
 * Binds an EditText like NcEditTextValueBinding, but BindControlAsync is replaced by a completed
 * no-op that does not call the base implementation.
 */
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcExtendedEditTextValueBinding : NcEditTextValueBinding
    {
        public NcExtendedEditTextValueBinding(NcUserFormBase pForm, SAPbouiCOM.EditText pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pControl, pVM, pVMPropertyName)
        {
        }

        public override async Task BindControlAsync()
        {
            await Task.FromResult(0);
        }
    }
}
