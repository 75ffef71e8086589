/*
 * Extends the NCITEMPROPERTYVALUE table access with paginated loading ordered by Code, lookups by
 * property code and language, and save and delete helpers. Saving chooses Insert or Update by
 * whether the object already has a Code. A new object gets a generated code used as both Code and
 * Name. Queries use the inherited SQL interface in the same order: set the statement, add
 * parameters, execute.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMPROPERTYVALUE : NcDbNCITEMPROPERTYVALUEBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pSQLInterface"></param>
        public NcDbNCITEMPROPERTYVALUE(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        public IList<NcDoNCITEMPROPERTYVALUE> GetAllPaginated()
        {
            // Ordering by Code gives the paginated helper a stable row order across pages.
            DataTable vDataTable = NcDBHelper.PaginatedSQLQuery(SQLInterface, this.STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return FillDOs(vDataTable, true, false, null);
        }

        /// <summary>
        /// Finde Wertbeschreibung mit Sprache.
        /// </summary>
        /// <param name="pItemPropertyCode">Eigenschaft.</param>
        /// <param name="pSysLangCode">Sprachcode.</param>
        public NcDoNCITEMPROPERTYVALUE GetByLanguageCode(string pItemPropertyCode ,  SAPbobsCOM.BoSuppLangs pSysLangCode)
        {
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCITEMPROPERTYVALUEBase.ALLE_SPALTEN } FROM {TABLE_NAME} WHERE \"U_ItemPropertyCode\" = @ItemPropertyCode AND \"U_SysLangCode\" = @SysLangCode";
            SQLInterface.ParameterHinzufuegen("@ItemPropertyCode", pItemPropertyCode);
            // The language enum is bound as its integer value.
            SQLInterface.ParameterHinzufuegen("@SysLangCode", Convert.ToInt32(pSysLangCode));

            var vTable = SQLInterface.SQLAbfrageAusfuehren();

            // Only the first matching row is returned; when nothing matches, FirstOrDefault gives
            // null.
            return FillDOs(vTable, true, false,null).FirstOrDefault();
        }

        public IList<NcDoNCITEMPROPERTYVALUE> GetByPropertyCode(string pItemPropertyCode)
        {
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCITEMPROPERTYVALUEBase.ALLE_SPALTEN } FROM {TABLE_NAME} WHERE \"U_ItemPropertyCode\" = @ItemPropertyCode";
            SQLInterface.ParameterHinzufuegen("@ItemPropertyCode", pItemPropertyCode);

            var vTable = SQLInterface.SQLAbfrageAusfuehren();

            return FillDOs(vTable, true, false, null);
        }

        internal void SaveBatch(List<NcDoNCITEMPROPERTYVALUE> pEigenschaftsWerteListe)
        {
            // Each element goes through the same steps as Save with pIsBatching false.
            foreach (var prop in pEigenschaftsWerteListe)
            {
                // A null or empty Code marks an object that is not stored yet; any other value is
                // updated in place.
                if (string.IsNullOrEmpty(prop.Code))
                {
                    // The generated code becomes both Code and Name of the new row.
                    string code = NcTableCodeGenerator.NewCode("NCITEMPROPERTYVALUE");

                    prop.Code = code;
                    prop.Name = code;

                    // The link to the parent property is taken from ItemProperty only when
                    // UItemPropertyCode is still empty.
                    if (string.IsNullOrEmpty(prop.UItemPropertyCode) && prop.ItemProperty != null)
                    {
                        prop.UItemPropertyCode = prop.ItemProperty.Code;
                    }
               
                    Insert(prop, false);
                }
                else
                {
                    Update(prop, false);
                }
            }
        }

        internal void Save(NcDoNCITEMPROPERTYVALUE pItemPropertyValue , bool pIsBatching = false)
        {
            if (string.IsNullOrEmpty(pItemPropertyValue.Code))
            {
                string code = NcTableCodeGenerator.NewCode("NCITEMPROPERTYVALUE");

                pItemPropertyValue.Code = code;
                pItemPropertyValue.Name = code;

                if (string.IsNullOrEmpty(pItemPropertyValue.UItemPropertyCode) && pItemPropertyValue.ItemProperty != null)
                {
                    pItemPropertyValue.UItemPropertyCode = pItemPropertyValue.ItemProperty.Code;
                }
               
                Insert(pItemPropertyValue , pIsBatching);
            }
            else
            {
                Update(pItemPropertyValue , pIsBatching);
            }
        }

        internal void DeleteSingle(NcDoNCITEMPROPERTYVALUE pItemPropertyValue)
        {
            // A null argument does nothing.
            if (pItemPropertyValue == null) return;

            // The table name is written literally here rather than taken from TABLE_NAME.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMPROPERTYVALUE\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pItemPropertyValue.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        internal bool RemoveAllFromItemProperty(string pItemPropertyCode)
        {
            // Removes every value row of the given property and returns the result of the execute
            // call.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMPROPERTYVALUE\" WHERE \"U_ItemPropertyCode\" = @ItemPropertyCode ";
            SQLInterface.ParameterHinzufuegen("@ItemPropertyCode", pItemPropertyCode);
            return SQLInterface.SQLBefehlAusfuehren(false);
        }
    }
}
