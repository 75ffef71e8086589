/*
 * Reads field definitions by putting a SELECT into the SQL provider, binding the table ID (and
 * alias) as named parameters, running the query and turning the rows into NcDoCUFD objects through
 * FillDOs.
 */
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace  BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    /// <summary>
    /// Concrete CUFD data access class on NcDbCUFDBase.
    /// </summary>
    public class NcDbCUFD: NcDbCUFDBase
    {
        public NcDbCUFD(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        /// <summary>
        /// Returns the first row for the table and alias pair, or null when nothing matches; any
        /// further matches are ignored.
        /// </summary>
        internal NcDoCUFD GetFieldID(string pTable, string pField)
        {
            // The column list and table name are formatted into the text, while the looked-up
            // values are passed as @-parameters.
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"TableID\" = @TableID AND \"AliasID\" = @AliasID", ALLE_SPALTEN, TABLE_NAME);
            
            SQLInterface.ParameterHinzufuegen("@TableID", pTable);
            SQLInterface.ParameterHinzufuegen("@AliasID", pField);

            var result = FillDOs(SQLInterface.SQLAbfrageAusfuehren(), true, false, null );

            if (result.Count > 0)
            {
                return result[0];
            }

            return null;
        }

        /// <summary>
        /// Returns every definition row for the table. It returns null rather than an empty list
        /// when nothing matches, so callers must check for null.
        /// </summary>
        internal IList<NcDoCUFD> GetUDFsFromTable(string pTable)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"TableID\" = @TableID", ALLE_SPALTEN, TABLE_NAME);
            
            SQLInterface.ParameterHinzufuegen("@TableID", pTable);
            var result = FillDOs(SQLInterface.SQLAbfrageAusfuehren(), true, false, null );

            if (result.Count > 0)
            {
                return result;
            }

            return null;
        }
}
}
