/*
 * Manages the company database's user tables and user fields through the DI-API metadata objects,
 * and reads query results page by page. The create and remove methods first look the field up in
 * CUFD through FeldErmitteln. Then they get a Company from NcEnvironment, work on a UserTablesMD
 * or UserFieldsMD object and release it in a finally block. A failed Add or Remove is not thrown;
 * its error description is appended as one line to the ref string pResult, so a caller can collect
 * errors over many calls. Field and SQL methods take the table name without "@" and add it
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Datenbankfunktionen des Add-Ons: Benutzertabellen und -felder über die DI-API anlegen und
    /// entfernen, seitenweise lesen und die Feldbeschreibungen einer Tabelle ermitteln.
    /// </summary>
    public static class NcDBHelper
    {
        /// <summary>
        /// Legt die Benutzertabelle "@pTableName" an, wenn sie noch nicht existiert; ein Fehler wird
        /// an pResult angehängt.
        /// </summary>
        public static void AddTable(string pTableName, string pDescription, BoUTBTableType pTableType, ref string pResult)
        {
            // Declared outside the try so the finally block can release it even when the lookup or
            // Add throws.
            UserTablesMD tmpTable = null;
            try
            {
                Company tmpCompany = NcEnvironment.CompanyErstellen();
                tmpTable = (UserTablesMD)tmpCompany.GetBusinessObject(BoObjectTypes.oUserTables);
                // An existing table is not an error: the method returns without touching pResult,
                // and the finally block still releases the object.
                if (tmpTable.GetByKey(pTableName))
                {
                    return;
                }
                tmpTable.TableName = pTableName;
                tmpTable.TableDescription = pDescription;
                tmpTable.TableType = pTableType;
                // A non-zero return code means failure; the company's last error description is
                // appended as one line, for example "Tabelle XYZ: <description>".
                if (tmpTable.Add() != 0)
                {
                    pResult += string.Format("Tabelle {0}: {1}{2}", pTableName, tmpCompany.GetLastErrorDescription(), Environment.NewLine);
                }
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref tmpTable);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>
        /// Legt das Feld "U_pFieldName" in der Benutzertabelle "@pTableName" an, wenn es noch nicht
        /// existiert (Typ, Größe, gültige Werte, Pflichtfeld, Vorgabewert); ein Fehler wird an
        /// pResult angehängt.
        /// </summary>
        public static void AddField(ref string pResult, string pTableName, string pFieldName, string pDescription, BoFieldTypes pFieldType, BoFldSubTypes pSubType,
                                    Dictionary<string, string> pValidValues, int pSize, bool pMandatory, string pDefaultValue)
        {
            // The field is looked up in CUFD before a Company is taken, so a field that already
            // exists costs no DI-API object.
            if (FeldErmitteln(pTableName, pFieldName) != null)
            {
                return;
            }
            UserFieldsMD tmpField = null;
            try
            {
                Company tmpCompany = NcEnvironment.CompanyErstellen();
                tmpField = (UserFieldsMD)tmpCompany.GetBusinessObject(BoObjectTypes.oUserFields);
                // The DI-API object gets the "@" table name, and FeldErmitteln builds the same
                // key, so the lookup above and this Add refer to the same table.
                tmpField.TableName = "@" + pTableName;
                tmpField.Name = pFieldName;
                tmpField.Description = pDescription;
                tmpField.Type = pFieldType;
                tmpField.SubType = pSubType;
                tmpField.EditSize = pSize;
                tmpField.Mandatory = pMandatory ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                if (pValidValues != null)
                {
                    foreach (KeyValuePair<string, string> tmpValidValue in pValidValues)
                    {
                        // Each pair is written to the current valid-value line of the field, and
                        // Add() is called after it, giving one line per dictionary entry.
                        tmpField.ValidValues.Value = tmpValidValue.Key;
                        tmpField.ValidValues.Description = tmpValidValue.Value;
                        tmpField.ValidValues.Add();
                    }
                }
                // An empty default value is skipped, so the field is created without a default.
                if (!string.IsNullOrEmpty(pDefaultValue))
                {
                    tmpField.DefaultValue = pDefaultValue;
                }
                if (tmpField.Add() != 0)
                {
                    pResult += string.Format("Feld {0}.{1}: {2}{3}", pTableName, pFieldName, tmpCompany.GetLastErrorDescription(), Environment.NewLine);
                }
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref tmpField);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>
        /// Entfernt das Feld "U_pFieldName" aus der Benutzertabelle "@pTableName", wenn es existiert;
        /// ein Fehler wird an pResult angehängt.
        /// </summary>
        public static void RemoveField(ref string pResult, string pTableName, string pFieldName)
        {
            // Removal needs the numeric FieldID from CUFD; a field that does not exist, or a row
            // without an ID, ends the method without an error.
            NcDoCUFD tmpFieldDo = FeldErmitteln(pTableName, pFieldName);
            if (tmpFieldDo == null || tmpFieldDo.FieldID == null)
            {
                return;
            }
            UserFieldsMD tmpField = null;
            try
            {
                Company tmpCompany = NcEnvironment.CompanyErstellen();
                tmpField = (UserFieldsMD)tmpCompany.GetBusinessObject(BoObjectTypes.oUserFields);
                // Remove() is only called when GetByKey succeeded; either failure appends the same
                // kind of error line.
                if (!tmpField.GetByKey("@" + pTableName, tmpFieldDo.FieldID.Value) || tmpField.Remove() != 0)
                {
                    pResult += string.Format("Feld {0}.{1}: {2}{3}", pTableName, pFieldName, tmpCompany.GetLastErrorDescription(), Environment.NewLine);
                }
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref tmpField);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>
        /// Macht aus dem alphanumerischen Feld "U_pFieldName" ein Memofeld mit gleichem Namen und
        /// Inhalt: die Werte wandern über ein Hilfsfeld, das alte Feld wird ersetzt.
        /// </summary>
        public static void ConvertAlphanumericColumnToMemoColumn(string pTableName, string pFieldName, NiSQLAnbieter pSQLAnbieter, ref string pResult)
        {
            NcDoCUFD tmpFieldDo = FeldErmitteln(pTableName, pFieldName);
            // Only alphanumeric fields (type "A") are converted; memo fields and missing fields
            // are left as they are, so calling this again is harmless.
            if (tmpFieldDo == null || tmpFieldDo.TypeID != "A")
            {
                return;
            }
            // Example: field "Notiz" uses the helper column "U_NotizTmp". If that helper already
            // exists, AddField returns silently and it is reused.
            string tmpHilfsfeld = pFieldName + "Tmp";
            string tmpErgebnis = string.Empty;
            // tmpErgebnis is kept apart from pResult, so errors collected earlier by the caller do
            // not stop this conversion.
            AddField(ref tmpErgebnis, pTableName, tmpHilfsfeld, tmpFieldDo.Descr, BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
            // The copy into the helper, the removal of the old field and its re-creation as memo
            // only run when the helper field was created without error.
            if (tmpErgebnis.Length == 0)
            {
                pSQLAnbieter.SQLBefehlAusfuehren(string.Format("UPDATE \"@{0}\" SET \"U_{1}\" = \"U_{2}\"", pTableName, tmpHilfsfeld, pFieldName));
                RemoveField(ref tmpErgebnis, pTableName, pFieldName);
                AddField(ref tmpErgebnis, pTableName, pFieldName, tmpFieldDo.Descr, BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
            }
            // Copy back and drop the helper only if every step so far succeeded; after a failure
            // the helper keeps the copied values.
            if (tmpErgebnis.Length == 0)
            {
                pSQLAnbieter.SQLBefehlAusfuehren(string.Format("UPDATE \"@{0}\" SET \"U_{1}\" = \"U_{2}\"", pTableName, pFieldName, tmpHilfsfeld));
                RemoveField(ref tmpErgebnis, pTableName, tmpHilfsfeld);
            }
            // All error lines of the conversion reach the caller together at the end.
            pResult += tmpErgebnis;
        }

        /// <summary>
        /// Löscht alle Zeilen der Benutzertabelle "@pTableName".
        /// </summary>
        public static void ClearTable(string pTableName, NiSQLAnbieter pSQLAnbieter)
        {
            pSQLAnbieter.SQLBefehlAusfuehren(string.Format("DELETE FROM \"@{0}\"", pTableName));
        }

        /// <summary>
        /// Liest eine nach einer eindeutigen Reihenfolge sortierte Abfrage (ORDER BY) in Seiten von
        /// pPageSize Zeilen und gibt alle Zeilen in einer Tabelle zurück.
        /// </summary>
        public static DataTable PaginatedSQLQuery(NiSQLAnbieter pSQLAnbieter, string pSQLStatement, Dictionary<string, object> pParameter = null, int pPageSize = 500)
        {
            DataTable tmpResult = null;
            // Offsets step by pPageSize: with 1200 rows and 500 per page the queries use offsets
            // 0, 500 and 1000. The third page has 200 rows and ends the loop.
            for (int tmpOffset = 0; ; tmpOffset += pPageSize)
            {
                // HANA takes LIMIT/OFFSET, other servers take OFFSET … FETCH NEXT. Both are
                // appended to the end of pSQLStatement, so it must already end with its ORDER BY.
                pSQLAnbieter.SQLAnweisung = NcEnvironment.DbServerType == BoDataServerTypes.dst_HANADB
                    ? string.Format("{0} LIMIT {1} OFFSET {2}", pSQLStatement, pPageSize, tmpOffset)
                    : string.Format("{0} OFFSET {2} ROWS FETCH NEXT {1} ROWS ONLY", pSQLStatement, pPageSize, tmpOffset);
                // The same parameters are passed with every page query.
                if (pParameter != null)
                {
                    foreach (KeyValuePair<string, object> tmpParameter in pParameter)
                    {
                        pSQLAnbieter.ParameterHinzufuegen(tmpParameter.Key, tmpParameter.Value);
                    }
                }
                DataTable tmpPage = pSQLAnbieter.SQLAbfrageAusfuehren();
                // Later pages are merged into the table of the first non-empty page.
                if (tmpPage != null && tmpPage.Rows.Count > 0)
                {
                    if (tmpResult == null)
                    {
                        tmpResult = tmpPage;
                    }
                    else
                    {
                        tmpResult.Merge(tmpPage);
                    }
                }
                // A short or missing page ends the loop. With exactly 1000 rows the third query
                // returns 0 rows and stops it; with no rows at all an empty DataTable is returned,
                // never null.
                if (tmpPage == null || tmpPage.Rows.Count < pPageSize)
                {
                    return tmpResult ?? new DataTable();
                }
            }
        }

        /// <summary>
        /// Passt eine Abfrage an einen HANA-Server an (TOP n wird LIMIT n); für andere Server bleibt
        /// sie unverändert.
        /// </summary>
        public static string HanaParser(string pSQLStatement)
        {
            // Statements for non-HANA servers are returned unchanged.
            if (NcEnvironment.DbServerType != BoDataServerTypes.dst_HANADB)
            {
                return pSQLStatement;
            }
            // Only a leading "SELECT TOP n" followed by whitespace is matched, case-insensitively.
            Match tmpTop = Regex.Match(pSQLStatement, @"^\s*SELECT\s+TOP\s+(\d+)\s", RegexOptions.IgnoreCase);
            // Example: "SELECT TOP 5 ItemCode FROM OITM" matches 13 characters and becomes "SELECT
            // ItemCode FROM OITM LIMIT 5".
            return tmpTop.Success ? "SELECT " + pSQLStatement.Substring(tmpTop.Length) + " LIMIT " + tmpTop.Groups[1].Value : pSQLStatement;
        }

        /// <summary>
        /// Die Benutzerfelder einer Tabelle (CUFD) mit ihren gültigen Werten (UFD1) in Values.
        /// </summary>
        public static List<NcDoCUFD> GetUDFListForTable(string pTableName)
        {
            // One SQL provider serves both the CUFD and the UFD1 query.
            NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            // A null result from either query is treated as an empty list.
            IList<NcDoCUFD> tmpFields = new NcDbCUFD(tmpSQLAnbieter).GetUDFsFromTable(pTableName) ?? new List<NcDoCUFD>();
            IList<NcDoUFD1> tmpValues = new NcDbUFD1(tmpSQLAnbieter).GetUDFValuesFromTable(pTableName) ?? new List<NcDoUFD1>();
            foreach (NcDoCUFD tmpField in tmpFields)
            {
                // Each field gets the valid values with its own FieldID; a field without values
                // gets an empty list.
                tmpField.Values = tmpValues.Where(v => v.FieldID == tmpField.FieldID).ToList();
            }
            return tmpFields.ToList();
        }

        /// <summary>
        /// Die Feldbeschreibung (CUFD) von "U_pFieldName" der Benutzertabelle "@pTableName" oder null.
        /// </summary>
        private static NcDoCUFD FeldErmitteln(string pTableName, string pFieldName)
        {
            // A new SQL provider is created for each lookup; the "@" is added here, so callers
            // pass the bare table name.
            return new NcDbCUFD(new NcBusinessOneInterfaceItemModel()).GetFieldID("@" + pTableName, pFieldName);
        }
    }
}
