/*
 * Adds item-image queries and save and delete helpers on top of NcDbNCITEMIMAGEBase. Reads set a
 * statement and parameters on the shared SQLInterface, run it, and map the DataTable through
 * FillDOs, with every row marked as loaded and unmodified. Save and SaveBatch choose between
 * insert and update by whether Code is empty. A new row gets a generated code, which is stored as
 * both Code and Name.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMIMAGE : NcDbNCITEMIMAGEBase
    {
        public NcDbNCITEMIMAGE(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
        public System.Collections.Generic.IList<Do.NcDoNCITEMIMAGE> GetAllPaginated()
        {
            // The standard select is sorted by Code and passed to NcDBHelper.PaginatedSQLQuery
            // with 500. The combined result is then mapped like any other read.
            DataTable LDataTable = NcDBHelper.PaginatedSQLQuery(this.SQLInterface, this.STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return FillDOs(LDataTable, true, false, null);
        }
        public System.Collections.Generic.IList<Do.NcDoNCITEMIMAGE> BilderAbrufen(string pPlatformCode, BoSuppLangs pSysLangCode)
        {
            // Returns the images for the platform code whose language either equals the requested
            // one or is 0. Rows stored with 0 are therefore returned for every language. The
            // BoSuppLangs value is bound as its int value.
            SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @PlatformCode AND (\"U_SysLangCode\" = 0 OR \"U_SysLangCode\" = @SysLangCode)", ALLE_SPALTEN, TABLE_NAME);
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pPlatformCode);
            SQLInterface.ParameterHinzufuegen("@SysLangCode", Convert.ToInt32(pSysLangCode));

            DataTable LDataTable = SQLInterface.SQLAbfrageAusfuehren();
            return FillDOs(LDataTable, true, false, null);
        }

        /// <summary>
        /// Each image is saved in list order, with the same choice between insert and update that
        /// Save makes.
        /// </summary>
        public void SaveBatch(List<Do.NcDoNCITEMIMAGE> pBilderListe)
        {
            foreach (Do.NcDoNCITEMIMAGE LBild in pBilderListe)
            {
                if (string.IsNullOrEmpty(LBild.Code))
                {
                    string newCode = NcTableCodeGenerator.NewCode("NCITEMIMAGE");
                    LBild.Code = newCode;
                    LBild.Name = newCode;
                    Insert(LBild);
                }
                else
                {
                    Update(LBild);
                }
            }
        }

        public void Save(Do.NcDoNCITEMIMAGE pItemImage)
        {
            if (string.IsNullOrEmpty(pItemImage.Code))
            {
                string newCode = NcTableCodeGenerator.NewCode("NCITEMIMAGE");
                pItemImage.Code = newCode;
                pItemImage.Name = newCode;
                Insert(pItemImage);
            }
            else
            {
                Update(pItemImage);
            }
        }

        internal void DeleteSingle(Do.NcDoNCITEMIMAGE pDoNCITEMIMAGE)
        {
            if (pDoNCITEMIMAGE == null)
                return;
            // Deletes by Code only, using the fixed table name "@NCITEMIMAGE", so
            // TABLE_NAME_PREFIX has no effect here.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMIMAGE\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMIMAGE.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        internal Do.NcDoNCITEMIMAGE GetByItemPlatformCodeAndFileName(string pItemPlatformCode, string pFileName)
        {
            SQLInterface.SQLAnweisung = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_ItemPlatformCode\" = @PlatformCode AND \"U_FileName\" = @FileName";
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            SQLInterface.ParameterHinzufuegen("@FileName", pFileName);

            DataTable LDataTable = SQLInterface.SQLAbfrageAusfuehren();
            System.Collections.Generic.IList<Do.NcDoNCITEMIMAGE> LReturnValue = FillDOs(LDataTable, true, false, null);

            // No match gives null. With several matches the first row is returned, and since the
            // query has no ORDER BY, the database decides which row that is.
            if (LReturnValue.Count == 0)
            {
                return null;
            }
            return LReturnValue[0];
        }

        internal int GetCountByItemPlatformCode(string pItemPlatformCode)
        {
            // Counts by loading and mapping every matching row, then taking the size of the list.
            SQLInterface.SQLAnweisung = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_ItemPlatformCode\" = @PlatformCode ";
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            DataTable LDataTable = SQLInterface.SQLAbfrageAusfuehren();
            return FillDOs(LDataTable, true, false, null).Count;
        }

        internal bool RemoveAllFromPlatformItem(string pItemPlatformCode)
        {
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMIMAGE\" WHERE \"U_ItemPlatformCode\" = @PlatformCode ";
            SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            // Returns the result of SQLBefehlAusfuehren as it stands.
            return SQLInterface.SQLBefehlAusfuehren(false);
        }
    }
}
