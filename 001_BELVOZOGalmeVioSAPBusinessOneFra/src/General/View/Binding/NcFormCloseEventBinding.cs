/*
 * Lets a view model close its form: the form's CloseView handles the view model's CloseViewEvent
 * until ReleaseBinding removes it.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcFormCloseEventBinding : NcBinding
    {
        public NcFormCloseEventBinding(NcUserFormBase pForm, ViewModel.NcBaseVM pVM)
            : base(pForm, pVM)
        {
            pVM.CloseViewEvent+= pForm.CloseView;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            this.VM.CloseViewEvent -= Form.CloseView;
        }
    }
}
