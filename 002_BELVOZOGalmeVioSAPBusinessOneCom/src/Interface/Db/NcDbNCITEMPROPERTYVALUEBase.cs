/*
 * Maps the SAP Business One user table @NCITEMPROPERTYVALUE to NcDoNCITEMPROPERTYVALUE objects and
 * back, through one NiSQLAnbieter given to the constructor. To read, the code sets the interface's
 * SQLAnweisung, binds named parameters and calls SQLAbfrageAusfuehren. FillDOs then turns each
 * returned row into a data object, reading columns by the "NCITEMPROPERTYVALUE.X" aliases that
 * ALLE_SPALTEN defines. To write, Update and Insert build their statement column by column and
 * bind one parameter per column before calling SQLBefehlAusfuehren. Every member works through the
 * same interface object, so a statement and its parameters are set and run before the next one is
 * started.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Holds the table name parts, a cached standard SELECT and the SQL interface that every query
    /// and command uses.
    /// </summary>
    public class NcDbNCITEMPROPERTYVALUEBase : NcDb
    {
        /// <summary>
        /// Set once by the constructor and never replaced.
        /// </summary>
        private NiSQLAnbieter mSQLInterface = null;

        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCITEMPROPERTYVALUE";
        /// <summary>
        /// Alias used in FROM clauses. The ALLE_SPALTEN columns and the custom-field columns are
        /// qualified with it, so it has to match them.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMPROPERTYVALUE";

        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT, empty until the first read.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = String.Empty;

        public NcDbNCITEMPROPERTYVALUEBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        public virtual string TABLE_NAME_PREFIX
        {
            get
            {
                return mTABLE_NAME_PREFIX;
            }
            set
            {
                mTABLE_NAME_PREFIX = value;
            }
        }

        public virtual string TABLE_NAME
        {
            get
            {
                return String.Format("\"{0}{1}\" AS {2}",
                        mTABLE_NAME_PREFIX,
                        mTABLE_NAME,
                        mTABLE_NAME_CLEAN);
            }
            set
            {
                mTABLE_NAME = value;
            }
        }

        /// <summary>
        /// Each column is aliased as "NCITEMPROPERTYVALUE.&lt;column&gt;". These alias strings are
        /// exactly the keys FillDOs reads, so a column added here needs a matching block there.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMPROPERTYVALUE.\"Code\" AS \"NCITEMPROPERTYVALUE.Code\", NCITEMPROPERTYVALUE.\"Name\" AS \"NCITEMPROPERTYVALUE.Name\", NCITEMPROPERTYVALUE.\"U_ItemPropertyCode\" AS \"NCITEMPROPERTYVALUE.U_ItemPropertyCode\", NCITEMPROPERTYVALUE.\"U_IntValue\" AS \"NCITEMPROPERTYVALUE.U_IntValue\", NCITEMPROPERTYVALUE.\"U_DoubleValue\" AS \"NCITEMPROPERTYVALUE.U_DoubleValue\", NCITEMPROPERTYVALUE.\"U_TextValue\" AS \"NCITEMPROPERTYVALUE.U_TextValue\", NCITEMPROPERTYVALUE.\"U_SysLangCode\" AS \"NCITEMPROPERTYVALUE.U_SysLangCode\"";
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        /// <summary>
        /// Built on the first read and cached afterwards. Later changes to TABLE_NAME_PREFIX or
        /// TABLE_NAME do not reach the cached text, so set them before the first read.
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT =
                        String.Format("SELECT {0} FROM {1}",
                                ALLE_SPALTEN,
                                TABLE_NAME);
                }

                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

        /// <summary>
        /// Runs any SELECT whose column aliases match those of ALLE_SPALTEN. A null result table
        /// gives an empty list. Rows are returned marked as loaded from the database and
        /// unmodified.
        /// </summary>
        public virtual IList<NcDoNCITEMPROPERTYVALUE> Select(String pSQLStatement, Dictionary<String, object> pParameter, IList<String> pCustomFields)
        {
            IList<NcDoNCITEMPROPERTYVALUE> selectDOs = new List<NcDoNCITEMPROPERTYVALUE>();

            mSQLInterface.SQLAnweisung = pSQLStatement;

            // A null dictionary means no parameters. Each key is passed to the interface as the
            // parameter name, unchanged.
            if (pParameter != null)
            {
                foreach (KeyValuePair<String, Object> vorgabeParameter in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(vorgabeParameter.Key, vorgabeParameter.Value);
                }
            }

            DataTable selectTable = mSQLInterface.SQLAbfrageAusfuehren();

            if (selectTable == null)
            {
                return selectDOs;
            }

            selectDOs = FillDOs(selectTable, true, false, pCustomFields);
            return selectDOs;
        }

        /// <summary>
        /// Builds one new data object per row, in row order. A null table gives an empty list. The
        /// two flags are copied onto every object, so callers decide how the objects count for
        /// Update and Insert.
        /// </summary>
        public virtual IList<NcDoNCITEMPROPERTYVALUE> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMPROPERTYVALUE> doList = new List<NcDoNCITEMPROPERTYVALUE>();
            if (pDataTable == null)
            {
                return doList;
            }

            foreach (DataRow row in pDataTable.Rows)
            {
                NcDoNCITEMPROPERTYVALUE currentDo = new NcDoNCITEMPROPERTYVALUE();

                // DBNull.Value.ToString() is empty, so both a database NULL and an empty string
                // become null on the object. The same test guards each column below.
                if (row["NCITEMPROPERTYVALUE.Code"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.Code"].ToString()))
                {
                    currentDo.Code = null;
                }
                else
                {
                    currentDo.Code = NcCastHelper.ConvertTo<String>(row["NCITEMPROPERTYVALUE.Code"], String.Empty);
                }
                if (row["NCITEMPROPERTYVALUE.Name"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.Name"].ToString()))
                {
                    currentDo.Name = null;
                }
                else
                {
                    currentDo.Name = NcCastHelper.ConvertTo<String>(row["NCITEMPROPERTYVALUE.Name"], String.Empty);
                }
                if (row["NCITEMPROPERTYVALUE.U_ItemPropertyCode"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.U_ItemPropertyCode"].ToString()))
                {
                    currentDo.UItemPropertyCode = null;
                }
                else
                {
                    currentDo.UItemPropertyCode = NcCastHelper.ConvertTo<String>(row["NCITEMPROPERTYVALUE.U_ItemPropertyCode"], String.Empty);
                }
                if (row["NCITEMPROPERTYVALUE.U_IntValue"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.U_IntValue"].ToString()))
                {
                    currentDo.UIntValue = null;
                }
                else
                {
                    // Integer columns are read through double with en-GB number format, so a value
                    // of 12.0 gives 12. Convert.ToInt32 rounds halves to even, so 2.5 gives 2.
                    currentDo.UIntValue = Convert.ToInt32(Convert.ToDouble(row["NCITEMPROPERTYVALUE.U_IntValue"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (row["NCITEMPROPERTYVALUE.U_DoubleValue"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.U_DoubleValue"].ToString()))
                {
                    currentDo.UDoubleValue = null;
                }
                else
                {
                    // Parsed with en-GB number format, so a string value needs "." as its decimal
                    // separator.
                    currentDo.UDoubleValue = Convert.ToDouble(row["NCITEMPROPERTYVALUE.U_DoubleValue"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }
                if (row["NCITEMPROPERTYVALUE.U_TextValue"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.U_TextValue"].ToString()))
                {
                    currentDo.UTextValue = null;
                }
                else
                {
                    currentDo.UTextValue = NcCastHelper.ConvertTo<String>(row["NCITEMPROPERTYVALUE.U_TextValue"], String.Empty);
                }
                if (row["NCITEMPROPERTYVALUE.U_SysLangCode"] == null || String.IsNullOrEmpty(row["NCITEMPROPERTYVALUE.U_SysLangCode"].ToString()))
                {
                    currentDo.USysLangCode = null;
                }
                else
                {
                    currentDo.USysLangCode = Convert.ToInt32(Convert.ToDouble(row["NCITEMPROPERTYVALUE.U_SysLangCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                // Each custom field name must be a column of the result table, because DataRow
                // throws for an unknown column. The value is stored as read, including DBNull.
                if (pCustomFields != null)
                {
                    foreach (String customFeldName in pCustomFields)
                    {
                        currentDo.CustomFields.Add(customFeldName, row[customFeldName]);
                    }
                }

                currentDo.IsFromDB = pIsFromDB;
                currentDo.Modified = pModified;

                doList.Add(currentDo);
            }
            return doList;
        }

        /// <summary>
        /// Reads every row with the cached standard statement and no custom fields.
        /// </summary>
        public virtual IList<NcDoNCITEMPROPERTYVALUE> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// With custom fields, the statement names the table through TABLE_NAME, whose alias
        /// NCITEMPROPERTYVALUE qualifies each custom column.
        /// </summary>
        public virtual IList<NcDoNCITEMPROPERTYVALUE> Select(IList<String> pCustomFields)
        {
            // A null list falls back to the standard statement. For ["U_X"] the text becomes
            // "SELECT <ALLE_SPALTEN> , NCITEMPROPERTYVALUE.U_X  FROM <TABLE_NAME>", with the
            // custom name left unquoted.
            if (pCustomFields != null)
            {
                String selectStatement = String.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (String customField in pCustomFields)
                {
                    selectStatement = String.Format("{0}, NCITEMPROPERTYVALUE.{1} ", selectStatement, customField);
                }

                selectStatement = String.Format("{0} FROM {1}", selectStatement, TABLE_NAME);
                return Select(selectStatement, null, pCustomFields);
            }

            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Counts all rows in the table. Returns 0 when the interface gives no table; otherwise it
        /// converts the first cell of the first result row.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable result = mSQLInterface.SQLAbfrageAusfuehren();

            if (result == null)
            {
                return 0;
            }
            return Convert.ToInt32(result.Rows[0][0]);
        }

        /// <summary>
        /// Writes only changed columns. An object whose Modified is false is returned at once and
        /// no statement runs. pWhereBedingung is appended verbatim, and its parameters come from
        /// pParameter.
        /// </summary>
        public virtual NcDoNCITEMPROPERTYVALUE Update(NcDoNCITEMPROPERTYVALUE pDo, String pWhereBedingung, IDictionary<String, object> pParameter, bool pIsBatching = false)
        {
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without OriginalValues every non-null field counts as changed and is written.
            NcDoNCITEMPROPERTYVALUE originalDo = (NcDoNCITEMPROPERTYVALUE)pDo.OriginalValues ?? new NcDoNCITEMPROPERTYVALUE();

            // Uses prefix plus bare table name, without the alias. Each changed column appends
            // "\"Col\"=@Param, " and binds its parameter right away, before the text is handed to
            // SQLAnweisung.
            String sqlStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // A null field is skipped, so this method never sets a column to NULL. A field equal
            // to its original value is skipped as well.
            if (pDo.Code != null && !pDo.Code.Equals(originalDo.Code))
            {
                sqlStatement = String.Format("{0} \"Code\"=@Code, ", sqlStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(originalDo.Name))
            {
                sqlStatement = String.Format("{0} \"Name\"=@Name, ", sqlStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UItemPropertyCode != null && !pDo.UItemPropertyCode.Equals(originalDo.UItemPropertyCode))
            {
                sqlStatement = String.Format("{0} \"U_ItemPropertyCode\"=@UItemPropertyCode, ", sqlStatement, pDo.UItemPropertyCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPropertyCode", pDo.UItemPropertyCode);
            }
            if (pDo.UIntValue.HasValue)
            {
                // Nullable Equals compares the values, so 5 against an original 5 writes nothing,
                // while 5 against a null original writes the column.
                if (!pDo.UIntValue.Equals(originalDo.UIntValue))
                {
                    sqlStatement = String.Format("{0} \"U_IntValue\"=@UIntValue, ", sqlStatement, pDo.UIntValue);
                    mSQLInterface.ParameterHinzufuegen("@UIntValue", pDo.UIntValue);
                }
            }
            if (pDo.UDoubleValue.HasValue)
            {
                if (!pDo.UDoubleValue.Equals(originalDo.UDoubleValue))
                {
                    sqlStatement = String.Format("{0} \"U_DoubleValue\"=@UDoubleValue, ", sqlStatement, pDo.UDoubleValue);
                    mSQLInterface.ParameterHinzufuegen("@UDoubleValue", pDo.UDoubleValue);
                }
            }
            if (pDo.UTextValue != null && !pDo.UTextValue.Equals(originalDo.UTextValue))
            {
                sqlStatement = String.Format("{0} \"U_TextValue\"=@UTextValue, ", sqlStatement, pDo.UTextValue);
                mSQLInterface.ParameterHinzufuegen("@UTextValue", pDo.UTextValue);
            }
            if (pDo.USysLangCode.HasValue)
            {
                if (!pDo.USysLangCode.Equals(originalDo.USysLangCode))
                {
                    sqlStatement = String.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", sqlStatement, pDo.USysLangCode);
                    mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
                }
            }

            // Every custom field is written, whether it changed or not.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    sqlStatement = String.Format("{0} {1}=@{1}, ", sqlStatement, customField.Key);
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", customField.Key), customField.Value);
                }
            }

            // If no column was appended, the text contains no ", ", nothing runs and Modified
            // stays true. If only Name changed, cutting the last ", " leaves "UPDATE
            // \"@NCITEMPROPERTYVALUE\" SET  \"Name\"=@Name", and the where clause follows.
            if (sqlStatement.LastIndexOf(", ") > 0)
            {
                sqlStatement = sqlStatement.Substring(0, sqlStatement.LastIndexOf(", "));
                sqlStatement = String.Format("{0} {1}", sqlStatement, pWhereBedingung);

                mSQLInterface.SQLAnweisung = sqlStatement;

                if (pParameter != null)
                {
                    foreach (KeyValuePair<String, Object> vorgabeParameter in pParameter)
                    {
                        mSQLInterface.ParameterHinzufuegen(vorgabeParameter.Key, vorgabeParameter.Value);
                    }
                }

                // Modified is cleared once the command is issued, whatever SQLBefehlAusfuehren
                // returns.
                mSQLInterface.SQLBefehlAusfuehren(pIsBatching);

                pDo.Modified = false;
            }

            return pDo;
        }

        /// <summary>
        /// Updates the row found by Code. The key comes from OriginalValues when it is present, so
        /// a changed Code still matches the stored row. Without OriginalValues, pDo's own Code is
        /// used.
        /// </summary>
        public virtual NcDoNCITEMPROPERTYVALUE Update(NcDoNCITEMPROPERTYVALUE pDo, bool pIsBatching = false)
        {
            String queryBedingung = " WHERE ";
            IDictionary<String, object> queryParameter = new Dictionary<string, object>();
            NcDoNCITEMPROPERTYVALUE originalDo = null;
            if (pDo.OriginalValues == null)
            {
                originalDo = pDo;
            }
            else
            {
                originalDo = (NcDoNCITEMPROPERTYVALUE)pDo.OriginalValues;
            }

            queryBedingung = String.Format("{0} \"Code\"=@WhereCode AND ", queryBedingung);
            queryParameter.Add("@WhereCode", originalDo.Code);
            // Cuts the trailing "AND ", leaving " WHERE  \"Code\"=@WhereCode ".
            queryBedingung = queryBedingung.Substring(0, queryBedingung.LastIndexOf("AND "));

            return Update(pDo, queryBedingung, queryParameter, pIsBatching);
        }

        /// <summary>
        /// Inserts all seven columns plus any custom fields. Null fields are bound as given.
        /// Returns null if SQLBefehlAusfuehren reports failure; otherwise pDo is marked as from the
        /// database and unmodified.
        /// </summary>
        public virtual NcDoNCITEMPROPERTYVALUE Insert(NcDoNCITEMPROPERTYVALUE pDo, bool pIsBatching = false)
        {
            // The text is built up inside SQLAnweisung, each step reading back the previous text.
            // With custom field U_X it ends as "INSERT INTO \"@NCITEMPROPERTYVALUE\" (  \"Code\",
            // … \"U_SysLangCode\" , U_X)  Values ( @Code, … @USysLangCode, @U_X) ".
            mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" ( ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            mSQLInterface.SQLAnweisung = String.Format("{0} \"Code\", \"Name\", \"U_ItemPropertyCode\", \"U_IntValue\", \"U_DoubleValue\", \"U_TextValue\", \"U_SysLangCode\" ", mSQLInterface.SQLAnweisung);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPropertyCode, @UIntValue, @UDoubleValue, @UTextValue, @USysLangCode");

            // Custom placeholders follow the same dictionary order as the column names above, so
            // each value lines up with its column.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // Parameter names must match the placeholders in the Values list.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UItemPropertyCode", pDo.UItemPropertyCode);
            mSQLInterface.ParameterHinzufuegen("@UIntValue", pDo.UIntValue);
            mSQLInterface.ParameterHinzufuegen("@UDoubleValue", pDo.UDoubleValue);
            mSQLInterface.ParameterHinzufuegen("@UTextValue", pDo.UTextValue);
            mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", customField.Key), customField.Value);
                }
            }

            if (!mSQLInterface.SQLBefehlAusfuehren(pIsBatching))
            {
                return null;
            }

            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
    }
}
