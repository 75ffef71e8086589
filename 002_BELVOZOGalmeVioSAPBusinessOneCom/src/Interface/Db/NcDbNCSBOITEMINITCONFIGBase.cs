/*
 * Maps rows of the @NCSBOITEMINITCONFIG table to NcDoNCSBOITEMINITCONFIG objects and writes them
 * back through one NiSQLAnbieter. To read, a method sets the statement text on the provider, adds
 * parameters, runs the query and passes the resulting DataTable to FillDOs, which finds values by
 * the column aliases defined in mALLE_SPALTEN. Update builds a SET list only from fields that
 * differ from the object's OriginalValues and appends a WHERE clause supplied by the caller.
 * Insert writes all six fixed columns plus any custom fields. Every method keeps its statement and
 * parameters on the same provider instance, so two calls running at once on one instance would mix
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
	/// Basis-Object für DB-Klasse NcDbNCSBOITEMINITCONFIG
	/// </summary>
	public class NcDbNCSBOITEMINITCONFIGBase : NcDb
	{
		/// <summary>
		/// Shared provider: each method writes its statement text into it and adds parameters to it
		/// before running it.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;

		/// <summary>
		/// Tabellenname mit Prefix
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		
		/// <summary>
		/// Tabellenname
		/// </summary>
		private string mTABLE_NAME = "@NCSBOITEMINITCONFIG";
		
		/// <summary>
		/// Tabellenname ohne @
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCSBOITEMINITCONFIG";

	    /// <summary>
	    /// Each column is aliased as "NCSBOITEMINITCONFIG.&lt;column&gt;", and FillDOs reads rows
	    /// by exactly these aliases, so an alias renamed here must be renamed there too. The
	    /// qualifier NCSBOITEMINITCONFIG matches the alias that TABLE_NAME gives the table.
	    /// </summary>
	    private static string mALLE_SPALTEN = " NCSBOITEMINITCONFIG.\"Code\" AS \"NCSBOITEMINITCONFIG.Code\", NCSBOITEMINITCONFIG.\"Name\" AS \"NCSBOITEMINITCONFIG.Name\", NCSBOITEMINITCONFIG.\"U_InitType\" AS \"NCSBOITEMINITCONFIG.U_InitType\", NCSBOITEMINITCONFIG.\"U_Property\" AS \"NCSBOITEMINITCONFIG.U_Property\", NCSBOITEMINITCONFIG.\"U_Value\" AS \"NCSBOITEMINITCONFIG.U_Value\", NCSBOITEMINITCONFIG.\"U_Copy\" AS \"NCSBOITEMINITCONFIG.U_Copy\"";

		/// <summary>
		/// Cache for the default SELECT statement, empty until STANDARD_SELECT_STATEMENT is first
		/// read.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;


		public NcDbNCSBOITEMINITCONFIGBase(NiSQLAnbieter pSQLInterface)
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
			// With an empty prefix this returns @NCSBOITEMINITCONFIG in double quotes followed by
			// AS NCSBOITEMINITCONFIG. The alias always comes from mTABLE_NAME_CLEAN, so the column
			// qualifiers in mALLE_SPALTEN still match after the setter changes the name.
			get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
			// Stores only the raw name, because the getter adds the prefix, the quotes and the AS
			// alias; the value must not already contain them.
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
				// Built once on first read and then reused, so a prefix or table name set later is
				// not reflected in this statement.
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
		/// <returns>Liste von NcDoNCSBOITEMINITCONFIG</returns>
		public virtual IList<Do.NcDoNCSBOITEMINITCONFIG> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			// Stays empty and is returned as it is when the query yields no DataTable.
			IList<Do.NcDoNCSBOITEMINITCONFIG> mDOListe = new List<Do.NcDoNCSBOITEMINITCONFIG>();

			mSQLInterface.SQLAnweisung = pSQLStatement;
			// Null means no parameters. Otherwise each key is passed on unchanged, so it must
			// match a placeholder name in pSQLStatement.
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

			// These rows come straight from the database, so they are flagged IsFromDB and not
			// Modified.
			mDOListe = FillDOs(mDataTable, true, false, pCustomFields);

			return mDOListe;
		}
		
		/// <summary>
		/// Builds one DO per row. Each row must carry the six aliased columns plus every name in
		/// pCustomFields, because the DataRow indexer throws for a missing column.
		/// </summary>
		public virtual IList<Do.NcDoNCSBOITEMINITCONFIG> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<Do.NcDoNCSBOITEMINITCONFIG> mDOListe = new List<Do.NcDoNCSBOITEMINITCONFIG>();

			if (pDataTable == null)
			{
				return mDOListe;
			}

			foreach (DataRow mRow in pDataTable.Rows)
			{
				Do.NcDoNCSBOITEMINITCONFIG mDo = new Do.NcDoNCSBOITEMINITCONFIG();

				// A database NULL arrives as DBNull, whose ToString is empty. NULL and an empty
				// string therefore both become null on the DO, and the same rule holds for each
				// column below.
				if (mRow["NCSBOITEMINITCONFIG.Code"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.Code"].ToString()))
				{
					mDo.Code = null;
				}
				else
				{
					mDo.Code = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.Code"], string.Empty);
				}

				if (mRow["NCSBOITEMINITCONFIG.Name"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.Name"].ToString()))
				{
					mDo.Name = null;
				}
				else
				{
					mDo.Name = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.Name"], string.Empty);
				}

				if (mRow["NCSBOITEMINITCONFIG.U_InitType"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.U_InitType"].ToString()))
				{
					mDo.UInitType = null;
				}
				else
				{
					mDo.UInitType = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.U_InitType"], string.Empty);
				}

				if (mRow["NCSBOITEMINITCONFIG.U_Property"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.U_Property"].ToString()))
				{
					mDo.UProperty = null;
				}
				else
				{
					mDo.UProperty = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.U_Property"], string.Empty);
				}

				if (mRow["NCSBOITEMINITCONFIG.U_Value"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.U_Value"].ToString()))
				{
					mDo.UValue = null;
				}
				else
				{
					mDo.UValue = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.U_Value"], string.Empty);
				}

				if (mRow["NCSBOITEMINITCONFIG.U_Copy"] == null || string.IsNullOrEmpty(mRow["NCSBOITEMINITCONFIG.U_Copy"].ToString()))
				{
					mDo.UCopy = null;
				}
				else
				{
					mDo.UCopy = NcCastHelper.ConvertTo<string>(mRow["NCSBOITEMINITCONFIG.U_Copy"], string.Empty);
				}
				
				if (pCustomFields != null)
				{
					foreach (string mFieldName in pCustomFields)
					{
						// Custom columns are read by their plain field name, which matches the
						// unaliased columns that Select(IList<string>) appends.
						mDo.CustomFields.Add(mFieldName, mRow[mFieldName]);
					}
				}

				// The flags come from the caller, so rows built from a DataTable that did not come
				// from the database can be marked as new or changed.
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
		/// <returns>Liste von NcDoNCSBOITEMINITCONFIG</returns>
		public virtual IList<Do.NcDoNCSBOITEMINITCONFIG> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// Liest alle Datensätze direkt aus der DB und gibt je Zeile/Datensatz ein DO zurück
		/// incl. CustomFields
		/// </summary>
		/// <param name="pCustomFields">Liste mit CustomFields, wenn diese mitgeladen und mit gespeichert werden sollen</param>
		/// <returns>Liste von NcDoNCSBOITEMINITCONFIG</returns>
		public virtual IList<Do.NcDoNCSBOITEMINITCONFIG> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string mSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string mField in pCustomFields)
				{
					// Example: with pCustomFields = {"U_X"} the list gains ",
					// NCSBOITEMINITCONFIG.U_X ", and FillDOs later looks the value up under the
					// plain name U_X.
					mSQLStatement = string.Format("{0}, NCSBOITEMINITCONFIG.{1} ", mSQLStatement, mField);
				}

				mSQLStatement = string.Format("{0} FROM {1}", mSQLStatement, TABLE_NAME);

				return Select(mSQLStatement, null, pCustomFields);
			}
			else
			{
				// A null list falls back to the cached default statement.
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}

		/// <summary>
		/// Liefert die Anzahl der Datensätze der Tabelle selbst
		/// </summary>
		/// <returns>Anzahl der Datensätze (Int)</returns>
		public virtual int SelectCount()
		{
			// The count runs against the aliased TABLE_NAME, as the SELECT statements do.
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable mDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (mDataTable == null)
			{
				return 0;
			}
			else
			{
				// The count sits in the first cell of the first row. When no DataTable comes back,
				// the method reports 0.
				return Convert.ToInt32(mDataTable.Rows[0][0]);
			}
		}

		/// <summary>
		/// Writes only the changed columns of pDo and appends pWhereBedingung verbatim after them.
		/// That clause decides which rows are hit and must start with WHERE; pParameter supplies
		/// the values for its placeholders.
		/// </summary>
		public virtual Do.NcDoNCSBOITEMINITCONFIG Update(Do.NcDoNCSBOITEMINITCONFIG pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			// An unmodified DO is returned without any database access.
			if (!pDo.Modified)
			{
				return pDo;
			}

			// Without OriginalValues every non-null field counts as changed and is written. A
			// column is written only when its new value is non-null and differs from the
			// original. A field set back to null therefore leaves the stored value unchanged.
			Do.NcDoNCSBOITEMINITCONFIG mOriginalValues = (Do.NcDoNCSBOITEMINITCONFIG) pDo.OriginalValues ?? new Do.NcDoNCSBOITEMINITCONFIG();
			string mSQLStatement;
			mSQLStatement = string.Format("UPDATE \"{0}{1}\" SET ", mTABLE_NAME_PREFIX, mTABLE_NAME_PREFIX + mTABLE_NAME);

			// Example: Code "A" with original "A" is skipped. Code "B" with original "A" adds
			// "Code"=@Code to the SET list and registers @Code.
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
			if (pDo.UInitType != null && !pDo.UInitType.Equals(mOriginalValues.UInitType))
			{
				mSQLStatement = string.Format("{0} \"U_InitType\"=@UInitType, ", mSQLStatement, pDo.UInitType);
				mSQLInterface.ParameterHinzufuegen("@UInitType", pDo.UInitType);
			}
			if (pDo.UProperty != null && !pDo.UProperty.Equals(mOriginalValues.UProperty))
			{
				mSQLStatement = string.Format("{0} \"U_Property\"=@UProperty, ", mSQLStatement, pDo.UProperty);
				mSQLInterface.ParameterHinzufuegen("@UProperty", pDo.UProperty);
			}
			if (pDo.UValue != null && !pDo.UValue.Equals(mOriginalValues.UValue))
			{
				mSQLStatement = string.Format("{0} \"U_Value\"=@UValue, ", mSQLStatement, pDo.UValue);
				mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
			}
			if (pDo.UCopy != null && !pDo.UCopy.Equals(mOriginalValues.UCopy))
			{
				mSQLStatement = string.Format("{0} \"U_Copy\"=@UCopy, ", mSQLStatement, pDo.UCopy);
				mSQLInterface.ParameterHinzufuegen("@UCopy", pDo.UCopy);
			}
			// Every custom field is written on each update, changed or not. Its key serves both as
			// the column name and, with @ in front, as the parameter name.
			if (pDo.CustomFields != null)
			{
				foreach( KeyValuePair<string, object> kvp in pDo.CustomFields )
				{
					mSQLStatement = string.Format("{0} {1}=@{1}, ", mSQLStatement, kvp.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);
				}
			}

			// When no column was added the statement contains no ", ", so nothing is run and the
			// DO keeps Modified set to true.
			if (mSQLStatement.LastIndexOf(", ") <= 0)
			{
				// Keine zu ändernden Werte vorhanden
				return pDo;
			}
			// Cuts the separator after the last assignment, so "SET  "Name"=@Name, " becomes "SET
			// "Name"=@Name".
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
			
			// Reached only after the command returns. If the command throws, the DO stays
			// Modified.
			pDo.Modified = false;

			return pDo;
		}
		
		/// <summary>
		/// Identifies the row by its original Code, so a new Code can be written while the old one
		/// still finds the row. Without OriginalValues, the current Code serves as the key.
		/// </summary>
		public virtual Do.NcDoNCSBOITEMINITCONFIG Update(Do.NcDoNCSBOITEMINITCONFIG pDo)
		{
			string mSQLWhere = " WHERE ";
			IDictionary<string, object> mParameter = new Dictionary<string, object>();
			Do.NcDoNCSBOITEMINITCONFIG mOriginalValues = null;
			if (pDo.OriginalValues == null)
			{
				mOriginalValues = pDo;
			}
			else
			{
				mOriginalValues = (Do.NcDoNCSBOITEMINITCONFIG) pDo.OriginalValues;
			}
			// Naming the key @OriginalCode keeps it apart from @Code, which the SET list adds when
			// the Code changes.
			mSQLWhere = string.Format("{0} \"Code\"=@OriginalCode AND ", mSQLWhere);
			mParameter.Add("@OriginalCode", mOriginalValues.Code);
			// Removes the trailing "AND ", leaving " WHERE  \"Code\"=@OriginalCode ".
			mSQLWhere = mSQLWhere.Substring(0, mSQLWhere.LastIndexOf("AND "));
			
			return Update(pDo, mSQLWhere, mParameter);
		}
		
		/// <summary>
		/// Inserts all six fixed columns, even those that are null, plus one column per custom
		/// field. Afterwards it marks the DO as stored and unmodified.
		/// </summary>
		public virtual Do.NcDoNCSBOITEMINITCONFIG Insert(Do.NcDoNCSBOITEMINITCONFIG pDo)
		{
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}{1}\" (  \"Code\", \"Name\", \"U_InitType\", \"U_Property\", \"U_Value\", \"U_Copy\" ", mTABLE_NAME_PREFIX, mTABLE_NAME_PREFIX + mTABLE_NAME);
			// Neue CustomFields
			if (pDo.CustomFields != null)
			{
				// Column names here and placeholders below are appended in the same enumeration
				// order of CustomFields, so each custom column pairs with its own @key.
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, kvp.Key);	
				}
			}
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
			
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UInitType, @UProperty, @UValue, @UCopy");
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
			mSQLInterface.ParameterHinzufuegen("@UInitType", pDo.UInitType);
			mSQLInterface.ParameterHinzufuegen("@UProperty", pDo.UProperty);
			mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
			mSQLInterface.ParameterHinzufuegen("@UCopy", pDo.UCopy);
			// Neue CustomFields
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> kvp in pDo.CustomFields)
				{
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", kvp.Key), kvp.Value);	
				}
			}
			mSQLInterface.SQLBefehlAusfuehren(false);
			
			// Set only after the command has run, so an insert that throws leaves both flags
			// unchanged.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
