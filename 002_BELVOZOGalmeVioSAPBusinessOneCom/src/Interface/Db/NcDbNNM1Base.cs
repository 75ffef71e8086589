/*
 * Reads and writes rows of the NNM1 table as NcDoNNM1 objects through one NiSQLAnbieter instance
 * that every method shares. Each call follows the same order: it assigns the statement text to
 * SQLAnweisung, adds values with ParameterHinzufuegen, and then runs SQLAbfrageAusfuehren for
 * reads or SQLBefehlAusfuehren for writes. The read paths build a SELECT from a fixed column list
 * whose result columns are aliased "NNM1.<column>", and FillDOs turns each row into a data object
 * typed as string or int?. Update writes only the columns that differ from the object's
 * OriginalValues, and its one-argument form locates the row by the original Series. Insert writes
 * every column, and custom fields pass by bare column name through reads, updates and inserts.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db {
    /// <summary>
    /// Persistenzklasse für die Tabelle NNM1
    /// </summary>
    public class NcDbNNM1Base : NcDb {
        #region private Member

        /// <summary>
        /// Each column is qualified by the table alias NNM1, which TABLE_NAME adds, and renamed to
        /// "NNM1.&lt;column&gt;". FillDOs looks cells up by exactly these alias names, so renaming
        /// or removing an entry here means changing the matching lookup there. The field is static,
        /// so every instance uses the same list.
        /// </summary>
        private static string mALLE_SPALTEN = @" NNM1.""ObjectCode"" AS ""NNM1.ObjectCode"","
 + @" NNM1.""Series"" AS ""NNM1.Series"", NNM1.""SeriesName"" AS ""NNM1.SeriesName"", NNM1.""InitialNum"" AS ""NNM1.InitialNum"","
 + @" NNM1.""NextNumber"" AS ""NNM1.NextNumber"", NNM1.""LastNum"" AS ""NNM1.LastNum"", NNM1.""BeginStr"" AS ""NNM1.BeginStr"","
 + @" NNM1.""EndStr"" AS ""NNM1.EndStr"", NNM1.""Remark"" AS ""NNM1.Remark"", NNM1.""GroupCode"" AS ""NNM1.GroupCode"","
 + @" NNM1.""Locked"" AS ""NNM1.Locked"", NNM1.""YearTransf"" AS ""NNM1.YearTransf"", NNM1.""Indicator"" AS ""NNM1.Indicator"","
 + @" NNM1.""Template"" AS ""NNM1.Template"", NNM1.""NumSize"" AS ""NNM1.NumSize"", NNM1.""FolioPref"" AS ""NNM1.FolioPref"","
 + @" NNM1.""NextFolio"" AS ""NNM1.NextFolio"", NNM1.""DocSubType"" AS ""NNM1.DocSubType"", NNM1.""DefESeries"" AS ""NNM1.DefESeries"","
 + @" NNM1.""IsDigSerie"" AS ""NNM1.IsDigSerie"", NNM1.""SeriesType"" AS ""NNM1.SeriesType"", NNM1.""IsManual"" AS ""NNM1.IsManual"","
 + @" NNM1.""BPLId"" AS ""NNM1.BPLId"", NNM1.""IsForCncl"" AS ""NNM1.IsForCncl"", NNM1.""AtDocType"" AS ""NNM1.AtDocType"","
 + @" NNM1.""IsElAuth"" AS ""NNM1.IsElAuth""";

        /// <summary>SQL-Schnittstelle</summary>
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Empty by default, so the physical table is plain NNM1. The prefix is put in front of the
        /// base name in TABLE_NAME, Update, Insert and SelectCount.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Base table name, which only the TABLE_NAME setter replaces.
        /// </summary>
        private string mTABLE_NAME = "NNM1";
        /// <summary>
        /// Alias used after AS in TABLE_NAME. It is never reassigned, so the NNM1 qualifiers in
        /// ALLE_SPALTEN keep resolving when the prefix or base name changes.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NNM1";
        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT, where an empty value means it has not been built
        /// yet.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// Initialisiert das Objekt NcDbNNM1Base
        /// </summary>
        /// <param name="pSQLInterface">SQL-Schnittstelle</param>
        public NcDbNNM1Base(NiSQLAnbieter pSQLInterface) { mSQLInterface = pSQLInterface; }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Setzt den Prefix zur Tabelle
        /// </summary>
        public virtual string TABLE_NAME_PREFIX {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// Gibt den Tabellennamen mit Alias zurück
        /// </summary>
        public virtual string TABLE_NAME {
            // Quotes prefix and base name together and keeps the alias unquoted. With prefix "T_"
            // the result is "T_NNM1" AS NNM1. The setter changes only the base name, so reading
            // the property back gives the quoted form with alias, not the assigned value.
            get { return string.Format(@"""{0}{1}"" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Gets the ALLE_SPALTEN
        /// </summary>
        public static string ALLE_SPALTEN { get { return mALLE_SPALTEN; } }

        /// <summary>
        /// Statement für normales Select in die Datenbank
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT {
            get {
                // Built on the first read and then kept. A prefix or table name set after that
                // first read does not reach this statement, although it does reach Update, Insert
                // and SelectCount, which read the fields on every call.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT)) {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Gibt die SQLInterface Klasse, welche die Datenbank Schnittstelle kapselt zurück
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface { get { return mSQLInterface; } }
        #endregion

        #region öffentliche Funktionen

        /// <summary>
        /// Führt das übergebene Statement als Select aus und gibt die gefunden Zeilen als Liste zurück
        /// </summary>
        /// <param name="pSQLStatement">Select Statement</param>
        /// <param name="pParameter">Mindestens einer der Werte muss als Paramater im Statement vorhanden sein</param>
        /// <param name="pCustomFields">CustomFields, die in der DO abgebildet werden sollen. Sonst werden nur die Standartfelder auf die DO gemappt!</param>
        /// <returns>Gefundene Datensätze</returns>
        public virtual IList<NcDoNNM1> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields) {
            // If the provider returns no table, an empty list comes back rather than null. FillDOs
            // also never returns null, so callers of every Select overload always get a list.
            IList<NcDoNNM1> lResult = new List<NcDoNNM1>();

            // The statement is assigned before any parameter is added. Every key in pParameter
            // must match a placeholder in the statement. A null dictionary runs the statement with
            // no parameters, which is how the parameterless overloads call this method.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (!(pParameter is null)) {
                foreach (KeyValuePair<string, object> lEntry in pParameter) {
                    mSQLInterface.ParameterHinzufuegen(lEntry.Key, lEntry.Value);
                }
            }

            DataTable lDT = mSQLInterface.SQLAbfrageAusfuehren();

            if (lDT is null) {
                return lResult;
            }

            // Rows read here are flagged IsFromDB = true and Modified = false, so a later Update
            // on an unchanged object returns before building any statement.
            lResult = FillDOs(lDT, true, false, pCustomFields);

            return lResult;
        }

        /// <summary>
        /// Übernimmt die Werte aus dem übergebene DataTable in die DO
        /// </summary>
        /// <param name="pDataTable">Datensätze aus der Datenbank</param>
        /// <param name="pIsFromDB">gibt an, ob die Daten aus der Datenbank kommen (true) oder ob Sie im Programm erzeugt wurden (false). Dadurch wird Insert oder Update ausgeführt!</param>
        /// <param name="pModified">Gibt an, ob Felder auf der DO verändert wurden</param>
        /// <param name="pCustomFields">CustomFields, die in der DO abgebildet werden sollen. Sonst werden nur die Standartfelder auf die DO gemappt!</param>
        public virtual IList<NcDoNNM1> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields) {
            // A null table yields an empty list. Otherwise each DataRow produces exactly one new
            // data object, in row order.
            IList<NcDoNNM1> lDOs = new List<NcDoNNM1>();

            if (pDataTable is null) {
                return lDOs;
            }

            foreach (DataRow RowNNM1 in pDataTable.Rows) {

                NcDoNNM1 lDO = new NcDoNNM1();

                #region Check Datatypes

                #region string?
                // Every column uses the same test. A DBNull cell prints as an empty string, so a
                // database NULL and an empty text both end up as null on the object. Other string
                // cells go through NcCastHelper.ConvertTo with an empty-string default. Each
                // lookup is by column name, so a DataTable lacking any "NNM1.*" column from
                // ALLE_SPALTEN throws an ArgumentException.
                if (RowNNM1["NNM1.ObjectCode"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.ObjectCode"].ToString())) {
                    lDO.ObjectCode = null;
                } else {
                    lDO.ObjectCode = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.ObjectCode"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.Series"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.Series"].ToString())) {
                    lDO.Series = null;
                } else {
                    // Integer columns are read through double using the en-GB number format, where
                    // the dot is the decimal separator. Convert.ToInt32 then rounds to the nearest
                    // integer, with ties going to the even one. A text cell "12.0" gives 12, "2.5"
                    // gives 2 and "3.5" gives 4. A value outside the int range throws an
                    // OverflowException.
                    lDO.Series = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.Series"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.SeriesName"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.SeriesName"].ToString())) {
                    lDO.SeriesName = null;
                } else {
                    lDO.SeriesName = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.SeriesName"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.InitialNum"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.InitialNum"].ToString())) {
                    lDO.InitialNum = null;
                } else {
                    lDO.InitialNum = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.InitialNum"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.NextNumber"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.NextNumber"].ToString())) {
                    lDO.NextNumber = null;
                } else {
                    lDO.NextNumber = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.NextNumber"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.LastNum"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.LastNum"].ToString())) {
                    lDO.LastNum = null;
                } else {
                    lDO.LastNum = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.LastNum"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.BeginStr"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.BeginStr"].ToString())) {
                    lDO.BeginStr = null;
                } else {
                    lDO.BeginStr = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.BeginStr"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.EndStr"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.EndStr"].ToString())) {
                    lDO.EndStr = null;
                } else {
                    lDO.EndStr = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.EndStr"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.Remark"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.Remark"].ToString())) {
                    lDO.Remark = null;
                } else {
                    lDO.Remark = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.Remark"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.GroupCode"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.GroupCode"].ToString())) {
                    lDO.GroupCode = null;
                } else {
                    // Same integer path as Series. An empty or NULL cell leaves GroupCode null,
                    // and it does not become 0.
                    lDO.GroupCode = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.GroupCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.Locked"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.Locked"].ToString())) {
                    lDO.Locked = null;
                } else {
                    // Flag-like columns such as this one keep the stored text unchanged. No
                    // conversion to bool happens here, so callers compare the string value.
                    lDO.Locked = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.Locked"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.YearTransf"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.YearTransf"].ToString())) {
                    lDO.YearTransf = null;
                } else {
                    lDO.YearTransf = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.YearTransf"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.Indicator"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.Indicator"].ToString())) {
                    lDO.Indicator = null;
                } else {
                    lDO.Indicator = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.Indicator"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.Template"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.Template"].ToString())) {
                    lDO.Template = null;
                } else {
                    lDO.Template = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.Template"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.NumSize"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.NumSize"].ToString())) {
                    lDO.NumSize = null;
                } else {
                    lDO.NumSize = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.NumSize"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.FolioPref"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.FolioPref"].ToString())) {
                    lDO.FolioPref = null;
                } else {
                    lDO.FolioPref = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.FolioPref"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.NextFolio"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.NextFolio"].ToString())) {
                    lDO.NextFolio = null;
                } else {
                    lDO.NextFolio = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.NextFolio"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.DocSubType"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.DocSubType"].ToString())) {
                    lDO.DocSubType = null;
                } else {
                    lDO.DocSubType = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.DocSubType"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.DefESeries"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.DefESeries"].ToString())) {
                    lDO.DefESeries = null;
                } else {
                    lDO.DefESeries = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.DefESeries"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.IsDigSerie"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.IsDigSerie"].ToString())) {
                    lDO.IsDigSerie = null;
                } else {
                    lDO.IsDigSerie = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.IsDigSerie"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.SeriesType"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.SeriesType"].ToString())) {
                    lDO.SeriesType = null;
                } else {
                    lDO.SeriesType = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.SeriesType"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.IsManual"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.IsManual"].ToString())) {
                    lDO.IsManual = null;
                } else {
                    lDO.IsManual = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.IsManual"], string.Empty);
                }

                #endregion

                #region int?
                if (RowNNM1["NNM1.BPLId"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.BPLId"].ToString())) {
                    lDO.BPLId = null;
                } else {
                    // Same integer path as Series. A NULL branch id stays null, so Update and
                    // Insert can tell it apart from an id of 0.
                    lDO.BPLId = Convert.ToInt32(Convert.ToDouble(RowNNM1["NNM1.BPLId"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.IsForCncl"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.IsForCncl"].ToString())) {
                    lDO.IsForCncl = null;
                } else {
                    lDO.IsForCncl = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.IsForCncl"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.AtDocType"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.AtDocType"].ToString())) {
                    lDO.AtDocType = null;
                } else {
                    lDO.AtDocType = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.AtDocType"], string.Empty);
                }

                #endregion

                #region string?
                if (RowNNM1["NNM1.IsElAuth"] is null ||
                    string.IsNullOrEmpty(RowNNM1["NNM1.IsElAuth"].ToString())) {
                    lDO.IsElAuth = null;
                } else {
                    lDO.IsElAuth = NcCastHelper.ConvertTo<string>(RowNNM1["NNM1.IsElAuth"], string.Empty);
                }

                #endregion

                #endregion

                #region CustomFields

                if (pCustomFields != null) {
                    foreach (string lCustomField in pCustomFields) {
                        // Each listed name must exist in the DataTable under exactly that name.
                        // The raw cell value, including DBNull, is stored without conversion,
                        // which is unlike the fixed columns above.
                        lDO.CustomFields.Add(lCustomField, RowNNM1[lCustomField]);
                    }
                }

                #endregion

                // These flags come straight from the arguments. pIsFromDB records whether the row
                // already exists in the database, and Modified decides whether Update writes
                // anything at all.
                lDO.IsFromDB = pIsFromDB;
                lDO.Modified = pModified;
                lDOs.Add(lDO);
            }

            return lDOs;
        }

        /// <summary>
        /// Liest die gefundenen Zeilen in der DB und gibt sie als List zurück
        /// </summary>
        /// <returns>gefundene Datensätze</returns>
        public virtual IList<NcDoNNM1> Select() {
            // Uses no parameters and no custom fields, so it returns every row of the table with
            // only the fixed columns mapped.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Liest die gefundenen Zeilen in der DB und gibt sie als List zurück
        /// </summary>
        /// <param name="pCustomFields">CustomFields, die in der DO abgebildet werden sollen. Sonst werden nur die Standartfelder auf die DO gemappt!</param>
        /// <returns>gefundene Datensätze</returns>
        public virtual IList<NcDoNNM1> Select(IList<string> pCustomFields) {
            if (pCustomFields != null) {
                // Worked example: for custom fields ["F1","F2"] the loop produces "SELECT <fixed
                // columns> , NNM1.F1 , NNM1.F2  FROM NNM1". The names are inserted as text,
                // unquoted and unparameterised, so each must be a valid column identifier. An
                // empty list gives the fixed columns only.
                string lStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);

                foreach (string lCustomField in pCustomFields) {
                    lStatement = string.Format("{0}, NNM1.{1} ", lStatement, lCustomField);
                }

                lStatement = string.Format("{0} FROM NNM1", lStatement);

                // Passes the same list on, so FillDOs reads these extra columns by their bare
                // names.
                return Select(lStatement, null, pCustomFields);
            } else {
                // A null list behaves exactly like the parameterless Select.
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Gibt die Anzahl der Datensätze in der Tabelle zurück
        /// </summary>
        /// <returns>Anzahl der Datensätze</returns>
        public virtual int SelectCount() {
            // Counts through TABLE_NAME, so the prefix and alias apply, and no parameters are
            // used.
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();
            if (dt is null) {
                // A missing result table is reported as zero rows.
                return 0;
            }

            // Reads the first cell of the first row. Convert.ToInt32 accepts whichever numeric
            // type the provider returns for the count.
            return Convert.ToInt32(dt.Rows[0][0]);
        }

        /// <summary>
        /// Updated die Datensätze in der Datenbank mit den Werten aus dem Do Objekt
        /// </summary>
        /// <param name="pDo">Do Objekt</param>
        /// <param name="pWhereBedingung"></param>
        /// <param name="pParameter"></param>
        /// <returns>Do Objekt</returns>
        public virtual NcDoNNM1 Update(NcDoNNM1 pDo, string pWhereBedingung, IDictionary<string, object> pParameter) {
            //Tabelle wurde nicht modifiziert
            if (!pDo.Modified) {
                // An unmodified object produces no statement and comes back unchanged.
                return pDo;
            }

            // Without OriginalValues an empty object is the baseline, so every non-null field
            // counts as changed and gets written.
            NcDoNNM1 lDOOriginal = pDo.OriginalValues as NcDoNNM1 ?? new NcDoNNM1();

            // Uses the quoted physical name without the alias, because the SET and WHERE parts use
            // bare quoted column names.
            String lUpdateStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            //ObjectCode
            if (pDo.ObjectCode != null
                && !pDo.ObjectCode.Equals(lDOOriginal.ObjectCode)) {
                // Rule for string columns: a column is written only when its new value is non-null
                // and differs from the original by string Equals. Setting a property to null
                // therefore never clears it in the database. Each changed column appends
                // "Col"=@Col followed by a comma, and its parameter is added right away, before
                // SQLAnweisung is assigned further down.
                lUpdateStatement = string.Format("{0} \"ObjectCode\"=@ObjectCode, ", lUpdateStatement, pDo.ObjectCode);
                mSQLInterface.ParameterHinzufuegen("@ObjectCode", pDo.ObjectCode);
            }

            //Series
            if (pDo.Series.HasValue) {
                // Rule for int? columns: a column is written only when it has a value that differs
                // from the original. Nullable Equals compares values, so an original of null and a
                // new value of 5 count as a change, while 5 and 5 do not.
                if (!pDo.Series.Equals(lDOOriginal.Series)) {
                    lUpdateStatement = string.Format("{0} \"Series\"=@Series, ", lUpdateStatement, pDo.Series);
                    mSQLInterface.ParameterHinzufuegen("@Series", pDo.Series);
                }
            }

            //SeriesName
            if (pDo.SeriesName != null
                && !pDo.SeriesName.Equals(lDOOriginal.SeriesName)) {
                lUpdateStatement = string.Format("{0} \"SeriesName\"=@SeriesName, ", lUpdateStatement, pDo.SeriesName);
                mSQLInterface.ParameterHinzufuegen("@SeriesName", pDo.SeriesName);
            }

            //InitialNum
            if (pDo.InitialNum.HasValue) {
                if (!pDo.InitialNum.Equals(lDOOriginal.InitialNum)) {
                    lUpdateStatement = string.Format("{0} \"InitialNum\"=@InitialNum, ", lUpdateStatement, pDo.InitialNum);
                    mSQLInterface.ParameterHinzufuegen("@InitialNum", pDo.InitialNum);
                }
            }

            //NextNumber
            if (pDo.NextNumber.HasValue) {
                if (!pDo.NextNumber.Equals(lDOOriginal.NextNumber)) {
                    lUpdateStatement = string.Format("{0} \"NextNumber\"=@NextNumber, ", lUpdateStatement, pDo.NextNumber);
                    mSQLInterface.ParameterHinzufuegen("@NextNumber", pDo.NextNumber);
                }
            }

            //LastNum
            if (pDo.LastNum.HasValue) {
                if (!pDo.LastNum.Equals(lDOOriginal.LastNum)) {
                    lUpdateStatement = string.Format("{0} \"LastNum\"=@LastNum, ", lUpdateStatement, pDo.LastNum);
                    mSQLInterface.ParameterHinzufuegen("@LastNum", pDo.LastNum);
                }
            }

            //BeginStr
            if (pDo.BeginStr != null
                && !pDo.BeginStr.Equals(lDOOriginal.BeginStr)) {
                lUpdateStatement = string.Format("{0} \"BeginStr\"=@BeginStr, ", lUpdateStatement, pDo.BeginStr);
                mSQLInterface.ParameterHinzufuegen("@BeginStr", pDo.BeginStr);
            }

            //EndStr
            if (pDo.EndStr != null
                && !pDo.EndStr.Equals(lDOOriginal.EndStr)) {
                lUpdateStatement = string.Format("{0} \"EndStr\"=@EndStr, ", lUpdateStatement, pDo.EndStr);
                mSQLInterface.ParameterHinzufuegen("@EndStr", pDo.EndStr);
            }

            //Remark
            if (pDo.Remark != null
                && !pDo.Remark.Equals(lDOOriginal.Remark)) {
                lUpdateStatement = string.Format("{0} \"Remark\"=@Remark, ", lUpdateStatement, pDo.Remark);
                mSQLInterface.ParameterHinzufuegen("@Remark", pDo.Remark);
            }

            //GroupCode
            if (pDo.GroupCode.HasValue) {
                if (!pDo.GroupCode.Equals(lDOOriginal.GroupCode)) {
                    lUpdateStatement = string.Format("{0} \"GroupCode\"=@GroupCode, ", lUpdateStatement, pDo.GroupCode);
                    mSQLInterface.ParameterHinzufuegen("@GroupCode", pDo.GroupCode);
                }
            }

            //Locked
            if (pDo.Locked != null
                && !pDo.Locked.Equals(lDOOriginal.Locked)) {
                lUpdateStatement = string.Format("{0} \"Locked\"=@Locked, ", lUpdateStatement, pDo.Locked);
                mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
            }

            //YearTransf
            if (pDo.YearTransf != null
                && !pDo.YearTransf.Equals(lDOOriginal.YearTransf)) {
                lUpdateStatement = string.Format("{0} \"YearTransf\"=@YearTransf, ", lUpdateStatement, pDo.YearTransf);
                mSQLInterface.ParameterHinzufuegen("@YearTransf", pDo.YearTransf);
            }

            //Indicator
            if (pDo.Indicator != null
                && !pDo.Indicator.Equals(lDOOriginal.Indicator)) {
                lUpdateStatement = string.Format("{0} \"Indicator\"=@Indicator, ", lUpdateStatement, pDo.Indicator);
                mSQLInterface.ParameterHinzufuegen("@Indicator", pDo.Indicator);
            }

            //Template
            if (pDo.Template != null
                && !pDo.Template.Equals(lDOOriginal.Template)) {
                lUpdateStatement = string.Format("{0} \"Template\"=@Template, ", lUpdateStatement, pDo.Template);
                mSQLInterface.ParameterHinzufuegen("@Template", pDo.Template);
            }

            //NumSize
            if (pDo.NumSize.HasValue) {
                if (!pDo.NumSize.Equals(lDOOriginal.NumSize)) {
                    // Same int? rule as Series applies to NumSize.
                    lUpdateStatement = string.Format("{0} \"NumSize\"=@NumSize, ", lUpdateStatement, pDo.NumSize);
                    mSQLInterface.ParameterHinzufuegen("@NumSize", pDo.NumSize);
                }
            }

            //FolioPref
            if (pDo.FolioPref != null
                && !pDo.FolioPref.Equals(lDOOriginal.FolioPref)) {
                lUpdateStatement = string.Format("{0} \"FolioPref\"=@FolioPref, ", lUpdateStatement, pDo.FolioPref);
                mSQLInterface.ParameterHinzufuegen("@FolioPref", pDo.FolioPref);
            }

            //NextFolio
            if (pDo.NextFolio.HasValue) {
                if (!pDo.NextFolio.Equals(lDOOriginal.NextFolio)) {
                    lUpdateStatement = string.Format("{0} \"NextFolio\"=@NextFolio, ", lUpdateStatement, pDo.NextFolio);
                    mSQLInterface.ParameterHinzufuegen("@NextFolio", pDo.NextFolio);
                }
            }

            //DocSubType
            if (pDo.DocSubType != null
                && !pDo.DocSubType.Equals(lDOOriginal.DocSubType)) {
                lUpdateStatement = string.Format("{0} \"DocSubType\"=@DocSubType, ", lUpdateStatement, pDo.DocSubType);
                mSQLInterface.ParameterHinzufuegen("@DocSubType", pDo.DocSubType);
            }

            //DefESeries
            if (pDo.DefESeries.HasValue) {
                if (!pDo.DefESeries.Equals(lDOOriginal.DefESeries)) {
                    lUpdateStatement = string.Format("{0} \"DefESeries\"=@DefESeries, ", lUpdateStatement, pDo.DefESeries);
                    mSQLInterface.ParameterHinzufuegen("@DefESeries", pDo.DefESeries);
                }
            }

            //IsDigSerie
            if (pDo.IsDigSerie != null
                && !pDo.IsDigSerie.Equals(lDOOriginal.IsDigSerie)) {
                lUpdateStatement = string.Format("{0} \"IsDigSerie\"=@IsDigSerie, ", lUpdateStatement, pDo.IsDigSerie);
                mSQLInterface.ParameterHinzufuegen("@IsDigSerie", pDo.IsDigSerie);
            }

            //SeriesType
            if (pDo.SeriesType != null
                && !pDo.SeriesType.Equals(lDOOriginal.SeriesType)) {
                lUpdateStatement = string.Format("{0} \"SeriesType\"=@SeriesType, ", lUpdateStatement, pDo.SeriesType);
                mSQLInterface.ParameterHinzufuegen("@SeriesType", pDo.SeriesType);
            }

            //IsManual
            if (pDo.IsManual != null
                && !pDo.IsManual.Equals(lDOOriginal.IsManual)) {
                lUpdateStatement = string.Format("{0} \"IsManual\"=@IsManual, ", lUpdateStatement, pDo.IsManual);
                mSQLInterface.ParameterHinzufuegen("@IsManual", pDo.IsManual);
            }

            //BPLId
            if (pDo.BPLId.HasValue) {
                if (!pDo.BPLId.Equals(lDOOriginal.BPLId)) {
                    // Same int? rule as Series, so a null BPLId leaves the stored branch
                    // untouched.
                    lUpdateStatement = string.Format("{0} \"BPLId\"=@BPLId, ", lUpdateStatement, pDo.BPLId);
                    mSQLInterface.ParameterHinzufuegen("@BPLId", pDo.BPLId);
                }
            }

            //IsForCncl
            if (pDo.IsForCncl != null
                && !pDo.IsForCncl.Equals(lDOOriginal.IsForCncl)) {
                lUpdateStatement = string.Format("{0} \"IsForCncl\"=@IsForCncl, ", lUpdateStatement, pDo.IsForCncl);
                mSQLInterface.ParameterHinzufuegen("@IsForCncl", pDo.IsForCncl);
            }

            //AtDocType
            if (pDo.AtDocType != null
                && !pDo.AtDocType.Equals(lDOOriginal.AtDocType)) {
                lUpdateStatement = string.Format("{0} \"AtDocType\"=@AtDocType, ", lUpdateStatement, pDo.AtDocType);
                mSQLInterface.ParameterHinzufuegen("@AtDocType", pDo.AtDocType);
            }

            //IsElAuth
            if (pDo.IsElAuth != null
                && !pDo.IsElAuth.Equals(lDOOriginal.IsElAuth)) {
                lUpdateStatement = string.Format("{0} \"IsElAuth\"=@IsElAuth, ", lUpdateStatement, pDo.IsElAuth);
                mSQLInterface.ParameterHinzufuegen("@IsElAuth", pDo.IsElAuth);
            }

            #region CustomFields

            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<string, object> lEntry in pDo.CustomFields) {
                    // Custom fields are always written, whether they changed or not. The key is
                    // used unquoted as the column name and, with an @ in front, as the parameter
                    // name.
                    lUpdateStatement = string.Format("{0} {1}=@{1}, ", lUpdateStatement, lEntry.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lEntry.Key), lEntry.Value);
                }
            }

            #endregion

            // A trailing comma means at least one assignment was added. If only Remark changed,
            // the text 'UPDATE "NNM1" SET  "Remark"=@Remark, ' is cut to end after @Remark and
            // then the condition is appended. With no assignments the text still ends at "SET ",
            // which holds no comma, so LastIndexOf gives -1 and nothing runs.
            if (lUpdateStatement.LastIndexOf(", ") > 0) {
                lUpdateStatement = lUpdateStatement.Substring(0, lUpdateStatement.LastIndexOf(", "));
                // The condition is appended verbatim, including its own WHERE keyword. An empty
                // condition would make the statement apply to every row of the table.
                lUpdateStatement = string.Format("{0} {1}", lUpdateStatement, pWhereBedingung);

                mSQLInterface.SQLAnweisung = lUpdateStatement;

                // Condition parameters are added after the column parameters. Their names must not
                // clash with the column placeholders, and the one-argument overload uses
                // @KeySeries, which is distinct from @Series.
                if (!(pParameter is null)) {
                    foreach (KeyValuePair<string, object> lEntry in pParameter) {
                        mSQLInterface.ParameterHinzufuegen(lEntry.Key, lEntry.Value);
                    }
                }

                // Modified is cleared only after the command returns, so if it throws the object
                // stays modified. OriginalValues is not touched here.
                mSQLInterface.SQLBefehlAusfuehren(false);
                pDo.Modified = false;
                return pDo;
            } else {
                // Nothing differed, so the object is returned with Modified still true.
                return pDo;
            }
        }

        /// <summary>
        /// Updated den aktuellen Datensatz in der DB. Entsprechen nach dem WHERE-Delimiter müssen die Parameter angegeben werden
        /// </summary>
        /// <param name="pDo">Do Objekt mit den zu übernehmenden Daten</param>
        /// <returns>Do Objekt nach dem Update</returns>
        public virtual NcDoNNM1 Update(NcDoNNM1 pDo) {
            // The one-argument overload builds the condition and its parameter here and passes
            // both to the three-argument Update.
            string lWhereBedingung = @" WHERE ";
            IDictionary<string, object> lParameter = new Dictionary<string, object>();

            //Primärschlüssel
            NcDoNNM1 lDOOriginal = null;

            // Without stored originals the current Series is the key. Otherwise the original
            // Series is used, so changing Series on the object updates the row found by its old
            // value and writes the new value through @Series in SET.
            if (pDo.OriginalValues is null) {
                lDOOriginal = pDo;
            } else {
                lDOOriginal = pDo.OriginalValues as NcDoNNM1;
            }

            // Series is the only key column. The condition becomes " WHERE  "Series"=@KeySeries ".
            lWhereBedingung = string.Format(@"{0} ""Series""=@KeySeries AND ", lWhereBedingung);
            // A null Series is passed to the provider as null.
            lParameter.Add("@KeySeries", lDOOriginal.Series);

            //Letzten And löschen
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));

            // The change detection, statement building and execution all happen in the
            // three-argument overload.
            return Update(pDo, lWhereBedingung, lParameter);
        }

        /// <summary>
        /// Inserted die übergebene DO
        /// </summary>
        /// <param name="pDo">Inhalt des einzufügenden Datensatzes</param>
        /// <returns>Do Objekt der eingefügten Daten</returns>
        public virtual NcDoNNM1 Insert(NcDoNNM1 pDo) {
            // The column list and the VALUES list must stay in the same order, one placeholder per
            // column. The table uses its base name behind TABLE_NAME_PREFIX.
            mSQLInterface.SQLAnweisung = string.Format(@"INSERT INTO ""{0}"" (  ""ObjectCode"", ""Series"", ""SeriesName"","
 + @" ""InitialNum"", ""NextNumber"", ""LastNum"", ""BeginStr"", ""EndStr"", ""Remark"", ""GroupCode"", ""Locked"", ""YearTransf"", ""Indicator"","
 + @" ""Template"", ""NumSize"", ""FolioPref"", ""NextFolio"", ""DocSubType"", ""DefESeries"", ""IsDigSerie"", ""SeriesType"","
 + @" ""IsManual"", ""BPLId"", ""IsForCncl"", ""AtDocType"", ""IsElAuth"" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            #region CustomFields

            // Custom field names are appended unquoted after the fixed columns, in the order the
            // CustomFields collection enumerates them.
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<string, object> lEntry in pDo.CustomFields) {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lEntry.Key);
                }
            }

            #endregion

            // Closes the column list before the VALUES part starts.
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            // The fixed placeholders follow the column list above one for one, each named after
            // its column with an @ in front.
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @ObjectCode, @Series,"
 + " @SeriesName, @InitialNum, @NextNumber, @LastNum, @BeginStr, @EndStr, @Remark, @GroupCode, @Locked, @YearTransf, @Indicator,"
 + " @Template, @NumSize, @FolioPref, @NextFolio, @DocSubType, @DefESeries, @IsDigSerie, @SeriesType, @IsManual, @BPLId, @IsForCncl,"
 + " @AtDocType, @IsElAuth");

            #region CustomFields

            // Enumerates the same CustomFields collection as the column list, so each custom
            // placeholder lines up with its custom column.
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<string, object> lEntry in pDo.CustomFields) {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lEntry.Key);
                }
            }

            #endregion

            // Closes the VALUES list, which completes the statement text before any parameter is
            // added.
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            #region Parameter

            // Every fixed column is bound, null values included, whatever Modified or
            // OriginalValues hold, so an insert always writes the full row.
            mSQLInterface.ParameterHinzufuegen("@ObjectCode", pDo.ObjectCode);
            mSQLInterface.ParameterHinzufuegen("@Series", pDo.Series);
            mSQLInterface.ParameterHinzufuegen("@SeriesName", pDo.SeriesName);
            mSQLInterface.ParameterHinzufuegen("@InitialNum", pDo.InitialNum);
            mSQLInterface.ParameterHinzufuegen("@NextNumber", pDo.NextNumber);
            mSQLInterface.ParameterHinzufuegen("@LastNum", pDo.LastNum);
            mSQLInterface.ParameterHinzufuegen("@BeginStr", pDo.BeginStr);
            mSQLInterface.ParameterHinzufuegen("@EndStr", pDo.EndStr);
            mSQLInterface.ParameterHinzufuegen("@Remark", pDo.Remark);
            mSQLInterface.ParameterHinzufuegen("@GroupCode", pDo.GroupCode);
            mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
            mSQLInterface.ParameterHinzufuegen("@YearTransf", pDo.YearTransf);
            mSQLInterface.ParameterHinzufuegen("@Indicator", pDo.Indicator);
            mSQLInterface.ParameterHinzufuegen("@Template", pDo.Template);
            mSQLInterface.ParameterHinzufuegen("@NumSize", pDo.NumSize);
            mSQLInterface.ParameterHinzufuegen("@FolioPref", pDo.FolioPref);
            mSQLInterface.ParameterHinzufuegen("@NextFolio", pDo.NextFolio);
            mSQLInterface.ParameterHinzufuegen("@DocSubType", pDo.DocSubType);
            mSQLInterface.ParameterHinzufuegen("@DefESeries", pDo.DefESeries);
            mSQLInterface.ParameterHinzufuegen("@IsDigSerie", pDo.IsDigSerie);
            mSQLInterface.ParameterHinzufuegen("@SeriesType", pDo.SeriesType);
            mSQLInterface.ParameterHinzufuegen("@IsManual", pDo.IsManual);
            mSQLInterface.ParameterHinzufuegen("@BPLId", pDo.BPLId);
            mSQLInterface.ParameterHinzufuegen("@IsForCncl", pDo.IsForCncl);
            mSQLInterface.ParameterHinzufuegen("@AtDocType", pDo.AtDocType);
            mSQLInterface.ParameterHinzufuegen("@IsElAuth", pDo.IsElAuth);

            #region CustomFields

            // Binds each custom field under @<key>, matching the placeholders appended above.
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<string, object> lEntry in pDo.CustomFields) {
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", lEntry.Key), lEntry.Value);
                }
            }

            #endregion

            #endregion

            // Runs the command assembled above on the shared provider.
            mSQLInterface.SQLBefehlAusfuehren(false);

            // After a successful insert the object counts as stored and unchanged, so a directly
            // following Update does nothing until a field is changed and Modified is set again.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }

        #endregion
    }
}
