/*
 * Wraps the NCUSERLIZENZ base adapter with a constructor that only passes the SQL provider on,
 * adding no queries or members of its own.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// DatenbankAdapter für Tabelle NCUSERLIZENZ
    /// </summary>
    public class NcDbNCUSERLIZENZ : NcDbNCUSERLIZENZBase
    {
        public NcDbNCUSERLIZENZ(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
    }
}
