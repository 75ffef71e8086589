/*
 * Reads and writes rows of the OMRC table through one NiSQLAnbieter provider, which holds the SQL
 * text and its parameters between calls. NcDbOMRCBase builds SELECT, COUNT, UPDATE and INSERT
 * statements, sets them on that provider, adds named parameters and runs them. Result rows come
 * back with columns aliased "OMRC.<name>", and FillDOs turns each row into an NcDoOMRC with its
 * IsFromDB and Modified flags set. NcDbOMRC adds a lookup by FirmCode and an ordered, paginated
 * read of all rows. Because the provider is shared, each statement and its parameters must be set
 * before the matching execute call.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOMRC : NcDbOMRCBase
    {
        public NcDbOMRC(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        /// <summary>
        /// Returns null for a FirmCode of zero or below without querying, so GetByFirmCode(0) gives
        /// null. Otherwise it returns the first mapped row, or null when none matches.
        /// </summary>
        public NcDoOMRC GetByFirmCode(Int32 pFirmCode)
        {
            if (pFirmCode <= 0)
            {
                return null;
            }
            SQLInterface.SQLAnweisung = string.Format("{0} WHERE \"FirmCode\" = @FirmCode", STANDARD_SELECT_STATEMENT);
            SQLInterface.ParameterHinzufuegen("@FirmCode", pFirmCode);
            DataTable lDatatable = SQLInterface.SQLAbfrageAusfuehren();
            // Rows are flagged as loaded from the database and unmodified, and no custom fields
            // are read.
            IList<NcDoOMRC> lList = FillDOs(lDatatable, true, false, null);
            if (lList.Count == 0)
            {
                return null;
            }
            return lList[0];
        }

        public IList<NcDoOMRC> GetAllPaginated()
        {
            // ORDER BY FirmCode gives the rows a fixed sequence for NcDBHelper.PaginatedSQLQuery,
            // which is also passed 500. The helper's result goes through the same mapping as a
            // plain Select.
            DataTable lDatatable = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"FirmCode\"", null, 500);
            return FillDOs(lDatatable, true, false, null);
        }
    }

    public class NcDbOMRCBase : NcDb
    {
        /// <summary>
        /// The prefix starts empty, and both the stored and the clean table names are "OMRC". The
        /// cached select statement starts empty and is built on first use.
        /// </summary>
        private NiSQLAnbieter mSQLInterface; string mTABLE_NAME_PREFIX = ""; string mTABLE_NAME = "OMRC"; string mTABLE_NAME_CLEAN = "OMRC";string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public NcDbOMRCBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        public virtual string TABLE_NAME
        {
            // Quotes the prefixed name and aliases it with the clean name. With prefix "X" this
            // gives "\"XOMRC\" AS OMRC", so ALLE_SPALTEN can keep referring to OMRC.<column>
            // whatever the prefix. Note that the setter changes only the stored name, not the
            // alias.
            get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Each alias "OMRC.&lt;name&gt;" is exactly the key FillDOs reads from a row, so columns
        /// added here need a matching read there.
        /// </summary>
        static string mALLE_SPALTEN = " OMRC.\"FirmCode\" AS \"OMRC.FirmCode\", OMRC.\"FirmName\" AS \"OMRC.FirmName\", OMRC.\"DataSource\" AS \"OMRC.DataSource\", OMRC.\"UserSign\" AS \"OMRC.UserSign\"";

        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // The statement is built once and cached. A prefix or table name set after the
                // first read of this property does not reach it.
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

        /// <summary>
        /// Sets the given SQL, adds every parameter pair, then executes. A null DataTable yields an
        /// empty list rather than null.
        /// </summary>
        public virtual IList<NcDoOMRC> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoOMRC> lList = new List<NcDoOMRC>();

            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lPair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lPair.Key, lPair.Value);
                }
            }

            DataTable lDatatable = mSQLInterface.SQLAbfrageAusfuehren();

            if (lDatatable == null)
            {
                return lList;
            }

            lList = FillDOs(lDatatable, true, false, pCustomFields);

            return lList;
        }

        public virtual IList<NcDoOMRC> FillDOs(DataTable pDataTable, Boolean pIsFromDB, Boolean pModified, IList<string> pCustomFields)
        {
            IList<NcDoOMRC> lList = new List<NcDoOMRC>();

            if (pDataTable == null)
            {
                return lList;
            }

            foreach (DataRow lRow in pDataTable.Rows)
            {
                NcDoOMRC lDo = new NcDoOMRC();
                            // Both a null cell and DBNull (whose ToString() is empty) map to a
                            // null FirmCode.
                            if (lRow["OMRC.FirmCode"] == null
                                || string.IsNullOrEmpty(lRow["OMRC.FirmCode"].ToString()))
								{
                    lDo.FirmCode = null;
                }
                else
                {
                    // The value is parsed as a double with en-GB number format and then converted
                    // to Int32. For example, "12.0" becomes 12.0 and then 12. Convert.ToInt32
                    // rounds a fraction to the nearest integer, with halves going to even, so 2.5
                    // gives 2.
                    lDo.FirmCode = Convert.ToInt32(Convert.ToDouble(lRow["OMRC.FirmCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (lRow["OMRC.FirmName"] == null
                    || string.IsNullOrEmpty(lRow["OMRC.FirmName"].ToString()))
                {
                    lDo.FirmName = null;
                }
                else
                {
                    // Empty or DBNull text has already become null above, so only non-empty values
                    // reach the cast helper.
                    lDo.FirmName = NcCastHelper.ConvertTo<String>(lRow["OMRC.FirmName"], String.Empty);
                }

                if (lRow["OMRC.DataSource"] == null
                    || string.IsNullOrEmpty(lRow["OMRC.DataSource"].ToString()))
                {
                    lDo.DataSource = null;
                }
                else
                {
                    lDo.DataSource = NcCastHelper.ConvertTo<String>(lRow["OMRC.DataSource"], String.Empty);
                }

                            if (lRow["OMRC.UserSign"] == null
                                || string.IsNullOrEmpty(lRow["OMRC.UserSign"].ToString()))
								{
                    lDo.UserSign = null;
                }
                else
                {
                    lDo.UserSign = Convert.ToInt32(Convert.ToDouble(lRow["OMRC.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

 				// Custom columns are copied as raw values under their own names. Each name must
 				// exist as a column in the result, or the DataRow indexer throws.
 				if (pCustomFields != null)
                {
                    foreach (string lCustomFieldName in pCustomFields)
                    {
                        lDo.CustomFields.Add(lCustomFieldName, lRow[lCustomFieldName]);
                    }
                }
                // Both flags come from the caller, so the same mapping serves rows read from the
                // database and rows built elsewhere.
                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;

                lList.Add(lDo);
            }

            return lList;
        }

        public virtual IList<NcDoOMRC> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual IList<NcDoOMRC> Select(IList<string> pCustomFields)
        {
            // With custom fields, this builds the column list and appends OMRC.<field> for each
            // one. For ["U_A"], that gives "SELECT <all columns> , OMRC.U_A  FROM OMRC". The FROM
            // clause names plain OMRC instead of TABLE_NAME, so TABLE_NAME_PREFIX has no effect on
            // this query.
            if (pCustomFields != null)
            {
                string lSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
            	foreach (string lCustomFieldName in pCustomFields)
            	{
            	    lSQLStatement = string.Format("{0}, OMRC.{1} ", lSQLStatement, lCustomFieldName);
				}
				lSQLStatement = string.Format("{0} FROM OMRC", lSQLStatement);  
                return Select(lSQLStatement, null, pCustomFields);
            }
            else
            {
               return Select(STANDARD_SELECT_STATEMENT, null, null);
            } 
}

        /// <summary>
        /// Returns 0 when the provider returns no table. Otherwise it returns the first cell of the
        /// first row, which is the count.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable lDatatable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lDatatable == null)
            {
                return 0;
            }
            return Convert.ToInt32(lDatatable.Rows[0][0]);
        }

        /// <summary>
        /// An unmodified object is returned as is, without any SQL being run. Otherwise only
        /// changed non-null columns and all custom fields go into SET, and the caller's WHERE text
        /// and its parameters are appended.
        /// </summary>
        public virtual NcDoOMRC Update(NcDoOMRC pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without OriginalValues every non-null field counts as changed and is written; each
            // column is written only when it is non-null and differs from it.
            NcDoOMRC lOriginalDo = (NcDoOMRC)pDo.OriginalValues ?? new NcDoOMRC();

            // The target is the quoted prefixed name without an alias, so the column names in SET
            // stay unqualified.
            string lSQLStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
                         if (pDo.FirmCode != null)
                {
                    if (!pDo.FirmCode.Equals(lOriginalDo.FirmCode))
                    {
                        lSQLStatement = string.Format("{0} \"FirmCode\"=@FirmCode, ", lSQLStatement, pDo.FirmCode);
                        mSQLInterface.ParameterHinzufuegen("@FirmCode", pDo.FirmCode);
                    }
                }

                if (pDo.FirmName != null)
                {
                    if (!pDo.FirmName.Equals(lOriginalDo.FirmName))
                    {
                        lSQLStatement = string.Format("{0} \"FirmName\"=@FirmName, ", lSQLStatement, pDo.FirmName);
                        mSQLInterface.ParameterHinzufuegen("@FirmName", pDo.FirmName);
                    }
                }

                if (pDo.DataSource != null)
                {
                    if (!pDo.DataSource.Equals(lOriginalDo.DataSource))
                    {
                        lSQLStatement = string.Format("{0} \"DataSource\"=@DataSource, ", lSQLStatement, pDo.DataSource);
                        mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
                    }
                }

                         if (pDo.UserSign != null)
                {
                    if (!pDo.UserSign.Equals(lOriginalDo.UserSign))
                    {
                        lSQLStatement = string.Format("{0} \"UserSign\"=@UserSign, ", lSQLStatement, pDo.UserSign);
                        mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
                    }
                }


            // Custom fields are not compared with any original values; every entry is written and
            // bound as @<key>.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lPair in pDo.CustomFields)
                {
                    lSQLStatement = string.Format("{0} {1}=@{1}, ", lSQLStatement, lPair.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lPair.Key), lPair.Value);
                }
            }

            // When no column was added, no ", " follows the UPDATE text. The method then returns
            // without executing anything, and Modified stays true.
            if (lSQLStatement.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }
            // Cuts off the trailing ", " of the last assignment before the WHERE text is added.
            lSQLStatement = lSQLStatement.Substring(0, lSQLStatement.LastIndexOf(", "));
            lSQLStatement = string.Format("{0} {1}", lSQLStatement, pWhereBedingung);
            mSQLInterface.SQLAnweisung = lSQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lPair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lPair.Key, lPair.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);
            // Modified is cleared only after the command has run.
            pDo.Modified = false;
            return pDo;
        }

        public virtual NcDoOMRC Update(NcDoOMRC pDo)
        {
            string lWhereString = " WHERE ";
            IDictionary<string, object> lParaMap = new Dictionary<string, object>();
            NcDoOMRC lOriginalDo = null;
            if (pDo.OriginalValues == null)
            {
                lOriginalDo = pDo;
            }
            else
            {
                lOriginalDo = (NcDoOMRC)pDo.OriginalValues;
            }
			
			            lWhereString = string.Format("{0} \"FirmCode\"=@OrigFirmCode AND ", lWhereString);
            lParaMap.Add("@OrigFirmCode", lOriginalDo.FirmCode);
            lWhereString = lWhereString.Substring(0, lWhereString.LastIndexOf("AND "));
            return Update(pDo, lWhereString, lParaMap);
        }

        public virtual NcDoOMRC Insert(NcDoOMRC pDo)
        {
            // The INSERT uses the prefixed table name; the custom columns are added in the same
            // dictionary order in both lists so names and values line up.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO {0} (  FirmCode, FirmName, DataSource, UserSign ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lPair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lPair.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @FirmCode, @FirmName, @DataSource, @UserSign");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lPair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lPair.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            // All four base parameters are always bound, including null ones, because the VALUES
            // list always names them.
            mSQLInterface.ParameterHinzufuegen("@FirmCode", pDo.FirmCode);
            mSQLInterface.ParameterHinzufuegen("@FirmName", pDo.FirmName);
            mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lPair in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lPair.Key), lPair.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);
            // After the insert, the object counts as stored and unchanged, so a later Update with
            // no edits does nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }

    }
}
