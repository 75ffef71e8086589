/*
 * Uses Name as display text, so ToString gives null until Name is set.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCPLATFORM : NcDoNCPLATFORMBase
    {
        public override string ToString()
        {
            return Name;
        }
    }
}
