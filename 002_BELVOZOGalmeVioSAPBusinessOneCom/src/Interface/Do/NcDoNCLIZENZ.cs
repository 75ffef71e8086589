/*
 * Adds no members, so it behaves exactly like NcDoNCLIZENZBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCLIZENZ : NcDoNCLIZENZBase
    {

    }
}
