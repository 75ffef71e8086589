/*
 * Maps the NCPROPERTYVALUETRAN table to NcDoNCPROPERTYVALUETRAN objects through one shared
 * NiSQLAnbieter. Each method sets SQLAnweisung and adds parameters on that provider, then runs a
 * query or command. Reads build a SELECT from the static column list. Its aliases, such as
 * "NCPROPERTYVALUETRAN.Code", are exactly the keys FillDOs looks up, so the two must change
 * together. Update writes changed non-null fields plus every custom field and finds the row by its
 * original Code; Insert always lists all six columns plus custom fields. After the command runs,
 * both clear Modified, and Insert also sets IsFromDB.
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
	/// Generierte Basisklasse für Klasse NcDbNCPROPERTYVALUETRANBase .
	/// </summary>
	public class NcDbNCPROPERTYVALUETRANBase : NcDb
	{
        #region Fields
        /// <summary>
        /// The one provider all methods share. Each call sets SQLAnweisung and adds its parameters
        /// here before executing.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
		
		/// <summary>
		/// Placed verbatim in front of mTABLE_NAME inside the quotes. For example, prefix "A" gives
		/// "A@NCPROPERTYVALUETRAN". It is empty by default.
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCPROPERTYVALUETRAN";
		/// <summary>
		/// Alias for the table in FROM clauses. mALLE_SPALTEN and the custom-field SELECT qualify
		/// columns with this same name, so it must match them.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCPROPERTYVALUETRAN";
		
		/// <summary>
		/// Cache for STANDARD_SELECT_STATEMENT; an empty value means it has not been built yet.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		#endregion
		
	    #region Ctor


        /// <summary>
        /// Erzeugt eine Instanz von NcDbNCPROPERTYVALUETRANBase mit Datenbankanbindung im Konstruktor
        /// übergebenem Anbieter.
        /// </summary>
        /// <param name="pSQLInterface">Eine instanziierte Datenbankanbindung.</param>
        public NcDbNCPROPERTYVALUETRANBase(NiSQLAnbieter pSQLInterface)
		{
			this.mSQLInterface = pSQLInterface;
		}
		
		/// <summary>
		/// Setzt oder gibt den Tabellennamen Prefix der Datenbanktabelle NCPROPERTYVALUETRAN zurück.
		/// </summary>
		/// <value>Der Tabellennamen Prefix der Datenbanktabelle NCPROPERTYVALUETRAN.</value>
		public virtual string TABLE_NAME_PREFIX 
		{
			// Set this before STANDARD_SELECT_STATEMENT is first read, because that statement is
			// cached with whatever prefix is current at that moment.
			set { this.mTABLE_NAME_PREFIX = value; }
			get { return this.mTABLE_NAME_PREFIX; }
		}
		
		/// <summary>
		/// Setzt oder gibt den Tabellennamen der Datenbanktabelle NCPROPERTYVALUETRAN zurück.
		/// </summary>
		/// <value>Der Tabellennamen der Datenbanktabelle NCPROPERTYVALUETRAN.</value>
		public virtual string TABLE_NAME 
		{
		    // A new name reaches Update, Insert and later FROM clauses, but not a
		    // STANDARD_SELECT_STATEMENT that is already cached.
		    set { this.mTABLE_NAME = value; }
            // The getter returns a quoted name with the alias NCPROPERTYVALUETRAN, so it fits only
            // a FROM clause; Update and Insert use the prefix and mTABLE_NAME directly.
            get { return string.Format("\"{0}{1}\" AS {2}", this.mTABLE_NAME_PREFIX, this.mTABLE_NAME, mTABLE_NAME_CLEAN); }
		}
		/// <summary>
		/// Gibt die Definition der kompletten NcDbNCPROPERTYVALUETRAN-Tabelle zurück.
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
                // Built once on first read and then reused, so later changes to TABLE_NAME or
                // TABLE_NAME_PREFIX do not reach it. With the defaults it reads SELECT <columns>
                // FROM "@NCPROPERTYVALUETRAN" AS NCPROPERTYVALUETRAN.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", NcDbNCPROPERTYVALUETRANBase.ALLE_SPALTEN, TABLE_NAME);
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
        /// Runs any SELECT on the shared provider and converts the rows with FillDOs, marking them
        /// as loaded from the database and unmodified. The statement must return the aliased
        /// columns of ALLE_SPALTEN, because FillDOs reads them by those names. A null result table
        /// yields an empty list, not null.
        /// </summary>
        public virtual IList<NcDoNCPROPERTYVALUETRAN> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCPROPERTYVALUETRAN> entityList = new List<NcDoNCPROPERTYVALUETRAN>();

            this.mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                // Names are passed as given, so each must match a placeholder in pSQLStatement.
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
        /// Turns each DataRow into a new entity, keeping row order. A standard field whose cell is
        /// DBNull or an empty string becomes null; otherwise the value is converted. The requested
        /// custom fields are then copied by column name, and IsFromDB and Modified are taken from
        /// the arguments. A null table gives an empty list.
        /// </summary>
        public virtual IList<NcDoNCPROPERTYVALUETRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCPROPERTYVALUETRAN> entityList = new List<NcDoNCPROPERTYVALUETRAN>();
        
            if (pDataTable == null)
            {
                return entityList;
            }
            
            foreach (DataRow row in pDataTable.Rows)
            {
                NcDoNCPROPERTYVALUETRAN entity = new NcDoNCPROPERTYVALUETRAN();
				// If the alias column is missing, the DataRow indexer throws rather than returning
				// null. DBNull.ToString() is empty, so a database NULL ends up as null here.
				if(row["NCPROPERTYVALUETRAN.Code"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.Code"].ToString()))
				{
					entity.Code =  null;
				}
				else
				{
					entity.Code = NcCastHelper.ConvertTo<String>(row["NCPROPERTYVALUETRAN.Code"], string.Empty);
				}
				if(row["NCPROPERTYVALUETRAN.Name"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.Name"].ToString()))
				{
					entity.Name =  null;
				}
				else
				{
					entity.Name = NcCastHelper.ConvertTo<String>(row["NCPROPERTYVALUETRAN.Name"], string.Empty);
				}
				if(row["NCPROPERTYVALUETRAN.U_PropertyValueCode"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.U_PropertyValueCode"].ToString()))
				{
					entity.UPropertyValueCode =  null;
				}
				else
				{
					entity.UPropertyValueCode = NcCastHelper.ConvertTo<String>(row["NCPROPERTYVALUETRAN.U_PropertyValueCode"], string.Empty);
				}
				if(row["NCPROPERTYVALUETRAN.U_SysLangCode"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.U_SysLangCode"].ToString()))
				{
					entity.USysLangCode =  null;
				}
				else
				{
					// The cell is read as a double using en-GB number format and then converted to
					// int. A value such as 3.0 becomes 3, and Convert.ToInt32 rounds halves to
					// even, so 2.5 becomes 2.
					entity.USysLangCode = Convert.ToInt32(Convert.ToDouble(row["NCPROPERTYVALUETRAN.U_SysLangCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}
				if(row["NCPROPERTYVALUETRAN.U_Title"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.U_Title"].ToString()))
				{
					entity.UTitle =  null;
				}
				else
				{
					entity.UTitle = NcCastHelper.ConvertTo<String>(row["NCPROPERTYVALUETRAN.U_Title"], string.Empty);
				}
				if(row["NCPROPERTYVALUETRAN.U_ValueShortName"] == null || string.IsNullOrEmpty(row["NCPROPERTYVALUETRAN.U_ValueShortName"].ToString()))
				{
					entity.UValueShortName =  null;
				}
				else
				{
					entity.UValueShortName = NcCastHelper.ConvertTo<String>(row["NCPROPERTYVALUETRAN.U_ValueShortName"], string.Empty);
				}
					
                // Each custom field is read by its name exactly as listed, so the result must
                // contain a column with exactly that name.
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
        /// Loads every row of the table using the cached standard statement and no parameters.
        /// </summary>
        public virtual IList<NcDoNCPROPERTYVALUETRAN> Select()
		{
			return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
		}

        /// <summary>
        /// Adds each custom field, qualified by the table alias, after the standard column list.
        /// For example, fields ["U_X"] give SELECT &lt;columns&gt; , NCPROPERTYVALUETRAN.U_X  FROM
        /// .... Names go into the SQL text unquoted. A null list falls back to the cached
        /// statement.
        /// </summary>
        public virtual IList<NcDoNCPROPERTYVALUETRAN> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string customStatement = string.Format("SELECT {0} ", NcDbNCPROPERTYVALUETRANBase.ALLE_SPALTEN);
                foreach(string customField in pCustomFields)
                {
                    customStatement = string.Format("{0}, NCPROPERTYVALUETRAN.{1} ", customStatement, customField);
                }
                customStatement = string.Format("{0} FROM {1}", customStatement, TABLE_NAME);
                return Select(customStatement, null, pCustomFields);
            }
            return Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }
		
		/// <summary>
		/// Reads the first cell of the first row of the COUNT(*) result. A null result table counts
		/// as 0.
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
		/// Builds a SET clause from fields that are non-null and differ from OriginalValues, always
		/// adding every custom field. It appends pWhereBedingung as given and runs the command with
		/// pParameter. An entity with Modified false comes back untouched. One with nothing to set
		/// also comes back without SQL, and its Modified stays true. A field cannot be cleared to
		/// NULL here, because null values are skipped.
		/// </summary>
		public virtual NcDoNCPROPERTYVALUETRAN Update(NcDoNCPROPERTYVALUETRAN pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			
			if (pDo.Modified == false)
			{
				return pDo;
			}
			
			// Without OriginalValues every non-null field is compared against an empty object and so written.
			NcDoNCPROPERTYVALUETRAN originalEntity = (NcDoNCPROPERTYVALUETRAN)pDo.OriginalValues ?? new NcDoNCPROPERTYVALUETRAN();
			string updateStatement = string.Format("UPDATE \"{0}\" SET ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

			// Each SET item is added together with its parameter and ends in ", " for the trim
			// below. For example, if only Name changed from "A" to "B", the statement becomes
			// UPDATE "@NCPROPERTYVALUETRAN" SET  "Name"=@Name,  with the single parameter @Name.
			if (pDo.Code != null && !pDo.Code.Equals(originalEntity.Code))
			{
				updateStatement = string.Format("{0} \"Code\"=@Code, ", updateStatement, pDo.Code);
				this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			}
			if (pDo.Name != null && !pDo.Name.Equals(originalEntity.Name))
			{
				updateStatement = string.Format("{0} \"Name\"=@Name, ", updateStatement, pDo.Name);
				this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			if (pDo.UPropertyValueCode != null && !pDo.UPropertyValueCode.Equals(originalEntity.UPropertyValueCode))
			{
				updateStatement = string.Format("{0} \"U_PropertyValueCode\"=@UPropertyValueCode, ", updateStatement, pDo.UPropertyValueCode);
				this.mSQLInterface.ParameterHinzufuegen("@UPropertyValueCode", pDo.UPropertyValueCode);
			}
			if (pDo.USysLangCode != null && !pDo.USysLangCode.Equals(originalEntity.USysLangCode))
			{
				updateStatement = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", updateStatement, pDo.USysLangCode);
				this.mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			}
			if (pDo.UTitle != null && !pDo.UTitle.Equals(originalEntity.UTitle))
			{
				updateStatement = string.Format("{0} \"U_Title\"=@UTitle, ", updateStatement, pDo.UTitle);
				this.mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			}
			if (pDo.UValueShortName != null && !pDo.UValueShortName.Equals(originalEntity.UValueShortName))
			{
				updateStatement = string.Format("{0} \"U_ValueShortName\"=@UValueShortName, ", updateStatement, pDo.UValueShortName);
				this.mSQLInterface.ParameterHinzufuegen("@UValueShortName", pDo.UValueShortName);
			}
			
			// Custom fields have no original values to compare against, so each one is written on
			// every update. The key goes into the SQL unquoted and also names the parameter; key
			// U_X gives U_X=@U_X.
			if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    updateStatement = string.Format("{0} {1}=@{1}, ", updateStatement, customField.Key);
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            // Every SET item ends in ", ", so finding none means no field and no parameter was
            // added, and the entity returns without running SQL. Otherwise the last ", " is cut to
            // close the list.
            if (updateStatement.LastIndexOf(", ") <= 0) return pDo;
			updateStatement = updateStatement.Substring(0, updateStatement.LastIndexOf(", "));
			
			// pWhereBedingung is appended verbatim. An empty string leaves the UPDATE without a
			// WHERE clause, so it applies to every row.
			updateStatement = string.Format("{0} {1}", updateStatement, pWhereBedingung);

            this.mSQLInterface.SQLAnweisung = updateStatement;
            // These WHERE parameters sit beside the SET parameters on the same provider.
            // Update(pDo) names its key @OrigCode, which is distinct from the SET item's @Code.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> entry in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(entry.Key, entry.Value);
                }
            }
			this.mSQLInterface.SQLBefehlAusfuehren(false);
			
			// Reset only after the command has run, so if execution throws, Modified stays true.
			pDo.Modified = false;

			return pDo;
		}
		
		/// <summary>
		/// Updates by key, matching the original Code in the WHERE clause. This lets a changed Code
		/// be written while the row is still found by its old value. Without OriginalValues, the
		/// entity's current Code is used as the key.
		/// </summary>
		public virtual NcDoNCPROPERTYVALUETRAN Update(NcDoNCPROPERTYVALUETRAN pDo)
		{
            string whereBedingung = " WHERE ";
			
			IDictionary<string, object> whereParameter = new Dictionary<string, object>();
			
			NcDoNCPROPERTYVALUETRAN originalEntity = null;
			if (pDo.OriginalValues == null)
			{
				originalEntity = pDo;
			}
			else
			{
				originalEntity = (NcDoNCPROPERTYVALUETRAN)pDo.OriginalValues;
			}
			
			whereBedingung = string.Format("{0} \"Code\"=@OrigCode AND ", whereBedingung);
			// For example, with original Code "A" and new Code "B", @Code carries "B" in SET and
			// @OrigCode carries "A", so the row keyed "A" is renamed to "B".
			whereParameter.Add("@OrigCode", originalEntity.Code);
			// Leaves " WHERE  \"Code\"=@OrigCode " once the trailing AND is cut.
			whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));
			
			return this.Update(pDo, whereBedingung, whereParameter);
		}
		public virtual NcDoNCPROPERTYVALUETRAN Insert(NcDoNCPROPERTYVALUETRAN pDo)
		{
			this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_PropertyValueCode\", \"U_SysLangCode\", \"U_Title\", \"U_ValueShortName\" ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);
			
			if(pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, entry.Key);
                }
            }
            
			this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
			this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UPropertyValueCode, @USysLangCode, @UTitle, @UValueShortName");

			if(pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, entry.Key);
                }
            }

			this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
			// Every placeholder in the VALUES list gets a parameter here, even when its value is
			// null.
			this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			this.mSQLInterface.ParameterHinzufuegen("@UPropertyValueCode", pDo.UPropertyValueCode);
			this.mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			this.mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			this.mSQLInterface.ParameterHinzufuegen("@UValueShortName", pDo.UValueShortName);

            if (pDo.CustomFields != null)
            {
                foreach (var entry in pDo.CustomFields)
                {
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", entry.Key), entry.Value);
                }
            }
			this.mSQLInterface.SQLBefehlAusfuehren(false);
			
			// Set only after the command has run, so a failed insert leaves both flags as they
			// were.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			
			return pDo;
		}
		
        /// <summary>
        /// Aliases each column as "NCPROPERTYVALUETRAN.&lt;column&gt;", the exact keys FillDOs
        /// reads. The qualifier refers to the FROM alias taken from mTABLE_NAME_CLEAN.
        /// </summary>
        private static string mALLE_SPALTEN = " NCPROPERTYVALUETRAN.\"Code\" AS \"NCPROPERTYVALUETRAN.Code\", NCPROPERTYVALUETRAN.\"Name\" AS \"NCPROPERTYVALUETRAN.Name\", NCPROPERTYVALUETRAN.\"U_PropertyValueCode\" AS \"NCPROPERTYVALUETRAN.U_PropertyValueCode\", NCPROPERTYVALUETRAN.\"U_SysLangCode\" AS \"NCPROPERTYVALUETRAN.U_SysLangCode\", NCPROPERTYVALUETRAN.\"U_Title\" AS \"NCPROPERTYVALUETRAN.U_Title\", NCPROPERTYVALUETRAN.\"U_ValueShortName\" AS \"NCPROPERTYVALUETRAN.U_ValueShortName\"";
		#endregion
	}
}
