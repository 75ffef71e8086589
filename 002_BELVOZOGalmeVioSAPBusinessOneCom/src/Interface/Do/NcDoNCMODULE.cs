/*
 * Adds no members, so it behaves exactly like NcDoNCMODULEBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCMODULE : NcDoNCMODULEBase
    {

    }
}
