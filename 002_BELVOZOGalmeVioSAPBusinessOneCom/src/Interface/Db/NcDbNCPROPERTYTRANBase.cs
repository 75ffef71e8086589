/*
 * Maps rows of the "@NCPROPERTYTRAN" user table to NcDoNCPROPERTYTRAN objects and writes them back
 * through one shared NiSQLAnbieter. Every operation sets the SQL text on that interface, adds
 * named parameters and then executes, so calls on one instance must not interleave. Reads build on
 * STANDARD_SELECT_STATEMENT, whose column aliases such as "NCPROPERTYTRAN.Code" are the keys
 * FillDOs reads back. Update writes only the columns that differ from the object's OriginalValues.
 * Insert always writes all five columns plus any custom fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	public class NcDbNCPROPERTYTRANBase : NcDb
	{

		/// <summary>
		/// Every query and command of this instance uses this interface, and the statement text and
		/// parameters are set on it just before each execution.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;
		
		/// <summary>
		/// Put in front of mTABLE_NAME in TABLE_NAME and in the UPDATE and INSERT statements; it is
		/// empty by default.
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCPROPERTYTRAN";
		/// <summary>
		/// Used as the alias in TABLE_NAME and in every column of mALLE_SPALTEN, so the column
		/// references still resolve when the prefix changes the real table name.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCPROPERTYTRAN";

		/// <summary>
		/// Built on the first read of STANDARD_SELECT_STATEMENT and kept, so a later change to the
		/// prefix or the table name does not reach it.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;

		/// <summary>
		/// Each column is aliased as alias.column, which gives the result fixed and unique column
		/// names for FillDOs to read.
		/// </summary>
		private static string mALLE_SPALTEN =
				" NCPROPERTYTRAN.\"Code\" AS \"NCPROPERTYTRAN.Code\", NCPROPERTYTRAN.\"Name\" AS \"NCPROPERTYTRAN.Name\", NCPROPERTYTRAN.\"U_PropertyCode\" AS \"NCPROPERTYTRAN.U_PropertyCode\", NCPROPERTYTRAN.\"U_SysLangCode\" AS \"NCPROPERTYTRAN.U_SysLangCode\", NCPROPERTYTRAN.\"U_Title\" AS \"NCPROPERTYTRAN.U_Title\"";



		public NcDbNCPROPERTYTRANBase (NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}

		public virtual string TABLE_NAME_PREFIX
		{
			get { return mTABLE_NAME_PREFIX; }
			set { mTABLE_NAME_PREFIX = value;}
		}

		public virtual string TABLE_NAME
		{
			// With an empty prefix this yields the quoted name "@NCPROPERTYTRAN" followed by AS
			// NCPROPERTYTRAN; the setter changes only the quoted table part and never the alias.
			get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
			set { mTABLE_NAME = value;}
		}

		public static string ALLE_SPALTEN
		{
			get {return mALLE_SPALTEN;}
		}

		public virtual string STANDARD_SELECT_STATEMENT
		{
			get
			{
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT
						= string.Format("SELECT {0} FROM {1}",
										ALLE_SPALTEN,
										TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		public virtual NiSQLAnbieter SQLInterface
		{
			get { return mSQLInterface; }
		}

		public virtual IList<NcDoNCPROPERTYTRAN> Select (string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoNCPROPERTYTRAN>	vDOs = new List<NcDoNCPROPERTYTRAN>();
			DataTable vDTResult;

			// Parameters are added after the statement text is set and before the query runs, and
			// a null result from the interface gives an empty list.
			mSQLInterface.SQLAnweisung = pSQLStatement;

			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> vParameterKeyValue in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(vParameterKeyValue.Key, vParameterKeyValue.Value);
				}
			}

			vDTResult = mSQLInterface.SQLAbfrageAusfuehren();
			if (vDTResult == null)
			{
				return vDOs;
			}

			vDOs = FillDOs(vDTResult, true, false, pCustomFields);

			return vDOs;
		}

		public virtual IList<NcDoNCPROPERTYTRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoNCPROPERTYTRAN> vDOs = new List<NcDoNCPROPERTYTRAN>();

			if (pDataTable == null)
			{
				return vDOs;
			}

			foreach (DataRow vDataRow in pDataTable.Rows)
			{
				NcDoNCPROPERTYTRAN	vDO = new NcDoNCPROPERTYTRAN();

				// A null, DBNull or empty value leaves the property null, because
				// DBNull.ToString() returns an empty string; the same rule holds for every column
				// below.
				if ((vDataRow["NCPROPERTYTRAN.Code"] == null) || (string.IsNullOrEmpty(vDataRow["NCPROPERTYTRAN.Code"].ToString())))
				{
					vDO.Code = null;
				}
				else
				{
					vDO.Code = NcCastHelper.ConvertTo<string>(vDataRow["NCPROPERTYTRAN.Code"], string.Empty);
				}


				if ((vDataRow["NCPROPERTYTRAN.Name"] == null) || (string.IsNullOrEmpty(vDataRow["NCPROPERTYTRAN.Name"].ToString())))
				{
					vDO.Name = null;
				}
				else
				{
					vDO.Name = NcCastHelper.ConvertTo<string>(vDataRow["NCPROPERTYTRAN.Name"], string.Empty);
				}


				if ((vDataRow["NCPROPERTYTRAN.U_PropertyCode"] == null) || (string.IsNullOrEmpty(vDataRow["NCPROPERTYTRAN.U_PropertyCode"].ToString())))
				{
					vDO.UPropertyCode = null;
				}
				else
				{
					vDO.UPropertyCode = NcCastHelper.ConvertTo<string>(vDataRow["NCPROPERTYTRAN.U_PropertyCode"], string.Empty);
				}


				if ((vDataRow["NCPROPERTYTRAN.U_SysLangCode"] == null) || (string.IsNullOrEmpty(vDataRow["NCPROPERTYTRAN.U_SysLangCode"].ToString())))
				{
					vDO.USysLangCode = null;
				}
				else
				{
					// The value passes through double with the en-GB number format, so "3" and
					// "3.0" both become 3, with '.' as the decimal separator; Convert.ToInt32
					// rounds a fraction to the nearest even number, so 2.5 becomes 2.
					vDO.USysLangCode = Convert.ToInt32(Convert.ToDouble(vDataRow["NCPROPERTYTRAN.U_SysLangCode"],
								CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}


				if ((vDataRow["NCPROPERTYTRAN.U_Title"] == null) || (string.IsNullOrEmpty(vDataRow["NCPROPERTYTRAN.U_Title"].ToString())))
				{
					vDO.UTitle = null;
				}
				else
				{
					vDO.UTitle = NcCastHelper.ConvertTo<string>(vDataRow["NCPROPERTYTRAN.U_Title"], string.Empty);
				}

				// Each custom field is read from the row by its plain name, so the query must
				// return a column with exactly that name or the DataRow indexer throws.
				if (pCustomFields != null)
				{
					foreach (string vCustomField in pCustomFields)
					{
						vDO.CustomFields.Add(vCustomField, vDataRow[vCustomField]);
					}
				}

				vDO.IsFromDB = pIsFromDB;
				vDO.Modified = pModified;

				vDOs.Add(vDO);
			}

			return vDOs;
		}

		public virtual IList<NcDoNCPROPERTYTRAN> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}
		
		public virtual IList<NcDoNCPROPERTYTRAN> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				// This path uses TABLE_NAME, with the prefix and alias, like
				// STANDARD_SELECT_STATEMENT.
				string vSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string vCustomField in pCustomFields)
				{
					vSelectStatement = string.Format("{0}, NCPROPERTYTRAN.{1} ",
							vSelectStatement, vCustomField);
				}
				vSelectStatement = string.Format("{0} FROM {1}", vSelectStatement, TABLE_NAME);
				return Select(vSelectStatement, null, pCustomFields);
			}
			else
			{
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}

		public virtual int SelectCount()
		{
			// Counts every row of the table, and a null result from the interface counts as 0.
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			DataTable vDTResult = mSQLInterface.SQLAbfrageAusfuehren();
			if (vDTResult == null)
			{
				return 0;
			}
			return Convert.ToInt32(vDTResult.Rows[0][0]);
		}

		public virtual NcDoNCPROPERTYTRAN Update(NcDoNCPROPERTYTRAN pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			// An object that is not marked modified is returned as it is, with no database call.
			if (!pDo.Modified)
			{
				return pDo;
			}

			// Without OriginalValues an empty object serves as the original, so every non-null
			// field counts as changed and is written.
			NcDoNCPROPERTYTRAN vDOOriginal = (NcDoNCPROPERTYTRAN) pDo.OriginalValues ?? new NcDoNCPROPERTYTRAN();
			string vUpdateStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			// A property that is null leaves its column untouched; each changed column adds a
			// piece of the form col=@param followed by a comma, and binds its parameter.
			if ((pDo.Code != null) && ((!pDo.Code.Equals(vDOOriginal.Code))))
			{
				vUpdateStatement = string.Format("{0} \"Code\"=@Code, ", vUpdateStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}


			if ((pDo.Name != null) && ((!pDo.Name.Equals(vDOOriginal.Name))))
			{
				vUpdateStatement = string.Format("{0} \"Name\"=@Name, ", vUpdateStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}


			if ((pDo.UPropertyCode != null) && ((!pDo.UPropertyCode.Equals(vDOOriginal.UPropertyCode))))
			{
				vUpdateStatement = string.Format("{0} \"U_PropertyCode\"=@UPropertyCode, ", vUpdateStatement, pDo.UPropertyCode);
				mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode);
			}


			if (pDo.USysLangCode.HasValue)
			{
				if (!pDo.USysLangCode.Equals(vDOOriginal.USysLangCode))
				{
					vUpdateStatement = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", vUpdateStatement, pDo.USysLangCode);
					mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
				}
			}


			if ((pDo.UTitle != null) && ((!pDo.UTitle.Equals(vDOOriginal.UTitle))))
			{
				vUpdateStatement = string.Format("{0} \"U_Title\"=@UTitle, ", vUpdateStatement, pDo.UTitle);
				mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			}


			// Every custom field is written on each update, whether it changed or not, and its key
			// serves as both the column name and the parameter name.
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair <string, object> vCustomFieldsKVP in pDo.CustomFields)
				{
					vUpdateStatement = string.Format("{0} {1}=@{1}, ", vUpdateStatement, vCustomFieldsKVP.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vCustomFieldsKVP.Key), vCustomFieldsKVP.Value);
				}
			}
			
			// If no column was added, the text contains no ", " and LastIndexOf returns -1, so
			// nothing runs and Modified stays true.
			if (vUpdateStatement.LastIndexOf(", ") <= 0)
			{
				return pDo;
			}

			// Cuts off the trailing comma, so "SET  \"Name\"=@Name, " becomes "SET
			// \"Name\"=@Name", and then the caller's WHERE text is appended.
			vUpdateStatement = vUpdateStatement.Substring(0, vUpdateStatement.LastIndexOf(", "));
			vUpdateStatement = string.Format("{0} {1}", vUpdateStatement, pWhereBedingung);
			mSQLInterface.SQLAnweisung = vUpdateStatement;

			// The WHERE parameters are added after the SET parameters, so both sets are bound for
			// the single execution.
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> vParameter in pParameter)
				{
					 mSQLInterface.ParameterHinzufuegen(vParameter.Key, vParameter.Value);
				}
			}

			mSQLInterface.SQLBefehlAusfuehren(false);
			
			pDo.Modified = false;
			return pDo;
		}

		public virtual NcDoNCPROPERTYTRAN Update(NcDoNCPROPERTYTRAN pDo)
		{
			string vWhere = " WHERE ";
			IDictionary<string, object> vParameter = new Dictionary<string, object>();
			
			NcDoNCPROPERTYTRAN vOriginal = null;

			// The WHERE clause uses the original Code, so a row whose Code was changed in the
			// object is still found; without OriginalValues the object's own Code is used.
			if (pDo.OriginalValues == null)
			{
				vOriginal = pDo;
			}
			else
			{
				vOriginal = (NcDoNCPROPERTYTRAN)pDo.OriginalValues;
			}


			vWhere = string.Format("{0} \"Code\"=@WhereCode AND ", vWhere);
			vParameter.Add("@WhereCode", vOriginal.Code);

			// Drops the trailing "AND ", which leaves " WHERE  \"Code\"=@WhereCode " for the
			// overload above.
			vWhere = vWhere.Substring(0,vWhere.LastIndexOf("AND ")); 
			return Update(pDo, vWhere, vParameter);
		}

		public virtual NcDoNCPROPERTYTRAN Insert(NcDoNCPROPERTYTRAN pDo)
		{
			// The column list and the Values list are built in two separate passes over
			// CustomFields; both passes enumerate the same dictionary, so the column names and the
			// @placeholders line up in the same order.
			mSQLInterface.SQLAnweisung
				= string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_PropertyCode\", \"U_SysLangCode\", \"U_Title\" ",
								mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> vCustomFieldsKVP in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung
						= string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, vCustomFieldsKVP.Key);
				}
			}

			mSQLInterface.SQLAnweisung
				= string.Format("{0}) ",
								mSQLInterface.SQLAnweisung
						);

			mSQLInterface.SQLAnweisung
				= string.Format("{0} {1}",
								mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UPropertyCode, @USysLangCode, @UTitle");

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> vCustomFieldsKVP in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung
						= string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, vCustomFieldsKVP.Key);

				}
			}

			mSQLInterface.SQLAnweisung
				= string.Format("{0}) ",
								mSQLInterface.SQLAnweisung
						);

			// All five fields are bound even when they are null, unlike in Update.
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode);
			mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> vCustomFieldsKVP in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vCustomFieldsKVP.Key), vCustomFieldsKVP.Value);
				}
			}

			mSQLInterface.SQLBefehlAusfuehren(false);

			// After the insert the object counts as stored and unmodified, so a later Update
			// writes only through the change check.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
