using System;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View
{
    /// <summary>
    ///   Basisklasse für den SAP Wizard-View.
    ///   
    ///   Zur Verwendung müssen die Elemente in einer Form untereinander abgelegt werden, wobei auf der ersten keine Navigationsbuttons liegen,
    ///   diese werden dynamisch hinzugefügt.
    /// </summary>
    public class NcWizardBaseV : NcUserFormBase
    {
        public NcWizardBaseVM WizardBaseVM { get; protected set; }

        /// <summary>
        ///   Konstruktor.
        /// </summary>
        /// <param name="pWizardBaseVM"> NcWizardBaseVM </param>
        public NcWizardBaseV(NcWizardBaseVM pWizardBaseVM) : base()
        {
            WizardBaseVM = pWizardBaseVM;
        }

        /// <summary>
        /// Asynchrone Methode Bindungen vornehmen
        /// </summary>
        public override async Task BindControlsAsync()
        {
            // The handler is never removed in this class, so the view model keeps a reference to
            // the view after closing.
            WizardBaseVM.CloseViewEvent += CloseView;

            // Binds the form freeze state to the view model's "Updating" property; the name must
            // match that property exactly.
            await BindFormFreezeValueAsync(WizardBaseVM, "Updating");
        }
    }
}
