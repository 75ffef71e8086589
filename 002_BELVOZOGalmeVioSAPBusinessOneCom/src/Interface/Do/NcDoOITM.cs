/*
 * Adds no members, so it behaves exactly like NcDoOITMBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOITM : NcDoOITMBase
    {
    }
}
