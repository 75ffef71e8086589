/*
 * Extends the generated base class with reads and writes on @NCITEMTRAN by U_ItemPlatformCode and
 * language: single-row lookups, an insert-or-update Save, a delete by item and language, and a
 * full read sorted by Code. Each query sets SQLAnweisung on the shared interface, binds its
 * parameters, runs it and maps rows with the inherited FillDOs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMTRAN : NcDbNCITEMTRANBase
    {
        public NcDbNCITEMTRAN(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        /// <summary>
        /// Returns the first row whose U_ItemPlatformCode matches, or null when none does. Any
        /// further matches are ignored.
        /// </summary>
        public NcDoNCITEMTRAN SelectSingle(String pItemPlatformCode)
        {

            var query =
                String.Format(
                    "SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode",
                    ALLE_SPALTEN, TABLE_NAME);

            this.SQLInterface.SQLAnweisung = query;
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
            var resultTable = this.SQLInterface.SQLAbfrageAusfuehren();

            var resultList = this.FillDOs(resultTable, true, false, null);

            if (resultList.Count == 0)
            {
                return null;
            }

            return resultList[0];
        }

        /// <summary>
        /// A null or empty Code marks a new record. A code from NcTableCodeGenerator then becomes
        /// both Code and Name before Insert. Otherwise Update keys on the existing Code.
        /// </summary>
        public void Save(NcDoNCITEMTRAN pItemTran)
        {
            if (String.IsNullOrEmpty(pItemTran.Code))
            {
                var code = NcTableCodeGenerator.NewCode("NCITEMTRAN");
                pItemTran.Code = code;
                pItemTran.Name = code;
                this.Insert(pItemTran);
            }
            else
            {
                this.Update(pItemTran);
            }
        }

        /// <summary>
        /// The language enum is bound as its integer value to compare with U_SysLangCode. Returns
        /// the first match, or null if there is none.
        /// </summary>
        internal NcDoNCITEMTRAN GetByLanguageSysLangCode(String pItemPlatformCode, SAPbobsCOM.BoSuppLangs pSysLangCode)
        {
            this.SQLInterface.SQLAnweisung = String.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode AND \"U_SysLangCode\" = @SysLangCode", ALLE_SPALTEN, TABLE_NAME);
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
            this.SQLInterface.ParameterHinzufuegen("@SysLangCode", Convert.ToInt32(pSysLangCode));
            var result = this.SQLInterface.SQLAbfrageAusfuehren();
            var itemTranList = this.FillDOs(result, true, false, null);
            if (itemTranList == null || itemTranList.Count == 0)
            {
                return null;
            }
            return itemTranList[0];
        }

        internal bool RemoveTextByItemAndLanguage(string pItemPlatformCode, int pLanguageCode)
        {
            // Names the table directly rather than through TABLE_NAME. Returns the result of
            // SQLBefehlAusfuehren, run unbatched.
            this.SQLInterface.SQLAnweisung = string.Format("DELETE FROM {0} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode AND \"U_SysLangCode\" = @SysLangCode", "\"@NCITEMTRAN\"");
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
            this.SQLInterface.ParameterHinzufuegen("@SysLangCode", pLanguageCode);

            return this.SQLInterface.SQLBefehlAusfuehren(false);
        }

        public IList<NcDoNCITEMTRAN> GetAllPaginated()
        {
            // Reads all rows of the standard statement, sorted by Code, through
            // NcDBHelper.PaginatedSQLQuery with 500 passed as its last argument, and maps them as
            // loaded and unmodified.
            DataTable tempTable = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return FillDOs(tempTable, true, false, null);
        }
    }
}
