/*
 * Concrete log-entry data object that adds only a public parameterless constructor to
 * NcDoNCLOGBase.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public class NcDoNCLOG : NcDoNCLOGBase
    {
        public NcDoNCLOG()
        {
        }
    }
}
