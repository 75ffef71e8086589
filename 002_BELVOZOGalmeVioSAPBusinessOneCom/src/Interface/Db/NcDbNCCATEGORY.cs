/*
 * Adds category queries and save/delete logic on top of the base table access for NCCATEGORY.
 * Reads go through the shared SQL provider and FillDOs. SaveSingle chooses between the base Insert
 * and Update by whether the object already has a Code.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
  public class NcDbNCCATEGORY : NcDbNCCATEGORYBase
  {

    public NcDbNCCATEGORY(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
    {

    }

    /// <summary>
    /// Alle Kategorien für ein Plattform abrufen
    /// </summary>
    public IList<Do.NcDoNCCATEGORY> KategorienDerPlattformAbrufen(string pPlattformCode)
    {
      // TABLE_NAME yields the quoted table plus the alias NCCATEGORY, which the qualified column
      // names in ALLE_SPALTEN need.
      SQLInterface.SQLAnweisung = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_PlatformCode\" = @PlattformCode";
      SQLInterface.ParameterHinzufuegen("@PlattformCode", pPlattformCode);

      var tmpResults = SQLInterface.SQLAbfrageAusfuehren();
      return FillDOs(tmpResults, true, false, null);
    }
    
    internal Do.NcDoNCCATEGORY SaveSingle(Do.NcDoNCCATEGORY pDoNCKATEGORIEN)
    {
      // An empty Code marks a new record; the generated code becomes both Code and Name before
      // inserting.
      if (string.IsNullOrEmpty(pDoNCKATEGORIEN.Code))
      {
        string tmpNeuerCode = NcTableCodeGenerator.NewCode("NCCATEGORY");
        pDoNCKATEGORIEN.Code = tmpNeuerCode;
        pDoNCKATEGORIEN.Name = tmpNeuerCode;
        return Insert(pDoNCKATEGORIEN);
      }
      return Update(pDoNCKATEGORIEN);
    }

    internal void Delete(Do.NcDoNCCATEGORY pDoCategory)
    {
      // A null object, or one without a Code, is ignored and no DELETE runs.
      if (pDoCategory == null || string.IsNullOrEmpty(pDoCategory.Code))
      {
        return;
      }
      SQLInterface.SQLAnweisung = "DELETE FROM \"@NCCATEGORY\" WHERE \"Code\" = @Code";
      SQLInterface.ParameterHinzufuegen("@Code", pDoCategory.Code);
      SQLInterface.SQLBefehlAusfuehren();
    }

  }
}
