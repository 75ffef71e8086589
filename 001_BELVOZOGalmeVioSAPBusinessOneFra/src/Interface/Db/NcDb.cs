/*
 * Abstract base type for the data access classes; it holds no state and only has a protected
 * parameterless constructor.
 */
using System.Data.SqlClient;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    public abstract class NcDb
    {
        protected NcDb()
        {
        }
    }
}
