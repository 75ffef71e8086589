/*
 * Adds no members; its data and its Modified tracking come from NcDoOITBBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOITB : NcDoOITBBase
    {
    }
}
