/*
 * Adds queries and writes for the @NCITEMPRICE table keyed by an item's platform code, on top of
 * the mapping it inherits. Each method sets a statement on the shared SQLInterface, adds its
 * parameters, runs it and turns any rows into NcDoNCITEMPRICE objects through FillDOs. Save and
 * SaveBatch choose insert or update by whether Code is empty, and give new rows a generated code
 * that also serves as Name.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System.Collections.Generic;
using System.Data;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMPRICE : NcDbNCITEMPRICEBase
    {
        public NcDbNCITEMPRICE(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {

        }

        public IList<NcDoNCITEMPRICE> PreiseDesArtikelsAbrufen(string pItemPlatformCode)
        {
            // Selects every price row for one platform code, using the aliased columns that
            // FillDOs expects.
            string tempSQL = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @PlatformCode", NcDbNCITEMPRICE.ALLE_SPALTEN, this.TABLE_NAME);
            this.SQLInterface.SQLAnweisung = tempSQL;
            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            DataTable tempResult = this.SQLInterface.SQLAbfrageAusfuehren();
            return this.FillDOs(tempResult, true, false, null);
        }

        internal int GetCountByItemPlatformCode(string pItemPlatformCode)
        {
            this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @PlatformCode ", NcDbNCITEMPRICE.ALLE_SPALTEN, this.TABLE_NAME);
            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            DataTable tempResult = this.SQLInterface.SQLAbfrageAusfuehren();
            // Counts by loading and mapping every matching row rather than with COUNT(*).
            return this.FillDOs(tempResult, true, false, null).Count;
        }

        public void SaveBatch(string pItemBaseCode, List<NcDoNCITEMPRICE> pPreisListe)
        {
            foreach (var preis in pPreisListe)
            {
                if (string.IsNullOrEmpty(preis.Code))
                {
                    // NewCode is asked for a code for the NCITEMPRICE table, and that value
                    // becomes both Code and Name.
                    string tempNextCode = NcTableCodeGenerator.NewCode("NCITEMPRICE");
                    preis.Code = tempNextCode;
                    preis.Name = tempNextCode;
                    preis.UItemPlatformCode = pItemBaseCode;
                    this.Insert(preis);
                }
                else
                {
                    // SaveBatch sets the platform code on every price on both paths, while Save
                    // leaves it as the caller set it.
                    preis.UItemPlatformCode = pItemBaseCode;
                    this.Update(preis);
                }
            }
        }

        public void Save(NcDoNCITEMPRICE pPreis)
        {
            if (string.IsNullOrEmpty(pPreis.Code))
            {
                string tempNextCode = NcTableCodeGenerator.NewCode("NCITEMPRICE");
                pPreis.Code = tempNextCode;
                pPreis.Name = tempNextCode;
                this.Insert(pPreis);
            }
            else
            {
                this.Update(pPreis);
            }
        }

        internal void DeleteSingle(NcDoNCITEMPRICE pDoNCITEMPRICE)
        {
            // The table name is written out here, so TABLE_NAME_PREFIX does not apply to this
            // delete or to RemoveAllFromPlatformItem.
            string tempSQL = "DELETE FROM \"@NCITEMPRICE\" WHERE \"Code\" = @Code";
            this.SQLInterface.SQLAnweisung = tempSQL;
            this.SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMPRICE.Code);
            this.SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <param name="pItemPlatformCode">STRING</param>
        /// <param name="pGroupCode">INT</param>
        internal NcDoNCITEMPRICE SelectPriceByItemAndCustomerGroup(string pItemPlatformCode, int pGroupCode)
        {
            // Only tiers with U_QuantityFrom of at most 1 match. With no ORDER BY, the first of
            // several matches depends on the order the database returns.
            string tempSQL = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @PlatformCode AND \"U_CustomerGroupCode\" = @CustomerGroup  AND \"U_QuantityFrom\" <= 1 ", NcDbNCITEMPRICE.ALLE_SPALTEN, this.TABLE_NAME);

            this.SQLInterface.SQLAnweisung = tempSQL;
            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            this.SQLInterface.ParameterHinzufuegen("@CustomerGroup", pGroupCode);
            DataTable tempResult = this.SQLInterface.SQLAbfrageAusfuehren();

            IList<NcDoNCITEMPRICE> tempDOs = this.FillDOs(tempResult, true, false, null);

            // No match yields null rather than an empty object.
            if (tempDOs.Count == 0)
                return null;

            return tempDOs[0];
        }

        internal bool RemoveAllFromPlatformItem(string pItemPlatformCode)
        {
            this.SQLInterface.SQLAnweisung = string.Format("DELETE FROM {0} WHERE \"U_ItemPlatformCode\" = @PlatformCode ", "\"@NCITEMPRICE\"");
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);

            // Returns the command's success flag from the SQL interface.
            return SQLInterface.SQLBefehlAusfuehren(false);
        }

        public IList<NcDoNCITEMPRICE> GetAllPaginated()
        {
            // Rows are ordered by Code, and 500 is handed to the paging helper together with the
            // standard select.
            DataTable tempDataTable = NcDBHelper.PaginatedSQLQuery(this.SQLInterface, this.STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return this.FillDOs(tempDataTable, true, false, null);
        }
    }
}
