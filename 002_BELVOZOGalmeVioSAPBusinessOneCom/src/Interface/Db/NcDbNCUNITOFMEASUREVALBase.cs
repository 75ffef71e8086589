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
    /// Data access for the user-defined table of values per unit of measure; every command runs
    /// through the one shared SQL interface, so statement and parameters are set on it right before
    /// each execution.
    /// </summary>
    public class NcDbNCUNITOFMEASUREVALBase : NcDb
    {

            // Aktuelles SQL Interface
        NiSQLAnbieter mSQLInterface;

            // Benutzer definierte Tabelle
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// The leading @ is part of the stored table name; INSERT and UPDATE quote this name, while
        /// SELECT uses the prefixed name with the alias below.
        /// </summary>
        private string mTABLE_NAME = "@NCUNITOFMEASUREVAL";

            // Name der Tabelle ohne @
        private string mTABLE_NAME_CLEAN = "NCUNITOFMEASUREVAL";

            // Standard Select Statement
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

            // Alle Spalten der Tabelle.
        private static string mALLE_SPALTEN = " " +
                    "NCUNITOFMEASUREVAL.\"Code\" AS \"NCUNITOFMEASUREVAL.Code\", " +
                    "NCUNITOFMEASUREVAL.\"Name\" AS \"NCUNITOFMEASUREVAL.Name\", " +
                    "NCUNITOFMEASUREVAL.\"U_UnitOfMeasureCode\" AS \"NCUNITOFMEASUREVAL.U_UnitOfMeasureCode\", " +
                    "NCUNITOFMEASUREVAL.\"U_Value\" AS \"NCUNITOFMEASUREVAL.U_Value\"";

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pSQLInterface">SQL Interface</param>
        public NcDbNCUNITOFMEASUREVALBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        /// <summary>
        /// Tabellenprefix
        /// </summary>
        virtual public string TABLE_NAME_PREFIX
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
        /// Tabellennamen as NCUNITOFMEASUREVAL.
        /// </summary>
        virtual public string TABLE_NAME
        {
            get
            {
                // The alias without @ lets the column list write NCUNITOFMEASUREVAL."Code"; with
                // prefix "X" this yields "X@NCUNITOFMEASUREVAL" AS NCUNITOFMEASUREVAL.
                return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                // The setter replaces only the name inside the quotes, not the alias, so column
                // references keep working.
                mTABLE_NAME = value;
            }
        }

        /// <summary>
        /// Alle Spalten der Tabelle.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get
            {
                return mALLE_SPALTEN;
            }
        }

        /// <summary>
        /// Das STANDARD SELECT STATEMENT.
        /// </summary>
        virtual public string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built once on first read; changing the prefix or table name afterwards does not
                // affect the cached statement.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Die Sicht auf das SQL Interface.
        /// </summary>
        virtual public NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }

        #region CRUD

        /// <summary>
        /// Führt ein Select auf die Datenbank mit den angegebenen Parametern aus.
        /// </summary>
        /// <param name="pSQLStatement">SQL Statement.</param>
        /// <param name="pParameter">Parameter für das SQL Statement.</param>
        /// <param name="pCustomFields">Custom Felder, die mit gelesen werden sollen.</param>
        /// <returns>Eine Liste mit NcDoNCUNITOFMEASUREVAL</returns>
        virtual public IList<NcDoNCUNITOFMEASUREVAL> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCUNITOFMEASUREVAL> ret = new List<NcDoNCUNITOFMEASUREVAL>();

            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
                foreach (KeyValuePair<string, object> pair in pParameter)
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);

            // A null result is treated as no rows, so callers get an empty list rather than null.
            DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();

            if (dataTable == null) return ret;

            ret = FillDOs(dataTable, true, false, pCustomFields);

            return ret;
        }

            /// <summary>
            /// Füllt die DO's aus einer DataTable anhand der angegebenen Custom Felder
            /// </summary>
            /// <param name="pDataTable">DataTable</param>
            /// <param name="pIsFromDB">Legt fest, ob die gefundenen Daten aus der Datenbank stammen.</param>
            /// <param name="pModified">Legt fest, ob die gefundenen Daten als verändert angesehen werden sollen.</param>
            /// <param name="pCustomFields">Custom Felder, die mit gelesen werden sollen.</param>
            /// <returns>Eine Liste mit NcDoNCUNITOFMEASUREVAL</returns>
        virtual public IList<NcDoNCUNITOFMEASUREVAL> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCUNITOFMEASUREVAL> ret = new List<NcDoNCUNITOFMEASUREVAL>();

            if (pDataTable == null) return ret;

            foreach (DataRow dataRow in pDataTable.Rows)
            {
                NcDoNCUNITOFMEASUREVAL lDO = new NcDoNCUNITOFMEASUREVAL();
                {
                    // Empty strings are read as null just like missing values, so a stored empty
                    // text comes back as null.
                    if (dataRow[mTABLE_NAME_CLEAN + ".Code"] == null || string.IsNullOrEmpty(dataRow[mTABLE_NAME_CLEAN + ".Code"].ToString()))
                    {
                        lDO.Code = null;
                    }
                    else
                    {
                        lDO.Code = NcCastHelper.ConvertTo<string>(dataRow[mTABLE_NAME_CLEAN + ".Code"], string.Empty);
                    }
                    if (dataRow[mTABLE_NAME_CLEAN + ".Name"] == null || string.IsNullOrEmpty(dataRow[mTABLE_NAME_CLEAN + ".Name"].ToString()))
                    {
                        lDO.Name = null;
                    }
                    else
                    {
                        lDO.Name = NcCastHelper.ConvertTo<string>(dataRow[mTABLE_NAME_CLEAN + ".Name"], string.Empty);
                    }
                    if (dataRow[mTABLE_NAME_CLEAN + ".U_UnitOfMeasureCode"] == null || string.IsNullOrEmpty(dataRow[mTABLE_NAME_CLEAN + ".U_UnitOfMeasureCode"].ToString()))
                    {
                        lDO.UUnitOfMeasureCode = null;
                    }
                    else
                    {
                        lDO.UUnitOfMeasureCode = NcCastHelper.ConvertTo<string>(dataRow[mTABLE_NAME_CLEAN + ".U_UnitOfMeasureCode"], string.Empty);
                    }
                    if (dataRow[mTABLE_NAME_CLEAN + ".U_Value"] == null || string.IsNullOrEmpty(dataRow[mTABLE_NAME_CLEAN + ".U_Value"].ToString()))
                    {
                        lDO.UValue = null;
                    }
                    else
                    {
                        // U_Value is parsed with a fixed culture so a decimal point is read the
                        // same way regardless of the machine's regional settings.
                        lDO.UValue = System.Convert.ToDouble(dataRow[mTABLE_NAME_CLEAN + ".U_Value"],CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                    }
                }
                // Einfügen / Aktualisieren der Custom Fields
                if (pCustomFields != null)
                {
                    foreach (string customField in pCustomFields)
                        lDO.CustomFields.Add(customField, dataRow[customField]);
                }

                // Rows read here carry the flags chosen by the caller; Select always marks them as
                // from the database and unmodified.
                lDO.IsFromDB = pIsFromDB;
                lDO.Modified = pModified;
                ret.Add(lDO);
            }
        
            return ret;
        }
        
            /// <summary>
            /// Führt ein Select mit dem standard Statement auf die Datenbank aus.
            /// </summary>
            /// <returns>Eine Liste mit NcDoNCUNITOFMEASUREVAL</returns>
        virtual public IList<NcDoNCUNITOFMEASUREVAL> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }
        
            /// <summary>
            /// Führt ein Select mit dem standard Statement auf die Datenbank aus.
            /// </summary>
            /// <param name="pCustomFields">Custom Felder, die mit gelesen werden sollen.</param>
            /// <returns>Eine Liste mit NcDoNCUNITOFMEASUREVAL</returns>
        virtual public IList<NcDoNCUNITOFMEASUREVAL> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string lSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string customField in pCustomFields)
                    lSelectStatement = string.Format("{0}, NCUNITOFMEASUREVAL.{1} ", lSelectStatement, customField);
                lSelectStatement = string.Format("{0} FROM {1}", lSelectStatement, TABLE_NAME);
                return Select(lSelectStatement, null, pCustomFields);
            }

            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Zählt die Anzahl aller Datensätze.
        /// </summary>
        /// <returns>Anzahl der Datensätze.</returns>
        virtual public int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (dataTable == null)
                return 0;
            // COUNT always returns one row, so reading the first cell is enough when a table comes
            // back.
            return System.Convert.ToInt32(dataTable.Rows[0][0]);
        }

            /// <summary>
            /// Aktualisiert ein Datensatz
            /// </summary>
            /// <param name="pDo">Das NcDoNCUNITOFMEASUREVAL, dass die Daten beinhaltet.</param>
            /// <param name="pWhereBedingung">Die Where Klausel. Sicherheitsrelevant</param>
            /// <param name="pParameter">Die Parameter der Where Klausel.</param>
            /// <returns>Das aktualisierte NcDoNCUNITOFMEASUREVAL.</returns>
        virtual public NcDoNCUNITOFMEASUREVAL Update(NcDoNCUNITOFMEASUREVAL pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // Falls nichts verändert wurde, muss auch nichts aktualisiert werden.
            if (!pDo.Modified)
                return pDo;

            // Without original values every non-null column counts as changed.
            NcDoNCUNITOFMEASUREVAL oldDo = (NcDoNCUNITOFMEASUREVAL)pDo.OriginalValues ?? new NcDoNCUNITOFMEASUREVAL();

            string updateStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // A column is only written when it is non-null and differs from the original, so
            // setting a value to null never clears it in the database.
            if (pDo.Code != null && !pDo.Code.Equals(oldDo.Code))
            {
                updateStatement = string.Format("{0} \"Code\"=@NewCode, ", updateStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(oldDo.Name))
            {
                updateStatement = string.Format("{0} \"Name\"=@Name, ", updateStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UUnitOfMeasureCode != null && !pDo.UUnitOfMeasureCode.Equals(oldDo.UUnitOfMeasureCode))
            {
                updateStatement = string.Format("{0} \"U_UnitOfMeasureCode\"=@UUnitOfMeasureCode, ", updateStatement, pDo.UUnitOfMeasureCode);
                mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasureCode", pDo.UUnitOfMeasureCode);
            }
            if (pDo.UValue != null)
            {
                if (!pDo.UValue.Equals(oldDo.UValue))
                {
                    updateStatement = string.Format("{0} \"U_Value\"=@UValue, ", updateStatement, pDo.UValue);
                    mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
                }
            }
            // Einfügen / Aktualisieren der Custom Fields
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
                {
                    // Custom fields are always written, changed or not; the SET and the parameter
                    // both use @name.
                    updateStatement = string.Format("{0} {1}=@{1}, ", updateStatement, keyValuePair.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", keyValuePair.Key), keyValuePair.Value);
                }
            }

            // Letztes Komma entfernen!
            if (updateStatement.LastIndexOf(", ") <= 0)
                return pDo;

            // If nothing changed, no ", " remains and the method returns before executing
            // anything, leaving Modified set.
            updateStatement = updateStatement.Substring(0, updateStatement.LastIndexOf(", "));

            // The caller's WHERE text is appended verbatim, so it must start with WHERE and use
            // only parameters passed in pParameter.
            updateStatement = string.Format("{0} {1}", updateStatement, pWhereBedingung);

            mSQLInterface.SQLAnweisung = updateStatement;

            // Einfügen der Parameter
            if (pParameter != null)
                foreach (KeyValuePair<string, object> keyValuePair in pParameter)
                    mSQLInterface.ParameterHinzufuegen(keyValuePair.Key, keyValuePair.Value);

            // Befehl ausführen
            mSQLInterface.SQLBefehlAusfuehren(false);

            // Reset only after execution, so a failing command leaves the object still marked as
            // modified.
            pDo.Modified = false;

            return pDo;
        }
        
            /// <summary>
            /// Aktualisiert ein Datensatz
            /// </summary>
            /// <param name="pDo">Das NcDoNCUNITOFMEASUREVAL, dass die Daten beinhaltet.</param>
            /// <returns>Das aktualisierte NcDoNCUNITOFMEASUREVAL.</returns>
        virtual public NcDoNCUNITOFMEASUREVAL Update(NcDoNCUNITOFMEASUREVAL pDo)
        {
            string wherecondition = " WHERE ";
            IDictionary<string, object> paramList = new Dictionary<string, object>();
            // Wenn original Values gesetzt, dann müssen diese genommen werden, um sicher den Datensatz zu finden, den wir aktualisieren wollen.
            NcDoNCUNITOFMEASUREVAL oldDo = null;
            // Without original values the current Code is used, which finds the wrong row if the
            // Code itself was changed.
            if (pDo.OriginalValues == null)
                oldDo = pDo;
            else
                oldDo = (NcDoNCUNITOFMEASUREVAL)pDo.OriginalValues;

            wherecondition = string.Format("{0} \"Code\"=@Code AND ", wherecondition);
            paramList.Add("@Code", oldDo.Code);
            // Trims the trailing "AND " so the condition reads WHERE "Code"=@Code.
            wherecondition = wherecondition.Substring(0, wherecondition.LastIndexOf("AND "));

            return Update(pDo, wherecondition, paramList);
        }

            /// <summary>
            /// Fügt ein Datensatz in die Datenbank ein.
            /// </summary>
            /// <param name="pDo">Das NcDoNCUNITOFMEASUREVAL das die Daten beinhaltet.</param>
            /// <returns>Das eingefügte NcDoNCUNITOFMEASUREVAL.</returns>
        virtual public NcDoNCUNITOFMEASUREVAL Insert(NcDoNCUNITOFMEASUREVAL pDo)
        {
            // Column order here must match the Values list below, including the custom fields
            // appended in the same dictionary order.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_UnitOfMeasureCode\", \"U_Value\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Angabe der Custom Felder beim einfügen erforderlich.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, keyValuePair.Key);
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UUnitOfMeasureCode, @UValue");
            // Angabe der Custom Felder beim einfügen erforderlich.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, keyValuePair.Key);
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasureCode", pDo.UUnitOfMeasureCode);
            // All four standard values are bound even when null, so the insert always supplies
            // every standard column.
            mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
            // Einfügen der Custom Field Parameter
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", keyValuePair.Key), keyValuePair.Value);
            }

            // Befehl ausführen
            mSQLInterface.SQLBefehlAusfuehren(false);

            // After insert the object counts as stored, so a later Update goes through the change
            // comparison.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
        #endregion

    }
}
