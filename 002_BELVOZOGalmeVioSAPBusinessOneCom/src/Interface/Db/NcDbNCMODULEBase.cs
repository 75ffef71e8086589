/*
 * Reads and writes rows of the @NCMODULE table through an injected SQL provider and maps each row
 * to an NcDoNCMODULE object. The Select overloads build or accept a SELECT, pass its parameters to
 * the provider, run the query and hand the DataTable to FillDOs, which converts the aliased
 * columns and any named custom fields. Update writes only changed non-null columns, keyed by the
 * Code the object was loaded with, while Insert writes every standard column plus the custom
 * fields. All methods share the one provider instance: each sets its statement text, adds named
 * parameters and then executes.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCMODULEBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db.NcDb
    {
        /// <summary>
        /// Held for the lifetime of this object and used by every query and command here; statement
        /// text and parameters are placed on it per call.
        /// </summary>
        private BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// Placed inside the quotes by TABLE_NAME, so prefix "X" gives "X@NCMODULE"; Update and
        /// Insert quote mTABLE_NAME without it.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";

        /// <summary>
        /// Quoted by Update and Insert as the target table, and wrapped with prefix and alias by
        /// TABLE_NAME.
        /// </summary>
        private string mTABLE_NAME = "@NCMODULE";

        /// <summary>
        /// Alias given to the table in TABLE_NAME; it must equal the qualifier used in
        /// mALLE_SPALTEN or those column references no longer resolve.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCMODULE";

        /// <summary>
        /// Cache for the default query; empty means it has not been built yet.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        /// <summary>
        /// Each column is aliased as "NCMODULE.&lt;column&gt;", and FillDOs looks cells up by
        /// exactly these alias strings, so any statement given to Select must produce them.
        /// </summary>
        private static string mALLE_SPALTEN =
                @" NCMODULE.""Code"" AS ""NCMODULE.Code"", NCMODULE.""Name"" AS ""NCMODULE.Name"", NCMODULE.""DocEntry"" AS ""NCMODULE.DocEntry"", NCMODULE.""Canceled"" AS ""NCMODULE.Canceled"", NCMODULE.""Object"" AS ""NCMODULE.Object"", NCMODULE.""LogInst"" AS ""NCMODULE.LogInst"", NCMODULE.""UserSign"" AS ""NCMODULE.UserSign"", NCMODULE.""Transfered"" AS ""NCMODULE.Transfered"", NCMODULE.""CreateDate"" AS ""NCMODULE.CreateDate"", NCMODULE.""CreateTime"" AS ""NCMODULE.CreateTime"", NCMODULE.""UpdateDate"" AS ""NCMODULE.UpdateDate"", NCMODULE.""UpdateTime"" AS ""NCMODULE.UpdateTime"", NCMODULE.""DataSource"" AS ""NCMODULE.DataSource""";

        /// <summary>
        /// Only stores the provider; no database work happens until a select, update or insert
        /// runs.
        /// </summary>
        public NcDbNCMODULEBase(
            BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
            : base()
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
                // With the default name and an empty prefix this yields "@NCMODULE" AS NCMODULE.
                // The setter replaces only the name; the alias stays NCMODULE.
                return string.Format(@"""{0}{1}"" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                mTABLE_NAME = value;
            }
        }

        /// <summary>
        /// Static and shared by all instances; it names columns only, so prefix and table name
        /// never affect it.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get
            {
                return mALLE_SPALTEN;
            }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built on first read and then reused, so later changes to TABLE_NAME_PREFIX or
                // TABLE_NAME do not reach it.
                if ((string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT) == true))
                {
                    // Example with defaults: SELECT <all columns> FROM "@NCMODULE" AS NCMODULE.
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Gives derived classes the same provider instance, so their statements share its state
        /// with the methods here.
        /// </summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }

        /// <summary>
        /// Runs pSQLStatement as a query and maps every row with IsFromDB true and Modified false.
        /// pCustomFields names extra result columns to copy into each object's CustomFields.
        /// </summary>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> Select(
                    string pSQLStatement
                ,     System.Collections.Generic.Dictionary<string, object> pParameter
                ,     System.Collections.Generic.IList<string> pCustomFields)
        {
            System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> ret =new System.Collections.Generic.List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE>();

            mSQLInterface.SQLAnweisung = pSQLStatement;
            // A null dictionary adds no parameters, which suits statements without placeholders
            // such as the standard SELECT.
            if (pParameter != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }
            }
            System.Data.DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result from the provider yields an empty list, never null.
            if (dataTable == null)
            {
                return ret;
            }
            // Rows from a database query are marked as loaded and unchanged; FillDOs can also be
            // called directly with other flags.
            ret = FillDOs(dataTable, true, false, pCustomFields);
            return ret;
        }

        /// <summary>
        /// Builds one new object per row in table order; pIsFromDB and pModified are copied
        /// unchanged onto each. A null table gives an empty list.
        /// </summary>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> FillDOs(
                    System.Data.DataTable pDataTable
                ,     bool pIsFromDB
                ,     bool pModified
                ,     System.Collections.Generic.IList<string> pCustomFields)
        {
            System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> ret =new System.Collections.Generic.List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE>();

            if ((pDataTable == null))
            {
                return ret;
            }
            foreach (System.Data.DataRow row in pDataTable.Rows)
            {
                // A new object per row, so no state carries over between rows.
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE moduleDo =new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE();
                // A DBNull cell gives an empty string from ToString, so database nulls and empty
                // strings both become null; every column below uses the same test.
                if (((row["NCMODULE.Code"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.Code"].ToString())))
                {
                    moduleDo.Code = null;
                }
                else
                {
                    moduleDo.Code = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.Code"], string.Empty);
                }
                if (((row["NCMODULE.Name"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.Name"].ToString())))
                {
                    moduleDo.Name = null;
                }
                else
                {
                    moduleDo.Name = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.Name"], string.Empty);
                }
                if (((row["NCMODULE.DocEntry"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.DocEntry"].ToString())))
                {
                    moduleDo.DocEntry = null;
                }
                else
                {
                    // Integers pass through double with en-GB number format, so "12.0" parses;
                    // Convert.ToInt32 then rounds to nearest with halves to even, e.g. 2.5 gives 2
                    // and 3.5 gives 4.
                    moduleDo.DocEntry = System.Convert.ToInt32(System.Convert.ToDouble(row["NCMODULE.DocEntry"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (((row["NCMODULE.Canceled"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.Canceled"].ToString())))
                {
                    moduleDo.Canceled = null;
                }
                else
                {
                    moduleDo.Canceled = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.Canceled"], string.Empty);
                }
                if (((row["NCMODULE.Object"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.Object"].ToString())))
                {
                    moduleDo.Object = null;
                }
                else
                {
                    moduleDo.Object = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.Object"], string.Empty);
                }
                if (((row["NCMODULE.LogInst"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.LogInst"].ToString())))
                {
                    moduleDo.LogInst = null;
                }
                else
                {
                    moduleDo.LogInst = System.Convert.ToInt32(System.Convert.ToDouble(row["NCMODULE.LogInst"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (((row["NCMODULE.UserSign"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.UserSign"].ToString())))
                {
                    moduleDo.UserSign = null;
                }
                else
                {
                    moduleDo.UserSign = System.Convert.ToInt32(System.Convert.ToDouble(row["NCMODULE.UserSign"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (((row["NCMODULE.Transfered"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.Transfered"].ToString())))
                {
                    moduleDo.Transfered = null;
                }
                else
                {
                    moduleDo.Transfered = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.Transfered"], string.Empty);
                }
                if (((row["NCMODULE.CreateDate"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.CreateDate"].ToString())))
                {
                    moduleDo.CreateDate = null;
                }
                else
                {
                    // Dates are parsed from the cell's string form by ParseExtended, not cast from
                    // the cell's own type.
                    moduleDo.CreateDate = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcDateTimeHelper.ParseExtended((row["NCMODULE.CreateDate"].ToString()));
                }
                if (((row["NCMODULE.CreateTime"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.CreateTime"].ToString())))
                {
                    moduleDo.CreateTime = null;
                }
                else
                {
                    // CreateTime and UpdateTime are stored as integers and converted the same way
                    // as the numeric columns above.
                    moduleDo.CreateTime = System.Convert.ToInt32(System.Convert.ToDouble(row["NCMODULE.CreateTime"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (((row["NCMODULE.UpdateDate"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.UpdateDate"].ToString())))
                {
                    moduleDo.UpdateDate = null;
                }
                else
                {
                    moduleDo.UpdateDate = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcDateTimeHelper.ParseExtended((row["NCMODULE.UpdateDate"].ToString()));
                }
                if (((row["NCMODULE.UpdateTime"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.UpdateTime"].ToString())))
                {
                    moduleDo.UpdateTime = null;
                }
                else
                {
                    moduleDo.UpdateTime = System.Convert.ToInt32(System.Convert.ToDouble(row["NCMODULE.UpdateTime"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (((row["NCMODULE.DataSource"] == null) 
                            || string.IsNullOrEmpty(row["NCMODULE.DataSource"].ToString())))
                {
                    moduleDo.DataSource = null;
                }
                else
                {
                    moduleDo.DataSource = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(row["NCMODULE.DataSource"], string.Empty);
                }
                // Custom fields are read by the bare names in pCustomFields, not by an "NCMODULE."
                // alias, and row[field] throws if the result has no column of exactly that name.
                if (pCustomFields != null)
                {
                    foreach (string field in pCustomFields)
                    {
                        moduleDo.CustomFields.Add(field, row[field]);
                    }
                }
                // If any conversion above throws, this row is never added and the whole call
                // fails.
                moduleDo.IsFromDB = pIsFromDB;
                moduleDo.Modified = pModified;
                ret.Add(moduleDo);
            }
            return ret;
        }

        /// <summary>
        /// Reads all rows with the cached standard statement and no custom fields.
        /// </summary>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE> Select(System.Collections.Generic.IList<string> pCustomFields)
        {
            // Example with ["U_X"]: SELECT <all columns> , NCMODULE.U_X  FROM "@NCMODULE" AS
            // NCMODULE. This text is built on every call and not cached; a null list falls back to
            // the standard statement.
            if ((pCustomFields != null))
            {
                string sqlStatement =string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string field in pCustomFields)
                {
                    sqlStatement = string.Format("{0}, NCMODULE.{1} ", sqlStatement, field);
                }
                sqlStatement = string.Format("{0} FROM {1}", sqlStatement, TABLE_NAME);

                return Select(sqlStatement, null, pCustomFields);
            }
            else
            {
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Counts all rows with COUNT(*) and reads the first cell of the first row; a null result
        /// gives 0.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            System.Data.DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (dataTable == null)
            {
                return 0;
            }
            // Convert.ToInt32 accepts whatever numeric type the provider returns for the count,
            // e.g. a long or a decimal.
            return System.Convert.ToInt32(dataTable.Rows[0][0]);
        }

        /// <summary>
        /// Writes only the columns whose current value is non-null and differs from OriginalValues.
        /// Setting a field back to null is therefore never written. Unmodified objects return at
        /// once without touching the database. Without OriginalValues every non-null field counts
        /// as changed and is written.
        /// </summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE Update(
                    BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE pDo
                ,     string pWhereBedingung
                ,     System.Collections.Generic.IDictionary<string, object> pParameter)
        {
            if ((pDo.Modified == false))
            {
                return pDo;
            }
            // OriginalValues must be an NcDoNCMODULE or this cast throws.
            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE originalDO =((BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE)(pDo.OriginalValues)) ?? new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE();
            // Only mTABLE_NAME is quoted, without prefix or alias, so the SET column names below
            // stay unqualified.
            string sqlStatement =string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME);
            // A string field counts as changed when it is non-null and differs from the original
            // by ordinal Equals, so a change of case alone is written.
            if (((pDo.Code != null) 
                        && (pDo.Code.Equals(originalDO.Code) == false)))
            {
                // The value reaches the database only through the @Code parameter; the pattern has
                // no {1}, so the extra format argument is ignored.
                sqlStatement = string.Format(@"{0} ""Code""=@Code, ", sqlStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (((pDo.Name != null) 
                        && (pDo.Name.Equals(originalDO.Name) == false)))
            {
                sqlStatement = string.Format(@"{0} ""Name""=@Name, ", sqlStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            // Value-type fields compare with Equals, so 5 against an original 5 is skipped while 5
            // against a null original is written.
            if ((pDo.DocEntry != null))
            {
                if ((pDo.DocEntry.Equals(originalDO.DocEntry) == false))
                {
                    sqlStatement = string.Format(@"{0} ""DocEntry""=@DocEntry, ", sqlStatement, pDo.DocEntry);
                    mSQLInterface.ParameterHinzufuegen("@DocEntry", pDo.DocEntry);
                }
            }
            if (((pDo.Canceled != null) 
                        && (pDo.Canceled.Equals(originalDO.Canceled) == false)))
            {
                sqlStatement = string.Format(@"{0} ""Canceled""=@Canceled, ", sqlStatement, pDo.Canceled);
                mSQLInterface.ParameterHinzufuegen("@Canceled", pDo.Canceled);
            }
            if (((pDo.Object != null) 
                        && (pDo.Object.Equals(originalDO.Object) == false)))
            {
                sqlStatement = string.Format(@"{0} ""Object""=@Object, ", sqlStatement, pDo.Object);
                mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
            }
            if ((pDo.LogInst != null))
            {
                if ((pDo.LogInst.Equals(originalDO.LogInst) == false))
                {
                    sqlStatement = string.Format(@"{0} ""LogInst""=@LogInst, ", sqlStatement, pDo.LogInst);
                    mSQLInterface.ParameterHinzufuegen("@LogInst", pDo.LogInst);
                }
            }
            if ((pDo.UserSign != null))
            {
                if ((pDo.UserSign.Equals(originalDO.UserSign) == false))
                {
                    sqlStatement = string.Format(@"{0} ""UserSign""=@UserSign, ", sqlStatement, pDo.UserSign);
                    mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
                }
            }
            if (((pDo.Transfered != null) 
                        && (pDo.Transfered.Equals(originalDO.Transfered) == false)))
            {
                sqlStatement = string.Format(@"{0} ""Transfered""=@Transfered, ", sqlStatement, pDo.Transfered);
                mSQLInterface.ParameterHinzufuegen("@Transfered", pDo.Transfered);
            }
            if ((pDo.CreateDate != null))
            {
                if ((pDo.CreateDate.Equals(originalDO.CreateDate) == false))
                {
                    sqlStatement = string.Format(@"{0} ""CreateDate""=@CreateDate, ", sqlStatement, pDo.CreateDate);
                    mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
                }
            }
            if ((pDo.CreateTime != null))
            {
                if ((pDo.CreateTime.Equals(originalDO.CreateTime) == false))
                {
                    sqlStatement = string.Format(@"{0} ""CreateTime""=@CreateTime, ", sqlStatement, pDo.CreateTime);
                    mSQLInterface.ParameterHinzufuegen("@CreateTime", pDo.CreateTime);
                }
            }
            if ((pDo.UpdateDate != null))
            {
                if ((pDo.UpdateDate.Equals(originalDO.UpdateDate) == false))
                {
                    sqlStatement = string.Format(@"{0} ""UpdateDate""=@UpdateDate, ", sqlStatement, pDo.UpdateDate);
                    mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
                }
            }
            if ((pDo.UpdateTime != null))
            {
                if ((pDo.UpdateTime.Equals(originalDO.UpdateTime) == false))
                {
                    sqlStatement = string.Format(@"{0} ""UpdateTime""=@UpdateTime, ", sqlStatement, pDo.UpdateTime);
                    mSQLInterface.ParameterHinzufuegen("@UpdateTime", pDo.UpdateTime);
                }
            }
            if (((pDo.DataSource != null) 
                        && (pDo.DataSource.Equals(originalDO.DataSource) == false)))
            {
                sqlStatement = string.Format(@"{0} ""DataSource""=@DataSource, ", sqlStatement, pDo.DataSource);
                mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            }
            // Custom fields are written on every update, changed or not, each as <key>=@<key> with
            // the bare key as column name, so a non-empty CustomFields always makes the update run
            // even when no standard column changed.
            if ((pDo.CustomFields != null))
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    sqlStatement = string.Format("{0} {1}=@{1}, ", sqlStatement, pair.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", pair.Key), pair.Value);
                }
            }
            // If no assignment was appended the text is still UPDATE "@NCMODULE" SET with no ", ",
            // so nothing runs and Modified stays true.
            if ((sqlStatement.LastIndexOf(", ") <= 0))
            {
                return pDo;
            }
            // Cuts the trailing ", " after the last assignment, so SET  "Name"=@Name,  becomes SET
            // "Name"=@Name; pWhereBedingung must bring its own WHERE keyword, and an empty one
            // would update every row.
            sqlStatement = sqlStatement.Substring(0, sqlStatement.LastIndexOf(", "));
            sqlStatement = string.Format("{0} {1}", sqlStatement, pWhereBedingung);
            // The text is set after the SET parameters were added to the provider; the caller's
            // where parameters follow before execution.
            mSQLInterface.SQLAnweisung = sqlStatement;
            if (pParameter != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> parameterPair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(parameterPair.Key, parameterPair.Value);
                }
            }
            // If the command throws, Modified is not reset and the object still counts as changed.
            mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.Modified = false;
            return pDo;
        }

        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE pDo)
        {
            string whereBedingung=" WHERE ";
            System.Collections.Generic.IDictionary<string, object> parameter=new System.Collections.Generic.Dictionary<string, object>();
            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE originalDO =null;
            // Without OriginalValues the current Code is used as the key, and Update(pDo, ...)
            // then writes every non-null field.
            if ((pDo.OriginalValues == null))
            {
                originalDO = pDo;
            }
            else
            {
                originalDO = ((BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE)(pDo.OriginalValues));
            }
            whereBedingung = string.Format(@"{0} ""Code""=@WhereCode AND ", whereBedingung);
            // originalDO.Code may be null when the object was never given a Code, and the
            // parameter then carries null.
            parameter.Add("@WhereCode", originalDO.Code);
            // Trims the final "AND " so the clause reads " WHERE  "Code"=@WhereCode ".
            whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));
            // The built WHERE text and its single parameter go to the general Update, which adds
            // them after the SET part.
            return Update(pDo, whereBedingung, parameter);
        }

        /// <summary>
        /// Inserts one row with all thirteen standard columns, null fields included, plus one
        /// column per CustomFields entry, then marks the object as loaded and unchanged.
        /// </summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE Insert(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCMODULE pDo)
        {
            // With no custom fields the finished text reads INSERT INTO "@NCMODULE" (  "Code",
            // ..., "DataSource" )  Values ( @Code, ..., @DataSource) .
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" ({1}", mTABLE_NAME, "  \"Code\", \"Name\", \"DocEntry\", \"Canceled\", \"Object\", \"LogInst\", \"UserSign\", \"Transfered\", \"CreateDate\", \"CreateTime\", \"UpdateDate\", \"UpdateTime\", \"DataSource\" ");
            // This loop, the placeholder loop and the parameter loop must visit CustomFields in
            // the same order so each column lines up with its @key.
            if ((pDo.CustomFields != null))
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, pair.Key);
                }
            }
            // The column list is closed only after the custom names, and the Values list likewise
            // after the custom placeholders.
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @DocEntry, @Canceled, @Object, @LogInst, @UserSign, @Transfered, @CreateDate, @CreateTime, @UpdateDate, @UpdateTime, @DataSource");
            if ((pDo.CustomFields != null))
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, pair.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            // Every standard field is added as a parameter even when null, so each placeholder in
            // the Values list is bound.
            mSQLInterface.ParameterHinzufuegen(@"@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen(@"@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen(@"@DocEntry", pDo.DocEntry);
            mSQLInterface.ParameterHinzufuegen(@"@Canceled", pDo.Canceled);
            mSQLInterface.ParameterHinzufuegen(@"@Object", pDo.Object);
            mSQLInterface.ParameterHinzufuegen(@"@LogInst", pDo.LogInst);
            mSQLInterface.ParameterHinzufuegen(@"@UserSign", pDo.UserSign);
            mSQLInterface.ParameterHinzufuegen(@"@Transfered", pDo.Transfered);
            mSQLInterface.ParameterHinzufuegen(@"@CreateDate", pDo.CreateDate);
            mSQLInterface.ParameterHinzufuegen(@"@CreateTime", pDo.CreateTime);
            mSQLInterface.ParameterHinzufuegen(@"@UpdateDate", pDo.UpdateDate);
            mSQLInterface.ParameterHinzufuegen(@"@UpdateTime", pDo.UpdateTime);
            mSQLInterface.ParameterHinzufuegen(@"@DataSource", pDo.DataSource);
            if ((pDo.CustomFields != null))
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", pair.Key), pair.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);
            // Nothing is read back; the object keeps exactly the values it was inserted with,
            // including Code.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }
    }
}
