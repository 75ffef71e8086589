/*
 * Extends NcDbNCITEMCROSSBase with cross-selling operations on "@NCITEMCROSS" rows, which are
 * keyed by Code and grouped by U_ItemPlatformCode. Reads build SQL on the inherited SQLInterface
 * and turn the resulting table into NcDoNCITEMCROSS objects with the inherited FillDOs. Saves call
 * Insert for objects without a Code, after generating one with NcTableCodeGenerator, and Update
 * for all others. Deletes remove either a single Code or every row of one platform item.
 */
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMCROSS : NcDbNCITEMCROSSBase
    {
        #region - Konstruktoren -

        /// <summary> Initialisierung der Datenzugriffsklasse </summary>
        /// <param name="pSQLInterface">Datenbankzugriff Implementierung des SQL Interface.</param>
        public NcDbNCITEMCROSS(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }
        #endregion

        #region Methoden

        /// <summary>
        /// Appends an ORDER BY on Code to the standard select and runs it through
        /// NcDBHelper.PaginatedSQLQuery with the value 500. The rows are marked as loaded and not
        /// modified.
        /// </summary>
        public IList<NcDoNCITEMCROSS> GetAllPaginated()
        {
            DataTable result = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);

            return FillDOs(result, true, false, null);
        }

        /// <summary>
        /// Loads every cross-selling row whose U_ItemPlatformCode equals the given code; no match
        /// gives an empty list.
        /// </summary>
        public IList<NcDoNCITEMCROSS> ZugeordneteCrossellingArtikelLaden(string pItemPlatformCode)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode",
                NcDbNCITEMCROSSBase.ALLE_SPALTEN, TABLE_NAME);

            SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

            var tmpDt = SQLInterface.SQLAbfrageAusfuehren();

            return FillDOs(tmpDt, true, false, null);
        }

        /// <summary>
        /// Counts by loading the full matching rows and taking the list size, not by running
        /// COUNT(*).
        /// </summary>
        internal int GetCountByItemPlatformCode(string pItemPlatformCode)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @PlatformCode ",
                NcDbNCITEMCROSSBase.ALLE_SPALTEN, TABLE_NAME);
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            var tmpDt = SQLInterface.SQLAbfrageAusfuehren();

            var tmpList = FillDOs(tmpDt, true, false, null);

            return tmpList.Count;
        }

        /// <summary>
        /// Saves the items in list order with the same insert-or-update rule as Save. Items whose
        /// Code is null or empty receive a freshly generated code before they are inserted.
        /// </summary>
        internal void SaveBatch(List<NcDoNCITEMCROSS> pCrossListe)
        {
            foreach (var tmpItem in pCrossListe)
            {
                if (string.IsNullOrEmpty(tmpItem.Code))
                {
                    var tmpCode = NcTableCodeGenerator.NewCode("NCITEMCROSS");
                    // The generated code is used for both Code and Name.
                    tmpItem.Code = tmpCode;
                    tmpItem.Name = tmpCode;
                    Insert(tmpItem);
                }
                else
                {
                    Update(tmpItem);
                }

            }
        }

        internal void Save(NcDoNCITEMCROSS pItemCross)
        {
            // A null or empty Code means the row is new; any other Code is updated through the
            // inherited Update, which matches on the original Code.
            if (string.IsNullOrEmpty(pItemCross.Code))
            {
                var tmpCode = NcTableCodeGenerator.NewCode("NCITEMCROSS");
                pItemCross.Code = tmpCode;
                pItemCross.Name = tmpCode;
                Insert(pItemCross);
            }
            else
            {
                Update(pItemCross);
            }
        }

        internal void DeleteSingle(NcDoNCITEMCROSS pDoNCITEMCROSS)
        {
            // Deletes the single row whose Code matches the object's Code.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMCROSS\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMCROSS.Code);

            SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// Deletes every row linked to the given platform item code and returns the provider's
        /// result from SQLBefehlAusfuehren.
        /// </summary>
        internal bool RemoveAllFromPlatformItem(string pItemPlatformCode)
        {
            SQLInterface.SQLAnweisung = string.Format("DELETE FROM {0} WHERE \"{1}\" = @PlatformCode ",
                "\"@NCITEMCROSS\"", "U_ItemPlatformCode");

            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            return SQLInterface.SQLBefehlAusfuehren(false);
        }
        #endregion
    }


}
