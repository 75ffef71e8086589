/*
 * Maps rows of the OLNG table to NcDoOLNG objects and writes them back through one shared
 * NiSQLAnbieter. Each query or command sets SQLAnweisung on that provider, registers parameters
 * with ParameterHinzufuegen, then runs SQLAbfrageAusfuehren for reads or SQLBefehlAusfuehren for
 * writes. Reads build SQL from a fixed aliased column list, and FillDOs turns the returned
 * DataTable into objects. Update sends only the changed columns and matches the row by its
 * original Code, while Insert always writes all seven columns plus any custom fields.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOLNGBase : NcDb
	{
		/// <summary>
		/// Every column is aliased as "OLNG.&lt;column&gt;", and FillDOs reads the row by exactly
		/// these names, so the two lists must change together.
		/// </summary>
		private static string mALLE_SPALTEN = " OLNG.\"Code\" AS \"OLNG.Code\", OLNG.\"ShortName\" AS \"OLNG.ShortName\", OLNG.\"Name\" AS \"OLNG.Name\", OLNG.\"SysLang\" AS \"OLNG.SysLang\", OLNG.\"Locked\" AS \"OLNG.Locked\", OLNG.\"DataSource\" AS \"OLNG.DataSource\", OLNG.\"UserSign\" AS \"OLNG.UserSign\"";

		private NiSQLAnbieter mSQLInterface;

		/// <summary>
		/// The prefix goes in front of the physical table name in every statement, but it is not
		/// part of the alias.
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";

		private string mTABLE_NAME = "OLNG";

		private string mTABLE_NAME_CLEAN = "OLNG";

		private string mSTANDARD_SELECT_STATEMENT = string.Empty;

		public NcDbOLNGBase(NiSQLAnbieter pSQLInterface)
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
				// This yields the quoted, prefixed name plus its alias, for use in FROM clauses
				// only. Update and Insert use the prefix and mTABLE_NAME, without alias.
				return $"\"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" AS {mTABLE_NAME_CLEAN}";
			}
			// Only the physical name changes; the alias stays OLNG, which the column list and
			// custom-field selects rely on.
			set
			{
				mTABLE_NAME = value;
			}
		}

		public static string ALLE_SPALTEN => mALLE_SPALTEN;

		public virtual string STANDARD_SELECT_STATEMENT
		{
			get
			{
				// The statement is built on first read and then cached, so prefix or table-name
				// changes made after that first read do not reach it.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME}";
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		public virtual NiSQLAnbieter SQLInterface => mSQLInterface;

		/// <summary>
		/// Parameters are registered before the query runs; a null DataTable gives an empty list
		/// rather than null.
		/// </summary>
		public virtual IList<NcDoOLNG> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoOLNG> doList = new List<NcDoOLNG>();
			mSQLInterface.SQLAnweisung = pSQLStatement;
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(keyValuePair.Key, keyValuePair.Value);
				}
			}
			DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (dataTable == null)
			{
				return doList;
			}
			doList = FillDOs(dataTable, true, false, pCustomFields);
			return doList;
		}

		/// <summary>
		/// Each row becomes a new object flagged with the given IsFromDB and Modified values; a
		/// null table yields an empty list.
		/// </summary>
		public virtual IList<NcDoOLNG> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoOLNG> doList = new List<NcDoOLNG>();
			if (pDataTable == null)
			{
				return doList;
			}
			foreach (DataRow dataRow in pDataTable.Rows)
			{
				NcDoOLNG ncDoOLNG = new NcDoOLNG();
				// DBNull prints as an empty string, so database NULLs and empty values both leave
				// the property null.
				if (dataRow["OLNG.Code"] == null || string.IsNullOrEmpty(dataRow["OLNG.Code"].ToString()))
				{
					ncDoOLNG.Code = default;
				}
				else
				{
					// Numbers go through double with a fixed en-GB format, so "3.0" becomes 3;
					// Convert.ToInt32 rounds halves to even, so 2.5 becomes 2.
					ncDoOLNG.Code = new int?(Convert.ToInt32(Convert.ToDouble(dataRow["OLNG.Code"], CultureInfo.GetCultureInfo("en-GB").NumberFormat)));
				}
				if (dataRow["OLNG.ShortName"] == null || string.IsNullOrEmpty(dataRow["OLNG.ShortName"].ToString()))
				{
					ncDoOLNG.ShortName = null;
				}
				else
				{
					ncDoOLNG.ShortName = NcCastHelper.ConvertTo<string>(dataRow["OLNG.ShortName"], string.Empty);
				}
				if (dataRow["OLNG.Name"] == null || string.IsNullOrEmpty(dataRow["OLNG.Name"].ToString()))
				{
					ncDoOLNG.Name = null;
				}
				else
				{
					ncDoOLNG.Name = NcCastHelper.ConvertTo<string>(dataRow["OLNG.Name"], string.Empty);
				}
				if (dataRow["OLNG.SysLang"] == null || string.IsNullOrEmpty(dataRow["OLNG.SysLang"].ToString()))
				{
					ncDoOLNG.SysLang = default(int?);
				}
				else
				{
					ncDoOLNG.SysLang = new int?(Convert.ToInt32(Convert.ToDouble(dataRow["OLNG.SysLang"], CultureInfo.GetCultureInfo("en-GB").NumberFormat)));
				}
				if (dataRow["OLNG.Locked"] == null || string.IsNullOrEmpty(dataRow["OLNG.Locked"].ToString()))
				{
					ncDoOLNG.Locked = null;
				}
				else
				{
					ncDoOLNG.Locked = NcCastHelper.ConvertTo<string>(dataRow["OLNG.Locked"], string.Empty);
				}
				if (dataRow["OLNG.DataSource"] == null || string.IsNullOrEmpty(dataRow["OLNG.DataSource"].ToString()))
				{
					ncDoOLNG.DataSource = null;
				}
				else
				{
					ncDoOLNG.DataSource = NcCastHelper.ConvertTo<string>(dataRow["OLNG.DataSource"], string.Empty);
				}
				if (dataRow["OLNG.UserSign"] == null || string.IsNullOrEmpty(dataRow["OLNG.UserSign"].ToString()))
				{
					ncDoOLNG.UserSign = default(int?);
				}
				else
				{
					ncDoOLNG.UserSign = new int?(Convert.ToInt32(Convert.ToDouble(dataRow["OLNG.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat)));
				}
				// Custom values are copied raw from columns named exactly as listed, with no
				// conversion.
				if (pCustomFields != null)
				{
					foreach (string customField in pCustomFields)
					{
						ncDoOLNG.CustomFields.Add(customField, dataRow[customField]);
					}
				}
				ncDoOLNG.IsFromDB = pIsFromDB;
				ncDoOLNG.Modified = pModified;
				doList.Add(ncDoOLNG);
			}
			return doList;
		}

		public virtual IList<NcDoOLNG> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// With fields ["U_X"] the text is "SELECT &lt;columns&gt; , OLNG.U_X  FROM \"OLNG\" AS
		/// OLNG"; null fields fall back to the cached standard statement.
		/// </summary>
		public virtual IList<NcDoOLNG> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string sqlStatement = $"SELECT {ALLE_SPALTEN} ";
				foreach (string customField in pCustomFields)
				{
					sqlStatement = $"{sqlStatement}, OLNG.{customField} ";
				}
				sqlStatement = $"{sqlStatement} FROM {TABLE_NAME}";
				return Select(sqlStatement, null, pCustomFields);
			}
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// The count is read from the first cell of the first row; a null DataTable gives 0.
		/// </summary>
		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = $"SELECT COUNT(*) AS Anzahl FROM {TABLE_NAME} ";
			DataTable dataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (dataTable == null)
			{
				return 0;
			}
			return Convert.ToInt32(dataTable.Rows[0][0]);
		}

		/// <summary>
		/// An object not flagged Modified is returned untouched, with no SQL sent.
		/// </summary>
		public virtual NcDoOLNG Update(NcDoOLNG pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			if (!pDo.Modified)
			{
				return pDo;
			}
			// Without OriginalValues an empty object is the baseline, so every non-null property
			// counts as changed.
			NcDoOLNG originalDo = (NcDoOLNG)pDo.OriginalValues ?? new NcDoOLNG();
			string updateStatement = $"UPDATE \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" SET ";
			// Null properties are skipped, so this path never sets a column to NULL.
			if (pDo.Code != null && !pDo.Code.Equals(originalDo.Code))
			{
				updateStatement = $"{updateStatement} \"Code\"=@Code, ";
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			if (pDo.ShortName != null && !pDo.ShortName.Equals(originalDo.ShortName))
			{
				updateStatement = $"{updateStatement} \"ShortName\"=@ShortName, ";
				mSQLInterface.ParameterHinzufuegen("@ShortName", pDo.ShortName);
			}
			if (pDo.Name != null && !pDo.Name.Equals(originalDo.Name))
			{
				updateStatement = $"{updateStatement} \"Name\"=@Name, ";
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			if (pDo.SysLang != null && !pDo.SysLang.Equals(originalDo.SysLang))
			{
				updateStatement = $"{updateStatement} \"SysLang\"=@SysLang, ";
				mSQLInterface.ParameterHinzufuegen("@SysLang", pDo.SysLang);
			}
			if (pDo.Locked != null && !pDo.Locked.Equals(originalDo.Locked))
			{
				updateStatement = $"{updateStatement} \"Locked\"=@Locked, ";
				mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
			}
			if (pDo.DataSource != null && !pDo.DataSource.Equals(originalDo.DataSource))
			{
				updateStatement = $"{updateStatement} \"DataSource\"=@DataSource, ";
				mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
			}
			if (pDo.UserSign != null && !pDo.UserSign.Equals(originalDo.UserSign))
			{
				updateStatement = $"{updateStatement} \"UserSign\"=@UserSign, ";
				mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
			}
			// Custom fields are written whenever present, whether or not their values changed.
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
				{
					updateStatement = $"{updateStatement} {keyValuePair.Key}=@{keyValuePair.Key}, ";
					mSQLInterface.ParameterHinzufuegen($"@{keyValuePair.Key}", keyValuePair.Value);
				}
			}
			// If no column was added, the text "UPDATE ... SET " holds no ", ", so nothing runs
			// and Modified stays true.
			if (updateStatement.LastIndexOf(", ") <= 0)
			{
				return pDo;
			}
			// Cuts the last ", ": with only Name changed this gives "UPDATE \"OLNG\" SET
			// \"Name\"=@Name" before the where clause is appended.
			updateStatement = updateStatement.Substring(0, updateStatement.LastIndexOf(", "));
			updateStatement = $"{updateStatement} {pWhereBedingung}";
			// The column parameters were registered before the statement text was set; the
			// caller's where parameters are added after it.
			mSQLInterface.SQLAnweisung = updateStatement;
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(keyValuePair.Key, keyValuePair.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			// Modified is cleared only after the command has run; the early returns leave it as it
			// was.
			pDo.Modified = false;
			return pDo;
		}

		public virtual NcDoOLNG Update(NcDoOLNG pDo)
		{
			string whereBedingung = " WHERE ";
			IDictionary<string, object> parameter = new Dictionary<string, object>();
			NcDoOLNG originalDo = null;
			// With no OriginalValues the current Code is used for the match, so a changed Code
			// then targets the new value rather than the stored one.
			if (pDo.OriginalValues == null)
			{
				originalDo = pDo;
			}
			else
			{
				originalDo = (NcDoOLNG)pDo.OriginalValues;
			}
			whereBedingung = $"{whereBedingung} \"Code\"=@OrigCode AND ";
			parameter.Add("@OrigCode", originalDo.Code);
			// This strips the trailing "AND ", leaving " WHERE  \"Code\"=@OrigCode ".
			whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));
			return Update(pDo, whereBedingung, parameter);
		}

		/// <summary>
		/// All seven columns are always inserted, null values included, and the object's flags are
		/// not checked first.
		/// </summary>
		public virtual NcDoOLNG Insert(NcDoOLNG pDo)
		{
			mSQLInterface.SQLAnweisung = $"INSERT INTO \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" (  \"Code\", \"ShortName\", \"Name\", \"SysLang\", \"Locked\", \"DataSource\", \"UserSign\" ";
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
				{
					// Custom field names are appended in the same enumeration order as their
					// placeholders, so with U_A the text ends "\"UserSign\" , U_A)" and
					// "@UserSign, @U_A) ".
					mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, {keyValuePair.Key}";
				}
			}
			mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";
			mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung} {"Values ( @Code, @ShortName, @Name, @SysLang, @Locked, @DataSource, @UserSign"}";
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, @{keyValuePair.Key}";
				}
			}
			mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";
			// Parameter names match the placeholders written above, so each @name binds to its
			// column.
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@ShortName", pDo.ShortName);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@SysLang", pDo.SysLang);
			mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
			mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
			mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> keyValuePair in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen($"@{keyValuePair.Key}", keyValuePair.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			// After insertion the object is treated as loaded and unchanged, so a later Update
			// skips it until Modified is set again.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
