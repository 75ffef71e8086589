/*
 * Extends the NCITEM table access with lookups by code, variant lists, usage counts for sales
 * units and manufacturers, a text search and deletion. Most methods set a statement and parameters
 * on the shared SQLInterface, execute it and convert the rows with FillDOs. The search joins
 * NCITEM with its platform, translation and OITM rows in one query. It then runs each table
 * class's FillDOs on the same DataTable and pairs the results by row index.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
  public class NcDbNCITEM : NcDbNCITEMBase
  {

    public NcDbNCITEM(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
    {

    }

    public IList<NcDoNCITEM> GetAllPaginated()
    {
      // Rows are ordered by Code and then U_MasterItemCode, giving the pagination helper a fixed
      // row order; 500 is passed on to that helper.
      var tmpResult = NcDBHelper.PaginatedSQLQuery(SQLInterface, $"{STANDARD_SELECT_STATEMENT} ORDER BY \"Code\", \"U_MasterItemCode\" ", null, 500);
      return FillDOs(tmpResult, true, false, null);
    }

    public NcDoNCITEM GetByCode(string pItemCode)
    {
      SQLInterface.SQLAnweisung = $"{STANDARD_SELECT_STATEMENT} WHERE \"Code\" = @ItemCode";
      SQLInterface.ParameterHinzufuegen("@ItemCode", pItemCode);
      var tmpResult = SQLInterface.SQLAbfrageAusfuehren();
      var tmpListe = FillDOs(tmpResult, true, false, null);
      // Returns the first matching row, or null when none matches.
      if (tmpListe.Count == 0)
      {
        return null;
      }
      return tmpListe[0];
    }

    public void Save(NcDoNCITEM pDoItem, string pNewItemCode)
    {
      // Only a record without a Code is inserted, taking pNewItemCode as Code and Name and the
      // current time as creation date; otherwise pNewItemCode is ignored.
      if (string.IsNullOrEmpty(pDoItem.Code))
      {
        pDoItem.Code = pNewItemCode;
        pDoItem.Name = pNewItemCode;
        pDoItem.UCreateDate = DateTime.Now;
        Insert(pDoItem);
      }
      else
        Update(pDoItem);
    }

    internal int SalesUnitUsageCount(string pUnitCode)
    {
      // An empty unit code returns 0 without a query; a null or empty result also gives 0.
      if (string.IsNullOrEmpty(pUnitCode))
      {
        return 0;
      }
      SQLInterface.SQLAnweisung = $"SELECT COUNT(\"U_SalesUnitCode\") AS \"COUNTER\" FROM {TABLE_NAME} WHERE \"U_SalesUnitCode\" = @Wert";
      SQLInterface.ParameterHinzufuegen("@Wert", pUnitCode);
      var tmpResult = SQLInterface.SQLAbfrageAusfuehren();
      if (tmpResult != null && tmpResult.Rows.Count > 0)
      {
        return Convert.ToInt32(tmpResult.Rows[0][0]);
      }
      return 0;
    }


    internal int AnzahlHerstellerVerwendet(string pManufacturerCode)
    {
      // Same pattern as SalesUnitUsageCount, counting rows by U_ManufacturerCode.
      if (string.IsNullOrEmpty(pManufacturerCode))
      {
        return 0;
      }
      SQLInterface.SQLAnweisung = $"SELECT COUNT(\"U_ManufacturerCode\") AS \"COUNTER\" FROM {TABLE_NAME} WHERE \"U_ManufacturerCode\" = @Wert";
      SQLInterface.ParameterHinzufuegen("@Wert", pManufacturerCode);
      var tmpResult = SQLInterface.SQLAbfrageAusfuehren();
      if (tmpResult != null && tmpResult.Rows.Count > 0)
      {
        return Convert.ToInt32(tmpResult.Rows[0][0]);
      }
      return 0;
    }


    /// <summary>
    /// Alle Varianten zur Master-Ware abrufen 
    /// </summary>
    internal IList<NcDoNCITEM> SelectSlaves(string pItemCode)
    {
      // Variants are the rows whose U_MasterItemCode equals the given code.
      string tmpSqlStatement = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_MasterItemCode\" = @MasterItemCode";
      SQLInterface.SQLAnweisung = tmpSqlStatement;
      SQLInterface.ParameterHinzufuegen("@MasterItemCode", pItemCode);
      var tmpErgebnis = SQLInterface.SQLAbfrageAusfuehren();
      return FillDOs(tmpErgebnis, true, false, null);
    }

    internal IList<NcDoNCITEM> AnhandSuchmusterSuchen(string pSuchmuster, int pAnzahlErgebnisse, bool pVariantenAbrufen)
    {
      // The pattern is lowercased and the substrings "delete" and "update" are removed, then
      // upper-cased into the LIKE parameter, so "Shirt" becomes "%SHIRT%".
      pSuchmuster = pSuchmuster?.ToLower().Replace("delete", "").Replace("update", "");

      int tmpAnzahlDatensaetze = 999999999;
      // Zero or a negative count leaves the TOP limit at 999999999.
      if (pAnzahlErgebnisse > 0)
      {
        tmpAnzahlDatensaetze = pAnzahlErgebnisse;
      }

      var tmpPlattformenDB = new NcDbNCITEMPLATFORM(SQLInterface);
      var tmpLokalisierungsdatenDB = new NcDbNCITEMTRAN(SQLInterface);
      var tmpArtikelDB = new NcDbOITM(SQLInterface);

      // Inner joins drop any item lacking a matching platform row, translation row or OITM row;
      // one pattern is compared against item code, EAN, title, item name and bar code.
      string tmpSqlStatement = $"SELECT TOP {tmpAnzahlDatensaetze} {ALLE_SPALTEN}, {NcDbNCITEMPLATFORMBase.ALLE_SPALTEN}, {NcDbNCITEMTRANBase.ALLE_SPALTEN}, {NcDbOITMBase.ALLE_SPALTEN} FROM {TABLE_NAME} INNER JOIN {tmpPlattformenDB.TABLE_NAME} ON NCITEM.\"Code\" = NCITEMPLATFORM.\"U_ItemCode\" AND NCITEMPLATFORM.\"U_PlatformCode\" = 1 INNER JOIN {tmpLokalisierungsdatenDB.TABLE_NAME} ON NCITEMPLATFORM.\"Code\" = NCITEMTRAN.\"U_ItemPlatformCode\" AND NCITEMTRAN.\"U_SysLangCode\" = 9 INNER JOIN {tmpArtikelDB.TABLE_NAME} ON OITM.\"ItemCode\" = NCITEM.\"Code\" WHERE (UPPER(NCITEM.\"Code\") LIKE @Suchmuster OR UPPER(NCITEMPLATFORM.\"U_EAN\") LIKE @Suchmuster OR UPPER(NCITEMTRAN.\"U_Title\") LIKE @Suchmuster OR UPPER(OITM.\"ItemName\") LIKE @Suchmuster OR UPPER(OITM.\"CodeBars\") LIKE @Suchmuster) ";

      if (!pVariantenAbrufen)
      {
        // Without variants, only items whose U_MasterItemCode is null or empty are kept.
        tmpSqlStatement = $"{tmpSqlStatement} AND (NCITEM.\"U_MasterItemCode\" IS NULL OR NCITEM.\"U_MasterItemCode\" = '')";
      }
      SQLInterface.SQLAnweisung = tmpSqlStatement;
      SQLInterface.ParameterHinzufuegen("@Suchmuster", $"%{pSuchmuster?.ToUpper()}%");

      var tmpZeilen = SQLInterface.SQLAbfrageAusfuehren();

      if (tmpZeilen == null || tmpZeilen.Rows.Count <= 0)
      {
        return new List<NcDoNCITEM>();
      }

      // Each FillDOs produces one object per row of the same DataTable, so index i pairs an item
      // with the platform, translation and OITM data of its own row.
      var tmpItems = FillDOs(tmpZeilen, true, false, null);
      var tmpPlattformen = tmpPlattformenDB.FillDOs(tmpZeilen, true, false, null);
      var tmpLokalisierungsdaten = tmpLokalisierungsdatenDB.FillDOs(tmpZeilen, true, false, null);
      var tmpArtikel = tmpArtikelDB.FillDOs(tmpZeilen, true, false, null);

      for (int i = 0; i < tmpItems.Count; i++)
      {
        tmpItems[i].StandardItemPlatform = tmpPlattformen[i];
        tmpItems[i].StandardItemTran = tmpLokalisierungsdaten[i];
        tmpItems[i].OITM = tmpArtikel[i];
      }

      return tmpItems;
    }

    internal bool Delete(string pItemCode)
    {
      // An empty code returns false without a statement; otherwise the provider's execution result
      // is returned.
      if (string.IsNullOrEmpty(pItemCode))
      {
        return false;
      }
      SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEM\" WHERE \"Code\" = @Code";
      SQLInterface.ParameterHinzufuegen("@Code", pItemCode);
      return SQLInterface.SQLBefehlAusfuehren();
    }

  }
}
