/*
 * Adds item queries for OITM on top of NcDbOITMBase: a paged load of all items, a code-and-name
 * list, variant lookup through NCITEM's U_MasterItemCode, text search, a single-code lookup and a
 * filtered load that also returns every user column. Most methods stage a statement on the
 * inherited SQLInterface, run it and map the DataTable with the inherited FillDOs. The filtered
 * load passes the aliased user columns as custom fields, so their values end up in each object's
 * CustomFields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOITM : NcDbOITMBase
    {
        //Die NcDbOITM wird für verschiedene Filter benötigt und daher manuell aufgearbeitet.
        //Erste  Datenübernahme ... Auswahl einer Eigenschaft(Y)
        //Zweite Datenübernahme ... Auswahl einer Artikelgruppe OITB.

        public NcDbOITM(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        /// <summary>
        /// This Method will return all Items from the Db
        /// (posible more than 10.000)
        /// </summary>
        /// <returns></returns>
        public IList<NcDoOITM> GetAllPaginated()
        {
            // The standard statement is ordered by ItemCode and handed to
            // NcDBHelper.PaginatedSQLQuery with 500 as its last argument; the single DataTable it
            // returns is mapped by FillDOs.
            var pagedItems = NcDBHelper.PaginatedSQLQuery(
                this.SQLInterface,
                base.STANDARD_SELECT_STATEMENT + " ORDER BY \"ItemCode\"",
                null, 500);

            //Ergebnis in Liste aufnehmen
            return this.FillDOs(pagedItems, true, false, null);
        }

        /// <summary>
        /// Gibt alle ItemCodes und ItemNamen zurück.
        /// </summary>
        /// <returns></returns>
        public IList<NcDoOITM> SelectItemCodeAndName()
        {
            // Only two columns are fetched, so rows are built by hand instead of through FillDOs;
            // ToString turns DBNull into an empty string, so a missing name comes back as ""
            // rather than null.
            string sqlStatement = string.Format(@"SELECT OITM.""ItemCode"" AS ""OITM.ItemCode"", OITM.""ItemName"" AS ""OITM.ItemName"" FROM {0}", this.TABLE_NAME);

            //SQL-Statement vorbereiten
            this.SQLInterface.SQLAnweisung = sqlStatement;

            DataTable sqlResultTable = this.SQLInterface.SQLAbfrageAusfuehren();

            List<NcDoOITM> tempList = new List<NcDoOITM>();

            foreach (DataRow row in sqlResultTable.Rows)
            {
                NcDoOITM newDo = new NcDoOITM();
                newDo.ItemCode = row["OITM.ItemCode"].ToString();
                newDo.ItemName = row["OITM.ItemName"].ToString();

                tempList.Add(newDo);
            }

            return tempList;
        }



        internal IList<NcDoOITM> SelectVarianten(string pItemCode)
        {
            NcDbNCITEM ncItem = new NcDbNCITEM(this.SQLInterface);

            // Variants are OITM rows joined to NCITEM on ItemCode = Code whose U_MasterItemCode
            // equals pItemCode, bound as @MasterItemCode.
            this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} " +
                                                            "FROM {1} INNER JOIN {2} ON  \"ItemCode\" = \"Code\" " +
                                                            "WHERE \"U_MasterItemCode\" = @MasterItemCode",
                                                            ALLE_SPALTEN, this.TABLE_NAME, ncItem.TABLE_NAME,
                                                            pItemCode);

            this.SQLInterface.ParameterHinzufuegen("@MasterItemCode",pItemCode);

            DataTable sqlResultTable = this.SQLInterface.SQLAbfrageAusfuehren();

            return this.FillDOs(sqlResultTable, true, false, null);
        }

        internal IList<NcDoOITM> ArtikelSuchen(string pSuchFilter,bool pNurMasterArtikel)
        {
            if (string.IsNullOrEmpty(pSuchFilter))
                return new List<NcDoOITM>();

            NcDbNCITEM ncItem = new NcDbNCITEM(this.SQLInterface);

            // Returns at most 300 items whose code or name contains the filter, matched
            // case-insensitively by upper-casing both the column and the filter; e.g. "ab" is
            // bound as "%AB%". The LEFT JOIN keeps items that have no NCITEM row.
            this.SQLInterface.SQLAnweisung = string.Format("SELECT TOP 300 {0} FROM {1} " +
                                                                        "LEFT JOIN {2} ON OITM.\"ItemCode\" = NCITEM.\"Code\" " +
                                                                        "WHERE (UPPER(OITM.\"ItemCode\") " +
                                                                        "LIKE @SuchFilterCode OR UPPER(OITM.\"ItemName\") LIKE @SuchFilterName)", 
                                                                        ALLE_SPALTEN,this.TABLE_NAME,ncItem.TABLE_NAME);
            // Through the LEFT JOIN, an item without an NCITEM row has a null U_MasterItemCode, so
            // it counts as a master item, as does a row with an empty master code.
            if (pNurMasterArtikel)
            {
                this.SQLInterface.SQLAnweisung = $"{this.SQLInterface.SQLAnweisung} AND (NCITEM.\"U_MasterItemCode\" IS NULL OR NCITEM.\"U_MasterItemCode\" = '')";
            }

            this.SQLInterface.ParameterHinzufuegen("@SuchFilterCode", $"%{pSuchFilter.ToUpper()}%");
            this.SQLInterface.ParameterHinzufuegen("@SuchFilterName", $"%{pSuchFilter.ToUpper()}%");

            DataTable sqlResultTable = this.SQLInterface.SQLAbfrageAusfuehren();

            return this.FillDOs(sqlResultTable, true, false, null);
        }

        /// <summary>
        /// Exact, case-insensitive code lookup on the standard statement; returns null for an empty
        /// code or no match, and the first row if several match.
        /// </summary>
        internal NcDoOITM ArtikelSuchen(string pItemCode)
        {
            if (string.IsNullOrEmpty(pItemCode))
                return null;

            NcDbNCITEM ncItem = new NcDbNCITEM(this.SQLInterface);

            this.SQLInterface.SQLAnweisung = base.STANDARD_SELECT_STATEMENT + " WHERE UPPER(OITM.\"ItemCode\") = @ItemCode";
            this.SQLInterface.ParameterHinzufuegen("@ItemCode", pItemCode.ToUpper());

            DataTable sqlResultTable = this.SQLInterface.SQLAbfrageAusfuehren();

            IList<NcDoOITM> itemList = this.FillDOs(sqlResultTable, true, false, null);
            if ((itemList != null) && itemList.Count > 0)
                return itemList.First();
            return null;
        }

        /// <summary>
        /// Both filter lists must be non-null, since they are enumerated and Count is read without
        /// a check; pFieldMapping may be null.
        /// </summary>
        public IList<NcDoOITM> GetFilteredItems(List<NcQryGroupsVM> pEigenschaftFilter,List<NcItemGroupsVM> pArtikelgruppenFilter, List<NcFieldMappingVM> pFieldMapping)
        {
            //Reihenfolge der Artikel
            string itemOrder = "\"ItemCode\"";

            if(pFieldMapping != null)
            {
                 // When the mapping has an entry for U_MasterItemCode, results sort first by that
                 // mapped column under its user-column alias, then by ItemCode; e.g. a
                 // DatabaseColumnName of U_Master gives "OITM.UMaster" ASC, "ItemCode". The alias
                 // resolves because the loop below selects every U_ column under the same
                 // underscore-free name.
                 itemOrder = pFieldMapping.FirstOrDefault(x => x.ColumnName == "U_MasterItemCode")?.SboField.DatabaseColumnName;
                if (itemOrder != null)
                {
                    itemOrder = itemOrder.Replace("_","");
                    itemOrder = $"\"OITM.{itemOrder}\" ASC, \"ItemCode\"";
                }
                else
                {
                    itemOrder = "\"ItemCode\"";
                }
            }


            //Um Custom-Felder dynamisch zu holen.
            //Ziel der folgenden Konstrucktion ist es, dass alle Felder aus OITM per SELECT * mitgenommen werden können.
            //Zusätzlich kommen die dynamischen Felder.
            //Der erste Versuch, dies dynamisch zu holen, ist, den Custom-Field-Namen zu extrahieren und aus den Spalten-Namen das ersetzte Underline herauszunehmen.
            //Es ergibt aber noch zu viele Kollisionen. Aus diesem wird im zweiten Schritt anstelle des TableName ein Alias verwendet.
            List<string> columns = GetCustomFields();

            List<string> tableAndColumnNames = new List<string>();

            string customFieldsWithAlias = string.Empty;
            foreach (string customFieldName in columns)
            {
                // Each user column is selected under the alias OITM.<name without underscores>,
                // e.g. U_Net_Weight as "OITM.UNetWeight", and the same alias goes into the list
                // FillDOs uses to copy the values into CustomFields.
                customFieldsWithAlias += $"OITM.\"{customFieldName}\" AS \"OITM.{customFieldName.Replace("_", "")}\", ";
                tableAndColumnNames.Add($"OITM.{customFieldName.Replace("_", "")}");
            }

            // TrimEnd with the characters ',' and ' ' removes the trailing separator.
            if (!string.IsNullOrEmpty(customFieldsWithAlias))
                customFieldsWithAlias = customFieldsWithAlias.TrimEnd(", ".ToCharArray());

            //Where-Condition für den SQL-String
            string whereCondition = " WHERE 0=0 ";
            // Starting from 0=0 lets every property filter append as AND; each requires its column
            // to equal 'Y'.
            foreach (NcQryGroupsVM eigenschaftFilter in pEigenschaftFilter)
            {
                whereCondition += $" AND \"{eigenschaftFilter.ColumnName}\" = 'Y' ";
            }

            // Group filters form one OR block seeded with 0=1; e.g. groups 100 and 105 give AND
            // (0=1 OR "ItmsGrpCod" = 100 OR "ItmsGrpCod" = 105 ). An empty list adds no group
            // condition at all.
            if (pArtikelgruppenFilter.Count > 0)
            {
                whereCondition += " AND (0=1 ";
            }
            foreach (NcItemGroupsVM artikelgruppeFilter in pArtikelgruppenFilter)
            {
                whereCondition += $" OR \"ItmsGrpCod\" = {artikelgruppeFilter.GroupCode} ";
            }
            if (pArtikelgruppenFilter.Count > 0)
            {
                whereCondition += " ) ";
            }

            string select = ALLE_SPALTEN;

            if (!string.IsNullOrEmpty(customFieldsWithAlias))
                select = $"{select}, {customFieldsWithAlias}";

            this.SQLInterface.SQLAnweisung = $"SELECT {select} FROM {TABLE_NAME} {whereCondition} ORDER BY {itemOrder} ";
                                                      

            // The built statement is passed to NcDBHelper.PaginatedSQLQuery with 200 as its last
            // argument.
            DataTable sqlResultTable = NcDBHelper.PaginatedSQLQuery(
                this.SQLInterface, this.SQLInterface.SQLAnweisung, null, 200);

            return this.FillDOs(sqlResultTable, true, false, tableAndColumnNames);
        }



        /// <summary>
        /// Asks NcDbColumnReader for the OITM columns matched by "U_" and returns just their names.
        /// </summary>
        private List<string> GetCustomFields()
        {
            List<string> result = new List<string>();
            NcDbColumnReader columnReader = new NcDbColumnReader(this.SQLInterface);

            IList<NcDoColumnReader> columns = columnReader.GetColumnNames("OITM", "U_");
            foreach (NcDoColumnReader column in columns)
            {
                result.Add(column.ColumnName);
            }
            return result;
        }
    }
}
