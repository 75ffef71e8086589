/*
 * Maps the NCSALESUNIT table, which has only Code and Name, to NcDoNCSALESUNIT objects through one
 * shared NiSQLAnbieter. Reads use the static column list, whose aliases "NCSALESUNIT.Code" and
 * "NCSALESUNIT.Name" are the keys FillDOs looks up. They run either the cached standard statement
 * or one extended with custom fields. Update sets changed non-null fields plus all custom fields
 * and finds the row by its original Code. Insert writes both columns plus custom fields. After a
 * command runs, both clear Modified, and Insert also sets IsFromDB.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	#region Using Directives
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
	#endregion
	
	/// <summary>
	/// Generierte Basisklasse für Klasse NcDbNCSALESUNITBase .
	/// </summary>
	public class NcDbNCSALESUNITBase : NcDb
	{
        #region Fields
        /// <summary>
        /// The one provider all methods share. Each call sets SQLAnweisung and adds its parameters
        /// here before executing.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
		
		/// <summary>
		/// Placed verbatim in front of mTABLE_NAME inside the quotes; prefix "A" gives
		/// "A@NCSALESUNIT".
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCSALESUNIT";
		/// <summary>
		/// Alias used in FROM clauses. mALLE_SPALTEN and the custom-field SELECT qualify columns
		/// with this name, so they must match it.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCSALESUNIT";
		
		/// <summary>
		/// Cache for STANDARD_SELECT_STATEMENT; an empty value means it has not been built yet.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		#endregion
		
	    #region Ctor


        /// <summary>
        /// Erzeugt eine Instanz von NcDbNCSALESUNITBase mit Datenbankanbindung im Konstruktor
        /// übergebenem Anbieter.
        /// </summary>
        /// <param name="pSQLInterface">Eine instanziierte Datenbankanbindung.</param>
        public NcDbNCSALESUNITBase(NiSQLAnbieter pSQLInterface)
		{
			this.mSQLInterface = pSQLInterface;
		}
		
		/// <summary>
		/// Setzt oder gibt den Tabellennamen Prefix der Datenbanktabelle NCSALESUNIT zurück.
		/// </summary>
		/// <value>Der Tabellennamen Prefix der Datenbanktabelle NCSALESUNIT.</value>
		public virtual string TABLE_NAME_PREFIX 
		{
			// Set this before STANDARD_SELECT_STATEMENT is first read, because that statement
			// keeps the prefix that was current at that moment.
			set { this.mTABLE_NAME_PREFIX = value; }
			get { return this.mTABLE_NAME_PREFIX; }
		}
		
		/// <summary>
		/// Setzt oder gibt den Tabellennamen der Datenbanktabelle NCSALESUNIT zurück.
		/// </summary>
		/// <value>Der Tabellennamen der Datenbanktabelle NCSALESUNIT.</value>
		public virtual string TABLE_NAME 
		{
		    // A new name reaches Update, Insert and later FROM clauses, but not an already cached
		    // STANDARD_SELECT_STATEMENT.
		    set { this.mTABLE_NAME = value; }
            // The getter returns a quoted name with the alias NCSALESUNIT, which fits only a FROM
            // clause; Update and Insert use the prefix and mTABLE_NAME directly.
            get { return string.Format("\"{0}{1}\" AS {2}", this.mTABLE_NAME_PREFIX, this.mTABLE_NAME, mTABLE_NAME_CLEAN); }
		}
		/// <summary>
		/// Gibt die Definition der kompletten NcDbNCSALESUNIT-Tabelle zurück.
		/// </summary>
		public static string ALLE_SPALTEN 
		{
			get { return mALLE_SPALTEN; }
		}
		
		/// <summary>
		/// Gibt den SQL-Standxard-Select-Befehl als string zurück.
		/// </summary>
		/// <value>SQL-Standard-Select-Befehl.</value>
		public virtual string STANDARD_SELECT_STATEMENT 
		{
            get
            {
                // Built once and reused. With the defaults it reads SELECT <columns> FROM
                // "@NCSALESUNIT" AS NCSALESUNIT.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", NcDbNCSALESUNITBase.ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
		}
		
		/// <summary>
		/// Gibt die Datenbankanbindung zurück.
		/// </summary>
		/// <value>Datenbankanbindung.</value>
		public virtual NiSQLAnbieter SQLInterface 
		{
			get { return this.mSQLInterface; }
		}
		

        /// <summary>
        /// Runs any SELECT and converts the rows with FillDOs as loaded and unmodified. The
        /// statement must return the ALLE_SPALTEN aliases. A null result table gives an empty list.
        /// </summary>
        public virtual IList<NcDoNCSALESUNIT> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCSALESUNIT> entityList = new List<NcDoNCSALESUNIT>();

            this.mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> entry in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(entry.Key, entry.Value);
                }
            }
					
            DataTable dataTable = this.mSQLInterface.SQLAbfrageAusfuehren();

            if (dataTable == null)
            {
                return entityList;
            }

            entityList = this.FillDOs(dataTable, true, false, pCustomFields);
            return entityList;
        }

        /// <summary>
        /// Creates one entity per row, keeping row order. Code and Name become null for DBNull or
        /// empty cells. Custom fields are copied by column name, and the flags come from the
        /// arguments. A null table gives an empty list.
        /// </summary>
        public virtual IList<NcDoNCSALESUNIT> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCSALESUNIT> entityList = new List<NcDoNCSALESUNIT>();
        
            if (pDataTable == null)
            {
                return entityList;
            }
            
            foreach (DataRow row in pDataTable.Rows)
            {
                NcDoNCSALESUNIT entity = new NcDoNCSALESUNIT();
				// If the alias column is missing, the indexer throws. DBNull.ToString() is empty,
				// so a database NULL becomes null.
				if(row["NCSALESUNIT.Code"] == null || string.IsNullOrEmpty(row["NCSALESUNIT.Code"].ToString()))
				{
					entity.Code =  null;
				}
				else
				{
					entity.Code = NcCastHelper.ConvertTo<String>(row["NCSALESUNIT.Code"], string.Empty);
				}
				if(row["NCSALESUNIT.Name"] == null || string.IsNullOrEmpty(row["NCSALESUNIT.Name"].ToString()))
				{
					entity.Name =  null;
				}
				else
				{
					entity.Name = NcCastHelper.ConvertTo<String>(row["NCSALESUNIT.Name"], string.Empty);
				}
					
                // Each custom field is read by its name exactly as listed, so the result must
                // contain a column with that name.
                if (pCustomFields != null)
                {
                    foreach(string customField in pCustomFields)
                    {
                        entity.CustomFields.Add(customField, row[customField]);
                    }
                }

                entity.IsFromDB = pIsFromDB;
                entity.Modified = pModified;

                entityList.Add(entity);
            }
            return entityList;
        }

        /// <summary>
        /// Loads every row using the cached standard statement.
        /// </summary>
        public virtual IList<NcDoNCSALESUNIT> Select()
		{
			return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
		}

        /// <summary>
        /// Appends each custom field as NCSALESUNIT.&lt;field&gt;, unquoted, after the standard
        /// columns. For example, ["U_X"] gives SELECT &lt;columns&gt; , NCSALESUNIT.U_X  FROM ....
        /// A null list uses the cached statement.
        /// </summary>
        public virtual IList<NcDoNCSALESUNIT> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string customStatement = string.Format("SELECT {0} ", NcDbNCSALESUNITBase.ALLE_SPALTEN);
                foreach(string customField in pCustomFields)
                {
                    customStatement = string.Format("{0}, NCSALESUNIT.{1} ", customStatement, customField);
                }
                customStatement = string.Format("{0} FROM {1}", customStatement, TABLE_NAME);
                return Select(customStatement, null, pCustomFields);
            }
            return Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }
		
		/// <summary>
		/// Reads the first cell of the COUNT(*) result. A null result table counts as 0.
		/// </summary>
		public virtual int SelectCount()
		{
			this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", this.TABLE_NAME);
			DataTable result = this.mSQLInterface.SQLAbfrageAusfuehren();
			
			if (result == null)
			{
				return 0;
			}
			
			return Convert.ToInt32(result.Rows[0][0]);
		}
		
		/// <summary>
		/// Sets only non-null fields that differ from OriginalValues, plus every custom field;
		/// without OriginalValues every non-null field is set.
		/// </summary>
		public virtual NcDoNCSALESUNIT Update(NcDoNCSALESUNIT pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			
			// Unmodified entities come back without any SQL being run.
			if (pDo.Modified == false)
			{
				return pDo;
			}
			
			NcDoNCSALESUNIT originalEntity = (NcDoNCSALESUNIT)pDo.OriginalValues;
			string updateStatement = string.Format("UPDATE \"{0}\" SET ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

			// The new Code goes into @CodeNew, separate from the @Code that Update(pDo) uses in
			// the WHERE clause. For example, changing "A" to "B" gives SET "Code"=@CodeNew ("B")
			// WHERE "Code"=@Code ("A").
			if (pDo.Code != null && !pDo.Code.Equals(originalEntity?.Code))
			{
				updateStatement = string.Format("{0} \"Code\"=@CodeNew, ", updateStatement, pDo.Code);
				this.mSQLInterface.ParameterHinzufuegen("@CodeNew", pDo.Code);
			}
			if (pDo.Name != null && !pDo.Name.Equals(originalEntity?.Name))
			{
				updateStatement = string.Format("{0} \"Name\"=@Name, ", updateStatement, pDo.Name);
				this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			
			// Custom fields have no originals to compare against, so every one is written each
			// time as key=@key.
			if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    updateStatement = string.Format("{0} {1}=@{1}, ", updateStatement, customField.Key);
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            // Every SET item ends in ", ", so finding none means nothing was added and no SQL
            // runs. In that case Modified stays true.
            if (updateStatement.LastIndexOf(", ") <= 0) return pDo;
			updateStatement = updateStatement.Substring(0, updateStatement.LastIndexOf(", "));
			
			// Appended verbatim. An empty condition leaves no WHERE clause, so the UPDATE applies
			// to every row.
			updateStatement = string.Format("{0} {1}", updateStatement, pWhereBedingung);

            this.mSQLInterface.SQLAnweisung = updateStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> entry in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(entry.Key, entry.Value);
                }
            }
			// Modified is cleared only after the command has run.
			this.mSQLInterface.SQLBefehlAusfuehren(false);
			
			pDo.Modified = false;

			return pDo;
		}
		
		/// <summary>
		/// Finds the row by its original Code, or by the current Code when there are no
		/// OriginalValues.
		/// </summary>
		public virtual NcDoNCSALESUNIT Update(NcDoNCSALESUNIT pDo)
		{
            string whereBedingung = " WHERE ";
			
			IDictionary<string, object> whereParameter = new Dictionary<string, object>();
			
			NcDoNCSALESUNIT originalEntity = null;
			if (pDo.OriginalValues == null)
			{
				originalEntity = pDo;
			}
			else
			{
				originalEntity = (NcDoNCSALESUNIT)pDo.OriginalValues;
			}
			
			whereBedingung = $"{whereBedingung} \"Code\"=@Code AND ";
			whereParameter.Add("@Code", originalEntity.Code);
			// Cutting the trailing AND leaves " WHERE  \"Code\"=@Code ".
			whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));
			
			return this.Update(pDo, whereBedingung, whereParameter);
		}
		public virtual NcDoNCSALESUNIT Insert(NcDoNCSALESUNIT pDo)
		{
			this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\" ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);
			
			if(pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, entry.Key);
                }
            }
            
			this.mSQLInterface.SQLAnweisung = $"{this.mSQLInterface.SQLAnweisung}) ";
			this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, "Values ( @Code, @Name");

			if(pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, entry.Key);
                }
            }

			this.mSQLInterface.SQLAnweisung = $"{this.mSQLInterface.SQLAnweisung}) ";
			this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);

            if (pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", entry.Key), entry.Value);
                }
            }
			// The flags are set only after the command has run, so a failed insert leaves them
			// unchanged.
			this.mSQLInterface.SQLBefehlAusfuehren(false);
			
			pDo.IsFromDB = true;
			pDo.Modified = false;
			
			return pDo;
		}
		
        /// <summary>
        /// The aliases "NCSALESUNIT.Code" and "NCSALESUNIT.Name" are the keys FillDOs reads,
        /// qualified by the FROM alias taken from mTABLE_NAME_CLEAN.
        /// </summary>
        private static string mALLE_SPALTEN = " NCSALESUNIT.\"Code\" AS \"NCSALESUNIT.Code\", NCSALESUNIT.\"Name\" AS \"NCSALESUNIT.Name\"";
		#endregion
	}
}
