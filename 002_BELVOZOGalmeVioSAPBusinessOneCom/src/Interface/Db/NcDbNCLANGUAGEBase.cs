/*
 * Maps rows of the NCLANGUAGE user table to NcDoNCLANGUAGE objects and writes them back through a
 * single NiSQLAnbieter held for the object's lifetime. Reads build a SELECT from ALLE_SPALTEN and
 * TABLE_NAME, run it, and pass the DataTable to FillDOs, which reads columns by their
 * "NCLANGUAGE.<column>" aliases. Writes assemble UPDATE or INSERT text step by step and add each
 * parameter to the provider before executing. Each operation follows the same order on the shared
 * provider: set SQLAnweisung, add parameters, then run the query or command.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

    public class NcDbNCLANGUAGEBase : NcDb
    {
        /// <summary>
        /// Shared by every read and write, so statement text and parameters for one operation are
        /// set on this single object before it executes.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCLANGUAGE";
        private string mTABLE_NAME_CLEAN = @"NCLANGUAGE";
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;
        /// <summary>
        /// Every column gets an alias of the form "NCLANGUAGE.&lt;column&gt;", which is the exact
        /// key FillDOs uses to read each DataRow.
        /// </summary>
        private static string mALLE_SPALTEN = " NCLANGUAGE.\"Code\" AS \"NCLANGUAGE.Code\", NCLANGUAGE.\"Name\" AS \"NCLANGUAGE.Name\", NCLANGUAGE.\"U_PlatformCode\" AS \"NCLANGUAGE.U_PlatformCode\", NCLANGUAGE.\"U_SysLangCode\" AS \"NCLANGUAGE.U_SysLangCode\"";

        public NcDbNCLANGUAGEBase(NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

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
                // With an empty prefix this yields "\"@NCLANGUAGE\" AS NCLANGUAGE"; with prefix
                // "X" it yields "\"X@NCLANGUAGE\" AS NCLANGUAGE". The setter replaces only the
                // unprefixed name.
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
                // Built once on the first read and cached, so later changes to TABLE_NAME_PREFIX
                // or TABLE_NAME do not alter it.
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

        public virtual IList<NcDoNCLANGUAGE> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCLANGUAGE> lDos = new List<NcDoNCLANGUAGE>();
            mSQLInterface.SQLAnweisung = pSQLStatement;
            // Parameters are added to the provider before execution; a null dictionary means the
            // statement runs without any.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lParameter in pParameter)
                {
                   mSQLInterface.ParameterHinzufuegen(lParameter.Key, lParameter.Value);
                }
            }

            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result from the provider yields an empty list rather than null.
            if (lDataTable == null)
            {
                return lDos;
            }

            // Rows loaded here are marked as coming from the database and unmodified.
            lDos = FillDOs(lDataTable, true, false, pCustomFields);
            return lDos;
        }

        public virtual IList<NcDoNCLANGUAGE> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCLANGUAGE> lDos = new List<NcDoNCLANGUAGE>();
            if (pDataTable == null)
            {
                return lDos;
            }

            // Each row becomes one new data object; the flags passed in are stamped on every
            // object.
            foreach (DataRow lDataRow in pDataTable.Rows)
            {
                NcDoNCLANGUAGE lDo = new NcDoNCLANGUAGE();
                // DBNull converts to an empty string through ToString, so both database NULL and
                // "" end up as a null property.
                if (lDataRow["NCLANGUAGE.Code"] == null || string.IsNullOrEmpty(lDataRow["NCLANGUAGE.Code"].ToString()))
                {
                    lDo.Code = null;
                }
                else
                {
                    lDo.Code = NcCastHelper.ConvertTo<string>(lDataRow["NCLANGUAGE.Code"], string.Empty);
                }

                if (lDataRow["NCLANGUAGE.Name"] == null || string.IsNullOrEmpty(lDataRow["NCLANGUAGE.Name"].ToString()))
                {
                    lDo.Name = null;
                }
                else
                {
                    lDo.Name = NcCastHelper.ConvertTo<string>(lDataRow["NCLANGUAGE.Name"], string.Empty);
                }

                if (lDataRow["NCLANGUAGE.U_PlatformCode"] == null || string.IsNullOrEmpty(lDataRow["NCLANGUAGE.U_PlatformCode"].ToString()))
                {
                    lDo.UPlatformCode = null;
                }
                else
                {
                    lDo.UPlatformCode = NcCastHelper.ConvertTo<string>(lDataRow["NCLANGUAGE.U_PlatformCode"], string.Empty);
                }

                if (lDataRow["NCLANGUAGE.U_SysLangCode"] == null || string.IsNullOrEmpty(lDataRow["NCLANGUAGE.U_SysLangCode"].ToString()))
                {
                    lDo.USysLangCode = null;
                }
                else
                {
                    // The value goes through double with en-GB number formatting before becoming
                    // an int, so a string "3.0" is read with '.' as the decimal separator and
                    // gives 3.
                    lDo.USysLangCode = Convert.ToInt32(Convert.ToDouble(lDataRow["NCLANGUAGE.U_SysLangCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (pCustomFields != null)
                {
                    foreach (string lCustomField in pCustomFields)
                    {
                        // Custom values are read from the row by the field name exactly as given,
                        // so the result set must contain a column with that name.
                        lDo.CustomFields.Add(lCustomField, lDataRow[lCustomField]);
                    }
                }

                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;
                lDos.Add(lDo);
            }

            return lDos;
        }

        public virtual IList<NcDoNCLANGUAGE> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual IList<NcDoNCLANGUAGE> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // For fields ["U_X"] the result is "SELECT <all columns> , NCLANGUAGE.U_X  FROM
                // \"@NCLANGUAGE\" AS NCLANGUAGE"; the same field list is then used by FillDOs to
                // read the values.
                string lSQLStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string lCustomField in pCustomFields)
                {
                    lSQLStatement = string.Format("{0}, NCLANGUAGE.{1} ", lSQLStatement, lCustomField);
                }

                lSQLStatement = string.Format("{0} FROM {1}", lSQLStatement, TABLE_NAME);
                return Select(lSQLStatement, null, pCustomFields);
            }
            else
            {
                return Select(STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            // Returns 0 when the provider gives no table; otherwise the first cell of the first
            // row holds the count.
            if (lDataTable == null)
            {
                return 0;
            }

            return Convert.ToInt32(lDataTable.Rows[0][0]);
        }

        public virtual NcDoNCLANGUAGE Update(NcDoNCLANGUAGE pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // Objects not flagged as modified are returned as they are, without any database call.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // With no stored original values, a blank object with null properties is compared
            // against, so every non-null property counts as changed.
            NcDoNCLANGUAGE lDoOriginalValues = (NcDoNCLANGUAGE)pDo.OriginalValues ?? new NcDoNCLANGUAGE();
            string lSQLAnweisung = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Only non-null values that differ from the original are written, so a property set to
            // null is left out of the SET list rather than cleared.
            if (pDo.Code != null && !pDo.Code.Equals(lDoOriginalValues.Code))
            {
                lSQLAnweisung = string.Format("{0} \"Code\"=@NewCode, ", lSQLAnweisung, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
            }

            if (pDo.Name != null && !pDo.Name.Equals(lDoOriginalValues.Name))
            {
                lSQLAnweisung = string.Format("{0} \"Name\"=@Name, ", lSQLAnweisung, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }

            if (pDo.UPlatformCode != null && !pDo.UPlatformCode.Equals(lDoOriginalValues.UPlatformCode))
            {
                lSQLAnweisung = string.Format("{0} \"U_PlatformCode\"=@UPlatformCode, ", lSQLAnweisung, pDo.UPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UPlatformCode", pDo.UPlatformCode);
            }

            if (pDo.USysLangCode.HasValue)
            {
                if (!pDo.USysLangCode.Equals(lDoOriginalValues.USysLangCode))
                {
                    lSQLAnweisung = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", lSQLAnweisung, pDo.USysLangCode);
                    mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
                }
            }

            // Custom fields are always appended to the SET list, whether or not their values
            // changed.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    lSQLAnweisung = string.Format("{0} {1}=@{1}, ", lSQLAnweisung, lCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }

            // If no column was appended the text contains no ", ", so the method returns without
            // running a command and leaves Modified as it is.
            if (lSQLAnweisung.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }

            // Drops the trailing ", ": "UPDATE \"@NCLANGUAGE\" SET  \"Name\"=@Name, " becomes "...
            // \"Name\"=@Name", and the WHERE text is then appended.
            lSQLAnweisung = lSQLAnweisung.Substring(0, lSQLAnweisung.LastIndexOf(", "));
            lSQLAnweisung = string.Format("{0} {1}", lSQLAnweisung, pWhereBedingung);
            mSQLInterface.SQLAnweisung = lSQLAnweisung;
            // The WHERE parameters are added after the SET parameters; both go into the same
            // parameter set, so the SET clause binds a changed Code as "@NewCode".
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> lParameter in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lParameter.Key, lParameter.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);
            // Only Modified is reset after a successful command; IsFromDB keeps its value.
            pDo.Modified = false;
            return pDo;
        }

        public virtual NcDoNCLANGUAGE Update(NcDoNCLANGUAGE pDo)
        {
            string lWhereBedingung = " WHERE ";
            IDictionary<string, object> lParameter = new Dictionary<string, object>();
            NcDoNCLANGUAGE lOriginalValues = null;
            // Without stored original values the object itself supplies the key, so the WHERE
            // matches its current Code.
            if (pDo.OriginalValues == null)
            {
                lOriginalValues = pDo;
            }
            else
            {
                lOriginalValues = (NcDoNCLANGUAGE)pDo.OriginalValues;
            }

            // Keying on the original Code lets a renamed row still be found; the new value travels
            // separately as @NewCode in the SET part.
            lWhereBedingung = string.Format("{0} \"Code\"=@Code AND ", lWhereBedingung);
            lParameter.Add("@Code", lOriginalValues.Code);
            // Trims the trailing "AND ", turning " WHERE  \"Code\"=@Code AND " into " WHERE
            // \"Code\"=@Code ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));
            return Update(pDo, lWhereBedingung, lParameter);
        }

        public virtual NcDoNCLANGUAGE Insert(NcDoNCLANGUAGE pDo)
        {
            // The insert uses the prefixed table name without the alias, while reads use
            // TABLE_NAME with prefix and alias.
            mSQLInterface.SQLAnweisung = string.Format(@"INSERT INTO ""{0}"" (  ""Code"", ""Name"", ""U_PlatformCode"", ""U_SysLangCode"" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // Custom field names are appended to the column list here and, in the same dictionary
            // order, to the VALUES list below, so both lists line up.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UPlatformCode, @USysLangCode");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);
            // All four fixed columns are always inserted, whether or not their values are null.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UPlatformCode", pDo.UPlatformCode);
            mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            if (pDo.CustomFields != null)  
            {
                foreach (KeyValuePair<string, object> lCustomField in pDo.CustomFields) 
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);
            // After the command runs, the object is treated as a stored, unchanged row, so a
            // following Update without further changes does nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }
    }
}
