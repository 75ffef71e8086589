/*
 * Reads rows of the NCITEMDOCUMENT user table into NcDoNCITEMDOCUMENT objects and writes changed
 * or new objects back. Every statement goes through the single NiSQLAnbieter given to the
 * constructor, and each method works in the same order: set SQLAnweisung, add parameters with
 * ParameterHinzufuegen, then run SQLAbfrageAusfuehren for reads or SQLBefehlAusfuehren for writes.
 * Because that object holds the statement and its parameters, the steps of one call share its
 * state. Reads hand the returned DataTable to FillDOs, which finds values through the column
 * aliases in ALLE_SPALTEN. Update and Insert write to the prefixed table name without the alias
 * and clear the object's Modified flag once the command has run.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System.Data;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	public class NcDbNCITEMDOCUMENTBase : Framework.Interface.Db.NcDb
	{
		private NiSQLAnbieter mSQLInterface;

		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCITEMDOCUMENT";
		private string mTABLE_NAME_CLEAN = "NCITEMDOCUMENT";

		/// <summary>
		/// Stays empty until STANDARD_SELECT_STATEMENT is first read, which then fills it.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = String.Empty;

		public NcDbNCITEMDOCUMENTBase(NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}

        public virtual String TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value;  }
        }

        public virtual String TABLE_NAME
        {
            // With an empty prefix this yields "@NCITEMDOCUMENT" in double quotes followed by AS
            // NCITEMDOCUMENT. The alias is what lets the column list refer to
            // NCITEMDOCUMENT.Column. The setter replaces only the raw name, not the prefix or the
            // alias.
            get { return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value;  }
        }

        /// <summary>
        /// Each column is aliased as "NCITEMDOCUMENT.&lt;column&gt;", and these aliases are the
        /// exact keys FillDOs uses to read a DataRow. A column added here must also be read there.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMDOCUMENT.\"Code\" AS \"NCITEMDOCUMENT.Code\", NCITEMDOCUMENT.\"Name\" AS \"NCITEMDOCUMENT.Name\", NCITEMDOCUMENT.\"U_ItemPlatformCode\" AS \"NCITEMDOCUMENT.U_ItemPlatformCode\", NCITEMDOCUMENT.\"U_FileName\" AS \"NCITEMDOCUMENT.U_FileName\", NCITEMDOCUMENT.\"U_SysLangCode\" AS \"NCITEMDOCUMENT.U_SysLangCode\", NCITEMDOCUMENT.\"U_Description\" AS \"NCITEMDOCUMENT.U_Description\"";

        public static String ALLE_SPALTEN
		{
			get { return mALLE_SPALTEN; }
		}

		public virtual String STANDARD_SELECT_STATEMENT
		{
			get {
			    // The statement is built once and then reused, so a TABLE_NAME_PREFIX or
			    // TABLE_NAME set after the first read does not change it.
			    if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
			        mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                return mSTANDARD_SELECT_STATEMENT;
            }
		}

		public virtual NiSQLAnbieter SQLInterface
		{
			get { return mSQLInterface; }
		}

        /// <summary>
        /// Runs any read statement whose result uses the ALLE_SPALTEN aliases. Every row becomes an
        /// object marked as loaded from the database and unmodified.
        /// </summary>
        public virtual IList<NcDoNCITEMDOCUMENT> Select(string pSQLStatement, Dictionary<String, Object> pParameter, IList<String> pCustomFields)
		{
			IList<NcDoNCITEMDOCUMENT> LReturnList = new List<NcDoNCITEMDOCUMENT>();
			mSQLInterface.SQLAnweisung = pSQLStatement;
			if(pParameter != null)
				foreach (var LParameter in pParameter)
					mSQLInterface.ParameterHinzufuegen(LParameter.Key, LParameter.Value);
			System.Data.DataTable LDataTable =  mSQLInterface.SQLAbfrageAusfuehren();
			// A null result gives an empty list, so callers never receive null.
			if(LDataTable == null)
				return LReturnList;
			LReturnList = FillDOs(LDataTable, true, false, pCustomFields);
			return LReturnList;
		}

		/// <summary>
		/// Builds one object per row. The flags passed in are copied onto every object, so the same
		/// mapping also serves rows that did not come from the database.
		/// </summary>
		public virtual IList<NcDoNCITEMDOCUMENT> FillDOs(System.Data.DataTable pDataTable, bool pIsFromDB, bool pModified, IList<String> pCustomFields)
		{
			List<NcDoNCITEMDOCUMENT> returnList = new List<NcDoNCITEMDOCUMENT>();
			if (pDataTable == null) return returnList;
			foreach(DataRow row in pDataTable.Rows){
            	NcDoNCITEMDOCUMENT LDo = new NcDoNCITEMDOCUMENT();
				// A database NULL arrives as DBNull, whose ToString is empty, so both NULL and ""
				// map to a null property.
				if(row["NCITEMDOCUMENT.Code"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.Code"].ToString())){
					LDo.Code = null;
				} else {
					LDo.Code = NcCastHelper.ConvertTo<string>(row["NCITEMDOCUMENT.Code"], String.Empty);
				}
				if(row["NCITEMDOCUMENT.Name"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.Name"].ToString())){
					LDo.Name = null;
				} else {
					LDo.Name = NcCastHelper.ConvertTo<string>(row["NCITEMDOCUMENT.Name"], String.Empty);
				}
				if(row["NCITEMDOCUMENT.U_ItemPlatformCode"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.U_ItemPlatformCode"].ToString())){
					LDo.UItemPlatformCode = null;
				} else {
					LDo.UItemPlatformCode = NcCastHelper.ConvertTo<string>(row["NCITEMDOCUMENT.U_ItemPlatformCode"], String.Empty);
				}
				if(row["NCITEMDOCUMENT.U_FileName"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.U_FileName"].ToString())){
					LDo.UFileName = null;
				} else {
					LDo.UFileName = NcCastHelper.ConvertTo<string>(row["NCITEMDOCUMENT.U_FileName"], String.Empty);
				}
				if(row["NCITEMDOCUMENT.U_SysLangCode"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.U_SysLangCode"].ToString())){
					LDo.USysLangCode = null;
				} else {
					// The value is parsed as a double with the en-GB number format, so "." is the
					// decimal separator whatever the thread culture is, and is then converted to
					// int. For example, "3.0" becomes 3.
					LDo.USysLangCode = Convert.ToInt32(Convert.ToDouble(row["NCITEMDOCUMENT.U_SysLangCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}
				if(row["NCITEMDOCUMENT.U_Description"] == null || String.IsNullOrEmpty(row["NCITEMDOCUMENT.U_Description"].ToString())){
					LDo.UDescription = null;
				} else {
					LDo.UDescription = NcCastHelper.ConvertTo<string>(row["NCITEMDOCUMENT.U_Description"], String.Empty);
				}
				// Each custom field is read from the row by the exact name given and stored under
				// that same name, so the name must match a result column.
				if (pCustomFields != null)
					foreach (var LCustomField in pCustomFields)
						LDo.CustomFields.Add(LCustomField, row[LCustomField]);
				LDo.IsFromDB = pIsFromDB;
				LDo.Modified = pModified;
				returnList.Add(LDo);
			}
			return returnList;
		}

		public virtual IList<NcDoNCITEMDOCUMENT> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		public virtual IList<NcDoNCITEMDOCUMENT> Select(IList<String> pCustomFields)
		{
			// A null list falls through to the cached standard statement. An empty list builds the
			// same column list afresh.
			if (pCustomFields != null)
			 {
				// Custom fields are appended as raw column text after the standard columns, e.g.
				// "U_X" gives ", NCITEMDOCUMENT.U_X"; the table comes from TABLE_NAME, as in the
				// standard select.
				String LSelect = String.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (var LCustomField in pCustomFields)
					LSelect = String.Format("{0}, NCITEMDOCUMENT.{1} ", LSelect, LCustomField); 
				LSelect = String.Format("{0} FROM {1}", LSelect, TABLE_NAME);
				return Select(LSelect, null, pCustomFields);
			}
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			System.Data.DataTable LDataTable =  mSQLInterface.SQLAbfrageAusfuehren();
			if(LDataTable == null)
				return 0;
			// The count is read from the first cell of the first row. A null result is reported as
			// 0.
			return Convert.ToInt32(LDataTable.Rows[0][0]);
		}



		/// <summary>
		/// Builds a SET clause from the properties that differ from OriginalValues, then appends
		/// pWhereBedingung and the caller's parameters. A property that is null is never written,
		/// so a column cannot be set to NULL this way.
		/// </summary>
		public virtual NcDoNCITEMDOCUMENT Update(NcDoNCITEMDOCUMENT pDo, String pWhereBedingung, IDictionary<String, Object> pParameter)
		{
			// An unmodified object is returned without touching the database.
			if(!pDo.Modified)
				return pDo;
			// When there are no original values, the comparison is against an empty object, so
			// every non-null property is written.
			NcDoNCITEMDOCUMENT LOriginalValues = (NcDoNCITEMDOCUMENT) pDo.OriginalValues ?? new NcDoNCITEMDOCUMENT();
			String LUpdateStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME); 
			if (pDo.Code != null && !pDo.Code.Equals(LOriginalValues.Code))
			{
				// The name @SetCode keeps the new Code apart from @Code, which the WHERE clause
				// built by Update(pDo) uses for the old Code.
				LUpdateStatement = String.Format("{0} \"Code\"=@SetCode, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@SetCode", pDo.Code);
			}			
			if (pDo.Name != null && !pDo.Name.Equals(LOriginalValues.Name))
			{
				LUpdateStatement = String.Format("{0} \"Name\"=@Name, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}			
			if (pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(LOriginalValues.UItemPlatformCode))
			{
				LUpdateStatement = String.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
			}			
			if (pDo.UFileName != null && !pDo.UFileName.Equals(LOriginalValues.UFileName))
			{
				LUpdateStatement = String.Format("{0} \"U_FileName\"=@UFileName, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@UFileName", pDo.UFileName);
			}			
			if (pDo.USysLangCode != null && !pDo.USysLangCode.Equals(LOriginalValues.USysLangCode))
			{
				LUpdateStatement = String.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			}			
			if (pDo.UDescription != null && !pDo.UDescription.Equals(LOriginalValues.UDescription))
			{
				LUpdateStatement = String.Format("{0} \"U_Description\"=@UDescription, ", LUpdateStatement); 
				mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
			}			
			// Custom fields are written on every update, whether or not their values changed.
			if (pDo.CustomFields != null)
				foreach (var LCustomField in pDo.CustomFields)
				{
					LUpdateStatement = String.Format("{0} {1}=@{1}, ", LUpdateStatement, LCustomField.Key);
					mSQLInterface.ParameterHinzufuegen("@" + LCustomField.Key, LCustomField.Value);
				}
				
			// If no ", " exists, no column was added. The method then returns without running a
			// command, and Modified stays true.
			if (LUpdateStatement.LastIndexOf(", ") <= 0)
				return pDo;
			// Removes the trailing separator. Example: if only Name changed, the text ends in
			// "Name"=@Name followed by ", ", and the cut leaves "Name"=@Name before the WHERE
			// clause is appended.
			LUpdateStatement = LUpdateStatement.Substring(0, LUpdateStatement.LastIndexOf(", "));
			LUpdateStatement = String.Format("{0} {1}", LUpdateStatement, pWhereBedingung);
			mSQLInterface.SQLAnweisung = LUpdateStatement;
			if(pParameter != null)
				foreach (var LParameter in pParameter)
					mSQLInterface.ParameterHinzufuegen(LParameter.Key, LParameter.Value);
			mSQLInterface.SQLBefehlAusfuehren(false);
			pDo.Modified = false;
			return pDo;
		}

        public virtual NcDoNCITEMDOCUMENT Update(NcDoNCITEMDOCUMENT pDo)
		{
			String LWhereBedingung = " WHERE ";
			IDictionary<String, Object> LParameterValues = new Dictionary<String, Object>();
			NcDoNCITEMDOCUMENT LWhereDataObject = null;
			if (pDo.OriginalValues == null)
				LWhereDataObject = pDo;
			else
				LWhereDataObject = (NcDoNCITEMDOCUMENT) pDo.OriginalValues;
										LWhereBedingung = String.Format("{0} \"Code\"=@Code AND ", LWhereBedingung);
			LParameterValues.Add("@Code", LWhereDataObject.Code);
			// Cuts at the last "AND ", leaving WHERE "Code"=@Code.
			LWhereBedingung = LWhereBedingung.Substring(0, LWhereBedingung.LastIndexOf("AND "));
			return Update(pDo, LWhereBedingung, LParameterValues);
		}

		public virtual NcDoNCITEMDOCUMENT Insert(NcDoNCITEMDOCUMENT pDo)
		{
			// The column list and the VALUES list are built in the same order, and each custom
			// field key is added to both, so positions stay aligned.
			mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_FileName\", \"U_SysLangCode\", \"U_Description\" ", mTABLE_NAME_PREFIX + mTABLE_NAME); 
			if (pDo.CustomFields != null)
				foreach (var LCustomField in pDo.CustomFields)
					mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, LCustomField.Key);
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UFileName, @USysLangCode, @UDescription");
			if (pDo.CustomFields != null)
				foreach (var LCustomField in pDo.CustomFields)
					mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, LCustomField.Key);
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			// All six standard parameters are added even when a property is null.
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
			mSQLInterface.ParameterHinzufuegen("@UFileName", pDo.UFileName);
			mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
			if (pDo.CustomFields != null)
				foreach (var LCustomField in pDo.CustomFields)
					mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", LCustomField.Key), LCustomField.Value);
					
			mSQLInterface.SQLBefehlAusfuehren(false);
			// After the insert the object counts as stored, so a later Save or Update takes the
			// update path.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}

	}
}
