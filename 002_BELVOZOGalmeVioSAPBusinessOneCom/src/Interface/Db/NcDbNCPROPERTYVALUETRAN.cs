/*
 * Extends the table access for NCPROPERTYVALUETRAN with paging, deletes by row or by property
 * value, lookups by property value and language, and a Save that chooses between Insert and
 * Update. Most methods set SQL text and parameters on the inherited SQLInterface and run it at
 * once. Read results pass through the inherited FillDOs, marked as coming from the database and
 * unmodified.
 */
using System.Collections.Generic;
using System.Linq;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCPROPERTYVALUETRAN : NcDbNCPROPERTYVALUETRANBase
	{
        #region Constructor
		public NcDbNCPROPERTYVALUETRAN(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) { }
        #endregion Constructor

        #region Methods
        public IList<NcDoNCPROPERTYVALUETRAN> GetAllPaginated()
        {
            // ORDER BY "Code" gives the rows a defined order for NcDBHelper.PaginatedSQLQuery,
            // which is called here with 500 as its last argument.
            var vDtResult = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
			return FillDOs(vDtResult, true, false, null);
        }

        internal void Delete(NcDoNCPROPERTYVALUETRAN pDoPropertyValueTran)
        {
            // A null object, or one without a Code, returns without any database call.
            if (pDoPropertyValueTran == null || string.IsNullOrEmpty(pDoPropertyValueTran.Code))
            {
                return;
            }
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTYVALUETRAN\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoPropertyValueTran.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        /// <summary>
        /// Removes every translation row whose U_PropertyValueCode equals the given value's Code,
        /// with the same null or empty guard as Delete.
        /// </summary>
        internal void DeleteAllFromPropertyValue(NcDoNCPROPERTYVALUE pDoPropertyValue)
        {
            if (pDoPropertyValue == null || string.IsNullOrEmpty(pDoPropertyValue.Code))
            {
                return;
            }
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTYVALUETRAN\" WHERE \"U_PropertyValueCode\" = @PropertyValueCode";
            SQLInterface.ParameterHinzufuegen("@PropertyValueCode", pDoPropertyValue.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        internal NcDoNCPROPERTYVALUETRAN GetByLanguageCode(string pPropertyValueCode, int pSysLangCode)
        {
            SQLInterface.SQLAnweisung = $"{STANDARD_SELECT_STATEMENT} WHERE \"U_PropertyValueCode\" = @PropertyValueCode AND \"U_SysLangCode\" = @SysLangCode";
            SQLInterface.ParameterHinzufuegen("@PropertyValueCode", pPropertyValueCode);
            SQLInterface.ParameterHinzufuegen("@SysLangCode", pSysLangCode);
            var vDtResult = SQLInterface.SQLAbfrageAusfuehren();
            var vResults = FillDOs(vDtResult, true, false, null);
            // Returns the first matching row, or null when no row matches.
            return vResults != null && vResults.Count > 0 ? vResults.First() : null;
        }

        internal IList<NcDoNCPROPERTYVALUETRAN> GetByPropertyValueCode(string pPropertyValueCode)
        {
            SQLInterface.SQLAnweisung = $"{STANDARD_SELECT_STATEMENT} WHERE \"U_PropertyValueCode\" = @PropertyValueCode";
            SQLInterface.ParameterHinzufuegen("@PropertyValueCode", pPropertyValueCode);
            var vDtResult = SQLInterface.SQLAbfrageAusfuehren();
            var vResults = FillDOs(vDtResult, true, false, null);
            // Returns null, not an empty list, when no row matches, so callers must check for
            // null.
            return vResults != null && vResults.Count > 0 ? vResults : null;
        }

        /// <summary>
        /// Returns the standard-language translations of all values that belong to property pCode,
        /// by joining each translation to its value row.
        /// </summary>
        internal IList<NcDoNCPROPERTYVALUETRAN> SelectAllOfStandardLanguage(string pCode)
        {
            var vDbPropertyValue = new NcDbNCPROPERTYVALUE(SQLInterface);
            var vStatischeDaten = new NcStatischeDatenVM();

            // The standard language's SysLangCode is written into the query text as an integer,
            // while the property code is passed as a parameter.
            var vQuery = $"SELECT {ALLE_SPALTEN} " +
                $"FROM {TABLE_NAME} INNER JOIN {vDbPropertyValue.TABLE_NAME} " +
                $"ON NCPROPERTYVALUETRAN.\"U_PropertyValueCode\" = NCPROPERTYVALUE.\"Code\" " +
                $" WHERE NCPROPERTYVALUE.\"U_PropertyCode\" = @PropertyCode AND NCPROPERTYVALUETRAN.\"U_SysLangCode\" = {(int)vStatischeDaten.StandardSprache.SysLangCode}";
            SQLInterface.SQLAnweisung = vQuery;
            SQLInterface.ParameterHinzufuegen("@PropertyCode", pCode);
            var vDtResult = SQLInterface.SQLAbfrageAusfuehren();
            return FillDOs(vDtResult, true, false, null);
        }
        public void Save(NcDoNCPROPERTYVALUETRAN pPropertyValueTran)
        {
            // An empty Code marks a new row: a code from NcTableCodeGenerator becomes both Code
            // and Name before Insert runs; otherwise Update finds the row by its Code.
            if (string.IsNullOrEmpty(pPropertyValueTran.Code))
            {
                var vNewCode = NcTableCodeGenerator.NewCode("NCPROPERTYVALUETRAN");
                pPropertyValueTran.Code = vNewCode;
                pPropertyValueTran.Name = vNewCode;
                Insert(pPropertyValueTran);
            }
            else
            {
                Update(pPropertyValueTran);
            }
        }

        #endregion Methods
	}
}
