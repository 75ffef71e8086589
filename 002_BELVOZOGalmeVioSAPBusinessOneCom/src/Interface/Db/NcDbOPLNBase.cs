/*
 * Maps rows of the OPLN price list table to NcDoOPLN objects and writes them back, building SQL
 * text and sending it with named parameters through one NiSQLAnbieter instance. The select paths
 * set the statement and parameters on that provider, run the query and pass the resulting
 * DataTable to FillDOs, which reads each column by its "OPLN.Column" alias. Update builds a SET
 * list of only the non-null fields that differ from OriginalValues and appends a WHERE clause; the
 * one-argument overload builds that clause from ListNum. Insert writes all standard columns plus
 * any custom fields. Every method sets SQLAnweisung, adds parameters and then executes, so the
 * statement must be set before the execute call on the shared provider.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    ///<Summary>
    ///Basisklasse des Datenbankinterfaces für die Tabelle OPLN (Preislisten).

    /// </Summary>
    public class NcDbOPLNBase : NcDb
    {
        #region "Members"
        /// <summary>
        /// Set only by the constructor and used by every query method, so a null provider makes the
        /// first Select, SelectCount, Update or Insert throw a NullReferenceException.
        /// </summary>
        private NiSQLAnbieter mSQLInterface = null;
        /// <summary>
        /// Placed directly in front of the table name in TABLE_NAME and in the UPDATE and INSERT
        /// targets; with the empty default the table is plain OPLN.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Can be replaced through the TABLE_NAME setter, while mTABLE_NAME_CLEAN stays "OPLN" and
        /// serves as the SQL alias, so the OPLN-qualified column list keeps resolving when the
        /// physical name changes.
        /// </summary>
        private string mTABLE_NAME = "OPLN";
        private string mTABLE_NAME_CLEAN = "OPLN";
        /// <summary>
        /// Each column is aliased as "OPLN.Column", and FillDOs reads exactly these aliases, so a
        /// column added here also needs matching code in FillDOs, Update and Insert. Static, so all
        /// instances share it.
        /// </summary>
        private static string mALLE_SPALTEN = " OPLN.\"ListNum\" AS \"OPLN.ListNum\", OPLN.\"ListName\" AS \"OPLN.ListName\", OPLN.\"BASE_NUM\" AS \"OPLN.BASE_NUM\", OPLN.\"Factor\" AS \"OPLN.Factor\", OPLN.\"RoundSys\" AS \"OPLN.RoundSys\", OPLN.\"GroupCode\" AS \"OPLN.GroupCode\", OPLN.\"DataSource\" AS \"OPLN.DataSource\", OPLN.\"SPPCounter\" AS \"OPLN.SPPCounter\", OPLN.\"UserSign\" AS \"OPLN.UserSign\", OPLN.\"IsGrossPrc\" AS \"OPLN.IsGrossPrc\", OPLN.\"LogInstanc\" AS \"OPLN.LogInstanc\", OPLN.\"UserSign2\" AS \"OPLN.UserSign2\", OPLN.\"UpdateDate\" AS \"OPLN.UpdateDate\", OPLN.\"ValidFor\" AS \"OPLN.ValidFor\", OPLN.\"ValidFrom\" AS \"OPLN.ValidFrom\", OPLN.\"ValidTo\" AS \"OPLN.ValidTo\", OPLN.\"CreateDate\" AS \"OPLN.CreateDate\", OPLN.\"PrimCurr\" AS \"OPLN.PrimCurr\", OPLN.\"AddCurr1\" AS \"OPLN.AddCurr1\", OPLN.\"AddCurr2\" AS \"OPLN.AddCurr2\", OPLN.\"RoundRule\" AS \"OPLN.RoundRule\", OPLN.\"ExtAmount\" AS \"OPLN.ExtAmount\", OPLN.\"RndFrmtInt\" AS \"OPLN.RndFrmtInt\", OPLN.\"RndFrmtDec\" AS \"OPLN.RndFrmtDec\"";
        /// <summary>
        /// Lazily filled cache for STANDARD_SELECT_STATEMENT; the empty string means "not built
        /// yet".
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = String.Empty;
        #endregion

        public NcDbOPLNBase(NiSQLAnbieter pSQLInterface)
        {
            this.mSQLInterface = pSQLInterface;
        }

        #region "Properties"

        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        public virtual string TABLE_NAME
        {
            // Returns the quoted physical name with the fixed alias, e.g. prefix "X_" gives
            // "\"X_OPLN\" AS OPLN", which fits FROM clauses but not UPDATE or INSERT targets.
            get { return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            // Changes only the physical part of the name; the alias used by the column list stays
            // OPLN.
            set { mTABLE_NAME = value; }
        }

        public static string ALLE_SPALTEN
        {
            get { return (NcDbOPLNBase.mALLE_SPALTEN); }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built once on first read and then reused, so TABLE_NAME_PREFIX and TABLE_NAME
                // must be set before the first read for the cached statement to contain them.
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }
        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }
        #endregion

        #region "Methoden"

        #region "Select"
        /// <summary>
        /// Runs an arbitrary query whose columns must carry the same aliases as ALLE_SPALTEN,
        /// because FillDOs looks them up by those names. A null DataTable gives an empty list; rows
        /// come back marked IsFromDB true and Modified false.
        /// </summary>
        public virtual IList<NcDoOPLN> Select(String pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoOPLN> vDOs = new List<NcDoOPLN>();
            // The statement is assigned before the parameters are added, and the query runs only
            // after both.
            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> vItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(vItem.Key, vItem.Value);
                }
            }
            DataTable vDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (vDataTable == null)
            {
                return vDOs;
            }
            // true and false mark freshly read objects as stored and unchanged, so a later Update
            // on them writes nothing until a field changes and Modified is set.
            vDOs = FillDOs(vDataTable, true, false, pCustomFields);
            return vDOs;
        }
        /// <summary>
        /// Creates one NcDoOPLN per row, in row order. Each field becomes null when the cell is
        /// empty, and DBNull.Value.ToString() returns an empty string, so database NULLs also end
        /// up as null. A missing alias makes the DataRow indexer throw an ArgumentException. A null
        /// table gives an empty list.
        /// </summary>
        public virtual IList<NcDoOPLN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoOPLN> vDOs = new List<NcDoOPLN>();

            if (pDataTable == null)
            {
                return vDOs;
            }

            foreach (DataRow vDataRow in pDataTable.Rows)
            {
                NcDoOPLN vDO = new NcDoOPLN();

                if (vDataRow["OPLN.ListNum"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ListNum"].ToString()))
                {
                    vDO.ListNum = null;
                }
                else
                {
                    // Integer columns pass through double first; Convert.ToInt32(double) rounds to
                    // the nearest integer with ties to even, so 2.5 becomes 2 and 3.5 becomes 4,
                    // and values outside the Int32 range throw an OverflowException. The en-GB
                    // format matters when the cell holds text, so "1.5" reads as one and a half.
                    vDO.ListNum = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.ListNum"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.ListName"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ListName"].ToString()))
                {
                    vDO.ListName = null;
                }
                else
                {
                    // Empty strings were already turned into null above, so ListName is either
                    // null or non-empty after this line; the same holds for every string field
                    // below.
                    vDO.ListName = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.ListName"], String.Empty);
                }

                if (vDataRow["OPLN.BASE_NUM"] == null || String.IsNullOrEmpty(vDataRow["OPLN.BASE_NUM"].ToString()))
                {
                    vDO.BASENUM = null;
                }
                else
                {
                    vDO.BASENUM = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.BASE_NUM"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.Factor"] == null || String.IsNullOrEmpty(vDataRow["OPLN.Factor"].ToString()))
                {
                    vDO.Factor = null;
                }
                else
                {
                    // Kept as double without rounding, unlike the integer columns.
                    vDO.Factor = Convert.ToDouble(vDataRow["OPLN.Factor"], CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }

                if (vDataRow["OPLN.RoundSys"] == null || String.IsNullOrEmpty(vDataRow["OPLN.RoundSys"].ToString()))
                {
                    vDO.RoundSys = null;
                }
                else
                {
                    vDO.RoundSys = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.RoundSys"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.GroupCode"] == null || String.IsNullOrEmpty(vDataRow["OPLN.GroupCode"].ToString()))
                {
                    vDO.GroupCode = null;
                }
                else
                {
                    vDO.GroupCode = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.GroupCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.DataSource"] == null || String.IsNullOrEmpty(vDataRow["OPLN.DataSource"].ToString()))
                {
                    vDO.DataSource = null;
                }
                else
                {
                    vDO.DataSource = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.DataSource"], String.Empty);
                }

                if (vDataRow["OPLN.SPPCounter"] == null || String.IsNullOrEmpty(vDataRow["OPLN.SPPCounter"].ToString()))
                {
                    vDO.SPPCounter = null;
                }
                else
                {
                    vDO.SPPCounter = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.SPPCounter"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.UserSign"] == null || String.IsNullOrEmpty(vDataRow["OPLN.UserSign"].ToString()))
                {
                    vDO.UserSign = null;
                }
                else
                {
                    vDO.UserSign = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.IsGrossPrc"] == null || String.IsNullOrEmpty(vDataRow["OPLN.IsGrossPrc"].ToString()))
                {
                    vDO.IsGrossPrc = null;
                }
                else
                {
                    vDO.IsGrossPrc = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.IsGrossPrc"], String.Empty);
                }

                if (vDataRow["OPLN.LogInstanc"] == null || String.IsNullOrEmpty(vDataRow["OPLN.LogInstanc"].ToString()))
                {
                    vDO.LogInstanc = null;
                }
                else
                {
                    vDO.LogInstanc = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.LogInstanc"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.UserSign2"] == null || String.IsNullOrEmpty(vDataRow["OPLN.UserSign2"].ToString()))
                {
                    vDO.UserSign2 = null;
                }
                else
                {
                    vDO.UserSign2 = Convert.ToInt32(Convert.ToDouble(vDataRow["OPLN.UserSign2"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }

                if (vDataRow["OPLN.UpdateDate"] == null || String.IsNullOrEmpty(vDataRow["OPLN.UpdateDate"].ToString()))
                {
                    vDO.UpdateDate = null;
                }
                else
                {
                    // The helper gets the cell's ToString() text, and for a DateTime cell that
                    // text follows the current culture's date format.
                    vDO.UpdateDate = NcDateTimeHelper.ParseExtended(vDataRow["OPLN.UpdateDate"].ToString());
                }

                if (vDataRow["OPLN.ValidFor"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ValidFor"].ToString()))
                {
                    vDO.ValidFor = null;
                }
                else
                {
                    vDO.ValidFor = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.ValidFor"], String.Empty);
                }

                if (vDataRow["OPLN.ValidFrom"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ValidFrom"].ToString()))
                {
                    vDO.ValidFrom = null;
                }
                else
                {
                    vDO.ValidFrom = NcDateTimeHelper.ParseExtended(vDataRow["OPLN.ValidFrom"].ToString());
                }

                if (vDataRow["OPLN.ValidTo"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ValidTo"].ToString()))
                {
                    vDO.ValidTo = null;
                }
                else
                {
                    vDO.ValidTo = NcDateTimeHelper.ParseExtended(vDataRow["OPLN.ValidTo"].ToString());
                }

                if (vDataRow["OPLN.CreateDate"] == null || String.IsNullOrEmpty(vDataRow["OPLN.CreateDate"].ToString()))
                {
                    vDO.CreateDate = null;
                }
                else
                {
                    vDO.CreateDate = NcDateTimeHelper.ParseExtended(vDataRow["OPLN.CreateDate"].ToString());
                }

                if (vDataRow["OPLN.PrimCurr"] == null || String.IsNullOrEmpty(vDataRow["OPLN.PrimCurr"].ToString()))
                {
                    vDO.PrimCurr = null;
                }
                else
                {
                    vDO.PrimCurr = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.PrimCurr"], String.Empty);
                }

                if (vDataRow["OPLN.AddCurr1"] == null || String.IsNullOrEmpty(vDataRow["OPLN.AddCurr1"].ToString()))
                {
                    vDO.AddCurr1 = null;
                }
                else
                {
                    vDO.AddCurr1 = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.AddCurr1"], String.Empty);
                }

                if (vDataRow["OPLN.AddCurr2"] == null || String.IsNullOrEmpty(vDataRow["OPLN.AddCurr2"].ToString()))
                {
                    vDO.AddCurr2 = null;
                }
                else
                {
                    vDO.AddCurr2 = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.AddCurr2"], String.Empty);
                }

                if (vDataRow["OPLN.RoundRule"] == null || String.IsNullOrEmpty(vDataRow["OPLN.RoundRule"].ToString()))
                {
                    vDO.RoundRule = null;
                }
                else
                {
                    vDO.RoundRule = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.RoundRule"], String.Empty);
                }

                if (vDataRow["OPLN.ExtAmount"] == null || String.IsNullOrEmpty(vDataRow["OPLN.ExtAmount"].ToString()))
                {
                    vDO.ExtAmount = null;
                }
                else
                {
                    // Read as double in the en-GB number format, like Factor.
                    vDO.ExtAmount = Convert.ToDouble(vDataRow["OPLN.ExtAmount"], CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }
                
                if (vDataRow["OPLN.RndFrmtInt"] == null || String.IsNullOrEmpty(vDataRow["OPLN.RndFrmtInt"].ToString()))
                {
                    vDO.RndFrmtInt = null;
                }
                else
                {
                    vDO.RndFrmtInt = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.RndFrmtInt"], String.Empty);
                }

                if (vDataRow["OPLN.RndFrmtDec"] == null || String.IsNullOrEmpty(vDataRow["OPLN.RndFrmtDec"].ToString()))
                {
                    vDO.RndFrmtDec = null;
                }
                else
                {
                    vDO.RndFrmtDec = NcCastHelper.ConvertTo<String>(vDataRow["OPLN.RndFrmtDec"], String.Empty);
                }

                // Each name is read from the row as given, so it must match a column name in the
                // DataTable; the raw cell value is stored, including DBNull.
                if (pCustomFields != null)
                {
                    foreach (string vItem in pCustomFields)
                    {
                        vDO.CustomFields.Add(vItem, vDataRow[vItem]);
                    }
                }
                // The flags are set by the caller so the same mapping can create objects that
                // count as new or changed, not only ones read from the database.
                vDO.IsFromDB = pIsFromDB;
                vDO.Modified = pModified;

                vDOs.Add(vDO);
            }
            return vDOs;
        }
        public virtual IList<NcDoOPLN> Select()
        {
            // Standard statement, no parameters, no custom fields: returns every row of the table.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }
        /// <summary>
        /// With custom fields, builds its own statement, e.g. ["U_A"] gives "SELECT &lt;columns&gt;
        /// , OPLN.U_A  FROM OPLN". The FROM clause here is plain OPLN, so TABLE_NAME_PREFIX is not
        /// applied on this path. With null it is the same as Select().
        /// </summary>
        public virtual IList<NcDoOPLN> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string vSQLStatement = String.Format("SELECT {0} ", NcDbOPLNBase.ALLE_SPALTEN);
                foreach (string vItem in pCustomFields)
                {
                    // Each name is added unquoted and qualified with OPLN, in list order.
                    vSQLStatement = String.Format("{0}, OPLN.{1} ", vSQLStatement, vItem);
                }
                vSQLStatement = String.Format("{0} FROM OPLN", vSQLStatement);
                return Select(vSQLStatement, null, pCustomFields);
            }
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }
        #endregion

        #region "SelectCount"
        /// <summary>
        /// Uses TABLE_NAME, so the prefix applies. A null DataTable gives 0; otherwise the first
        /// cell of the first row is the count.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable vDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (vDataTable == null)
            {
                return (0);
            }
            // Convert.ToInt32 accepts the count whether the provider returns it as int, long or
            // decimal.
            return (Convert.ToInt32(vDataTable.Rows[0][0]));
        }
        #endregion

        #region "Update"
        /// <summary>
        /// Returns the object without touching the database when Modified is false. Otherwise only
        /// fields that are non-null and differ from the original values are written, so this path
        /// never sets a column to NULL. pWhereBedingung is appended as given and must include the
        /// WHERE keyword; an empty one makes the UPDATE apply to every row.
        /// </summary>
        public virtual NcDoOPLN Update(NcDoOPLN pDo, String pWhereBedingung, IDictionary<string, object> pParameter)
        {
            if (!pDo.Modified)
            {
                return (pDo);
            }
            // Without OriginalValues every non-null field counts as changed and is written.
            NcDoOPLN vOriginalValues = (NcDoOPLN)pDo.OriginalValues ?? new NcDoOPLN();
            // The target is the quoted physical name without the alias that TABLE_NAME adds.
            string vSQLStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Equals on the nullable values compares by value, and string fields compare ordinally
            // and case-sensitively, e.g. ListNum 5 against original 5 is skipped while "Base"
            // against "base" is written.
            if (pDo.ListNum != null && !pDo.ListNum.Equals(vOriginalValues.ListNum))
            {
                // The format string has no placeholder for the extra argument, so the value
                // reaches the database only through the @ListNum parameter; the same applies to
                // every field below.
                vSQLStatement = String.Format("{0} \"ListNum\"=@ListNum, ", vSQLStatement, pDo.ListNum);
                mSQLInterface.ParameterHinzufuegen("@ListNum", pDo.ListNum);
            }
            if (pDo.ListName != null && !pDo.ListName.Equals(vOriginalValues.ListName))
            {
                vSQLStatement = String.Format("{0} \"ListName\"=@ListName, ", vSQLStatement, pDo.ListName);
                mSQLInterface.ParameterHinzufuegen("@ListName", pDo.ListName);
            }
            if (pDo.BASENUM != null && !pDo.BASENUM.Equals(vOriginalValues.BASENUM))
            {
                vSQLStatement = String.Format("{0} \"BASE_NUM\"=@BASENUM, ", vSQLStatement, pDo.BASENUM);
                mSQLInterface.ParameterHinzufuegen("@BASENUM", pDo.BASENUM);
            }
            if (pDo.Factor != null && !pDo.Factor.Equals(vOriginalValues.Factor))
            {
                vSQLStatement = String.Format("{0} \"Factor\"=@Factor, ", vSQLStatement, pDo.Factor);
                mSQLInterface.ParameterHinzufuegen("@Factor", pDo.Factor);
            }
            if (pDo.RoundSys != null && !pDo.RoundSys.Equals(vOriginalValues.RoundSys))
            {
                vSQLStatement = String.Format("{0} \"RoundSys\"=@RoundSys, ", vSQLStatement, pDo.RoundSys);
                mSQLInterface.ParameterHinzufuegen("@RoundSys", pDo.RoundSys);
            }
            if (pDo.GroupCode != null && !pDo.GroupCode.Equals(vOriginalValues.GroupCode))
            {
                vSQLStatement = String.Format("{0} \"GroupCode\"=@GroupCode, ", vSQLStatement, pDo.GroupCode);
                mSQLInterface.ParameterHinzufuegen("@GroupCode", pDo.GroupCode);
            }
            if (pDo.DataSource != null && !pDo.DataSource.Equals(vOriginalValues.DataSource))
            {
                vSQLStatement = String.Format("{0} \"DataSource\"=@DataSource, ", vSQLStatement, pDo.DataSource);
                mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            }
            if (pDo.SPPCounter != null && !pDo.SPPCounter.Equals(vOriginalValues.SPPCounter))
            {
                vSQLStatement = String.Format("{0} \"SPPCounter\"=@SPPCounter, ", vSQLStatement, pDo.SPPCounter);
                mSQLInterface.ParameterHinzufuegen("@SPPCounter", pDo.SPPCounter);
            }
            if (pDo.UserSign != null && !pDo.UserSign.Equals(vOriginalValues.UserSign))
            {
                vSQLStatement = String.Format("{0} \"UserSign\"=@UserSign, ", vSQLStatement, pDo.UserSign);
                mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
            }
            if (pDo.IsGrossPrc != null && !pDo.IsGrossPrc.Equals(vOriginalValues.IsGrossPrc))
            {
                vSQLStatement = String.Format("{0} \"IsGrossPrc\"=@IsGrossPrc, ", vSQLStatement, pDo.IsGrossPrc);
                mSQLInterface.ParameterHinzufuegen("@IsGrossPrc", pDo.IsGrossPrc);
            }
            if (pDo.LogInstanc != null && !pDo.LogInstanc.Equals(vOriginalValues.LogInstanc))
            {
                vSQLStatement = String.Format("{0} \"LogInstanc\"=@LogInstanc, ", vSQLStatement, pDo.LogInstanc);
                mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
            }
            if (pDo.UserSign2 != null && !pDo.UserSign2.Equals(vOriginalValues.UserSign2))
            {
                vSQLStatement = String.Format("{0} \"UserSign2\"=@UserSign2, ", vSQLStatement, pDo.UserSign2);
                mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
            }
            if (pDo.UpdateDate != null && !pDo.UpdateDate.Equals(vOriginalValues.UpdateDate))
            {
                vSQLStatement = String.Format("{0} \"UpdateDate\"=@UpdateDate, ", vSQLStatement, pDo.UpdateDate);
                mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
            }
            if (pDo.ValidFor != null && !pDo.ValidFor.Equals(vOriginalValues.ValidFor))
            {
                vSQLStatement = String.Format("{0} \"ValidFor\"=@ValidFor, ", vSQLStatement, pDo.ValidFor);
                mSQLInterface.ParameterHinzufuegen("@ValidFor", pDo.ValidFor);
            }
            if (pDo.ValidFrom != null && !pDo.ValidFrom.Equals(vOriginalValues.ValidFrom))
            {
                vSQLStatement = String.Format("{0} \"ValidFrom\"=@ValidFrom, ", vSQLStatement, pDo.ValidFrom);
                mSQLInterface.ParameterHinzufuegen("@ValidFrom", pDo.ValidFrom);
            }
            if (pDo.ValidTo != null && !pDo.ValidTo.Equals(vOriginalValues.ValidTo))
            {
                vSQLStatement = String.Format("{0} \"ValidTo\"=@ValidTo, ", vSQLStatement, pDo.ValidTo);
                mSQLInterface.ParameterHinzufuegen("@ValidTo", pDo.ValidTo);
            }
            if (pDo.CreateDate != null && !pDo.CreateDate.Equals(vOriginalValues.CreateDate))
            {
                vSQLStatement = String.Format("{0} \"CreateDate\"=@CreateDate, ", vSQLStatement, pDo.CreateDate);
                mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
            }
            if (pDo.PrimCurr != null && !pDo.PrimCurr.Equals(vOriginalValues.PrimCurr))
            {
                vSQLStatement = String.Format("{0} \"PrimCurr\"=@PrimCurr, ", vSQLStatement, pDo.PrimCurr);
                mSQLInterface.ParameterHinzufuegen("@PrimCurr", pDo.PrimCurr);
            }
            if (pDo.AddCurr1 != null && !pDo.AddCurr1.Equals(vOriginalValues.AddCurr1))
            {
                vSQLStatement = String.Format("{0} \"AddCurr1\"=@AddCurr1, ", vSQLStatement, pDo.AddCurr1);
                mSQLInterface.ParameterHinzufuegen("@AddCurr1", pDo.AddCurr1);
            }
            if (pDo.AddCurr2 != null && !pDo.AddCurr2.Equals(vOriginalValues.AddCurr2))
            {
                vSQLStatement = String.Format("{0} \"AddCurr2\"=@AddCurr2, ", vSQLStatement, pDo.AddCurr2);
                mSQLInterface.ParameterHinzufuegen("@AddCurr2", pDo.AddCurr2);
            }
            if (pDo.RoundRule != null && !pDo.RoundRule.Equals(vOriginalValues.RoundRule))
            {
                vSQLStatement = String.Format("{0} \"RoundRule\"=@RoundRule, ", vSQLStatement, pDo.RoundRule);
                mSQLInterface.ParameterHinzufuegen("@RoundRule", pDo.RoundRule);
            }
            if (pDo.ExtAmount != null && !pDo.ExtAmount.Equals(vOriginalValues.ExtAmount))
            {
                vSQLStatement = String.Format("{0} \"ExtAmount\"=@ExtAmount, ", vSQLStatement, pDo.ExtAmount);
                mSQLInterface.ParameterHinzufuegen("@ExtAmount", pDo.ExtAmount);
            }
            if (pDo.RndFrmtInt != null && !pDo.RndFrmtInt.Equals(vOriginalValues.RndFrmtInt))
            {
                vSQLStatement = String.Format("{0} \"RndFrmtInt\"=@RndFrmtInt, ", vSQLStatement, pDo.RndFrmtInt);
                mSQLInterface.ParameterHinzufuegen("@RndFrmtInt", pDo.RndFrmtInt);
            }
            if (pDo.RndFrmtDec != null && !pDo.RndFrmtDec.Equals(vOriginalValues.RndFrmtDec))
            {
                vSQLStatement = String.Format("{0} \"RndFrmtDec\"=@RndFrmtDec, ", vSQLStatement, pDo.RndFrmtDec);
                mSQLInterface.ParameterHinzufuegen("@RndFrmtDec", pDo.RndFrmtDec);
            }

            // Custom fields are written every time, changed or not; each key is used unquoted as
            // the column name and, with "@" in front, as the parameter name.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    vSQLStatement = String.Format("{0} {1}=@{1}, ", vSQLStatement, vItem.Key);
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", vItem.Key), vItem.Value);
                }
            }


            // Only a field added to the SET list produces ", ", since the "UPDATE ... SET " head
            // has none. If nothing changed, no statement runs and Modified stays true. Example:
            // only Factor changed gives "UPDATE \"OPLN\" SET  \"Factor\"=@Factor" followed by the
            // WHERE clause.
            if (vSQLStatement.LastIndexOf(", ") > 0)
            {
                vSQLStatement = vSQLStatement.Substring(0, vSQLStatement.LastIndexOf(", "));
                vSQLStatement = String.Format("{0} {1}", vSQLStatement, pWhereBedingung);
                mSQLInterface.SQLAnweisung = vSQLStatement;
                // The WHERE parameters are added after the SET parameters, so their names must not
                // collide with the field names, which is why the key overload uses @WhereListNum.
                if (pParameter != null)
                {
                    foreach (KeyValuePair<string, object> vItem in pParameter)
                    {
                        mSQLInterface.ParameterHinzufuegen(vItem.Key, vItem.Value);
                    }
                }
                mSQLInterface.SQLBefehlAusfuehren(false);
                // Cleared only after the execute call returns; if it throws, Modified stays true
                // and the object can be submitted again.
                pDo.Modified = false;
            }
            return (pDo);
        }
        /// <summary>
        /// Identifies the row by ListNum taken from OriginalValues when present, so a changed
        /// ListNum still finds the old row; without OriginalValues the current ListNum is used.
        /// </summary>
        public virtual NcDoOPLN Update(NcDoOPLN pDo)
        {
            String vWhereBedingung = " WHERE ";
            IDictionary<string, object> vParameter = new Dictionary<string, object>();
            NcDoOPLN vOriginalValues = null;

            if (pDo.OriginalValues == null)
            {
                vOriginalValues = pDo;
            }
            else
            {
                vOriginalValues = (NcDoOPLN)pDo.OriginalValues;
            }

            // The trailing "AND " is added for each key column and removed below, so with the
            // single key ListNum one condition remains.
            vWhereBedingung = String.Format("{0} \"ListNum\"=@WhereListNum AND ", vWhereBedingung);
            // A separate name from @ListNum lets SET and WHERE carry different values, e.g.
            // original 3 and new 7 give SET "ListNum"=@ListNum (7) WHERE "ListNum"=@WhereListNum
            // (3).
            vParameter.Add("@WhereListNum", vOriginalValues.ListNum);

            // Result: " WHERE  \"ListNum\"=@WhereListNum ".
            vWhereBedingung = vWhereBedingung.Substring(0, vWhereBedingung.LastIndexOf("AND "));
            return Update(pDo, vWhereBedingung, vParameter);
        }
        #endregion

        #region "Insert"
        /// <summary>
        /// Inserts all 24 standard columns, null fields included, plus the custom fields. It does
        /// not check IsFromDB or Modified, so inserting an object read from the database sends a
        /// second row with the same ListNum.
        /// </summary>
        public virtual NcDoOPLN Insert(NcDoOPLN pDo)
        {
            // The statement is built directly in the provider's SQLAnweisung and read back at each
            // step; the column names are unquoted here, unlike in Update.
            mSQLInterface.SQLAnweisung = String.Format("INSERT INTO {0} ( "
                + " ListNum, ListName, BASE_NUM, Factor, RoundSys, GroupCode, DataSource, SPPCounter, UserSign, IsGrossPrc, LogInstanc, UserSign2, UpdateDate, ValidFor, ValidFrom, ValidTo, CreateDate, PrimCurr, AddCurr1, AddCurr2, RoundRule, ExtAmount, RndFrmtInt, RndFrmtDec ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                // The column names and, below, their placeholders come from two loops over the
                // same unchanged collection, so both lists have the same order and each value
                // lines up with its column.
                foreach (KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, vItem.Key);
                }
            }
            // Closes the column list before the VALUES part is appended.
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ("
                + " @ListNum, @ListName, @BASENUM, @Factor, @RoundSys, @GroupCode, @DataSource, @SPPCounter, @UserSign, @IsGrossPrc, @LogInstanc, @UserSign2, @UpdateDate, @ValidFor, @ValidFrom, @ValidTo, @CreateDate, @PrimCurr, @AddCurr1, @AddCurr2, @RoundRule, @ExtAmount, @RndFrmtInt, @RndFrmtDec");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, vItem.Key);
                }
            }
            // Closes the VALUES list; the statement is complete before any parameter is bound.
            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.ParameterHinzufuegen("@ListNum", pDo.ListNum);
            mSQLInterface.ParameterHinzufuegen("@ListName", pDo.ListName);
            // The BASE_NUM column is bound through the name @BASENUM, which must match the
            // placeholder in the VALUES list.
            mSQLInterface.ParameterHinzufuegen("@BASENUM", pDo.BASENUM);
            mSQLInterface.ParameterHinzufuegen("@Factor", pDo.Factor);
            mSQLInterface.ParameterHinzufuegen("@RoundSys", pDo.RoundSys);
            mSQLInterface.ParameterHinzufuegen("@GroupCode", pDo.GroupCode);
            mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            mSQLInterface.ParameterHinzufuegen("@SPPCounter", pDo.SPPCounter);
            mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
            mSQLInterface.ParameterHinzufuegen("@IsGrossPrc", pDo.IsGrossPrc);
            mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
            mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
            mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
            mSQLInterface.ParameterHinzufuegen("@ValidFor", pDo.ValidFor);
            mSQLInterface.ParameterHinzufuegen("@ValidFrom", pDo.ValidFrom);
            mSQLInterface.ParameterHinzufuegen("@ValidTo", pDo.ValidTo);
            mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
            mSQLInterface.ParameterHinzufuegen("@PrimCurr", pDo.PrimCurr);
            mSQLInterface.ParameterHinzufuegen("@AddCurr1", pDo.AddCurr1);
            mSQLInterface.ParameterHinzufuegen("@AddCurr2", pDo.AddCurr2);
            mSQLInterface.ParameterHinzufuegen("@RoundRule", pDo.RoundRule);
            mSQLInterface.ParameterHinzufuegen("@ExtAmount", pDo.ExtAmount);
            mSQLInterface.ParameterHinzufuegen("@RndFrmtInt", pDo.RndFrmtInt);
            mSQLInterface.ParameterHinzufuegen("@RndFrmtDec", pDo.RndFrmtDec);
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", vItem.Key), vItem.Value);
                }
            }
            // After the call returns, the object counts as stored and unchanged, so an Update
            // right away without changes does nothing.
            mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return (pDo);
        }
        #endregion
        #endregion
    }
}
