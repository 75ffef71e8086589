/*
 * Maps rows of the NCLOG user table to NcDoNCLOG objects and writes them back. The Select
 * overloads build SQL text and hand it, with any parameters, to the one SQL interface passed to
 * the constructor, and FillDOs turns the returned DataTable into objects by reading the
 * "NCLOG.<column>" aliases defined in ALLE_SPALTEN. Update writes only the fields that are
 * non-null and differ from the object's OriginalValues snapshot, while Insert writes all eight
 * columns plus any custom fields. Each operation sets SQLAnweisung, adds parameters and then
 * executes on that shared interface, so the steps of one operation are spread across calls on
 * shared state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;


using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
	/// <summary>
	/// Base DB-Class for the table NCLOG.
	/// </summary>
	public class NcDbNCLOGBase : NcDb
	{
		/// <summary>
		/// Shared by every operation; each method sets the statement text and parameters here
		/// before running it.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;

		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCLOG";
		/// <summary>
		/// Alias for FROM clauses; it must stay NCLOG because ALLE_SPALTEN and
		/// Select(IList&lt;string&gt;) qualify columns with it.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCLOG";

		/// <summary>
		/// Filled on the first read of STANDARD_SELECT_STATEMENT and reused afterwards.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		/// <summary>
		/// Each alias here is the exact key FillDOs reads from the DataRow, so renaming one
		/// requires the same change in FillDOs.
		/// </summary>
		private static string mALLE_SPALTEN = " NCLOG.\"Code\" AS \"NCLOG.Code\", NCLOG.\"Name\" AS \"NCLOG.Name\", NCLOG.\"U_Date\" AS \"NCLOG.U_Date\", NCLOG.\"U_Time\" AS \"NCLOG.U_Time\", NCLOG.\"U_UserName\" AS \"NCLOG.U_UserName\", NCLOG.\"U_LogLevel\" AS \"NCLOG.U_LogLevel\", NCLOG.\"U_Message\" AS \"NCLOG.U_Message\", NCLOG.\"U_StackTrace\" AS \"NCLOG.U_StackTrace\"";
		
		public NcDbNCLOGBase(NiSQLAnbieter pSQLInterface)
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
				// With the default empty prefix this yields "\"@NCLOG\" AS NCLOG"; the setter
				// replaces only the raw name, and the alias stays NCLOG.
				return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
			set
			{
				mTABLE_NAME = value;
			}
		}


		public static string ALLE_SPALTEN
		{
			get
			{
				return mALLE_SPALTEN;
			}
		}

		public virtual string STANDARD_SELECT_STATEMENT
		{
			get
			{
				// Built once, so changing TABLE_NAME_PREFIX or TABLE_NAME after the first read
				// does not change the cached statement.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		/// <summary>
		/// The SQL-Interface for executing the db-operations.
		/// </summary>
		public virtual NiSQLAnbieter SQLInterface
		{
			get
			{
				return mSQLInterface;
			}
		}

		/// <summary>
		/// Adds each pParameter entry as a parameter and runs the query. It returns an empty list
		/// when no table comes back; otherwise it returns objects marked as loaded from the
		/// database and not modified.
		/// </summary>
		public virtual IList<NcDoNCLOG> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoNCLOG> lRueckgabe = new List<NcDoNCLOG>();

			mSQLInterface.SQLAnweisung = pSQLStatement;

			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> kvp in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}

			DataTable lResult = mSQLInterface.SQLAbfrageAusfuehren();
			if (lResult == null)
			{
				return lRueckgabe;
			}
			// The two flags are passed on as IsFromDB = true and Modified = false.
			lRueckgabe = FillDOs(lResult, true, false, pCustomFields);
			return lRueckgabe;
		}

		/// <summary>
		/// Builds one object per row, in row order. pIsFromDB and pModified are copied onto each
		/// object, and pCustomFields names extra result columns to copy into CustomFields.
		/// </summary>
		public virtual IList<NcDoNCLOG> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoNCLOG> lRueckgabe = new List<NcDoNCLOG>();
			if (pDataTable == null)
			{
				return lRueckgabe;
			}
			foreach (DataRow dr in pDataTable.Rows)
			{
				NcDoNCLOG lDO = new NcDoNCLOG();
				// DBNull.ToString() returns an empty string, so database nulls and empty strings
				// both end up as null here and in the checks below.
				if (dr["NCLOG.Code"] == null || string.IsNullOrEmpty(dr["NCLOG.Code"].ToString()))
				{
					lDO.Code = null;
				}
				else
				{
					lDO.Code = NcCastHelper.ConvertTo<string>(dr["NCLOG.Code"], string.Empty);
				}
				if (dr["NCLOG.Name"] == null || string.IsNullOrEmpty(dr["NCLOG.Name"].ToString()))
				{
					lDO.Name = null;
				}
				else
				{
					lDO.Name = NcCastHelper.ConvertTo<string>(dr["NCLOG.Name"], string.Empty);
				}
				if (dr["NCLOG.U_Date"] == null || string.IsNullOrEmpty(dr["NCLOG.U_Date"].ToString()))
				{
					lDO.UDate = null;
				}
				else
				{
					lDO.UDate = NcDateTimeHelper.ParseExtended(dr["NCLOG.U_Date"].ToString());
				}
				if (dr["NCLOG.U_Time"] == null || string.IsNullOrEmpty(dr["NCLOG.U_Time"].ToString()))
				{
					lDO.UTime = null;
				}
				else
				{
					// The value is read as a double with en-GB (dot-decimal) number format.
					// Convert.ToInt32 then rounds to the nearest integer, with halves going to the
					// even one: 1430.5 becomes 1430 and 1431.5 becomes 1432.
					lDO.UTime = Convert.ToInt32(Convert.ToDouble(dr["NCLOG.U_Time"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}
				if (dr["NCLOG.U_UserName"] == null || string.IsNullOrEmpty(dr["NCLOG.U_UserName"].ToString()))
				{
					lDO.UUserName = null;
				}
				else
				{
					lDO.UUserName = NcCastHelper.ConvertTo<string>(dr["NCLOG.U_UserName"], string.Empty);
				}
				if (dr["NCLOG.U_LogLevel"] == null || string.IsNullOrEmpty(dr["NCLOG.U_LogLevel"].ToString()))
				{
					lDO.ULogLevel = null;
				}
				else
				{
					lDO.ULogLevel = NcCastHelper.ConvertTo<string>(dr["NCLOG.U_LogLevel"], string.Empty);
				}
				if (dr["NCLOG.U_Message"] == null || string.IsNullOrEmpty(dr["NCLOG.U_Message"].ToString()))
				{
					lDO.UMessage = null;
				}
				else
				{
					lDO.UMessage = NcCastHelper.ConvertTo<string>(dr["NCLOG.U_Message"], string.Empty);
				}
				if (dr["NCLOG.U_StackTrace"] == null || string.IsNullOrEmpty(dr["NCLOG.U_StackTrace"].ToString()))
				{
					lDO.UStackTrace = null;
				}
				else
				{
					lDO.UStackTrace = NcCastHelper.ConvertTo<string>(dr["NCLOG.U_StackTrace"], string.Empty);
				}
				if (pCustomFields != null)
				{
					foreach (string lCustomField in pCustomFields)
					{
						// DataRow throws when a named column is missing, so each custom field must
						// be a column of the query result under exactly that name.
						lDO.CustomFields.Add(lCustomField, dr[lCustomField]);
					}
				}
				lDO.IsFromDB = pIsFromDB;
				lDO.Modified = pModified;
				lRueckgabe.Add(lDO);
			}
			return lRueckgabe;
		}

		public virtual IList<NcDoNCLOG> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		public virtual IList<NcDoNCLOG> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				// Custom fields are appended after the standard columns. For example, ["U_X"]
				// yields "SELECT <columns> , NCLOG.U_X  FROM \"@NCLOG\" AS NCLOG", and FillDOs
				// then reads the result column U_X.
				string lStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string lCustomField in pCustomFields)
				{
					lStatement = string.Format("{0}, NCLOG.{1} ", lStatement, lCustomField);
				}
				lStatement = string.Format("{0} FROM {1}", lStatement, TABLE_NAME);
				return Select(lStatement, null, pCustomFields);
			}
			// A null list falls back to the cached standard statement.
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			DataTable lResult = mSQLInterface.SQLAbfrageAusfuehren();
			if (lResult == null)
			{
				return 0;
			}
			// Reads the single COUNT value from the first row and column.
			return Convert.ToInt32(lResult.Rows[0][0]);
		}

		/// <summary>
		/// Returns pDo untouched when it is not marked modified. Otherwise it appends an assignment
		/// and a parameter for each field that changed, then every custom field, then
		/// pWhereBedingung and its parameters. Null fields are skipped, so this method cannot set a
		/// column to null.
		/// </summary>
		public virtual NcDoNCLOG Update(NcDoNCLOG pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			if (!pDo.Modified)
			{
				return pDo;
			}

			// Without OriginalValues every non-null field counts as changed and is written.
			NcDoNCLOG lOriginalDO = (NcDoNCLOG)pDo.OriginalValues ?? new NcDoNCLOG();
			// No alias here, since the UPDATE target is the prefixed table itself.
			string lStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			if (pDo.Code != null && (!pDo.Code.Equals(lOriginalDO.Code)))
			{
				lStatement = string.Format("{0} \"Code\"=@Code, ", lStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			if (pDo.Name != null && (!pDo.Name.Equals(lOriginalDO.Name)))
			{
				lStatement = string.Format("{0} \"Name\"=@Name, ", lStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			// The nullable values are compared with Equals, so an equal value adds no assignment.
			if (pDo.UDate != null)
			{
				if (!pDo.UDate.Equals(lOriginalDO.UDate))
				{
					lStatement = string.Format("{0} \"U_Date\"=@UDate, ", lStatement, pDo.UDate);
					mSQLInterface.ParameterHinzufuegen("@UDate", pDo.UDate);
				}
			}
			if (pDo.UTime != null)
			{
				if (!pDo.UTime.Equals(lOriginalDO.UTime))
				{
					lStatement = string.Format("{0} \"U_Time\"=@UTime, ", lStatement, pDo.UTime);
					mSQLInterface.ParameterHinzufuegen("@UTime", pDo.UTime);
				}
			}
			if (pDo.UUserName != null && (!pDo.UUserName.Equals(lOriginalDO.UUserName)))
			{
				lStatement = string.Format("{0} \"U_UserName\"=@UUserName, ", lStatement, pDo.UUserName);
				mSQLInterface.ParameterHinzufuegen("@UUserName", pDo.UUserName);
			}
			if (pDo.ULogLevel != null && (!pDo.ULogLevel.Equals(lOriginalDO.ULogLevel)))
			{
				lStatement = string.Format("{0} \"U_LogLevel\"=@ULogLevel, ", lStatement, pDo.ULogLevel);
				mSQLInterface.ParameterHinzufuegen("@ULogLevel", pDo.ULogLevel);
			}
			if (pDo.UMessage != null && (!pDo.UMessage.Equals(lOriginalDO.UMessage)))
			{
				lStatement = string.Format("{0} \"U_Message\"=@UMessage, ", lStatement, pDo.UMessage);
				mSQLInterface.ParameterHinzufuegen("@UMessage", pDo.UMessage);
			}
			if (pDo.UStackTrace != null && (!pDo.UStackTrace.Equals(lOriginalDO.UStackTrace)))
			{
				lStatement = string.Format("{0} \"U_StackTrace\"=@UStackTrace, ", lStatement, pDo.UStackTrace);
				mSQLInterface.ParameterHinzufuegen("@UStackTrace", pDo.UStackTrace);
			}
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					lStatement = string.Format("{0} {1}=@{1}, ", lStatement, kvp.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);
				}
			}
			// "UPDATE \"@NCLOG\" SET " contains no ", ", so when nothing was added the method
			// returns without executing and Modified stays true.
			if (lStatement.LastIndexOf(", ") <= 0)
			{
				return pDo;
			}
			// Drops the trailing ", ". For example, "... SET  \"Name\"=@Name, " becomes "... SET
			// \"Name\"=@Name" before the WHERE text is appended.
			lStatement = lStatement.Substring(0, lStatement.LastIndexOf(", "));
			lStatement = string.Format("{0} {1}", lStatement, pWhereBedingung);
			mSQLInterface.SQLAnweisung = lStatement;

			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> kvp in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);

			// Only the flag is reset; OriginalValues is left as it was.
			pDo.Modified = false;
			return pDo;
		}

		/// <summary>
		/// Keys the row on Code taken from OriginalValues, so an object whose Code changed still
		/// targets its stored row. Without a snapshot, the current Code is used.
		/// </summary>
		public virtual NcDoNCLOG Update(NcDoNCLOG pDo)
		{
			string lWhereStatement = " WHERE ";
			IDictionary<string, object> lParameter = new Dictionary<string, object>(); ;
			NcDoNCLOG lOriginalDo = null;
			if (pDo.OriginalValues == null)
			{
				lOriginalDo = pDo;
			}
			else
			{
				lOriginalDo = (NcDoNCLOG)pDo.OriginalValues;
			}
			// The text becomes " WHERE  \"Code\"=@WhereCode AND ", and the next step trims the
			// trailing "AND ".
			lWhereStatement = string.Format("{0} \"Code\"=@WhereCode AND ", lWhereStatement);
			lParameter.Add("@WhereCode", lOriginalDo.Code);
			// Removes the trailing "AND ", leaving " WHERE  \"Code\"=@WhereCode ".
			lWhereStatement = lWhereStatement.Substring(0, lWhereStatement.LastIndexOf("AND "));
			return Update(pDo, lWhereStatement, lParameter);
		}

		public virtual NcDoNCLOG Insert(NcDoNCLOG pDo)
		{
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_Date\", \"U_Time\", \"U_UserName\", \"U_LogLevel\", \"U_Message\", \"U_StackTrace\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					// The text is built by reading SQLAnweisung back and extending it, so it
					// relies on the interface returning the text last assigned.
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, kvp.Key);
				}
			}
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UDate, @UTime, @UUserName, @ULogLevel, @UMessage, @UStackTrace");
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, kvp.Key);
				}
			}
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			// The parameter names match the placeholders written above; the values are passed as
			// they are, nulls included.
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UDate", pDo.UDate);
			mSQLInterface.ParameterHinzufuegen("@UTime", pDo.UTime);
			mSQLInterface.ParameterHinzufuegen("@UUserName", pDo.UUserName);
			mSQLInterface.ParameterHinzufuegen("@ULogLevel", pDo.ULogLevel);
			mSQLInterface.ParameterHinzufuegen("@UMessage", pDo.UMessage);
			mSQLInterface.ParameterHinzufuegen("@UStackTrace", pDo.UStackTrace);
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			// Marked as stored and unchanged, like objects returned by Select.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
