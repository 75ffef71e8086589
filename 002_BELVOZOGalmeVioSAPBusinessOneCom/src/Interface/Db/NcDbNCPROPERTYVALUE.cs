/*
 * Reads, writes and deletes rows of the "@NCPROPERTYVALUE" table through the SQL provider passed
 * to the constructor and held by the base class. Each query method sets the provider's statement
 * text, adds named parameters, runs the query, then turns the result rows into data objects with
 * FillDOs, so these steps must stay in that order on the shared provider. Save chooses between
 * Insert and Update by whether the object already has a Code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.Interface.SAP.BusinessOne.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// DatenbankAdapter für Tabelle NCPROPERTYVALUE
    /// </summary>
    public class NcDbNCPROPERTYVALUE : NcDbNCPROPERTYVALUEBase
    {
        public NcDbNCPROPERTYVALUE(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        public IList<NcDoNCPROPERTYVALUE> GetAllPaginated()
        {
            // Ordering by Code gives the paged query a fixed row order; 500 is handed to the
            // helper as the page size.
            var lStatement = STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"";

            var lRes = NcDBHelper.PaginatedSQLQuery(SQLInterface, lStatement, null, 500);
            return FillDOs(lRes, true, false, null);
        }

        internal void Delete(NcDoNCPROPERTYVALUE pDoPropertyValue)
        {
            // A null object or one without a Code is ignored, so no DELETE is sent without a key
            // to match.
            if (pDoPropertyValue == null || string.IsNullOrEmpty(pDoPropertyValue.Code))
                return;

            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTYVALUE\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoPropertyValue.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// Liefert den Wert zum PropertyValueCode
        /// </summary>
        /// <param name="pPropertyValueCode"></param>
        /// <returns></returns>
        public NcDoNCPROPERTYVALUE GetByCode(string pPropertyValueCode)
        {
            string lStatement = $"{STANDARD_SELECT_STATEMENT} WHERE \"Code\" = @Code";
            SQLInterface.SQLAnweisung = lStatement;
            SQLInterface.ParameterHinzufuegen("@Code", pPropertyValueCode);
            var lResult = SQLInterface.SQLAbfrageAusfuehren();
            var lDos = FillDOs(lResult, true, false, null);
            // Code identifies one row, so only the first result is used; null is returned when
            // nothing matches.
            if (lDos != null && lDos.Count > 0)
            {
                return lDos.First();
            }
            return null;
        }
        /// <summary>
        /// Liefert alle PropertyValue's zur PropertyCode
        /// </summary>
        /// <param name="pPropertyCode"></param>
        /// <returns></returns>
        public IList<NcDoNCPROPERTYVALUE> GetByPropertyCode(string pPropertyCode)
        {
            string lStatement = $"{STANDARD_SELECT_STATEMENT} WHERE \"U_PropertyCode\" = @PropertyCode";
            SQLInterface.SQLAnweisung = lStatement;
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);
            var lResult = SQLInterface.SQLAbfrageAusfuehren();
            var lDos = FillDOs(lResult, true, false, null);
            if (lDos != null && lDos.Count > 0)
            {
                // Callers get null rather than an empty list when the property has no values, so
                // they must check for null before iterating.
                return lDos;
            }
            return null;
        }

        /// <summary>
        /// Liefert einen bestimmten Wert nach Code und Name
        /// </summary>
        /// <param name="pPropertyCode"></param>
        /// <param name="pValue"></param>
        /// <returns></returns>
        public NcDoNCPROPERTYVALUE SelectSingleValue(string pPropertyCode, string pValue)
        {
            // This query is built from the column list and table name instead of the standard
            // select, and it matches Name exactly against the given value.
            string lStatement = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_PropertyCode\" = @PropertyCode AND \"Name\" = @Value";
            SQLInterface.SQLAnweisung = lStatement;
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);
            SQLInterface.ParameterHinzufuegen("@Value", pValue);
            var lResult = SQLInterface.SQLAbfrageAusfuehren();
            var lDos = FillDOs(lResult, true, false, null);
            if (lDos.Count > 0)
            {
                return lDos[0];
            }
            return null;
        }

        /// <summary>
        /// Sucht im Feld Name den übergebenen Wert in der angegebenen Sprache und liefert den Schlüssel.
        /// </summary>
        /// <param name="pPropertyCode"></param>
        /// <param name="pTitle"></param>
        /// <param name="pSysLangCode">Systemspracheschlüssel</param>
        /// <returns></returns>
        internal string SelectSinglePropertyValueCode(string pPropertyCode, string pTitle, int pSysLangCode)
        {
            // Joins each value to its translation rows and compares titles case-insensitively,
            // because the column is lowered in SQL and the search text is lowered below; for
            // example, "Red" or "red" both match a stored "RED" in the given system language.
            SQLInterface.SQLAnweisung =
                "SELECT \"NCPROPERTYVALUE\".\"Code\" FROM \"@NCPROPERTYVALUE\" AS \"NCPROPERTYVALUE\" INNER JOIN \"@NCPROPERTYVALUETRAN\" AS \"NCPROPERTYVALUETRAN\" ON \"NCPROPERTYVALUE\".\"Code\" = \"NCPROPERTYVALUETRAN\".\"U_PropertyValueCode\" " +
                "WHERE LOWER(\"NCPROPERTYVALUETRAN\".\"U_Title\") = @Value AND \"NCPROPERTYVALUE\".\"U_PropertyCode\" = @PropertyCode AND \"NCPROPERTYVALUETRAN\".\"U_SysLangCode\" = @SysLangCode";

            var lNormValue = pTitle;

            // The null check keeps ToLower from throwing, and a null title is passed on unchanged.
            if (pTitle != null)
                lNormValue = lNormValue.ToLower();

            SQLInterface.ParameterHinzufuegen("@Value", lNormValue);
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);
            SQLInterface.ParameterHinzufuegen("@SysLangCode", pSysLangCode);
            var lResult = SQLInterface.SQLAbfrageAusfuehren();

            // An empty string, not null, means no translation matched; if several rows match, only
            // the first row's Code is returned.
            if (lResult == null || lResult.Rows.Count < 1) return "";
            return lResult.Rows[0][0].ToString();
        }

        /// <summary>
        /// Speichern eines DOs
        /// </summary>
        /// <param name="pPropertyValue"></param>
        public void Save(NcDoNCPROPERTYVALUE pPropertyValue)
        {
            // An empty Code marks a new record: one generated code fills both Code and Name,
            // replacing any Name the caller set, before Insert; any non-empty Code goes to Update.
            if (string.IsNullOrEmpty(pPropertyValue.Code))
            {
                var lCode = NcTableCodeGenerator.NewCode("NCPROPERTYVALUE");
                pPropertyValue.Code = lCode;
                pPropertyValue.Name = lCode;
                Insert(pPropertyValue);
            }
            else
            {
                Update(pPropertyValue);
            }
        }
    }
}
