/*
 * Reads, saves and deletes the NCCATEGORYTRAN rows for a category on top of the base class's SQL
 * helpers. Each method sets the statement text on the shared SQL interface, then binds its
 * parameters, then executes. Saving decides between insert and update by whether the object
 * already has a Code.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCCATEGORYTRAN : NcDbNCCATEGORYTRANBase
    {
		#region *** Constructor ***
		public NcDbNCCATEGORYTRAN(Framework.Common.Interface.NiSQLAnbieter pSQLInterface): base(pSQLInterface)
		{
		}
		#endregion // Constructor

        internal NcDoNCCATEGORYTRAN SelectSingle(String pCategoryCode, Int32 pSysLangCode = 1)
        {
            // The language code is an Int32, so it is formatted into the text, while the category
            // code is bound as a parameter. The default language is 1.
            String mSQLStatement = String.Format("SELECT {0} FROM {1} WHERE \"U_CategoryCode\" = @CategoryCode AND \"U_SysLangCode\" = {2}", ALLE_SPALTEN, TABLE_NAME, pSysLangCode);
            SQLInterface.SQLAnweisung = mSQLStatement;
            // A null category code is bound as an empty string, so the parameter always carries a
            // value.
            SQLInterface.ParameterHinzufuegen("@CategoryCode", pCategoryCode ?? String.Empty);

            System.Data.DataTable mCategory = SQLInterface.SQLAbfrageAusfuehren();

            // The rows come back flagged as loaded from the database and unmodified, with no
            // custom fields.
            IList<NcDoNCCATEGORYTRAN> mCategoryTranList = FillDOs(mCategory, true, false, null);



            // Returns null when no row matches; when several rows match, the first one is
            // returned.
            if(mCategoryTranList.Count == 0) { return null; }

            return mCategoryTranList[0];
        }

        internal void SaveSingle(NcDoNCCATEGORYTRAN pCategoryTran)
        {
            // An object without a Code counts as new. The generated code becomes both Code and
            // Name before the insert. Otherwise Update writes only the fields that differ from
            // OriginalValues, looking the row up by the original Code.
            if(String.IsNullOrEmpty(pCategoryTran.Code))
            {
                String mCode = NcTableCodeGenerator.NewCode("NCCATEGORYTRAN");
                pCategoryTran.Code = mCode;
                pCategoryTran.Name = mCode;
                Insert(pCategoryTran);
            }
            else
            {
                Update(pCategoryTran);
            }
        }

        internal void Delete(NcDoNCCATEGORYTRAN pDoCategoryTran)
        {
            // A null object or one without a Code returns without running any SQL;
            // DeleteAllFromCategory applies the same rule to the category.
            if(pDoCategoryTran == null || String.IsNullOrEmpty(pDoCategoryTran.Code)) { return; }

            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCCATEGORYTRAN\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoCategoryTran.Code);
            SQLInterface.SQLBefehlAusfuehren();
        }
        internal void DeleteAllFromCategory(NcDoNCCATEGORY pDoCategory)
        {
            if(pDoCategory == null || String.IsNullOrEmpty(pDoCategory.Code)) { return; }

            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCCATEGORYTRAN\" WHERE \"U_CategoryCode\" = @CategoryCode";
            SQLInterface.ParameterHinzufuegen("@CategoryCode", pDoCategory.Code);
            SQLInterface.SQLBefehlAusfuehren();
        }
    }
}
