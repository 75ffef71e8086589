using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{	
	public class NcDbNCUNITOFMEASUREMENTBase : NcDb
	{
		private NiSQLAnbieter mSQLInterface = null;

		// placeholder for dbamakeup... 
		private string mTABLE_NAME_PREFIX = "";

		private string mTABLE_NAME = "@NCUNITOFMEASUREMENT";
		private string mTABLE_NAME_CLEAN = "NCUNITOFMEASUREMENT";
		private static string mALLE_SPALTEN = " NCUNITOFMEASUREMENT.\"Code\" AS \"NCUNITOFMEASUREMENT.Code\", NCUNITOFMEASUREMENT.\"Name\" AS \"NCUNITOFMEASUREMENT.Name\"";
		private string mSTANDARD_SELECT_STATEMENT =	string.Empty;

		/// <summary>
		/// Creates new instance of class NcDbNCUNITOFMEASUREMENTBase
        /// </summary>
		public NcDbNCUNITOFMEASUREMENTBase(NiSQLAnbieter pSQLInterface)
		{
			this.mSQLInterface = pSQLInterface;
   		}
		
		#region SQLAnbieter

		/// <summary>
		///  Gets the prefix of the table name. Is placed on front of table name for use of DBAMakeUp functionality.
        /// </summary>
		public virtual string TABLE_NAME_PREFIX
		{
			get { return mTABLE_NAME_PREFIX; }
			set { mTABLE_NAME_PREFIX = value; }
		}

		/// <summary>
		///  Gets the table name for database selects.
        /// </summary>
        public virtual string TABLE_NAME
        {
            // Produces a quoted name with a plain alias, e.g. "@NCUNITOFMEASUREMENT" AS
            // NCUNITOFMEASUREMENT; column references in ALLE_SPALTEN rely on this alias.
            get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
			set { mTABLE_NAME = value; }
        }

		/// <summary>
		///  Gets all columns of the table formatted for a SQL select statement.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

		/// <summary>
		///  Gets standard select statement with columns and table
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
        	get 
        	{
        		// Built once on first use; later changes to TABLE_NAME or its prefix are not
        		// reflected in the cached statement.
        		if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
        		{
        			mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
        		}
        		
			   	return mSTANDARD_SELECT_STATEMENT;
			}
		}
		#endregion
		
		#region Datenbank-Kommunikation "low-level"

		/// <summary>
		/// Gets the DB interface for database communication.
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

		/// <summary>
		/// Executes a select statement with parameters and returns a list of DO.
		/// </summary>
		public virtual IList<NcDoNCUNITOFMEASUREMENT> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
            IList<NcDoNCUNITOFMEASUREMENT> lResult = new List<NcDoNCUNITOFMEASUREMENT>();

            // Parameters are added after the statement is set and before it runs; each call
            // supplies its own set.
            this.mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lKeyValuePair in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(lKeyValuePair.Key, lKeyValuePair.Value);
                }
            }

            DataTable lResultdata = this.mSQLInterface.SQLAbfrageAusfuehren();
            // A null result is returned as an empty list, never null.
            if (lResultdata == null) return lResult;
            lResult = this.FillDOs(lResultdata, true, false, pCustomFields);

			return lResult;
        }

		/// <summary>
		/// Takes a data table and creates a list of DOs
		/// </summary>
		public virtual IList<NcDoNCUNITOFMEASUREMENT> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList <NcDoNCUNITOFMEASUREMENT> lResult = new List<NcDoNCUNITOFMEASUREMENT>();
			if (pDataTable == null) return lResult;

			// unbox datatable and fill DOs
			foreach (DataRow lRow in pDataTable.Rows)
			{
				NcDoNCUNITOFMEASUREMENT aDO = new NcDoNCUNITOFMEASUREMENT();
				
				// Empty strings and missing values both map to null, so an empty code read back
				// makes Save treat the entry as new.
				if (lRow["NCUNITOFMEASUREMENT.Code"] == null || string.IsNullOrEmpty(lRow["NCUNITOFMEASUREMENT.Code"].ToString()))
				{
					aDO.Code = null;
				}
				else
				{
					aDO.Code = NcCastHelper.ConvertTo<string>(lRow["NCUNITOFMEASUREMENT.Code"], "");
				}

				if (lRow["NCUNITOFMEASUREMENT.Name"] == null || string.IsNullOrEmpty(lRow["NCUNITOFMEASUREMENT.Name"].ToString()))
				{
					aDO.Name = null;
				}
				else
				{
					aDO.Name = NcCastHelper.ConvertTo<string>(lRow["NCUNITOFMEASUREMENT.Name"], "");
				}


				if (pCustomFields != null)
				{
					foreach (string lCustomField in pCustomFields)
					{
						// Every requested custom field must be a column of the result set, or the
						// row indexer throws.
						aDO.CustomFields.Add(lCustomField, lRow[lCustomField]);
					}
				}

				// Rows read from the database start unmodified, so Update skips them until a
				// property change sets Modified.
				aDO.IsFromDB = pIsFromDB;
				aDO.Modified = pModified;

				lResult.Add(aDO);
			}
			
			return lResult;
		}

		/// <summary>
		/// Selects all entries of table and retuns them as a list of DOs
		/// </summary>
		public virtual IList<NcDoNCUNITOFMEASUREMENT> Select()
		{
			return this.Select(STANDARD_SELECT_STATEMENT, null, null);
		}
		
		/// <summary>
		/// Selects all entries of table and retuns them as a list of DOs, custom fields are included
		/// </summary>
		public virtual IList<NcDoNCUNITOFMEASUREMENT> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string lSelect = string.Format("SELECT {0} ", NcDbNCUNITOFMEASUREMENT.ALLE_SPALTEN);
				foreach (string lCustomField in pCustomFields)
				{
					// Custom columns are qualified with the table alias and appended after the
					// fixed columns, e.g. ", NCUNITOFMEASUREMENT.U_Foo".
					lSelect = string.Format("{0}, {1}.{2} ", lSelect, mTABLE_NAME_CLEAN, lCustomField);
				}

				lSelect = string.Format("{0} FROM {1}", lSelect, TABLE_NAME);
				return this.Select(lSelect, null, pCustomFields);
			}
			else
			{
				return this.Select();
			}
		}

		/// <summary>
		/// Returns the number of entries of this table
		/// </summary>
        public virtual int SelectCount()
        {
            this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable lResultdata = this.mSQLInterface.SQLAbfrageAusfuehren();
            // A null result counts as zero; an empty result table would throw on the row index.
            if (lResultdata == null) return 0;
            return Convert.ToInt32( lResultdata.Rows[0][0] );
        }

        /// <summary>
		/// Updates an Object in the database layer.
        /// </summary>
        public virtual NcDoNCUNITOFMEASUREMENT Update(NcDoNCUNITOFMEASUREMENT pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // Unmodified objects return unchanged without touching the database.
            if (!pDo.Modified)
            {
                // there are no changes - update is unnecessary
                return pDo;
            }

            // The original values must be set here; only columns differing from them are written.
            NcDoNCUNITOFMEASUREMENT lOriginalDo = (NcDoNCUNITOFMEASUREMENT)pDo.OriginalValues;

            string lSQL = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

		    // Code
            if ( pDo.Code != null && (lOriginalDo == null || !pDo.Code.Equals(lOriginalDo.Code)))
			{
                // A null value is never written, so a column cannot be cleared to null through
                // this path.
                lSQL = string.Format("{0} \"Code\"=@Code, ", lSQL, pDo.Code);
                this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
        	}
		    // Name
            if ( pDo.Name != null && (lOriginalDo == null || !pDo.Name.Equals(lOriginalDo.Name)))
			{
                lSQL = string.Format("{0} \"Name\"=@Name, ", lSQL, pDo.Name);
                this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
        	}

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    // All custom fields are written on every update, changed or not.
                    lSQL = string.Format("{0} {1}=@{1}, ", lSQL, lCustomField.Key);
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }

            // check if there was something to update
            if (lSQL.LastIndexOf(", ") <= 0) return pDo;
            
            // Cuts the last ", " separator, e.g. "SET  \"Name\"=@Name, " becomes "SET
            // \"Name\"=@Name".
            lSQL = lSQL.Substring(0, lSQL.LastIndexOf(", "));
            lSQL = string.Format("{0} {1}", lSQL, pWhereBedingung);

            this.mSQLInterface.SQLAnweisung = lSQL;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lKeyValuePair in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(lKeyValuePair.Key, lKeyValuePair.Value);
                }
            }
       		// Modified is cleared only after the command ran, so a failing command leaves the
       		// object flagged as changed.
       		this.mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.Modified = false;
    		return pDo;
        }

        /// <summary>
		/// Updates an Object in the database layer by it's primary key.
        /// </summary>
        public virtual NcDoNCUNITOFMEASUREMENT Update(NcDoNCUNITOFMEASUREMENT pDo)
        {
		    // Search Condition 
		    string lWhereBedingung = " WHERE ";
            IDictionary<string, object> lParameter = new Dictionary<string, object>();

		    NcDoNCUNITOFMEASUREMENT lOriginalDo;
		    // Without stored original values the current code serves as the key, so a changed code
		    // cannot be located by its old value.
		    if (pDo.OriginalValues == null)
		    {
      		    lOriginalDo = pDo;
            }
		    else
		    {
      		    lOriginalDo = (NcDoNCUNITOFMEASUREMENT)pDo.OriginalValues;
            }

      		// Uses a key name distinct from the SET clause, so a changed Code does not
      		// clash with the original value.
      		lWhereBedingung = string.Format("{0} \"Code\"=@OriginalCode AND ", lWhereBedingung);
		    lParameter.Add("@OriginalCode", lOriginalDo.Code);
            // Removes the trailing "AND " so the condition reads " WHERE  \"Code\"=@OriginalCode ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));

        	return this.Update(pDo, lWhereBedingung, lParameter);
        }

        /// <summary>
		/// Inserts an Object in the database layer.
        /// </summary>
        public virtual NcDoNCUNITOFMEASUREMENT Insert(NcDoNCUNITOFMEASUREMENT pDo)
        {
            // Column list and value list are built in the same CustomFields order, which keeps
            // each value aligned with its column.
            this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string,object> lCustomField in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }

            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
            this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, "Values ( @Code, @Name");

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }
            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);


			this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }
       		this.mSQLInterface.SQLBefehlAusfuehren(false);

            // After insert the object counts as stored and unchanged, so a later Save updates it.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            
    		return pDo;
       	}
		#endregion
	}
}
