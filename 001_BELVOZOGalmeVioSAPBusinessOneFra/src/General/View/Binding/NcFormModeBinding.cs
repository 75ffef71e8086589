/*
 * Sets a button's caption from the view state's State property: "OK" for Unchanged and
 * "Aktualisieren" for Add, Edit and Find. It listens on the ViewState object the view model held
 * at construction, not on the view model itself. The constructor sets the caption once, so it is
 * correct before the first change.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using System.Reflection;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcFormModeBinding : NcBinding
    {
        public SAPbouiCOM.Button Button { get; set; }
        public ViewModel.NcViewState ViewState { get; set; }
        public string ViewStatePropertyName { get; set; }
        public PropertyInfo VMPropertyInfo { get; set; }

        public NcFormModeBinding(NcUserFormBase pForm, SAPbouiCOM.Button pButton, ViewModel.NcBaseVM pVM) : base(pForm, pVM)
        {
            this.Button = pButton;
            this.ViewState = pVM.ViewState;
            // The property name is fixed; its value is read by reflection and cast to NeViewState.
            this.ViewStatePropertyName = "State";
            System.Type vmType = this.ViewState.GetType();
            this.VMPropertyInfo = vmType.GetProperty(ViewStatePropertyName);
            this.ViewState.PropertyChanged += this.ViewState_PropertyChanged;
            this.ViewStatePropertyChanged();
        }

        private void ViewState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != this.ViewStatePropertyName)
                return;

            try
            {
                this.ViewStatePropertyChanged();
            }
            catch (System.Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Aktualisieren des FormMode-Bindings: {0}", ex.Message);
            }
        }

        private void ViewStatePropertyChanged()
        {
            // Every exception in this method is swallowed without logging, e.g. a missing State
            // property or a failed cast, so the caption keeps its previous text.
            try
            {
                System.Type vmType = this.ViewState.GetType();
                this.VMPropertyInfo = vmType.GetProperty(ViewStatePropertyName);
                NeViewState value = (NeViewState)VMPropertyInfo.GetValue(this.ViewState);
                // Any other NeViewState value leaves the caption unchanged.
                switch (value)
                {
                    case NeViewState.Unchanged:
                        this.Button.Caption = "OK";
                        break;
                    case NeViewState.Add:
                        this.Button.Caption = "Aktualisieren";
                        break;
                    case NeViewState.Edit:
                        this.Button.Caption = "Aktualisieren";
                        break;
                    case NeViewState.Find:
                        this.Button.Caption = "Aktualisieren";
                        break;
                }
            }
            catch { }
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            // Without this unsubscription the ViewState keeps a reference to this binding and,
            // through it, to the button.
            this.ViewState.PropertyChanged -= this.ViewState_PropertyChanged;
        }
    }
}
