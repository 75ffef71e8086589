#region Using Directives
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_SALESUNITTRAN"
    /// </summary>    
    public class NcDoNCSALESUNITTRAN : NcDoNCSALESUNITTRANBase
    {
    }
}
