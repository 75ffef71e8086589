/*
 * Maps rows of the "@NCITEMCATEGORY" table (Code, Name, U_ItemPlatformCode, U_CategoryCode) to
 * NcDoNCITEMCATEGORY objects and writes such objects back through one NiSQLAnbieter. Every
 * operation works in the same order on that shared provider: it sets SQLAnweisung, adds parameters
 * with ParameterHinzufuegen, then runs SQLAbfrageAusfuehren for reads or SQLBefehlAusfuehren for
 * writes. Reads alias each column as "NCITEMCATEGORY.<column>", and FillDOs looks values up by
 * those alias names. Any statement passed to Select must therefore produce the same aliases.
 * Update(pDo) builds a WHERE on the original Code and hands off to the general Update, which
 * writes only changed columns; Insert always writes all four columns.
 */
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMCATEGORYBase : NcDb
    {
        #region - Membervariablen -

        /// <summary>
        /// The provider shared by every query and command here, so statement text and parameters
        /// are set on it just before each execution.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Placed directly in front of the table name, with no separator, in TABLE_NAME and in the
        /// UPDATE and INSERT statements. For example, prefix "X" gives "X@NCITEMCATEGORY".
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCITEMCATEGORY";
        /// <summary>
        /// Used as the SQL alias in TABLE_NAME; it matches the qualifier used in ALLE_SPALTEN and
        /// in the custom-field select.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMCATEGORY";
        /// <summary>
        /// Filled on the first read of STANDARD_SELECT_STATEMENT and reused after that.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;
        /// <summary>
        /// Each column is aliased as "NCITEMCATEGORY.&lt;column&gt;"; these are the exact keys
        /// FillDOs reads from each DataRow.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMCATEGORY.\"Code\" AS \"NCITEMCATEGORY.Code\", NCITEMCATEGORY.\"Name\" AS \"NCITEMCATEGORY.Name\", NCITEMCATEGORY.\"U_ItemPlatformCode\" AS \"NCITEMCATEGORY.U_ItemPlatformCode\", NCITEMCATEGORY.\"U_CategoryCode\" AS \"NCITEMCATEGORY.U_CategoryCode\"";

        #endregion

        #region - Konstruktoren -

        public NcDbNCITEMCATEGORYBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;

        }

        #endregion

        #region - Properties -

        /// <summary>
        /// Präfix, das dem Tabellennamen vorangestellt wird.
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }
        /// <summary>
        /// Ermittelt den SqlAlias (inkl. Prefix für Mandantenfähigkeit da auch der AppServer diese benötigt)
        /// </summary>
        public virtual string TABLE_NAME
        {
            // With the default empty prefix this yields "\"@NCITEMCATEGORY\" AS NCITEMCATEGORY".
            // The setter stores a bare table name, and the getter always adds the quotes, the
            // prefix and the alias.
            get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }
        /// <summary>
        /// Ermittelt alle Spalten der Tabelle
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built only once, so a later change to TABLE_NAME_PREFIX or TABLE_NAME does not
                // reach the cached statement.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);

                }
                return mSTANDARD_SELECT_STATEMENT;

            }
        }

        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

        #endregion

        #region - Methoden -

        /// <summary>
        /// Runs any SELECT with optional named parameters. If the provider returns no table, the
        /// result is an empty list; otherwise every row becomes an object marked as loaded from the
        /// database and not modified. Each name in pCustomFields must be a column of the result.
        /// </summary>
        public virtual IList<NcDoNCITEMCATEGORY> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMCATEGORY> result = new List<NcDoNCITEMCATEGORY>();

            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> tmpItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(tmpItem.Key, tmpItem.Value);
                }
            }

            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();

            if (dt == null)
            {
                return result;
            }

            result = FillDOs(dt, true, false, pCustomFields);

            return result;
        }

        /// <summary>
        /// Builds one object per row in table order and returns an empty list for a null table. The
        /// pIsFromDB and pModified flags are copied onto every object. Custom field values are
        /// stored as they come from the row, with no conversion.
        /// </summary>
        public virtual IList<NcDoNCITEMCATEGORY> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMCATEGORY> result = new List<NcDoNCITEMCATEGORY>();

            if (pDataTable == null)
            {
                return result;
            }

            foreach (DataRow tmpRow in pDataTable.Rows)
            {
                NcDoNCITEMCATEGORY tmpDo = new NcDoNCITEMCATEGORY();

                // A database NULL arrives as DBNull, whose ToString is empty, so this test turns
                // both NULL and an empty string into a null property. Any other value goes through
                // NcCastHelper with string.Empty as the fallback.
                if (tmpRow["NCITEMCATEGORY.Code"] == null || string.IsNullOrEmpty(tmpRow["NCITEMCATEGORY.Code"].ToString()))
                {
                    tmpDo.Code = null;
                }
                else
                {
                    tmpDo.Code = NcCastHelper.ConvertTo<string>(tmpRow["NCITEMCATEGORY.Code"], string.Empty);
                }

                if (tmpRow["NCITEMCATEGORY.Name"] == null || string.IsNullOrEmpty(tmpRow["NCITEMCATEGORY.Name"].ToString()))
                {
                    tmpDo.Name = null;
                }
                else
                {
                    tmpDo.Name = NcCastHelper.ConvertTo<string>(tmpRow["NCITEMCATEGORY.Name"], string.Empty);
                }

                if (tmpRow["NCITEMCATEGORY.U_ItemPlatformCode"] == null || string.IsNullOrEmpty(tmpRow["NCITEMCATEGORY.U_ItemPlatformCode"].ToString()))
                {
                    tmpDo.UItemPlatformCode = null;
                }
                else
                {
                    tmpDo.UItemPlatformCode = NcCastHelper.ConvertTo<string>(tmpRow["NCITEMCATEGORY.U_ItemPlatformCode"], string.Empty);
                }

                if (tmpRow["NCITEMCATEGORY.U_CategoryCode"] == null || string.IsNullOrEmpty(tmpRow["NCITEMCATEGORY.U_CategoryCode"].ToString()))
                {
                    tmpDo.UCategoryCode = null;
                }
                else
                {
                    tmpDo.UCategoryCode = NcCastHelper.ConvertTo<string>(tmpRow["NCITEMCATEGORY.U_CategoryCode"], string.Empty);
                }

                if (pCustomFields != null)
                {
                    foreach (string tmpCustomField in pCustomFields)
                    {
                        // The custom field name is used as the column key as given, so it must
                        // match a result column name exactly.
                        tmpDo.CustomFields.Add(tmpCustomField, tmpRow[tmpCustomField]);
                    }
                }

                tmpDo.IsFromDB = pIsFromDB;
                tmpDo.Modified = pModified;
                result.Add(tmpDo);
            }

            return result;
        }

        public virtual IList<NcDoNCITEMCATEGORY> Select()
        {
            // Reads every row with the cached standard statement and no custom fields.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual IList<NcDoNCITEMCATEGORY> Select(IList<string> pCustomFields)
        {
            // With custom fields, the FROM clause uses TABLE_NAME, whose alias NCITEMCATEGORY
            // qualifies the columns.
            if (pCustomFields != null)
            {
                string tmpSelect = string.Format("SELECT {0} ", ALLE_SPALTEN);

                foreach (string tmpCustomField in pCustomFields)
                {
                    // For custom field U_X this appends ", NCITEMCATEGORY.U_X ". The name is not
                    // quoted and not aliased, and FillDOs later reads it from the row by the bare
                    // field name.
                    tmpSelect = string.Format("{0}, NCITEMCATEGORY.{1} ", tmpSelect, tmpCustomField);
                }

                tmpSelect = string.Format("{0} FROM {1}", tmpSelect, TABLE_NAME);

                return Select(tmpSelect, null, pCustomFields);
            }

            // A null list takes the cached standard statement; an empty list goes through the
            // branch above and builds the same column list without caching it.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Counts every row in the table. It returns 0 when the provider returns no table, and
        /// otherwise converts the first cell of the first row.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();

            if (dt == null)
            {
                return 0;
            }

            return System.Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Writes only columns whose new value is non-null and differs from OriginalValues, so a
        /// column can't be set back to null this way. Custom fields are always written.
        /// Without OriginalValues every non-null field counts as changed and is written.
        /// </summary>
        public virtual NcDoNCITEMCATEGORY Update(NcDoNCITEMCATEGORY pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // Objects not flagged as modified return at once, before any statement or parameter
            // reaches the provider.
            if (!pDo.Modified)
            {
                return pDo;
            }

            NcDoNCITEMCATEGORY tmpOriginalValues = (NcDoNCITEMCATEGORY) pDo.OriginalValues ?? new NcDoNCITEMCATEGORY();

            // The UPDATE target is the prefixed table name with no alias, for example "UPDATE
            // \"@NCITEMCATEGORY\" SET ".
            string tmpSqlAnweisung = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.Code != null && !pDo.Code.Equals(tmpOriginalValues.Code))
            {
                // Only the placeholder goes into the SQL text; the value is bound as a parameter
                // on the next line.
                tmpSqlAnweisung = string.Format("{0} \"Code\"=@Code, ", tmpSqlAnweisung, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }

            if (pDo.Name != null && !pDo.Name.Equals(tmpOriginalValues.Name))
            {
                tmpSqlAnweisung = string.Format("{0} \"Name\"=@Name, ", tmpSqlAnweisung, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }

            if (pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(tmpOriginalValues.UItemPlatformCode))
            {
                tmpSqlAnweisung = string.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", tmpSqlAnweisung, pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            }

            if (pDo.UCategoryCode != null && !pDo.UCategoryCode.Equals(tmpOriginalValues.UCategoryCode))
            {
                tmpSqlAnweisung = string.Format("{0} \"U_CategoryCode\"=@UCategoryCode, ", tmpSqlAnweisung, pDo.UCategoryCode);
                mSQLInterface.ParameterHinzufuegen("@UCategoryCode", pDo.UCategoryCode);
            }

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    // Each custom field key serves as both the unquoted column name and the
                    // parameter name, for example " U_X=@U_X, ".
                    tmpSqlAnweisung = string.Format("{0} {1}=@{1}, ", tmpSqlAnweisung, tmpCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", tmpCustomField.Key), tmpCustomField.Value);
                }
            }

            // Every assignment ends in ", ", so if none was added LastIndexOf finds nothing. The
            // method then returns without executing, and Modified stays true.
            if (tmpSqlAnweisung.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }

            // Cuts off the last ", " and everything after it. For example, after a Name change the
            // text becomes 'UPDATE "@NCITEMCATEGORY" SET  "Name"=@Name' followed by the WHERE
            // clause.
            tmpSqlAnweisung = tmpSqlAnweisung.Substring(0, tmpSqlAnweisung.LastIndexOf(", "));
            tmpSqlAnweisung = string.Format("{0} {1}", tmpSqlAnweisung, pWhereBedingung);

            mSQLInterface.SQLAnweisung = tmpSqlAnweisung;

            // Parameters for the WHERE clause are bound after the SET parameters.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> tmpItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(tmpItem.Key, tmpItem.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // Reset only after the command has run; OriginalValues is left as it is.
            pDo.Modified = false;

            return pDo;
        }

        /// <summary>
        /// Targets the row by the Code in OriginalValues, so a changed Code is written to the row
        /// stored under the old key. Without OriginalValues the current Code is used.
        /// </summary>
        public virtual NcDoNCITEMCATEGORY Update(NcDoNCITEMCATEGORY pDo)
        {
            string tmpWhereBedingung = " WHERE ";
            IDictionary<string, object> tmpParameter = new Dictionary<string, object>();

            NcDoNCITEMCATEGORY tmpOriginal = null;

            if (pDo.OriginalValues == null)
            {
                tmpOriginal = pDo;
            }
            else
            {
                tmpOriginal = (NcDoNCITEMCATEGORY) pDo.OriginalValues;
            }

            tmpWhereBedingung = string.Format("{0} \"Code\"=@WhereCode AND ", tmpWhereBedingung);
            // Named WhereCode, not Code, so the SET and WHERE parts can carry different Code
            // values in the same command.
            tmpParameter.Add("@WhereCode", tmpOriginal.Code);

            // Strips the trailing "AND ", leaving " WHERE  \"Code\"=@WhereCode ".
            tmpWhereBedingung = tmpWhereBedingung.Substring(0, tmpWhereBedingung.LastIndexOf("AND "));

            return Update(pDo, tmpWhereBedingung, tmpParameter);
        }

        /// <summary>
        /// Inserts every column, null ones included, followed by the custom fields. Code is not
        /// generated here and must already be set. Afterwards the object is marked as loaded from
        /// the database and not modified.
        /// </summary>
        public virtual NcDoNCITEMCATEGORY Insert(NcDoNCITEMCATEGORY pDo)
        {
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CategoryCode\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    // The statement is built up by reading the provider's SQLAnweisung back and
                    // appending each custom field column name.
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, tmpCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // With one custom field U_X, the full statement reads: INSERT INTO "@NCITEMCATEGORY" (
            // "Code", "Name", "U_ItemPlatformCode", "U_CategoryCode" , U_X)  Values ( @Code,
            // @Name, @UItemPlatformCode, @UCategoryCode, @U_X) .
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UCategoryCode");

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    // A second pass over CustomFields adds the matching placeholders in the same
                    // order as the column list.
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, tmpCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            mSQLInterface.ParameterHinzufuegen("@UCategoryCode", pDo.UCategoryCode);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", tmpCustomField.Key), tmpCustomField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }

        #endregion

    }
}
