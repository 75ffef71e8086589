namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel
{
    /// <summary>
    /// Basis-ViewModel der Wizard-Views (NcWizardBaseV).
    /// </summary>
    public class NcWizardBaseVM : NcBaseVM
    {
    }
}
