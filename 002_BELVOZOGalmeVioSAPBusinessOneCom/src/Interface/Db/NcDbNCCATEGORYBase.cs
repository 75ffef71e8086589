/*
 * Maps the NCCATEGORY user table to NcDoNCCATEGORY objects through one NiSQLAnbieter, on which
 * each method places statement text and parameters before calling execute. The Select variants
 * build or take a SELECT, run it and hand the DataTable to FillDOs, which turns each row into an
 * object marked with IsFromDB and Modified. Insert writes the four columns plus any custom fields.
 * Update writes only fields that differ from OriginalValues and then clears Modified.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using System;
using System.Collections.Generic;
using System.Data;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
  public class NcDbNCCATEGORYBase : NcDb 
  {

    #region Members

    /// <summary>
    /// Shared provider; every statement of this class is set and executed on it.
    /// </summary>
    private NiSQLAnbieter mSQLInterface;
    private string mTABLE_NAME_PREFIX = "";
    private string mTABLE_NAME = "@NCCATEGORY";
    private string mTABLE_NAME_CLEAN = "NCCATEGORY";
    /// <summary>
    /// Each column is aliased as "NCCATEGORY.&lt;column&gt;", the exact names FillDOs looks up, so
    /// the list works only with a FROM clause that aliases the table as NCCATEGORY.
    /// </summary>
    private static string mALLE_SPALTEN = " NCCATEGORY.\"Code\" AS \"NCCATEGORY.Code\", NCCATEGORY.\"Name\" AS \"NCCATEGORY.Name\", NCCATEGORY.\"U_ParentCode\" AS \"NCCATEGORY.U_ParentCode\", NCCATEGORY.\"U_PlatformCode\" AS \"NCCATEGORY.U_PlatformCode\"";


    /// <summary>
    /// Cache for STANDARD_SELECT_STATEMENT; empty means not yet built.
    /// </summary>
    private string mSTANDARD_SELECT_STATEMENT = string.Empty;
    #endregion

    #region Construction

    public NcDbNCCATEGORYBase(NiSQLAnbieter pSQLInterface)
    {
      mSQLInterface = pSQLInterface;
    }

    #endregion

    #region Properties

    public virtual string TABLE_NAME_PREFIX
    {
      get { return mTABLE_NAME_PREFIX; }
      set { mTABLE_NAME_PREFIX = value; }
    }

    public virtual string TABLE_NAME
    {
      // With an empty prefix this gives "@NCCATEGORY" in quotes followed by AS NCCATEGORY; the
      // setter replaces only the inner table name, not the alias.
      get { return $"\"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" AS {mTABLE_NAME_CLEAN}"; }
      set { mTABLE_NAME = value; }
    }

    public static string ALLE_SPALTEN
    {
      get { return mALLE_SPALTEN;}
    }

    public virtual string STANDARD_SELECT_STATEMENT
    {
      get
      {
        // Built on first read and then reused, so a prefix set after that first read does not
        // reach this statement.
        if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
          mSTANDARD_SELECT_STATEMENT = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME}";
        return mSTANDARD_SELECT_STATEMENT;
      }
    }

    public virtual NiSQLAnbieter SQLInterface
    {
      get { return mSQLInterface; }
    }

    #endregion

    #region Methoden

    /// <summary>
    /// The given parameters are added before executing; a null DataTable yields an empty list
    /// rather than null.
    /// </summary>
    public virtual IList<NcDoNCCATEGORY> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
    {
      IList<NcDoNCCATEGORY> tmpEintragsliste = new List<NcDoNCCATEGORY>();
      mSQLInterface.SQLAnweisung = pSQLStatement;
      if (pParameter != null)
      {
        foreach (var tmpEintrag in pParameter)
        {
          mSQLInterface.ParameterHinzufuegen(tmpEintrag.Key, tmpEintrag.Value);
        }
      }
      var tmpErgebnis = mSQLInterface.SQLAbfrageAusfuehren();
      if (tmpErgebnis == null)
        return tmpEintragsliste;
      tmpEintragsliste = FillDOs(tmpErgebnis, true, false, pCustomFields);
      return tmpEintragsliste;
    }

    /// <summary>
    /// Produces one object per row, in row order, so several FillDOs calls on the same joined
    /// DataTable line up by index.
    /// </summary>
    public virtual IList<NcDoNCCATEGORY> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
    {
      IList<NcDoNCCATEGORY> tmpEintragsliste = new List<NcDoNCCATEGORY>();
      if (pDataTable == null)
      {
        return tmpEintragsliste;
      }
      foreach (DataRow tmpDataRow in pDataTable.Rows)
      {
        NcDoNCCATEGORY tmpErgebnis = new NcDoNCCATEGORY();
        // DBNull turns into an empty string under ToString, so both missing and empty column
        // values end up as null properties.
        if ((tmpDataRow["NCCATEGORY.Code"] == null) || string.IsNullOrEmpty(tmpDataRow["NCCATEGORY.Code"].ToString())) { tmpErgebnis.Code = null; } else { tmpErgebnis.Code = NcCastHelper.ConvertTo<string>(tmpDataRow["NCCATEGORY.Code"], string.Empty); }
        if ((tmpDataRow["NCCATEGORY.Name"] == null) || string.IsNullOrEmpty(tmpDataRow["NCCATEGORY.Name"].ToString())) { tmpErgebnis.Name = null; } else { tmpErgebnis.Name = NcCastHelper.ConvertTo<string>(tmpDataRow["NCCATEGORY.Name"], string.Empty); }
        if ((tmpDataRow["NCCATEGORY.U_ParentCode"] == null) || string.IsNullOrEmpty(tmpDataRow["NCCATEGORY.U_ParentCode"].ToString())) { tmpErgebnis.UParentCode = null; } else { tmpErgebnis.UParentCode = NcCastHelper.ConvertTo<string>(tmpDataRow["NCCATEGORY.U_ParentCode"], string.Empty); }
        if ((tmpDataRow["NCCATEGORY.U_PlatformCode"] == null) || string.IsNullOrEmpty(tmpDataRow["NCCATEGORY.U_PlatformCode"].ToString())) { tmpErgebnis.UPlatformCode = null; } else { tmpErgebnis.UPlatformCode = NcCastHelper.ConvertTo<string>(tmpDataRow["NCCATEGORY.U_PlatformCode"], string.Empty); }
        if (pCustomFields != null)
        {
          foreach (string tmpFieldName in pCustomFields)
          {
            // Custom columns are read by the bare name given, so the query must return them under
            // exactly that name; the DataRow indexer throws for an unknown column.
            tmpErgebnis.CustomFields.Add(tmpFieldName, tmpDataRow[tmpFieldName]);
          }
        }
        tmpErgebnis.IsFromDB = pIsFromDB;
        tmpErgebnis.Modified = pModified;

        tmpEintragsliste.Add(tmpErgebnis);
      }
      return tmpEintragsliste;
    }

    public virtual IList<NcDoNCCATEGORY> Select()
    {
      return Select(STANDARD_SELECT_STATEMENT, null, null);
    }

    public virtual IList<NcDoNCCATEGORY> Select(IList<string> pCustomFields)
    {
      if (pCustomFields != null)
      {
        // For ["U_Extra"] the text becomes "SELECT <columns> , NCCATEGORY.U_Extra  FROM <table>",
        // each custom field qualified with the alias.
        string tmpFieldList = $"SELECT {ALLE_SPALTEN} ";
        foreach (string tmpFieldName in pCustomFields)
        {
          tmpFieldList = $"{tmpFieldList}, NCCATEGORY.{tmpFieldName} ";
        }
        tmpFieldList = $"{tmpFieldList} FROM {TABLE_NAME}";

        return Select(tmpFieldList, null, pCustomFields);
      }
      return Select(STANDARD_SELECT_STATEMENT, null, null);
    }

    public virtual int SelectCount()
    {
      // Reads the first cell of the first row; a null result gives 0.
      mSQLInterface.SQLAnweisung = $"SELECT COUNT(*) AS Anzahl FROM {TABLE_NAME} ";
      var tmpResult = mSQLInterface.SQLAbfrageAusfuehren();
      if (tmpResult == null)
      {
        return 0;
      }
      else
      {
        int tmpAnzahl = Convert.ToInt32(tmpResult.Rows[0][0]);
        return tmpAnzahl;
      }
    }


    public virtual NcDoNCCATEGORY Update(NcDoNCCATEGORY pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
    {
      // An object not flagged as modified is returned without touching the database.
      if (!pDo.Modified)
      {
        return pDo;
      }
      // Without OriginalValues every non-null field counts as changed and is written.
      NcDoNCCATEGORY tmpOriginalValue = (NcDoNCCATEGORY)pDo.OriginalValues ?? new NcDoNCCATEGORY();
      string tmpSQLStatement = $"UPDATE \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" SET ";
      // A field is written only when it is non-null and differs from the original, so a property
      // set to null is not written by this method.
      if (pDo.Code != null && !pDo.Code.Equals(tmpOriginalValue.Code))
      {
        tmpSQLStatement = $"{tmpSQLStatement} \"Code\"=@Code, ";
        mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
      }
      if (pDo.Name != null && !pDo.Name.Equals(tmpOriginalValue.Name))
      {
        tmpSQLStatement = $"{tmpSQLStatement} \"Name\"=@Name, ";
        mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
      }
      if (pDo.UParentCode != null && !pDo.UParentCode.Equals(tmpOriginalValue.UParentCode))
      {
        tmpSQLStatement = $"{tmpSQLStatement} \"U_ParentCode\"=@UParentCode, ";
        mSQLInterface.ParameterHinzufuegen("@UParentCode", pDo.UParentCode);
      }
      if (pDo.UPlatformCode != null && !pDo.UPlatformCode.Equals(tmpOriginalValue.UPlatformCode))
      {
        tmpSQLStatement = $"{tmpSQLStatement} \"U_PlatformCode\"=@UPlatformCode, ";
        mSQLInterface.ParameterHinzufuegen("@UPlatformCode", pDo.UPlatformCode);
      }
      // Custom fields are written every time, without comparison to an original.
      if (pDo.CustomFields != null)
      {
        foreach (var tmpCustomField in pDo.CustomFields)
        {
          tmpSQLStatement = $"{tmpSQLStatement} {tmpCustomField.Key}=@{tmpCustomField.Key}, ";
          mSQLInterface.ParameterHinzufuegen($"@{tmpCustomField.Key}", tmpCustomField.Value);
        }
      }
      // If no column was added, the text has no ", " and LastIndexOf returns -1, so nothing runs
      // and Modified stays true.
      if (tmpSQLStatement.LastIndexOf(", ") <= 0)
      {
        return pDo;
      }
      // Cuts the trailing ", " after the last assignment, e.g. "SET  "Name"=@Name, " becomes "SET
      // "Name"=@Name".
      tmpSQLStatement = tmpSQLStatement.Substring(0, tmpSQLStatement.LastIndexOf(", "));
      // pWhereBedingung is appended as given, so it must begin with WHERE; its parameters are
      // added after the SET parameters.
      tmpSQLStatement = $"{tmpSQLStatement} {pWhereBedingung}";

      mSQLInterface.SQLAnweisung = tmpSQLStatement;
      if (pParameter != null)
      {
        foreach (var tmpParameter in pParameter)
        {
          mSQLInterface.ParameterHinzufuegen(tmpParameter.Key, tmpParameter.Value);
        }
      }
      mSQLInterface.SQLBefehlAusfuehren();
      // Modified is cleared only after the command has been executed.
      pDo.Modified = false;
      return pDo;
    }

    public virtual NcDoNCCATEGORY Update(NcDoNCCATEGORY pDo)
    {
      // The WHERE uses the original Code, so an object whose Code was changed still updates the
      // row it was loaded from; without OriginalValues the current Code is used.
      string tmpWhere = " WHERE ";
      IDictionary<string, object> tmpParameter = new Dictionary<string, object>();
      NcDoNCCATEGORY tmpOldValue = null;
      if (pDo.OriginalValues == null)
      {
        tmpOldValue = pDo;
      }
      else
      {
        tmpOldValue = (NcDoNCCATEGORY)pDo.OriginalValues;
      }
      tmpWhere = $"{tmpWhere} \"Code\"=@WhereCode AND ";
      tmpParameter.Add("@WhereCode", tmpOldValue.Code);
      // Strips the trailing "AND ", leaving " WHERE  "Code"=@WhereCode ".
      tmpWhere = tmpWhere.Substring(0, tmpWhere.LastIndexOf("AND "));
      return Update(pDo, tmpWhere, tmpParameter);
    }

    public virtual NcDoNCCATEGORY Insert(NcDoNCCATEGORY pDo)
    {
      // The column list and the value list both enumerate CustomFields, so each key sits at the
      // same position in both and also names its parameter.
      mSQLInterface.SQLAnweisung = $"INSERT INTO \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" (  \"Code\", \"Name\", \"U_ParentCode\", \"U_PlatformCode\" ";
      if (pDo.CustomFields != null)
      {
        foreach (var tmpCustomField in pDo.CustomFields)
          mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, {tmpCustomField.Key}";
      }
      mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";
      mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung} {"Values ( @Code, @Name, @UParentCode, @UPlatformCode"}";
      if (pDo.CustomFields != null)
      {
        foreach (var tmpCustomField in pDo.CustomFields)
          mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, @{tmpCustomField.Key}";
      }
      mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";

      mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
      mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
      mSQLInterface.ParameterHinzufuegen("@UParentCode", pDo.UParentCode);
      mSQLInterface.ParameterHinzufuegen("@UPlatformCode", pDo.UPlatformCode);
      if (pDo.CustomFields != null)
      {
        foreach (var tmpCustomField in pDo.CustomFields)
          mSQLInterface.ParameterHinzufuegen($"@{tmpCustomField.Key}", tmpCustomField.Value);
      }
      var tmpResult = mSQLInterface.SQLBefehlAusfuehren();
      // After executing, the object is marked as stored and unmodified, so a later Update without
      // changes returns early.
      pDo.IsFromDB = true;
      pDo.Modified = false;
      return pDo;
    }

    #endregion


  }
}
