/*
 * Maps rows of the @NCITEMCROSS user table to NcDoNCITEMCROSS objects and writes them back. Every
 * method builds SQL text, registers its parameters on the one NiSQLAnbieter given to the
 * constructor, and runs it there. Calls on one instance therefore share that provider's statement
 * and parameter state. Reads go through Select(string, ...), which executes the query and hands
 * the DataTable to FillDOs; the other Select overloads only compose the query text. Update
 * compares against OriginalValues to build a SET clause of changed fields, and Insert writes all
 * five standard columns plus any custom fields.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using System;
    using System.Collections.Generic;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
    using System.Data;

    /// <summary>
    /// Beschreibung: Diese Klasse behandelt sämtliche Datenbankoperationen (kombiniert Zugriffe über ADO.NET und DIAPI).
    ///               Sie speichert keinerlei Informationen.
    ///               Für Informationen auf die im Moment zugegriffen wird, gibt es weitere Klassen im Interface.Do Namespace.
    /// </summary>
    public class NcDbNCITEMCROSSBase : NcDb
    {
        #region Instanzvariablen

        /// <summary>
        /// Diese Komponente nimmt Anfragen entgegen und leitet sie auf die Richtige Datenbank-Schnittstelle weiter
        /// </summary>
        private NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// Prepended to the raw table name in TABLE_NAME and in the UPDATE and INSERT targets, but
        /// never to the alias.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";

        /// <summary>
        /// Raw table name including the @ sign; wherever a statement names the table, it is quoted
        /// together with the prefix.
        /// </summary>
        private string mTABLE_NAME = "@NCITEMCROSS";

        /// <summary>
        /// Alias under which the table appears in FROM clauses; ALLE_SPALTEN and the custom column
        /// list qualify every column with it, so the two must match.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMCROSS";

        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT; it stays empty until that property is first read.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        #endregion Instanzvariablen

        /// <summary>
        /// Standardkonstruktor für diese Klasse, damit diese instanziert werden kann.
        /// </summary>
        /// <param name="pSQLInterface">Ein eindeutiger Bezeichner, der dem Anwendungsfall entspricht</param>
        public NcDbNCITEMCROSSBase(NiSQLAnbieter pSQLInterface)
        {
            // Kept for the object's lifetime and reused by every query and command of this
            // instance.
            this.mSQLInterface = pSQLInterface;
        }

        #region Properties

        /// <summary>
        /// Tabellenpräfix, welches bei der Ermittlung des Namens verwendet wird.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public virtual string TABLE_NAME_PREFIX
        {
            get { return this.mTABLE_NAME_PREFIX; }
            // Changing the prefix after STANDARD_SELECT_STATEMENT has been read does not alter the
            // cached statement.
            set { this.mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// Tabellenname, welcher in den Statements verwendet werden soll.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "string")]
        public virtual string TABLE_NAME
        {
            // Returns the quoted, prefixed name with its alias: with an empty prefix the result is
            // "@NCITEMCROSS" AS NCITEMCROSS, quotes included, and with prefix X it is
            // "X@NCITEMCROSS" AS NCITEMCROSS.
            get { return string.Format("\"{0}{1}\" AS {2}", this.mTABLE_NAME_PREFIX, this.mTABLE_NAME, this.mTABLE_NAME_CLEAN); }
            // The setter replaces only the raw name; reading the property back yields the quoted,
            // aliased form rather than the value set, and the alias stays NCITEMCROSS.
            set { this.mTABLE_NAME = value; }
        }

        /// <summary>
        /// Each column is qualified by the NCITEMCROSS alias and renamed to
        /// NCITEMCROSS.&lt;column&gt;, which are exactly the keys FillDOs reads from each DataRow.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMCROSS.\"Code\" AS \"NCITEMCROSS.Code\", NCITEMCROSS.\"Name\" AS \"NCITEMCROSS.Name\"" +
                                              ", NCITEMCROSS.\"U_ItemPlatformCode\" AS \"NCITEMCROSS.U_ItemPlatformCode\", NCITEMCROSS.\"U_CrossItemCode\" AS \"NCITEMCROSS.U_CrossItemCode\"" +
                                              ", NCITEMCROSS.\"U_CrossType\" AS \"NCITEMCROSS.U_CrossType\"";

        /// <summary>
        /// Static, so every instance uses the same column list whatever its prefix.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        /// <summary>
        /// Immer gleich startender Abfragestring, welcher bereits Auswahl der Spalten und From enthält
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built on first read from ALLE_SPALTEN and TABLE_NAME, then reused; later changes
                // to TABLE_NAME or TABLE_NAME_PREFIX are not reflected.
                if (string.IsNullOrEmpty(this.mSTANDARD_SELECT_STATEMENT))
                {
                    // With an empty prefix this gives SELECT <ALLE_SPALTEN> FROM "@NCITEMCROSS" AS
                    // NCITEMCROSS.
                    this.mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, this.TABLE_NAME);
                }
                return this.mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Diese Komponente nimmt Anfragen entgegen und leitet sie auf die Richtige Datenbank-Schnittstelle weiter
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return this.mSQLInterface; }
        }

        #endregion Properties

        #region Methoden

        /// <summary>
        /// Erstellt anhand des übergebenen SQl-Statements ein Do-Objekt, welches alle in der Abfrage befindlichen Werte enthält.
        /// </summary>
        /// <param name="pSQLStatement">Zu verwendendes SQL-Statement</param>
        /// <param name="pParameter">Parameter welche im SQL verwendet werden sollen</param>
        /// <returns>Ergebnis-Objekt</returns>
        public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            // Starts empty, so a null result from the provider yields an empty list rather than
            // null.
            IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> dos = new List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS>();

            // The statement is assigned to the shared provider first, then the parameters are
            // added, and the query runs with both.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> parameter in pParameter)
                {
                    // Keys are handed to the provider unchanged and must match the placeholder
                    // names used in pSQLStatement.
                    mSQLInterface.ParameterHinzufuegen(parameter.Key, parameter.Value);
                }
            }

            DataTable tempReader = this.mSQLInterface.SQLAbfrageAusfuehren();
            if (tempReader == null)
            {
                return dos;
            }

            // Rows read here are marked IsFromDB = true and Modified = false, and pCustomFields
            // names the extra columns to copy into CustomFields.
            dos = this.FillDOs(tempReader, true, false, pCustomFields);

            return dos;
        }

        /// <summary>
        /// Turns each DataRow into a new NcDoNCITEMCROSS, in row order, and copies the caller's
        /// IsFromDB and Modified flags onto every object. The table must contain the five
        /// NCITEMCROSS.&lt;column&gt; aliases and every name in pCustomFields, because each is read
        /// by name.
        /// </summary>
        public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> dos = new List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS>();
            // A null table gives an empty list, never null.
            if (pDataTable == null)
            {
                return dos;
            }

            foreach (DataRow tempReaderRow in pDataTable.Rows)
            {
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS tempNcDoNCITEMCROSS = new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS();

                // A null cell and a cell whose text is empty both become null; a DBNull cell also
                // ends up here because its ToString() is empty. As a result, an empty-string Code
                // and a missing Code read back the same.
                if (tempReaderRow["NCITEMCROSS.Code"] == null || string.IsNullOrEmpty(tempReaderRow["NCITEMCROSS.Code"].ToString()))
                {
                    tempNcDoNCITEMCROSS.Code = null;
                }
                else
                { 
                    // A non-empty cell is converted by ConvertTo<string>, with string.Empty as the
                    // fallback.
                    tempNcDoNCITEMCROSS.Code = NcCastHelper.ConvertTo<string>(tempReaderRow["NCITEMCROSS.Code"], string.Empty);
                }

                // Name, U_ItemPlatformCode, U_CrossItemCode and U_CrossType follow the same
                // null-or-empty rule as Code.
                if (tempReaderRow["NCITEMCROSS.Name"] == null || string.IsNullOrEmpty(tempReaderRow["NCITEMCROSS.Name"].ToString()))
                {
                    tempNcDoNCITEMCROSS.Name = null;
                }
                else
                { 
                    tempNcDoNCITEMCROSS.Name = NcCastHelper.ConvertTo<string>(tempReaderRow["NCITEMCROSS.Name"], string.Empty);
                }

                if (tempReaderRow["NCITEMCROSS.U_ItemPlatformCode"] == null || string.IsNullOrEmpty(tempReaderRow["NCITEMCROSS.U_ItemPlatformCode"].ToString()))
                {
                    tempNcDoNCITEMCROSS.UItemPlatformCode = null;
                }
                else
                { 
                    tempNcDoNCITEMCROSS.UItemPlatformCode = NcCastHelper.ConvertTo<string>(tempReaderRow["NCITEMCROSS.U_ItemPlatformCode"], string.Empty);
                }

                if (tempReaderRow["NCITEMCROSS.U_CrossItemCode"] == null || string.IsNullOrEmpty(tempReaderRow["NCITEMCROSS.U_CrossItemCode"].ToString()))
                {
                    tempNcDoNCITEMCROSS.UCrossItemCode = null;
                }
                else
                { 
                    tempNcDoNCITEMCROSS.UCrossItemCode = NcCastHelper.ConvertTo<string>(tempReaderRow["NCITEMCROSS.U_CrossItemCode"], string.Empty);
                }

                if (tempReaderRow["NCITEMCROSS.U_CrossType"] == null || string.IsNullOrEmpty(tempReaderRow["NCITEMCROSS.U_CrossType"].ToString()))
                {
                    tempNcDoNCITEMCROSS.UCrossType = null;
                }
                else
                { 
                    tempNcDoNCITEMCROSS.UCrossType = NcCastHelper.ConvertTo<string>(tempReaderRow["NCITEMCROSS.U_CrossType"], string.Empty);
                }

                if (pCustomFields != null)
                {
                    foreach (String field in pCustomFields)
                    {
                        // Custom values are stored as the raw cell object, DBNull included,
                        // without the empty-to-null conversion, under the name exactly as passed.
                        tempNcDoNCITEMCROSS.CustomFields.Add(field, tempReaderRow[field]);
                    }
                }
                tempNcDoNCITEMCROSS.IsFromDB = pIsFromDB;
                tempNcDoNCITEMCROSS.Modified = pModified;
                dos.Add(tempNcDoNCITEMCROSS);
            }

            return dos;
        }

        /// <summary>
        /// Liefert sämlicher in der Tabelle vorhandenen Werte.
        /// </summary>
        /// <returns></returns>
        public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> Select()
        {
            // Same as Select(null): the cached standard statement, with no parameters and no
            // custom fields.
            return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Liefert sämlicher in der Tabelle vorhandenen Werte.
        /// </summary>
        /// <returns></returns>
        public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS> Select(IList<string> pCustomFields)
        {
            // A non-null list takes the custom path even when it is empty; only null falls back to
            // the cached statement.
            if (pCustomFields != null)
            {
                // Custom columns are appended with the NCITEMCROSS qualifier but without quoting.
                // The FROM clause below uses TABLE_NAME, which declares the alias NCITEMCROSS.
                string sqlSelect = string.Format("SELECT {0} ", ALLE_SPALTEN);

                foreach (string field in pCustomFields)
                {
                    // Example: fields U_A and U_B produce SELECT <ALLE_SPALTEN> , NCITEMCROSS.U_A
                    // , NCITEMCROSS.U_B followed by the FROM clause.
                    sqlSelect = string.Format("{0}, NCITEMCROSS.{1} ", sqlSelect, field);
                }

                // The alias NCITEMCROSS used in ALLE_SPALTEN and in the custom columns is
                // declared by TABLE_NAME.
                sqlSelect = string.Format("{0} FROM {1}", sqlSelect, this.TABLE_NAME);

                // The same list is passed on, so FillDOs reads each custom column by that name.
                return this.Select(sqlSelect, null, pCustomFields);
            }
            else
            {
                return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Ermittelt die Anzahl an vorhandenen Datensätzen in der aktuellen Tabelle.
        /// </summary>
        /// <returns></returns>
        public virtual int SelectCount()
        {
            // Counts through the aliased TABLE_NAME, so the prefix applies here too.
            this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", this.TABLE_NAME);
            DataTable reader = this.mSQLInterface.SQLAbfrageAusfuehren();
            if (reader == null)
            {
                // A null result counts as zero rows.
                return 0;
            }

            // Takes the first cell of the first row, the Anzahl column, and converts it to int.
            return System.Convert.ToInt32(reader.Rows[0][0]);
        }

        /// <summary>
        /// Aktualisiert alle geänderten Werte in der aktuellen Tabelle.
        /// </summary>
        /// <returns></returns>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // An unmodified DO is returned as it is, and nothing is sent to the database.
            if (!pDo.Modified)
            {
                return pDo; // Datensatz wurde nicht geändert
            }

            // Without OriginalValues every non-null field counts as changed and is written.
            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS tempDoOrig = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS)pDo.OriginalValues ?? new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS(); // Originalwert aus der Datenbank

            // The target is the quoted, prefixed name without alias, for example "@NCITEMCROSS"
            // with an empty prefix; each SET fragment below is appended with a trailing ", ".
            string sql = string.Format("UPDATE \"{0}\" SET ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

            // A field enters SET only when it is non-null and differs from the stored value, so
            // null fields are left out and never written. Its parameter is registered on the
            // provider immediately, before the statement text is assigned.
            if (pDo.Code != null && !pDo.Code.Equals(tempDoOrig.Code))
            {
                sql = string.Format("{0} \"Code\"=@Code, ", sql, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }

            if (pDo.Name != null && !pDo.Name.Equals(tempDoOrig.Name))
            {
                sql = string.Format("{0} \"Name\"=@Name, ", sql, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }

            if (pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(tempDoOrig.UItemPlatformCode))
            {
                sql = string.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", sql, pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            }

            if (pDo.UCrossItemCode != null && !pDo.UCrossItemCode.Equals(tempDoOrig.UCrossItemCode))
            {
                sql = string.Format("{0} \"U_CrossItemCode\"=@UCrossItemCode, ", sql, pDo.UCrossItemCode);
                mSQLInterface.ParameterHinzufuegen("@UCrossItemCode", pDo.UCrossItemCode);
            }

            if (pDo.UCrossType != null && !pDo.UCrossType.Equals(tempDoOrig.UCrossType))
            {
                sql = string.Format("{0} \"U_CrossType\"=@UCrossType, ", sql, pDo.UCrossType);
                mSQLInterface.ParameterHinzufuegen("@UCrossType", pDo.UCrossType);
            }

            // Every custom field is written on each update, without comparison; its column is
            // named unquoted by the key, with a parameter @<key>.
            if (pDo.CustomFields != null)
            {
                foreach (var field in pDo.CustomFields)
                {
                    sql = string.Format("{0} {1}=@{1}, ", sql, field.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", field.Key), field.Value);
                }
            }

            // When no fragment was appended the text contains no ", ", so LastIndexOf returns -1
            // and nothing is executed; Modified stays true in that case.
            if (sql.LastIndexOf(", ") <= 0)
            {
                return pDo; //niks zu tun
            }

            // Cuts the trailing ", " of the last fragment. Example with only Name changed: UPDATE
            // "@NCITEMCROSS" SET  "Name"=@Name, followed by the WHERE clause.
            sql = sql.Substring(0, sql.LastIndexOf(", "));
            // pWhereBedingung is appended as written and must bring its own WHERE keyword; an
            // empty string leaves the UPDATE without a row filter.
            sql = string.Format("{0} {1}", sql, pWhereBedingung);

            this.mSQLInterface.SQLAnweisung = sql;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> parameter in pParameter)
                {
                    // WHERE parameters go onto the same provider after the SET parameters already
                    // registered above.
                    this.mSQLInterface.ParameterHinzufuegen(parameter.Key, parameter.Value);
                }
            }

            // Modified is cleared only after execution; IsFromDB is left as it was.
            this.mSQLInterface.SQLBefehlAusfuehren();

            pDo.Modified = false;
            return pDo;
        }

        /// <summary>
        /// Updates the row identified by its stored Code: the WHERE clause matches the Code from
        /// OriginalValues, or pDo's own Code when there is none.
        /// </summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS pDo)
        {
            string where = " WHERE ";
            Dictionary<string, object> param = new Dictionary<string, object>();
            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS tempDoOrig = null;
            if (pDo.OriginalValues == null)
            {
                tempDoOrig = pDo;
            }
            else
            {
                tempDoOrig = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS)pDo.OriginalValues;
            }

            where = string.Format("{0} \"Code\"=@WhereCode AND ", where);
            // The original Code is registered as "@WhereCode", apart from the SET clause's "@Code"
            // that carries a changed Code.
            param.Add("@WhereCode", tempDoOrig.Code);
            where = where.Substring(0, where.LastIndexOf("AND "));
            // The finished clause reads WHERE "Code"=@WhereCode, with the trailing AND cut off.
            return this.Update(pDo, where, param);
        }

        /// <summary>
        /// Legt ein neuen Datensatz mit den Werten des übergebenen Do-Objektes an.
        /// </summary>
        /// <param name="pDo"></param>
        /// <returns></returns>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS Insert(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMCROSS pDo)
        {
            // Inserts use the prefixed table name without alias. Custom field names are appended
            // unquoted, in dictionary order.
            this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CrossItemCode\", \"U_CrossType\" ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

            // Custom column names are appended unquoted after the five standard columns. This pass
            // and the two below walk CustomFields in the same order, so columns, placeholders and
            // parameters stay paired.
            if (pDo.CustomFields != null)
            {
                foreach (var field in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, field.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // Placeholders follow in the same order as the column list.
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UCrossItemCode, @UCrossType");

            if (pDo.CustomFields != null)
            {
                foreach (var field in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, field.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // All five standard values are bound even when null, unlike Update, which skips null
            // fields.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);

            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);

            mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);

            mSQLInterface.ParameterHinzufuegen("@UCrossItemCode", pDo.UCrossItemCode);

            mSQLInterface.ParameterHinzufuegen("@UCrossType", pDo.UCrossType);

            if (pDo.CustomFields != null)
            {
                foreach (var field in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", field.Key), field.Value);
                }
            }

            this.mSQLInterface.SQLBefehlAusfuehren();

            // After execution the DO counts as stored and unchanged, so a following Update with no
            // changes sends nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }

        #endregion Methoden
    }
}
