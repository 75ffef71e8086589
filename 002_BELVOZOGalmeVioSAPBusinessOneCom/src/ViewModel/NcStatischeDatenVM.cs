namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
    public class NcStatischeDatenVM : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel.NcBaseVM
    {
    }
}
