/*
 * Reads and writes rows of the NCMIGRATIONCONFIG user table through an NiSQLAnbieter, turning
 * result rows into NcDoNCMIGRATIONCONFIG objects and back. Every query follows the same pattern:
 * set SQLAnweisung on the shared provider, add parameters, then call SQLAbfrageAusfuehren or
 * SQLBefehlAusfuehren. So the provider works on one statement at a time. Select either builds or
 * receives the SQL and passes the DataTable to FillDOs, which maps the aliased columns from
 * ALLE_SPALTEN onto entity properties. Update writes only standard columns that differ from
 * OriginalValues and finds the row by the old Code, while Insert writes every column plus any
 * custom fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Each instance keeps one provider for its whole life, and every method writes its statement
    /// and parameters into that provider.
    /// </summary>
    public class NcDbNCMIGRATIONCONFIGBase : NcDb
    {
 

//Constructors


	    NiSQLAnbieter mSQLInterface; 
        public NcDbNCMIGRATIONCONFIGBase(NiSQLAnbieter pSQLInterface)
        {
			mSQLInterface = pSQLInterface;
        }


//Attributes
		private string mTABLE_NAME_PREFIX = "";
		/// <summary>
		/// Raw table name including its leading @; it is quoted and prefixed wherever it is used in
		/// SQL.
		/// </summary>
		private string mTABLE_NAME = "@NCMIGRATIONCONFIG";
		/// <summary>
		/// Alias used in the FROM clause; ALLE_SPALTEN qualifies every column with it, and changing
		/// TABLE_NAME does not change it.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "NCMIGRATIONCONFIG";
		/// <summary>
		/// Cache for STANDARD_SELECT_STATEMENT, which stays empty until the first read.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT=String.Empty;
        public virtual string TABLE_NAME_PREFIX
        {
            get
            {
                return mTABLE_NAME_PREFIX;
            }
            set
            {
                mTABLE_NAME_PREFIX=value;
            }
        }
        public virtual string TABLE_NAME
        {
            get
            {
                // For example, prefix "X" gives "X@NCMIGRATIONCONFIG" in double quotes followed by
                // AS NCMIGRATIONCONFIG, which is ready for a FROM clause.
                return $"\"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" AS {mTABLE_NAME_CLEAN}";
            }
            set
            {
                // Stores the bare name, and the getter wraps it again, so reading the property
                // back gives the quoted, aliased form rather than the value that was set.
                mTABLE_NAME=value;
            }
        }

        /// <summary>
        /// Each column is aliased as table.column so that FillDOs can look it up by that exact
        /// name; a column added here needs a matching read in FillDOs.
        /// </summary>
        private static string mALLE_SPALTEN = $" NCMIGRATIONCONFIG.\"Code\" AS \"NCMIGRATIONCONFIG.Code\", NCMIGRATIONCONFIG.\"Name\" AS \"NCMIGRATIONCONFIG.Name\", NCMIGRATIONCONFIG.\"U_MigrationCode\" AS \"NCMIGRATIONCONFIG.U_MigrationCode\", NCMIGRATIONCONFIG.\"U_DataType\" AS \"NCMIGRATIONCONFIG.U_DataType\", NCMIGRATIONCONFIG.\"U_Property\" AS \"NCMIGRATIONCONFIG.U_Property\", NCMIGRATIONCONFIG.\"U_Value\" AS \"NCMIGRATIONCONFIG.U_Value\"";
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
                // Built once, on the first read, from the prefix and table name at that moment;
                // later changes to TABLE_NAME_PREFIX or TABLE_NAME do not reach it.
                if(string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME}";
                }

                return mSTANDARD_SELECT_STATEMENT;
            }            
        }

        public virtual NiSQLAnbieter SQLInterface
        {
            get
            {
                return mSQLInterface;
            }
        }


        public virtual IList<NcDoNCMIGRATIONCONFIG> Select(string pSQLStatement, Dictionary<string,object> pParameter, IList<string> pCustomFields)
        {
              IList<NcDoNCMIGRATIONCONFIG> results = new List<NcDoNCMIGRATIONCONFIG>();
              // The statement is set first and the caller's parameters are added afterwards, then
              // the query runs on the same provider.
              mSQLInterface.SQLAnweisung = pSQLStatement;
                                       
              if(pParameter!=null)
              {
                  foreach(var parameter in pParameter)
                  {
                  
                      mSQLInterface.ParameterHinzufuegen(parameter.Key,parameter.Value);
                  }
              }
                       
              DataTable selectResults = mSQLInterface.SQLAbfrageAusfuehren();                        
              // A null DataTable gives an empty list, never null.
              if(selectResults==null)
              {
                  return results;
              }                    
              results = FillDOs(selectResults, true, false, pCustomFields);                                  
              
              return results;
        }

        public virtual IList<NcDoNCMIGRATIONCONFIG> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCMIGRATIONCONFIG> results = new List<NcDoNCMIGRATIONCONFIG>();
            if(pDataTable == null)
            {   
                return results;
            }
            foreach(DataRow dr in pDataTable.Rows)
            {
                NcDoNCMIGRATIONCONFIG entity = new NcDoNCMIGRATIONCONFIG();
                // DBNull.Value.ToString() returns an empty string, so both database NULL and empty
                // text become null on the entity; only non-empty values are converted.
                if(dr["NCMIGRATIONCONFIG.Code"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.Code"].ToString()))
                {
                    entity.Code=null;
                }
                else
                {
                    entity.Code=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.Code"], string.Empty);
                }
                if(dr["NCMIGRATIONCONFIG.Name"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.Name"].ToString()))
                {
                    entity.Name=null;
                }
                else
                {
                    entity.Name=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.Name"], string.Empty);
                }
                if(dr["NCMIGRATIONCONFIG.U_MigrationCode"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.U_MigrationCode"].ToString()))
                {
                    entity.UMigrationCode=null;
                }
                else
                {
                    entity.UMigrationCode=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.U_MigrationCode"], string.Empty);
                }
                if(dr["NCMIGRATIONCONFIG.U_DataType"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.U_DataType"].ToString()))
                {
                    entity.UDataType=null;
                }
                else
                {
                    entity.UDataType=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.U_DataType"], string.Empty);
                }
                if(dr["NCMIGRATIONCONFIG.U_Property"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.U_Property"].ToString()))
                {
                    entity.UProperty=null;
                }
                else
                {
                    entity.UProperty=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.U_Property"], string.Empty);
                }
                if(dr["NCMIGRATIONCONFIG.U_Value"]==null || string.IsNullOrEmpty(dr["NCMIGRATIONCONFIG.U_Value"].ToString()))
                {
                    entity.UValue=null;
                }
                else
                {
                    entity.UValue=Framework.General.Helper.NcCastHelper.ConvertTo<string>(dr["NCMIGRATIONCONFIG.U_Value"], string.Empty);
                }
                if(pCustomFields!=null)
                {
                   foreach(var customField in pCustomFields)
                   {
                       // Custom field values are copied unconverted under the name the caller
                       // passed, so the DataTable must contain a column with exactly that name.
                       entity.CustomFields.Add(customField,dr[customField]);
                   }
                }

                // The flags come from the caller; Select passes true and false, which marks loaded
                // rows as stored and unchanged.
                entity.IsFromDB = pIsFromDB;
                entity.Modified = pModified;
                results.Add(entity);
            }
            return results;
        }

        public virtual IList<NcDoNCMIGRATIONCONFIG> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);               
        }

        public virtual IList<NcDoNCMIGRATIONCONFIG> Select(IList<string> pCustomFields)
        {
            if(pCustomFields!=null)
            {
                // Custom fields are appended after the standard columns, qualified with the table
                // alias and given no column alias; for example ["U_X"] gives SELECT ... ,
                // NCMIGRATIONCONFIG.U_X FROM ...
                string sSQLStatement = $"SELECT {ALLE_SPALTEN} ";
                foreach(var customField in pCustomFields)
                {
                    sSQLStatement = $"{sSQLStatement}, NCMIGRATIONCONFIG.{customField} ";
                }

                sSQLStatement = $"{sSQLStatement} FROM {TABLE_NAME}";
                return Select(sSQLStatement, null, pCustomFields);               
                
            }
            
            
            // With null custom fields this is the same as Select().
            return Select(STANDARD_SELECT_STATEMENT, null, null);               
        }

        public virtual int SelectCount()
        {
            // Counts every row; the Anzahl alias is never read back, because the value is taken by
            // position.
            mSQLInterface.SQLAnweisung = $"SELECT COUNT(*) AS Anzahl FROM {TABLE_NAME} ";            
            DataTable countResults = mSQLInterface.SQLAbfrageAusfuehren();                       
            if(countResults==null)
            {
                return 0;
            }
            else
            {   
                // The count is the first cell of the first row.
                return Convert.ToInt32(countResults.Rows[0][0]);   
            }
        }
                

        public virtual NcDoNCMIGRATIONCONFIG Update(NcDoNCMIGRATIONCONFIG pDo, string pWhereBedingung, IDictionary<string,object> pParameter )
        {
            // An unmodified entity is returned at once and no SQL runs.
            if(!pDo.Modified)
            {
                return pDo;
            }
            
            // Without OriginalValues the entity itself acts as the original, so no column counts
            // as changed.
            NcDoNCMIGRATIONCONFIG oldDo = (NcDoNCMIGRATIONCONFIG)pDo.OriginalValues ?? pDo;
            
            // Uses the prefixed table name without alias, unlike TABLE_NAME.
            string sSQLAnweisung = $"UPDATE \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" SET ";
            
            // A property is written only when it is non-null and differs from the original, so
            // setting a property to null never clears its column. Code is bound as @NewCode so it
            // cannot clash with @Code, which Update(pDo) uses in the WHERE clause for the old key.
            if(pDo.Code!=null && !pDo.Code.Equals(oldDo.Code))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"Code\"=@NewCode, ";
                mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
            }
            if(pDo.Name!=null && !pDo.Name.Equals(oldDo.Name))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"Name\"=@Name, ";
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if(pDo.UMigrationCode!=null && !pDo.UMigrationCode.Equals(oldDo.UMigrationCode))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"U_MigrationCode\"=@UMigrationCode, ";
                mSQLInterface.ParameterHinzufuegen("@UMigrationCode", pDo.UMigrationCode);
            }
            if(pDo.UDataType!=null && !pDo.UDataType.Equals(oldDo.UDataType))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"U_DataType\"=@UDataType, ";
                mSQLInterface.ParameterHinzufuegen("@UDataType", pDo.UDataType);
            }
            if(pDo.UProperty!=null && !pDo.UProperty.Equals(oldDo.UProperty))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"U_Property\"=@UProperty, ";
                mSQLInterface.ParameterHinzufuegen("@UProperty", pDo.UProperty);
            }
            if(pDo.UValue!=null && !pDo.UValue.Equals(oldDo.UValue))
            {
                sSQLAnweisung = $"{sSQLAnweisung} \"U_Value\"=@UValue, ";
                mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
            }

            // Custom fields are always written, whether they changed or not, and each key goes
            // into the SQL unchanged as both the column name and the parameter name.
            if(pDo.CustomFields!=null)
            {
                foreach(var customField in pDo.CustomFields)
                {
                    sSQLAnweisung = $"{sSQLAnweisung} {customField.Key}=@{customField.Key}, ";
                    mSQLInterface.ParameterHinzufuegen($"@{customField.Key}", customField.Value);
                }
            }

            // No ", " means no SET item was added; the entity is returned with Modified still
            // true, and no statement runs.
            if(sSQLAnweisung.LastIndexOf(", ")<=0)
            {
                return pDo;
            }
            
            // Cuts off the trailing ", " after the last SET item; for example ..."Name"=@Name,
            // becomes ..."Name"=@Name before the WHERE text is appended.
            sSQLAnweisung = sSQLAnweisung.Substring(0 ,sSQLAnweisung.LastIndexOf(", "));
            // pWhereBedingung is appended unchanged, so it must contain the WHERE keyword itself.
            sSQLAnweisung = $"{sSQLAnweisung} {pWhereBedingung}";
            
            mSQLInterface.SQLAnweisung = sSQLAnweisung;
            if(pParameter!=null)
            {
                // The WHERE parameters are added to the SET parameters already placed on the
                // provider above.
                foreach(var parameter in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(parameter.Key, parameter.Value);
                }
            }
            
            mSQLInterface.SQLBefehlAusfuehren();
            // Modified is cleared only after the command has run; if the command throws, the
            // entity stays marked as modified.
            pDo.Modified = false;
            return pDo;
        }

        public virtual NcDoNCMIGRATIONCONFIG Update(NcDoNCMIGRATIONCONFIG pDo)
        {
            string sWhere = " WHERE ";
            IDictionary<string,object> parameter = new Dictionary<string,object>();
            
            NcDoNCMIGRATIONCONFIG oldDo = null;
            // The key comes from OriginalValues when present, so a changed Code updates the row
            // that is stored under the old code.
            if(pDo.OriginalValues == null)
            {
                oldDo = pDo;            
            } 
            else 
            {   
                oldDo = (NcDoNCMIGRATIONCONFIG)pDo.OriginalValues;
            }
            
            sWhere = $"{sWhere} \"Code\"=@Code AND ";
            parameter.Add("@Code",oldDo.Code);
            
            // Drops the trailing AND, which leaves " WHERE  "Code"=@Code " as the condition.
            sWhere = sWhere.Substring(0, sWhere.LastIndexOf("AND "));
            
            return Update(pDo, sWhere, parameter);
        }

        public virtual NcDoNCMIGRATIONCONFIG Insert(NcDoNCMIGRATIONCONFIG pDo)
        {
            // The column list and the value list follow the same custom-field order, so the nth
            // column lines up with the nth parameter.
            mSQLInterface.SQLAnweisung = $"INSERT INTO \"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" (  \"Code\", \"Name\", \"U_MigrationCode\", \"U_DataType\", \"U_Property\", \"U_Value\" ";
            if(pDo.CustomFields!=null)
            {
                foreach(var customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, {customField.Key}";
                }
            }
             mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";
            mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung} Values ( @Code, @Name, @UMigrationCode, @UDataType, @UProperty, @UValue";
            if(pDo.CustomFields!=null)
            {
                foreach(var customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, @{customField.Key}";
                }
            }
             mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";

// All six standard values are bound, null ones included, unlike Update, which skips null
// properties.
mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
mSQLInterface.ParameterHinzufuegen("@UMigrationCode", pDo.UMigrationCode);
mSQLInterface.ParameterHinzufuegen("@UDataType", pDo.UDataType);
mSQLInterface.ParameterHinzufuegen("@UProperty", pDo.UProperty);
mSQLInterface.ParameterHinzufuegen("@UValue", pDo.UValue);
if(pDo.CustomFields!=null)
{
    foreach(var customField in pDo.CustomFields)
    {
        mSQLInterface.ParameterHinzufuegen($"@{customField.Key}", customField.Value);
    }
}

            mSQLInterface.SQLBefehlAusfuehren();
            // Marks the entity as stored and unchanged, so an Update that follows with no changes
            // does nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }
    }


}
