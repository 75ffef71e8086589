/*
 * Lists a table's column names by running a one-row query through the SQL provider passed to the
 * constructor and reading the column schema of the returned DataTable. Only names that start with
 * the given prefix are kept.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbColumnReader : Framework.Interface.Db.NcDb
    {
        private NiSQLAnbieter mSqlAnbieter;
        public NcDbColumnReader(NiSQLAnbieter pSqlAnbieter)
        {
            mSqlAnbieter = pSqlAnbieter;
        }


        public IList<NcDoColumnReader> GetColumnNames(string pTableName, string pColumnNameLike = "")
        {
            IList<NcDoColumnReader> mReturn;
            // Only the column list of the result is read and its rows are ignored, so TOP 1 keeps
            // the query small. The table name goes into the SQL text as it is given, not as a
            // bound parameter.
            mSqlAnbieter.SQLAnweisung = String.Format("SELECT TOP 1 * FROM {0}", pTableName);
            
            mReturn = new List<NcDoColumnReader>();

            foreach(System.Data.DataColumn mCol in mSqlAnbieter.SQLAbfrageAusfuehren().Columns)
            {
                mReturn.Add(new NcDoColumnReader(mCol.ColumnName));
            }

            // StartsWith is case-sensitive, so an empty prefix (the default) keeps every column.
            // With "U_" only user fields such as "U_Title" remain. A null prefix throws
            // ArgumentNullException.
            mReturn = mReturn.Where(t => t.ColumnName.StartsWith(pColumnNameLike)).ToList();


            return mReturn;
        }
    }
}
