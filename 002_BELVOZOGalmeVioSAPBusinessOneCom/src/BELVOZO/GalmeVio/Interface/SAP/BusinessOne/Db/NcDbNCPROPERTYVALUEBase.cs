/*
 * Maps rows of a user table to property-value data objects and writes such objects back, all
 * through one SQL provider handed in at construction. Reads go through Select: it sets the
 * statement and parameters on the provider, runs the query and passes the resulting DataTable to
 * FillDOs. The other Select overloads only differ in the statement they pass. Update and Insert
 * build their statement text, register named parameters on the same provider, execute, and then
 * reset the object's Modified flag. Statement text and parameters live on that shared provider, so
 * the steps of one operation must not interleave with another's on the same instance.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;

namespace BELVOZO.GalmeVio.Interface.SAP.BusinessOne.Db
{
    /// <summary>
    /// Stellt die Basis-DB-Klasse für NCPROPERTYVALUE bereit.
    /// </summary>
    public class NcDbNCPROPERTYVALUEBase : NcDb
    {
        /// <summary>
        /// Every query and command in this class sets its statement and parameters on this one
        /// provider object.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// TableName Prefix ("Blank" für diesen Typ)
        ///</summary>
        private String mTABLE_NAME_PREFIX = "";

        /// <summary>
        /// TableName (ohne Prefix)
        ///</summary>
        private String mTABLE_NAME = "@NCPROPERTYVALUE";

        /// <summary>
        /// TableName (ohne Prefix), native               
        ///</summary>
        private String mTABLE_NAME_CLEAN = "NCPROPERTYVALUE";
        
        /// <summary>
        /// alle möglichen Spalten als String
        /// </summary>
        private static String mALLE_SPALTEN = " NCPROPERTYVALUE.\"Code\" AS \"NCPROPERTYVALUE.Code\", NCPROPERTYVALUE.\"Name\" AS \"NCPROPERTYVALUE.Name\", NCPROPERTYVALUE.\"U_PropertyCode\" AS \"NCPROPERTYVALUE.U_PropertyCode\", NCPROPERTYVALUE.\"U_Order\" AS \"NCPROPERTYVALUE.U_Order\"";

        /// <summary>
        /// Standard-Select
        /// </summary>
        private String mSTANDARD_SELECT_STATEMENT = String.Empty;
        
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pSQLInterface"></param>
        public NcDbNCPROPERTYVALUEBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }
        #region Property-Deklaration

        /// <summary>
        /// TableName Prefix ("Blank" für diesen Typ)
        ///</summary>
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
        /// Aufgelöster TableName
        ///</summary>
        public virtual String TABLE_NAME
        {
            get
            {
                // Builds the quoted, aliased table reference; with an empty prefix it yields
                // "\"@NCPROPERTYVALUE\" AS NCPROPERTYVALUE", and that alias is what the column
                // list in ALLE_SPALTEN qualifies its columns with.
                return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                // The setter replaces only the unprefixed name, not the formatted string the
                // getter returns, so a read after a set gives quotes, prefix and alias around the
                // new value.
                mTABLE_NAME = value;
            }
        }
        /// <summary>
        /// String mit alle Spalten für das Select-Statement
        /// </summary>
        public static String ALLE_SPALTEN
        {
            get
            {
                return mALLE_SPALTEN;
            }
        }

        /// <summary>
        /// Standard-Select als BasisStatement
        /// </summary>
        public virtual String STANDARD_SELECT_STATEMENT
        {
            get
            {
                // The statement is built on first read and then cached, so a TABLE_NAME_PREFIX or
                // TABLE_NAME change made afterwards does not reach it; the custom-field Select and
                // SelectCount read TABLE_NAME on each call and do see such a change.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }

                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Ruft eine Referenz auf den verwendetten SQL-Anbieter ab.
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }
        #endregion

        /// <summary>
        /// Führt die SQLAnweisung mit den enthaltenen Parametern aus und erstellt 
        /// die entsprechenden DOs aus dem DataTable.
        /// </summary>
        /// <param name="pSQLStatement">SQL-Statement</param>
        /// <param name="pParameter">Parameter, optional</param>
        /// <param name="pCustomFields">Alle angeforderte CustomFields</param>
        /// <returns>Liste mit DOs</returns>
        public virtual IList<NcDoNCPROPERTYVALUE> Select(String pSQLStatement, Dictionary<String, Object> pParameter, IList<String> pCustomFields)
        {
            IList<NcDoNCPROPERTYVALUE> erg = new List<NcDoNCPROPERTYVALUE>();

            // The statement is assigned first, then every caller parameter is added under its key,
            // and only then is the query run.
            this.mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<String, Object> parameter in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(parameter.Key, parameter.Value);

                }
            }

            DataTable dt = this.mSQLInterface.SQLAbfrageAusfuehren();

            // When the provider returns no table, an empty list comes back rather than null, so
            // callers can iterate the result without a check.
            if (dt == null)
            {
                return erg;
            }

            // Loaded objects are marked as coming from the database and unmodified, which lets
            // Update skip them until a property setter changes one again.
            erg = FillDOs(dt, true, false, pCustomFields);

            return erg;
        }

        /// <summary>
        /// Erstellt für jede Zeile des übergebenen DataTable ein entsprechendes DO, füllt das jeweilige DO 
        /// mit den Inhalten und erstellt anschließend eine Liste, die alle DOs enthält
        /// </summary>
        /// <param name="pDataTable">DataTable</param>
        /// <returns>Liste mit Dos</returns>
        public virtual IList<NcDoNCPROPERTYVALUE> FillDOs(DataTable pDataTable, Boolean pIsFromDB, Boolean pModified, IList<String> pCustomFields)
        {
            IList<NcDoNCPROPERTYVALUE> erg = new List<NcDoNCPROPERTYVALUE>();

            if (pDataTable == null)
            {
                return erg;
            }

            foreach (DataRow dr in pDataTable.Rows)
            {
                NcDoNCPROPERTYVALUE tempDo = new NcDoNCPROPERTYVALUE();

                // A DBNull cell turns into an empty string through ToString, so both database NULL
                // and empty text end up as a null property; only non-empty values go through the
                // cast helper.
                if (dr["NCPROPERTYVALUE.Code"] == null || String.IsNullOrEmpty(dr["NCPROPERTYVALUE.Code"].ToString()))
                {
                    tempDo.Code = null;
                }
                else
                {
                    tempDo.Code = NcCastHelper.ConvertTo<String>(dr["NCPROPERTYVALUE.Code"], String.Empty);
                }
                if (dr["NCPROPERTYVALUE.Name"] == null || String.IsNullOrEmpty(dr["NCPROPERTYVALUE.Name"].ToString()))
                {
                    tempDo.Name = null;
                }
                else
                {
                    tempDo.Name = NcCastHelper.ConvertTo<String>(dr["NCPROPERTYVALUE.Name"], String.Empty);
                }
                if (dr["NCPROPERTYVALUE.U_PropertyCode"] == null || String.IsNullOrEmpty(dr["NCPROPERTYVALUE.U_PropertyCode"].ToString()))
                {
                    tempDo.UPropertyCode = null;
                }
                else
                {
                    tempDo.UPropertyCode = NcCastHelper.ConvertTo<String>(dr["NCPROPERTYVALUE.U_PropertyCode"], String.Empty);
                }
                if (dr["NCPROPERTYVALUE.U_Order"] == null || String.IsNullOrEmpty(dr["NCPROPERTYVALUE.U_Order"].ToString()))
                {
                    tempDo.UOrder = null;
                }
                else
                {
                    // The order value is parsed as a double with en-GB number format and then
                    // converted to int, so a stored 3.0 becomes 3; Convert.ToInt32 on a double
                    // rounds to the nearest integer with halves going to the even neighbour, so
                    // 2.5 becomes 2.
                    tempDo.UOrder = Convert.ToInt32(Convert.ToDouble(dr["NCPROPERTYVALUE.U_Order"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (pCustomFields != null)
                {
                    foreach (String customField in pCustomFields)
                    {
                        // Each custom field is read from the result column with exactly that name,
                        // so every name must match a DataTable column; the same name listed twice
                        // makes Dictionary.Add throw.
                        tempDo.CustomFields.Add(customField, dr[customField]);
                    }
                }

                // The flags are set after all property assignments because each setter marks the
                // object Modified; setting them last leaves the object in the state the caller
                // asked for.
                tempDo.IsFromDB = pIsFromDB;
                tempDo.Modified = pModified;
                erg.Add(tempDo);
            }

            return erg;
        }

        /// <summary>
        /// Selektiert alle Daten und gibt die Ergebnisse als Liste von DOs zurück.
        /// </summary>
        /// <returns>alle DOs</returns>
        public virtual IList<NcDoNCPROPERTYVALUE> Select()
        {
           return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Selektiert alle Daten und gibt die Ergebnisse als Liste von DOs zurück.
        /// </summary>
        /// <param name="pCustomFields">Benutzerdefinierte Spalten</param>
        /// <returns>alle DOs</returns>
        public virtual IList<NcDoNCPROPERTYVALUE> Select(IList<String> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // Trace with the list ["U_X"]: the loop appends ", NCPROPERTYVALUE.U_X " after the
                // fixed columns and the text ends "FROM \"@NCPROPERTYVALUE\" AS NCPROPERTYVALUE";
                // the names go in unquoted and are passed on so FillDOs reads the same columns.
                String statement = String.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (String customField in pCustomFields)
                {
                    statement = String.Format("{0}, NCPROPERTYVALUE.{1} ", statement, customField);
                }
                statement = String.Format("{0} FROM {1}", statement, TABLE_NAME);
                
                return this.Select(statement, null, pCustomFields);
            }
           // A null list falls back to the cached standard statement, while an empty list takes
           // the branch above and yields only the standard columns.
           return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Ermittelt die Anzahl der vorhandenen Datensätze.
        /// </summary>
        /// <returns>Anzahl</returns>
        public virtual int SelectCount()
        {
            // Counts all rows of the resolved table and reads the count from the first cell of the
            // result, not by the alias Anzahl.
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();

            if (dataTable == null)
            {
                return 0;
            }
            return Convert.ToInt32(dataTable.Rows[0][0]);
        }

        /// <summary>
        /// Aktualisiert den Datensatz im dazugehörigen DO. Die Where-Bedingung und der Wert der Parameter 
        /// werden von den  jeweiligen Benutzern festgelegt.
        /// </summary>
        /// <param name="pDo">Do-Instanz</param>
        /// <param name="pWhereBedingung">Where-Bedingung (exkl. Where)</param>
        /// <param name="pParameter">Statement-Parameter</param>
        /// <returns></returns>
        public virtual NcDoNCPROPERTYVALUE  Update(NcDoNCPROPERTYVALUE  pDo, String pWhereBedingung, IDictionary<String, Object> pParameter)
        {
            // An unmodified object is returned without any database access.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // OriginalValues is the state each property is compared against; when it is null,
            // every non-null property counts as changed.
            NcDoNCPROPERTYVALUE origDo = (NcDoNCPROPERTYVALUE)pDo.OriginalValues;

            // Each changed column appends "col=@param, " and registers its parameter on the
            // provider at once, so parameters are added before the statement text is assigned.
            String sqlAnweisung = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // A null property is left out entirely, so this path never writes NULL to a column;
            // the key is bound as @SetCode so it does not clash with the @Code that Update(pDo)
            // uses in the WHERE clause to find the row by its original code.
            if (pDo.Code != null && (origDo == null || !pDo.Code.Equals(origDo.Code)))
            {
                sqlAnweisung = String.Format("{0} \"Code\"=@SetCode, ", sqlAnweisung, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@SetCode", pDo.Code);
            }
            if (pDo.Name != null && (origDo == null || !pDo.Name.Equals(origDo.Name)))
            {
                sqlAnweisung = String.Format("{0} \"Name\"=@Name, ", sqlAnweisung, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UPropertyCode != null && (origDo == null || !pDo.UPropertyCode.Equals(origDo.UPropertyCode)))
            {
                sqlAnweisung = String.Format("{0} \"U_PropertyCode\"=@UPropertyCode, ", sqlAnweisung, pDo.UPropertyCode);
                mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode);
            }
            if (pDo.UOrder != null && (origDo == null || !pDo.UOrder.Equals(origDo.UOrder)))
            {
                sqlAnweisung = String.Format("{0} \"U_Order\"=@UOrder, ", sqlAnweisung, pDo.UOrder);
                mSQLInterface.ParameterHinzufuegen("@UOrder", pDo.UOrder);
            }


            // Custom fields are written on every update, changed or not, with the key used both as
            // unquoted column name and as parameter name.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    sqlAnweisung = String.Format("{0} {1}=@{1}, ", sqlAnweisung, customField.Key);
                    mSQLInterface.ParameterHinzufuegen("@" + customField.Key, customField.Value);
                }
            }

            // The starting text "UPDATE \"@NCPROPERTYVALUE\" SET " contains no ", ", so
            // LastIndexOf returns -1 when nothing was appended; the object is then returned as is
            // and its Modified flag stays true.
            if (sqlAnweisung.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }

            // Cutting at the last ", " turns "SET \"Name\"=@Name, " into "SET \"Name\"=@Name"; the
            // caller's condition is appended as given, and Update(pDo) passes one that already
            // starts with WHERE.
            sqlAnweisung = sqlAnweisung.Substring(0, sqlAnweisung.LastIndexOf(", "));
            sqlAnweisung = String.Format("{0} {1}", sqlAnweisung, pWhereBedingung);

            mSQLInterface.SQLAnweisung = sqlAnweisung;

            // The caller's WHERE parameters are added after the SET parameters, on the same
            // provider.
            if (pParameter != null)
            {
                foreach (KeyValuePair<String, Object> parameter in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(parameter.Key, parameter.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);
            // Modified is reset only after the command has run, so if execution throws, the flag
            // stays true.
            pDo.Modified = false;
            return pDo;
        }

        /// <summary>
        /// Aktualisiert alle zum DO zugehörigen Datensätze.
        /// </summary>
        /// <param name="pDo">Do-Instanz</param>
        /// <returns></returns>
        public virtual NcDoNCPROPERTYVALUE Update(NcDoNCPROPERTYVALUE pDo)
        {
            String whereBedingung = " WHERE ";
            IDictionary<String, Object> parameter = new Dictionary<String, Object>();
            NcDoNCPROPERTYVALUE whereDo = null;

            // The row is located by the original code when one is kept, so a changed Code still
            // updates the row stored under its old code; without OriginalValues the current code
            // is used.
            if (pDo.OriginalValues == null)
            {
                whereDo = pDo;
            }
            else
            {
                whereDo = (NcDoNCPROPERTYVALUE)pDo.OriginalValues;
            }

            whereBedingung = String.Format("{0} \"Code\"=@Code AND ", whereBedingung);
                        parameter.Add("@Code", whereDo.Code);
            

            // Trace: " WHERE " becomes " WHERE  \"Code\"=@Code AND ", and cutting before the last
            // "AND " leaves " WHERE  \"Code\"=@Code ".
            whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));

            return this.Update(pDo, whereBedingung, parameter);
        }

        /// <summary>
        /// Fügt aus den gefüllten Werten des Dos einen neuen Datensatz ein.
        /// </summary>
        /// <param name="pDo"></param>
        /// <returns>DO, nach dem der Datensatz in die DB eingefügt wurde.</returns>
        public virtual NcDoNCPROPERTYVALUE Insert(NcDoNCPROPERTYVALUE pDo)
        {
            // Custom fields are appended in dictionary order after the fixed columns, and the
            // VALUES list enumerates the same dictionary again; with one field U_X the result
            // reads "\"U_Order\" , U_X)  Values ( @Code, @Name, @UPropertyCode, @UOrder, @U_X) ",
            // so columns and placeholders line up.
            mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_PropertyCode\", \"U_Order\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UPropertyCode, @UOrder");

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // All four fixed values are bound even when null; unlike Update, nothing is skipped
            // here.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode);
            mSQLInterface.ParameterHinzufuegen("@UOrder", pDo.UOrder);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<String, Object> customField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", customField.Key), customField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);
            // After the insert the object counts as a stored, unchanged row, so Update skips it
            // until a setter marks it modified again.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }
    }
}
