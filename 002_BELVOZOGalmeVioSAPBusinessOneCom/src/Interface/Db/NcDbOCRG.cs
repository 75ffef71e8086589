/*
 * A concrete access class for OCRG that adds only a constructor passing the SQL provider to
 * NcDbOCRGBase, inheriting everything else unchanged.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOCRG : NcDbOCRGBase
    {
        public NcDbOCRG(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
    }
}
