/*
 * Reads rows of the user table "@NCUSERLIZENZ" into NcDoNCUSERLIZENZ objects and writes such
 * objects back, sending every statement through the one NiSQLAnbieter given to the constructor.
 * Reads build a SELECT from the aliased column list and TABLE_NAME, run it, and pass the resulting
 * DataTable to FillDOs, which turns each row into an object and maps empty cells to null.
 * Update(pDo) builds a WHERE clause on the original Code and hands it to the three-argument
 * Update. That overload writes only non-null properties that differ from OriginalValues. Insert
 * writes every column plus any custom fields. Each operation assigns statement text and registers
 * parameters on the shared provider and then executes, so state on the provider belongs to the
 * call in progress.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using System.Globalization;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
  public class NcDbNCUSERLIZENZBase : NcDb
  {
    /// <summary>
    /// Shared by every method. Statement text and parameters are set on this object for each call.
    /// </summary>
    private NiSQLAnbieter mSQLInterface;
    /// <summary>
    /// Only TABLE_NAME, and so the reads, use this prefix. Update and Insert use mTABLE_NAME
    /// without it.
    /// </summary>
    private string mTABLE_NAME_PREFIX = "";
    /// <summary>
    /// Holds the bare table name. Update and Insert quote it directly, and TABLE_NAME wraps it for
    /// SELECTs.
    /// </summary>
    private string mTABLE_NAME = "@NCUSERLIZENZ";
    /// <summary>
    /// This alias must match the "NCUSERLIZENZ." qualifier used throughout ALLE_SPALTEN.
    /// </summary>
    private string mTABLE_NAME_CLEAN = "NCUSERLIZENZ";

    public NcDbNCUSERLIZENZBase(NiSQLAnbieter pSQLInterface)
    {
      mSQLInterface = pSQLInterface;
    }

    public virtual string TABLE_NAME_PREFIX
    {
      get
      {
        return mTABLE_NAME_PREFIX;
      }

      set
      {
        mTABLE_NAME_PREFIX = value;
      }
    }

    public virtual string TABLE_NAME
    {
      get
      {
        // The getter returns an aliased FROM clause, while the setter takes only a bare name. With
        // an empty prefix this yields "\"@NCUSERLIZENZ\" AS NCUSERLIZENZ"; with prefix "X." it
        // yields "\"X.@NCUSERLIZENZ\" AS NCUSERLIZENZ".
        return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
      }
      set
      {
        mTABLE_NAME = value;
      }
    }

    /// <summary>
    /// Each alias, such as "NCUSERLIZENZ.Code", is the exact key FillDOs reads from the DataRow, so
    /// renaming an alias here breaks the lookup there.
    /// </summary>
    private static string mALLE_SPALTEN = " NCUSERLIZENZ.\"Code\" AS \"NCUSERLIZENZ.Code\", NCUSERLIZENZ.\"Name\" AS \"NCUSERLIZENZ.Name\", NCUSERLIZENZ.\"DocEntry\" AS \"NCUSERLIZENZ.DocEntry\", NCUSERLIZENZ.\"Canceled\" AS \"NCUSERLIZENZ.Canceled\", NCUSERLIZENZ.\"Object\" AS \"NCUSERLIZENZ.Object\", NCUSERLIZENZ.\"LogInst\" AS \"NCUSERLIZENZ.LogInst\", NCUSERLIZENZ.\"UserSign\" AS \"NCUSERLIZENZ.UserSign\", NCUSERLIZENZ.\"Transfered\" AS \"NCUSERLIZENZ.Transfered\", NCUSERLIZENZ.\"CreateDate\" AS \"NCUSERLIZENZ.CreateDate\", NCUSERLIZENZ.\"CreateTime\" AS \"NCUSERLIZENZ.CreateTime\", NCUSERLIZENZ.\"UpdateDate\" AS \"NCUSERLIZENZ.UpdateDate\", NCUSERLIZENZ.\"UpdateTime\" AS \"NCUSERLIZENZ.UpdateTime\", NCUSERLIZENZ.\"DataSource\" AS \"NCUSERLIZENZ.DataSource\", NCUSERLIZENZ.\"U_UserID\" AS \"NCUSERLIZENZ.U_UserID\", NCUSERLIZENZ.\"U_ModulID\" AS \"NCUSERLIZENZ.U_ModulID\", NCUSERLIZENZ.\"U_Recht\" AS \"NCUSERLIZENZ.U_Recht\"";

    public static string ALLE_SPALTEN
    {
      get
      {
        return mALLE_SPALTEN;
      }
    }

    private string mSTANDARD_SELECT_STATEMENT = string.Empty;

    public virtual string STANDARD_SELECT_STATEMENT
    {
      get
      {
        // The statement is built on first read and then cached, so changing TABLE_NAME or
        // TABLE_NAME_PREFIX after that has no effect on it.
        if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
        {
          mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
        }
        return mSTANDARD_SELECT_STATEMENT;
      }
    }

    public virtual NiSQLAnbieter SQLInterface
    {
      get
      {
        return mSQLInterface;
      }
    }

    /// <summary>
    /// Each key in pParameter is registered under its own name, so keys must match the placeholders
    /// in pSQLStatement. Rows come back marked as loaded from the database and unmodified.
    /// </summary>
    public virtual IList<NcDoNCUSERLIZENZ> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
    {
      IList<NcDoNCUSERLIZENZ> lListe = new List<NcDoNCUSERLIZENZ>();

      mSQLInterface.SQLAnweisung = pSQLStatement;

      if(pParameter != null)
      {
        foreach(var lEntry in pParameter)
        {
          mSQLInterface.ParameterHinzufuegen(lEntry.Key, lEntry.Value);
        }
      }
      DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();

      // A null result gives an empty list rather than null.
      if(lDataTable == null)
      {
        return lListe;
      }

      lListe = FillDOs(lDataTable, true, false, pCustomFields);

      return lListe;
    }

    /// <summary>
    /// Produces one object per row, in row order, and stamps the same pIsFromDB and pModified flags
    /// on each.
    /// </summary>
    public virtual IList<NcDoNCUSERLIZENZ> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
    {
      IList<NcDoNCUSERLIZENZ> lListe = new List<NcDoNCUSERLIZENZ>();

      if(pDataTable == null)
      {
        return lListe;
      }

      foreach (DataRow lRow in pDataTable.Rows)
      {
        NcDoNCUSERLIZENZ mNcDoNCUSERLIZENZ = new NcDoNCUSERLIZENZ();

                // DBNull.Value.ToString() is empty, so a database NULL and an empty string both
                // become null here. Every column below repeats this test.
                if (lRow["NCUSERLIZENZ.Code"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.Code"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.Code = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.Code = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.Code"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.Name"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.Name"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.Name = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.Name = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.Name"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.DocEntry"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.DocEntry"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.DocEntry = null;
                }
                else
                {
          // Numeric cells pass through double and then int. The en-GB number format makes "." the
          // decimal separator when the cell holds text. Convert.ToInt32 rounds half to even, so
          // 2.5 becomes 2 and 3.5 becomes 4.
          mNcDoNCUSERLIZENZ.DocEntry = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.DocEntry"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.Canceled"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.Canceled"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.Canceled = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.Canceled = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.Canceled"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.Object"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.Object"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.Object = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.Object = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.Object"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.LogInst"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.LogInst"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.LogInst = null;
                }
                else
                {
          mNcDoNCUSERLIZENZ.LogInst = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.LogInst"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.UserSign"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.UserSign"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.UserSign = null;
                }
                else
                {
          mNcDoNCUSERLIZENZ.UserSign = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.Transfered"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.Transfered"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.Transfered = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.Transfered = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.Transfered"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.CreateDate"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.CreateDate"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.CreateDate = null;
                }
                else
                {
                    // The cell's text form is what gets parsed. For a DateTime cell, ToString
                    // follows the current culture.
                    mNcDoNCUSERLIZENZ.CreateDate = NcDateTimeHelper.ParseExtended(lRow["NCUSERLIZENZ.CreateDate"].ToString());
                }

                if (lRow["NCUSERLIZENZ.CreateTime"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.CreateTime"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.CreateTime = null;
                }
                else
                {
          mNcDoNCUSERLIZENZ.CreateTime = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.CreateTime"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.UpdateDate"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.UpdateDate"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.UpdateDate = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.UpdateDate = NcDateTimeHelper.ParseExtended(lRow["NCUSERLIZENZ.UpdateDate"].ToString());
                }

                if (lRow["NCUSERLIZENZ.UpdateTime"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.UpdateTime"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.UpdateTime = null;
                }
                else
                {
          mNcDoNCUSERLIZENZ.UpdateTime = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.UpdateTime"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.DataSource"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.DataSource"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.DataSource = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.DataSource = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.DataSource"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.U_UserID"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.U_UserID"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.UUserID = null;
                }
                else
                {
          mNcDoNCUSERLIZENZ.UUserID = Convert.ToInt32(Convert.ToDouble(lRow["NCUSERLIZENZ.U_UserID"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["NCUSERLIZENZ.U_ModulID"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.U_ModulID"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.UModulID = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.UModulID = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.U_ModulID"], string.Empty);
                }

                if (lRow["NCUSERLIZENZ.U_Recht"] == null || string.IsNullOrEmpty(lRow["NCUSERLIZENZ.U_Recht"].ToString()))
                {
                    mNcDoNCUSERLIZENZ.URecht = null;
                }
                else
                {
                    mNcDoNCUSERLIZENZ.URecht = NcCastHelper.ConvertTo<string>(lRow["NCUSERLIZENZ.U_Recht"], string.Empty);
                }

                // Custom values are copied raw, with no empty-to-null mapping. A key that is not a
                // column of the table makes the row indexer throw.
                if (pCustomFields != null)
        {
          foreach (string lKey in pCustomFields)
          {
            mNcDoNCUSERLIZENZ.CustomFields.Add(lKey, lRow[lKey]);
          }
        }

        // Select passes true and false here, so freshly read objects count as stored and
        // unchanged, and Update skips them until Modified is set.
        mNcDoNCUSERLIZENZ.IsFromDB = pIsFromDB;
        mNcDoNCUSERLIZENZ.Modified = pModified;

        lListe.Add(mNcDoNCUSERLIZENZ);
      }
      return lListe;
    }


        /// <summary>
        /// Uses the cached standard statement with no parameters and no custom fields.
        /// </summary>
        public virtual IList<NcDoNCUSERLIZENZ> Select()
    {
      return Select(STANDARD_SELECT_STATEMENT, null, null);
    }

    public virtual IList<NcDoNCUSERLIZENZ> Select(IList<string> pCustomFields)
    {
      if(pCustomFields != null)
      {
        string lSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);

        foreach(string lCustomField in pCustomFields)
        {
          lSQLStatement = string.Format("{0}, NCUSERLIZENZ.{1} ", lSQLStatement, lCustomField);
        }
        lSQLStatement = string.Format("{0} FROM {1}" , lSQLStatement, TABLE_NAME);
        return Select(lSQLStatement, null, pCustomFields);
      }
      else
      {
        return Select(STANDARD_SELECT_STATEMENT, null, null);
      }
    }

    /// <summary>
    /// No parameters are registered. A null result counts as 0. Otherwise the first cell of the
    /// first row is read, and COUNT(*) yields exactly one row.
    /// </summary>
    public virtual int SelectCount()
    {
      mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

      DataTable lResult = mSQLInterface.SQLAbfrageAusfuehren();

      if(lResult == null)
      {
        return 0;
      }

      return Convert.ToInt32(lResult.Rows[0][0]);
    }

    /// <summary>
    /// The caller supplies pWhereBedingung including the WHERE keyword, along with its parameters.
    /// Only columns whose non-null value differs from the snapshot are written, so this method
    /// never sets a column to NULL.
    /// </summary>
    public virtual NcDoNCUSERLIZENZ Update(NcDoNCUSERLIZENZ pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
    {
      if(pDo.Modified == false)
      {
        return pDo; // keine Ã„nderungen -> nix tun
      }

      // Without a snapshot, the comparison runs against an empty object whose properties are null,
      // so every non-null property counts as changed.
      NcDoNCUSERLIZENZ lOriginalValue = (NcDoNCUSERLIZENZ)(object)pDo.OriginalValues ?? new NcDoNCUSERLIZENZ();

      // The table name is quoted here without the prefix or alias used by the reads.
      String lSQLStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME);

      // Each column block appends its assignment and registers the matching parameter in the same
      // step, which keeps the text and the parameters in step. Equals on the nullable ints
      // compares values.
      if((pDo.Code != null) && (pDo.Code.Equals(lOriginalValue.Code) == false))
      {
        lSQLStatement = string.Format("{0} \"Code\"=@Code, ", lSQLStatement, pDo.Code);
        mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
      }

      if((pDo.Name != null) && (pDo.Name.Equals(lOriginalValue.Name) == false))
      {
        lSQLStatement = string.Format("{0} \"Name\"=@Name, ", lSQLStatement, pDo.Name);
        mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
      }

      if((pDo.DocEntry != null) && (pDo.DocEntry.Equals(lOriginalValue.DocEntry) == false))
      {
        lSQLStatement = string.Format("{0} \"DocEntry\"=@DocEntry, ", lSQLStatement, pDo.DocEntry);
        mSQLInterface.ParameterHinzufuegen("@DocEntry", pDo.DocEntry);
      }

      if((pDo.Canceled != null) && (pDo.Canceled.Equals(lOriginalValue.Canceled) == false))
      {
        lSQLStatement = string.Format("{0} \"Canceled\"=@Canceled, ", lSQLStatement, pDo.Canceled);
        mSQLInterface.ParameterHinzufuegen("@Canceled", pDo.Canceled);
      }

      if((pDo.Object != null) && (pDo.Object.Equals(lOriginalValue.Object) == false))
      {
        lSQLStatement = string.Format("{0} \"Object\"=@Object, ", lSQLStatement, pDo.Object);
        mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
      }

      if((pDo.LogInst != null) && (pDo.LogInst.Equals(lOriginalValue.LogInst) == false))
      {
        lSQLStatement = string.Format("{0} \"LogInst\"=@LogInst, ", lSQLStatement, pDo.LogInst);
        mSQLInterface.ParameterHinzufuegen("@LogInst", pDo.LogInst);
      }

      if((pDo.UserSign != null) && (pDo.UserSign.Equals(lOriginalValue.UserSign) == false))
      {
        lSQLStatement = string.Format("{0} \"UserSign\"=@UserSign, ", lSQLStatement, pDo.UserSign);
        mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
      }

      if((pDo.Transfered != null) && (pDo.Transfered.Equals(lOriginalValue.Transfered) == false))
      {
        lSQLStatement = string.Format("{0} \"Transfered\"=@Transfered, ", lSQLStatement, pDo.Transfered);
        mSQLInterface.ParameterHinzufuegen("@Transfered", pDo.Transfered);
      }

      if((pDo.CreateDate != null) && (pDo.CreateDate.Equals(lOriginalValue.CreateDate) == false))
      {
        lSQLStatement = string.Format("{0} \"CreateDate\"=@CreateDate, ", lSQLStatement, pDo.CreateDate);
        mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
      }

      if((pDo.CreateTime != null) && (pDo.CreateTime.Equals(lOriginalValue.CreateTime) == false))
      {
        lSQLStatement = string.Format("{0} \"CreateTime\"=@CreateTime, ", lSQLStatement, pDo.CreateTime);
        mSQLInterface.ParameterHinzufuegen("@CreateTime", pDo.CreateTime);
      }

      if((pDo.UpdateDate != null) && (pDo.UpdateDate.Equals(lOriginalValue.UpdateDate) == false))
      {
        lSQLStatement = string.Format("{0} \"UpdateDate\"=@UpdateDate, ", lSQLStatement, pDo.UpdateDate);
        mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
      }

      if((pDo.UpdateTime != null) && (pDo.UpdateTime.Equals(lOriginalValue.UpdateTime) == false))
      {
        lSQLStatement = string.Format("{0} \"UpdateTime\"=@UpdateTime, ", lSQLStatement, pDo.UpdateTime);
        mSQLInterface.ParameterHinzufuegen("@UpdateTime", pDo.UpdateTime);
      }

      if((pDo.DataSource != null) && (pDo.DataSource.Equals(lOriginalValue.DataSource) == false))
      {
        lSQLStatement = string.Format("{0} \"DataSource\"=@DataSource, ", lSQLStatement, pDo.DataSource);
        mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
      }

      if((pDo.UUserID != null) && (pDo.UUserID.Equals(lOriginalValue.UUserID) == false))
      {
        lSQLStatement = string.Format("{0} \"U_UserID\"=@UUserID, ", lSQLStatement, pDo.UUserID);
        mSQLInterface.ParameterHinzufuegen("@UUserID", pDo.UUserID);
      }

      if((pDo.UModulID != null) && (pDo.UModulID.Equals(lOriginalValue.UModulID) == false))
      {
        lSQLStatement = string.Format("{0} \"U_ModulID\"=@UModulID, ", lSQLStatement, pDo.UModulID);
        mSQLInterface.ParameterHinzufuegen("@UModulID", pDo.UModulID);
      }

      if((pDo.URecht != null) && (pDo.URecht.Equals(lOriginalValue.URecht) == false))
      {
        lSQLStatement = string.Format("{0} \"U_Recht\"=@URecht, ", lSQLStatement, pDo.URecht);
        mSQLInterface.ParameterHinzufuegen("@URecht", pDo.URecht);
      }


      // Every custom field is written whether or not it changed. Its key is used unquoted, both as
      // the column name and as the parameter name.
      if(pDo.CustomFields != null)
      {
        foreach(KeyValuePair<string, object> lEntry in pDo.CustomFields)
        {
          lSQLStatement = string.Format("{0} {1}=@{1}, ", lSQLStatement, lEntry.Key);
          mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lEntry.Key), lEntry.Value);
        }
      }

      // If nothing was appended, no ", " exists and LastIndexOf returns -1. The method then
      // returns without running a command, and Modified stays true.
      if(lSQLStatement.LastIndexOf(", ") <= 0)
      {
        return pDo;
      }

      lSQLStatement = lSQLStatement.Substring(0, lSQLStatement.LastIndexOf(", "));

      lSQLStatement = string.Format("{0} {1}", lSQLStatement, pWhereBedingung);

      mSQLInterface.SQLAnweisung = lSQLStatement;

      // WHERE parameters are added after the column parameters, so their names must differ from
      // those, for example @WhereCode rather than @Code.
      if(pParameter != null)
      {
        foreach(var lEntry in pParameter)
        {
          mSQLInterface.ParameterHinzufuegen(lEntry.Key, lEntry.Value);
        }
      }

      mSQLInterface.SQLBefehlAusfuehren(false);

      // Modified is cleared only once execution returns, so if it throws the flag stays set.
      // OriginalValues is not refreshed here, so a later Update compares against the same
      // snapshot.
      pDo.Modified = false;

      return pDo;

    }

    /// <summary>
    /// Locates the row by the Code in the snapshot. An object whose Code changed from "A" to "B"
    /// therefore updates the row where Code = "A" and sets Code to "B".
    /// </summary>
    public virtual NcDoNCUSERLIZENZ Update(NcDoNCUSERLIZENZ pDo)
    {
      string lWhereBedigungen = " WHERE ";
      IDictionary<string, object> lParameter = new Dictionary<string, object>();

      NcDoNCUSERLIZENZ lOriginalValueDo = null;

      // With no snapshot, the object's own current Code is used in the WHERE clause.
      if(pDo.OriginalValues == null)
      {
        lOriginalValueDo = pDo;
      }
      else
      {
        lOriginalValueDo = (NcDoNCUSERLIZENZ)pDo.OriginalValues;
      }

      // The @WhereCode name keeps this parameter apart from @Code, which the SET part registers
      // when Code changed.
      lWhereBedigungen = string.Format("{0} \"Code\"=@WhereCode AND ", lWhereBedigungen);
      lParameter.Add("@WhereCode", lOriginalValueDo.Code);

      // Drops the trailing "AND ". Example: " WHERE  \"Code\"=@WhereCode AND " becomes " WHERE
      // \"Code\"=@WhereCode ".
      lWhereBedigungen = lWhereBedigungen.Substring(0, lWhereBedigungen.LastIndexOf("AND "));

      return Update(pDo, lWhereBedigungen, lParameter);
    }

    /// <summary>
    /// Every property is sent, null ones included. The statement text is grown by reading
    /// SQLAnweisung back from the provider and extending it.
    /// </summary>
    public virtual NcDoNCUSERLIZENZ Insert(NcDoNCUSERLIZENZ pDo)
    {
      mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"DocEntry\", \"Canceled\", \"Object\", \"LogInst\", \"UserSign\", \"Transfered\", \"CreateDate\", \"CreateTime\", \"UpdateDate\", \"UpdateTime\", \"DataSource\", \"U_UserID\", \"U_ModulID\", \"U_Recht\" ", mTABLE_NAME);

      if(pDo.CustomFields != null)
      {
        foreach(KeyValuePair<string, object> lEntry in pDo.CustomFields)
        {
          mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lEntry.Key);
        }
      }
      mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
      mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @DocEntry, @Canceled, @Object, @LogInst, @UserSign, @Transfered, @CreateDate, @CreateTime, @UpdateDate, @UpdateTime, @DataSource, @UUserID, @UModulID, @URecht");

      if(pDo.CustomFields != null)
      {
        foreach(KeyValuePair<string, object> lEntry in pDo.CustomFields)
        {
          mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lEntry.Key);
        }
      }
      // With one custom field "U_X", the text ends "\"U_Recht\" , U_X)  Values ( @Code, ...,
      // @URecht, @U_X) ".
      mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

      mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
      mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
      mSQLInterface.ParameterHinzufuegen("@DocEntry", pDo.DocEntry);
      mSQLInterface.ParameterHinzufuegen("@Canceled", pDo.Canceled);
      mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
      mSQLInterface.ParameterHinzufuegen("@LogInst", pDo.LogInst);
      mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
      mSQLInterface.ParameterHinzufuegen("@Transfered", pDo.Transfered);
      mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
      mSQLInterface.ParameterHinzufuegen("@CreateTime", pDo.CreateTime);
      mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
      mSQLInterface.ParameterHinzufuegen("@UpdateTime", pDo.UpdateTime);
      mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
      mSQLInterface.ParameterHinzufuegen("@UUserID", pDo.UUserID);
      mSQLInterface.ParameterHinzufuegen("@UModulID", pDo.UModulID);
      mSQLInterface.ParameterHinzufuegen("@URecht", pDo.URecht);

      if(pDo.CustomFields != null)
      {
        foreach(KeyValuePair<string, object> lEntry in pDo.CustomFields)
        {
          mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lEntry.Key), lEntry.Value);
        }
      }

      mSQLInterface.SQLBefehlAusfuehren(false);

      // After a successful insert, the object is treated as stored and unchanged, so Update skips
      // it until it is modified again.
      pDo.IsFromDB = true;
      pDo.Modified = false;

      return pDo;
    }
  }
}
