/*
 * Maps rows of the @NCTABLECODES table (Code, Name and a numeric U_NextNum) to NcDoNCTABLECODES
 * objects and writes them back through one NiSQLAnbieter. To read, a method sets the statement and
 * parameters on that provider, runs it and hands the DataTable to FillDOs, which reads columns by
 * the aliases in mALLE_SPALTEN. Update writes only fields that differ from OriginalValues, under a
 * WHERE clause taken from the caller or, in the one-argument overload, built from the original
 * Code. Insert writes all three columns plus any custom fields. Every method works on the same
 * provider's statement and parameters, so two calls running at once on one instance would mix
 * them.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System;
	using System.Data;
	using System.Collections.Generic;

	using Framework.General.Helper;
	using Framework.Interface.Db;
	using Framework.Common.Interface;
	using Do = ComSuite.Interface.Do;
	
	/// <summary>
	/// Basis-Object für DB-Klasse NcDbNCTABLECODES
	/// </summary>
	public class NcDbNCTABLECODESBase : NcDb
	{
		/// <summary>
		/// Shared provider that holds the statement text and parameters of whichever method is
		/// running.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;

		/// <summary>
		/// Tabellenname mit Prefix
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		
		/// <summary>
		/// Tabellenname
		/// </summary>
		private string mTABLE_NAME = "@NCTABLECODES";
		
		/// <summary>
		/// Tabellenname ohne @
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCTABLECODES";

	    /// <summary>
	    /// FillDOs reads rows by these aliases, such as "NCTABLECODES.U_NextNum", so both must
	    /// change together. The NCTABLECODES qualifier matches the alias that TABLE_NAME gives the
	    /// table.
	    /// </summary>
	    private static string mALLE_SPALTEN = " NCTABLECODES.\"Code\" AS \"NCTABLECODES.Code\", NCTABLECODES.\"Name\" AS \"NCTABLECODES.Name\", NCTABLECODES.\"U_NextNum\" AS \"NCTABLECODES.U_NextNum\"";

		private string mSTANDARD_SELECT_STATEMENT = string.Empty;


		public NcDbNCTABLECODESBase(NiSQLAnbieter pSQLInterface)
		{
			this.mSQLInterface = pSQLInterface;
		}

		/// <summary>
		/// Tabellenname mit Prefix
		/// </summary>
		public virtual string TABLE_NAME_PREFIX
		{
			get { return mTABLE_NAME_PREFIX; }
			set { mTABLE_NAME_PREFIX = value; }
		}

		/// <summary>
		/// Komplett inkl. AS und Prefix und in Anführungszeichen
		/// </summary>
		public virtual string TABLE_NAME
		{
			// With an empty prefix this yields @NCTABLECODES in double quotes followed by AS
			// NCTABLECODES. The alias is fixed by mTABLE_NAME_CLEAN and does not follow the
			// setter.
			get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
			set { mTABLE_NAME = value; }
		}

		/// <summary>spaltennamen</summary>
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
				// Built on first read and then reused, so a prefix or name set later does not
				// reach this statement.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		public virtual NiSQLAnbieter SQLInterface
		{
			get { return mSQLInterface; }
		}

		/// <summary>
		/// Liest Daten aus der DB und gibt je Zeile/Datensatz ein DO zurück
		/// </summary>
		/// <param name="pSQLStatement">SQL-Statement</param>
		/// <param name="pParameter">Parameter</param>
		/// <param name="pCustomFields">Liste mit CustomFields, wenn diese mitgeladen und mit gespeichert werden sollen</param>
		/// <returns>Liste von NcDoNCTABLECODES</returns>
		public virtual IList<Do.NcDoNCTABLECODES> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<Do.NcDoNCTABLECODES> mDOListe = new List<Do.NcDoNCTABLECODES>();

			// Assigned before any parameter is added; the keys in pParameter must match the
			// placeholder names in pSQLStatement.
			mSQLInterface.SQLAnweisung = pSQLStatement;
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> kvp in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}

			DataTable mDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (mDataTable == null)
			{
				return mDOListe;
			}

			// Rows read from the database are flagged IsFromDB and not Modified.
			mDOListe = FillDOs(mDataTable, true, false, pCustomFields);

			return mDOListe;
		}
		
		public virtual IList<Do.NcDoNCTABLECODES> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<Do.NcDoNCTABLECODES> mDOListe = new List<Do.NcDoNCTABLECODES>();

			if (pDataTable == null)
			{
				return mDOListe;
			}

			foreach (DataRow mRow in pDataTable.Rows)
			{
				Do.NcDoNCTABLECODES mDo = new Do.NcDoNCTABLECODES();

				// DBNull turns into an empty string under ToString, so both a database NULL and an
				// empty value end up as null on the DO.
				if (mRow["NCTABLECODES.Code"] == null || string.IsNullOrEmpty(mRow["NCTABLECODES.Code"].ToString()))
				{
					mDo.Code = null;
				}
				else
				{
					mDo.Code = NcCastHelper.ConvertTo<string>(mRow["NCTABLECODES.Code"], string.Empty);
				}

				if (mRow["NCTABLECODES.Name"] == null || string.IsNullOrEmpty(mRow["NCTABLECODES.Name"].ToString()))
				{
					mDo.Name = null;
				}
				else
				{
					mDo.Name = NcCastHelper.ConvertTo<string>(mRow["NCTABLECODES.Name"], string.Empty);
				}

				if (mRow["NCTABLECODES.U_NextNum"] == null || string.IsNullOrEmpty(mRow["NCTABLECODES.U_NextNum"].ToString()))
				{
					mDo.UNextNum = null;
				}
				else
				{
					// Parsed with the en-GB number format, where "." separates decimals and ","
					// groups thousands, then rounded to int. For example, "1,234.0" gives 1234,
					// and 2.5 gives 2 because Convert.ToInt32 rounds halves to the even number. A
					// value outside the int range throws.
					mDo.UNextNum = Convert.ToInt32(Convert.ToDouble(mRow["NCTABLECODES.U_NextNum"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}
				
				if (pCustomFields != null)
				{
					foreach (string mFieldName in pCustomFields)
					{
						// Custom values are read by their plain column name, which matches the
						// unaliased columns that Select(IList<string>) appends.
						mDo.CustomFields.Add(mFieldName, mRow[mFieldName]);
					}
				}

				mDo.IsFromDB = pIsFromDB;
				mDo.Modified = pModified;
				mDOListe.Add(mDo);
			}
			return mDOListe;
		}

		/// <summary>
		/// Liest alle Datensätze direkt aus der DB und gibt je Zeile/Datensatz ein DO zurück
		/// incl. CustomFields
		/// </summary>
		/// <returns>Liste von NcDoNCTABLECODES</returns>
		public virtual IList<Do.NcDoNCTABLECODES> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// Liest alle Datensätze direkt aus der DB und gibt je Zeile/Datensatz ein DO zurück
		/// incl. CustomFields
		/// </summary>
		/// <param name="pCustomFields">Liste mit CustomFields, wenn diese mitgeladen und mit gespeichert werden sollen</param>
		/// <returns>Liste von NcDoNCTABLECODES</returns>
		public virtual IList<Do.NcDoNCTABLECODES> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string mSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string mField in pCustomFields)
				{
					// Example: {"U_X"} appends ", NCTABLECODES.U_X ", and FillDOs then reads the
					// value under the name U_X.
					mSQLStatement = string.Format("{0}, NCTABLECODES.{1} ", mSQLStatement, mField);
				}

				mSQLStatement = string.Format("{0} FROM {1}", mSQLStatement, TABLE_NAME);

				return Select(mSQLStatement, null, pCustomFields);
			}
			else
			{
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}

		/// <summary>
		/// Liefert die Anzahl der Datensätze der Tabelle selbst
		/// </summary>
		/// <returns>Anzahl der Datensätze (Int)</returns>
		public virtual int SelectCount()
		{
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable mDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (mDataTable == null)
			{
				return 0;
			}
			else
			{
				// The single COUNT value is in the first cell of the first row. A missing
				// DataTable is reported as 0.
				return Convert.ToInt32(mDataTable.Rows[0][0]);
			}
		}

		/// <summary>
		/// Adds one assignment per changed field and then appends pWhereBedingung unchanged, so the
		/// caller's clause must start with WHERE and choose the target rows. Its parameters are
		/// added after the SET parameters.
		/// </summary>
		public virtual Do.NcDoNCTABLECODES Update(Do.NcDoNCTABLECODES pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			// Nothing is sent to the database for an unmodified DO.
			if (!pDo.Modified)
			{
				return pDo;
			}

			// Without OriginalValues every non-null field counts as changed and is written. A
			// column is written only when its new value is non-null and differs from the original.
			// U_NextNum is compared with Equals, so values such as 5 and 5 count as unchanged.
			Do.NcDoNCTABLECODES mOriginalValues = (Do.NcDoNCTABLECODES) pDo.OriginalValues ?? new Do.NcDoNCTABLECODES();
			string mSQLStatement;
			mSQLStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			// Example: Code "T1" with original "T1" is skipped. Name "Orders" with original null
			// adds "Name"=@Name.
			if (pDo.Code != null && !pDo.Code.Equals(mOriginalValues.Code))
			{
				mSQLStatement = string.Format("{0} \"Code\"=@Code, ", mSQLStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			if (pDo.Name != null && !pDo.Name.Equals(mOriginalValues.Name))
			{
				mSQLStatement = string.Format("{0} \"Name\"=@Name, ", mSQLStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			if (pDo.UNextNum != null && !pDo.UNextNum.Equals(mOriginalValues.UNextNum))
			{
				mSQLStatement = string.Format("{0} \"U_NextNum\"=@UNextNum, ", mSQLStatement, pDo.UNextNum);
				mSQLInterface.ParameterHinzufuegen("@UNextNum", pDo.UNextNum);
			}
			// Custom fields are written on every update, changed or not, with the key used as both
			// column and parameter name.
			if (pDo.CustomFields != null)
			{
				foreach( KeyValuePair<string, object> kvp in pDo.CustomFields )
				{
					mSQLStatement = string.Format("{0} {1}=@{1}, ", mSQLStatement, kvp.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);
				}
			}

			// No assignment means no ", " in the statement. The method then returns without
			// running anything, and Modified stays true.
			if (mSQLStatement.LastIndexOf(", ") <= 0)
			{
				// Keine zu ändernden Werte vorhanden
				return pDo;
			}
			// Drops the separator after the last assignment before the WHERE clause is appended.
			mSQLStatement = mSQLStatement.Substring(0, mSQLStatement.LastIndexOf(", "));
			mSQLStatement = string.Format("{0} {1}", mSQLStatement, pWhereBedingung);
			
			mSQLInterface.SQLAnweisung = mSQLStatement;
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> kvp in pParameter)
				{
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			
			// Not reached if the command throws, so a failed update keeps the DO Modified.
			pDo.Modified = false;

			return pDo;
		}
		
		/// <summary>
		/// Finds the row by its original Code, so a renamed Code still reaches the stored row.
		/// Without OriginalValues, the current Code is the key.
		/// </summary>
		public virtual Do.NcDoNCTABLECODES Update(Do.NcDoNCTABLECODES pDo)
		{
			string mSQLWhere = " WHERE ";
			IDictionary<string, object> mParameter = new Dictionary<string, object>();
			Do.NcDoNCTABLECODES mOriginalValues = null;
			if (pDo.OriginalValues == null)
			{
				mOriginalValues = pDo;
			}
			else
			{
				mOriginalValues = (Do.NcDoNCTABLECODES) pDo.OriginalValues;
			}
			mSQLWhere = string.Format("{0} \"Code\"=@OrigCode AND ", mSQLWhere);
			mParameter.Add("@OrigCode", mOriginalValues.Code);
			// Cuts from the last "AND " onward, leaving the single Code condition with nothing
			// trailing.
			mSQLWhere = mSQLWhere.Substring(0, mSQLWhere.LastIndexOf("AND "));
			
			return Update(pDo, mSQLWhere, mParameter);
		}
		
		/// <summary>
		/// Inserts Code, Name and U_NextNum, even when they are null, plus one column per custom
		/// field. Afterwards it marks the DO as stored and unmodified.
		/// </summary>
		public virtual Do.NcDoNCTABLECODES Insert(Do.NcDoNCTABLECODES pDo)
		{
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_NextNum\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			// Neue CustomFields
			if (pDo.CustomFields != null)
			{
				// Columns here and placeholders below follow the same enumeration order of
				// CustomFields, so each column lines up with its @key.
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, kvp.Key);	
				}
			}
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UNextNum");
			// Neue CustomFields
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, kvp.Key);	
				}
			}
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@UNextNum", pDo.UNextNum);
			// Neue CustomFields
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);	
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			
			// Set only after the command has run, so an insert that throws leaves both flags as
			// they were.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
