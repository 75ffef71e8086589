/*
 * Maps rows of the table named by the prefix plus "@NCITEMBPGRPLIST" to NcDoNCITEMBPGRPLIST
 * objects and writes them back, all through one shared NiSQLAnbieter. Select hands the statement
 * and parameters to the provider, runs the query and passes the resulting DataTable to FillDOs,
 * which reads each column by the alias defined in ALLE_SPALTEN. Update writes only the fields that
 * differ from the object's OriginalValues and finds the row by its original Code. Insert writes
 * all four columns plus any custom fields. Each operation sets the statement on the provider, then
 * adds parameters, then executes, so the provider carries state between those steps.
 */
using System;
using System.Collections.Generic;
using System.Data;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMBPGRPLISTBase : NcDb
    {
        /// <summary>
        /// Holds the current statement and the parameters added so far; every query and command in
        /// this class goes through this one instance.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;

        /// <summary>
        /// Prepended to the raw table name in every statement; it is empty by default, so the plain
        /// table name is used.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCITEMBPGRPLIST";
        private string mTABLE_NAME_CLEAN = "NCITEMBPGRPLIST";


        public NcDbNCITEMBPGRPLISTBase(NiSQLAnbieter pSQLInterface)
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
            // For example, with prefix "X" this yields "\"X@NCITEMBPGRPLIST\" AS NCITEMBPGRPLIST",
            // so the alias used by ALLE_SPALTEN and the custom-field columns stays fixed whatever
            // the prefix. Setting replaces only the raw name, while reading returns this whole
            // FROM-clause form.
            get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Each column is aliased as "NCITEMBPGRPLIST.&lt;column&gt;", which are exactly the keys
        /// FillDOs reads from the row. Changing an alias here needs the matching change there.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMBPGRPLIST.\"Code\" AS \"NCITEMBPGRPLIST.Code\", NCITEMBPGRPLIST.\"Name\" AS \"NCITEMBPGRPLIST.Name\", NCITEMBPGRPLIST.\"U_ItemPlatformCode\" AS \"NCITEMBPGRPLIST.U_ItemPlatformCode\", NCITEMBPGRPLIST.\"U_CustomerGroupCode\" AS \"NCITEMBPGRPLIST.U_CustomerGroupCode\"";
        /// <summary>
        /// Gibt die Spaltennamen inclusive Tabelle, für ein Select für PrefixTable.Spaltenname AS "PrefixTable.Spaltenname". So können die gelieferten DataTables direkt gefüllt werden
        /// </summary>
        public static string ALLE_SPALTEN
        { get { return mALLE_SPALTEN; } }

        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // The statement is built on the first read and then cached, so later changes to
                // TABLE_NAME_PREFIX or TABLE_NAME do not reach it.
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
        /// pParameter may be null. If the query yields a null table, the result is an empty list
        /// rather than null. Rows returned here are marked as loaded from the database and
        /// unmodified.
        /// </summary>
        public virtual IList<NcDoNCITEMBPGRPLIST> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMBPGRPLIST> lDOs = new List<NcDoNCITEMBPGRPLIST>();

            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (var lParameter in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lParameter.Key, lParameter.Value);
                }
            }

            DataTable lTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lTable == null)
            {
                return lDOs;
            }

            lDOs = FillDOs(lTable, true, false, pCustomFields);

            return lDOs;
        }


        /// <summary>
        /// Builds one new object per row. A field whose value prints as an empty string becomes
        /// null. Each name in pCustomFields is read from the row exactly as given, so it must exist
        /// as a column in pDataTable. IsFromDB and Modified are copied from the arguments, not from
        /// the data.
        /// </summary>
        public virtual IList<NcDoNCITEMBPGRPLIST> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMBPGRPLIST> lDOs = new List<NcDoNCITEMBPGRPLIST>();

            if (pDataTable == null)
            {
                return lDOs;
            }

            foreach (DataRow lRow in pDataTable.Rows)
            {

                NcDoNCITEMBPGRPLIST lDo = new NcDoNCITEMBPGRPLIST();
                // DBNull.Value.ToString() is an empty string, so database NULLs also take this
                // branch and end up as null.
                if (lRow["NCITEMBPGRPLIST.Code"] == null || string.IsNullOrEmpty(lRow["NCITEMBPGRPLIST.Code"].ToString()))
                {
                    lDo.Code = null;
                }
                else
                {
                    lDo.Code = NcCastHelper.ConvertTo<string>(lRow["NCITEMBPGRPLIST.Code"], string.Empty);
                }
                if (lRow["NCITEMBPGRPLIST.Name"] == null || string.IsNullOrEmpty(lRow["NCITEMBPGRPLIST.Name"].ToString()))
                {
                    lDo.Name = null;
                }
                else
                {
                    lDo.Name = NcCastHelper.ConvertTo<string>(lRow["NCITEMBPGRPLIST.Name"], string.Empty);
                }
                if (lRow["NCITEMBPGRPLIST.U_ItemPlatformCode"] == null || string.IsNullOrEmpty(lRow["NCITEMBPGRPLIST.U_ItemPlatformCode"].ToString()))
                {
                    lDo.UItemPlatformCode = null;
                }
                else
                {
                    lDo.UItemPlatformCode = NcCastHelper.ConvertTo<string>(lRow["NCITEMBPGRPLIST.U_ItemPlatformCode"], string.Empty);
                }
                if (lRow["NCITEMBPGRPLIST.U_CustomerGroupCode"] == null || string.IsNullOrEmpty(lRow["NCITEMBPGRPLIST.U_CustomerGroupCode"].ToString()))
                {
                    lDo.UCustomerGroupCode = null;
                }
                else
                {
                    // The value is parsed as a double with en-GB number format and then converted
                    // to int. For example, "12.0" becomes 12.0 and then 12. Convert.ToInt32 rounds
                    // halves to even, so 2.5 becomes 2.
                    lDo.UCustomerGroupCode = Convert.ToInt32((Convert.ToDouble(lRow["NCITEMBPGRPLIST.U_CustomerGroupCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat)));
                }

                // Each custom field value is stored raw under the name it was requested by.
                if (pCustomFields != null)
                {
                    foreach (string lField in pCustomFields)
                    {
                        lDo.CustomFields.Add(lField, lRow[lField]);
                    }
                }

                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;
                lDOs.Add(lDo);
            }

            return lDOs;
        }

        public virtual IList<NcDoNCITEMBPGRPLIST> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Each custom field is appended unquoted as NCITEMBPGRPLIST.&lt;field&gt; with no alias.
        /// For ["U_X"] the statement becomes "SELECT &lt;columns&gt; , NCITEMBPGRPLIST.U_X  FROM
        /// ...", and FillDOs then reads the value by that same name.
        /// </summary>
        public virtual IList<NcDoNCITEMBPGRPLIST> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string lSelect = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string lField in pCustomFields)
                {
                    lSelect = string.Format("{0}, NCITEMBPGRPLIST.{1} ", lSelect, lField);
                }

                lSelect = string.Format("{0} FROM {1}", lSelect, TABLE_NAME);

                return Select(lSelect, null, pCustomFields);
            }
            // A null list falls back to the cached standard statement, with no custom fields.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }


        /// <summary>
        /// Returns 0 when the provider gives a null table; otherwise it returns the first cell of
        /// the first row.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable lTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lTable == null)
            {
                return 0;
            }

            return Convert.ToInt32(lTable.Rows[0][0]);
        }


        /// <summary>
        /// An unmodified object is returned without touching the database. Only non-null fields
        /// that differ from the originals enter the SET list, so a field cleared to null is never
        /// written. Custom fields are always written. pWhereBedingung is appended verbatim, and its
        /// parameters are added after the SET parameters.
        /// </summary>
        public virtual NcDoNCITEMBPGRPLIST Update(NcDoNCITEMBPGRPLIST pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            if (pDo.Modified == false)
            {
                return pDo;
            }
            // Changes are detected against OriginalValues; without OriginalValues every non-null
            // field counts as changed and is written.
            NcDoNCITEMBPGRPLIST lDOOriginal = (NcDoNCITEMBPGRPLIST)pDo.OriginalValues ?? new NcDoNCITEMBPGRPLIST();
            string lSQL = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.Code != null && pDo.Code.Equals(lDOOriginal.Code) == false)
            {
                // The parameter is named @SetCode rather than @Code because the single-argument
                // Update binds @Code to the original Code in the WHERE clause. This lets a changed
                // Code be written while the row is still found by its old one.
                lSQL = string.Format("{0} \"Code\"=@SetCode, ", lSQL, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@SetCode", pDo.Code);
            }
            if (pDo.Name != null && pDo.Name.Equals(lDOOriginal.Name) == false)
            {
                lSQL = string.Format("{0} \"Name\"=@Name, ", lSQL, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UItemPlatformCode != null && pDo.UItemPlatformCode.Equals(lDOOriginal.UItemPlatformCode) == false)
            {
                lSQL = string.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", lSQL, pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            }
            if (pDo.UCustomerGroupCode != null && pDo.UCustomerGroupCode.Equals(lDOOriginal.UCustomerGroupCode) == false)
            {
                lSQL = string.Format("{0} \"U_CustomerGroupCode\"=@UCustomerGroupCode, ", lSQL, pDo.UCustomerGroupCode);
                mSQLInterface.ParameterHinzufuegen("@UCustomerGroupCode", pDo.UCustomerGroupCode);
            }
            if (pDo.CustomFields != null)
            {
                foreach (var lField in pDo.CustomFields)
                {
                    lSQL = string.Format("{0} {1}=@{1}, ", lSQL, lField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lField.Key), lField.Value);
                }
            }
            // Every SET entry ends with ", ", so finding none means nothing is to be written: no
            // statement runs and Modified stays true. Otherwise the trailing comma is cut, e.g.
            // "... SET  \"Name\"=@Name, " becomes "... SET  \"Name\"=@Name", and the WHERE text
            // follows.
            if (lSQL.LastIndexOf(", ") > 0)
            {
                lSQL = lSQL.Substring(0, lSQL.LastIndexOf(", "));
                lSQL = string.Format("{0} {1}", lSQL, pWhereBedingung);

                mSQLInterface.SQLAnweisung = lSQL;
                if (pParameter != null)
                {
                    foreach (var lParameter in pParameter)
                    {
                        mSQLInterface.ParameterHinzufuegen(lParameter.Key, lParameter.Value);
                    }
                }
                mSQLInterface.SQLBefehlAusfuehren(false);
                // Modified is cleared once the command has run; its return value is not examined.
                pDo.Modified = false;
            }
            return pDo;
        }

        /// <summary>
        /// The row is located by the Code in OriginalValues, or by pDo's own Code when no originals
        /// are kept.
        /// </summary>
        public virtual NcDoNCITEMBPGRPLIST Update(NcDoNCITEMBPGRPLIST pDo)
        {
            string lWhereBedingung = " WHERE ";
            IDictionary<string, object> lParameter = new Dictionary<string, object>();
            NcDoNCITEMBPGRPLIST lDOOriginal = null;
            if (pDo.OriginalValues == null)
            {
                lDOOriginal = pDo;
            }
            else
            {
                lDOOriginal = (NcDoNCITEMBPGRPLIST)pDo.OriginalValues;
            }
            lWhereBedingung = string.Format("{0} \"Code\"=@Code AND ", lWhereBedingung);
            lParameter.Add("@Code", lDOOriginal.Code);
            // Cuts at the last "AND ", turning " WHERE  \"Code\"=@Code AND " into " WHERE
            // \"Code\"=@Code ".
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));
            return Update(pDo, lWhereBedingung, lParameter);
        }

        public virtual NcDoNCITEMBPGRPLIST Insert(NcDoNCITEMBPGRPLIST pDo)
        {
            // All four standard columns are always written, null or not. Custom field names are
            // appended unquoted to the column list and, with an @ prefix, to the VALUES list, both
            // in the same enumeration order, so each value lines up with its column.
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CustomerGroupCode\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null)
            {
                foreach (var lField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UCustomerGroupCode");
            if (pDo.CustomFields != null)
            {
                foreach (var lField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lField.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            mSQLInterface.ParameterHinzufuegen("@UCustomerGroupCode", pDo.UCustomerGroupCode);
            if (pDo.CustomFields != null)
            {
                foreach (var lField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", lField.Key), lField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);


            // Afterwards the object counts as stored and unchanged, so a later Update on it does
            // nothing until Modified is set again; the command's return value is not examined.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
    }
}
