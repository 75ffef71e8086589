/*
 * Extends the NCITEMPLATFORM table access with lookups by item and platform code, a paginated full
 * read, a save path and a delete. Each query sets its statement and parameters on the inherited
 * provider and maps the result through FillDOs. Save inserts with a generated code when Code is
 * empty and updates otherwise.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System;
using System.Collections.Generic;
using System.Data;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMPLATFORM : NcDbNCITEMPLATFORMBase
    {
        public NcDbNCITEMPLATFORM(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        public IList<NcDoNCITEMPLATFORM> GetAllPaginated()
        {
            // Ordering by Code gives the paged reads a fixed row order. All rows come back marked
            // as loaded and unmodified.
            DataTable lDataTable = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);

            return FillDOs(lDataTable, true, false, null);
        }

        public NcDoNCITEMPLATFORM GetByPlatform(String pItemCode, String pPlattformCode)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemCode\" = @ItemCode and \"U_PlatformCode\" = @PlatformCode", ALLE_SPALTEN, TABLE_NAME);
            SQLInterface.ParameterHinzufuegen("@ItemCode", pItemCode);
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pPlattformCode);
            DataTable lTable = SQLInterface.SQLAbfrageAusfuehren();
            IList<NcDoNCITEMPLATFORM> lArticlePlattform = FillDOs(lTable, true, false, null);
            // Returns null when nothing matches; when several rows match, only the first in result
            // order is returned.
            if (lArticlePlattform.Count == 0)
            {
                return null;
            }
            return lArticlePlattform[0];
        }

        public IList<NcDoNCITEMPLATFORM> GetByItemCode(String pItemCode)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemCode\" = @ItemCode ", ALLE_SPALTEN, TABLE_NAME);
            SQLInterface.ParameterHinzufuegen("@ItemCode", pItemCode);
            DataTable lTable = SQLInterface.SQLAbfrageAusfuehren();
            return FillDOs(lTable, true, false, null);
        }

        public void Save(NcDoNCITEMPLATFORM pItemPlatform)
        {
            // A null or empty Code marks a new record. The generated code is used as both Code and
            // Name before inserting; any other Code goes to Update.
            if (string.IsNullOrEmpty(pItemPlatform.Code))
            {
                //Code per Autonummer erzeugen
                string lNewCode = NcTableCodeGenerator.NewCode("NCITEMPLATFORM");
                pItemPlatform.Code = lNewCode;
                pItemPlatform.Name = lNewCode;
                Insert(pItemPlatform);
            }
            else
            {
                Update(pItemPlatform);
            }
        }


        internal bool RemoveAllByItemCode(string pItemCode, string pPlatformCode)
        {
            // The table name is written directly, quoted and without TABLE_NAME_PREFIX or an
            // alias, unlike the lookups that use TABLE_NAME. The provider's result for the command
            // is returned as is.
            SQLInterface.SQLAnweisung = string.Format("DELETE FROM {0} WHERE \"U_ItemCode\" = @ItemCode and \"U_PlatformCode\" = @PlatformCode", "\"@NCITEMPLATFORM\"");
            SQLInterface.ParameterHinzufuegen("@ItemCode", pItemCode);
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pPlatformCode);

            return SQLInterface.SQLBefehlAusfuehren(false);
        }
    }
}
