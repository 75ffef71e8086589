using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    /// <summary>
    /// Concrete CUFD data access class; it only passes the SQL provider on to NcDbCUFDBase.
    /// </summary>
    public class NcDbCUFD : NcDbCUFDBase
    {
        public NcDbCUFD(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }
    }
}
