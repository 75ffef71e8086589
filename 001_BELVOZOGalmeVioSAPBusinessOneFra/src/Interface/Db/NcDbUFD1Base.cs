/*
 * Reads rows of the UFD1 table into NcDoUFD1 objects and writes them back with INSERT and UPDATE
 * statements, all run through the NiSQLAnbieter passed to the constructor. Every read goes through
 * Select(statement, parameters, custom fields), which runs the query and hands the DataTable to
 * FillDOs. FillDOs finds columns by the "UFD1.X" aliases that the column list produces.
 * Update(pDo) builds a WHERE clause on TableID, FieldID and IndexID and passes it to Update(pDo,
 * where, parameters), which sets only changed columns. Each command first sets SQLAnweisung, then
 * adds parameters, then executes, all on that one shared interface object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    public class NcDbUFD1Base : NcDb
    {
        /// <summary>
        /// Fixed column list for every standard select. Each column is aliased as "UFD1.Name", and
        /// FillDOs reads the DataTable columns under exactly these names. The "UFD1." qualifier
        /// resolves because TABLE_NAME always aliases the table as UFD1.
        /// </summary>
        private static string mALLE_SPALTEN = " UFD1.\"TableID\" AS \"UFD1.TableID\", UFD1.\"FieldID\" AS \"UFD1.FieldID\", UFD1.\"IndexID\" AS \"UFD1.IndexID\", UFD1.\"FldValue\" AS \"UFD1.FldValue\", UFD1.\"Descr\" AS \"UFD1.Descr\", UFD1.\"FldDate\" AS \"UFD1.FldDate\"";
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Prefix zum Tabellennamen
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Tabellenname der Tabelle in der Datenbank
        /// </summary>
        private string mTABLE_NAME = "UFD1";
        /// <summary>
        /// Used only as the alias in TABLE_NAME. Setting TABLE_NAME leaves it unchanged, so the
        /// qualified column list keeps working whatever the physical name or prefix is.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "UFD1";
        /// <summary>
        /// Starts empty and is filled on the first read of STANDARD_SELECT_STATEMENT.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;
        /// <summary>
        /// Konstruktor der Klasse NcDbUFD1Base
        /// </summary>
        /// <param name="pSQLInterface">Datenbankabfragenknoten zur Durchführung der Datenbankabfragen auf dem SQL Server</param>
        public NcDbUFD1Base(NiSQLAnbieter pSQLInterface)
        {
            this.mSQLInterface = pSQLInterface;
        }

        #region "Getter und Setter"
        #region "Variablen"
        public virtual string TABLE_NAME_PREFIX
        {
            get { return this.mTABLE_NAME_PREFIX; }
            set { this.mTABLE_NAME_PREFIX = value; }
        }

        public virtual string TABLE_NAME
        {
            // Gives the FROM clause, not the bare name. For example, prefix "ABC" gives
            // "\"ABCUFD1\" AS UFD1". The UPDATE and INSERT methods build their own quoted name
            // from the fields, without an alias.
            get { return string.Format("\"{0}{1}\" AS {2}", this.mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            // Changes only the physical table name; the alias stays mTABLE_NAME_CLEAN.
            set { this.mTABLE_NAME = value; }
        }

        /// <summary>
        /// Being static and declared with new, this hides the member of the same name in NcDb, so
        /// code in this class uses the UFD1 list.
        /// </summary>
        public static new string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built once and cached. Later changes to TABLE_NAME_PREFIX or TABLE_NAME do not
                // reach this statement, so set them before its first read.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                return mSTANDARD_SELECT_STATEMENT;
            }
        }
        #endregion "Variablen"
        #region "Datenbankobjekte und Zugriff"
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return this.mSQLInterface; }
        }
        #endregion "Datenbankobjekte und Zugriff"
        #endregion "Getter und Setter"

        #region "Methoden"
        #region "Select-Methoden"
        /// <summary>
        /// SQL-Abfrage auf der UFD1 Datenbanktabelle ausführen und die darin enthaltenen Datensätze der UFD1 Datenbanktabelle im Ergebnis-Array zurückgeben.
        /// </summary>
        /// <param name="pSQLStatement">SQL-Abfrage als string</param>
        /// <param name="pParameter">Parameterliste als Dictionary</param>
        /// <param name="pCustomFields">Liste mit Namen der benutzerdefinierten  Felder</param>
        /// <returns> Ergebnis-Array</returns>
        public virtual IList<NcDoUFD1> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoUFD1> lUfd1List = new List<NcDoUFD1>();

            // The statement must be set before the parameters are added. The parameter keys are
            // passed through unchanged, so they must match the placeholders in pSQLStatement, e.g.
            // "@TableID".
            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {

                foreach (KeyValuePair<string, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }

            }


            DataTable dt = mSQLInterface.SQLAbfrageAusfuehren();
            // If the query returns no table, the caller gets an empty list, never null.
            if (dt == null)
            {
                return lUfd1List;
            }

            // Rows read here are marked as coming from the database and as unmodified.
            lUfd1List = FillDOs(dt, true, false, pCustomFields);
            return lUfd1List;
        }


        /// <summary>
        /// Dient zur Erstellung eines Arrays mit UFD1-Objekten aus einem übergenen DataTable.
        /// </summary>
        /// <param name="pDataTable">Datenbestand einer UFD1-Tabelle</param>
        /// <param name="pIsFromDB">Gibt an, ob die Inhalte der UFD1-Objekte aus der Datenbank stammen</param>
        /// <param name="pModified">Gibt an, ob die Inhalte der UFD1-Objekte nachträglich verändert wurde</param>
        /// <param name="pCustomFields">Liste mit Namen der benutzerdefinierten  Felder</param>
        /// <returns>UFD1-Liste</returns>
        public virtual IList<NcDoUFD1> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoUFD1> lUfd1List = new List<NcDoUFD1>();

            // A null table gives an empty list.
            if (pDataTable == null)
            {
                return lUfd1List;
            }
            foreach (DataRow row in pDataTable.Rows)
            {
                NcDoUFD1 lUfd1 = new NcDoUFD1();
                // A null reference, DBNull or empty text all produce null in the object, because
                // DBNull converts to an empty string. An empty string stored in the database
                // therefore also comes back as null.
                if (row["UFD1.TableID"] == null || string.IsNullOrEmpty(row["UFD1.TableID"].ToString()))
                {
                    lUfd1.TableID = null; //nullable
                }
                else
                {
                    lUfd1.TableID = NcCastHelper.ConvertTo<string>(row["UFD1.TableID"], string.Empty);
                }
                if (row["UFD1.FieldID"] == null || string.IsNullOrEmpty(row["UFD1.FieldID"].ToString()))
                {
                    lUfd1.FieldID = null; //nullable
                }
                else
                {
                    // The value goes through double with en-GB number format, so numbers or text
                    // such as "3.0" parse with a dot as the decimal separator. Convert.ToInt32
                    // then rounds to the nearest integer, so "3.0" gives 3.
                    lUfd1.FieldID = Convert.ToInt32(Convert.ToDouble(row["UFD1.FieldID"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (row["UFD1.IndexID"] == null || string.IsNullOrEmpty(row["UFD1.IndexID"].ToString()))
                {
                    lUfd1.IndexID = null; //nullable
                }
                else
                {
                    // Converted the same way as FieldID: through double with en-GB format, then
                    // rounded to int.
                    lUfd1.IndexID = Convert.ToInt32(Convert.ToDouble(row["UFD1.IndexID"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (row["UFD1.FldValue"] == null || string.IsNullOrEmpty(row["UFD1.FldValue"].ToString()))
                {
                    lUfd1.FldValue = null; //nullable
                }
                else
                {
                    lUfd1.FldValue = NcCastHelper.ConvertTo<string>(row["UFD1.FldValue"], string.Empty);
                }
                if (row["UFD1.Descr"] == null || string.IsNullOrEmpty(row["UFD1.Descr"].ToString()))
                {
                    lUfd1.Descr = null; //nullable
                }
                else
                {
                    lUfd1.Descr = NcCastHelper.ConvertTo<string>(row["UFD1.Descr"], string.Empty);
                }
                if (row["UFD1.FldDate"] == null || string.IsNullOrEmpty(row["UFD1.FldDate"].ToString()))
                {
                    lUfd1.FldDate = null; //nullable
                }
                else
                {
                    // The date is parsed from the cell's string form, not taken as a DateTime
                    // value.
                    lUfd1.FldDate = NcDateTimeHelper.ParseExtended((row["UFD1.FldDate"]).ToString());
                }
                if (pCustomFields != null)
                {
                    // Each custom column is looked up by its bare name, which is how
                    // Select(IList<string>) emits it. A name missing from the DataTable makes the
                    // row indexer throw. Values are stored as read, including DBNull.
                    foreach (string lColName in pCustomFields)
                    {
                        lUfd1.CustomFields.Add(lColName, row[lColName]);
                    }
                }
                lUfd1.IsFromDB = pIsFromDB;
                lUfd1.Modified = pModified;
                lUfd1List.Add(lUfd1);
            }
            return lUfd1List;
        }

        /// <summary>
        /// Alle Datensätze der UFD1-Tabelle auswählen
        /// </summary>
        /// <returns>UFD1-Liste</returns>
        public virtual IList<NcDoUFD1> Select()
        {
            // Returns every row with the standard columns only.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Selektiert alle Datensätze der UFD1-Tabelle inklusive der benutzerdefinierten Felder.
        /// </summary>
        /// <param name="pCustomFields">Namensliste mit Spaltennamen der  der benutzerdefinierten Felder</param>
        /// <returns>UFD1-Liste</returns>
        public virtual IList<NcDoUFD1> Select(IList<string> pCustomFields)
        {
            // Example: for ["U_A"] the statement becomes "SELECT <columns> , UFD1.U_A  FROM
            // \"UFD1\" AS UFD1". Custom columns get no alias, so their result column names equal
            // the names FillDOs reads. A null list falls back to the standard statement.
            if (pCustomFields != null)
            {
                string lSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string lColName in pCustomFields)
                {
                    lSQLStatement = string.Format("{0}, UFD1.{1} ", lSQLStatement, lColName);
                }
                lSQLStatement = string.Format("{0} FROM {1}", lSQLStatement, TABLE_NAME);
                return Select(lSQLStatement, null, pCustomFields);
            }
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Anzahl der Datensätze in der UFD1-Tabelle ermitteln
        /// </summary>
        /// <returns>Anzahl der Datensätze in der UFD1-Tabelle</returns>
        public virtual Int32 SelectCount()
        {
            // The table name is built fresh here, not taken from the cached select.
            this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable lDataTable = this.mSQLInterface.SQLAbfrageAusfuehren();
            if (lDataTable == null)
            {
                return 0;
            }
            else
            {
                // The count is the first cell of the first row. If no table comes back, the method
                // returns 0.
                return Convert.ToInt32(lDataTable.Rows[0][0]);
            }
        }
        #endregion "Select-Methoden"
        #region "Update-Methoden"
        /// <summary>
        /// Aktualisiert den Eintrag der UFD1 Tabelle im SAP Business One System. 
        /// </summary>
        /// <param name="pDo">UFD1-Do mit den neuen Einträgen</param>
        /// <param name="pWhereBedingung">Where-Bedingung</param>
        /// <param name="pParameter">Die Parameter, die innerhalb der Where-Bedingung mit Werten gefüllt werden sollen.</param>
        /// <returns>Gibt das übergebene Do zurück mit zurückgesetztem Flag "Modified"</returns>
        public virtual NcDoUFD1 Update(NcDoUFD1 pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // An unmodified object is returned without touching the database.
            if (pDo.Modified == false)
            {
                return pDo;
            }
            // Without original values, fields are compared against an empty object, so every
            // non-null field counts as changed.
            NcDoUFD1 lUfd1OriginalValues = (NcDoUFD1)pDo.OriginalValues ?? new NcDoUFD1();
            // The UPDATE targets the quoted physical name without the UFD1 alias, so the WHERE
            // clause must use unqualified column names.
            string lSQLStatement = string.Format("UPDATE \"{0}\" SET ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);
            // Only non-null fields that differ from the original are set. A field that is null in
            // pDo is skipped, so these branches never write NULL. Each SET item ends with ", ",
            // which is trimmed later.
            if (pDo.TableID != null && !pDo.TableID.Equals(lUfd1OriginalValues.TableID))
            {
                lSQLStatement = string.Format("{0} \"TableID\"=@TableID, ", lSQLStatement, pDo.TableID);
                this.mSQLInterface.ParameterHinzufuegen("@TableID", pDo.TableID);
            }
            if (pDo.FieldID.HasValue)
            {
                if (!pDo.FieldID.Equals(lUfd1OriginalValues.FieldID))
                {
                    lSQLStatement = string.Format("{0} \"FieldID\"=@FieldID, ", lSQLStatement, pDo.FieldID);
                    this.mSQLInterface.ParameterHinzufuegen("@FieldID", pDo.FieldID);
                }
            }
            if (pDo.IndexID.HasValue)
            {
                if (!pDo.IndexID.Equals(lUfd1OriginalValues.IndexID))
                {
                    lSQLStatement = string.Format("{0} \"IndexID\"=@IndexID, ", lSQLStatement, pDo.IndexID);
                    this.mSQLInterface.ParameterHinzufuegen("@IndexID", pDo.IndexID);
                }
            }
            if (pDo.FldValue != null && !pDo.FldValue.Equals(lUfd1OriginalValues.FldValue))
            {
                lSQLStatement = string.Format("{0} \"FldValue\"=@FldValue, ", lSQLStatement, pDo.FldValue);
                this.mSQLInterface.ParameterHinzufuegen("@FldValue", pDo.FldValue);
            }
            if (pDo.Descr != null && !pDo.Descr.Equals(lUfd1OriginalValues.Descr))
            {
                lSQLStatement = string.Format("{0} \"Descr\"=@Descr, ", lSQLStatement, pDo.Descr);
                this.mSQLInterface.ParameterHinzufuegen("@Descr", pDo.Descr);
            }
            if (pDo.FldDate.HasValue)
            {
                if (!pDo.FldDate.Equals(lUfd1OriginalValues.FldDate))
                {
                    lSQLStatement = string.Format("{0} \"FldDate\"=@FldDate, ", lSQLStatement, pDo.FldDate);
                    this.mSQLInterface.ParameterHinzufuegen("@FldDate", pDo.FldDate);
                }
            }
            // Custom fields are always written, whether changed or not. Their names are unquoted,
            // and each binds to a parameter named "@" plus the key.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    lSQLStatement = string.Format("{0} {1}=@{1}, ", lSQLStatement, item.Key);
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", item.Key), item.Value);
                }
            }
            // If no SET item was added, the statement still ends in "SET " with no ", ". In that
            // case nothing runs, no parameters were added, and pDo stays Modified.
            if (lSQLStatement.LastIndexOf(", ") > 0)
            {
                // Cuts off the last ", " and appends the WHERE text. Example: "UPDATE \"UFD1\" SET
                // \"Descr\"=@Descr" followed by " WHERE …".
                lSQLStatement = lSQLStatement.Substring(0, lSQLStatement.LastIndexOf(", "));
                lSQLStatement = string.Format("{0} {1}", lSQLStatement, pWhereBedingung);

                this.mSQLInterface.SQLAnweisung = lSQLStatement;
                // The WHERE parameters are added to the same interface after the SET parameters,
                // so their names must not clash with @TableID, @FieldID and the others.
                if (pParameter != null)
                {

                    foreach (KeyValuePair<string, object> pair in pParameter)
                    {
                        this.mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                    }

                }

                this.mSQLInterface.SQLBefehlAusfuehren();
                // Modified is cleared only after the command has been executed.
                pDo.Modified = false;
                return pDo;
            }
            else
            {
                return pDo;
            }

        }

        /// <summary>
        /// Aktualisiert den Eintrag der UFD1 Tabelle im SAP Business One System. 
        /// </summary>
        /// <param name="pDo">UFD1-Do mit den neuen Einträgen</param>
        /// <returns> Gibt das übergebene Do zurück mit zurückgesetztem Flag "Modified"</returns>
        public virtual NcDoUFD1 Update(NcDoUFD1 pDo)
        {
            IDictionary<string, object> lWhereParameterValue = new Dictionary<string, object>();
            NcDoUFD1 lUfd1OriginalValues = null;
            // Without original values the object's current key values are used to find the row.
            if (pDo.OriginalValues == null)
            {
                lUfd1OriginalValues = pDo;
            }
            else
            {
                lUfd1OriginalValues = (NcDoUFD1)pDo.OriginalValues;
            }
            string lWhereBedingung = " WHERE ";
            // The "@Where" names keep these key parameters apart from the SET parameters of the
            // same name that the other overload adds.
            lWhereBedingung = string.Format("{0} \"TableID\"=@WhereTableID AND ", lWhereBedingung);
            lWhereParameterValue.Add("@WhereTableID", lUfd1OriginalValues.TableID);
            lWhereBedingung = string.Format("{0} \"FieldID\"=@WhereFieldID AND ", lWhereBedingung);
            lWhereParameterValue.Add("@WhereFieldID", lUfd1OriginalValues.FieldID);
            lWhereBedingung = string.Format("{0} \"IndexID\"=@WhereIndexID AND ", lWhereBedingung);
            lWhereParameterValue.Add("@WhereIndexID", lUfd1OriginalValues.IndexID);
            // Removes the trailing "AND ", leaving " WHERE  \"TableID\"=@WhereTableID AND
            // \"FieldID\"=@WhereFieldID AND  \"IndexID\"=@WhereIndexID ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));
            return Update(pDo, lWhereBedingung, lWhereParameterValue);
        }
        #endregion "Update-Methoden"

        #region "Insert-Methoden"
        /// <summary>
        /// Einfügen eines neuen Datensatzes in die UFD1-Tabelle
        /// </summary>
        /// <param name="pDo">UFD1-Do das in der Datenbank hinzugefügt werden soll.</param>
        /// <returns> Gibt das übergebene Do zurück mit gesetztem Flag "IsFromDB"</returns>
        public virtual NcDoUFD1 Insert(NcDoUFD1 pDo)
        {
            // The statement is assembled directly in SQLAnweisung: first the column list, then the
            // closing bracket, then the VALUES list. Custom fields are appended in both lists by
            // walking the same CustomFields collection, so each custom column gets a matching
            // "@Key" placeholder.
            this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\", \"FldDate\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, item.Key);
                }
            }
            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
            this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, "Values ( @TableID, @FieldID, @IndexID, @FldValue, @Descr, @FldDate");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, item.Key);
                }
            }
            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);

            // All six standard columns are bound every time, including null values, unlike Update,
            // which binds only changed fields.
            this.mSQLInterface.ParameterHinzufuegen("@TableID", pDo.TableID);
            this.mSQLInterface.ParameterHinzufuegen("@FieldID", pDo.FieldID);
            this.mSQLInterface.ParameterHinzufuegen("@IndexID", pDo.IndexID);
            this.mSQLInterface.ParameterHinzufuegen("@FldValue", pDo.FldValue);
            this.mSQLInterface.ParameterHinzufuegen("@Descr", pDo.Descr);
            this.mSQLInterface.ParameterHinzufuegen("@FldDate", pDo.FldDate);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", item.Key), item.Value);
                }
            }
            this.mSQLInterface.SQLBefehlAusfuehren();
            // After execution the object counts as stored and unmodified, so a later Update
            // without changes does nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
        #endregion "Insert-Methoden"

        #endregion "Methoden"

    }
}
