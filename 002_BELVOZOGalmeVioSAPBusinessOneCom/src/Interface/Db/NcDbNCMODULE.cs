/*
 * Passes the SQL provider straight to NcDbNCMODULEBase and adds no members, so all of its
 * behaviour comes from that base class.
 */
using System.Data.SqlClient;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCMODULE : NcDbNCMODULEBase
    {
        public NcDbNCMODULE(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
    }
}
