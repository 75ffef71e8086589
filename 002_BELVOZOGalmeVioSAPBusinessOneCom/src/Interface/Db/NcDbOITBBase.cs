/*
 * Reads, updates and inserts rows of the OITB table and maps them to and from NcDoOITB objects.
 * Every query goes through the one NiSQLAnbieter passed to the constructor: a method sets its
 * SQLAnweisung, adds named parameters, then runs SQLAbfrageAusfuehren for reads or
 * SQLBefehlAusfuehren for writes. Reads select the columns of ALLE_SPALTEN under "OITB.<column>"
 * aliases, and FillDOs turns each DataRow into an object, mapping empty or DBNull cells to null.
 * Update writes only fields that are non-null and differ from OriginalValues, Insert writes every
 * column, and both clear Modified afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	/// <summary>
	/// Every public member is virtual, so a subclass can replace the table name, the select
	/// statement or any of the read and write methods. Apart from the provider reference, the only
	/// instance state is the table-name fields and the cached select statement.
	/// </summary>
	public class NcDbOITBBase : NcDb
	{
        #region Constructors
		/// <summary>
		/// Db-Klasse zur Verwaltung der SAP Business One Tabelle OITB (Artikelgruppen).
		/// </summary>
        public NcDbOITBBase(NiSQLAnbieter pSQLInterface)
        {
            // The provider is kept for the object's lifetime and reused by every method. None of
            // them checks it for null, so a null passed here first shows up as a
            // NullReferenceException at the first query or write.
            mSQLInterface = pSQLInterface;
        }
        #endregion

		#region Memberfelder
		/// <summary>
		/// Shared by all methods: each one sets its statement text and adds its parameters on this
		/// single object before executing, so the statement and parameters of a call sit here until
		/// that call runs them.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;
		/// <summary>
		/// Put in front of mTABLE_NAME in every table reference, both in the TABLE_NAME getter and
		/// in the quoted names used by Update and Insert. Empty by default, which leaves the plain
		/// table name.
		/// </summary>
		private string mTABLE_NAME_PREFIX = ""; 
		/// <summary>
		/// The bare table name without prefix, quotes or alias. The TABLE_NAME setter replaces it,
		/// while reads of TABLE_NAME return it wrapped with prefix, quotes and alias.
		/// </summary>
		private string mTABLE_NAME = "OITB"; 
		/// <summary>
		/// Fixed alias for the table in SELECT statements. The TABLE_NAME setter does not touch it,
		/// so the alias stays OITB even when the underlying name changes, which keeps the
		/// OITB."&lt;column&gt;" references in mALLE_SPALTEN resolvable.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "OITB"; 
		/// <summary>
		/// Cache for STANDARD_SELECT_STATEMENT; an empty value means it has not been built yet.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		/// <summary>
		/// Each column is quoted and given an alias of the form "OITB.&lt;column&gt;", so a
		/// DataTable from a select using this list has column names such as OITB.ItmsGrpCod, which
		/// are the exact keys FillDOs reads. A column added here needs a matching block in FillDOs
		/// and matching entries in Update and Insert, in the same spelling as the database uses.
		/// </summary>
		private static string mALLE_SPALTEN = " OITB.\"ItmsGrpCod\" AS \"OITB.ItmsGrpCod\", OITB.\"ItmsGrpNam\" AS \"OITB.ItmsGrpNam\", OITB.\"Locked\" AS \"OITB.Locked\", OITB.\"DataSource\" AS \"OITB.DataSource\", OITB.\"UserSign\" AS \"OITB.UserSign\", OITB.\"BalInvntAc\" AS \"OITB.BalInvntAc\", OITB.\"SaleCostAc\" AS \"OITB.SaleCostAc\", OITB.\"TransferAc\" AS \"OITB.TransferAc\", OITB.\"RevenuesAc\" AS \"OITB.RevenuesAc\", OITB.\"VarianceAc\" AS \"OITB.VarianceAc\", OITB.\"DecreasAc\" AS \"OITB.DecreasAc\", OITB.\"IncreasAc\" AS \"OITB.IncreasAc\", OITB.\"ReturnAc\" AS \"OITB.ReturnAc\", OITB.\"ExpensesAc\" AS \"OITB.ExpensesAc\", OITB.\"EURevenuAc\" AS \"OITB.EURevenuAc\", OITB.\"EUExpensAc\" AS \"OITB.EUExpensAc\", OITB.\"FrRevenuAc\" AS \"OITB.FrRevenuAc\", OITB.\"FrExpensAc\" AS \"OITB.FrExpensAc\", OITB.\"ExmptIncom\" AS \"OITB.ExmptIncom\", OITB.\"CycleCode\" AS \"OITB.CycleCode\", OITB.\"Alert\" AS \"OITB.Alert\", OITB.\"PriceDifAc\" AS \"OITB.PriceDifAc\", OITB.\"ExchangeAc\" AS \"OITB.ExchangeAc\", OITB.\"BalanceAcc\" AS \"OITB.BalanceAcc\", OITB.\"PurchaseAc\" AS \"OITB.PurchaseAc\", OITB.\"PAReturnAc\" AS \"OITB.PAReturnAc\", OITB.\"PurchOfsAc\" AS \"OITB.PurchOfsAc\", OITB.\"ShpdGdsAct\" AS \"OITB.ShpdGdsAct\", OITB.\"VatRevAct\" AS \"OITB.VatRevAct\", OITB.\"DecresGlAc\" AS \"OITB.DecresGlAc\", OITB.\"IncresGlAc\" AS \"OITB.IncresGlAc\", OITB.\"InvntSys\" AS \"OITB.InvntSys\", OITB.\"PlaningSys\" AS \"OITB.PlaningSys\", OITB.\"PrcrmntMtd\" AS \"OITB.PrcrmntMtd\", OITB.\"OrdrIntrvl\" AS \"OITB.OrdrIntrvl\", OITB.\"OrdrMulti\" AS \"OITB.OrdrMulti\", OITB.\"MinOrdrQty\" AS \"OITB.MinOrdrQty\", OITB.\"LeadTime\" AS \"OITB.LeadTime\", OITB.\"StokRvlAct\" AS \"OITB.StokRvlAct\", OITB.\"StkOffsAct\" AS \"OITB.StkOffsAct\", OITB.\"WipAcct\" AS \"OITB.WipAcct\", OITB.\"WipVarAcct\" AS \"OITB.WipVarAcct\", OITB.\"CostRvlAct\" AS \"OITB.CostRvlAct\", OITB.\"CstOffsAct\" AS \"OITB.CstOffsAct\", OITB.\"ExpClrAct\" AS \"OITB.ExpClrAct\", OITB.\"ExpOfstAct\" AS \"OITB.ExpOfstAct\", OITB.\"Object\" AS \"OITB.Object\", OITB.\"logInstanc\" AS \"OITB.logInstanc\", OITB.\"createDate\" AS \"OITB.createDate\", OITB.\"userSign2\" AS \"OITB.userSign2\", OITB.\"updateDate\" AS \"OITB.updateDate\", OITB.\"ARCMAct\" AS \"OITB.ARCMAct\", OITB.\"ARCMFrnAct\" AS \"OITB.ARCMFrnAct\", OITB.\"ARCMEUAct\" AS \"OITB.ARCMEUAct\", OITB.\"ARCMExpAct\" AS \"OITB.ARCMExpAct\", OITB.\"APCMAct\" AS \"OITB.APCMAct\", OITB.\"APCMFrnAct\" AS \"OITB.APCMFrnAct\", OITB.\"APCMEUAct\" AS \"OITB.APCMEUAct\", OITB.\"RevRetAct\" AS \"OITB.RevRetAct\", OITB.\"ItemClass\" AS \"OITB.ItemClass\", OITB.\"OSvcCode\" AS \"OITB.OSvcCode\", OITB.\"ISvcCode\" AS \"OITB.ISvcCode\", OITB.\"ServiceGrp\" AS \"OITB.ServiceGrp\", OITB.\"NCMCode\" AS \"OITB.NCMCode\", OITB.\"MatType\" AS \"OITB.MatType\", OITB.\"MatGrp\" AS \"OITB.MatGrp\", OITB.\"ProductSrc\" AS \"OITB.ProductSrc\", OITB.\"NegStckAct\" AS \"OITB.NegStckAct\", OITB.\"StkInTnAct\" AS \"OITB.StkInTnAct\", OITB.\"PurBalAct\" AS \"OITB.PurBalAct\", OITB.\"WhICenAct\" AS \"OITB.WhICenAct\", OITB.\"WhOCenAct\" AS \"OITB.WhOCenAct\", OITB.\"WipOffset\" AS \"OITB.WipOffset\", OITB.\"StockOffst\" AS \"OITB.StockOffst\", OITB.\"UgpEntry\" AS \"OITB.UgpEntry\", OITB.\"IUoMEntry\" AS \"OITB.IUoMEntry\", OITB.\"ToleranDay\" AS \"OITB.ToleranDay\", OITB.\"RuleCode\" AS \"OITB.RuleCode\", OITB.\"CompoWH\" AS \"OITB.CompoWH\"";

		#endregion

		#region Eigenschaften

		/// <summary>
		/// Changing the prefix after STANDARD_SELECT_STATEMENT has been read once does not alter
		/// that cached statement, though it does change TABLE_NAME, SelectCount, Update and Insert
		/// from then on.
		/// </summary>
		public virtual string TABLE_NAME_PREFIX
		{
		    get
		    {
		        return mTABLE_NAME_PREFIX;
		    }
            set
            {
                // Any string is accepted, including null; with null the String.Format calls treat
                // it as empty and the name is used without prefix.
                mTABLE_NAME_PREFIX = value;
            }
		}

		/// <summary>
		/// Getter and setter work on different forms: the setter takes a bare name, the getter
		/// returns a whole FROM-clause fragment. Assigning a value read from TABLE_NAME back to it
		/// would put the quotes and the alias inside the stored name.
		/// </summary>
		public virtual string TABLE_NAME
		{
		    get
		    {
                // This yields a quoted name with the alias OITB, for example prefix "X_" gives
                // "\"X_OITB\" AS OITB". The alias is what lets the "OITB.<column>" references in
                // ALLE_SPALTEN resolve with any prefix. Update and Insert use the prefix and
                // mTABLE_NAME without the alias.
                return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
		    }
            set
            {
                // Only the name part is replaced; prefix and alias stay. With prefix X_ and the
                // value ITB2, the getter then yields "X_ITB2" in double quotes followed by AS
                // OITB.
                mTABLE_NAME = value;
            }
		}

		/// <summary>
		/// Alle Spalten der Tabelle
		/// </summary>
		public static string ALLE_SPALTEN
		{
		    // Static, so the column list is the same for every instance and cannot follow the
		    // prefix; only the FROM part of a statement carries the table name.
		    get
		    {
		        return mALLE_SPALTEN;
		    }
		}

		/// <summary>
		/// Standard-Select Statement
		/// </summary>
		public virtual String STANDARD_SELECT_STATEMENT
		{
		    get
		    {
		        // Built lazily on first read and kept afterwards: with an empty prefix it becomes
		        // SELECT <ALLE_SPALTEN> FROM "OITB" AS OITB. Since the test only checks for empty,
		        // later changes to TABLE_NAME_PREFIX or TABLE_NAME are not picked up once it has
		        // been built.
		        if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
		        {
		            // Reads the virtual TABLE_NAME, so an override of the table name in a subclass
		            // also ends up in the cached statement.
		            mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }

		        // Every call after the first returns the same string without rebuilding it.
		        return mSTANDARD_SELECT_STATEMENT;
		    }
		}

	    /// <summary>
	    /// Returns the same provider the methods here use, so anything a caller sets through it
	    /// shares the statement and parameter state those methods work on.
	    /// </summary>
	    public virtual NiSQLAnbieter SQLInterface
	    {
	        get
	        {
	            return mSQLInterface;
	        }
	    }

		#endregion
		#region Methoden
		/// <summary>
		/// Runs any caller-supplied statement and maps the result with FillDOs. The statement must
		/// return every aliased column of ALLE_SPALTEN, because FillDOs reads each of them by name
		/// and the DataRow indexer throws ArgumentException for a column that is not in the table.
		/// </summary>
		public virtual IList<NcDoOITB> Select( string pSQLStatement, Dictionary<string, object> pParameter, IList<String> pCustomFields )
		{
            IList<NcDoOITB> dos = new List<NcDoOITB>();

            // The statement is set first, then the parameters. Dictionary keys go to
            // ParameterHinzufuegen unchanged, so they must be written the way the placeholders
            // appear in the statement text, as Update does with @WhereItmsGrpCod.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            // A null dictionary means a statement without parameters; an empty dictionary has the
            // same effect.
            if( pParameter != null )
            {
                foreach( var p in pParameter )
                {
                    mSQLInterface.ParameterHinzufuegen( p.Key, p.Value );
                }
            }

            // The only call that touches the database in this method; its DataTable is passed on
            // to FillDOs as it is.
            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();

            // A null result gives an empty list, so callers receive the same empty list for a null
            // result as for a result with no rows.
            if( lDataTable == null )
	            return dos;

            // Rows read here are marked as loaded and unchanged, so a following Update on one of
            // them does nothing until its Modified flag is set again.
            dos = FillDOs( lDataTable, pIsFromDB: true, pModified: false, pCustomFields: pCustomFields );

	        return dos;
		}

		/// <summary>
		/// Turns each DataRow into a new NcDoOITB. For every column the same rule holds: a null
		/// cell, DBNull (whose ToString is empty) or an empty string becomes null on the object,
		/// anything else is converted by column type. pIsFromDB and pModified are copied onto every
		/// object, so rows from other sources can be marked as new or as dirty.
		/// </summary>
		public virtual IList<NcDoOITB> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<String> pCustomFields)
		{
		    IList<NcDoOITB> dos = new List<NcDoOITB>();
			NcDoOITB lDo;

			// A null table yields an empty list, and a table without rows yields one through the
			// loop below.
			if (pDataTable == null)
				return dos;

			// Rows are handled in table order and the returned list keeps that order.
			foreach( DataRow lDR in pDataTable.Rows)
			{
				// A new object per row, so no object is shared between rows; flags and custom
				// fields are set on it only after all standard columns.
				lDo = new NcDoOITB();
                // Integer columns go through double first, parsed with the en-GB number format so
                // that a text value like "12.0" reads as 12 whatever the thread culture is.
                // Convert.ToInt32 then rounds to the nearest integer with ties to even, so 2.5
                // becomes 2 and 3.5 becomes 4; values outside the Int32 range throw
                // OverflowException.
                if (lDR["OITB.ItmsGrpCod"] == null || String.IsNullOrEmpty(lDR["OITB.ItmsGrpCod"].ToString()))
    			    lDo.ItmsGrpCod = null;
                else
				   lDo.ItmsGrpCod = Convert.ToInt32(Convert.ToDouble(lDR["OITB.ItmsGrpCod"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // String columns use NcCastHelper.ConvertTo with String.Empty as fallback. Because
                // empty strings were mapped to null just above, a loaded object never holds an
                // empty string in these fields, which matters for the comparison against
                // OriginalValues in Update.
                if (lDR["OITB.ItmsGrpNam"] == null || String.IsNullOrEmpty(lDR["OITB.ItmsGrpNam"].ToString()))
    			    lDo.ItmsGrpNam = null;
                else
                   lDo.ItmsGrpNam = NcCastHelper.ConvertTo<String>(lDR["OITB.ItmsGrpNam"], String.Empty);
                if (lDR["OITB.Locked"] == null || String.IsNullOrEmpty(lDR["OITB.Locked"].ToString()))
    			    lDo.Locked = null;
                else
                   lDo.Locked = NcCastHelper.ConvertTo<String>(lDR["OITB.Locked"], String.Empty);
                if (lDR["OITB.DataSource"] == null || String.IsNullOrEmpty(lDR["OITB.DataSource"].ToString()))
    			    lDo.DataSource = null;
                else
                   lDo.DataSource = NcCastHelper.ConvertTo<String>(lDR["OITB.DataSource"], String.Empty);
                // Same double-then-int path as ItmsGrpCod; an empty or DBNull cell gives null, not
                // 0, so a missing value and a stored 0 stay distinguishable.
                if (lDR["OITB.UserSign"] == null || String.IsNullOrEmpty(lDR["OITB.UserSign"].ToString()))
    			    lDo.UserSign = null;
                else
				   lDo.UserSign = Convert.ToInt32(Convert.ToDouble(lDR["OITB.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.BalInvntAc"] == null || String.IsNullOrEmpty(lDR["OITB.BalInvntAc"].ToString()))
    			    lDo.BalInvntAc = null;
                else
                   lDo.BalInvntAc = NcCastHelper.ConvertTo<String>(lDR["OITB.BalInvntAc"], String.Empty);
                if (lDR["OITB.SaleCostAc"] == null || String.IsNullOrEmpty(lDR["OITB.SaleCostAc"].ToString()))
    			    lDo.SaleCostAc = null;
                else
                   lDo.SaleCostAc = NcCastHelper.ConvertTo<String>(lDR["OITB.SaleCostAc"], String.Empty);
                if (lDR["OITB.TransferAc"] == null || String.IsNullOrEmpty(lDR["OITB.TransferAc"].ToString()))
    			    lDo.TransferAc = null;
                else
                   lDo.TransferAc = NcCastHelper.ConvertTo<String>(lDR["OITB.TransferAc"], String.Empty);
                if (lDR["OITB.RevenuesAc"] == null || String.IsNullOrEmpty(lDR["OITB.RevenuesAc"].ToString()))
    			    lDo.RevenuesAc = null;
                else
                   lDo.RevenuesAc = NcCastHelper.ConvertTo<String>(lDR["OITB.RevenuesAc"], String.Empty);
                if (lDR["OITB.VarianceAc"] == null || String.IsNullOrEmpty(lDR["OITB.VarianceAc"].ToString()))
    			    lDo.VarianceAc = null;
                else
                   lDo.VarianceAc = NcCastHelper.ConvertTo<String>(lDR["OITB.VarianceAc"], String.Empty);
                if (lDR["OITB.DecreasAc"] == null || String.IsNullOrEmpty(lDR["OITB.DecreasAc"].ToString()))
    			    lDo.DecreasAc = null;
                else
                   lDo.DecreasAc = NcCastHelper.ConvertTo<String>(lDR["OITB.DecreasAc"], String.Empty);
                if (lDR["OITB.IncreasAc"] == null || String.IsNullOrEmpty(lDR["OITB.IncreasAc"].ToString()))
    			    lDo.IncreasAc = null;
                else
                   lDo.IncreasAc = NcCastHelper.ConvertTo<String>(lDR["OITB.IncreasAc"], String.Empty);
                if (lDR["OITB.ReturnAc"] == null || String.IsNullOrEmpty(lDR["OITB.ReturnAc"].ToString()))
    			    lDo.ReturnAc = null;
                else
                   lDo.ReturnAc = NcCastHelper.ConvertTo<String>(lDR["OITB.ReturnAc"], String.Empty);
                if (lDR["OITB.ExpensesAc"] == null || String.IsNullOrEmpty(lDR["OITB.ExpensesAc"].ToString()))
    			    lDo.ExpensesAc = null;
                else
                   lDo.ExpensesAc = NcCastHelper.ConvertTo<String>(lDR["OITB.ExpensesAc"], String.Empty);
                if (lDR["OITB.EURevenuAc"] == null || String.IsNullOrEmpty(lDR["OITB.EURevenuAc"].ToString()))
    			    lDo.EURevenuAc = null;
                else
                   lDo.EURevenuAc = NcCastHelper.ConvertTo<String>(lDR["OITB.EURevenuAc"], String.Empty);
                if (lDR["OITB.EUExpensAc"] == null || String.IsNullOrEmpty(lDR["OITB.EUExpensAc"].ToString()))
    			    lDo.EUExpensAc = null;
                else
                   lDo.EUExpensAc = NcCastHelper.ConvertTo<String>(lDR["OITB.EUExpensAc"], String.Empty);
                if (lDR["OITB.FrRevenuAc"] == null || String.IsNullOrEmpty(lDR["OITB.FrRevenuAc"].ToString()))
    			    lDo.FrRevenuAc = null;
                else
                   lDo.FrRevenuAc = NcCastHelper.ConvertTo<String>(lDR["OITB.FrRevenuAc"], String.Empty);
                if (lDR["OITB.FrExpensAc"] == null || String.IsNullOrEmpty(lDR["OITB.FrExpensAc"].ToString()))
    			    lDo.FrExpensAc = null;
                else
                   lDo.FrExpensAc = NcCastHelper.ConvertTo<String>(lDR["OITB.FrExpensAc"], String.Empty);
                if (lDR["OITB.ExmptIncom"] == null || String.IsNullOrEmpty(lDR["OITB.ExmptIncom"].ToString()))
    			    lDo.ExmptIncom = null;
                else
                   lDo.ExmptIncom = NcCastHelper.ConvertTo<String>(lDR["OITB.ExmptIncom"], String.Empty);
                if (lDR["OITB.CycleCode"] == null || String.IsNullOrEmpty(lDR["OITB.CycleCode"].ToString()))
    			    lDo.CycleCode = null;
                else
				   lDo.CycleCode = Convert.ToInt32(Convert.ToDouble(lDR["OITB.CycleCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.Alert"] == null || String.IsNullOrEmpty(lDR["OITB.Alert"].ToString()))
    			    lDo.Alert = null;
                else
                   lDo.Alert = NcCastHelper.ConvertTo<String>(lDR["OITB.Alert"], String.Empty);
                if (lDR["OITB.PriceDifAc"] == null || String.IsNullOrEmpty(lDR["OITB.PriceDifAc"].ToString()))
    			    lDo.PriceDifAc = null;
                else
                   lDo.PriceDifAc = NcCastHelper.ConvertTo<String>(lDR["OITB.PriceDifAc"], String.Empty);
                if (lDR["OITB.ExchangeAc"] == null || String.IsNullOrEmpty(lDR["OITB.ExchangeAc"].ToString()))
    			    lDo.ExchangeAc = null;
                else
                   lDo.ExchangeAc = NcCastHelper.ConvertTo<String>(lDR["OITB.ExchangeAc"], String.Empty);
                if (lDR["OITB.BalanceAcc"] == null || String.IsNullOrEmpty(lDR["OITB.BalanceAcc"].ToString()))
    			    lDo.BalanceAcc = null;
                else
                   lDo.BalanceAcc = NcCastHelper.ConvertTo<String>(lDR["OITB.BalanceAcc"], String.Empty);
                if (lDR["OITB.PurchaseAc"] == null || String.IsNullOrEmpty(lDR["OITB.PurchaseAc"].ToString()))
    			    lDo.PurchaseAc = null;
                else
                   lDo.PurchaseAc = NcCastHelper.ConvertTo<String>(lDR["OITB.PurchaseAc"], String.Empty);
                if (lDR["OITB.PAReturnAc"] == null || String.IsNullOrEmpty(lDR["OITB.PAReturnAc"].ToString()))
    			    lDo.PAReturnAc = null;
                else
                   lDo.PAReturnAc = NcCastHelper.ConvertTo<String>(lDR["OITB.PAReturnAc"], String.Empty);
                if (lDR["OITB.PurchOfsAc"] == null || String.IsNullOrEmpty(lDR["OITB.PurchOfsAc"].ToString()))
    			    lDo.PurchOfsAc = null;
                else
                   lDo.PurchOfsAc = NcCastHelper.ConvertTo<String>(lDR["OITB.PurchOfsAc"], String.Empty);
                if (lDR["OITB.ShpdGdsAct"] == null || String.IsNullOrEmpty(lDR["OITB.ShpdGdsAct"].ToString()))
    			    lDo.ShpdGdsAct = null;
                else
                   lDo.ShpdGdsAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ShpdGdsAct"], String.Empty);
                if (lDR["OITB.VatRevAct"] == null || String.IsNullOrEmpty(lDR["OITB.VatRevAct"].ToString()))
    			    lDo.VatRevAct = null;
                else
                   lDo.VatRevAct = NcCastHelper.ConvertTo<String>(lDR["OITB.VatRevAct"], String.Empty);
                if (lDR["OITB.DecresGlAc"] == null || String.IsNullOrEmpty(lDR["OITB.DecresGlAc"].ToString()))
    			    lDo.DecresGlAc = null;
                else
                   lDo.DecresGlAc = NcCastHelper.ConvertTo<String>(lDR["OITB.DecresGlAc"], String.Empty);
                if (lDR["OITB.IncresGlAc"] == null || String.IsNullOrEmpty(lDR["OITB.IncresGlAc"].ToString()))
    			    lDo.IncresGlAc = null;
                else
                   lDo.IncresGlAc = NcCastHelper.ConvertTo<String>(lDR["OITB.IncresGlAc"], String.Empty);
                if (lDR["OITB.InvntSys"] == null || String.IsNullOrEmpty(lDR["OITB.InvntSys"].ToString()))
    			    lDo.InvntSys = null;
                else
                   lDo.InvntSys = NcCastHelper.ConvertTo<String>(lDR["OITB.InvntSys"], String.Empty);
                if (lDR["OITB.PlaningSys"] == null || String.IsNullOrEmpty(lDR["OITB.PlaningSys"].ToString()))
    			    lDo.PlaningSys = null;
                else
                   lDo.PlaningSys = NcCastHelper.ConvertTo<String>(lDR["OITB.PlaningSys"], String.Empty);
                if (lDR["OITB.PrcrmntMtd"] == null || String.IsNullOrEmpty(lDR["OITB.PrcrmntMtd"].ToString()))
    			    lDo.PrcrmntMtd = null;
                else
                   lDo.PrcrmntMtd = NcCastHelper.ConvertTo<String>(lDR["OITB.PrcrmntMtd"], String.Empty);
                if (lDR["OITB.OrdrIntrvl"] == null || String.IsNullOrEmpty(lDR["OITB.OrdrIntrvl"].ToString()))
    			    lDo.OrdrIntrvl = null;
                else
				   lDo.OrdrIntrvl = Convert.ToInt32(Convert.ToDouble(lDR["OITB.OrdrIntrvl"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // OrdrMulti and MinOrdrQty stay doubles. Reading them with the en-GB format means
                // a text cell "2.5" gives 2.5, where a culture with a comma decimal separator and
                // a dot group separator could read it as 25.
                if (lDR["OITB.OrdrMulti"] == null || String.IsNullOrEmpty(lDR["OITB.OrdrMulti"].ToString()))
    			    lDo.OrdrMulti = null;
                else
				   lDo.OrdrMulti = Convert.ToDouble(lDR["OITB.OrdrMulti"], CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                if (lDR["OITB.MinOrdrQty"] == null || String.IsNullOrEmpty(lDR["OITB.MinOrdrQty"].ToString()))
    			    lDo.MinOrdrQty = null;
                else
				   lDo.MinOrdrQty = Convert.ToDouble(lDR["OITB.MinOrdrQty"], CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                if (lDR["OITB.LeadTime"] == null || String.IsNullOrEmpty(lDR["OITB.LeadTime"].ToString()))
    			    lDo.LeadTime = null;
                else
				   lDo.LeadTime = Convert.ToInt32(Convert.ToDouble(lDR["OITB.LeadTime"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.StokRvlAct"] == null || String.IsNullOrEmpty(lDR["OITB.StokRvlAct"].ToString()))
    			    lDo.StokRvlAct = null;
                else
                   lDo.StokRvlAct = NcCastHelper.ConvertTo<String>(lDR["OITB.StokRvlAct"], String.Empty);
                if (lDR["OITB.StkOffsAct"] == null || String.IsNullOrEmpty(lDR["OITB.StkOffsAct"].ToString()))
    			    lDo.StkOffsAct = null;
                else
                   lDo.StkOffsAct = NcCastHelper.ConvertTo<String>(lDR["OITB.StkOffsAct"], String.Empty);
                if (lDR["OITB.WipAcct"] == null || String.IsNullOrEmpty(lDR["OITB.WipAcct"].ToString()))
    			    lDo.WipAcct = null;
                else
                   lDo.WipAcct = NcCastHelper.ConvertTo<String>(lDR["OITB.WipAcct"], String.Empty);
                if (lDR["OITB.WipVarAcct"] == null || String.IsNullOrEmpty(lDR["OITB.WipVarAcct"].ToString()))
    			    lDo.WipVarAcct = null;
                else
                   lDo.WipVarAcct = NcCastHelper.ConvertTo<String>(lDR["OITB.WipVarAcct"], String.Empty);
                if (lDR["OITB.CostRvlAct"] == null || String.IsNullOrEmpty(lDR["OITB.CostRvlAct"].ToString()))
    			    lDo.CostRvlAct = null;
                else
                   lDo.CostRvlAct = NcCastHelper.ConvertTo<String>(lDR["OITB.CostRvlAct"], String.Empty);
                if (lDR["OITB.CstOffsAct"] == null || String.IsNullOrEmpty(lDR["OITB.CstOffsAct"].ToString()))
    			    lDo.CstOffsAct = null;
                else
                   lDo.CstOffsAct = NcCastHelper.ConvertTo<String>(lDR["OITB.CstOffsAct"], String.Empty);
                if (lDR["OITB.ExpClrAct"] == null || String.IsNullOrEmpty(lDR["OITB.ExpClrAct"].ToString()))
    			    lDo.ExpClrAct = null;
                else
                   lDo.ExpClrAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ExpClrAct"], String.Empty);
                if (lDR["OITB.ExpOfstAct"] == null || String.IsNullOrEmpty(lDR["OITB.ExpOfstAct"].ToString()))
    			    lDo.ExpOfstAct = null;
                else
                   lDo.ExpOfstAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ExpOfstAct"], String.Empty);
                if (lDR["OITB.Object"] == null || String.IsNullOrEmpty(lDR["OITB.Object"].ToString()))
    			    lDo.Object = null;
                else
                   lDo.Object = NcCastHelper.ConvertTo<String>(lDR["OITB.Object"], String.Empty);
                // The result column is OITB.logInstanc with a lower-case l while the property is
                // LogInstanc; the aliases in ALLE_SPALTEN keep the database spelling, so the
                // lookup keys here must match it exactly, as with createDate, userSign2 and
                // updateDate.
                if (lDR["OITB.logInstanc"] == null || String.IsNullOrEmpty(lDR["OITB.logInstanc"].ToString()))
    			    lDo.LogInstanc = null;
                else
				   lDo.LogInstanc = Convert.ToInt32(Convert.ToDouble(lDR["OITB.logInstanc"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                // The date is parsed from the cell's ToString text by
                // NcDateTimeHelper.ParseExtended. If the cell holds a DateTime, that text follows
                // the current culture's formatting, and that is what the helper receives.
                if (lDR["OITB.createDate"] == null || String.IsNullOrEmpty(lDR["OITB.createDate"].ToString()))
    			    lDo.CreateDate = null;
                else
                   lDo.CreateDate = NcDateTimeHelper.ParseExtended(lDR["OITB.createDate"].ToString());
                if (lDR["OITB.userSign2"] == null || String.IsNullOrEmpty(lDR["OITB.userSign2"].ToString()))
    			    lDo.UserSign2 = null;
                else
				   lDo.UserSign2 = Convert.ToInt32(Convert.ToDouble(lDR["OITB.userSign2"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.updateDate"] == null || String.IsNullOrEmpty(lDR["OITB.updateDate"].ToString()))
    			    lDo.UpdateDate = null;
                else
                   lDo.UpdateDate = NcDateTimeHelper.ParseExtended(lDR["OITB.updateDate"].ToString());
                if (lDR["OITB.ARCMAct"] == null || String.IsNullOrEmpty(lDR["OITB.ARCMAct"].ToString()))
    			    lDo.ARCMAct = null;
                else
                   lDo.ARCMAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ARCMAct"], String.Empty);
                if (lDR["OITB.ARCMFrnAct"] == null || String.IsNullOrEmpty(lDR["OITB.ARCMFrnAct"].ToString()))
    			    lDo.ARCMFrnAct = null;
                else
                   lDo.ARCMFrnAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ARCMFrnAct"], String.Empty);
                if (lDR["OITB.ARCMEUAct"] == null || String.IsNullOrEmpty(lDR["OITB.ARCMEUAct"].ToString()))
    			    lDo.ARCMEUAct = null;
                else
                   lDo.ARCMEUAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ARCMEUAct"], String.Empty);
                if (lDR["OITB.ARCMExpAct"] == null || String.IsNullOrEmpty(lDR["OITB.ARCMExpAct"].ToString()))
    			    lDo.ARCMExpAct = null;
                else
                   lDo.ARCMExpAct = NcCastHelper.ConvertTo<String>(lDR["OITB.ARCMExpAct"], String.Empty);
                if (lDR["OITB.APCMAct"] == null || String.IsNullOrEmpty(lDR["OITB.APCMAct"].ToString()))
    			    lDo.APCMAct = null;
                else
                   lDo.APCMAct = NcCastHelper.ConvertTo<String>(lDR["OITB.APCMAct"], String.Empty);
                if (lDR["OITB.APCMFrnAct"] == null || String.IsNullOrEmpty(lDR["OITB.APCMFrnAct"].ToString()))
    			    lDo.APCMFrnAct = null;
                else
                   lDo.APCMFrnAct = NcCastHelper.ConvertTo<String>(lDR["OITB.APCMFrnAct"], String.Empty);
                if (lDR["OITB.APCMEUAct"] == null || String.IsNullOrEmpty(lDR["OITB.APCMEUAct"].ToString()))
    			    lDo.APCMEUAct = null;
                else
                   lDo.APCMEUAct = NcCastHelper.ConvertTo<String>(lDR["OITB.APCMEUAct"], String.Empty);
                if (lDR["OITB.RevRetAct"] == null || String.IsNullOrEmpty(lDR["OITB.RevRetAct"].ToString()))
    			    lDo.RevRetAct = null;
                else
                   lDo.RevRetAct = NcCastHelper.ConvertTo<String>(lDR["OITB.RevRetAct"], String.Empty);
                if (lDR["OITB.ItemClass"] == null || String.IsNullOrEmpty(lDR["OITB.ItemClass"].ToString()))
    			    lDo.ItemClass = null;
                else
                   lDo.ItemClass = NcCastHelper.ConvertTo<String>(lDR["OITB.ItemClass"], String.Empty);
                if (lDR["OITB.OSvcCode"] == null || String.IsNullOrEmpty(lDR["OITB.OSvcCode"].ToString()))
    			    lDo.OSvcCode = null;
                else
				   lDo.OSvcCode = Convert.ToInt32(Convert.ToDouble(lDR["OITB.OSvcCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.ISvcCode"] == null || String.IsNullOrEmpty(lDR["OITB.ISvcCode"].ToString()))
    			    lDo.ISvcCode = null;
                else
				   lDo.ISvcCode = Convert.ToInt32(Convert.ToDouble(lDR["OITB.ISvcCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.ServiceGrp"] == null || String.IsNullOrEmpty(lDR["OITB.ServiceGrp"].ToString()))
    			    lDo.ServiceGrp = null;
                else
				   lDo.ServiceGrp = Convert.ToInt32(Convert.ToDouble(lDR["OITB.ServiceGrp"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.NCMCode"] == null || String.IsNullOrEmpty(lDR["OITB.NCMCode"].ToString()))
    			    lDo.NCMCode = null;
                else
				   lDo.NCMCode = Convert.ToInt32(Convert.ToDouble(lDR["OITB.NCMCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.MatType"] == null || String.IsNullOrEmpty(lDR["OITB.MatType"].ToString()))
    			    lDo.MatType = null;
                else
                   lDo.MatType = NcCastHelper.ConvertTo<String>(lDR["OITB.MatType"], String.Empty);
                if (lDR["OITB.MatGrp"] == null || String.IsNullOrEmpty(lDR["OITB.MatGrp"].ToString()))
    			    lDo.MatGrp = null;
                else
				   lDo.MatGrp = Convert.ToInt32(Convert.ToDouble(lDR["OITB.MatGrp"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.ProductSrc"] == null || String.IsNullOrEmpty(lDR["OITB.ProductSrc"].ToString()))
    			    lDo.ProductSrc = null;
                else
                   lDo.ProductSrc = NcCastHelper.ConvertTo<String>(lDR["OITB.ProductSrc"], String.Empty);
                if (lDR["OITB.NegStckAct"] == null || String.IsNullOrEmpty(lDR["OITB.NegStckAct"].ToString()))
    			    lDo.NegStckAct = null;
                else
                   lDo.NegStckAct = NcCastHelper.ConvertTo<String>(lDR["OITB.NegStckAct"], String.Empty);
                if (lDR["OITB.StkInTnAct"] == null || String.IsNullOrEmpty(lDR["OITB.StkInTnAct"].ToString()))
    			    lDo.StkInTnAct = null;
                else
                   lDo.StkInTnAct = NcCastHelper.ConvertTo<String>(lDR["OITB.StkInTnAct"], String.Empty);
                if (lDR["OITB.PurBalAct"] == null || String.IsNullOrEmpty(lDR["OITB.PurBalAct"].ToString()))
    			    lDo.PurBalAct = null;
                else
                   lDo.PurBalAct = NcCastHelper.ConvertTo<String>(lDR["OITB.PurBalAct"], String.Empty);
                if (lDR["OITB.WhICenAct"] == null || String.IsNullOrEmpty(lDR["OITB.WhICenAct"].ToString()))
    			    lDo.WhICenAct = null;
                else
                   lDo.WhICenAct = NcCastHelper.ConvertTo<String>(lDR["OITB.WhICenAct"], String.Empty);
                if (lDR["OITB.WhOCenAct"] == null || String.IsNullOrEmpty(lDR["OITB.WhOCenAct"].ToString()))
    			    lDo.WhOCenAct = null;
                else
                   lDo.WhOCenAct = NcCastHelper.ConvertTo<String>(lDR["OITB.WhOCenAct"], String.Empty);
                if (lDR["OITB.WipOffset"] == null || String.IsNullOrEmpty(lDR["OITB.WipOffset"].ToString()))
    			    lDo.WipOffset = null;
                else
                   lDo.WipOffset = NcCastHelper.ConvertTo<String>(lDR["OITB.WipOffset"], String.Empty);
                if (lDR["OITB.StockOffst"] == null || String.IsNullOrEmpty(lDR["OITB.StockOffst"].ToString()))
    			    lDo.StockOffst = null;
                else
                   lDo.StockOffst = NcCastHelper.ConvertTo<String>(lDR["OITB.StockOffst"], String.Empty);
                if (lDR["OITB.UgpEntry"] == null || String.IsNullOrEmpty(lDR["OITB.UgpEntry"].ToString()))
    			    lDo.UgpEntry = null;
                else
				   lDo.UgpEntry = Convert.ToInt32(Convert.ToDouble(lDR["OITB.UgpEntry"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.IUoMEntry"] == null || String.IsNullOrEmpty(lDR["OITB.IUoMEntry"].ToString()))
    			    lDo.IUoMEntry = null;
                else
				   lDo.IUoMEntry = Convert.ToInt32(Convert.ToDouble(lDR["OITB.IUoMEntry"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.ToleranDay"] == null || String.IsNullOrEmpty(lDR["OITB.ToleranDay"].ToString()))
    			    lDo.ToleranDay = null;
                else
				   lDo.ToleranDay = Convert.ToInt32(Convert.ToDouble(lDR["OITB.ToleranDay"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                if (lDR["OITB.RuleCode"] == null || String.IsNullOrEmpty(lDR["OITB.RuleCode"].ToString()))
    			    lDo.RuleCode = null;
                else
                   lDo.RuleCode = NcCastHelper.ConvertTo<String>(lDR["OITB.RuleCode"], String.Empty);
                if (lDR["OITB.CompoWH"] == null || String.IsNullOrEmpty(lDR["OITB.CompoWH"].ToString()))
    			    lDo.CompoWH = null;
                else
                   lDo.CompoWH = NcCastHelper.ConvertTo<String>(lDR["OITB.CompoWH"], String.Empty);

                // Custom fields are copied raw: the cell object is stored without conversion, so
                // an empty database value arrives as DBNull.Value, not null. Each name must be a
                // column of the result exactly as written, or the indexer throws.
                if( pCustomFields != null )
                {
                    for( int i = 0; i < pCustomFields.Count; i++ )
                    {
                        lDo.CustomFields.Add( pCustomFields[i], lDR[pCustomFields[i]] );
                    }
                }

				// Set last, after every property assignment, so the object ends up with exactly
				// the flags the caller passed, whatever the assignments above did to them.
				lDo.IsFromDB = pIsFromDB;
				lDo.Modified = pModified;
				dos.Add(lDo);
			}

			// The list is never null; it is empty when the table is null or has no rows.
			return dos;
		}
		/// <summary> 
		/// Datensätze aus der Datenbank holen.
		/// </summary>
		public virtual IList<NcDoOITB> Select()
		{
			// Shortest read path: the cached standard statement with no parameters and no custom
			// fields, returning every row of the table.
			return Select( STANDARD_SELECT_STATEMENT, null, null );
		}

		/// <summary> 
		/// Datensätze aus der Datenbank holen.
		/// </summary>
		public virtual IList<NcDoOITB> Select( IList<String> pCustomFields )
		{
            // With custom fields the statement is assembled here instead of using the cached one.
            // For U_A and U_B it becomes SELECT <ALLE_SPALTEN> , OITB.U_A , OITB.U_B  FROM OITB,
            // and FillDOs then reads U_A and U_B from each row by those names. The field names go
            // into the SQL text as given, unquoted.
            if( pCustomFields != null )
            {
                String sql = String.Format( "SELECT {0} ", ALLE_SPALTEN );

                for( int i = 0; i < pCustomFields.Count; i++ )
                {
                    // Each pass wraps the text built so far and appends one more column, keeping
                    // the field order of the list.
                    sql = String.Format( "{0}, OITB.{1} ", sql, pCustomFields[i] );
                }

                // The FROM clause names OITB directly instead of using TABLE_NAME, so
                // TABLE_NAME_PREFIX and a changed table name do not apply to this query.
                sql = String.Format( "{0} FROM OITB", sql );

                return Select( sql, null, pCustomFields );
            }
            else
            {
                // A null list falls back to the standard statement; an empty but non-null list
                // still takes the branch above and selects only the standard columns from OITB.
                return Select( STANDARD_SELECT_STATEMENT, null, null );
            }
		}

		/// <summary>
		/// Counts all rows of the table without a filter. With no prefix the statement reads SELECT
		/// COUNT(*) AS Anzahl FROM "OITB" AS OITB.
		/// </summary>
		public virtual int SelectCount()
		{
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable lDT = mSQLInterface.SQLAbfrageAusfuehren();

			// A null result counts as 0; otherwise the value in the first row and column of the
			// COUNT result is returned.
			if (lDT == null)
				return 0; 

            // Convert.ToInt32 accepts the count whether the provider returns it as int, long or
            // decimal, as long as it fits into an int.
            return Convert.ToInt32(lDT.Rows[0][0]);
		}

        /// <summary>
        /// Builds an UPDATE from the fields that changed and runs it with the caller's WHERE text.
        /// pWhereBedingung is appended verbatim after the SET list, so it must begin with WHERE and
        /// use parameter names supplied in pParameter; with an empty condition the statement has no
        /// WHERE and applies to every row.
        /// </summary>
        public virtual NcDoOITB Update(NcDoOITB pDo, string pWhereBedingung,
            IDictionary<string, object> pParameter)
        {
            // An unmodified object comes back as it is and the provider is not touched, so callers
            // must set Modified after changing a field or nothing is written.
            if (!pDo.Modified)
                return pDo;

            // The cast assumes OriginalValues holds a NcDoOITB. Without OriginalValues every
            // non-null field counts as changed and is written.
            NcDoOITB original = (NcDoOITB)pDo.OriginalValues ?? new NcDoOITB();

            string lSQLStatement = "";

            // The target is the prefixed name in quotes without alias, for example "X_OITB" for
            // prefix X_, since the SET list uses bare column names.
            lSQLStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Nullable fields are compared with Nullable.Equals: a set value against a null
            // original is unequal and is written, two equal values are skipped. A null value on
            // pDo is never written, so this method does not set a column to NULL.
            if (pDo.ItmsGrpCod.HasValue)
            {
                if (!pDo.ItmsGrpCod.Equals(original.ItmsGrpCod))
                {
                    // Each changed column adds a fragment of the form "ItmsGrpCod"=@ItmsGrpCod
                    // followed by comma and space, and a parameter under the same name; the last
                    // comma is cut off once all columns are checked.
                    lSQLStatement = String.Format("{0} \"ItmsGrpCod\"=@ItmsGrpCod, ", lSQLStatement, pDo.ItmsGrpCod);
                    mSQLInterface.ParameterHinzufuegen("@ItmsGrpCod", pDo.ItmsGrpCod);
                }
            }
            // Strings are compared with string.Equals, which is ordinal and case-sensitive: "abc"
            // against "ABC" counts as a change, and any text against a null original counts as one
            // too.
            if (pDo.ItmsGrpNam != null && !pDo.ItmsGrpNam.Equals(original.ItmsGrpNam))
            {
                lSQLStatement = String.Format("{0} \"ItmsGrpNam\"=@ItmsGrpNam, ", lSQLStatement, pDo.ItmsGrpNam);
                mSQLInterface.ParameterHinzufuegen("@ItmsGrpNam", pDo.ItmsGrpNam);
            }
            if (pDo.Locked != null && !pDo.Locked.Equals(original.Locked))
            {
                lSQLStatement = String.Format("{0} \"Locked\"=@Locked, ", lSQLStatement, pDo.Locked);
                mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
            }
            if (pDo.DataSource != null && !pDo.DataSource.Equals(original.DataSource))
            {
                lSQLStatement = String.Format("{0} \"DataSource\"=@DataSource, ", lSQLStatement, pDo.DataSource);
                mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
            }
            if (pDo.UserSign.HasValue)
            {
                if (!pDo.UserSign.Equals(original.UserSign))
                {
                    lSQLStatement = String.Format("{0} \"UserSign\"=@UserSign, ", lSQLStatement, pDo.UserSign);
                    mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
                }
            }
            if (pDo.BalInvntAc != null && !pDo.BalInvntAc.Equals(original.BalInvntAc))
            {
                lSQLStatement = String.Format("{0} \"BalInvntAc\"=@BalInvntAc, ", lSQLStatement, pDo.BalInvntAc);
                mSQLInterface.ParameterHinzufuegen("@BalInvntAc", pDo.BalInvntAc);
            }
            if (pDo.SaleCostAc != null && !pDo.SaleCostAc.Equals(original.SaleCostAc))
            {
                lSQLStatement = String.Format("{0} \"SaleCostAc\"=@SaleCostAc, ", lSQLStatement, pDo.SaleCostAc);
                mSQLInterface.ParameterHinzufuegen("@SaleCostAc", pDo.SaleCostAc);
            }
            if (pDo.TransferAc != null && !pDo.TransferAc.Equals(original.TransferAc))
            {
                lSQLStatement = String.Format("{0} \"TransferAc\"=@TransferAc, ", lSQLStatement, pDo.TransferAc);
                mSQLInterface.ParameterHinzufuegen("@TransferAc", pDo.TransferAc);
            }
            if (pDo.RevenuesAc != null && !pDo.RevenuesAc.Equals(original.RevenuesAc))
            {
                lSQLStatement = String.Format("{0} \"RevenuesAc\"=@RevenuesAc, ", lSQLStatement, pDo.RevenuesAc);
                mSQLInterface.ParameterHinzufuegen("@RevenuesAc", pDo.RevenuesAc);
            }
            if (pDo.VarianceAc != null && !pDo.VarianceAc.Equals(original.VarianceAc))
            {
                lSQLStatement = String.Format("{0} \"VarianceAc\"=@VarianceAc, ", lSQLStatement, pDo.VarianceAc);
                mSQLInterface.ParameterHinzufuegen("@VarianceAc", pDo.VarianceAc);
            }
            if (pDo.DecreasAc != null && !pDo.DecreasAc.Equals(original.DecreasAc))
            {
                lSQLStatement = String.Format("{0} \"DecreasAc\"=@DecreasAc, ", lSQLStatement, pDo.DecreasAc);
                mSQLInterface.ParameterHinzufuegen("@DecreasAc", pDo.DecreasAc);
            }
            if (pDo.IncreasAc != null && !pDo.IncreasAc.Equals(original.IncreasAc))
            {
                lSQLStatement = String.Format("{0} \"IncreasAc\"=@IncreasAc, ", lSQLStatement, pDo.IncreasAc);
                mSQLInterface.ParameterHinzufuegen("@IncreasAc", pDo.IncreasAc);
            }
            if (pDo.ReturnAc != null && !pDo.ReturnAc.Equals(original.ReturnAc))
            {
                lSQLStatement = String.Format("{0} \"ReturnAc\"=@ReturnAc, ", lSQLStatement, pDo.ReturnAc);
                mSQLInterface.ParameterHinzufuegen("@ReturnAc", pDo.ReturnAc);
            }
            if (pDo.ExpensesAc != null && !pDo.ExpensesAc.Equals(original.ExpensesAc))
            {
                lSQLStatement = String.Format("{0} \"ExpensesAc\"=@ExpensesAc, ", lSQLStatement, pDo.ExpensesAc);
                mSQLInterface.ParameterHinzufuegen("@ExpensesAc", pDo.ExpensesAc);
            }
            if (pDo.EURevenuAc != null && !pDo.EURevenuAc.Equals(original.EURevenuAc))
            {
                lSQLStatement = String.Format("{0} \"EURevenuAc\"=@EURevenuAc, ", lSQLStatement, pDo.EURevenuAc);
                mSQLInterface.ParameterHinzufuegen("@EURevenuAc", pDo.EURevenuAc);
            }
            if (pDo.EUExpensAc != null && !pDo.EUExpensAc.Equals(original.EUExpensAc))
            {
                lSQLStatement = String.Format("{0} \"EUExpensAc\"=@EUExpensAc, ", lSQLStatement, pDo.EUExpensAc);
                mSQLInterface.ParameterHinzufuegen("@EUExpensAc", pDo.EUExpensAc);
            }
            if (pDo.FrRevenuAc != null && !pDo.FrRevenuAc.Equals(original.FrRevenuAc))
            {
                lSQLStatement = String.Format("{0} \"FrRevenuAc\"=@FrRevenuAc, ", lSQLStatement, pDo.FrRevenuAc);
                mSQLInterface.ParameterHinzufuegen("@FrRevenuAc", pDo.FrRevenuAc);
            }
            if (pDo.FrExpensAc != null && !pDo.FrExpensAc.Equals(original.FrExpensAc))
            {
                lSQLStatement = String.Format("{0} \"FrExpensAc\"=@FrExpensAc, ", lSQLStatement, pDo.FrExpensAc);
                mSQLInterface.ParameterHinzufuegen("@FrExpensAc", pDo.FrExpensAc);
            }
            if (pDo.ExmptIncom != null && !pDo.ExmptIncom.Equals(original.ExmptIncom))
            {
                lSQLStatement = String.Format("{0} \"ExmptIncom\"=@ExmptIncom, ", lSQLStatement, pDo.ExmptIncom);
                mSQLInterface.ParameterHinzufuegen("@ExmptIncom", pDo.ExmptIncom);
            }
            // The nullable rule in numbers: 5 against an original 5 is skipped, 5 against a null
            // original is written, and null is skipped whatever the original holds.
            if (pDo.CycleCode.HasValue)
            {
                if (!pDo.CycleCode.Equals(original.CycleCode))
                {
                    lSQLStatement = String.Format("{0} \"CycleCode\"=@CycleCode, ", lSQLStatement, pDo.CycleCode);
                    mSQLInterface.ParameterHinzufuegen("@CycleCode", pDo.CycleCode);
                }
            }
            if (pDo.Alert != null && !pDo.Alert.Equals(original.Alert))
            {
                lSQLStatement = String.Format("{0} \"Alert\"=@Alert, ", lSQLStatement, pDo.Alert);
                mSQLInterface.ParameterHinzufuegen("@Alert", pDo.Alert);
            }
            if (pDo.PriceDifAc != null && !pDo.PriceDifAc.Equals(original.PriceDifAc))
            {
                lSQLStatement = String.Format("{0} \"PriceDifAc\"=@PriceDifAc, ", lSQLStatement, pDo.PriceDifAc);
                mSQLInterface.ParameterHinzufuegen("@PriceDifAc", pDo.PriceDifAc);
            }
            if (pDo.ExchangeAc != null && !pDo.ExchangeAc.Equals(original.ExchangeAc))
            {
                lSQLStatement = String.Format("{0} \"ExchangeAc\"=@ExchangeAc, ", lSQLStatement, pDo.ExchangeAc);
                mSQLInterface.ParameterHinzufuegen("@ExchangeAc", pDo.ExchangeAc);
            }
            if (pDo.BalanceAcc != null && !pDo.BalanceAcc.Equals(original.BalanceAcc))
            {
                lSQLStatement = String.Format("{0} \"BalanceAcc\"=@BalanceAcc, ", lSQLStatement, pDo.BalanceAcc);
                mSQLInterface.ParameterHinzufuegen("@BalanceAcc", pDo.BalanceAcc);
            }
            if (pDo.PurchaseAc != null && !pDo.PurchaseAc.Equals(original.PurchaseAc))
            {
                lSQLStatement = String.Format("{0} \"PurchaseAc\"=@PurchaseAc, ", lSQLStatement, pDo.PurchaseAc);
                mSQLInterface.ParameterHinzufuegen("@PurchaseAc", pDo.PurchaseAc);
            }
            if (pDo.PAReturnAc != null && !pDo.PAReturnAc.Equals(original.PAReturnAc))
            {
                lSQLStatement = String.Format("{0} \"PAReturnAc\"=@PAReturnAc, ", lSQLStatement, pDo.PAReturnAc);
                mSQLInterface.ParameterHinzufuegen("@PAReturnAc", pDo.PAReturnAc);
            }
            if (pDo.PurchOfsAc != null && !pDo.PurchOfsAc.Equals(original.PurchOfsAc))
            {
                lSQLStatement = String.Format("{0} \"PurchOfsAc\"=@PurchOfsAc, ", lSQLStatement, pDo.PurchOfsAc);
                mSQLInterface.ParameterHinzufuegen("@PurchOfsAc", pDo.PurchOfsAc);
            }
            if (pDo.ShpdGdsAct != null && !pDo.ShpdGdsAct.Equals(original.ShpdGdsAct))
            {
                lSQLStatement = String.Format("{0} \"ShpdGdsAct\"=@ShpdGdsAct, ", lSQLStatement, pDo.ShpdGdsAct);
                mSQLInterface.ParameterHinzufuegen("@ShpdGdsAct", pDo.ShpdGdsAct);
            }
            if (pDo.VatRevAct != null && !pDo.VatRevAct.Equals(original.VatRevAct))
            {
                lSQLStatement = String.Format("{0} \"VatRevAct\"=@VatRevAct, ", lSQLStatement, pDo.VatRevAct);
                mSQLInterface.ParameterHinzufuegen("@VatRevAct", pDo.VatRevAct);
            }
            if (pDo.DecresGlAc != null && !pDo.DecresGlAc.Equals(original.DecresGlAc))
            {
                lSQLStatement = String.Format("{0} \"DecresGlAc\"=@DecresGlAc, ", lSQLStatement, pDo.DecresGlAc);
                mSQLInterface.ParameterHinzufuegen("@DecresGlAc", pDo.DecresGlAc);
            }
            if (pDo.IncresGlAc != null && !pDo.IncresGlAc.Equals(original.IncresGlAc))
            {
                lSQLStatement = String.Format("{0} \"IncresGlAc\"=@IncresGlAc, ", lSQLStatement, pDo.IncresGlAc);
                mSQLInterface.ParameterHinzufuegen("@IncresGlAc", pDo.IncresGlAc);
            }
            if (pDo.InvntSys != null && !pDo.InvntSys.Equals(original.InvntSys))
            {
                lSQLStatement = String.Format("{0} \"InvntSys\"=@InvntSys, ", lSQLStatement, pDo.InvntSys);
                mSQLInterface.ParameterHinzufuegen("@InvntSys", pDo.InvntSys);
            }
            if (pDo.PlaningSys != null && !pDo.PlaningSys.Equals(original.PlaningSys))
            {
                lSQLStatement = String.Format("{0} \"PlaningSys\"=@PlaningSys, ", lSQLStatement, pDo.PlaningSys);
                mSQLInterface.ParameterHinzufuegen("@PlaningSys", pDo.PlaningSys);
            }
            if (pDo.PrcrmntMtd != null && !pDo.PrcrmntMtd.Equals(original.PrcrmntMtd))
            {
                lSQLStatement = String.Format("{0} \"PrcrmntMtd\"=@PrcrmntMtd, ", lSQLStatement, pDo.PrcrmntMtd);
                mSQLInterface.ParameterHinzufuegen("@PrcrmntMtd", pDo.PrcrmntMtd);
            }
            if (pDo.OrdrIntrvl.HasValue)
            {
                if (!pDo.OrdrIntrvl.Equals(original.OrdrIntrvl))
                {
                    lSQLStatement = String.Format("{0} \"OrdrIntrvl\"=@OrdrIntrvl, ", lSQLStatement, pDo.OrdrIntrvl);
                    mSQLInterface.ParameterHinzufuegen("@OrdrIntrvl", pDo.OrdrIntrvl);
                }
            }
            // Doubles are compared exactly through Equals, so a value computed as 0.1 + 0.2
            // against a stored 0.3 is seen as a change and written.
            if (pDo.OrdrMulti.HasValue)
            {
                if (!pDo.OrdrMulti.Equals(original.OrdrMulti))
                {
                    lSQLStatement = String.Format("{0} \"OrdrMulti\"=@OrdrMulti, ", lSQLStatement, pDo.OrdrMulti);
                    mSQLInterface.ParameterHinzufuegen("@OrdrMulti", pDo.OrdrMulti);
                }
            }
            if (pDo.MinOrdrQty.HasValue)
            {
                if (!pDo.MinOrdrQty.Equals(original.MinOrdrQty))
                {
                    lSQLStatement = String.Format("{0} \"MinOrdrQty\"=@MinOrdrQty, ", lSQLStatement, pDo.MinOrdrQty);
                    mSQLInterface.ParameterHinzufuegen("@MinOrdrQty", pDo.MinOrdrQty);
                }
            }
            if (pDo.LeadTime.HasValue)
            {
                if (!pDo.LeadTime.Equals(original.LeadTime))
                {
                    lSQLStatement = String.Format("{0} \"LeadTime\"=@LeadTime, ", lSQLStatement, pDo.LeadTime);
                    mSQLInterface.ParameterHinzufuegen("@LeadTime", pDo.LeadTime);
                }
            }
            if (pDo.StokRvlAct != null && !pDo.StokRvlAct.Equals(original.StokRvlAct))
            {
                lSQLStatement = String.Format("{0} \"StokRvlAct\"=@StokRvlAct, ", lSQLStatement, pDo.StokRvlAct);
                mSQLInterface.ParameterHinzufuegen("@StokRvlAct", pDo.StokRvlAct);
            }
            if (pDo.StkOffsAct != null && !pDo.StkOffsAct.Equals(original.StkOffsAct))
            {
                lSQLStatement = String.Format("{0} \"StkOffsAct\"=@StkOffsAct, ", lSQLStatement, pDo.StkOffsAct);
                mSQLInterface.ParameterHinzufuegen("@StkOffsAct", pDo.StkOffsAct);
            }
            if (pDo.WipAcct != null && !pDo.WipAcct.Equals(original.WipAcct))
            {
                lSQLStatement = String.Format("{0} \"WipAcct\"=@WipAcct, ", lSQLStatement, pDo.WipAcct);
                mSQLInterface.ParameterHinzufuegen("@WipAcct", pDo.WipAcct);
            }
            if (pDo.WipVarAcct != null && !pDo.WipVarAcct.Equals(original.WipVarAcct))
            {
                lSQLStatement = String.Format("{0} \"WipVarAcct\"=@WipVarAcct, ", lSQLStatement, pDo.WipVarAcct);
                mSQLInterface.ParameterHinzufuegen("@WipVarAcct", pDo.WipVarAcct);
            }
            if (pDo.CostRvlAct != null && !pDo.CostRvlAct.Equals(original.CostRvlAct))
            {
                lSQLStatement = String.Format("{0} \"CostRvlAct\"=@CostRvlAct, ", lSQLStatement, pDo.CostRvlAct);
                mSQLInterface.ParameterHinzufuegen("@CostRvlAct", pDo.CostRvlAct);
            }
            if (pDo.CstOffsAct != null && !pDo.CstOffsAct.Equals(original.CstOffsAct))
            {
                lSQLStatement = String.Format("{0} \"CstOffsAct\"=@CstOffsAct, ", lSQLStatement, pDo.CstOffsAct);
                mSQLInterface.ParameterHinzufuegen("@CstOffsAct", pDo.CstOffsAct);
            }
            if (pDo.ExpClrAct != null && !pDo.ExpClrAct.Equals(original.ExpClrAct))
            {
                lSQLStatement = String.Format("{0} \"ExpClrAct\"=@ExpClrAct, ", lSQLStatement, pDo.ExpClrAct);
                mSQLInterface.ParameterHinzufuegen("@ExpClrAct", pDo.ExpClrAct);
            }
            if (pDo.ExpOfstAct != null && !pDo.ExpOfstAct.Equals(original.ExpOfstAct))
            {
                lSQLStatement = String.Format("{0} \"ExpOfstAct\"=@ExpOfstAct, ", lSQLStatement, pDo.ExpOfstAct);
                mSQLInterface.ParameterHinzufuegen("@ExpOfstAct", pDo.ExpOfstAct);
            }
            if (pDo.Object != null && !pDo.Object.Equals(original.Object))
            {
                lSQLStatement = String.Format("{0} \"Object\"=@Object, ", lSQLStatement, pDo.Object);
                mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
            }
            // The SET list keeps the database spelling (logInstanc, createDate, userSign2,
            // updateDate) while the parameter names use the property spelling such as @LogInstanc;
            // Insert binds the same parameter names.
            if (pDo.LogInstanc.HasValue)
            {
                if (!pDo.LogInstanc.Equals(original.LogInstanc))
                {
                    lSQLStatement = String.Format("{0} \"logInstanc\"=@LogInstanc, ", lSQLStatement, pDo.LogInstanc);
                    mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
                }
            }
            // CreateDate and UpdateDate are compared as whole DateTime values, so a difference of
            // a single tick counts as a change and is written.
            if (pDo.CreateDate.HasValue)
            {
                if (!pDo.CreateDate.Equals(original.CreateDate))
                {
                    lSQLStatement = String.Format("{0} \"createDate\"=@CreateDate, ", lSQLStatement, pDo.CreateDate);
                    mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
                }
            }
            if (pDo.UserSign2.HasValue)
            {
                if (!pDo.UserSign2.Equals(original.UserSign2))
                {
                    lSQLStatement = String.Format("{0} \"userSign2\"=@UserSign2, ", lSQLStatement, pDo.UserSign2);
                    mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
                }
            }
            if (pDo.UpdateDate.HasValue)
            {
                if (!pDo.UpdateDate.Equals(original.UpdateDate))
                {
                    lSQLStatement = String.Format("{0} \"updateDate\"=@UpdateDate, ", lSQLStatement, pDo.UpdateDate);
                    mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
                }
            }
            if (pDo.ARCMAct != null && !pDo.ARCMAct.Equals(original.ARCMAct))
            {
                lSQLStatement = String.Format("{0} \"ARCMAct\"=@ARCMAct, ", lSQLStatement, pDo.ARCMAct);
                mSQLInterface.ParameterHinzufuegen("@ARCMAct", pDo.ARCMAct);
            }
            if (pDo.ARCMFrnAct != null && !pDo.ARCMFrnAct.Equals(original.ARCMFrnAct))
            {
                lSQLStatement = String.Format("{0} \"ARCMFrnAct\"=@ARCMFrnAct, ", lSQLStatement, pDo.ARCMFrnAct);
                mSQLInterface.ParameterHinzufuegen("@ARCMFrnAct", pDo.ARCMFrnAct);
            }
            if (pDo.ARCMEUAct != null && !pDo.ARCMEUAct.Equals(original.ARCMEUAct))
            {
                lSQLStatement = String.Format("{0} \"ARCMEUAct\"=@ARCMEUAct, ", lSQLStatement, pDo.ARCMEUAct);
                mSQLInterface.ParameterHinzufuegen("@ARCMEUAct", pDo.ARCMEUAct);
            }
            if (pDo.ARCMExpAct != null && !pDo.ARCMExpAct.Equals(original.ARCMExpAct))
            {
                lSQLStatement = String.Format("{0} \"ARCMExpAct\"=@ARCMExpAct, ", lSQLStatement, pDo.ARCMExpAct);
                mSQLInterface.ParameterHinzufuegen("@ARCMExpAct", pDo.ARCMExpAct);
            }
            if (pDo.APCMAct != null && !pDo.APCMAct.Equals(original.APCMAct))
            {
                lSQLStatement = String.Format("{0} \"APCMAct\"=@APCMAct, ", lSQLStatement, pDo.APCMAct);
                mSQLInterface.ParameterHinzufuegen("@APCMAct", pDo.APCMAct);
            }
            if (pDo.APCMFrnAct != null && !pDo.APCMFrnAct.Equals(original.APCMFrnAct))
            {
                lSQLStatement = String.Format("{0} \"APCMFrnAct\"=@APCMFrnAct, ", lSQLStatement, pDo.APCMFrnAct);
                mSQLInterface.ParameterHinzufuegen("@APCMFrnAct", pDo.APCMFrnAct);
            }
            if (pDo.APCMEUAct != null && !pDo.APCMEUAct.Equals(original.APCMEUAct))
            {
                lSQLStatement = String.Format("{0} \"APCMEUAct\"=@APCMEUAct, ", lSQLStatement, pDo.APCMEUAct);
                mSQLInterface.ParameterHinzufuegen("@APCMEUAct", pDo.APCMEUAct);
            }
            if (pDo.RevRetAct != null && !pDo.RevRetAct.Equals(original.RevRetAct))
            {
                lSQLStatement = String.Format("{0} \"RevRetAct\"=@RevRetAct, ", lSQLStatement, pDo.RevRetAct);
                mSQLInterface.ParameterHinzufuegen("@RevRetAct", pDo.RevRetAct);
            }
            if (pDo.ItemClass != null && !pDo.ItemClass.Equals(original.ItemClass))
            {
                lSQLStatement = String.Format("{0} \"ItemClass\"=@ItemClass, ", lSQLStatement, pDo.ItemClass);
                mSQLInterface.ParameterHinzufuegen("@ItemClass", pDo.ItemClass);
            }
            if (pDo.OSvcCode.HasValue)
            {
                if (!pDo.OSvcCode.Equals(original.OSvcCode))
                {
                    lSQLStatement = String.Format("{0} \"OSvcCode\"=@OSvcCode, ", lSQLStatement, pDo.OSvcCode);
                    mSQLInterface.ParameterHinzufuegen("@OSvcCode", pDo.OSvcCode);
                }
            }
            if (pDo.ISvcCode.HasValue)
            {
                if (!pDo.ISvcCode.Equals(original.ISvcCode))
                {
                    lSQLStatement = String.Format("{0} \"ISvcCode\"=@ISvcCode, ", lSQLStatement, pDo.ISvcCode);
                    mSQLInterface.ParameterHinzufuegen("@ISvcCode", pDo.ISvcCode);
                }
            }
            if (pDo.ServiceGrp.HasValue)
            {
                if (!pDo.ServiceGrp.Equals(original.ServiceGrp))
                {
                    lSQLStatement = String.Format("{0} \"ServiceGrp\"=@ServiceGrp, ", lSQLStatement, pDo.ServiceGrp);
                    mSQLInterface.ParameterHinzufuegen("@ServiceGrp", pDo.ServiceGrp);
                }
            }
            if (pDo.NCMCode.HasValue)
            {
                if (!pDo.NCMCode.Equals(original.NCMCode))
                {
                    lSQLStatement = String.Format("{0} \"NCMCode\"=@NCMCode, ", lSQLStatement, pDo.NCMCode);
                    mSQLInterface.ParameterHinzufuegen("@NCMCode", pDo.NCMCode);
                }
            }
            if (pDo.MatType != null && !pDo.MatType.Equals(original.MatType))
            {
                lSQLStatement = String.Format("{0} \"MatType\"=@MatType, ", lSQLStatement, pDo.MatType);
                mSQLInterface.ParameterHinzufuegen("@MatType", pDo.MatType);
            }
            if (pDo.MatGrp.HasValue)
            {
                if (!pDo.MatGrp.Equals(original.MatGrp))
                {
                    lSQLStatement = String.Format("{0} \"MatGrp\"=@MatGrp, ", lSQLStatement, pDo.MatGrp);
                    mSQLInterface.ParameterHinzufuegen("@MatGrp", pDo.MatGrp);
                }
            }
            if (pDo.ProductSrc != null && !pDo.ProductSrc.Equals(original.ProductSrc))
            {
                lSQLStatement = String.Format("{0} \"ProductSrc\"=@ProductSrc, ", lSQLStatement, pDo.ProductSrc);
                mSQLInterface.ParameterHinzufuegen("@ProductSrc", pDo.ProductSrc);
            }
            if (pDo.NegStckAct != null && !pDo.NegStckAct.Equals(original.NegStckAct))
            {
                lSQLStatement = String.Format("{0} \"NegStckAct\"=@NegStckAct, ", lSQLStatement, pDo.NegStckAct);
                mSQLInterface.ParameterHinzufuegen("@NegStckAct", pDo.NegStckAct);
            }
            if (pDo.StkInTnAct != null && !pDo.StkInTnAct.Equals(original.StkInTnAct))
            {
                lSQLStatement = String.Format("{0} \"StkInTnAct\"=@StkInTnAct, ", lSQLStatement, pDo.StkInTnAct);
                mSQLInterface.ParameterHinzufuegen("@StkInTnAct", pDo.StkInTnAct);
            }
            if (pDo.PurBalAct != null && !pDo.PurBalAct.Equals(original.PurBalAct))
            {
                lSQLStatement = String.Format("{0} \"PurBalAct\"=@PurBalAct, ", lSQLStatement, pDo.PurBalAct);
                mSQLInterface.ParameterHinzufuegen("@PurBalAct", pDo.PurBalAct);
            }
            if (pDo.WhICenAct != null && !pDo.WhICenAct.Equals(original.WhICenAct))
            {
                lSQLStatement = String.Format("{0} \"WhICenAct\"=@WhICenAct, ", lSQLStatement, pDo.WhICenAct);
                mSQLInterface.ParameterHinzufuegen("@WhICenAct", pDo.WhICenAct);
            }
            if (pDo.WhOCenAct != null && !pDo.WhOCenAct.Equals(original.WhOCenAct))
            {
                lSQLStatement = String.Format("{0} \"WhOCenAct\"=@WhOCenAct, ", lSQLStatement, pDo.WhOCenAct);
                mSQLInterface.ParameterHinzufuegen("@WhOCenAct", pDo.WhOCenAct);
            }
            if (pDo.WipOffset != null && !pDo.WipOffset.Equals(original.WipOffset))
            {
                lSQLStatement = String.Format("{0} \"WipOffset\"=@WipOffset, ", lSQLStatement, pDo.WipOffset);
                mSQLInterface.ParameterHinzufuegen("@WipOffset", pDo.WipOffset);
            }
            if (pDo.StockOffst != null && !pDo.StockOffst.Equals(original.StockOffst))
            {
                lSQLStatement = String.Format("{0} \"StockOffst\"=@StockOffst, ", lSQLStatement, pDo.StockOffst);
                mSQLInterface.ParameterHinzufuegen("@StockOffst", pDo.StockOffst);
            }
            if (pDo.UgpEntry.HasValue)
            {
                if (!pDo.UgpEntry.Equals(original.UgpEntry))
                {
                    lSQLStatement = String.Format("{0} \"UgpEntry\"=@UgpEntry, ", lSQLStatement, pDo.UgpEntry);
                    mSQLInterface.ParameterHinzufuegen("@UgpEntry", pDo.UgpEntry);
                }
            }
            if (pDo.IUoMEntry.HasValue)
            {
                if (!pDo.IUoMEntry.Equals(original.IUoMEntry))
                {
                    lSQLStatement = String.Format("{0} \"IUoMEntry\"=@IUoMEntry, ", lSQLStatement, pDo.IUoMEntry);
                    mSQLInterface.ParameterHinzufuegen("@IUoMEntry", pDo.IUoMEntry);
                }
            }
            if (pDo.ToleranDay.HasValue)
            {
                if (!pDo.ToleranDay.Equals(original.ToleranDay))
                {
                    lSQLStatement = String.Format("{0} \"ToleranDay\"=@ToleranDay, ", lSQLStatement, pDo.ToleranDay);
                    mSQLInterface.ParameterHinzufuegen("@ToleranDay", pDo.ToleranDay);
                }
            }
            if (pDo.RuleCode != null && !pDo.RuleCode.Equals(original.RuleCode))
            {
                lSQLStatement = String.Format("{0} \"RuleCode\"=@RuleCode, ", lSQLStatement, pDo.RuleCode);
                mSQLInterface.ParameterHinzufuegen("@RuleCode", pDo.RuleCode);
            }
            if (pDo.CompoWH != null && !pDo.CompoWH.Equals(original.CompoWH))
            {
                lSQLStatement = String.Format("{0} \"CompoWH\"=@CompoWH, ", lSQLStatement, pDo.CompoWH);
                mSQLInterface.ParameterHinzufuegen("@CompoWH", pDo.CompoWH);
            }

            // Every custom field is added without comparing it to any original value, so all of
            // them are written on each Update with Modified set. Keys go into the SQL unquoted and
            // become parameter names with an @ in front, for example U_X gives U_X=@U_X.
            if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    lSQLStatement = string.Format("{0} {1}=@{1}, ", lSQLStatement, customField.Key);

                    mSQLInterface.ParameterHinzufuegen($"@{customField.Key}", customField.Value);
                }
            }

            // If no column was added, the statement still ends in SET and holds no comma-space
            // pair, so LastIndexOf returns -1 and the object comes back with Modified still true;
            // no statement runs.
            if (lSQLStatement.LastIndexOf(", ") <= 0)
                return pDo;

            // Cuts the last comma-space pair and everything after it, so UPDATE "OITB" SET
            // "Locked"=@Locked with its trailing comma becomes the same text without it; the WHERE
            // text is then appended after a space.
            lSQLStatement = lSQLStatement.Substring(0, lSQLStatement.LastIndexOf(", "));
            lSQLStatement = string.Format("{0} {1}", lSQLStatement, pWhereBedingung);

            // The statement text is set only now, after the SET parameters have already been
            // handed to the provider.
            mSQLInterface.SQLAnweisung = lSQLStatement;

            // Where parameters are added after the SET parameters. The same name must not be used
            // on both sides. Update(pDo) binds the old code as @WhereItmsGrpCod, so a changed code
            // set through @ItmsGrpCod does not clash with it.
            if (pParameter != null)
            {
                foreach (var p in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(p.Key, p.Value);
                }
            }

            // If this call throws, the exception propagates before Modified is cleared, so a write
            // that fails leaves the object marked as modified.
            mSQLInterface.SQLBefehlAusfuehren(false);

            // IsFromDB is left as it was; only Modified is reset, and the same object that came in
            // is returned.
            pDo.Modified = false;

            return pDo;
        }
        
		/// <summary>
		/// ID muss definiert sein!
		/// </summary>
        public virtual NcDoOITB Update( NcDoOITB pDo )
        {
            // Updates the row identified by its item group code. The key value comes from
            // OriginalValues when present, so a row whose ItmsGrpCod was changed is still found
            // under its stored code; without OriginalValues the current code is the key.
            string lWhereBedingung = " WHERE ";


            IDictionary<string, object> parameter = new Dictionary<string, object>();

            NcDoOITB original = null;

            // With no OriginalValues the object itself supplies the key, so its current ItmsGrpCod
            // has to match the stored row.
            if (pDo.OriginalValues == null)
            {
                original = pDo;
            }
            else
            {
                // The cast throws InvalidCastException if OriginalValues holds an object of
                // another type.
                original = (NcDoOITB) pDo.OriginalValues;
            }

            // The condition is built as a list of "AND"-joined key columns and the final "AND " is
            // cut off below. With the single key here,
            // " WHERE  \"ItmsGrpCod\"=@WhereItmsGrpCod AND " becomes
            // " WHERE  \"ItmsGrpCod\"=@WhereItmsGrpCod ".
            lWhereBedingung = String.Format("{0} \"ItmsGrpCod\"=@WhereItmsGrpCod AND ", lWhereBedingung);

            // The dictionary is new on each call and holds only this key parameter, which Update
            // adds after all SET parameters; a null original code is passed on as a null value.
            parameter.Add("@WhereItmsGrpCod", original.ItmsGrpCod);

            //Letztes AND weglöschen
            lWhereBedingung = lWhereBedingung.Substring(0, lWhereBedingung.LastIndexOf("AND "));

            // The Modified check happens inside; with Modified false nothing runs even though the
            // WHERE text was built here.
            return Update(pDo, lWhereBedingung, parameter);
        }

		public virtual NcDoOITB Insert(NcDoOITB pDo)
		{
		    // The column list holds the same columns in the same order as ALLE_SPALTEN, and the
		    // Values list below follows that order, so position n in one list pairs with position
		    // n in the other.
		    mSQLInterface.SQLAnweisung = String.Format("INSERT INTO {0} (  ItmsGrpCod, ItmsGrpNam, Locked, DataSource, UserSign, BalInvntAc, SaleCostAc, TransferAc, RevenuesAc, VarianceAc, DecreasAc, IncreasAc, ReturnAc, ExpensesAc, EURevenuAc, EUExpensAc, FrRevenuAc, FrExpensAc, ExmptIncom, CycleCode, Alert, PriceDifAc, ExchangeAc, BalanceAcc, PurchaseAc, PAReturnAc, PurchOfsAc, ShpdGdsAct, VatRevAct, DecresGlAc, IncresGlAc, InvntSys, PlaningSys, PrcrmntMtd, OrdrIntrvl, OrdrMulti, MinOrdrQty, LeadTime, StokRvlAct, StkOffsAct, WipAcct, WipVarAcct, CostRvlAct, CstOffsAct, ExpClrAct, ExpOfstAct, Object, logInstanc, createDate, userSign2, updateDate, ARCMAct, ARCMFrnAct, ARCMEUAct, ARCMExpAct, APCMAct, APCMFrnAct, APCMEUAct, RevRetAct, ItemClass, OSvcCode, ISvcCode, ServiceGrp, NCMCode, MatType, MatGrp, ProductSrc, NegStckAct, StkInTnAct, PurBalAct, WhICenAct, WhOCenAct, WipOffset, StockOffst, UgpEntry, IUoMEntry, ToleranDay, RuleCode, CompoWH ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Custom field names are appended to the column list here and, in the same enumeration
            // order, to the Values list and the parameters below; the three loops must walk the
            // same unchanged collection so names and placeholders line up.
            if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    // The growing statement is kept in the provider's SQLAnweisung and read back
                    // on each step, so this relies on that property returning the text last set.
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            // Closes the column list; the Values list is opened next and closed by the second
            // closing parenthesis.
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @ItmsGrpCod, @ItmsGrpNam, @Locked, @DataSource, @UserSign, @BalInvntAc, @SaleCostAc, @TransferAc, @RevenuesAc, @VarianceAc, @DecreasAc, @IncreasAc, @ReturnAc, @ExpensesAc, @EURevenuAc, @EUExpensAc, @FrRevenuAc, @FrExpensAc, @ExmptIncom, @CycleCode, @Alert, @PriceDifAc, @ExchangeAc, @BalanceAcc, @PurchaseAc, @PAReturnAc, @PurchOfsAc, @ShpdGdsAct, @VatRevAct, @DecresGlAc, @IncresGlAc, @InvntSys, @PlaningSys, @PrcrmntMtd, @OrdrIntrvl, @OrdrMulti, @MinOrdrQty, @LeadTime, @StokRvlAct, @StkOffsAct, @WipAcct, @WipVarAcct, @CostRvlAct, @CstOffsAct, @ExpClrAct, @ExpOfstAct, @Object, @LogInstanc, @CreateDate, @UserSign2, @UpdateDate, @ARCMAct, @ARCMFrnAct, @ARCMEUAct, @ARCMExpAct, @APCMAct, @APCMFrnAct, @APCMEUAct, @RevRetAct, @ItemClass, @OSvcCode, @ISvcCode, @ServiceGrp, @NCMCode, @MatType, @MatGrp, @ProductSrc, @NegStckAct, @StkInTnAct, @PurBalAct, @WhICenAct, @WhOCenAct, @WipOffset, @StockOffst, @UgpEntry, @IUoMEntry, @ToleranDay, @RuleCode, @CompoWH");

            if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			// Every field is bound whether it is null or not, unlike Update, which skips nulls;
			// the names match the placeholders in the Values list, including @LogInstanc,
			// @CreateDate, @UserSign2 and @UpdateDate for the lower-case database columns.
			mSQLInterface.ParameterHinzufuegen("@ItmsGrpCod", pDo.ItmsGrpCod);
			mSQLInterface.ParameterHinzufuegen("@ItmsGrpNam", pDo.ItmsGrpNam);
			mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
			mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
			mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
			mSQLInterface.ParameterHinzufuegen("@BalInvntAc", pDo.BalInvntAc);
			mSQLInterface.ParameterHinzufuegen("@SaleCostAc", pDo.SaleCostAc);
			mSQLInterface.ParameterHinzufuegen("@TransferAc", pDo.TransferAc);
			mSQLInterface.ParameterHinzufuegen("@RevenuesAc", pDo.RevenuesAc);
			mSQLInterface.ParameterHinzufuegen("@VarianceAc", pDo.VarianceAc);
			mSQLInterface.ParameterHinzufuegen("@DecreasAc", pDo.DecreasAc);
			mSQLInterface.ParameterHinzufuegen("@IncreasAc", pDo.IncreasAc);
			mSQLInterface.ParameterHinzufuegen("@ReturnAc", pDo.ReturnAc);
			mSQLInterface.ParameterHinzufuegen("@ExpensesAc", pDo.ExpensesAc);
			mSQLInterface.ParameterHinzufuegen("@EURevenuAc", pDo.EURevenuAc);
			mSQLInterface.ParameterHinzufuegen("@EUExpensAc", pDo.EUExpensAc);
			mSQLInterface.ParameterHinzufuegen("@FrRevenuAc", pDo.FrRevenuAc);
			mSQLInterface.ParameterHinzufuegen("@FrExpensAc", pDo.FrExpensAc);
			mSQLInterface.ParameterHinzufuegen("@ExmptIncom", pDo.ExmptIncom);
			mSQLInterface.ParameterHinzufuegen("@CycleCode", pDo.CycleCode);
			mSQLInterface.ParameterHinzufuegen("@Alert", pDo.Alert);
			mSQLInterface.ParameterHinzufuegen("@PriceDifAc", pDo.PriceDifAc);
			mSQLInterface.ParameterHinzufuegen("@ExchangeAc", pDo.ExchangeAc);
			mSQLInterface.ParameterHinzufuegen("@BalanceAcc", pDo.BalanceAcc);
			mSQLInterface.ParameterHinzufuegen("@PurchaseAc", pDo.PurchaseAc);
			mSQLInterface.ParameterHinzufuegen("@PAReturnAc", pDo.PAReturnAc);
			mSQLInterface.ParameterHinzufuegen("@PurchOfsAc", pDo.PurchOfsAc);
			mSQLInterface.ParameterHinzufuegen("@ShpdGdsAct", pDo.ShpdGdsAct);
			mSQLInterface.ParameterHinzufuegen("@VatRevAct", pDo.VatRevAct);
			mSQLInterface.ParameterHinzufuegen("@DecresGlAc", pDo.DecresGlAc);
			mSQLInterface.ParameterHinzufuegen("@IncresGlAc", pDo.IncresGlAc);
			mSQLInterface.ParameterHinzufuegen("@InvntSys", pDo.InvntSys);
			mSQLInterface.ParameterHinzufuegen("@PlaningSys", pDo.PlaningSys);
			mSQLInterface.ParameterHinzufuegen("@PrcrmntMtd", pDo.PrcrmntMtd);
			mSQLInterface.ParameterHinzufuegen("@OrdrIntrvl", pDo.OrdrIntrvl);
			mSQLInterface.ParameterHinzufuegen("@OrdrMulti", pDo.OrdrMulti);
			mSQLInterface.ParameterHinzufuegen("@MinOrdrQty", pDo.MinOrdrQty);
			mSQLInterface.ParameterHinzufuegen("@LeadTime", pDo.LeadTime);
			mSQLInterface.ParameterHinzufuegen("@StokRvlAct", pDo.StokRvlAct);
			mSQLInterface.ParameterHinzufuegen("@StkOffsAct", pDo.StkOffsAct);
			mSQLInterface.ParameterHinzufuegen("@WipAcct", pDo.WipAcct);
			mSQLInterface.ParameterHinzufuegen("@WipVarAcct", pDo.WipVarAcct);
			mSQLInterface.ParameterHinzufuegen("@CostRvlAct", pDo.CostRvlAct);
			mSQLInterface.ParameterHinzufuegen("@CstOffsAct", pDo.CstOffsAct);
			mSQLInterface.ParameterHinzufuegen("@ExpClrAct", pDo.ExpClrAct);
			mSQLInterface.ParameterHinzufuegen("@ExpOfstAct", pDo.ExpOfstAct);
			mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
			mSQLInterface.ParameterHinzufuegen("@LogInstanc", pDo.LogInstanc);
			mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
			mSQLInterface.ParameterHinzufuegen("@UserSign2", pDo.UserSign2);
			mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
			mSQLInterface.ParameterHinzufuegen("@ARCMAct", pDo.ARCMAct);
			mSQLInterface.ParameterHinzufuegen("@ARCMFrnAct", pDo.ARCMFrnAct);
			mSQLInterface.ParameterHinzufuegen("@ARCMEUAct", pDo.ARCMEUAct);
			mSQLInterface.ParameterHinzufuegen("@ARCMExpAct", pDo.ARCMExpAct);
			mSQLInterface.ParameterHinzufuegen("@APCMAct", pDo.APCMAct);
			mSQLInterface.ParameterHinzufuegen("@APCMFrnAct", pDo.APCMFrnAct);
			mSQLInterface.ParameterHinzufuegen("@APCMEUAct", pDo.APCMEUAct);
			mSQLInterface.ParameterHinzufuegen("@RevRetAct", pDo.RevRetAct);
			mSQLInterface.ParameterHinzufuegen("@ItemClass", pDo.ItemClass);
			mSQLInterface.ParameterHinzufuegen("@OSvcCode", pDo.OSvcCode);
			mSQLInterface.ParameterHinzufuegen("@ISvcCode", pDo.ISvcCode);
			mSQLInterface.ParameterHinzufuegen("@ServiceGrp", pDo.ServiceGrp);
			mSQLInterface.ParameterHinzufuegen("@NCMCode", pDo.NCMCode);
			mSQLInterface.ParameterHinzufuegen("@MatType", pDo.MatType);
			mSQLInterface.ParameterHinzufuegen("@MatGrp", pDo.MatGrp);
			mSQLInterface.ParameterHinzufuegen("@ProductSrc", pDo.ProductSrc);
			mSQLInterface.ParameterHinzufuegen("@NegStckAct", pDo.NegStckAct);
			mSQLInterface.ParameterHinzufuegen("@StkInTnAct", pDo.StkInTnAct);
			mSQLInterface.ParameterHinzufuegen("@PurBalAct", pDo.PurBalAct);
			mSQLInterface.ParameterHinzufuegen("@WhICenAct", pDo.WhICenAct);
			mSQLInterface.ParameterHinzufuegen("@WhOCenAct", pDo.WhOCenAct);
			mSQLInterface.ParameterHinzufuegen("@WipOffset", pDo.WipOffset);
			mSQLInterface.ParameterHinzufuegen("@StockOffst", pDo.StockOffst);
			mSQLInterface.ParameterHinzufuegen("@UgpEntry", pDo.UgpEntry);
			mSQLInterface.ParameterHinzufuegen("@IUoMEntry", pDo.IUoMEntry);
			mSQLInterface.ParameterHinzufuegen("@ToleranDay", pDo.ToleranDay);
			mSQLInterface.ParameterHinzufuegen("@RuleCode", pDo.RuleCode);
			mSQLInterface.ParameterHinzufuegen("@CompoWH", pDo.CompoWH);

            if (pDo.CustomFields != null)
            {
                foreach (var customField in pDo.CustomFields)
                {
                    // Custom parameters get the same @-prefixed names as their placeholders in the
                    // Values list, and carry the stored object values unchanged.
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
                }
            }

            // If this call throws, IsFromDB and Modified keep the values they had before the
            // insert.
            mSQLInterface.SQLBefehlAusfuehren(false);

            // After a successful insert the object counts as loaded and unchanged, so a later
            // Update on it does nothing until Modified is set again.
            pDo.IsFromDB = true;
			pDo.Modified = false;

			return pDo;
		}

		#endregion
	}
}
