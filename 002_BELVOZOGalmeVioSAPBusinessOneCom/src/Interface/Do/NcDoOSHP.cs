/*
 * Adds no members; everything comes from NcDoOSHPBase, including Modified tracking.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOSHP : NcDoOSHPBase
    {
    }
}
