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

	public class NcDbNCMIGRATIONBase : NcDb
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
		private string mTABLE_NAME = "@NCMIGRATION";

		/// <summary>
		/// Sauberer Tabellenname, wird für die ON-Operanden gebraucht
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCMIGRATION";

		/// <summary>
		/// alle Tabellenspalten:
		/// NCMIGRATION.Code, NCMIGRATION.Name
		/// </summary>
		private static string mALLE_SPALTEN = " NCMIGRATION.\"Code\" AS \"NCMIGRATION.Code\", NCMIGRATION.\"Name\" AS \"NCMIGRATION.Name\"";

		/// <summary>
		/// Das Select-Statement für die Anzeige in der FlexGrid
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;

		/// <summary>
		/// Konstruktor: NcDbNCMIGRATION
		/// </summary>
		/// <param name="pSQLInterface">der DbSQL-Anbieter</param>
		public NcDbNCMIGRATIONBase(NiSQLAnbieter pSQLInterface)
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
		/// @NCMIGRATION (NCMIGRATION-Only)
		/// </summary>
		public virtual string TABLE_NAME 
		{
			get
			{
				// Yields the quoted, prefixed name with the alias NCMIGRATION, which the column
				// list refers to.
				return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
			set
			{
				mTABLE_NAME = value;
			}
		}

		/// <summary>
		/// alle Tabellenspalten:
		/// NCMIGRATION.Code, NCMIGRATION.Name
		/// </summary>
		public static string ALLE_SPALTEN { get { return mALLE_SPALTEN; } }

		/// <summary>
		/// Das Select-Statement für die Anzeige in der FlexGrid
		/// </summary>
		public virtual string STANDARD_SELECT_STATEMENT 
		{
			get
			{
				// Built once and then cached, so later name or prefix changes are not reflected.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", 
						NcDbNCMIGRATION.ALLE_SPALTEN,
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
		/// holt die NcDoNCMIGRATION vom DB
		/// </summary>
		/// <param name="pSQLStatement">das SQL-Statement</param>
		/// <param name="pParameter">die Parameter des Statement</param>
		/// <returns>eine List die eine NcDoNCMIGRATION enthält</returns>
		public virtual IList<NcDoNCMIGRATION> Select(string pSQLStatement, Dictionary<string,object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoNCMIGRATION> oNcDoNCMIGRATIONList = new List<NcDoNCMIGRATION>();
			mSQLInterface.SQLAnweisung = pSQLStatement;

			if (pParameter != null)
			{
				foreach (KeyValuePair<string,object> oParameterKeyPair in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(oParameterKeyPair.Key, oParameterKeyPair.Value);
				}
			}
			
			DataTable oDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (oDataTable == null)
			{
				return oNcDoNCMIGRATIONList;
			}

			oNcDoNCMIGRATIONList = FillDOs(oDataTable, true, false, pCustomFields);

			return oNcDoNCMIGRATIONList;
		}

		/// <summary>
		/// füllt die NcDoNCMIGRATION aus einer DataTable
		/// </summary>
		/// <returns>eine List die eine NcDoNCMIGRATION enthält</returns>
		public virtual IList<NcDoNCMIGRATION> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoNCMIGRATION> oNcDoNCMIGRATIONList = new List<NcDoNCMIGRATION>();

			if (pDataTable == null)
			{
				return oNcDoNCMIGRATIONList;
			}

			foreach(DataRow oDataRow in pDataTable.Rows)
			{
				NcDoNCMIGRATION oNcDoNCMIGRATION = new NcDoNCMIGRATION();
				// Num is the 1-based row position as text, e.g. the third row gets "3". IndexOf
				// scans the rows, so the cost grows with the square of the row count.
				oNcDoNCMIGRATION.Num = (pDataTable.Rows.IndexOf(oDataRow) + 1).ToString();

				// DBNull and an empty string both become null.
				if ((oDataRow["NCMIGRATION.Code"] == null) || string.IsNullOrEmpty(oDataRow["NCMIGRATION.Code"].ToString()))
				{
					oNcDoNCMIGRATION.Code = null;					
				}
				else
				{
					oNcDoNCMIGRATION.Code = NcCastHelper.ConvertTo<string>(oDataRow["NCMIGRATION.Code"], string.Empty);					
				}

				if ((oDataRow["NCMIGRATION.Name"] == null) || string.IsNullOrEmpty(oDataRow["NCMIGRATION.Name"].ToString()))
				{
					oNcDoNCMIGRATION.Name = null;					
				}
				else
				{
					oNcDoNCMIGRATION.Name = NcCastHelper.ConvertTo<string>(oDataRow["NCMIGRATION.Name"], string.Empty);					
				}

				if (pCustomFields != null)
				{
					foreach (string sCustomField in pCustomFields)
					{
						// Each custom field name must be a column of the result. A missing column
						// or a duplicate name throws.
						oNcDoNCMIGRATION.CustomFields.Add(sCustomField, oDataRow[sCustomField]);
					}
				}

				oNcDoNCMIGRATION.IsFromDB = pIsFromDB;
				oNcDoNCMIGRATION.Modified = pModified;
				oNcDoNCMIGRATIONList.Add(oNcDoNCMIGRATION);
			}

			return oNcDoNCMIGRATIONList;
		}
	
		/// <summary>
		/// holt die NcDoNCMIGRATION vom DB
		/// </summary>
		/// <returns>eine List die eine NcDoNCMIGRATION enthält</returns>
		public virtual IList<NcDoNCMIGRATION> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}
		
		/// <summary>
		/// holt die NcDoNCMIGRATION vom DB
		/// der Primary Key sind Custom-Felder
		/// </summary>
		/// <param name="pCustomFields">die Custom-Felder, die Primary Key abbilden</param>
		/// <returns>eine List die eine NcDoNCMIGRATION enthält</returns>
		public virtual IList<NcDoNCMIGRATION> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string sSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
			
				foreach (string sCustomField in pCustomFields)
				{
					sSelectStatement = string.Format("{0}, NCMIGRATION.{1} ", sSelectStatement, sCustomField);
				}
				
				// Uses TABLE_NAME, with the prefix and the alias NCMIGRATION that qualifies the
				// columns.
				sSelectStatement = string.Format("{0} FROM {1}", sSelectStatement, TABLE_NAME);
				
				return Select(sSelectStatement, null, pCustomFields);
			}
			else
			{
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}

		/// <summary>
		/// holt die Anzahl der NcDoNCMIGRATION vom DB
		/// </summary>
		/// <returns>die Anzahl der NcDoNCMIGRATION</returns>
		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable oDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (oDataTable == null)
			{
				return 0;
			}

			// COUNT(*) always yields one row.
			return Convert.ToInt32(oDataTable.Rows[0][0]);
		}

		/// <summary>
		/// Aktualierung NcDoNCMIGRATION in der DB
		/// </summary>
		/// <param name="pDo">NcDoNCMIGRATION-Instanz</param>
		/// <param name="pWhereBedingung">Where-Bedingung</param>
		/// <param name="pParameter">Parameter</param>
		public virtual NcDoNCMIGRATION Update(NcDoNCMIGRATION pDo, string pWhereBedingung, IDictionary<string,object> pParameter)
		{
			// Unmodified objects are returned without touching the database.
			if (!pDo.Modified)
			{
				return pDo;
			}

			NcDoNCMIGRATION oNcDoNCMIGRATIONOriginal = (NcDoNCMIGRATION)pDo.OriginalValues ?? new NcDoNCMIGRATION();

			string sSQLAnweisung = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			// Only non-null values that differ from OriginalValues are written. A null value is
			// never written back.
			if ((pDo.Code != null) && !pDo.Code.Equals(oNcDoNCMIGRATIONOriginal.Code))
			{
				sSQLAnweisung = string.Format("{0} \"Code\"=@Code, ", sSQLAnweisung, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			
			if ((pDo.Name != null) && !pDo.Name.Equals(oNcDoNCMIGRATIONOriginal.Name))
			{
				sSQLAnweisung = string.Format("{0} \"Name\"=@Name, ", sSQLAnweisung, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					sSQLAnweisung = string.Format("{0} {1}=@{1}, ", sSQLAnweisung, oCustomFieldsEntry.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", oCustomFieldsEntry.Key), oCustomFieldsEntry.Value);
				}
			}


			// Without any ", " no column changed, and the method returns before executing
			// anything.
			int iLastCommaIndex = (sSQLAnweisung.LastIndexOf(", "));

			if (iLastCommaIndex <= 0)
			{
				//es gibt nichts zum updaten. Ist nicht schön, sollte aber ok sein
				return pDo; 
			}
			
			sSQLAnweisung = sSQLAnweisung.Substring(0, iLastCommaIndex);
			sSQLAnweisung = string.Format("{0} {1}", sSQLAnweisung, pWhereBedingung);
			
			mSQLInterface.SQLAnweisung = sSQLAnweisung;
			
			// The WHERE parameters are added after the SET parameters.
			if (pParameter != null)
			{
				foreach(KeyValuePair<string, object> entry in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(entry.Key, entry.Value);
				}
			}
			
			mSQLInterface.SQLBefehlAusfuehren(false);

			pDo.Modified = false;
			return pDo;
		}
		
		/// <summary>
		/// Aktualierung NcDoNCMIGRATION in der DB
		/// </summary>
		/// <param name="pDo">NcDoNCMIGRATION-Instanz</param>
		public virtual NcDoNCMIGRATION Update(NcDoNCMIGRATION pDo) 
		{
			string sWhereBedingung = " WHERE ";
			IDictionary<string, object> oPara = new Dictionary<string, object>();
			NcDoNCMIGRATION oDoUpdateRef = null;

			// Falls back to the current Code when no original values exist. Otherwise it uses the
			// stored Code, so a changed Code still hits the old row.
			if (pDo.OriginalValues == null)
			{
				oDoUpdateRef = pDo;
			}
			else
			{
				oDoUpdateRef = (NcDoNCMIGRATION)pDo.OriginalValues;
			}

			sWhereBedingung = string.Format("{0} \"Code\"=@WhereCode AND ", sWhereBedingung);
			oPara.Add("@WhereCode", oDoUpdateRef.Code);
			
			sWhereBedingung = sWhereBedingung.Substring(0, sWhereBedingung.LastIndexOf("AND "));
			
			return Update(pDo, sWhereBedingung, oPara);
		}

		/// <summary>
		/// Einfügen NcDoNCMIGRATION in die DB
		/// </summary>
		/// <param name="pDo">NcDoNCMIGRATION-Instanz</param>
		public virtual NcDoNCMIGRATION Insert(NcDoNCMIGRATION pDo)
		{
			// Custom columns and their @ parameters follow the dictionary order in both lists.
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, oCustomFieldsEntry.Key);
				}
			}
				
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name");
				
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

			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> oCustomFieldsEntry in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", oCustomFieldsEntry.Key), oCustomFieldsEntry.Value);
				}
			}
				
			mSQLInterface.SQLBefehlAusfuehren(false);

			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
#pragma warning restore
