/*
 * Adds nothing of its own: the constructor only hands the SQL provider to NcDbOPLNBase, so every
 * query and mapping this class offers is inherited from that base.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOPLN : NcDbOPLNBase
    {
        public NcDbOPLN(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
    }
}
