/*
 * Reads and writes rows of the manufacturer user table, mapping each row to an NcDoNCMANUFACTURER
 * with Code, Name and optional custom fields. Every operation follows the same path through the
 * single SQL provider passed to the constructor: the statement text is built and assigned to
 * SQLAnweisung, values are attached through ParameterHinzufuegen, then SQLAbfrageAusfuehren runs
 * queries and SQLBefehlAusfuehren runs commands. The select methods build aliased column lists and
 * hand the DataTable to FillDOs. The key-only Update builds a WHERE clause on Code and passes it
 * to the general Update, which writes only the changed fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCMANUFACTURERBase : NcDb
    {
        /// <summary>
        /// Each column is aliased as "NCMANUFACTURER.&lt;column&gt;" because FillDOs reads cells by
        /// exactly these names, so a new column needs both an alias here and a matching read there.
        /// </summary>
        private static string mALLE_SPALTEN = " NCMANUFACTURER.\"Code\" AS \"NCMANUFACTURER.Code\", NCMANUFACTURER.\"Name\" AS \"NCMANUFACTURER.Name\"";
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// The prefix is placed inside the quotes directly in front of the table name, so it
        /// becomes part of the quoted identifier rather than a separate schema part.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCMANUFACTURER";
        /// <summary>
        /// Used as the table alias so that the "NCMANUFACTURER.\"Code\"" references in the column
        /// list resolve.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCMANUFACTURER";
        /// <summary>
        /// Filled lazily by STANDARD_SELECT_STATEMENT; once built, later changes to the prefix or
        /// table name do not reach it.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public NcDbNCMANUFACTURERBase(NiSQLAnbieter pSQLInterface) : base()
        {
            mSQLInterface = pSQLInterface;
        }

        #region Properties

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

        public virtual string TABLE_NAME
        {
            get
            {
                // With the default empty prefix this yields "\"@NCMANUFACTURER\" AS
                // NCMANUFACTURER", which only fits a FROM clause; Update and Insert use the raw
                // fields instead.
                return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                mTABLE_NAME = value;
            }
        }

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
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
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


        #endregion Properties

        #region Methods

        /// <summary>
        /// Runs any caller-supplied query whose columns use the aliases from ALLE_SPALTEN, plus any
        /// custom field columns named in pCustomFields.
        /// </summary>
        public virtual IList<NcDoNCMANUFACTURER> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCMANUFACTURER> Result = new List<NcDoNCMANUFACTURER>();
            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> Item in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(Item.Key, Item.Value);
                }
            }
            DataTable SQLResult = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result from the provider gives an empty list, not null.
            if (SQLResult == null)
            {
                return Result;
            }
            Result = FillDOs(SQLResult, true, false, pCustomFields);
            return Result;
        }

        public virtual IList<NcDoNCMANUFACTURER> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCMANUFACTURER> Result = new List<NcDoNCMANUFACTURER>();
            if (pDataTable == null)
            {
                return Result;
            }
            foreach (DataRow Row in pDataTable.Rows)
            {
                NcDoNCMANUFACTURER Do = new NcDoNCMANUFACTURER();                
                // A DBNull cell turns into an empty string when printed, so both DBNull and empty
                // text leave the property null.
                if (Row["NCMANUFACTURER.Code"] == null || string.IsNullOrEmpty(Row["NCMANUFACTURER.Code"].ToString()))
                {
                    Do.Code = null;
                }
                else
                {
                    Do.Code = NcCastHelper.ConvertTo<string>(Row["NCMANUFACTURER.Code"], string.Empty);
                }
                if (Row["NCMANUFACTURER.Name"] == null || string.IsNullOrEmpty(Row["NCMANUFACTURER.Name"].ToString()))
                {
                    Do.Name = null;
                }
                else
                {
                    Do.Name = NcCastHelper.ConvertTo<string>(Row["NCMANUFACTURER.Name"], string.Empty);
                }
                if (pCustomFields != null)
                {
                    foreach (string CustomField in pCustomFields)
                    {
                        // Each custom field name must match a column name of the result exactly;
                        // the DataRow indexer throws if that column is absent.
                        Do.CustomFields.Add(CustomField, Row[CustomField]);
                    }
                }
                // Rows loaded by Select are flagged as coming from the database and as not
                // modified.
                Do.IsFromDB = pIsFromDB;
                Do.Modified = pModified;
                Result.Add(Do);
            }
            return Result;
        }

        public virtual IList<NcDoNCMANUFACTURER> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Custom columns are added unquoted and without aliases, so for ["U_X"] the text becomes
        /// "SELECT &lt;columns&gt; , NCMANUFACTURER.U_X  FROM ..." and the result column is named
        /// U_X, which FillDOs then reads under that same name.
        /// </summary>
        public virtual IList<NcDoNCMANUFACTURER> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string CustomFieldSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string CustomField in pCustomFields)
                {
                    CustomFieldSelectStatement = string.Format("{0}, NCMANUFACTURER.{1} ", CustomFieldSelectStatement, CustomField);
                }
                CustomFieldSelectStatement = string.Format("{0} FROM {1}", CustomFieldSelectStatement, TABLE_NAME);
                return Select(CustomFieldSelectStatement, null, pCustomFields);
            }
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable SQLResult = mSQLInterface.SQLAbfrageAusfuehren();
            if (SQLResult == null)
            {
                return 0;
            }
            // The count is taken from the first cell of the first row.
            return Convert.ToInt32(SQLResult.Rows[0][0]);
        }

        /// <summary>
        /// Writes the changed columns of pDo, then appends pWhereBedingung verbatim, so the caller
        /// supplies the complete " WHERE ..." text and its parameters.
        /// </summary>
        public virtual NcDoNCMANUFACTURER Update(NcDoNCMANUFACTURER pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // An unmodified object returns without any database call.
            if (!pDo.Modified)
            {
                return pDo;
            }
            // Only fields that differ from the original snapshot are written; without
            // OriginalValues every non-null field counts as changed and is written.
            NcDoNCMANUFACTURER DoOriginal = (NcDoNCMANUFACTURER)pDo.OriginalValues ?? new NcDoNCMANUFACTURER();
            // The prefixed table name is used without the AS alias, since this form is required
            // here instead of the TABLE_NAME property.
            string SQLStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // A null property is never written, so this path cannot set a column to NULL.
            if (pDo.Code != null && !pDo.Code.Equals(DoOriginal.Code))
            {
                SQLStatement = string.Format("{0} \"Code\"=@Code, ", SQLStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(DoOriginal.Name))
            {
                SQLStatement = string.Format("{0} \"Name\"=@Name, ", SQLStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            // Custom fields are written on every update whether or not they changed.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> Field in pDo.CustomFields)
                {
                    SQLStatement = string.Format("{0} {1}=@{1}, ", SQLStatement, Field.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", Field.Key), Field.Value);
                }
            }
            // When no SET clause was appended there is no ", " in the text, LastIndexOf returns
            // -1, and the object is returned with Modified still true.
            if (SQLStatement.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }
            // Removes the trailing ", " left by the last SET clause.
            SQLStatement = SQLStatement.Substring(0, SQLStatement.LastIndexOf(", "));
            SQLStatement = string.Format("{0} {1}", SQLStatement, pWhereBedingung);
            mSQLInterface.SQLAnweisung = SQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> Item in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(Item.Key, Item.Value);
                }
            }
            // The boolean result of the command is not checked; Modified is cleared either way.
            mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.Modified = false;
            return pDo;
        }

        public virtual NcDoNCMANUFACTURER Update(NcDoNCMANUFACTURER pDo)
        {
            string Where = " WHERE ";
            IDictionary<string, object> Parameters = new Dictionary<string, object>();
            NcDoNCMANUFACTURER DoToCreateKey;
            // The key is taken from the original snapshot so a changed Code still finds the stored
            // row: original Code "A" and new Code "B" give SET "Code"=@Code with the value "B" and
            // WHERE "Code"=@KeyCode with the value "A".
            if (pDo.OriginalValues == null)
            {
                DoToCreateKey = pDo;
            }
            else
            {
                DoToCreateKey = (NcDoNCMANUFACTURER)pDo.OriginalValues;
            }
            Where = string.Format("{0} \"Code\"=@KeyCode AND ", Where);
            Parameters.Add("@KeyCode", DoToCreateKey.Code);
            // The trailing "AND " is cut so the one-key pattern reads " WHERE  \"Code\"=@KeyCode ".
            Where = Where.Substring(0, Where.LastIndexOf("AND "));
            return Update(pDo, Where, Parameters);
        }

        public virtual NcDoNCMANUFACTURER Insert(NcDoNCMANUFACTURER pDo)
        {
            // Code and Name are always listed and always get parameters, even when null, followed
            // by the custom fields in the same order as their parameters.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            mSQLInterface.SQLAnweisung = string.Format("{0} ( {1}, {2} ", mSQLInterface.SQLAnweisung, "\"Code\"", "\"Name\"");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> Field in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, Field.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> Field in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, Field.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // Parameters are added after the full statement text is in place.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> Field in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", Field.Key), Field.Value);
                }
            }            
            // When the command fails, null is returned and pDo keeps its IsFromDB and Modified
            // flags.
            if (!mSQLInterface.SQLBefehlAusfuehren(false))
            {
                return null;
            }
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }

        #endregion Methods
    }
}
