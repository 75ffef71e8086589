/*
 * Adds no members of its own beyond those inherited from NcDoOUOMBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOUOM : NcDoOUOMBase
    {
    }
}
