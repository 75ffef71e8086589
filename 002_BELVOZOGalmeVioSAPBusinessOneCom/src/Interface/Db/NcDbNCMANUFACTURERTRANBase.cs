#pragma warning disable 1591

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

	public class NcDbNCMANUFACTURERTRANBase : NcDb
	{
		/// <summary>
		/// Der DB-SQL-Anbieter
		/// </summary>
		private NiSQLAnbieter mSQLInterface;

		/// <summary>
		/// Prefix des Tabellennamen, welcher im Statement gebraucht wird
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";

		/// <summary>
		/// Tabellenname, welcher im Statement gebraucht wird
		/// </summary>
		private string mTABLE_NAME = "@NCMANUFACTURERTRAN";

		/// <summary>
		/// Sauberer Tabellenname, wird für die ON-Operanden gebraucht
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCMANUFACTURERTRAN";

		/// <summary>
		/// alle Tabellenspalten:
		/// NCMANUFACTURERTRAN.Code, NCMANUFACTURERTRAN.Name, NCMANUFACTURERTRAN.U_ManufacturerCode, NCMANUFACTURERTRAN.U_SysLangCode, NCMANUFACTURERTRAN.U_Title
		/// </summary>
		private static string mALLE_SPALTEN = " NCMANUFACTURERTRAN.\"Code\" AS \"NCMANUFACTURERTRAN.Code\", NCMANUFACTURERTRAN.\"Name\" AS \"NCMANUFACTURERTRAN.Name\", NCMANUFACTURERTRAN.\"U_ManufacturerCode\" AS \"NCMANUFACTURERTRAN.U_ManufacturerCode\", NCMANUFACTURERTRAN.\"U_SysLangCode\" AS \"NCMANUFACTURERTRAN.U_SysLangCode\", NCMANUFACTURERTRAN.\"U_Title\" AS \"NCMANUFACTURERTRAN.U_Title\"";

		/// <summary>
		/// Das Select-Statement für die Anzeige in der FlexGrid
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;

		/// <summary>
		/// Konstruktor: NcDbNCMANUFACTURERTRAN
		/// </summary>
		/// <param name="pSQLInterface">der DbSQL-Anbieter</param>
		public NcDbNCMANUFACTURERTRANBase(NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}

		/// <summary>
		/// Prefix des Tabellennamen, welcher im Statement gebraucht wird
		/// </summary>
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

		/// <summary>
		/// Tabellenname, welcher im Statement gebraucht wird:
		/// @NCMANUFACTURERTRAN (NCMANUFACTURERTRAN-Only)
		/// </summary>
		public virtual string TABLE_NAME 
		{
			get
			{
				// Yields the quoted, prefixed name plus the alias NCMANUFACTURERTRAN, e.g. prefix
				// "X" gives "X@NCMANUFACTURERTRAN" AS NCMANUFACTURERTRAN. The column list depends
				// on that alias.
				return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
			set
			{
				// Only the bare name changes here. The prefix and the alias stay as they are.
				mTABLE_NAME = value;
			}
		}

		/// <summary>
		/// alle Tabellenspalten:
		/// NCMANUFACTURERTRAN.Code, NCMANUFACTURERTRAN.Name, NCMANUFACTURERTRAN.U_ManufacturerCode, NCMANUFACTURERTRAN.U_SysLangCode, NCMANUFACTURERTRAN.U_Title
		/// </summary>
		public static string ALLE_SPALTEN { get { return mALLE_SPALTEN; } }

		/// <summary>
		/// Das Select-Statement für die Anzeige in der FlexGrid
		/// </summary>
		public virtual string STANDARD_SELECT_STATEMENT 
		{
			get
			{
				// The statement is built once and cached. A later change to TABLE_NAME or
				// TABLE_NAME_PREFIX does not reach it after the first read.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", 
						ALLE_SPALTEN,
						TABLE_NAME);
				}

				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		/// <summary>
		/// Der DB-SQL-Anbieter
		/// </summary>
		public virtual NiSQLAnbieter SQLInterface 
		{
			get
			{
				return mSQLInterface;
			}
		}
		
		/// <summary>
		/// holt die NcDoNCMANUFACTURERTRAN vom DB
		/// </summary>
		/// <param name="pSQLStatement">das SQL-Statement</param>
		/// <param name="pParameter">die Parameter des Statement</param>
		/// <returns>eine List die eine NcDoNCMANUFACTURERTRAN enthält</returns>
		public virtual IList<NcDoNCMANUFACTURERTRAN> Select(string pSQLStatement, Dictionary<string,object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoNCMANUFACTURERTRAN> oNcDoNCMANUFACTURERTRANList = new List<NcDoNCMANUFACTURERTRAN>();
			mSQLInterface.SQLAnweisung = pSQLStatement;

			if (pParameter != null)
			{
				foreach (KeyValuePair<string,object> oParameterKeyPair in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(oParameterKeyPair.Key, oParameterKeyPair.Value);
				}
			}
			
			// A null table is treated as no rows, so callers get an empty list rather than null.
			DataTable oDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (oDataTable == null)
			{
				return oNcDoNCMANUFACTURERTRANList;
			}

			// Rows read here are marked as coming from the database and unmodified, so a later
			// Update does nothing until Modified is set again.
			oNcDoNCMANUFACTURERTRANList = FillDOs(oDataTable, true, false, pCustomFields);

			return oNcDoNCMANUFACTURERTRANList;
		}

		/// <summary>
		/// füllt die NcDoNCMANUFACTURERTRAN aus einer DataTable
		/// </summary>
		/// <returns>eine List die eine NcDoNCMANUFACTURERTRAN enthält</returns>
		public virtual IList<NcDoNCMANUFACTURERTRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoNCMANUFACTURERTRAN> oNcDoNCMANUFACTURERTRANList = new List<NcDoNCMANUFACTURERTRAN>();

			if (pDataTable == null)
			{
				return oNcDoNCMANUFACTURERTRANList;
			}

			foreach(DataRow oDataRow in pDataTable.Rows)
			{
				NcDoNCMANUFACTURERTRAN oNcDoNCMANUFACTURERTRAN = new NcDoNCMANUFACTURERTRAN();

				// Both DBNull and an empty string map to null, so an empty stored value cannot be
				// told apart from a missing one.
				if ((oDataRow["NCMANUFACTURERTRAN.Code"] == null) || string.IsNullOrEmpty(oDataRow["NCMANUFACTURERTRAN.Code"].ToString()))
				{
					oNcDoNCMANUFACTURERTRAN.Code = null;					
				}
				else
				{
					oNcDoNCMANUFACTURERTRAN.Code = NcCastHelper.ConvertTo<string>(oDataRow["NCMANUFACTURERTRAN.Code"], string.Empty);					
				}

				if ((oDataRow["NCMANUFACTURERTRAN.Name"] == null) || string.IsNullOrEmpty(oDataRow["NCMANUFACTURERTRAN.Name"].ToString()))
				{
					oNcDoNCMANUFACTURERTRAN.Name = null;					
				}
				else
				{
					oNcDoNCMANUFACTURERTRAN.Name = NcCastHelper.ConvertTo<string>(oDataRow["NCMANUFACTURERTRAN.Name"], string.Empty);					
				}

				if ((oDataRow["NCMANUFACTURERTRAN.U_ManufacturerCode"] == null) || string.IsNullOrEmpty(oDataRow["NCMANUFACTURERTRAN.U_ManufacturerCode"].ToString()))
				{
					oNcDoNCMANUFACTURERTRAN.UManufacturerCode = null;					
				}
				else
				{
					oNcDoNCMANUFACTURERTRAN.UManufacturerCode = NcCastHelper.ConvertTo<string>(oDataRow["NCMANUFACTURERTRAN.U_ManufacturerCode"], string.Empty);					
				}

				if ((oDataRow["NCMANUFACTURERTRAN.U_SysLangCode"] == null) || string.IsNullOrEmpty(oDataRow["NCMANUFACTURERTRAN.U_SysLangCode"].ToString()))
				{
					oNcDoNCMANUFACTURERTRAN.USysLangCode = null;					
				}
				else
				{
					// The value goes through double with en-GB number format before the int
					// conversion, so "3.0" becomes 3. Convert.ToInt32 rounds a fractional value to
					// the nearest even number rather than truncating it.
					oNcDoNCMANUFACTURERTRAN.USysLangCode = Convert.ToInt32(Convert.ToDouble(oDataRow["NCMANUFACTURERTRAN.U_SysLangCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));					
				}

				if ((oDataRow["NCMANUFACTURERTRAN.U_Title"] == null) || string.IsNullOrEmpty(oDataRow["NCMANUFACTURERTRAN.U_Title"].ToString()))
				{
					oNcDoNCMANUFACTURERTRAN.UTitle = null;					
				}
				else
				{
					oNcDoNCMANUFACTURERTRAN.UTitle = NcCastHelper.ConvertTo<string>(oDataRow["NCMANUFACTURERTRAN.U_Title"], string.Empty);					
				}

				if (pCustomFields != null)
				{
					foreach (string sCustomField in pCustomFields)
					{
						// Each custom field must appear as a column of that exact name in the
						// result. A missing column throws, and a duplicate name in the list throws
						// on Add.
						oNcDoNCMANUFACTURERTRAN.CustomFields.Add(sCustomField, oDataRow[sCustomField]);
					}
				}

				oNcDoNCMANUFACTURERTRAN.IsFromDB = pIsFromDB;
				oNcDoNCMANUFACTURERTRAN.Modified = pModified;
				oNcDoNCMANUFACTURERTRANList.Add(oNcDoNCMANUFACTURERTRAN);
			}

			return oNcDoNCMANUFACTURERTRANList;
		}
	
		/// <summary>
		/// holt die NcDoNCMANUFACTURERTRAN vom DB
		/// </summary>
		/// <returns>eine List die eine NcDoNCMANUFACTURERTRAN enthält</returns>
		public virtual IList<NcDoNCMANUFACTURERTRAN> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}
		
		/// <summary>
		/// holt die NcDoNCMANUFACTURERTRAN vom DB
		/// der Primary Key sind Custom-Felder
		/// </summary>
		/// <param name="pCustomFields">die Custom-Felder, die Primary Key abbilden</param>
		/// <returns>eine List die eine NcDoNCMANUFACTURERTRAN enthält</returns>
		public virtual IList<NcDoNCMANUFACTURERTRAN> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				// The custom columns are appended with a NCMANUFACTURERTRAN. prefix, so they are
				// read back under their bare names, which is what FillDOs looks up.
				string sSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
			
				foreach (string sCustomField in pCustomFields)
				{
					sSelectStatement = string.Format("{0}, NCMANUFACTURERTRAN.{1} ", sSelectStatement, sCustomField);
				}
				
				// The table comes from TABLE_NAME, with TABLE_NAME_PREFIX and the alias
				// NCMANUFACTURERTRAN that qualifies the columns.
				sSelectStatement = string.Format("{0} FROM {1}", sSelectStatement, TABLE_NAME);
				
				return Select(sSelectStatement, null, pCustomFields);
			}
			else
			{
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}

		/// <summary>
		/// holt die Anzahl der NcDoNCMANUFACTURERTRAN vom DB
		/// </summary>
		/// <returns>die Anzahl der NcDoNCMANUFACTURERTRAN</returns>
		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable oDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (oDataTable == null)
			{
				return 0;
			}

			// COUNT(*) always returns one row, so the first cell holds the count.
			return Convert.ToInt32(oDataTable.Rows[0][0]);
		}

		/// <summary>
		/// Aktualierung NcDoNCMANUFACTURERTRAN in der DB
		/// </summary>
		/// <param name="pDo">NcDoNCMANUFACTURERTRAN-Instanz</param>
		/// <param name="pWhereBedingung">Where-Bedingung</param>
		/// <param name="pParameter">Parameter</param>
		public virtual NcDoNCMANUFACTURERTRAN Update(NcDoNCMANUFACTURERTRAN pDo, string pWhereBedingung, IDictionary<string,object> pParameter)
		{
			// An unmodified object causes no database access and is returned as is.
			if (!pDo.Modified)
			{
				return pDo;
			}

			// Without OriginalValues every non-null field counts as changed and is written.
			NcDoNCMANUFACTURERTRAN oNcDoNCMANUFACTURERTRANOriginal = (NcDoNCMANUFACTURERTRAN)pDo.OriginalValues ?? new NcDoNCMANUFACTURERTRAN();

			string sSQLAnweisung = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			// A null value never produces a SET clause, so a field cannot be cleared to null
			// through this method. Only values that differ from the original are written.
			if ((pDo.Code != null) && !pDo.Code.Equals(oNcDoNCMANUFACTURERTRANOriginal.Code))
			{
				sSQLAnweisung = string.Format("{0} \"Code\"=@Code, ", sSQLAnweisung, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			
			if ((pDo.Name != null) && !pDo.Name.Equals(oNcDoNCMANUFACTURERTRANOriginal.Name))
			{
				sSQLAnweisung = string.Format("{0} \"Name\"=@Name, ", sSQLAnweisung, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			
			if ((pDo.UManufacturerCode != null) && !pDo.UManufacturerCode.Equals(oNcDoNCMANUFACTURERTRANOriginal.UManufacturerCode))
			{
				sSQLAnweisung = string.Format("{0} \"U_ManufacturerCode\"=@UManufacturerCode, ", sSQLAnweisung, pDo.UManufacturerCode);
				mSQLInterface.ParameterHinzufuegen("@UManufacturerCode", pDo.UManufacturerCode);
			}
			
			// The nullable int is compared through Equals, so null against a value counts as a
			// change, but a null current value is skipped by the HasValue check.
			if (pDo.USysLangCode.HasValue)
			{
				if (!pDo.USysLangCode.Equals(oNcDoNCMANUFACTURERTRANOriginal.USysLangCode))
				{
					sSQLAnweisung = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", sSQLAnweisung, pDo.USysLangCode);
					mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
				}
			}
			
			if ((pDo.UTitle != null) && !pDo.UTitle.Equals(oNcDoNCMANUFACTURERTRANOriginal.UTitle))
			{
				sSQLAnweisung = string.Format("{0} \"U_Title\"=@UTitle, ", sSQLAnweisung, pDo.UTitle);
				mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			}
			
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					sSQLAnweisung = string.Format("{0} {1}=@{1}, ", sSQLAnweisung, oCustomFieldsEntry.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", oCustomFieldsEntry.Key), oCustomFieldsEntry.Value);
				}
			}


			// Every SET clause ends with ", ". With no changed field there is no such separator
			// and nothing is sent to the database.
			int iLastCommaIndex = (sSQLAnweisung.LastIndexOf(", "));

			if (iLastCommaIndex <= 0)
			{
				//es gibt nichts zum updaten. Ist nicht schön, sollte aber ok sein
				return pDo; 
			}
			
			// Drops the trailing ", " of the last SET clause before the WHERE text is appended.
			sSQLAnweisung = sSQLAnweisung.Substring(0, iLastCommaIndex);
			sSQLAnweisung = string.Format("{0} {1}", sSQLAnweisung, pWhereBedingung);
			
			mSQLInterface.SQLAnweisung = sSQLAnweisung;
			
			// The WHERE parameters are added after the SET parameters. The one-argument Update
			// uses @WhereCode, so it never clashes with @Code when Code itself changed.
			if (pParameter != null)
			{
				foreach(KeyValuePair<string, object> entry in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(entry.Key, entry.Value);
				}
			}
			
			mSQLInterface.SQLBefehlAusfuehren(false);

			// Modified is cleared only after the command has run.
			pDo.Modified = false;
			return pDo;
		}
		
		/// <summary>
		/// Aktualierung NcDoNCMANUFACTURERTRAN in der DB
		/// </summary>
		/// <param name="pDo">NcDoNCMANUFACTURERTRAN-Instanz</param>
		public virtual NcDoNCMANUFACTURERTRAN Update(NcDoNCMANUFACTURERTRAN pDo) 
		{
			string sWhereBedingung = " WHERE ";
			IDictionary<string, object> oPara = new Dictionary<string, object>();
			NcDoNCMANUFACTURERTRAN oDoUpdateRef = null;

			// Without original values the object's current Code is the key. Otherwise the stored
			// Code is used, so a row can be found even when its Code is being changed.
			if (pDo.OriginalValues == null)
			{
				oDoUpdateRef = pDo;
			}
			else
			{
				oDoUpdateRef = (NcDoNCMANUFACTURERTRAN)pDo.OriginalValues;
			}

			sWhereBedingung = string.Format("{0} \"Code\"=@WhereCode AND ", sWhereBedingung);
			oPara.Add("@WhereCode", oDoUpdateRef.Code);
			
			// Cuts the trailing "AND ", leaving " WHERE  \"Code\"=@WhereCode ".
			sWhereBedingung = sWhereBedingung.Substring(0, sWhereBedingung.LastIndexOf("AND "));
			
			return Update(pDo, sWhereBedingung, oPara);
		}

		/// <summary>
		/// Einfügen NcDoNCMANUFACTURERTRAN in die DB
		/// </summary>
		/// <param name="pDo">NcDoNCMANUFACTURERTRAN-Instanz</param>
		public virtual NcDoNCMANUFACTURERTRAN Insert(NcDoNCMANUFACTURERTRAN pDo)
		{
			// Every fixed column is always inserted, with null values passed as they are. Custom
			// fields follow in the dictionary's enumeration order, which is the same for the
			// column list and the values list.
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ManufacturerCode\", \"U_SysLangCode\", \"U_Title\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, oCustomFieldsEntry.Key);
				}
			}
				
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UManufacturerCode, @USysLangCode, @UTitle");
				
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, oCustomFieldsEntry.Key);
				}
			}

			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UManufacturerCode", pDo.UManufacturerCode);
			mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", oCustomFieldsEntry.Key), oCustomFieldsEntry.Value);
				}
			}
				
			mSQLInterface.SQLBefehlAusfuehren(false);

			// After an insert the object counts as stored and unmodified, so an immediate Update
			// is a no-op.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
#pragma warning restore
