/*
 * Concrete data object, used as the element type of NcDoCUFD.Values, that adds only a public
 * constructor.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public class NcDoUFD1 : NcDoUFD1Base
    {
        public NcDoUFD1()
        {
        }
    }
}
