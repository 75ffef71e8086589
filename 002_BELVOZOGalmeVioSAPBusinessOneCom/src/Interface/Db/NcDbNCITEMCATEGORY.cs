/*
 * Handles the link rows between item platform entries and categories in NCITEMCATEGORY: loading,
 * saving, deleting singly or per item platform entry, and finding which item platform rows use a
 * category. New rows get a code from NcTableCodeGenerator that serves as both Code and Name before
 * the base Insert. Rows that already have a Code go through the base Update.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
  public class NcDbNCITEMCATEGORY : NcDbNCITEMCATEGORYBase
  {

    public NcDbNCITEMCATEGORY(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
    {

    }

    public IList<NcDoNCITEMCATEGORY> GetAllPaginated()
    {
      // Ordered by Code to give the pagination helper a fixed row order.
      var tmpResult = NcDBHelper.PaginatedSQLQuery(SQLInterface, $"{STANDARD_SELECT_STATEMENT} ORDER BY \"Code\"", null, 500);
      return FillDOs(tmpResult, true, false, null);
    }

    public IList<NcDoNCITEMCATEGORY> ZugeordneteArtikelkategorienLaden(string pItemPlatformCode)
    {
      SQLInterface.SQLAnweisung = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode";
      SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

      var tmpResult = SQLInterface.SQLAbfrageAusfuehren();
      return FillDOs(tmpResult, true, false, null);
    }

    /// <summary>
    /// Prüfung wie oft eine Kategorie Verwendung findet
    /// </summary>
    internal IList<NcDoNCITEMPLATFORM> AnzahlKategorienVerwendet(string pCategoryCode)
    {
      // Returns the matching NCITEMPLATFORM rows rather than a number, or null for an empty
      // category code; callers count the list.
      if (string.IsNullOrEmpty(pCategoryCode))
      {
        return null;
      }

      var tmpItemPlatformDB = new NcDbNCITEMPLATFORM(SQLInterface);
      var tmpItemDB = new NcDbNCITEM(SQLInterface);
      // Only links whose item has no U_MasterItemCode are included, so variants are not counted.
      string tmpSqlStatement = $"SELECT {NcDbNCITEMPLATFORMBase.ALLE_SPALTEN} FROM {TABLE_NAME} INNER JOIN {tmpItemPlatformDB.TABLE_NAME} ON NCITEMCATEGORY.\"U_ItemPlatformCode\" = NCITEMPLATFORM.\"Code\" INNER JOIN {tmpItemDB.TABLE_NAME} ON NCITEMPLATFORM.\"U_ItemCode\" = NCITEM.\"Code\" WHERE NCITEMCATEGORY.\"U_CategoryCode\" = @Wert AND (NCITEM.\"U_MasterItemCode\" IS NULL OR NCITEM.\"U_MasterItemCode\" = '')";
      SQLInterface.ParameterHinzufuegen("@Wert", pCategoryCode);
      SQLInterface.SQLAnweisung = tmpSqlStatement;
      var tmpZeilen = SQLInterface.SQLAbfrageAusfuehren();

      // Only NCITEMPLATFORM columns are selected, so the platform class's FillDOs converts the
      // rows.
      return tmpItemPlatformDB.FillDOs(tmpZeilen, true, false, null);
    }

    internal void SaveBatch(List<NcDoNCITEMCATEGORY> pKategorieListe)
    {
      foreach (var tmpKategorie in pKategorieListe)
      {
        // Each entry is handled like Save: one without a Code gets its own freshly generated code
        // for Code and Name and is inserted; the others are updated.
        if (string.IsNullOrEmpty(tmpKategorie.Code))
        {
          string tmpNeuerCode = NcTableCodeGenerator.NewCode("NCITEMCATEGORY");
          tmpKategorie.Code = tmpNeuerCode;
          tmpKategorie.Name = tmpNeuerCode;
          Insert(tmpKategorie);
        }
        else
        {
          Update(tmpKategorie);
        }
      }
    }

    internal void Save(NcDoNCITEMCATEGORY pItemCategory)
    {
      if (string.IsNullOrEmpty(pItemCategory.Code))
      {
        string tmpNeuerCode = NcTableCodeGenerator.NewCode("NCITEMCATEGORY");
        pItemCategory.Code = tmpNeuerCode;
        pItemCategory.Name = tmpNeuerCode;
        Insert(pItemCategory);
      }
      else
      {
        Update(pItemCategory);
      }
    }

    internal void Delete(NcDoNCITEMCATEGORY pDoNCITEMCATEGORY)
    {
      // Only a null object is skipped; an object with an empty Code still runs the DELETE with
      // that value.
      if (pDoNCITEMCATEGORY == null)
      {
        return;
      }
      SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMCATEGORY\" WHERE \"Code\" = @Code";
      SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMCATEGORY.Code);
      SQLInterface.SQLBefehlAusfuehren();
    }

    internal bool RemoveAllFromPlatformItem(string pItemPlatformCode)
    {
      // Removes every category link of one item platform entry and returns the provider's
      // execution result.
      SQLInterface.SQLAnweisung = $"DELETE FROM {"\"@NCITEMCATEGORY\""} WHERE \"U_ItemPlatformCode\" = @PlatformCode ";
      SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
      return SQLInterface.SQLBefehlAusfuehren();
    }
  }
}
