/*
 * Maps rows of the OUOM table to NcDoOUOM objects and writes them back. SELECT statements built
 * from a fixed, aliased column list feed FillDOs, which turns each DataRow into an object, while
 * Update and Insert build parameterized UPDATE and INSERT statements. All database work goes
 * through the one NiSQLAnbieter given to the constructor: each method sets its SQLAnweisung, adds
 * named parameters and then runs the query or command, so these steps share that object's state.
 * The one-argument Update derives a WHERE clause on UomEntry from the object's OriginalValues
 * snapshot and then calls the general Update, which writes only non-null columns that differ from
 * that snapshot. Caller-supplied custom field names are spliced into the select, update and insert
 * statements next to the fixed columns.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

    /// <summary>
    /// Class that provides the basic Database operation for the DbObject main table 'OUOM'
    /// </summary>
    public class NcDbOUOMBase : NcDb
    {

        #region Fields

        /// <summary>
        /// The single SQL provider every method in this class uses. The statement text and
        /// parameters are set on it right before each run, so two operations must not interleave
        /// their calls on the same instance.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// Prepended to mTABLE_NAME in TABLE_NAME, UPDATE and INSERT. With the empty default, the
        /// physical table is just "OUOM".
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";

        /// <summary>
        /// The physical table name without prefix. Only the TABLE_NAME setter changes it, and the
        /// alias in mTABLE_NAME_CLEAN stays the same.
        /// </summary>
        private string mTABLE_NAME = "OUOM";

        /// <summary>
        /// Used as the unquoted alias in TABLE_NAME. mALLE_SPALTEN qualifies every column with
        /// OUOM., so the alias must stay "OUOM" for the standard select to resolve.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "OUOM";

        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT. Empty means it has not been built yet.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;


        #endregion

        #region Costructor

        /// <summary>
        /// Only stores the provider. Nothing is queried until a Select, SelectCount, Update or
        /// Insert method runs.
        /// </summary>
        public NcDbOUOMBase(NiSQLAnbieter pSQLInterface)
        {
            this.mSQLInterface = pSQLInterface;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Changing the prefix affects later SELECT COUNT, UPDATE and INSERT statements. It does
        /// not affect a standard select that was already built and cached.
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// The getter returns a FROM-ready fragment rather than the raw name, while the setter
        /// takes the bare table name.
        /// </summary>
        public virtual string TABLE_NAME
        {
            // With prefix "TMP_" the result is "TMP_OUOM" in double quotes followed by AS OUOM.
            // The quoted part keeps the exact case of the physical name, and the alias lets the
            // OUOM.-qualified column list apply unchanged.
            get { return string.Format(@"""{0}{1}"" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// The shared column list every standard select uses. Each column is aliased
        /// "OUOM.&lt;column&gt;", which are the keys FillDOs reads from the result rows.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        /// <summary>
        /// Built lazily and then cached. Set TABLE_NAME_PREFIX or TABLE_NAME before the first read,
        /// because later changes are not picked up by this property.
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // A null or empty cache means the statement is built here from ALLE_SPALTEN and
                // TABLE_NAME on first access.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Exposes the same provider instance the class uses internally. Statements or parameters
        /// set through it share state with this class's operations.
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return this.mSQLInterface; }
        }

        #endregion

        #region Select-Methods

        /// <summary>
        /// General query path that the parameterless and custom-field Select overloads both use.
        /// Rows are converted by FillDOs and marked as loaded from the database and unmodified.
        /// </summary>
        public virtual IList<NcDoOUOM> Select(
                                                string pSQLStatement,
                                                Dictionary<string, object> pParameter,
                                                IList<string> pCustomFields)
        {
            IList<NcDoOUOM> objectList = new List<NcDoOUOM>();
            // The statement is set before the parameters are added, so pSQLStatement must
            // reference each key in pParameter by that exact name.
            mSQLInterface.SQLAnweisung = pSQLStatement;
            // A null dictionary means the statement runs without parameters.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> tmpParameter in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(tmpParameter.Key, tmpParameter.Value);
                }
            }
            // A null table from the provider yields the empty list created above rather than null,
            // so callers can always enumerate the result.
            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();
            if (dt == null)
                return objectList;

            // pIsFromDB is true and pModified is false, so the loaded objects count as clean
            // database records until a caller changes them.
            objectList = this.FillDOs(dt, true, false, pCustomFields);
            return objectList;
        }

        /// <summary>
        /// Also usable for tables not produced by Select, as long as they carry every
        /// "OUOM.&lt;column&gt;" alias that ALLE_SPALTEN defines. A missing alias makes the DataRow
        /// indexer throw.
        /// </summary>
        public virtual IList<NcDoOUOM> FillDOs(DataTable pDataTable, 
                                                     bool pIsFromDB, 
                                                     bool pModified,
                                                     IList<string> pCustomFields)
        {
            IList<NcDoOUOM> objectList = new List<NcDoOUOM>();
            // A null table gives an empty list, and a table with no rows does the same through the
            // loop below.
            if (pDataTable == null)
                return objectList;

            // One NcDoOUOM is produced per row, in row order, so the list order follows the
            // query's result order.
            foreach (DataRow dr in pDataTable.Rows)
            {
                NcDoOUOM tmpDo = new NcDoOUOM();
                // UomEntry
                if ((dr["OUOM.UomEntry"] == null) || string.IsNullOrEmpty(dr["OUOM.UomEntry"].ToString()))
                    tmpDo.UomEntry = null;
                else
                    tmpDo.UomEntry = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.UomEntry"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // UomCode
                if ((dr["OUOM.UomCode"] == null) || string.IsNullOrEmpty(dr["OUOM.UomCode"].ToString()))
                    tmpDo.UomCode = null;
                else
                    tmpDo.UomCode = NcCastHelper.ConvertTo<string>(dr["OUOM.UomCode"], string.Empty);
                // UomName
                if ((dr["OUOM.UomName"] == null) || string.IsNullOrEmpty(dr["OUOM.UomName"].ToString()))
                    tmpDo.UomName = null;
                else
                    tmpDo.UomName = NcCastHelper.ConvertTo<string>(dr["OUOM.UomName"], string.Empty);
                // Locked
                if ((dr["OUOM.Locked"] == null) || string.IsNullOrEmpty(dr["OUOM.Locked"].ToString()))
                    tmpDo.Locked = null;
                else
                    tmpDo.Locked = NcCastHelper.ConvertTo<string>(dr["OUOM.Locked"], string.Empty);
                // DataSource
                if ((dr["OUOM.DataSource"] == null) || string.IsNullOrEmpty(dr["OUOM.DataSource"].ToString()))
                    tmpDo.DataSource = null;
                else
                    tmpDo.DataSource = NcCastHelper.ConvertTo<string>(dr["OUOM.DataSource"], string.Empty);
                // UserSign
                if ((dr["OUOM.UserSign"] == null) || string.IsNullOrEmpty(dr["OUOM.UserSign"].ToString()))
                    tmpDo.UserSign = null;
                else
                    tmpDo.UserSign = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.UserSign"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // LogInstanc
                if ((dr["OUOM.LogInstanc"] == null) || string.IsNullOrEmpty(dr["OUOM.LogInstanc"].ToString()))
                    tmpDo.LogInstanc = null;
                else
                    tmpDo.LogInstanc = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.LogInstanc"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // UserSign2
                if ((dr["OUOM.UserSign2"] == null) || string.IsNullOrEmpty(dr["OUOM.UserSign2"].ToString()))
                    tmpDo.UserSign2 = null;
                else
                    tmpDo.UserSign2 = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.UserSign2"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // UpdateDate
                if ((dr["OUOM.UpdateDate"] == null) || string.IsNullOrEmpty(dr["OUOM.UpdateDate"].ToString()))
                    tmpDo.UpdateDate = null;
                else
                    tmpDo.UpdateDate = NcDateTimeHelper.ParseExtended(dr["OUOM.UpdateDate"].ToString());
                // CreateDate
                if ((dr["OUOM.CreateDate"] == null) || string.IsNullOrEmpty(dr["OUOM.CreateDate"].ToString()))
                    tmpDo.CreateDate = null;
                else
                    tmpDo.CreateDate = NcDateTimeHelper.ParseExtended(dr["OUOM.CreateDate"].ToString());
                // Length1
                if ((dr["OUOM.Length1"] == null) || string.IsNullOrEmpty(dr["OUOM.Length1"].ToString()))
                    tmpDo.Length1 = null;
                else
                    tmpDo.Length1 = Convert.ToDouble(
                                                   dr["OUOM.Length1"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Len1Unit
                if ((dr["OUOM.Len1Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Len1Unit"].ToString()))
                    tmpDo.Len1Unit = null;
                else
                    tmpDo.Len1Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Len1Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // length2
                if ((dr["OUOM.length2"] == null) || string.IsNullOrEmpty(dr["OUOM.length2"].ToString()))
                    tmpDo.Length2 = null;
                else
                    tmpDo.Length2 = Convert.ToDouble(
                                                   dr["OUOM.length2"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Len2Unit
                if ((dr["OUOM.Len2Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Len2Unit"].ToString()))
                    tmpDo.Len2Unit = null;
                else
                    tmpDo.Len2Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Len2Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Width1
                if ((dr["OUOM.Width1"] == null) || string.IsNullOrEmpty(dr["OUOM.Width1"].ToString()))
                    tmpDo.Width1 = null;
                else
                    tmpDo.Width1 = Convert.ToDouble(
                                                   dr["OUOM.Width1"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Wdth1Unit
                if ((dr["OUOM.Wdth1Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Wdth1Unit"].ToString()))
                    tmpDo.Wdth1Unit = null;
                else
                    tmpDo.Wdth1Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Wdth1Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Width2
                if ((dr["OUOM.Width2"] == null) || string.IsNullOrEmpty(dr["OUOM.Width2"].ToString()))
                    tmpDo.Width2 = null;
                else
                    tmpDo.Width2 = Convert.ToDouble(
                                                   dr["OUOM.Width2"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Wdth2Unit
                if ((dr["OUOM.Wdth2Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Wdth2Unit"].ToString()))
                    tmpDo.Wdth2Unit = null;
                else
                    tmpDo.Wdth2Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Wdth2Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Height1
                if ((dr["OUOM.Height1"] == null) || string.IsNullOrEmpty(dr["OUOM.Height1"].ToString()))
                    tmpDo.Height1 = null;
                else
                    tmpDo.Height1 = Convert.ToDouble(
                                                   dr["OUOM.Height1"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Hght1Unit
                if ((dr["OUOM.Hght1Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Hght1Unit"].ToString()))
                    tmpDo.Hght1Unit = null;
                else
                    tmpDo.Hght1Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Hght1Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Height2
                if ((dr["OUOM.Height2"] == null) || string.IsNullOrEmpty(dr["OUOM.Height2"].ToString()))
                    tmpDo.Height2 = null;
                else
                    tmpDo.Height2 = Convert.ToDouble(
                                                   dr["OUOM.Height2"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Hght2Unit
                if ((dr["OUOM.Hght2Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Hght2Unit"].ToString()))
                    tmpDo.Hght2Unit = null;
                else
                    tmpDo.Hght2Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Hght2Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Volume
                if ((dr["OUOM.Volume"] == null) || string.IsNullOrEmpty(dr["OUOM.Volume"].ToString()))
                    tmpDo.Volume = null;
                else
                    tmpDo.Volume = Convert.ToDouble(
                                                   dr["OUOM.Volume"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // VolUnit
                if ((dr["OUOM.VolUnit"] == null) || string.IsNullOrEmpty(dr["OUOM.VolUnit"].ToString()))
                    tmpDo.VolUnit = null;
                else
                    tmpDo.VolUnit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.VolUnit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Weight1
                if ((dr["OUOM.Weight1"] == null) || string.IsNullOrEmpty(dr["OUOM.Weight1"].ToString()))
                    tmpDo.Weight1 = null;
                else
                    tmpDo.Weight1 = Convert.ToDouble(
                                                   dr["OUOM.Weight1"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // WghtUnit
                if ((dr["OUOM.WghtUnit"] == null) || string.IsNullOrEmpty(dr["OUOM.WghtUnit"].ToString()))
                    tmpDo.WghtUnit = null;
                else
                    tmpDo.WghtUnit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.WghtUnit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // Weight2
                if ((dr["OUOM.Weight2"] == null) || string.IsNullOrEmpty(dr["OUOM.Weight2"].ToString()))
                    tmpDo.Weight2 = null;
                else
                    tmpDo.Weight2 = Convert.ToDouble(
                                                   dr["OUOM.Weight2"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                // Wght2Unit
                if ((dr["OUOM.Wght2Unit"] == null) || string.IsNullOrEmpty(dr["OUOM.Wght2Unit"].ToString()))
                    tmpDo.Wght2Unit = null;
                else
                    tmpDo.Wght2Unit = Convert.ToInt32(Convert.ToDouble(
                                                   dr["OUOM.Wght2Unit"],
                                                   CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // IntSymbol
                if ((dr["OUOM.IntSymbol"] == null) || string.IsNullOrEmpty(dr["OUOM.IntSymbol"].ToString()))
                    tmpDo.IntSymbol = null;
                else
                    tmpDo.IntSymbol = NcCastHelper.ConvertTo<string>(dr["OUOM.IntSymbol"], string.Empty);
                // CustomFields
                if (pCustomFields != null)
                {
                    // Each custom field is read by its plain name, not an "OUOM." alias. The
                    // result set must contain a column with exactly that name, as
                    // Select(IList<string>) produces.
                    foreach (string tmpCustomField in pCustomFields)
                    {
                        // The raw cell value is stored unconverted, so a database NULL is kept as
                        // DBNull.Value. A name that appears twice in pCustomFields makes Add throw
                        // on the object's dictionary.
                        tmpDo.CustomFields.Add(tmpCustomField, dr[tmpCustomField]);
                    }
                }
                // The flags are set after all fields are filled, so the property assignments above
                // do not leave the object marked as modified.
                tmpDo.IsFromDB = pIsFromDB;
                tmpDo.Modified = pModified;
                objectList.Add(tmpDo);
            }
            // The list is returned even when it is empty. The method itself never returns null.
            return objectList;
        }

        /// <summary>
        /// Runs the cached standard statement with no parameters and no custom fields, so every row
        /// of the table is returned.
        /// </summary>
        public virtual IList<NcDoOUOM> Select()
        {
            return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Appends each custom field as an extra OUOM-qualified column after the fixed list.
        /// FillDOs then copies these into each object's CustomFields.
        /// </summary>
        public virtual IList<NcDoOUOM> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // The statement starts with the shared aliased column list. The custom columns are
                // then appended with commas.
                string statement = string.Format(@"SELECT {0} ", ALLE_SPALTEN);
                foreach (string tmpCustomField in pCustomFields)
                {
                    // For fields "U_A" and "U_B" the text grows to "SELECT <list> , OUOM.U_A ,
                    // OUOM.U_B ". The names are inserted unquoted and without an alias.
                    statement = string.Format(@"{0}, OUOM.{1} ", statement, tmpCustomField);
                }
                // This FROM clause names OUOM directly rather than using TABLE_NAME.
                statement = string.Format(@"{0} FROM OUOM", statement);
                // The same field list is passed on, so FillDOs looks up each appended column by
                // its plain name.
                return this.Select(statement, null, pCustomFields);
            }
            else
                return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }
        #endregion

        #region Execute Methods

        /// <summary>
        /// Runs the count as a separate query on the shared provider and returns the single scalar.
        /// </summary>
        public virtual int SelectCount()
        {
            // TABLE_NAME supplies the quoted, prefixed table name with its OUOM alias.
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();
            // A null table is reported as a count of 0, so "no result" and "empty table" cannot be
            // told apart here.
            if (dt == null)
                return 0;
            // Reads the first cell of the first row, which is the COUNT(*) value aliased Anzahl.
            // Convert.ToInt32 accepts the integer types a provider may return for it.
            return (Convert.ToInt32(dt.Rows[0][0]));
        }

        /// <summary>
        /// General update: builds a SET list of changed columns and appends pWhereBedingung
        /// verbatim. pParameter must supply every parameter that the WHERE text uses. The same pDo
        /// instance is returned.
        /// </summary>
        public virtual NcDoOUOM Update(NcDoOUOM pDo, 
                                        string pWhereBedingung,
                                        IDictionary<string, object> pParameter)
        {
            // Objects not marked Modified are returned untouched, and no statement is built or run
            // for them.
            if (!pDo.Modified)
                return pDo;

            // Without an OriginalValues snapshot an empty object is compared against, so every
            // non-null value of pDo goes into the SET list.
            NcDoOUOM tmpOriginal = (NcDoOUOM)pDo.OriginalValues ?? new NcDoOUOM();
            // UPDATE and INSERT use the prefix and mTABLE_NAME, so they target the same table as
            // the SELECTs.
            string strSql = string.Format(@"UPDATE ""{0}"" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // UomEntry
            if (pDo.UomEntry != null)
            {
                // A null property is never written, so this method cannot set a column to NULL.
                // Nullable Equals against a null original is false, so with no snapshot a value of
                // 5 is written. With an original of 5 it is skipped.
                if (!pDo.UomEntry.Equals(tmpOriginal.UomEntry))
                {
                    strSql = string.Format(@"{0} ""UomEntry""=@UomEntry, ", strSql, pDo.UomEntry);
                    mSQLInterface.ParameterHinzufuegen("@UomEntry", pDo.UomEntry);
                }
            }

            // UomCode
            if ((pDo.UomCode != null) && (!pDo.UomCode.Equals(tmpOriginal.UomCode)))
            {
                // String comparison here is ordinal and case-sensitive, so a change from "kg" to
                // "KG" counts as a change and is written.
                strSql = string.Format(@"{0} ""UomCode""=@UomCode, ", strSql, pDo.UomCode);
                mSQLInterface.ParameterHinzufuegen("@UomCode", pDo.UomCode);
            }

            // UomName
            if ((pDo.UomName != null) && (!pDo.UomName.Equals(tmpOriginal.UomName)))
            {
                strSql = string.Format(@"{0} ""UomName""=@UomName, ", strSql, pDo.UomName);
                mSQLInterface.ParameterHinzufuegen("@UomName", pDo.UomName);
            }

            // Locked
            if ((pDo.Locked != null) && (!pDo.Locked.Equals(tmpOriginal.Locked)))
            {
                strSql = string.Format(@"{0} ""Locked""=@Locked, ", strSql, pDo.Locked);
                mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
            }

            // DataSource
            if ((pDo.DataSource != null) && (!pDo.DataSource.Equals(tmpOriginal.DataSource)))
            {
                strSql = string.Format(@"{0} ""DataSource""=@DataSource, ", strSql, pDo.DataSource);
                mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            }

            // UserSign
            if (pDo.UserSign != null)
            {
                if (!pDo.UserSign.Equals(tmpOriginal.UserSign))
                {
                    strSql = string.Format(@"{0} ""UserSign""=@UserSign, ", strSql, pDo.UserSign);
                    mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
                }
            }

            // LogInstanc
            if (pDo.LogInstanc != null)
            {
                if (!pDo.LogInstanc.Equals(tmpOriginal.LogInstanc))
                {
                    strSql = string.Format(@"{0} ""LogInstanc""=@LogInstanc, ", strSql, pDo.LogInstanc);
                    mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
                }
            }

            // UserSign2
            if (pDo.UserSign2 != null)
            {
                if (!pDo.UserSign2.Equals(tmpOriginal.UserSign2))
                {
                    strSql = string.Format(@"{0} ""UserSign2""=@UserSign2, ", strSql, pDo.UserSign2);
                    mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
                }
            }

            // UpdateDate
            if (pDo.UpdateDate != null)
            {
                if (!pDo.UpdateDate.Equals(tmpOriginal.UpdateDate))
                {
                    // The date is compared by exact value, so any difference in time of day also
                    // puts UpdateDate into the SET list.
                    strSql = string.Format(@"{0} ""UpdateDate""=@UpdateDate, ", strSql, pDo.UpdateDate);
                    mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
                }
            }

            // CreateDate
            if (pDo.CreateDate != null)
            {
                if (!pDo.CreateDate.Equals(tmpOriginal.CreateDate))
                {
                    strSql = string.Format(@"{0} ""CreateDate""=@CreateDate, ", strSql, pDo.CreateDate);
                    mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
                }
            }

            // Length1
            if (pDo.Length1 != null)
            {
                // Doubles are compared exactly. A value that only differs in a far decimal place
                // still counts as changed.
                if (!pDo.Length1.Equals(tmpOriginal.Length1))
                {
                    strSql = string.Format(@"{0} ""Length1""=@Length1, ", strSql, pDo.Length1);
                    mSQLInterface.ParameterHinzufuegen("@Length1", pDo.Length1);
                }
            }

            // Len1Unit
            if (pDo.Len1Unit != null)
            {
                if (!pDo.Len1Unit.Equals(tmpOriginal.Len1Unit))
                {
                    strSql = string.Format(@"{0} ""Len1Unit""=@Len1Unit, ", strSql, pDo.Len1Unit);
                    mSQLInterface.ParameterHinzufuegen("@Len1Unit", pDo.Len1Unit);
                }
            }

            // length2
            if (pDo.Length2 != null)
            {
                if (!pDo.Length2.Equals(tmpOriginal.Length2))
                {
                    // The quoted column name is lowercase "length2", matching the column list and
                    // INSERT. The parameter is still named @Length2.
                    strSql = string.Format(@"{0} ""length2""=@Length2, ", strSql, pDo.Length2);
                    mSQLInterface.ParameterHinzufuegen("@Length2", pDo.Length2);
                }
            }

            // Len2Unit
            if (pDo.Len2Unit != null)
            {
                if (!pDo.Len2Unit.Equals(tmpOriginal.Len2Unit))
                {
                    strSql = string.Format(@"{0} ""Len2Unit""=@Len2Unit, ", strSql, pDo.Len2Unit);
                    mSQLInterface.ParameterHinzufuegen("@Len2Unit", pDo.Len2Unit);
                }
            }

            // Width1
            if (pDo.Width1 != null)
            {
                if (!pDo.Width1.Equals(tmpOriginal.Width1))
                {
                    strSql = string.Format(@"{0} ""Width1""=@Width1, ", strSql, pDo.Width1);
                    mSQLInterface.ParameterHinzufuegen("@Width1", pDo.Width1);
                }
            }

            // Wdth1Unit
            if (pDo.Wdth1Unit != null)
            {
                if (!pDo.Wdth1Unit.Equals(tmpOriginal.Wdth1Unit))
                {
                    strSql = string.Format(@"{0} ""Wdth1Unit""=@Wdth1Unit, ", strSql, pDo.Wdth1Unit);
                    mSQLInterface.ParameterHinzufuegen("@Wdth1Unit", pDo.Wdth1Unit);
                }
            }

            // Width2
            if (pDo.Width2 != null)
            {
                if (!pDo.Width2.Equals(tmpOriginal.Width2))
                {
                    strSql = string.Format(@"{0} ""Width2""=@Width2, ", strSql, pDo.Width2);
                    mSQLInterface.ParameterHinzufuegen("@Width2", pDo.Width2);
                }
            }

            // Wdth2Unit
            if (pDo.Wdth2Unit != null)
            {
                if (!pDo.Wdth2Unit.Equals(tmpOriginal.Wdth2Unit))
                {
                    strSql = string.Format(@"{0} ""Wdth2Unit""=@Wdth2Unit, ", strSql, pDo.Wdth2Unit);
                    mSQLInterface.ParameterHinzufuegen("@Wdth2Unit", pDo.Wdth2Unit);
                }
            }

            // Height1
            if (pDo.Height1 != null)
            {
                if (!pDo.Height1.Equals(tmpOriginal.Height1))
                {
                    strSql = string.Format(@"{0} ""Height1""=@Height1, ", strSql, pDo.Height1);
                    mSQLInterface.ParameterHinzufuegen("@Height1", pDo.Height1);
                }
            }

            // Hght1Unit
            if (pDo.Hght1Unit != null)
            {
                if (!pDo.Hght1Unit.Equals(tmpOriginal.Hght1Unit))
                {
                    strSql = string.Format(@"{0} ""Hght1Unit""=@Hght1Unit, ", strSql, pDo.Hght1Unit);
                    mSQLInterface.ParameterHinzufuegen("@Hght1Unit", pDo.Hght1Unit);
                }
            }

            // Height2
            if (pDo.Height2 != null)
            {
                if (!pDo.Height2.Equals(tmpOriginal.Height2))
                {
                    strSql = string.Format(@"{0} ""Height2""=@Height2, ", strSql, pDo.Height2);
                    mSQLInterface.ParameterHinzufuegen("@Height2", pDo.Height2);
                }
            }

            // Hght2Unit
            if (pDo.Hght2Unit != null)
            {
                if (!pDo.Hght2Unit.Equals(tmpOriginal.Hght2Unit))
                {
                    strSql = string.Format(@"{0} ""Hght2Unit""=@Hght2Unit, ", strSql, pDo.Hght2Unit);
                    mSQLInterface.ParameterHinzufuegen("@Hght2Unit", pDo.Hght2Unit);
                }
            }

            // Volume
            if (pDo.Volume != null)
            {
                if (!pDo.Volume.Equals(tmpOriginal.Volume))
                {
                    strSql = string.Format(@"{0} ""Volume""=@Volume, ", strSql, pDo.Volume);
                    mSQLInterface.ParameterHinzufuegen("@Volume", pDo.Volume);
                }
            }

            // VolUnit
            if (pDo.VolUnit != null)
            {
                if (!pDo.VolUnit.Equals(tmpOriginal.VolUnit))
                {
                    strSql = string.Format(@"{0} ""VolUnit""=@VolUnit, ", strSql, pDo.VolUnit);
                    mSQLInterface.ParameterHinzufuegen("@VolUnit", pDo.VolUnit);
                }
            }

            // Weight1
            if (pDo.Weight1 != null)
            {
                if (!pDo.Weight1.Equals(tmpOriginal.Weight1))
                {
                    strSql = string.Format(@"{0} ""Weight1""=@Weight1, ", strSql, pDo.Weight1);
                    mSQLInterface.ParameterHinzufuegen("@Weight1", pDo.Weight1);
                }
            }

            // WghtUnit
            if (pDo.WghtUnit != null)
            {
                if (!pDo.WghtUnit.Equals(tmpOriginal.WghtUnit))
                {
                    strSql = string.Format(@"{0} ""WghtUnit""=@WghtUnit, ", strSql, pDo.WghtUnit);
                    mSQLInterface.ParameterHinzufuegen("@WghtUnit", pDo.WghtUnit);
                }
            }

            // Weight2
            if (pDo.Weight2 != null)
            {
                if (!pDo.Weight2.Equals(tmpOriginal.Weight2))
                {
                    strSql = string.Format(@"{0} ""Weight2""=@Weight2, ", strSql, pDo.Weight2);
                    mSQLInterface.ParameterHinzufuegen("@Weight2", pDo.Weight2);
                }
            }

            // Wght2Unit
            if (pDo.Wght2Unit != null)
            {
                if (!pDo.Wght2Unit.Equals(tmpOriginal.Wght2Unit))
                {
                    strSql = string.Format(@"{0} ""Wght2Unit""=@Wght2Unit, ", strSql, pDo.Wght2Unit);
                    mSQLInterface.ParameterHinzufuegen("@Wght2Unit", pDo.Wght2Unit);
                }
            }

            // IntSymbol
            if ((pDo.IntSymbol != null) && (!pDo.IntSymbol.Equals(tmpOriginal.IntSymbol)))
            {
                // IntSymbol is the last fixed column checked. Custom fields follow it, so they
                // always appear at the end of the SET list.
                strSql = string.Format(@"{0} ""IntSymbol""=@IntSymbol, ", strSql, pDo.IntSymbol);
                mSQLInterface.ParameterHinzufuegen("@IntSymbol", pDo.IntSymbol);
            }

            // Customfields
            if (pDo.CustomFields != null)
            {
                // Custom fields are written every time, whether changed or not, and also when
                // their value is null. So a non-empty CustomFields dictionary always produces an
                // UPDATE.
                foreach(KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    // The key serves as both the unquoted column name and the parameter name, for
                    // example " U_Foo=@U_Foo, ".
                    strSql = string.Format(@"{0} {1}=@{1}, ", strSql, tmpCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format(@"@{0}", tmpCustomField.Key), tmpCustomField.Value);
                }
            }
            // The base text "UPDATE ... SET " contains no ", ", so a match only exists when at
            // least one column was added. Otherwise nothing runs and pDo stays marked Modified.
            if (strSql.LastIndexOf(", ") > 0)
            {
                // last instance of , needs to be removed
                strSql = strSql.Substring(0, strSql.LastIndexOf(", "));
                // For example, the SET list ' "UomCode"=@UomCode, "Locked"=@Locked, ' becomes '
                // "UomCode"=@UomCode, "Locked"=@Locked' and is then followed by the WHERE text.
                strSql = string.Format("{0} {1}", strSql, pWhereBedingung);
                mSQLInterface.SQLAnweisung = strSql;
                // The caller's WHERE parameters are added after the SET parameters. Their names
                // must differ from any @<column> name added above, or the two would share a name.
                if (pParameter != null)
                {
                    foreach (KeyValuePair<string, object> tmpParameter in pParameter)
                    {
                        mSQLInterface.ParameterHinzufuegen(tmpParameter.Key, tmpParameter.Value);
                    }
                }
                // Runs the UPDATE as a command rather than a query. The false argument is passed
                // through to the provider unchanged.
                mSQLInterface.SQLBefehlAusfuehren(false);
                // Modified is reset only on this path, after the command has run.
                pDo.Modified = false;
            }
            // Returns the same instance it was given, whether or not an UPDATE ran.
            return pDo;
        }

        /// <summary>
        /// Updates the single row identified by UomEntry. The key is taken from the OriginalValues
        /// snapshot, so a changed UomEntry still finds the row by its old value.
        /// </summary>
        public virtual NcDoOUOM Update(NcDoOUOM pDo)
        {
            // The WHERE clause starts with spaces on both sides, so it can be appended directly
            // after the trimmed SET list.
            string strSqlWhere = string.Format(@" WHERE ");
            IDictionary<string, object> tmpParameter = new Dictionary<string, object>();
            NcDoOUOM tmpOriginal = null;
            // Without a snapshot the current object serves as both key source and comparison base.
            // The key is then the current UomEntry.
            if (pDo.OriginalValues == null)
            {
                // In this case the general Update still compares against a new empty object, not
                // against pDo, because it reads pDo.OriginalValues itself.
                tmpOriginal = pDo;
            }
            else
            {
                tmpOriginal = (NcDoOUOM)pDo.OriginalValues;
            }

            // UomEntry
            strSqlWhere = string.Format(@"{0} ""UomEntry""=@OrigUomEntry AND ", strSqlWhere);
            // A null UomEntry is added as a null parameter. Whether such a comparison matches any
            // row depends on the database's handling of NULL in "=".
            tmpParameter.Add("@OrigUomEntry", tmpOriginal.UomEntry);

            // remove last AND
            strSqlWhere = strSqlWhere.Substring(0, strSqlWhere.LastIndexOf("AND "));

            // The key parameter is named @OrigUomEntry, distinct from the @UomEntry name the SET
            // clause uses when UomEntry changed, so both values stay separate on the SQL
            // interface.
            return Update(pDo, strSqlWhere, tmpParameter);
        }

        /// <summary>
        /// Inserts all 29 fixed columns plus any custom fields, passing null values as well. Unlike
        /// Update, it does not check Modified first.
        /// </summary>
        public virtual NcDoOUOM Insert(NcDoOUOM pDo)
        {
            // The column list names "length2" in lowercase and pairs it with the parameter
            // @Length2 in the VALUES list.
            mSQLInterface.SQLAnweisung = string.Format(
                                        @"INSERT INTO ""{0}"" (  ""UomEntry"", ""UomCode"", ""UomName"", ""Locked"", ""DataSource"", ""UserSign"", ""LogInstanc"", ""UserSign2"", ""UpdateDate"", ""CreateDate"", ""Length1"", ""Len1Unit"", ""length2"", ""Len2Unit"", ""Width1"", ""Wdth1Unit"", ""Width2"", ""Wdth2Unit"", ""Height1"", ""Hght1Unit"", ""Height2"", ""Hght2Unit"", ""Volume"", ""VolUnit"", ""Weight1"", ""WghtUnit"", ""Weight2"", ""Wght2Unit"", ""IntSymbol"" ", 
                                        mTABLE_NAME_PREFIX + mTABLE_NAME);
            // Custom field keys are appended unquoted to the column list. Their order here must
            // match the VALUES loop below, which enumerates the same unchanged dictionary.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format(
                                @"{0}, {1}",
                                mSQLInterface.SQLAnweisung, tmpCustomField.Key);
                }
            }

            // Closes the column list before the VALUES clause is added.
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);

            // The parameters are listed in the same order as the 29 columns above, so each value
            // lands in its column.
            mSQLInterface.SQLAnweisung = string.Format(@"{0} {1}", mSQLInterface.SQLAnweisung,
                                            "Values ( @UomEntry, @UomCode, @UomName, @Locked, @DataSource, @UserSign, @LogInstanc, @UserSign2, @UpdateDate, @CreateDate, @Length1, @Len1Unit, @Length2, @Len2Unit, @Width1, @Wdth1Unit, @Width2, @Wdth2Unit, @Height1, @Hght1Unit, @Height2, @Hght2Unit, @Volume, @VolUnit, @Weight1, @WghtUnit, @Weight2, @Wght2Unit, @IntSymbol"
                                        );

            // Adds one @<key> placeholder per custom field, in the same enumeration order as the
            // column names.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format(@"{0}, @{1}", mSQLInterface.SQLAnweisung, tmpCustomField.Key);
                }
            }
            // Closes the VALUES list. The statement is complete before any parameter is bound.
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);

            // Every fixed parameter is bound even when its property is null. The provider receives
            // the null as is.
            mSQLInterface.ParameterHinzufuegen("@UomEntry", pDo.UomEntry);
            mSQLInterface.ParameterHinzufuegen("@UomCode", pDo.UomCode);
            mSQLInterface.ParameterHinzufuegen("@UomName", pDo.UomName);
            mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
            mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
            mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
            mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
            mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
            mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
            mSQLInterface.ParameterHinzufuegen("@Length1", pDo.Length1);
            mSQLInterface.ParameterHinzufuegen("@Len1Unit", pDo.Len1Unit);
            // The value of the Length2 property is bound to the "length2" column through @Length2.
            mSQLInterface.ParameterHinzufuegen("@Length2", pDo.Length2);
            mSQLInterface.ParameterHinzufuegen("@Len2Unit", pDo.Len2Unit);
            mSQLInterface.ParameterHinzufuegen("@Width1", pDo.Width1);
            mSQLInterface.ParameterHinzufuegen("@Wdth1Unit", pDo.Wdth1Unit);
            mSQLInterface.ParameterHinzufuegen("@Width2", pDo.Width2);
            mSQLInterface.ParameterHinzufuegen("@Wdth2Unit", pDo.Wdth2Unit);
            mSQLInterface.ParameterHinzufuegen("@Height1", pDo.Height1);
            mSQLInterface.ParameterHinzufuegen("@Hght1Unit", pDo.Hght1Unit);
            mSQLInterface.ParameterHinzufuegen("@Height2", pDo.Height2);
            mSQLInterface.ParameterHinzufuegen("@Hght2Unit", pDo.Hght2Unit);
            mSQLInterface.ParameterHinzufuegen("@Volume", pDo.Volume);
            mSQLInterface.ParameterHinzufuegen("@VolUnit", pDo.VolUnit);
            mSQLInterface.ParameterHinzufuegen("@Weight1", pDo.Weight1);
            mSQLInterface.ParameterHinzufuegen("@WghtUnit", pDo.WghtUnit);
            mSQLInterface.ParameterHinzufuegen("@Weight2", pDo.Weight2);
            mSQLInterface.ParameterHinzufuegen("@Wght2Unit", pDo.Wght2Unit);
            mSQLInterface.ParameterHinzufuegen("@IntSymbol", pDo.IntSymbol);

            // The custom parameter names repeat the @<key> placeholders built above, so each key
            // needs a matching entry here.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> tmpCustomField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format(@"@{0}", tmpCustomField.Key), tmpCustomField.Value);
                }
            }

            // Runs the INSERT as a command. The false argument matches the one Update passes.
            mSQLInterface.SQLBefehlAusfuehren(false);
            // Marking the object as loaded and unmodified means a following Update call does
            // nothing until Modified is set again.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }

        #endregion

        /// <summary>
        /// Every column is qualified with the OUOM alias and renamed to "OUOM.&lt;column&gt;", in
        /// the same order and spelling FillDOs reads them, including lowercase length2. Adding a
        /// column here also needs a matching read in FillDOs.
        /// </summary>
        private static string mALLE_SPALTEN = " OUOM.\"UomEntry\" AS \"OUOM.UomEntry\", OUOM.\"UomCode\" AS \"OUOM.UomCode\", OUOM.\"UomName\" AS \"OUOM.UomName\", OUOM.\"Locked\" AS \"OUOM.Locked\", OUOM.\"DataSource\" AS \"OUOM.DataSource\", OUOM.\"UserSign\" AS \"OUOM.UserSign\", OUOM.\"LogInstanc\" AS \"OUOM.LogInstanc\", OUOM.\"UserSign2\" AS \"OUOM.UserSign2\", OUOM.\"UpdateDate\" AS \"OUOM.UpdateDate\", OUOM.\"CreateDate\" AS \"OUOM.CreateDate\", OUOM.\"Length1\" AS \"OUOM.Length1\", OUOM.\"Len1Unit\" AS \"OUOM.Len1Unit\", OUOM.\"length2\" AS \"OUOM.length2\", OUOM.\"Len2Unit\" AS \"OUOM.Len2Unit\", OUOM.\"Width1\" AS \"OUOM.Width1\", OUOM.\"Wdth1Unit\" AS \"OUOM.Wdth1Unit\", OUOM.\"Width2\" AS \"OUOM.Width2\", OUOM.\"Wdth2Unit\" AS \"OUOM.Wdth2Unit\", OUOM.\"Height1\" AS \"OUOM.Height1\", OUOM.\"Hght1Unit\" AS \"OUOM.Hght1Unit\", OUOM.\"Height2\" AS \"OUOM.Height2\", OUOM.\"Hght2Unit\" AS \"OUOM.Hght2Unit\", OUOM.\"Volume\" AS \"OUOM.Volume\", OUOM.\"VolUnit\" AS \"OUOM.VolUnit\", OUOM.\"Weight1\" AS \"OUOM.Weight1\", OUOM.\"WghtUnit\" AS \"OUOM.WghtUnit\", OUOM.\"Weight2\" AS \"OUOM.Weight2\", OUOM.\"Wght2Unit\" AS \"OUOM.Wght2Unit\", OUOM.\"IntSymbol\" AS \"OUOM.IntSymbol\"";

    }
}
