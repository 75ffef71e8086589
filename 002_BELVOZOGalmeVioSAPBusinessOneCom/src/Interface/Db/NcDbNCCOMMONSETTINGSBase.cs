/*
 * Reads and writes rows of the NCCOMMONSETTINGS user table (Code, Name, U_Value plus optional
 * custom columns) through an injected NiSQLAnbieter and maps them to NcDoNCCOMMONSETTINGS objects.
 * Each query sets the provider's SQLAnweisung and adds parameters with ParameterHinzufuegen. It
 * then runs SQLAbfrageAusfuehren for reads or SQLBefehlAusfuehren for writes, so the one provider
 * instance is state shared by every method. The Select overloads build or take a statement and
 * hand the resulting DataTable to FillDOs, which depends on the column aliases in ALLE_SPALTEN.
 * Update(pDo) derives a WHERE clause from the original Code and delegates to the general Update,
 * which writes changed non-null fields and all custom fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Detailierte Erläuterung siehe Klassenbeschreibung NcDb
    /// </summary>
    public class NcDbNCCOMMONSETTINGSBase : NcDb
    {
        /// <summary>
        /// Provider passed to the constructor; every method writes its statement and parameters
        /// onto this same object before executing.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// Placed directly before the table name inside the quoted identifier in TABLE_NAME, Update
        /// and Insert.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCCOMMONSETTINGS";
        private string mTABLE_NAME_CLEAN = "NCCOMMONSETTINGS";

        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        /// <summary>
        /// Each alias has the form "NCCOMMONSETTINGS.Column", which is exactly the key FillDOs
        /// reads from the DataRow, so an alias changed here must be changed there too.
        /// </summary>
        private static string mALLE_SPALTEN = " NCCOMMONSETTINGS.\"Code\" AS \"NCCOMMONSETTINGS.Code\", NCCOMMONSETTINGS.\"Name\" AS \"NCCOMMONSETTINGS.Name\", NCCOMMONSETTINGS.\"U_Value\" AS \"NCCOMMONSETTINGS.U_Value\"";

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NcDbNCCOMMONSETTINGSBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        /// <summary>
        /// siehe Klassenbeschreibung NcDb
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// siehe Klassenbeschreibung NcDb
        /// </summary>
        public virtual string TABLE_NAME
        {
            get
            {
                // With prefix "T" this yields "\"T@NCCOMMONSETTINGS\" AS NCCOMMONSETTINGS"; the
                // alias lets the NCCOMMONSETTINGS-qualified columns in ALLE_SPALTEN resolve. The
                // setter replaces only the unaliased name, and the alias stays mTABLE_NAME_CLEAN.
                return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// All Spalten, die per Standard in den SELECT Statements ausgegeben werden
        /// </summary>
        /// <remarks>Can be use for partial queries</remarks>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }


        /// <summary>
        /// Property: Standard Select Statement
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built on first read and then cached, so later changes to TABLE_NAME_PREFIX or
                // TABLE_NAME do not alter a statement that has already been built.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}",
                        ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Property: SQL-Interface
        /// </summary>
        /// <returns>
        /// aktuelle SQL-Interface
        /// </returns>
        public virtual NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }

        /// <summary>
        /// Liefert eine Liste von Datenobjekten \ref NCCOMMONSETTINGS (NcDoNCCOMMONSETTINGS) entsprechend des Select-Statements
        /// </summary>
        /// <param name="pSQLStatement">
        /// gültiges SQL-Standard-Statements
        /// </param>
        /// <param name="pParameter">
        /// Liste der Parameter
        /// </param>
        /// <returns>
        /// Liste der Datenobjekte
        /// </returns>
        public virtual IList<NcDoNCCOMMONSETTINGS> Select(string pSQLStatement, Dictionary<string, object> pParameter,
            IList<string> pCustomFields)
        {

            IList<NcDoNCCOMMONSETTINGS> ergList = new List<NcDoNCCOMMONSETTINGS>();

            // The statement is set before parameters are added and before execution, the order
            // every method in this class follows.
            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> loItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(loItem.Key, loItem.Value);
                }
            }
            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();

            // A null result gives an empty list, never null, so callers can iterate without a
            // check.
            if (dt == null)
            {
                return ergList;
            }

            // Rows loaded here are flagged as coming from the database and unmodified (IsFromDB
            // true, Modified false).
            ergList = FillDOs(dt, true, false, pCustomFields);

            return ergList;
        }

        /// <summary>
        /// Hilfsmethode zum Füllen der Datenobjekte
        /// </summary>
        /// <param name="pDataTable">
        /// Tabelle, welche die Werte enthalten
        /// </param>
        /// <param name="pIsFromDB">
        /// <value>true</value>, falls die Daten aus der Datenhaltung kommen
        /// </param>
        /// <param name="pModified">
        /// <value>true</value>, falls die Daten als geändert gekennzeichnet werden sollen
        /// </param>
        /// <returns>
        /// gefüllte Liste der Datenobjekte
        /// </returns>
        public virtual IList<NcDoNCCOMMONSETTINGS> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified,
            IList<string> pCustomFields)
        {
            IList<NcDoNCCOMMONSETTINGS> ergList = new List<NcDoNCCOMMONSETTINGS>();
            // A null table also gives an empty list rather than null.
            if (pDataTable == null)
            {
                return ergList;
            }

            foreach (DataRow loRow in pDataTable.Rows)
            {
                NcDoNCCOMMONSETTINGS loDO = new NcDoNCCOMMONSETTINGS();

                // Both DBNull and an empty string become null, so a stored empty string reads back
                // as null; the same rule applies to Name and U_Value below.
                if (loRow["NCCOMMONSETTINGS.Code"] == DBNull.Value || String.IsNullOrEmpty(loRow["NCCOMMONSETTINGS.Code"].ToString()))
                {
                    loDO.Code = null;
                }
                else
                {
                    loDO.Code = NcCastHelper.ConvertTo<string>(loRow["NCCOMMONSETTINGS.Code"], string.Empty);
                }
                if (loRow["NCCOMMONSETTINGS.Name"] == DBNull.Value || String.IsNullOrEmpty(loRow["NCCOMMONSETTINGS.Name"].ToString()))
                {
                    loDO.Name = null;
                }
                else
                {
                    loDO.Name = NcCastHelper.ConvertTo<string>(loRow["NCCOMMONSETTINGS.Name"], string.Empty);
                }
                if (loRow["NCCOMMONSETTINGS.U_Value"] == DBNull.Value || String.IsNullOrEmpty(loRow["NCCOMMONSETTINGS.U_Value"].ToString()))
                {
                    loDO.UValue = null;
                }
                else
                {
                    loDO.UValue = NcCastHelper.ConvertTo<string>(loRow["NCCOMMONSETTINGS.U_Value"], string.Empty);
                }
                if (pCustomFields != null)
                {
                    foreach (string customField in pCustomFields)
                    {
                        // Each custom field is read by its exact column name, so the row must
                        // contain a column with that name. A database NULL is stored as
                        // DBNull.Value, not converted.
                        loDO.CustomFields.Add(customField, loRow[customField]);
                    }
                }
                loDO.IsFromDB = pIsFromDB;
                loDO.Modified = pModified;
                ergList.Add(loDO);
            }
            return ergList;
        }

        /// <summary>
        /// Liefert eine Liste von allen Datenobjekten \ref NCCOMMONSETTINGS
        /// </summary>
        /// <returns>
        /// Liste der Datenobjekte
        /// </returns>
        public virtual IList<NcDoNCCOMMONSETTINGS> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Liefert eine Liste von allen Datenobjekten \ref NCCOMMONSETTINGS
        /// </summary>
        /// <param name="pCustomFields">
        /// Liste der benutzerdefinierten Felder
        /// </param>
        /// <returns>
        /// Liste der Datenobjekte
        /// </returns>
        public virtual IList<NcDoNCCOMMONSETTINGS> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // For custom fields ["U_A"] the finished statement is "SELECT <ALLE_SPALTEN> ,
                // NCCOMMONSETTINGS.U_A  FROM <TABLE_NAME>". An empty list yields the standard
                // columns, but the statement is not the cached one.
                string lsSelect = string.Format(@"SELECT {0} ", ALLE_SPALTEN);

                foreach (string customField in pCustomFields)
                {
                    lsSelect = string.Format(@"{0}, NCCOMMONSETTINGS.{1} ", lsSelect, customField);
                }
                lsSelect = string.Format(@"{0} FROM {1}", lsSelect, TABLE_NAME);

                return Select(lsSelect, null, pCustomFields);
            }
            else
            {
                // A null list falls back to the cached standard statement with no custom fields.
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Liefert die Anzahl der Datensätze
        /// </summary>
        /// <returns>
        /// Anzahl der DS
        /// </returns>
        public virtual int SelectCount()
        {
            // Counts every row of the table; no parameters are added.
            mSQLInterface.SQLAnweisung = string.Format(@"SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();

            if (dt == null)
            {
                return 0;
            }

            // The count is taken from the first cell of the first row of the result.
            return Convert.ToInt32(dt.Rows[0][0]);
        }




        /// <summary>
        /// Änderungen an Daten (im Datenobjekt \ref NCCOMMONSETTINGS) in DB übernehmen.
        /// </summary>
        /// <param name="pDo">
        /// Datenobjekt welches geändert werden soll
        /// </param>
        /// <param name="pWhereBedingung">
        /// where Bedingung
        /// </param>
        /// <param name="pParameter">
        /// benötigte Parameter
        /// </param>
        /// <returns>
        /// geändertes Datenobjekt wiederum als Rückgabewert
        /// </returns>
        public virtual NcDoNCCOMMONSETTINGS Update(NcDoNCCOMMONSETTINGS pDo, string pWhereBedingung,
            IDictionary<string, object> pParameter)
        {
            // An object not marked as modified is returned as is, and no SQL is run.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without original values, each non-null field is compared against a freshly created
            // object instead.
            NcDoNCCOMMONSETTINGS loAlt = (NcDoNCCOMMONSETTINGS)pDo.OriginalValues ?? new NcDoNCCOMMONSETTINGS();

            string lsUpdateStatement = string.Format(@"UPDATE ""{0}{1}"" SET ", mTABLE_NAME_PREFIX, mTABLE_NAME_PREFIX + mTABLE_NAME);

            //--- Code ---
            if (pDo.Code != null && !pDo.Code.Equals(loAlt.Code))
            {
                // The SET value uses @SetCode so it does not clash with @Code, which Update(pDo)
                // binds to the old key in the WHERE clause. A null field is skipped, so this
                // method never sets a column to NULL; the same holds for Name and U_Value.
                lsUpdateStatement = string.Format(@"{0} ""Code""=@SetCode, ", lsUpdateStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@SetCode", pDo.Code);
            }
            //----------

            //--- Name ---
            if (pDo.Name != null && !pDo.Name.Equals(loAlt.Name))
            {
                lsUpdateStatement = string.Format(@"{0} ""Name""=@Name, ", lsUpdateStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            //----------

            //--- U_Value ---
            if (pDo.UValue != null && !pDo.UValue.Equals(loAlt.UValue))
            {
                lsUpdateStatement = string.Format(@"{0} ""U_Value""=@UValue, ", lsUpdateStatement, pDo.UValue);
                mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
            }
            //----------

            if (pDo.CustomFields != null)
            {
                // Custom fields are added to the SET list on every call, whether or not their
                // values changed.
                foreach (KeyValuePair<string, object> loItem in pDo.CustomFields)
                {
                    lsUpdateStatement = string.Format(@"{0} {1}=@{1}, ", lsUpdateStatement,
                        loItem.Key);
                    mSQLInterface.ParameterHinzufuegen(@"@" + loItem.Key, loItem.Value);
                }
            }
            // If no ", " is found, no SET entry was added. The method returns without executing,
            // and Modified stays true.
            if (lsUpdateStatement.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }

            //entfernt das letzte Komma aus dem Statement und erzeugt das Update-Statement
            lsUpdateStatement = lsUpdateStatement.Substring(0, lsUpdateStatement.LastIndexOf(", "));
            // The caller's clause is appended verbatim after the trailing comma is removed. For
            // example, "... \"Name\"=@Name" becomes "... \"Name\"=@Name  WHERE  \"Code\"=@Code ".
            lsUpdateStatement = string.Format("{0} {1}", lsUpdateStatement, pWhereBedingung);

            mSQLInterface.SQLAnweisung = lsUpdateStatement;

            // Parameters for the WHERE clause are added after those for the SET list.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> loItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(loItem.Key, loItem.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // Modified is reset only after the command has run, so a call that throws leaves the
            // object still marked as modified.
            pDo.Modified = false;

            return pDo;
        }


        /// <summary>
        /// Änderungen an Daten (im Datenobjekt \ref NCCOMMONSETTINGS) in DB übernehmen.
        /// </summary>
        /// <param name="pDo">
        /// Datenobjekt welches geändert werden soll
        /// </param>
        /// <returns>
        /// geändertes Datenobjekt wiederum als Rückgabewert
        /// </returns>
        public virtual NcDoNCCOMMONSETTINGS Update(NcDoNCCOMMONSETTINGS pDo)
        {
            string lsWhereCondition = " WHERE ";

            IDictionary<string, object> loParameter = new Dictionary<string, object>();

            NcDoNCCOMMONSETTINGS loAlt = null;

            // Without original values, the object itself is used, so the WHERE clause matches on
            // its current Code. Otherwise a changed Code still finds the row by its old key.
            if (pDo.OriginalValues == null)
            {
                loAlt = pDo;
            }
            else
            {
                loAlt = (NcDoNCCOMMONSETTINGS)pDo.OriginalValues;
            }

            lsWhereCondition = string.Format("{0} \"Code\"=@Code AND ", lsWhereCondition);
            loParameter.Add("@Code", loAlt.Code);

            // This removes the trailing "AND ", so " WHERE  \"Code\"=@Code AND " becomes " WHERE
            // \"Code\"=@Code ".
            lsWhereCondition = lsWhereCondition.Substring(0, lsWhereCondition.LastIndexOf("AND "));

            return Update(pDo, lsWhereCondition, loParameter);
        }


        /// <summary>
        /// DS speichern
        /// </summary>
        /// <param name="pDo">
        /// zu speicherndes DS
        /// </param>
        /// <returns>
        /// gespeichertes DS
        /// </returns>
        public virtual NcDoNCCOMMONSETTINGS Insert(NcDoNCCOMMONSETTINGS pDo)
        {
            // The fixed column list always contains Code, Name and U_Value; custom columns are
            // appended after them.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}{1}\" (  \"Code\", \"Name\", \"U_Value\" ", mTABLE_NAME_PREFIX, mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> loItem in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, loItem.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.SQLAnweisung = string.Format(@"{0} {1}", mSQLInterface.SQLAnweisung, @"Values ( @Code, @Name, @UValue");

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> loItem in pDo.CustomFields)
                {
                    // Both loops walk the same unchanged dictionary, so the custom columns and
                    // their @-parameters come out in the same order and stay aligned.
                    mSQLInterface.SQLAnweisung = string.Format(@"{0}, @{1}", mSQLInterface.SQLAnweisung, loItem.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);

            // The three values are passed on as given, including null, with no comparison to
            // original values.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> loItem in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(@"@" + loItem.Key, loItem.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // After a successful insert the object counts as loaded from the database and
            // unmodified, so a later Update without changes runs no SQL.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
    }
}
