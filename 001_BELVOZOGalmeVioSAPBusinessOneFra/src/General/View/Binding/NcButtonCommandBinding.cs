/*
 * Connects an SAP Business One button to an ICommand that is read by reflection from a view-model
 * property. The constructor fetches the command and subscribes to its CanExecuteChanged. It then
 * sets the button's Enabled from CanExecute and hooks ClickAfter, so a click runs the command when
 * CanExecute allows. The button item's Description is the parameter of every CanExecute and
 * Execute call. When the view model reports that the bound property changed, the handler is
 * removed from the old command and attached to the newly read one.
 */
using System.Reflection;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcButtonCommandBinding : NcControlBinding
    {
        public ICommand Command { get; private set; }

        public NcButtonCommandBinding(NcUserFormBase pForm, SAPbouiCOM.Button pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            this.RegisterCommand();
            this.SetCanExecute();
            pControl.ClickAfter += this.Control_ClickAfter;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            this.UnRegisterCommand();
            ((SAPbouiCOM.Button)this.Control).ClickAfter -= this.Control_ClickAfter;
        }

        private void Command_CanExecuteChanged(object sender, System.EventArgs e)
        {
            this.SetCanExecute();
        }

        private void Control_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            SAPbouiCOM.Button vControl = (SAPbouiCOM.Button)this.Control;

            if (!this.Command.CanExecute(vControl.Item.Description))
                return;

            this.Execute();
        }

        private void Execute()
        {
            if (this.Command == null)
                return;

            SAPbouiCOM.Button vControl = (SAPbouiCOM.Button)this.Control;
            if (!this.Command.CanExecute(vControl.Item.Description))
                return;

            this.Command.Execute(vControl.Item.Description);
        }

        private void SetCanExecute()
        {
            SAPbouiCOM.Button vControl = (SAPbouiCOM.Button)this.Control;
            // Keeps the item's Enabled state in step with the command; it is called once at
            // construction and again on every CanExecuteChanged.
            vControl.Item.Enabled = this.Command.CanExecute(vControl.Item.Description);
        }

        private void RegisterCommand()
        {
            this.Command = (ICommand)this.VMPropertyInfo.GetValue(this.VM);
            if (this.Command != null)
                this.Command.CanExecuteChanged += this.Command_CanExecuteChanged;
        }

        private void UnRegisterCommand()
        {
            if (this.Command != null)
            {
                this.Command.CanExecuteChanged -= this.Command_CanExecuteChanged;
            }
        }

        protected override void VMPropertyChanged()
        {
            // Unsubscribing first stops the replaced command from still driving this button's
            // Enabled state.
            UnRegisterCommand();
            System.Type vmType = this.VM.GetType();
            this.VMPropertyInfo = vmType.GetProperty(VMPropertyName);
            RegisterCommand();
        }
    }
}
