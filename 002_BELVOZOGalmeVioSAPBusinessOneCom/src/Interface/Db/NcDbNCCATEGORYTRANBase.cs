/*
 * Data access for the "@NCCATEGORYTRAN" table: builds SELECT, COUNT, UPDATE and INSERT statements
 * as text, binds values through the shared NiSQLAnbieter and maps result rows to
 * NcDoNCCATEGORYTRAN objects. Reads go through Select, which sets the statement, adds parameters,
 * executes and passes the DataTable to FillDOs. FillDOs finds each value by its
 * "NCCATEGORYTRAN.<column>" alias, and those aliases exist only because ALLE_SPALTEN names every
 * column that way. Update writes only the fields that differ from OriginalValues, while Insert
 * writes every field. Custom field names go into the SQL text as given, while their values are
 * bound.
 */
using IONcDo = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	public class NcDbNCCATEGORYTRANBase : Framework.Interface.Db.NcDb
	{
		#region *** Attribute ***
		private NiSQLAnbieter mSQLInterface;

        private String mTABLE_NAME_PREFIX = "";
        private String mTABLE_NAME = "@NCCATEGORYTRAN";
        /// <summary>
        /// Used as the alias after AS. It must match the "NCCATEGORYTRAN." qualifier in
        /// ALLE_SPALTEN and in the custom-field select.
        /// </summary>
        private String mTABLE_NAME_CLEAN = "NCCATEGORYTRAN";
		/// <summary>
		/// Each column is qualified by the alias and renamed to "NCCATEGORYTRAN.&lt;column&gt;",
		/// which are the keys FillDOs reads. A column added here must also be read in FillDOs and
		/// written in Insert and Update.
		/// </summary>
		private static string mALLE_SPALTEN = " NCCATEGORYTRAN.\"Code\" AS \"NCCATEGORYTRAN.Code\", NCCATEGORYTRAN.\"Name\" AS \"NCCATEGORYTRAN.Name\", NCCATEGORYTRAN.\"U_CategoryCode\" AS \"NCCATEGORYTRAN.U_CategoryCode\", NCCATEGORYTRAN.\"U_SysLangCode\" AS \"NCCATEGORYTRAN.U_SysLangCode\", NCCATEGORYTRAN.\"U_Title\" AS \"NCCATEGORYTRAN.U_Title\", NCCATEGORYTRAN.\"U_MetaTitle\" AS \"NCCATEGORYTRAN.U_MetaTitle\", NCCATEGORYTRAN.\"U_MetaDescription\" AS \"NCCATEGORYTRAN.U_MetaDescription\", NCCATEGORYTRAN.\"U_Keywords\" AS \"NCCATEGORYTRAN.U_Keywords\", NCCATEGORYTRAN.\"U_Image\" AS \"NCCATEGORYTRAN.U_Image\", NCCATEGORYTRAN.\"U_Description\" AS \"NCCATEGORYTRAN.U_Description\"";
		/// <summary>
		/// Built on its first read and cached from then on.
		/// </summary>
		string mSTANDARD_SELECT_STATEMENT = String.Empty;
		#endregion // Attribute

		#region *** Constructor ***
		public NcDbNCCATEGORYTRANBase(NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}
		#endregion // Constructor

		#region *** Methoden ***
		#region *** SQL ***
		/// <summary>
		/// Changing the prefix after STANDARD_SELECT_STATEMENT has been read does not change the
		/// cached statement, but it does change Update, Insert, SelectCount and the custom-field
		/// select.
		/// </summary>
		virtual public String TABLE_NAME_PREFIX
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


		virtual public String TABLE_NAME
		{
			get
			{
				// With an empty prefix the getter returns "\"@NCCATEGORYTRAN\" AS NCCATEGORYTRAN".
				// The setter replaces only the bare name, so a value read here cannot be written
				// back unchanged.
				return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
			set
			{
				mTABLE_NAME = value;
			}
		}

		static public String ALLE_SPALTEN
		{
			get
			{
				return mALLE_SPALTEN;
			}
		}

		virtual public String STANDARD_SELECT_STATEMENT
		{
			get
			{
				// Built once from the current prefix and name; later changes to either are not
				// picked up.
				if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}


		virtual public NiSQLAnbieter SQLInterface
		{
			get
			{
				return mSQLInterface;
			}
		}
		#endregion // SQL

		/// <summary>
		/// The statement is set before the parameters are added, and they are added in dictionary
		/// order. A null result from the query yields an empty list rather than null.
		/// </summary>
		virtual public IList<NcDoNCCATEGORYTRAN> Select(String pSQLStatement, Dictionary<String, object> pParameter, IList<String> pCustomFields)
		{
			IList<NcDoNCCATEGORYTRAN> mReturn = new List<NcDoNCCATEGORYTRAN>();
			mSQLInterface.SQLAnweisung = pSQLStatement;
			System.Data.DataTable mData;
			if (pParameter != null)
			{
				foreach (var mEntry in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(mEntry.Key, mEntry.Value);
				}
			}
			mData = mSQLInterface.SQLAbfrageAusfuehren();
			if (mData == null)
			{
				return mReturn;
			}
			else
			{
				mReturn = FillDOs(mData, pIsFromDB: true, pModified: false, pCustomFields: pCustomFields);
			}

			return mReturn;
		}

		/// <summary>
		/// A null table yields an empty list. Each row becomes one object, with every value read
		/// through the aliases that ALLE_SPALTEN produces.
		/// </summary>
		virtual public IList<NcDoNCCATEGORYTRAN> FillDOs(System.Data.DataTable pDataTable, Boolean pIsFromDB, Boolean pModified, IList<string> pCustomFields)
		{
			IList<NcDoNCCATEGORYTRAN> mReturn = new List<NcDoNCCATEGORYTRAN>();

			if (pDataTable == null) { return mReturn; }

			foreach(System.Data.DataRow mRow in pDataTable.Rows)
			{
                NcDoNCCATEGORYTRAN current = new NcDoNCCATEGORYTRAN();
                // A database NULL comes back as DBNull.Value, not null, and its ToString() is "".
                // The IsNullOrEmpty check therefore turns both NULL and an empty string into a
                // null property. A table without this column makes the row indexer throw
                // ArgumentException.
                if ( mRow["NCCATEGORYTRAN.Code"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.Code"].ToString()))
                {
                    current.Code = null;
                }
                else
                {
                    current.Code = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.Code"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.Name"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.Name"].ToString()))
                {
                    current.Name = null;
                }
                else
                {
                    current.Name = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.Name"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_CategoryCode"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_CategoryCode"].ToString()))
                {
                    current.UCategoryCode = null;
                }
                else
                {
                    current.UCategoryCode = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_CategoryCode"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_SysLangCode"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_SysLangCode"].ToString()))
                {
                    current.USysLangCode = null;
                }
                else
                {
                	// The value goes through double with the en-GB number format, so "2.0" parses
                	// with '.' as the decimal separator. Convert.ToInt32 then rounds to the
                	// nearest even number, so 2.5 becomes 2 and 3.5 becomes 4.
                	current.USysLangCode = Convert.ToInt32(Convert.ToDouble(mRow["NCCATEGORYTRAN.U_SysLangCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if ( mRow["NCCATEGORYTRAN.U_Title"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_Title"].ToString()))
                {
                    current.UTitle = null;
                }
                else
                {
                    current.UTitle = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_Title"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_MetaTitle"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_MetaTitle"].ToString()))
                {
                    current.UMetaTitle = null;
                }
                else
                {
                    current.UMetaTitle = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_MetaTitle"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_MetaDescription"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_MetaDescription"].ToString()))
                {
                    current.UMetaDescription = null;
                }
                else
                {
                    current.UMetaDescription = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_MetaDescription"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_Keywords"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_Keywords"].ToString()))
                {
                    current.UKeywords = null;
                }
                else
                {
                    current.UKeywords = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_Keywords"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_Image"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_Image"].ToString()))
                {
                    current.UImage = null;
                }
                else
                {
                    current.UImage = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_Image"], String.Empty);
                }
                if ( mRow["NCCATEGORYTRAN.U_Description"] == null || String.IsNullOrEmpty(mRow["NCCATEGORYTRAN.U_Description"].ToString()))
                {
                    current.UDescription = null;
                }
                else
                {
                    current.UDescription = NcCastHelper.ConvertTo<String>(mRow["NCCATEGORYTRAN.U_Description"], String.Empty);
                }
                #region *** Fuelle Custom Fields ***
                // Values are stored raw, so DBNull is possible, under the exact column name. A
                // name missing from the table throws, and a name listed twice makes Dictionary.Add
                // throw.
                if (pCustomFields != null)
				{
					foreach (String mFieldName in pCustomFields)
					{
						current.CustomFields.Add(mFieldName, mRow[mFieldName]);
					}
				}
				#endregion // Fuelle Custom Fields
				// Set after all fields are filled, so these flags end up as passed in, whatever
				// the property setters did.
				current.IsFromDB = pIsFromDB;
				current.Modified = pModified;
				mReturn.Add(current);
			}

			return mReturn;
		}



		/// <summary>
		/// Runs the cached standard statement with no parameters and no custom fields.
		/// </summary>
		virtual public IList<NcDoNCCATEGORYTRAN> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// The custom field names are joined into the SQL as they are. This query uses TABLE_NAME,
		/// whose alias NCCATEGORYTRAN matches the qualified columns.
		/// </summary>
		virtual public IList<NcDoNCCATEGORYTRAN> Select(IList<String> pCustomFields)
		{
			if (pCustomFields != null)
			{
				String mSQLStatement = String.Format("SELECT {0} ", ALLE_SPALTEN);

				foreach (String mFieldName in pCustomFields)
				{
					// For fields ["U_X"] this builds "SELECT <columns> , NCCATEGORYTRAN.U_X  FROM
					// \"@NCCATEGORYTRAN\" AS NCCATEGORYTRAN". The unaliased column comes back as
					// "U_X", the name FillDOs looks up. An empty list builds the standard columns
					// again without using the cache.
					mSQLStatement = String.Format("{0}, NCCATEGORYTRAN.{1} ", mSQLStatement, mFieldName);
				}
				mSQLStatement = String.Format("{0} FROM {1}", mSQLStatement, TABLE_NAME);
				return Select(mSQLStatement, null, pCustomFields);
			}
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}



		/// <summary>
		/// The result is read by position, so the "Anzahl" alias does not matter. A null result
		/// gives 0.
		/// </summary>
		virtual public int SelectCount()
		{
			mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			System.Data.DataTable mAnzahl = mSQLInterface.SQLAbfrageAusfuehren();
			if (mAnzahl == null) { return 0; }
			return Convert.ToInt32(mAnzahl.Rows[0][0]);
		}

		/// <summary>
		/// An unmodified object returns at once without running SQL. pWhereBedingung is appended as
		/// written, and pParameter supplies its values.
		/// </summary>
		virtual public NcDoNCCATEGORYTRAN Update(NcDoNCCATEGORYTRAN pDo, String pWhereBedingung, IDictionary<String, object> pParameter)
		{
			if (pDo.Modified == false)
			{
				return pDo;
			}
			// Without OriginalValues every non-null field counts as changed and is written.
			NcDoNCCATEGORYTRAN mOrig = (NcDoNCCATEGORYTRAN)pDo.OriginalValues ?? new NcDoNCCATEGORYTRAN();
			// The target is the quoted prefix plus name without an alias, because the SET columns
			// are not qualified.
			String mSQLStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			// A field is written only when it is non-null and differs from the original. A
			// property set to null is therefore never written, and its column keeps its old value.
			if (pDo.Code != null && pDo.Code.Equals(mOrig.Code) == false)
			{
				mSQLStatement = String.Format("{0} \"Code\"=@Code, ", mSQLStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			if (pDo.Name != null && pDo.Name.Equals(mOrig.Name) == false)
			{
				mSQLStatement = String.Format("{0} \"Name\"=@Name, ", mSQLStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			if (pDo.UCategoryCode != null && pDo.UCategoryCode.Equals(mOrig.UCategoryCode) == false)
			{
				mSQLStatement = String.Format("{0} \"U_CategoryCode\"=@UCategoryCode, ", mSQLStatement, pDo.UCategoryCode);
				mSQLInterface.ParameterHinzufuegen("@UCategoryCode", pDo.UCategoryCode);
			}
			if (pDo.USysLangCode != null && pDo.USysLangCode.Equals(mOrig.USysLangCode) == false)
			{
				mSQLStatement = String.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", mSQLStatement, pDo.USysLangCode);
				mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			}
			if (pDo.UTitle != null && pDo.UTitle.Equals(mOrig.UTitle) == false)
			{
				mSQLStatement = String.Format("{0} \"U_Title\"=@UTitle, ", mSQLStatement, pDo.UTitle);
				mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			}
			if (pDo.UMetaTitle != null && pDo.UMetaTitle.Equals(mOrig.UMetaTitle) == false)
			{
				mSQLStatement = String.Format("{0} \"U_MetaTitle\"=@UMetaTitle, ", mSQLStatement, pDo.UMetaTitle);
				mSQLInterface.ParameterHinzufuegen("@UMetaTitle", pDo.UMetaTitle);
			}
			if (pDo.UMetaDescription != null && pDo.UMetaDescription.Equals(mOrig.UMetaDescription) == false)
			{
				mSQLStatement = String.Format("{0} \"U_MetaDescription\"=@UMetaDescription, ", mSQLStatement, pDo.UMetaDescription);
				mSQLInterface.ParameterHinzufuegen("@UMetaDescription", pDo.UMetaDescription);
			}
			if (pDo.UKeywords != null && pDo.UKeywords.Equals(mOrig.UKeywords) == false)
			{
				mSQLStatement = String.Format("{0} \"U_Keywords\"=@UKeywords, ", mSQLStatement, pDo.UKeywords);
				mSQLInterface.ParameterHinzufuegen("@UKeywords", pDo.UKeywords);
			}
			if (pDo.UImage != null && pDo.UImage.Equals(mOrig.UImage) == false)
			{
				mSQLStatement = String.Format("{0} \"U_Image\"=@UImage, ", mSQLStatement, pDo.UImage);
				mSQLInterface.ParameterHinzufuegen("@UImage", pDo.UImage);
			}
			if (pDo.UDescription != null && pDo.UDescription.Equals(mOrig.UDescription) == false)
			{
				mSQLStatement = String.Format("{0} \"U_Description\"=@UDescription, ", mSQLStatement, pDo.UDescription);
				mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
			}
			#region *** Update CustomFields ***
			// Every custom field is written on each update, changed or not. Its name goes into the
			// text unquoted and is bound as "@<name>".
			if (pDo.CustomFields != null)
			{
				foreach (var mField in pDo.CustomFields)
				{
					mSQLStatement = String.Format("{0} {1}=@{1}, ", mSQLStatement, mField.Key);
					mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", mField.Key), mField.Value);
				}
			}
			#endregion // Update CustomFields
			
			#region *** Schließe UPDATE-Statement ab ***
			// No ", " means nothing was added to SET. The method then returns without running SQL,
			// and Modified stays true.
			if(mSQLStatement.LastIndexOf(", ") < 0)
			{
				return pDo;
			}

			// Removes the last ", ". For example "... SET  \"U_Title\"=@UTitle, " followed by the
			// WHERE clause becomes "... SET  \"U_Title\"=@UTitle  WHERE  \"Code\"=@WhereCode ".
			mSQLStatement = mSQLStatement.Substring(0, mSQLStatement.LastIndexOf(", "));
			mSQLStatement = String.Format("{0} {1}", mSQLStatement, pWhereBedingung);
			#endregion // Schließe UPDATE-Statement ab
			mSQLInterface.SQLAnweisung = mSQLStatement;
			// Adds the WHERE parameters after the SET parameters. The overload below binds the old
			// Code as "@WhereCode", so a changed Code set through "@Code" does not clash with it.
			if (pParameter != null)
			{
				foreach (var mParameter in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(mParameter.Key, mParameter.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren();
			// Only Modified is reset; OriginalValues is left as it was.
			pDo.Modified = false;

			return pDo;
		}

		/// <summary>
		/// The WHERE clause uses the original Code, so an object whose Code was changed still finds
		/// its row. Without OriginalValues the current Code is used, and a null Code is bound as
		/// null.
		/// </summary>
		virtual public NcDoNCCATEGORYTRAN Update(NcDoNCCATEGORYTRAN pDo)
		{
            String mWhere = " WHERE ";
			IDictionary<String, object> mOrigParams = new Dictionary<string, object>();
			
			NcDoNCCATEGORYTRAN mOrigValues = null;
			if(pDo.OriginalValues == null)
			{
				mOrigValues = pDo;
			}
			else
			{
				mOrigValues = (NcDoNCCATEGORYTRAN)pDo.OriginalValues;
			}
			
			mWhere = String.Format("{0} \"Code\"=@WhereCode AND ", mWhere);
			mOrigParams.Add("@WhereCode", mOrigValues.Code);

			// Removes the trailing "AND ", leaving " WHERE  \"Code\"=@WhereCode ".
			mWhere = mWhere.Substring(0, mWhere.LastIndexOf("AND "));
			

            return Update(pDo, mWhere, mOrigParams);
		}

		virtual public NcDoNCCATEGORYTRAN Insert(NcDoNCCATEGORYTRAN pDo)
		{
			mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_CategoryCode\", \"U_SysLangCode\", \"U_Title\", \"U_MetaTitle\", \"U_MetaDescription\", \"U_Keywords\", \"U_Image\", \"U_Description\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			#region *** Insert CustomFields ***
			if (pDo.CustomFields != null)
			{
				foreach (var mField in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, mField.Key);
				}
			}
			#endregion // Insert CustomFields
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UCategoryCode, @USysLangCode, @UTitle, @UMetaTitle, @UMetaDescription, @UKeywords, @UImage, @UDescription");
			#region *** Insert CustomFields ***
			if (pDo.CustomFields != null)
			{
				// The dictionary is not changed between the loops, so it enumerates in the same
				// order for the column list, the value placeholders and the bound parameters.
				foreach (var mField in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, mField.Key);
				}
			}
			#endregion // Insert CustomFields
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UCategoryCode", pDo.UCategoryCode);
			mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			mSQLInterface.ParameterHinzufuegen("@UMetaTitle", pDo.UMetaTitle);
			mSQLInterface.ParameterHinzufuegen("@UMetaDescription", pDo.UMetaDescription);
			mSQLInterface.ParameterHinzufuegen("@UKeywords", pDo.UKeywords);
			mSQLInterface.ParameterHinzufuegen("@UImage", pDo.UImage);
			mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
			#region *** Insert CustomFields ***
			if (pDo.CustomFields != null)
			{
				foreach (var mField in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", mField.Key), mField.Value);
				}
			}
			#endregion // Insert CustomFields
			mSQLInterface.SQLBefehlAusfuehren();
			// Marks the object as stored and unmodified, so a later Update runs only after a field
			// is changed again.
			pDo.IsFromDB = true;
			pDo.Modified = false;

			return pDo;
		}



		#endregion // Methoden
	}
}
