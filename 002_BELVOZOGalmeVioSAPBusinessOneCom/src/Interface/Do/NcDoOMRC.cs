/*
 * Adds no members; all of its data comes from NcDoOMRCBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOMRC : NcDoOMRCBase
    {
    }
}
