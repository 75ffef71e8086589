/*
 * Reads rows of the CUFD table into NcDoCUFD objects and writes such objects back through one
 * NiSQLAnbieter provider. The Select overloads build a SELECT from the static aliased column list
 * and the aliased table name, run it, and hand the DataTable to FillDOs, which copies each row
 * into a new object. Update builds a SET list only from fields that differ from the object's
 * OriginalValues; the one-argument overload builds the WHERE clause from the key fields TableID
 * and FieldID. Insert writes all fixed columns plus any custom fields. Every operation works on
 * the same provider in the same order: set the statement text, add the parameters, then execute.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    /// <summary>
    /// Data-access class for CUFD. It keeps no loaded rows, only the provider, the parts of the
    /// table name and a SELECT text that is built on first use.
    /// </summary>
    public class NcDbCUFDBase : NcDb
    {
        /// <summary>
        /// The single provider that every method here works through. Each operation puts its
        /// statement and parameters on this shared object before it executes, so two operations on
        /// one instance must run one after the other or their statements and parameters would mix.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Text placed directly in front of the table name with no separator between them; it is
        /// empty by default, so the table is addressed simply as "CUFD".
        /// </summary>
        private String mTABLE_NAME_PREFIX = "";
        private String mTABLE_NAME = "CUFD";
        /// <summary>
        /// Alias used by TABLE_NAME. The column list in mALLE_SPALTEN refers to every column as
        /// CUFD."Column", so the generated SELECTs work only while this alias stays CUFD; no member
        /// here changes it.
        /// </summary>
        private String mTABLE_NAME_CLEAN = "CUFD";
        /// <summary>
        /// Stays empty until STANDARD_SELECT_STATEMENT is first read; from then on it holds the
        /// built statement.
        /// </summary>
        private String mSTANDARD_SELECT_STATEMENT = string.Empty;

        /// <summary>
        /// The provider is kept for the object's whole lifetime; no member here replaces it.
        /// </summary>
        public NcDbCUFDBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        /// <summary>
        /// (Optiones) Erweiterung des Tabellennames (ab SAP 2007-SP8)
        /// </summary>
        public virtual String TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            // The prefix takes effect immediately in TABLE_NAME, in Update and in Insert, but not
            // in a standard SELECT that has already been built.
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// TABLE_NAME liefert den Namen der Tabelle in der angegebenen Syntax zurück, die erforderlich ist bei der Abfrage
        /// mit einer SQL-Abfrage. [Erweitert um Support für SAP 2007 SP8 / B1if ab version 150.6.3.1]
        /// </summary>
        public virtual String TABLE_NAME
        {
            // Example: an empty prefix gives "CUFD" AS CUFD, and the prefix P_ gives "P_CUFD" AS
            // CUFD. This aliased form only fits FROM clauses.
            get { return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            // The setter changes only the raw table name; the alias stays CUFD, and Update and
            // Insert use this raw name behind the prefix.
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Static, so one column list serves every instance. Each column is aliased as
        /// "CUFD.Column", and FillDOs reads rows by exactly these aliases.
        /// </summary>
        public static String ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        /// <summary>
        /// Der Standard SELECT-Befehl zum Abfragen der Daten.
        /// </summary>
        public virtual String STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built once per instance. A later change to TABLE_NAME_PREFIX or TABLE_NAME does
                // not reach a statement that is already built, so set both before anything reads
                // this property or calls Select().
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    // With the defaults this gives SELECT, then the aliased column list, then FROM
                    // "CUFD" AS CUFD.
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }

                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// Exposes the provider so that derived classes such as NcDbNCLOG can run their own
        /// statements on it.
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

        /// <summary>
        /// Selektiert anhand des angegebenen Where-Statements und der optionalen Parameter die Daten aus der Datenbank.
        /// </summary>
        /// <returns>Liste der Daten oder falls kein Datensatz gefunden wird eine leere Liste</returns>
        public virtual IList<NcDoCUFD> Select(String pSQLStatement, Dictionary<String, object> pParameter,
            IList<string> pCustomFields)
        {
            // Returned empty when the provider gives back no DataTable, so callers get an empty
            // list rather than null.
            IList<NcDoCUFD> DOList = new List<NcDoCUFD>();

            // The statement is set first and the parameters are added after it; both must be in
            // place before SQLAbfrageAusfuehren runs.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                // Keys are passed on exactly as given, so they must match the placeholder names in
                // pSQLStatement, including any leading @.
                foreach (KeyValuePair<String, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }
            }

            DataTable DataTable = mSQLInterface.SQLAbfrageAusfuehren();

            if (DataTable == null)
            {
                return DOList;
            }

            // Rows are flagged as loaded from the database and unmodified. Every name in
            // pCustomFields must exist as a column in the result, because FillDOs reads each one
            // by that name.
            DOList = FillDOs(DataTable, true, false, pCustomFields);

            return DOList;
        }

        /// <summary>
        /// Fügt die gegebene DataTable in eine ICollection von DOs
        /// </summary>
        /// <param name="pDataTable">die DataTable welche in eine ICollection von Dos umgewandelt werden soll.</param>
        /// <param name="pIsFromDB">gibt an, ob die DOs als aus der Datenbank geladen markiert werden sollen</param>
        /// <param name="pModified">gibt an ob das Updateflag gesetzt werden soll.</param>
        /// <returns>letztendlich eine ICollection aus DOs</returns>
        public virtual IList<NcDoCUFD> FillDOs(System.Data.DataTable pDataTable, Boolean pIsFromDB, bool pModified, IList<String> pCustomFields)
        {
            // Creates one new NcDoCUFD per row and keeps the rows in their order; a null table
            // gives an empty list.
            IList<NcDoCUFD> DOList = new List<NcDoCUFD>();

            if (pDataTable == null)
            {
                return DOList;
            }

            // Every read uses the aliases from mALLE_SPALTEN. A DataTable built from another
            // column list makes the DataRow indexer throw ArgumentException as soon as a named
            // column is missing.
            foreach (DataRow Row in pDataTable.Rows)
            {
                NcDoCUFD DO = new NcDoCUFD();


                //Feld CUFD.TableID

                if (Row["CUFD.TableID"] == null || String.IsNullOrEmpty(Row["CUFD.TableID"].ToString()))
                {
                    // A database NULL arrives as DBNull, whose ToString is empty, so both NULL and
                    // empty text become null on the object.
                    DO.TableID = null;
                }
                else
                {
                    // Text values go through NcCastHelper.ConvertTo with string.Empty as its
                    // fallback argument.
                    DO.TableID = NcCastHelper.ConvertTo<String>(Row["CUFD.TableID"], string.Empty);
                }

                //Feld CUFD.FieldID

                if (Row["CUFD.FieldID"] == null || String.IsNullOrEmpty(Row["CUFD.FieldID"].ToString()))
                {
                    DO.FieldID = null;
                }
                else
                {
                    // Integer columns are read through double with the en-GB number format, so
                    // text such as "12.0" is also accepted. Convert.ToInt32 then rounds to the
                    // nearest integer with halves going to even: 2.5 gives 2 and 3.5 gives 4. A
                    // value outside the Int32 range throws OverflowException.
                    DO.FieldID = Convert.ToInt32(Convert.ToDouble(Row["CUFD.FieldID"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                //Feld CUFD.AliasID

                if (Row["CUFD.AliasID"] == null || String.IsNullOrEmpty(Row["CUFD.AliasID"].ToString()))
                {
                    DO.AliasID = null;
                }
                else
                {
                    DO.AliasID = NcCastHelper.ConvertTo<String>(Row["CUFD.AliasID"], string.Empty);
                }

                //Feld CUFD.Descr

                if (Row["CUFD.Descr"] == null || String.IsNullOrEmpty(Row["CUFD.Descr"].ToString()))
                {
                    DO.Descr = null;
                }
                else
                {
                    DO.Descr = NcCastHelper.ConvertTo<String>(Row["CUFD.Descr"], string.Empty);
                }

                //Feld CUFD.TypeID

                if (Row["CUFD.TypeID"] == null || String.IsNullOrEmpty(Row["CUFD.TypeID"].ToString()))
                {
                    DO.TypeID = null;
                }
                else
                {
                    DO.TypeID = NcCastHelper.ConvertTo<String>(Row["CUFD.TypeID"], string.Empty);
                }

                //Feld CUFD.EditType

                if (Row["CUFD.EditType"] == null || String.IsNullOrEmpty(Row["CUFD.EditType"].ToString()))
                {
                    DO.EditType = null;
                }
                else
                {
                    DO.EditType = NcCastHelper.ConvertTo<String>(Row["CUFD.EditType"], string.Empty);
                }

                //Feld CUFD.SizeID

                if (Row["CUFD.SizeID"] == null || String.IsNullOrEmpty(Row["CUFD.SizeID"].ToString()))
                {
                    DO.SizeID = null;
                }
                else
                {
                    // Same double-to-Int32 path as FieldID; a stored 254 comes back as 254.
                    DO.SizeID = Convert.ToInt32(Convert.ToDouble(Row["CUFD.SizeID"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                //Feld CUFD.EditSize

                if (Row["CUFD.EditSize"] == null || String.IsNullOrEmpty(Row["CUFD.EditSize"].ToString()))
                {
                    DO.EditSize = null;
                }
                else
                {
                    // Same double-to-Int32 path as FieldID.
                    DO.EditSize = Convert.ToInt32(Convert.ToDouble(Row["CUFD.EditSize"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                //Feld CUFD.Dflt

                if (Row["CUFD.Dflt"] == null || String.IsNullOrEmpty(Row["CUFD.Dflt"].ToString()))
                {
                    DO.Dflt = null;
                }
                else
                {
                    DO.Dflt = NcCastHelper.ConvertTo<String>(Row["CUFD.Dflt"], string.Empty);
                }

                //Feld CUFD.NotNull

                if (Row["CUFD.NotNull"] == null || String.IsNullOrEmpty(Row["CUFD.NotNull"].ToString()))
                {
                    DO.NotNull = null;
                }
                else
                {
                    DO.NotNull = NcCastHelper.ConvertTo<String>(Row["CUFD.NotNull"], string.Empty);
                }

                //Feld CUFD.IndexID

                if (Row["CUFD.IndexID"] == null || String.IsNullOrEmpty(Row["CUFD.IndexID"].ToString()))
                {
                    DO.IndexID = null;
                }
                else
                {
                    DO.IndexID = NcCastHelper.ConvertTo<String>(Row["CUFD.IndexID"], string.Empty);
                }

                //Feld CUFD.RTable

                if (Row["CUFD.RTable"] == null || String.IsNullOrEmpty(Row["CUFD.RTable"].ToString()))
                {
                    DO.RTable = null;
                }
                else
                {
                    DO.RTable = NcCastHelper.ConvertTo<String>(Row["CUFD.RTable"], string.Empty);
                }

                //Feld CUFD.RField

                if (Row["CUFD.RField"] == null || String.IsNullOrEmpty(Row["CUFD.RField"].ToString()))
                {
                    DO.RField = null;
                }
                else
                {
                    // Same double-to-Int32 path as FieldID; NULL stays null rather than becoming
                    // 0.
                    DO.RField = Convert.ToInt32(Convert.ToDouble(Row["CUFD.RField"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                //Feld CUFD.Action

                if (Row["CUFD.Action"] == null || String.IsNullOrEmpty(Row["CUFD.Action"].ToString()))
                {
                    DO.Action = null;
                }
                else
                {
                    DO.Action = NcCastHelper.ConvertTo<String>(Row["CUFD.Action"], string.Empty);
                }

                //Feld CUFD.Sys

                if (Row["CUFD.Sys"] == null || String.IsNullOrEmpty(Row["CUFD.Sys"].ToString()))
                {
                    DO.Sys = null;
                }
                else
                {
                    DO.Sys = NcCastHelper.ConvertTo<String>(Row["CUFD.Sys"], string.Empty);
                }

                //Feld DfltDate

                if (Row["CUFD.DfltDate"] == null || String.IsNullOrEmpty(Row["CUFD.DfltDate"].ToString()))
                {
                    DO.DfltDate = null;
                }
                else
                {
                    // The date is parsed from the cell's string form by
                    // NcDateTimeHelper.ParseExtended instead of being taken over as a DateTime
                    // value.
                    DO.DfltDate = NcDateTimeHelper.ParseExtended(Row["CUFD.DfltDate"].ToString());
                }

                //Feld RelUDO

                if (Row["CUFD.RelUDO"] == null || String.IsNullOrEmpty(Row["CUFD.RelUDO"].ToString()))
                {
                    DO.RelUDO = null;
                }
                else
                {
                    DO.RelUDO = NcCastHelper.ConvertTo<String>(Row["CUFD.RelUDO"], string.Empty);
                }

                //Feld CUFD.ValidRule

                if (Row["CUFD.ValidRule"] == null || String.IsNullOrEmpty(Row["CUFD.ValidRule"].ToString()))
                {
                    DO.ValidRule = null;
                }
                else
                {
                    DO.ValidRule = NcCastHelper.ConvertTo<String>(Row["CUFD.ValidRule"], string.Empty);
                }

                //füge CustomFields hinzu

                if (pCustomFields != null)
                {
                    // Each custom field is looked up by its bare name. This matches the result of
                    // Select(IList<String>), which selects CUFD.Name without an alias, so the
                    // column keeps that plain name.
                    foreach (String CustomField in pCustomFields)
                    {
                        DO.CustomFields.Add(CustomField, Row[CustomField]);
                    }
                }


                // Both flags come from the caller. Select passes true and false, so loaded objects
                // count as stored and unchanged until they are edited.
                DO.IsFromDB = pIsFromDB;
                DO.Modified = pModified;

                DOList.Add(DO);
            }

            return DOList;
        }

        /// <summary>
        /// Selektiert alle Daten aus der Datenbank.
        /// </summary>
        /// <returns>Liste der Daten oder falls kein Datensatz gefunden wird eine leere Liste</returns>
        public virtual IList<NcDoCUFD> Select()
        {
            // Loads every row using the cached standard statement, with no parameters and no
            // custom fields.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Selektiert alle Daten inklusive der angegebenen Custom Fields aus der Datenbank.
        /// </summary>
        /// <returns>Liste der Daten oder falls kein Datensatz gefunden wird eine leere Liste</returns>
        public virtual IList<NcDoCUFD> Select(IList<String> pCustomFields)
        {
            // A null list takes the standard path; an empty list builds an equivalent statement
            // from scratch.
            if (pCustomFields != null)
            {
                String CustomFieldsSelect = String.Format("SELECT {0} ", ALLE_SPALTEN);

                foreach (String CustomField in pCustomFields)
                {
                    // Example: for U_A and U_B the text grows to SELECT, the column list, then ",
                    // CUFD.U_A , CUFD.U_B " before FROM is appended. Custom names are inserted
                    // unquoted, exactly as given.
                    CustomFieldsSelect = String.Format("{0}, CUFD.{1} ", CustomFieldsSelect, CustomField);
                }

                CustomFieldsSelect = String.Format("{0} FROM {1}", CustomFieldsSelect, TABLE_NAME);

                // The same list is passed on to FillDOs, so each extra column is copied into
                // CustomFields.
                return Select(CustomFieldsSelect, null, pCustomFields);
            }
            else
            {
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Zählt die Anzahl der Datensätze 
        /// </summary>
        /// <returns>
        /// Anzahl der Datensätze
        /// </returns>
        public virtual int SelectCount()
        {
            // Counts through the aliased TABLE_NAME, so any prefix is honoured; the single result
            // column is named Anzahl.
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();

            if (dataTable == null)
            {
                // A null DataTable is reported as zero rows.
                return 0;
            }

            // COUNT(*) yields one row with one cell; Convert.ToInt32 turns whatever numeric type
            // the provider returns into an int.
            return Convert.ToInt32(dataTable.Rows[0][0]);
        }

        /// <summary>
        /// Aktualisiert das gegebene DataObject.
        /// </summary>
        /// <param name="pDo">das zu aktualisierende Data Object.</param>
        /// <param name="pWhereBedingung">die Bedingung, unter welchen Umständen aktualisiert werden soll</param>
        /// <param name="pParameter">die Parameter für das Where.</param>
        /// <returns>das aktualisierte Daten Objekt</returns>
        public virtual NcDoCUFD Update(NcDoCUFD pDo, String pWhereBedingung, IDictionary<String, object> pParameter)
        {
            // An object not flagged Modified comes back untouched and nothing is sent to the
            // provider; objects loaded through Select start in this state.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without original values every non-null field counts as changed and is written.
            NcDoCUFD oldValues = ((NcDoCUFD)pDo.OriginalValues) ?? new NcDoCUFD();

            // Uses the prefix and raw name without the alias. The statement grows by one
            // "Column"=@Column, piece per changed field, and since this base text contains no ",
            // ", the check further down can tell whether anything was appended.
            string sqlStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            //Feld TableID

            if (pDo.TableID != null && !pDo.TableID.Equals(oldValues.TableID))
            {
                // A field is written only when it is non-null and differs from the original. A
                // null value is never written, so this method cannot set a column back to NULL.
                sqlStatement = string.Format("{0} \"TableID\"=@TableID, ", sqlStatement, pDo.TableID);
                mSQLInterface.ParameterHinzufuegen("@TableID", pDo.TableID);
            }

            //Feld FieldID

            if (pDo.FieldID != null)
            {
                // Equals on the nullable int compares values, so 5 against an original 5 is
                // skipped, while 5 against an original null is written.
                if (!pDo.FieldID.Equals(oldValues.FieldID))
                {
                    sqlStatement = string.Format("{0} \"FieldID\"=@FieldID, ", sqlStatement, pDo.FieldID);
                    mSQLInterface.ParameterHinzufuegen("@FieldID", pDo.FieldID);
                }
            }

            //Feld AliasID

            if (pDo.AliasID != null && !pDo.AliasID.Equals(oldValues.AliasID))
            {
                sqlStatement = string.Format("{0} \"AliasID\"=@AliasID, ", sqlStatement, pDo.AliasID);
                mSQLInterface.ParameterHinzufuegen("@AliasID", pDo.AliasID);
            }

            //Feld Descr

            if (pDo.Descr != null && !pDo.Descr.Equals(oldValues.Descr))
            {
                sqlStatement = string.Format("{0} \"Descr\"=@Descr, ", sqlStatement, pDo.Descr);
                mSQLInterface.ParameterHinzufuegen("@Descr", pDo.Descr);
            }

            //Feld TypeID

            if (pDo.TypeID != null && !pDo.TypeID.Equals(oldValues.TypeID))
            {
                sqlStatement = string.Format("{0} \"TypeID\"=@TypeID, ", sqlStatement, pDo.TypeID);
                mSQLInterface.ParameterHinzufuegen("@TypeID", pDo.TypeID);
            }

            //Feld EditType

            if (pDo.EditType != null && !pDo.EditType.Equals(oldValues.EditType))
            {
                sqlStatement = string.Format("{0} \"EditType\"=@EditType, ", sqlStatement, pDo.EditType);
                mSQLInterface.ParameterHinzufuegen("@EditType", pDo.EditType);
            }

            //Feld SizeID

            if (pDo.SizeID != null)
            {
                if (!pDo.SizeID.Equals(oldValues.SizeID))
                {
                    sqlStatement = string.Format("{0} \"SizeID\"=@SizeID, ", sqlStatement, pDo.SizeID);
                    mSQLInterface.ParameterHinzufuegen("@SizeID", pDo.SizeID);
                }
            }

            //Feld EditSize

            if (pDo.EditSize != null)
            {
                if (!pDo.EditSize.Equals(oldValues.EditSize))
                {
                    sqlStatement = string.Format("{0} \"EditSize\"=@EditSize, ", sqlStatement, pDo.EditSize);
                    mSQLInterface.ParameterHinzufuegen("@EditSize", pDo.EditSize);
                }
            }

            //Feld Dflt

            if (pDo.Dflt != null && !pDo.Dflt.Equals(oldValues.Dflt))
            {
                sqlStatement = string.Format("{0} \"Dflt\"=@Dflt, ", sqlStatement, pDo.Dflt);
                mSQLInterface.ParameterHinzufuegen("@Dflt", pDo.Dflt);
            }

            //Feld NotNull

            if (pDo.NotNull != null && !pDo.NotNull.Equals(oldValues.NotNull))
            {
                sqlStatement = string.Format("{0} \"NotNull\"=@NotNull, ", sqlStatement, pDo.NotNull);
                mSQLInterface.ParameterHinzufuegen("@NotNull", pDo.NotNull);
            }

            //Feld IndexID

            if (pDo.IndexID != null && !pDo.IndexID.Equals(oldValues.IndexID))
            {
                sqlStatement = string.Format("{0} \"IndexID\"=@IndexID, ", sqlStatement, pDo.IndexID);
                mSQLInterface.ParameterHinzufuegen("@IndexID", pDo.IndexID);
            }

            //Feld RTable

            if (pDo.RTable != null && !pDo.RTable.Equals(oldValues.RTable))
            {
                sqlStatement = string.Format("{0} \"RTable\"=@RTable, ", sqlStatement, pDo.RTable);
                mSQLInterface.ParameterHinzufuegen("@RTable", pDo.RTable);
            }

            //Feld RField

            if (pDo.RField != null)
            {
                if (!pDo.RField.Equals(oldValues.RField))
                {
                    sqlStatement = string.Format("{0} \"RField\"=@RField, ", sqlStatement, pDo.RField);
                    mSQLInterface.ParameterHinzufuegen("@RField", pDo.RField);
                }
            }

            //Feld Action

            if (pDo.Action != null && !pDo.Action.Equals(oldValues.Action))
            {
                sqlStatement = string.Format("{0} \"Action\"=@Action, ", sqlStatement, pDo.Action);
                mSQLInterface.ParameterHinzufuegen("@Action", pDo.Action);
            }

            //Feld Sys

            if (pDo.Sys != null && !pDo.Sys.Equals(oldValues.Sys))
            {
                sqlStatement = string.Format("{0} \"Sys\"=@Sys, ", sqlStatement, pDo.Sys);
                mSQLInterface.ParameterHinzufuegen("@Sys", pDo.Sys);
            }

            //Feld DfltDate

            if (pDo.DfltDate != null)
            {
                if (!pDo.DfltDate.Equals(oldValues.DfltDate))
                {
                    // The nullable date is compared by value in the same way as the integer
                    // fields.
                    sqlStatement = string.Format("{0} \"DfltDate\"=@DfltDate, ", sqlStatement, pDo.DfltDate);
                    mSQLInterface.ParameterHinzufuegen("@DfltDate", pDo.DfltDate);
                }
            }

            //Feld RelUDO

            if (pDo.RelUDO != null && !pDo.RelUDO.Equals(oldValues.RelUDO))
            {
                sqlStatement = string.Format("{0} \"RelUDO\"=@RelUDO, ", sqlStatement, pDo.RelUDO);
                mSQLInterface.ParameterHinzufuegen("@RelUDO", pDo.RelUDO);
            }

            //Feld CUFD.ValidRule

            if (pDo.ValidRule != null && !pDo.ValidRule.Equals(oldValues.ValidRule))
            {
                sqlStatement = string.Format("{0} \"ValidRule\"=@ValidRule, ", sqlStatement, pDo.ValidRule);
                mSQLInterface.ParameterHinzufuegen("@ValidRule", pDo.ValidRule);
            }

            //updating the custom fields.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> customField in pDo.CustomFields)
                {
                    // Custom fields are written every time, changed or not. The key serves as the
                    // unquoted column name and @key as the parameter name.
                    sqlStatement = string.Format("{0} {1}=@{1}, ", sqlStatement, customField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            // LastIndexOf returns -1 when nothing was appended, so no statement runs. In that case
            // Modified stays true.
            if (sqlStatement.LastIndexOf(", ") <= 0)
            {
                //es wurden keine Felder aktualisiert, keine UPDATE-SqlDBAnweisung ausführen.
                return pDo;
            }

            // Example with only Descr changed: UPDATE "CUFD" SET "Descr"=@Descr, is cut at its
            // last ", " and the WHERE text is appended after a space.
            sqlStatement = sqlStatement.Substring(0, sqlStatement.LastIndexOf(", "));
            // pWhereBedingung must bring its own WHERE keyword; Update(NcDoCUFD) supplies one.
            sqlStatement = string.Format("{0} {1}", sqlStatement, pWhereBedingung);

            // Only the finished text goes to the provider; the SET parameters were already added
            // while the text was being built.
            mSQLInterface.SQLAnweisung = sqlStatement;

            // Where-clause parameters are added after the SET parameters; their names must differ
            // from the SET placeholders.
            if (pParameter != null)
            {
                foreach (KeyValuePair<String, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }
            }

            // Modified is cleared only after the command returns, so if execution throws, the
            // object stays flagged as modified.
            mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.Modified = false;

            return pDo;
        }

        /// <summary>
        /// Aktualisiert das gegebene DataObject.
        /// Die Where Bedingung wird aus den Pk Feldern aufgebaut.
        /// </summary>
        /// <param name="pDo">das zu aktualisierende Data Object.</param>
        /// <returns>das aktualisierte Daten Objekt</returns>
        public virtual NcDoCUFD Update(NcDoCUFD pDo)
        {
            // The text starts with its keyword because the other Update appends it directly after
            // the SET list.
            String lWhereBedingung = " WHERE ";
            IDictionary<String, Object> lParameter = new Dictionary<String, Object>();

            NcDoCUFD oldValues = null;

            if (pDo.OriginalValues == null)
            {
                // Without original values, the current TableID and FieldID locate the row, and the
                // other Update then treats every non-null field as changed, including the two key
                // fields.
                oldValues = pDo;
            }
            else
            {
                // The original key values are used so that a changed TableID or FieldID still
                // matches the stored row, while the SET list carries the new key.
                oldValues = ((NcDoCUFD)pDo.OriginalValues);
            }


            //Feld Pk: TableID

            lWhereBedingung = string.Format("{0} \"TableID\"=@PkTableID AND ", lWhereBedingung);

            // The Pk prefix keeps these names apart from the @TableID and @FieldID placeholders
            // the SET list may use.
            lParameter.Add("@PkTableID", oldValues.TableID);

            //Feld Pk: FieldID

            lWhereBedingung = string.Format("{0} \"FieldID\"=@PkFieldID AND ", lWhereBedingung);

            lParameter.Add("@PkFieldID", oldValues.FieldID);

            // Removes the last "AND ", leaving " WHERE  "TableID"=@PkTableID AND  "FieldID"=@PkFieldID
            // ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));

            // These key parameters are added to the provider only after the SET parameters.
            return Update(pDo, lWhereBedingung, lParameter);
        }


        /// <summary>
        /// Fügt das angegebene DO als neuen Datensatz in die DB.
        /// </summary>
        /// <param name="pDo">das einzufügende Daten Object.</param>
        /// <returns>das eingefügte DO</returns>
        public virtual NcDoCUFD Insert(NcDoCUFD pDo)
        {
            // Uses the prefix and raw name without the alias. The 18 fixed columns are listed in
            // the same order as the VALUES placeholders below, and each position must keep
            // matching.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditType\", \"SizeID\", \"EditSize\", \"Dflt\", \"NotNull\", \"IndexID\", \"RTable\", \"RField\", \"Action\", \"Sys\", \"DfltDate\", \"RelUDO\", \"ValidRule\" ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

            //Spaltennamen für die Custom Fields einfügen

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> customField in pDo.CustomFields)
                {
                    // Custom fields are enumerated here and twice more below. All three loops must
                    // see the same fields in the same order, or column names, placeholders and
                    // values would no longer line up.
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @TableID, @FieldID, @AliasID, @Descr, @TypeID, @EditType, @SizeID, @EditSize, @Dflt, @NotNull, @IndexID, @RTable, @RField, @Action, @Sys, @DfltDate, @RelUDO, @ValidRule");

            //Parameternamen für die Custom Fields einfügen

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> customField in pDo.CustomFields)
                {
                    // Example with one custom field U_X: the column list ends with ", U_X)" and
                    // VALUES ends with "@ValidRule, @U_X)".
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // Every fixed column gets a parameter, null values included, so each INSERT names all
            // 18 columns whatever the object holds.
            mSQLInterface.ParameterHinzufuegen("@TableID", pDo.TableID);

            mSQLInterface.ParameterHinzufuegen("@FieldID", pDo.FieldID);

            mSQLInterface.ParameterHinzufuegen("@AliasID", pDo.AliasID);

            mSQLInterface.ParameterHinzufuegen("@Descr", pDo.Descr);

            mSQLInterface.ParameterHinzufuegen("@TypeID", pDo.TypeID);

            mSQLInterface.ParameterHinzufuegen("@EditType", pDo.EditType);

            mSQLInterface.ParameterHinzufuegen("@SizeID", pDo.SizeID);

            mSQLInterface.ParameterHinzufuegen("@EditSize", pDo.EditSize);

            mSQLInterface.ParameterHinzufuegen("@Dflt", pDo.Dflt);

            mSQLInterface.ParameterHinzufuegen("@NotNull", pDo.NotNull);

            mSQLInterface.ParameterHinzufuegen("@IndexID", pDo.IndexID);

            mSQLInterface.ParameterHinzufuegen("@RTable", pDo.RTable);

            mSQLInterface.ParameterHinzufuegen("@RField", pDo.RField);

            mSQLInterface.ParameterHinzufuegen("@Action", pDo.Action);

            mSQLInterface.ParameterHinzufuegen("@Sys", pDo.Sys);

            mSQLInterface.ParameterHinzufuegen("@DfltDate", pDo.DfltDate);

            mSQLInterface.ParameterHinzufuegen("@RelUDO", pDo.RelUDO);

            mSQLInterface.ParameterHinzufuegen("@ValidRule", pDo.ValidRule);
            //Werte für die CustomFields hinzufügen
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> customField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // After a successful insert the object counts as stored and unchanged, so a following
            // Update returns it untouched until Modified is set again.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
        /// <summary>
        /// Read through ALLE_SPALTEN. Each alias, such as "CUFD.TableID", is the key FillDOs reads
        /// by, so a column added here also needs a matching read in FillDOs and matching entries in
        /// Update and Insert.
        /// </summary>
        private static String mALLE_SPALTEN = " CUFD.\"TableID\" AS \"CUFD.TableID\", CUFD.\"FieldID\" AS \"CUFD.FieldID\", CUFD.\"AliasID\" AS \"CUFD.AliasID\", CUFD.\"Descr\" AS \"CUFD.Descr\", CUFD.\"TypeID\" AS \"CUFD.TypeID\", CUFD.\"EditType\" AS \"CUFD.EditType\", CUFD.\"SizeID\" AS \"CUFD.SizeID\", CUFD.\"EditSize\" AS \"CUFD.EditSize\", CUFD.\"Dflt\" AS \"CUFD.Dflt\", CUFD.\"NotNull\" AS \"CUFD.NotNull\", CUFD.\"IndexID\" AS \"CUFD.IndexID\", CUFD.\"RTable\" AS \"CUFD.RTable\", CUFD.\"RField\" AS \"CUFD.RField\", CUFD.\"Action\" AS \"CUFD.Action\", CUFD.\"Sys\" AS \"CUFD.Sys\", CUFD.\"DfltDate\" AS \"CUFD.DfltDate\", CUFD.\"RelUDO\" AS \"CUFD.RelUDO\", CUFD.\"ValidRule\" AS \"CUFD.ValidRule\"";
    }
}
