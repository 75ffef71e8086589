#region Using Directives

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;

#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_UNITOFMEASURETRAN"
    /// </summary>    
    public class NcDoNCUNITOFMEASURETRAN : NcDoNCUNITOFMEASURETRANBase
    {
    }
}
