/*
 * Adds no members of its own beyond those inherited from NcDoOPLNBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOPLN : NcDoOPLNBase
    {
    }
}
