/*
 * Extends the generated NCPROPERTYTRAN table access with paging, save-or-insert, deletes and
 * language-filtered lookups. All of these run through the inherited SQLInterface, and their
 * results are mapped by the inherited FillDOs. Save chooses between Insert and Update depending on
 * whether Code is empty, and deletes target either one row's Code or all rows of an owning
 * property. Lookups filter on U_SysLangCode using the numeric value of a SAPbobsCOM.BoSuppLangs
 * member, with German as the default.
 */
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCPROPERTYTRAN : NcDbNCPROPERTYTRANBase
    {
        //Constructors
        public NcDbNCPROPERTYTRAN(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        public IList<NcDoNCPROPERTYTRAN> GetAllPaginated()
        {
            // The standard select is ordered by Code, and the rows returned are marked as loaded
            // from the database and unchanged.
            var dataTable = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"");

            return FillDOs(dataTable, true, false, null);
        }

        /// <summary>
        /// Neue benutzerdefinierte Zeichenfolge speichern
        /// </summary>
        internal void Save(NcDoNCPROPERTYTRAN pDoPropertyTran)
        {
            if (string.IsNullOrEmpty(pDoPropertyTran.Code))
            {
                //Falls noch ein Code vorhanden ist, dann gibt es den Datensatz bereits und muss nur aktualisiert werden.
                var newCode = NcTableCodeGenerator.NewCode("NCPROPERTYTRAN");
                // Name gets the same generated value as Code.
                pDoPropertyTran.Code = newCode;
                pDoPropertyTran.Name = newCode;
                Insert(pDoPropertyTran);
            }
            else
            {
                // Update looks the row up by the code in OriginalValues if there is one, otherwise
                // by the current Code.
                Update(pDoPropertyTran);
            }
        }

        internal void Delete(NcDoNCPROPERTYTRAN pDoPropertyTran)
        {
            // A null entity or an empty Code does nothing, because there is no row to address.
            if (pDoPropertyTran == null || string.IsNullOrEmpty(pDoPropertyTran.Code))
                return;

            // The table name is written out directly here, so TABLE_NAME_PREFIX does not apply to
            // this delete.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTYTRAN\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoPropertyTran.Code);
            SQLInterface.SQLBefehlAusfuehren();
        }

        internal void DeleteAllFromProperty(NcDoNCPROPERTY pDoProperty)
        {
            if (pDoProperty == null || string.IsNullOrEmpty(pDoProperty.Code))
                return;

            // Removes every translation row whose U_PropertyCode equals the property's Code.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTYTRAN\" WHERE \"U_PropertyCode\" = @PropertyCode";
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pDoProperty.Code);
            SQLInterface.SQLBefehlAusfuehren();
        }

        internal IList<NcDoNCPROPERTYTRAN> SelectSingleLanguage(SAPbobsCOM.BoSuppLangs pLanguage = SAPbobsCOM.BoSuppLangs.ln_German)
        {
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCPROPERTYTRANBase.ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_SysLangCode\" = @SysLangCode";
            // The enum is bound as its int value, which is what U_SysLangCode is compared against.
            SQLInterface.ParameterHinzufuegen("@SysLangCode", (int)pLanguage);

            var dataTable = SQLInterface.SQLAbfrageAusfuehren();

            return FillDOs(dataTable, true, false, null);
        }

        internal NcDoNCPROPERTYTRAN SelectSingle(string pPropertyCode)
        {
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCPROPERTYTRANBase.ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_SysLangCode\" = @SysLangCode AND \"U_PropertyCode\" = @PropertyCode";
            // The language is always German here; if several rows match, only the first in result
            // order is returned, and null if none match.
            SQLInterface.ParameterHinzufuegen("@SysLangCode", (int)SAPbobsCOM.BoSuppLangs.ln_German);
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);

            var dataTable = SQLInterface.SQLAbfrageAusfuehren();

            IList<NcDoNCPROPERTYTRAN> result = FillDOs(dataTable, true, false, null);
            if (result.Count == 0)
                return null;

            return result[0];
        }

        internal NcDoNCPROPERTYTRAN GetByTitleAndLanguage(string pTitle, SAPbobsCOM.BoSuppLangs pLanguage = SAPbobsCOM.BoSuppLangs.ln_German)
        {
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCPROPERTYTRANBase.ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_SysLangCode\" = @SysLangCode AND \"U_Title\" = @Title";
            SQLInterface.ParameterHinzufuegen("@SysLangCode", (int)pLanguage);
            SQLInterface.ParameterHinzufuegen("@Title", pTitle);

            var dataTable = SQLInterface.SQLAbfrageAusfuehren();

            IList<NcDoNCPROPERTYTRAN> result = FillDOs(dataTable, true, false, null);
            // Returns the first matching row in result order, or null when nothing matches.
            if (result != null && result.Count > 0)
                return result.First();
            else
                return null;
        }
    }
}
