/*
 * Maps rows of the NCPLATFORM table to NcDoNCPLATFORM objects and writes such objects back. Every
 * query and command is staged on the one SQL interface given to the constructor: a method sets the
 * statement text, adds named parameters, then runs it, so calls through one interface must not
 * interleave. The SELECT paths read columns through the "NCPLATFORM.x" aliases of ALLE_SPALTEN and
 * pass the rows to FillDOs, which flags the objects as loaded and unmodified. Update writes only
 * changed non-null fields plus every custom field, while Insert always sends all three fixed
 * columns; both clear Modified, which Update checks before it builds any SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Diese ist die Datenbankklasse ("Data Access Object") für die Datenbanktabelle "NCPLATFORM".<br />
    /// Es sollen nur System und Programmintern genutzte Felder / Spalten angelegt werden.
    /// </summary>
    /// <version>3.15.000</version>
    public class NcDbNCPLATFORMBase : NcDb
    {
        #region Attribute

        /// <summary>
        /// Enthält alle Spalten der Datenbanktabelle NCPLATFORM
        /// </summary>
        private static String mALLE_SPALTEN = " NCPLATFORM.\"Code\" AS \"NCPLATFORM.Code\", " 
            + "NCPLATFORM.\"Name\" AS \"NCPLATFORM.Name\", " 
            + "NCPLATFORM.\"U_Type\" AS \"NCPLATFORM.U_Type\"";

        /// <summary>
        /// Set once by the constructor and used by every method; statement text and parameters
        /// collect on it between a method's setup and its execute call.
        /// </summary>
        private NiSQLAnbieter mSQLInterface = null;

        /// <summary>
        /// Empty by default. It is placed straight before the table name inside the same double
        /// quotes with no separator added, so a prefix must carry its own trailing dot, e.g.
        /// "CompanyDB." gives "CompanyDB.@NCPLATFORM".
        /// </summary>
        private String mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Update and Insert use the bare name behind TABLE_NAME_PREFIX; the SELECT paths add
        /// the alias as well.
        /// </summary>
        private String mTABLE_NAME = "@NCPLATFORM";
        /// <summary>
        /// Used as the table alias in TABLE_NAME, so it must match the "NCPLATFORM." qualifier
        /// written into ALLE_SPALTEN and into the custom columns of Select(IList).
        /// </summary>
        private String mTABLE_NAME_CLEAN = "NCPLATFORM";
        /// <summary>
        /// Stays empty until STANDARD_SELECT_STATEMENT first builds the text and caches it here.
        /// </summary>
        private String mSTANDARD_SELECT_STATEMENT = string.Empty;
        #endregion

        #region Konstruktor
        /// <summary>
        /// Konstruktor.<para/>
        /// <para>
        /// Erwartet als Parameter das für den Datenbankzugriff zuständige SQL Interface
        /// </para>
        /// </summary>
        /// <param name="pSQLInterface">Das für den Datenbankzugriff zuständige SQL Interface</param>
        public NcDbNCPLATFORMBase(NiSQLAnbieter pSQLInterface)
        {
            // There is no null check, so a null interface only fails when a method first uses it.
            mSQLInterface = pSQLInterface;
        }
        #endregion

        #region Eigenschaften

        /// <summary>
        /// Das Präfix der Datenbanktabelle (bspw. bei Company DB Tabellen das Präfix "CompanyDB."<br/>
        /// Die Angabe des Datenbank Präfix ist Optional (Bei Company DB Tabellen muss es angegeben sein).
        /// </summary>
        public virtual String TABLE_NAME_PREFIX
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

        /// <summary>
        /// Der aktuell genutzte Tabellenname mit dem Bereinigten "AS" Tabellen Alias.
        /// </summary>
        public virtual String TABLE_NAME
        {
            get
            {
                // With the default empty prefix this yields "\"@NCPLATFORM\" AS NCPLATFORM".
                return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                // Replaces only the bare name. The alias stays NCPLATFORM and Insert and Update
                // pick up the new name, but an already cached STANDARD_SELECT_STATEMENT keeps the
                // old one.
                mTABLE_NAME = value;
            }
        }

        /// <summary>
        /// Enthält alle Spalten der Datenbanktabelle NCPLATFORM.
        /// </summary>
        public static String ALLE_SPALTEN
        {
            get
            {
                return mALLE_SPALTEN;
            }
        }

        /// <summary>
        /// Der Standard SELECT Befehl der Datenbank Entität. Es werden alle Tabellen
        /// Spalten mit "AS" Spaltenalias selektiert (sind für alle entsprechenden, bei SELECT
        /// Operationen mit eigenen SQL Befehlen, qualifizierten Operationen u. Filter (Where Bedingungen) etc. vorgesehen)
        /// </summary>
        public virtual String STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built on first read and then reused, so TABLE_NAME_PREFIX or TABLE_NAME must be
                // set before the first read to take effect here.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }

                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// SQL Interface für den Datenbankzugriff
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }

        #endregion
        #region Methods
        /// <summary>
        ///  Für Tabelle NCPLATFORM
        /// </summary>
        public virtual IList<NcDoNCPLATFORM> Select(String pSQLStatement, Dictionary<string, Object> pParameter, IList<String> pCustomFields)
        {
            // Returned empty, never null, when the query gives no table.
            IList<NcDoNCPLATFORM> lDOs = new List<NcDoNCPLATFORM>();

            // The pParameter keys are passed on unchanged, so they must include the "@" used in
            // the statement text, as the other methods here do.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lItem.Key, lItem.Value);
                }
            }

            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lDataTable == null)
            {
                return lDOs;
            }

            // Rows read from the database are flagged IsFromDB=true and Modified=false.
            lDOs = FillDOs(lDataTable, true, false, pCustomFields);

            return lDOs;
        }
        /// <summary>
        /// Builds one new object per row, and a null table gives an empty list. Columns are read by
        /// their "NCPLATFORM.x" aliases, so the table must come from a statement built on
        /// ALLE_SPALTEN. pIsFromDB and pModified are copied onto every object.
        /// </summary>
        public virtual IList<NcDoNCPLATFORM> FillDOs(DataTable pDataTable, Boolean pIsFromDB, Boolean pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCPLATFORM> lDOs = new List<NcDoNCPLATFORM>();

            if (pDataTable == null)
            {
                return lDOs;
            }

            foreach (DataRow lRow in pDataTable.Rows)
            {
                NcDoNCPLATFORM lDo = new NcDoNCPLATFORM();

                // A null or empty cell, including DBNull whose ToString is empty, becomes null
                // rather than "".
                if (lRow["NCPLATFORM.Code"] == null || string.IsNullOrEmpty(lRow["NCPLATFORM.Code"].ToString()))
                {
                    lDo.Code = null;
                }
                else
                {
                    lDo.Code = NcCastHelper.ConvertTo<string>(lRow["NCPLATFORM.Code"], string.Empty);
                }

                if (lRow["NCPLATFORM.Name"] == null || string.IsNullOrEmpty(lRow["NCPLATFORM.Name"].ToString()))
                {
                    lDo.Name = null;
                }
                else
                {
                    lDo.Name = NcCastHelper.ConvertTo<string>(lRow["NCPLATFORM.Name"], string.Empty);
                }

                if (lRow["NCPLATFORM.U_Type"] == null || string.IsNullOrEmpty(lRow["NCPLATFORM.U_Type"].ToString()))
                {
                    lDo.UType = null;
                }
                else
                {
                    // The cell is read as a double using the en-GB number format, which has a dot
                    // as decimal separator, and is then converted to an int, so "3.0" becomes 3.
                    // Convert.ToInt32 rounds halves to even, so 2.5 gives 2.
                    lDo.UType = Convert.ToInt32(Convert.ToDouble(lRow["NCPLATFORM.U_Type"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (pCustomFields != null)
                {
                    foreach (String lCustomField in pCustomFields)
                    {
                        // Custom columns are read by their bare name, because Select(IList)
                        // selects them without an alias. The raw value is kept, so a database null
                        // stays DBNull.Value.
                        lDo.CustomFields.Add(lCustomField, lRow[lCustomField]);
                    }
                }

                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;

                lDOs.Add(lDo);
            }

            return lDOs;
        }

        /// <summary>
        /// Loads every row with no filter and no custom fields.
        /// </summary>
        public virtual IList<NcDoNCPLATFORM> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Führt ein Select Statement über alle Spalten (*) der Tabelle NCPLATFORM und der ausgewählten Custom Felder aus.
        /// </summary>
        public virtual IList<NcDoNCPLATFORM> Select(IList<String> pCustomFields)
        {
            // Each name is appended unquoted after "NCPLATFORM.", so ["U_Extra"] gives "SELECT
            // <columns> , NCPLATFORM.U_Extra  FROM ...". A null list falls back to the cached
            // standard statement, while an empty list builds the same columns afresh.
            if (pCustomFields != null)
            {
                string lSQLSelect = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (String lCustomField in pCustomFields)
                {
                    lSQLSelect = string.Format("{0}, NCPLATFORM.{1} ", lSQLSelect, lCustomField);
                }
                lSQLSelect = string.Format("{0} FROM {1}", lSQLSelect, TABLE_NAME);
                return Select(lSQLSelect, null, pCustomFields);
            }
            else
            {
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        public virtual int SelectCount()
        {
            // The count is read from the first cell of the first row, and a null table gives 0.
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lDataTable == null)
            {
                return 0;
            }
            return Convert.ToInt32(lDataTable.Rows[0][0]);
        }


        /// <summary>
        /// Für Tabelle NCPLATFORM
        /// </summary>
        public virtual NcDoNCPLATFORM Update(NcDoNCPLATFORM pDo, String pWhereBedingung, IDictionary<string, Object> pParameter)
        {
            // An unmodified object comes back untouched, and no SQL or parameter is staged.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Cast to the table's own type; without stored OriginalValues every non-null field is
            // treated as changed.
            NcDoNCPLATFORM lOriginalValues = (NcDoNCPLATFORM)pDo.OriginalValues ?? new NcDoNCPLATFORM();
            // The target is the prefixed bare name with no alias, e.g. "UPDATE \"@NCPLATFORM\" SET
            // ".
            String lSQL = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // A null field is skipped, so this method never writes NULL into a column. A field
            // equal to its original is skipped too.
            if (pDo.Code != null && !pDo.Code.Equals(lOriginalValues.Code))
            {
                lSQL = string.Format("{0} \"Code\"=@Code, ", lSQL, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(lOriginalValues.Name))
            {
                lSQL = string.Format("{0} \"Name\"=@Name, ", lSQL, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            // For example, 3 against an original 3 is skipped, while 3 against an original with no
            // UType is written.
            if (pDo.UType != null)
            {
                if (!pDo.UType.Equals(lOriginalValues.UType))
                {
                    lSQL = string.Format("{0} \"U_Type\"=@UType, ", lSQL, pDo.UType);
                    mSQLInterface.ParameterHinzufuegen("@UType", pDo.UType);
                }
            }
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, Object> customField in pDo.CustomFields)
                {
                    lSQL = string.Format("{0} {1}=@{1}, ", lSQL, customField.Key);
                    // The parameter is added as "@name", matching the SQL text; every
                    // custom field is written whether it changed or not.
                    mSQLInterface.ParameterHinzufuegen("@" + customField.Key, customField.Value);
                }
            }

            // The "UPDATE ... SET " head holds no ", ", so finding none means no column was added.
            // The method then returns without executing anything, and Modified stays true.
            if (lSQL.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }
            // Drops the final ", ", so " \"Name\"=@Name, " ends as " \"Name\"=@Name" before the
            // WHERE text is appended.
            lSQL = lSQL.Substring(0, lSQL.LastIndexOf(", "));

            // pWhereBedingung must bring its own WHERE keyword. An empty string leaves the UPDATE
            // without a filter, so it applies to every row.
            lSQL = string.Format("{0} {1}", lSQL, pWhereBedingung);

            mSQLInterface.SQLAnweisung = lSQL;

            // The WHERE parameters are added after the SET parameters. A filter on the old key
            // therefore needs a name other than "@Code", as Update(pDo) does with "@OriginalCode".
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lItem.Key, lItem.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // Only Modified is reset; OriginalValues is left as it was.
            pDo.Modified = false;

            return pDo;
        }

        /// <summary>
        /// Für Tabelle NCPLATFORM
        /// </summary>
        public virtual NcDoNCPLATFORM Update(NcDoNCPLATFORM pDo)
        {
            // Builds a WHERE on the key Code from the stored original, so a changed Code still
            // finds its row. Original "P1" and new "P2" give SET "Code"=@Code WHERE
            // "Code"=@OriginalCode, with @Code="P2" and @OriginalCode="P1".
            String lWhereBedingung = " WHERE ";
            IDictionary<string, Object> lParameter = new Dictionary<string, Object>();
            NcDoNCPLATFORM lOriginalValues = null;

            // Without stored originals, the current Code serves as the key. The three-argument
            // Update then compares against an empty object and writes every non-null field.
            if (pDo.OriginalValues == null)
            {
                lOriginalValues = pDo;
            }
            else
            {
                lOriginalValues = (NcDoNCPLATFORM)pDo.OriginalValues;
            }

            lWhereBedingung = string.Format("{0} \"Code\"=@OriginalCode AND ", lWhereBedingung);
            lParameter.Add("@OriginalCode", lOriginalValues.Code);

            // Cuts off the trailing "AND " and leaves " WHERE  \"Code\"=@OriginalCode ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));

            return Update(pDo, lWhereBedingung, lParameter);
        }

        /// <summary>
        /// Für Tabelle NCPLATFORM
        /// </summary>
        public virtual NcDoNCPLATFORM Insert(NcDoNCPLATFORM pDo)
        {
            // Unlike Update, this always sends all three fixed columns, null or not. Custom field
            // names are appended unquoted, in the same order, to both the column list and the
            // placeholder list.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_Type\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            // With one custom field "U_X" the finished text is "INSERT INTO \"@NCPLATFORM\" (
            // \"Code\", \"Name\", \"U_Type\" , U_X)  Values ( @Code, @Name, @UType, @U_X) ".
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UType");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UType", pDo.UType);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // Marks the object as stored and unmodified. OriginalValues is not set here, so a
            // later Update(pDo) uses the current Code as the key.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
        #endregion
    }
}
