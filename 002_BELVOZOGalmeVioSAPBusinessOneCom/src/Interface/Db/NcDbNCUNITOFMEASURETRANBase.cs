/*
 * Reads and writes rows of the "@NCUNITOFMEASURETRAN" user table and maps them to
 * NcDoNCUNITOFMEASURETRAN objects. Every operation goes through the one NiSQLAnbieter held from
 * construction. A statement is assigned to SQLAnweisung, values are bound with
 * ParameterHinzufuegen, and the command runs with SQLAbfrageAusfuehren for reads or
 * SQLBefehlAusfuehren for writes. The Select overloads build a statement from the column list and
 * the table name, and FillDOs turns the returned DataTable into objects. Update writes only the
 * fields that changed, keyed by the Code, while Insert writes all six standard fields plus any
 * custom fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db {
    public class NcDbNCUNITOFMEASURETRANBase : NcDb {
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Placed inside the quotes in front of the table name in every statement here; when it is
        /// empty, the table name is used as is.
        /// </summary>
        private String mTABLE_NAME_PREFIX = "";
        private String mTABLE_NAME = "@NCUNITOFMEASURETRAN";
        /// <summary>
        /// Alias given to the table in select statements; ALLE_SPALTEN qualifies every column with
        /// it, so the two must stay identical.
        /// </summary>
        private String mTABLE_NAME_CLEAN = "NCUNITOFMEASURETRAN";
        /// <summary>
        /// Each column is returned under an alias such as "NCUNITOFMEASURETRAN.Code", which is the
        /// exact column name FillDOs reads from each row.
        /// </summary>
        private static String mALLE_SPALTEN = " NCUNITOFMEASURETRAN.\"Code\" AS \"NCUNITOFMEASURETRAN.Code\", NCUNITOFMEASURETRAN.\"Name\" AS \"NCUNITOFMEASURETRAN.Name\", NCUNITOFMEASURETRAN.\"U_UnitOfMeasureCode\" AS \"NCUNITOFMEASURETRAN.U_UnitOfMeasureCode\", NCUNITOFMEASURETRAN.\"U_SysLangCode\" AS \"NCUNITOFMEASURETRAN.U_SysLangCode\", NCUNITOFMEASURETRAN.\"U_Title\" AS \"NCUNITOFMEASURETRAN.U_Title\", NCUNITOFMEASURETRAN.\"U_ShortName\" AS \"NCUNITOFMEASURETRAN.U_ShortName\"";
        /// <summary>
        /// Stays empty until STANDARD_SELECT_STATEMENT is first read, then holds the cached
        /// statement.
        /// </summary>
        private String mSTANDARD_SELECT_STATEMENT = string.Empty;

        public NcDbNCUNITOFMEASURETRANBase(NiSQLAnbieter pSQLInterface){
            mSQLInterface = pSQLInterface;
        }

        public virtual String TABLE_NAME_PREFIX{
            get {
                return mTABLE_NAME_PREFIX;
            }
            set {
                mTABLE_NAME_PREFIX = value;
            }
        }

        public virtual String TABLE_NAME{
            get {
                // With an empty prefix this yields "@NCUNITOFMEASURETRAN" in quotes followed by AS
                // NCUNITOFMEASURETRAN; the setter replaces only the quoted name, and the alias
                // stays fixed.
                return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set {
                mTABLE_NAME = value;
            }
        }

        public static String ALLE_SPALTEN{
            get {
                return mALLE_SPALTEN;
            }
        }

        public virtual String STANDARD_SELECT_STATEMENT{
            get {
                // Built on the first read and reused after that, so a prefix or table name set
                // after the first read does not change this statement.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT)) {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        public virtual NiSQLAnbieter SQLInterface{
            get {
                return mSQLInterface;
            }
        }

        /// <summary>
        /// The statement must return the aliased column names FillDOs looks up, plus one column for
        /// each custom field name. A null table from the provider gives an empty list rather than
        /// null.
        /// </summary>
        public virtual IList<NcDoNCUNITOFMEASURETRAN> Select(String pSQLStatement, Dictionary<String, Object> pParameter, IList<String> pCustomFields){
            IList<NcDoNCUNITOFMEASURETRAN> uDOs = new List<NcDoNCUNITOFMEASURETRAN>();

            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null) {
                foreach (var uKVP in pParameter) {
                    mSQLInterface.ParameterHinzufuegen(uKVP.Key, uKVP.Value);
                }
            }
            DataTable uErgebnisDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (uErgebnisDataTable == null) {
                return uDOs;
            }

            // Rows that come straight from the database are flagged IsFromDB true and Modified
            // false.
            uDOs = this.FillDOs(uErgebnisDataTable, true, false, pCustomFields);

            return uDOs;
        }

        /// <summary>
        /// Every object gets the same IsFromDB and Modified values from the arguments; a null table
        /// gives an empty list.
        /// </summary>
        public virtual IList<NcDoNCUNITOFMEASURETRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<String> pCustomFields){
            IList<NcDoNCUNITOFMEASURETRAN> uDOs = new List<NcDoNCUNITOFMEASURETRAN>();
            if (pDataTable == null) {
                return uDOs;
            }

            foreach (DataRow uDataRow in pDataTable.Rows) {
                NcDoNCUNITOFMEASURETRAN uDataDO = new NcDoNCUNITOFMEASURETRAN();
                // A database NULL arrives as DBNull, whose ToString is empty, so both NULL and an
                // empty string leave the property null.
                if (uDataRow["NCUNITOFMEASURETRAN.Code"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.Code"].ToString())) {
                    uDataDO.Code = null;
                } else {
                    uDataDO.Code = NcCastHelper.ConvertTo<String>(uDataRow["NCUNITOFMEASURETRAN.Code"], string.Empty);
                }

                if (uDataRow["NCUNITOFMEASURETRAN.Name"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.Name"].ToString())) {
                    uDataDO.Name = null;
                } else {
                    uDataDO.Name = NcCastHelper.ConvertTo<String>(uDataRow["NCUNITOFMEASURETRAN.Name"], string.Empty);
                }

                if (uDataRow["NCUNITOFMEASURETRAN.U_UnitOfMeasureCode"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.U_UnitOfMeasureCode"].ToString())) {
                    uDataDO.UUnitOfMeasureCode = null;
                } else {
                    uDataDO.UUnitOfMeasureCode = NcCastHelper.ConvertTo<String>(uDataRow["NCUNITOFMEASURETRAN.U_UnitOfMeasureCode"], string.Empty);
                }

                if (uDataRow["NCUNITOFMEASURETRAN.U_SysLangCode"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.U_SysLangCode"].ToString())) {
                    uDataDO.USysLangCode = null;
                } else {
                    // The language code is read as a double with British number formatting, so a
                    // stored 3 or the text "3.0" both become 3; Convert.ToInt32 rounds a
                    // fractional value, so 2.5 becomes 2.
                    uDataDO.USysLangCode = Convert.ToInt32(Convert.ToDouble(uDataRow["NCUNITOFMEASURETRAN.U_SysLangCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (uDataRow["NCUNITOFMEASURETRAN.U_Title"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.U_Title"].ToString())) {
                    uDataDO.UTitle = null;
                } else {
                    uDataDO.UTitle = NcCastHelper.ConvertTo<String>(uDataRow["NCUNITOFMEASURETRAN.U_Title"], string.Empty);
                }

                if (uDataRow["NCUNITOFMEASURETRAN.U_ShortName"] == null || string.IsNullOrEmpty(uDataRow["NCUNITOFMEASURETRAN.U_ShortName"].ToString())) {
                    uDataDO.UShortName = null;
                } else {
                    uDataDO.UShortName = NcCastHelper.ConvertTo<String>(uDataRow["NCUNITOFMEASURETRAN.U_ShortName"], string.Empty);
                }

                if (pCustomFields != null) {
                    foreach (string uCustomField in pCustomFields) {
                        // Custom values are stored raw, read from the column whose name equals the
                        // field name; if that column is missing from the result, the DataRow
                        // indexer throws.
                        uDataDO.CustomFields.Add(uCustomField, uDataRow[uCustomField]);
                    }
                }

                uDataDO.IsFromDB = pIsFromDB;
                uDataDO.Modified = pModified;
                uDOs.Add(uDataDO);
            }
            return uDOs;
        }

        public virtual IList<NcDoNCUNITOFMEASURETRAN> Select(){
            return Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// A null list runs the standard statement. Otherwise each field is appended unquoted after
        /// the alias: ["U_X"] gives "SELECT &lt;columns&gt; , NCUNITOFMEASURETRAN.U_X  FROM ...",
        /// and the same names are passed on for FillDOs to read. An empty list selects the standard
        /// columns and reads no custom values.
        /// </summary>
        public virtual IList<NcDoNCUNITOFMEASURETRAN> Select(IList<String> pCustomFields){
            if (pCustomFields != null) {
                String uCustomSelectStatement = String.Format("SELECT {0} ", ALLE_SPALTEN);

                foreach (string uCustomField in pCustomFields) {
                    uCustomSelectStatement = String.Format("{0}, NCUNITOFMEASURETRAN.{1} ", uCustomSelectStatement, uCustomField);
                }
                uCustomSelectStatement = String.Format("{0} FROM {1}", uCustomSelectStatement, TABLE_NAME);
                return Select(uCustomSelectStatement, null, pCustomFields);
            }
            return Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual int SelectCount(){
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable uCountTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (uCountTable != null) {
                // Reads the single count cell; a null table yields 0.
                return Convert.ToInt32(uCountTable.Rows[0][0]);
            }
            return 0;
        }

        /// <summary>
        /// Builds an UPDATE from the fields that differ from OriginalValues, then appends the
        /// caller's WHERE clause and its parameters. An object that is not marked Modified is
        /// returned without any database call.
        /// </summary>
        public virtual NcDoNCUNITOFMEASURETRAN Update(NcDoNCUNITOFMEASURETRAN pDo, String pWhereBedingung, IDictionary<string, object> pParameter){
            if (!pDo.Modified) {
                return pDo;
            }

            // Without OriginalValues every non-null field counts as changed and is written.
            NcDoNCUNITOFMEASURETRAN uOldDO = (NcDoNCUNITOFMEASURETRAN)pDo.OriginalValues ?? new NcDoNCUNITOFMEASURETRAN();
            // Uses the prefixed table name without the alias of the select statements.
            string uUpdateStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // A field is written only when it is non-null and differs from the original, so
            // setting a field to null never clears it in the database.
            if (pDo.Code != null && !pDo.Code.Equals(uOldDO.Code)) {
                uUpdateStatement = String.Format("{0} \"Code\"=@Code, ", uUpdateStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(uOldDO.Name)) {
                uUpdateStatement = String.Format("{0} \"Name\"=@Name, ", uUpdateStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UUnitOfMeasureCode != null && !pDo.UUnitOfMeasureCode.Equals(uOldDO.UUnitOfMeasureCode)) {
                uUpdateStatement = String.Format("{0} \"U_UnitOfMeasureCode\"=@UUnitOfMeasureCode, ", uUpdateStatement, pDo.UUnitOfMeasureCode);
                mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasureCode", pDo.UUnitOfMeasureCode);
            }
            if (pDo.USysLangCode != null && !pDo.USysLangCode.Equals(uOldDO.USysLangCode)) {
                uUpdateStatement = String.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", uUpdateStatement, pDo.USysLangCode);
                mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            }
            if (pDo.UTitle != null && !pDo.UTitle.Equals(uOldDO.UTitle)) {
                uUpdateStatement = String.Format("{0} \"U_Title\"=@UTitle, ", uUpdateStatement, pDo.UTitle);
                mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
            }
            if (pDo.UShortName != null && !pDo.UShortName.Equals(uOldDO.UShortName)) {
                uUpdateStatement = String.Format("{0} \"U_ShortName\"=@UShortName, ", uUpdateStatement, pDo.UShortName);
                mSQLInterface.ParameterHinzufuegen("@UShortName", pDo.UShortName);
            }

            // Custom fields are written on every update, whether or not they changed; each key
            // serves as both the column name and the parameter name.
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<String, object> uCustomField in pDo.CustomFields) {
                    uUpdateStatement = String.Format("{0} {1}=@{1}, ", uUpdateStatement, uCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", uCustomField.Key), uCustomField.Value);
                }
            }
            // Every SET entry ends in ", ", so if none is found there is nothing to write: no
            // statement runs and Modified stays true. Otherwise the last separator is cut, so "...
            // \"Name\"=@Name, " becomes "... \"Name\"=@Name" before the WHERE clause is appended.
            if (uUpdateStatement.LastIndexOf(", ") > 0) {
                uUpdateStatement = uUpdateStatement.Substring(0, uUpdateStatement.LastIndexOf(", "));
                uUpdateStatement = String.Format("{0} {1}", uUpdateStatement, pWhereBedingung);
                mSQLInterface.SQLAnweisung = uUpdateStatement;
                if (pParameter != null) {
                    foreach (var uKVPWhere in pParameter) {
                        mSQLInterface.ParameterHinzufuegen(uKVPWhere.Key, uKVPWhere.Value);
                    }
                }
                mSQLInterface.SQLBefehlAusfuehren(false);
                // Reached only when the command ran without throwing; clearing the flag makes a
                // repeated Update return at once.
                pDo.Modified = false;
            }

            return pDo;
        }

        /// <summary>
        /// Updates the row identified by the Code the object held when it was loaded.
        /// </summary>
        public virtual NcDoNCUNITOFMEASURETRAN Update(NcDoNCUNITOFMEASURETRAN pDo){
            String uWhereBedingung = " WHERE ";
            IDictionary<string, object> uParameter = new Dictionary<string, object>();

            NcDoNCUNITOFMEASURETRAN uOldDO = null;
            // Without OriginalValues the current Code is the key, so the row is found only if Code
            // was not changed in the object. The other Update then compares against an empty
            // object and writes every non-null field, Code included.
            if (pDo.OriginalValues == null) {
                uOldDO = pDo;
            } else {
                uOldDO = (NcDoNCUNITOFMEASURETRAN)pDo.OriginalValues;
            }

            uWhereBedingung = string.Format("{0} \"Code\"=@OldCode AND ", uWhereBedingung);
            uParameter.Add("@OldCode", uOldDO.Code);
            
            // Strips the trailing "AND " so the clause ends as " WHERE  \"Code\"=@OldCode ".
            uWhereBedingung = uWhereBedingung.Substring(0, uWhereBedingung.LastIndexOf("AND "));

            // The other Update method adds "@Code" for a changed Code; the old Code is bound
            // under its own name, so both values reach the same provider.
            return Update(pDo, uWhereBedingung, uParameter);
        }

        public virtual NcDoNCUNITOFMEASURETRAN Insert(NcDoNCUNITOFMEASURETRAN pDo){
            mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_UnitOfMeasureCode\", \"U_SysLangCode\", \"U_Title\", \"U_ShortName\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<String, object> uCustomField in pDo.CustomFields) {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, uCustomField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UUnitOfMeasureCode, @USysLangCode, @UTitle, @UShortName");
            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<String, object> uCustomField in pDo.CustomFields) {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, uCustomField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasureCode", pDo.UUnitOfMeasureCode);
            mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
            mSQLInterface.ParameterHinzufuegen("@UShortName", pDo.UShortName);

            if (pDo.CustomFields != null) {
                foreach (KeyValuePair<String, object> uCustomField in pDo.CustomFields) {

                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", uCustomField.Key), uCustomField.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);
            // Marks the object as stored and unchanged; if the execution throws, the flags keep
            // their old values.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
    }
}
