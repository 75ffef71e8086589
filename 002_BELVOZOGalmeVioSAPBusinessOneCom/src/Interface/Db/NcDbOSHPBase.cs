using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	/// <summary>
	/// Shipping Type - Base INTERFACE
	/// </summary>

	public class NcDbOSHPBase : NcDb
	{
		/// <summary>
		/// Shared by every call on this instance: statement text and parameters are set on it and
		/// then executed, so calls must not overlap.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;
		
		/// <summary>
		/// PREFIX of the table name. If not specified, empty string is used as table PREFIX.
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		
		/// <summary>
		/// Table name.
		/// </summary>
		private string mTABLE_NAME = "OSHP";
		
		/// <summary>
		/// Table Technical Name.
		/// </summary>
		private string mTABLE_NAME_CLEAN = "OSHP";
		
		/// <summary>
		/// Standard attributes for select statement.
		/// </summary>
		private static string mALLE_SPALTEN = " OSHP.\"TrnspCode\" AS \"OSHP.TrnspCode\", OSHP.\"TrnspName\" AS \"OSHP.TrnspName\", OSHP.\"DataSource\" AS \"OSHP.DataSource\", OSHP.\"UserSign\" AS \"OSHP.UserSign\", OSHP.\"WebSite\" AS \"OSHP.WebSite\"";
		
		
		/// <summary>
		/// Built on first read of STANDARD_SELECT_STATEMENT and cached, so a later change of
		/// TABLE_NAME or TABLE_NAME_PREFIX does not reach it.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		
		/// <summary>
		/// Konstruktor. Nimmt das zu benutzende SQL-Objekt als Parameter entgegen.
		/// </summary>
		/// <param name="pSQLInterface">Ausführendes SQL-Objekt</param>
		public NcDbOSHPBase(NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}
		
		/// <summary>
		/// PREFIX  of the table name.
		/// </summary>
		public virtual string TABLE_NAME_PREFIX {
			get {
				return mTABLE_NAME_PREFIX;
			}
			set {
				mTABLE_NAME_PREFIX = value;
			}
		}
		
		/// <summary>
		/// The table name
		/// </summary>
		public virtual string TABLE_NAME {
			get {
				// Quotes prefix and name together but keeps the alias OSHP, because the column
				// list and FillDOs use the OSHP qualifier. With prefix "X_" this gives "X_OSHP" AS
				// OSHP.
				return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
			set {
				// Only the name part can be replaced; the alias stays OSHP.
				mTABLE_NAME = value;
			}
		}

		/// <summary>
		/// Getter for all attributes.
		/// </summary>
		public static string ALLE_SPALTEN {
			get {
				return mALLE_SPALTEN;
			}
		}
		
		/// <summary>
		/// Standardselect für diese Datenbanktabelle
		/// </summary>
		public virtual string STANDARD_SELECT_STATEMENT {
			get {
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT)) {
					// An empty cache string counts as unset, so the statement is rebuilt until it
					// has content.
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		/// <summary>
		/// Liefert das ausführende SQL-Objekt.
		/// </summary>
		public virtual NiSQLAnbieter SQLInterface {
			get {
				return mSQLInterface;
			}
		}
		
		/// <summary>
		/// Selektiert die Versandarten aus der entsprechenden Datenbanktabelle und füllt sie in die DOs.
		/// </summary>
		/// <param name="pSQLStatement">Select-Statement.</param>
		/// <param name="pParameter">Benötigte Parameter für den entsprechenden SQL-Befehl</param>
		/// <param name="pCustomFields">List of additional fields.</param>
		/// <returns>Eine Collection von DOs, die den selektierten Datensätzen entsprechen.</returns>
		public virtual IList<NcDoOSHP> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<NcDoOSHP> vDOs = new List<NcDoOSHP> ();
			
			// The statement is set before the parameters are added, and the same provider then
			// runs it.
			mSQLInterface.SQLAnweisung = pSQLStatement;
			DataTable vDataTable;
			
			// Parameter werden mitgegeben
			if (pParameter != null) {
				foreach (KeyValuePair<string, object> pair in pParameter) {
					mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
				}
			}

			vDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			
			// A null result gives an empty list, the same as a query with no rows.
			if (vDataTable == null) {
				return vDOs;
			}
			
			// Rows read here are marked as coming from the database and unchanged.
			vDOs = FillDOs(vDataTable, true, false, pCustomFields);
			
			return vDOs;
		}

		/// <summary>
		/// Liefert für die übergebene DataTable eine Auflistung der entsprechenden DO.
		/// </summary>
		/// <param name="pDataTable">DataTable, aus der gefüllt werden soll.</param>
		/// <param name="pIsFromDB">Gibt an, ob die gelesene DO aus der DB ist.</param>
		/// <param name="pModified">Gibt an, ob die gelesene DO als geändert markiert wird.</param>
		/// <param name="pCustomFields">List of additional fields.</param>
		/// <returns>Eine Collection von DOs.</returns>
		public virtual IList<NcDoOSHP> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<NcDoOSHP> vDOs = new List<NcDoOSHP> ();
			
			if (pDataTable == null) {
				return vDOs;
			}
			
			foreach (DataRow vDataRow in pDataTable.Rows) {
				NcDoOSHP vDO = new NcDoOSHP();

				
				// A DBNull value gives an empty string, so a missing code and an empty one both
				// end up null.
				if (vDataRow ["OSHP.TrnspCode"] == null || string.IsNullOrEmpty(vDataRow ["OSHP.TrnspCode"].ToString())) {
					vDO.TrnspCode = null;
				} else { 
					// Read through double with en-GB number format so a value like "12.0" or a
					// decimal column still converts; the fraction is rounded to the nearest int,
					// so 12.5 gives 12.
					vDO.TrnspCode = Convert.ToInt32(Convert.ToDouble(vDataRow ["OSHP.TrnspCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));		
				}
		
				if (vDataRow ["OSHP.TrnspName"] == null || string.IsNullOrEmpty(vDataRow ["OSHP.TrnspName"].ToString())) {
					vDO.TrnspName = null;
				} else { 
					vDO.TrnspName = NcCastHelper.ConvertTo<string>(vDataRow ["OSHP.TrnspName"], string.Empty);		
				}
		
				if (vDataRow ["OSHP.DataSource"] == null || string.IsNullOrEmpty(vDataRow ["OSHP.DataSource"].ToString())) {
					vDO.DataSource = null;
				} else { 
					vDO.DataSource = NcCastHelper.ConvertTo<string>(vDataRow ["OSHP.DataSource"], string.Empty);		
				}
		
				if (vDataRow ["OSHP.UserSign"] == null || string.IsNullOrEmpty(vDataRow ["OSHP.UserSign"].ToString())) {
					vDO.UserSign = null;
				} else { 
					vDO.UserSign = Convert.ToInt32(Convert.ToDouble(vDataRow ["OSHP.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));		
				}
		
				if (vDataRow ["OSHP.WebSite"] == null || string.IsNullOrEmpty(vDataRow ["OSHP.WebSite"].ToString())) {
					vDO.WebSite = null;
				} else { 
					vDO.WebSite = NcCastHelper.ConvertTo<string>(vDataRow ["OSHP.WebSite"], string.Empty);		
				}
		
				// Each extra field must be a column of the result by exactly this name, or the row
				// indexer throws.
				if (pCustomFields != null) {
					foreach (string vFieldName in pCustomFields) {
						vDO.CustomFields.Add(vFieldName, vDataRow[vFieldName]);
					}
				}
				
				vDO.IsFromDB = pIsFromDB;
				vDO.Modified = pModified;
				vDOs.Add(vDO);
			}
			
			return vDOs;
		}
		
		/// <summary>
		/// Liefert Collection von DO, die der Selektion der Datenbank-Versandarten entsprechen.
		/// Basierend auf dem “Standard“ Select-Statement für diese Datenbank-Tabelle (<code>OSHP</code>).
		/// </summary>
		/// <returns><code>IList</code> mit den gefundenen DOs.</returns>
		public virtual IList<NcDoOSHP> Select()
		{
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}


		/// <summary>
		/// Liefert Collection von DO, die der Selektion der Datenbank-Versandarten entsprechen.
		/// Basierend auf dem “Standard“ Select-Statement für diese Datenbank-Tabelle (<code>OSHP</code>).
		/// </summary>
		/// <returns><code>IList</code> mit den gefundenen DOs.</returns>
		public virtual IList<NcDoOSHP> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null) {
				string vSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string vFieldName in pCustomFields) {
					// Field names go into the SQL as they are, so they must be plain column names.
					// For ["U_A"] this gives "SELECT ..., OSHP.U_A  FROM OSHP".
					vSelectStatement = string.Format("{0}, OSHP.{1} ", vSelectStatement, vFieldName);
				}
				// This path reads OSHP directly and ignores TABLE_NAME and its prefix.
				vSelectStatement = string.Format("{0} FROM OSHP", vSelectStatement);
				
				return Select(vSelectStatement, null, pCustomFields);
			}
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// Ermittelt die Anzahl der Objekte insgesamt.
		/// </summary>
		/// <returns><code>int</code> Anzahl der verfügbaren DO.</returns>
		public virtual int SelectCount()
		{					
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

			DataTable vDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			
			// A null result is reported as zero records.
			if (vDataTable == null) {
				return 0;
			}
			// COUNT(*) always yields one row, so the first cell holds the total.
			return Convert.ToInt32(vDataTable.Rows[0][0]);
		}
		
		/// <summary>
		/// Ein vorhandenes DO im Datenbank-Container updaten.
		/// </summary>
		/// <param name="pDo">Das zu ändernde DO.</param>
		/// <param name="pWhereBedingung">SQL-Statement</param>
		/// <param name="pParameter">Liste mit den SQL-Parametern.</param>
		/// <returns>Das geänderte DO.</returns>
		public virtual NcDoOSHP Update(NcDoOSHP pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			// Unmodified objects are returned without touching the database.
			if (!pDo.Modified) {
				//Wenn pDo.Modified = false, gibt es nichts zu ändern.
				return pDo;
			}
			
			//Die originalen Werte des DO:
			NcDoOSHP vOriginalNcDoOSHP = (NcDoOSHP)pDo.OriginalValues ?? pDo;

			// Uses the prefixed table name without alias.
			string vSQL = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
				
			// A field set to null is never written, so an update cannot clear a column to NULL.
			if (pDo.TrnspCode != null) {
				// Only fields that differ from the original values are added to the SET list.
				if (!pDo.TrnspCode.Equals(vOriginalNcDoOSHP.TrnspCode)) {
					vSQL = string.Format("{0} \"TrnspCode\"=@TrnspCode, ", vSQL, pDo.TrnspCode);
					mSQLInterface.ParameterHinzufuegen("@TrnspCode", pDo.TrnspCode);
				}
			}
			
			if (pDo.TrnspName != null) {
				if (!pDo.TrnspName.Equals(vOriginalNcDoOSHP.TrnspName)) {
					vSQL = string.Format("{0} \"TrnspName\"=@TrnspName, ", vSQL, pDo.TrnspName);
					mSQLInterface.ParameterHinzufuegen("@TrnspName", pDo.TrnspName);
				}
			}
			
			if (pDo.DataSource != null) {
				if (!pDo.DataSource.Equals(vOriginalNcDoOSHP.DataSource)) {
					vSQL = string.Format("{0} \"DataSource\"=@DataSource, ", vSQL, pDo.DataSource);
					mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
				}
			}
			
			if (pDo.UserSign != null) {
				if (!pDo.UserSign.Equals(vOriginalNcDoOSHP.UserSign)) {
					vSQL = string.Format("{0} \"UserSign\"=@UserSign, ", vSQL, pDo.UserSign);
					mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
				}
			}
			
			if (pDo.WebSite != null) {
				if (!pDo.WebSite.Equals(vOriginalNcDoOSHP.WebSite)) {
					vSQL = string.Format("{0} \"WebSite\"=@WebSite, ", vSQL, pDo.WebSite);
					mSQLInterface.ParameterHinzufuegen("@WebSite", pDo.WebSite);
				}
			}

			if (pDo.CustomFields != null) {
				// Custom fields are written every time, whether changed or not.
				foreach (KeyValuePair<string, object> vField in pDo.CustomFields) {
					vSQL = string.Format("{0} {1}=@{1}, ", vSQL, vField.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vField.Key), vField.Value);
				}
			}

			// Letzten beiden Zeichen löschen.
			if (vSQL.LastIndexOf(", ") > 0) {
				vSQL = vSQL.Substring(0, vSQL.LastIndexOf(", "));
				
				//Um die RecordKey-Abfragebedingung ergänzen
				vSQL = string.Format("{0} {1}", vSQL, pWhereBedingung);
								
				// SQL-Statement
				mSQLInterface.SQLAnweisung = vSQL;
				
				// Parameter werden mitgegeben
				if (pParameter != null) {
					foreach (KeyValuePair<string, object> pair in pParameter) {
						mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
					}
				}
				
				// Statement ausführen
				mSQLInterface.SQLBefehlAusfuehren(false);

				//Den pDO für die nächste Änderung vorbereiten
				pDo.Modified = false;
			}
			
			return pDo;
		}
		
		/// <summary>
		/// Ein Datensatz in Tabelle <code>OSHP</code> ändern.
		/// Die OriginalValues des zu speichernden pDos müssen geladen sein.		
		/// </summary>
		/// <returns>Der gespeicherte NcDo.</returns>
		public virtual NcDoOSHP Update(NcDoOSHP pDo)
		{			
			// The record is matched by its original TrnspCode, so a changed code still finds the
			// old row.
			string vWhere = " WHERE ";
			IDictionary<string, object> vParameterlist = new Dictionary<string, object>();

			//Sind keine OriginalValues vorhanden, wird das pDo selbst als ursprünglich gelesenes DO verwendet.
			NcDoOSHP vOriginalNcDoOSHP = null;
			// Without original values the object is its own original, so no standard field counts
			// as changed and only custom fields get written.
			if (pDo.OriginalValues == null) {
				vOriginalNcDoOSHP = pDo;
			} else { 
				vOriginalNcDoOSHP = (NcDoOSHP)pDo.OriginalValues;
			}

			vWhere = string.Format("{0} \"TrnspCode\"=@OrigTrnspCode AND ", vWhere);
			vParameterlist.Add("@OrigTrnspCode", vOriginalNcDoOSHP.TrnspCode);

			// Letzten AND  löschen.
			vWhere = vWhere.Substring(0, vWhere.LastIndexOf("AND "));

			//Jetzt die GEZIELTE Änderung in der Datenbank
			return Update(pDo, vWhere, vParameterlist);
		}
		
		/// <summary>
		/// Speichern eines DO in der DB-Tabelle der Versandarten.
		/// Der Status 'IsFromDB' wird auf true und modified auf false gesetzt.
		/// </summary>
		/// <param name="pDo">Das zu speichernde Versandart-DO</param>
		/// <returns>
		/// Das gespeicherte Versandart-DO.
		/// </returns>
		public virtual NcDoOSHP Insert(NcDoOSHP pDo)
		{
			// Standard columns always come first; custom columns are appended in the same order as
			// their values below.
			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"TrnspCode\", \"TrnspName\", \"DataSource\", \"UserSign\", \"WebSite\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> vField in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, vField.Key);
				}
			}


			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			// Grundlegendes Statement abschließen
			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @TrnspCode, @TrnspName, @DataSource, @UserSign, @WebSite");

			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> vField in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, vField.Key);
				}
			}
			
			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			//Parameter hinzufügen
			mSQLInterface.ParameterHinzufuegen("@TrnspCode", pDo.TrnspCode);
			mSQLInterface.ParameterHinzufuegen("@TrnspName", pDo.TrnspName);
			mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
			mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
			mSQLInterface.ParameterHinzufuegen("@WebSite", pDo.WebSite);

			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> vField in pDo.CustomFields) {
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vField.Key), vField.Value);
				}
			}
				
			//SQL-Statement ausführen.
			mSQLInterface.SQLBefehlAusfuehren(false);

			//DataObjekt-Status einstellen.
			pDo.IsFromDB = true;
			pDo.Modified = false;

			return pDo;
		}
	}
}
