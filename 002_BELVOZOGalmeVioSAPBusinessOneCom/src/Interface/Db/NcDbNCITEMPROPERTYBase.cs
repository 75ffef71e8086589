/*
 * Maps the NCITEMPROPERTY user table to NcDoNCITEMPROPERTY domain objects and writes changes back
 * through one injected NiSQLAnbieter. Each operation follows the same order on that shared object:
 * set SQLAnweisung, register parameters with ParameterHinzufuegen, then execute with
 * SQLAbfrageAusfuehren for reads or SQLBefehlAusfuehren for writes. Reads select the fixed aliased
 * column list, plus any requested custom fields, and FillDOs turns each DataRow into a DO, mapping
 * empty values to null. Update compares a DO against its OriginalValues snapshot and writes only
 * changed, non-null fields, while Insert always writes all six columns plus the custom fields.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db {
	public class NcDbNCITEMPROPERTYBase : BusinessOne.Framework.Interface.Db.NcDb {
 
		#region "Konstante Felder"
		//Konstanten fuer die Tabellennamen
		private String mTABLE_NAME_PREFIX = "";
		/// <summary>
		/// Physical table name, combined with mTABLE_NAME_PREFIX in every statement. UPDATE and
		/// INSERT use it directly, while selects go through TABLE_NAME.
		/// </summary>
		private String mTABLE_NAME = "@NCITEMPROPERTY";
		/// <summary>
		/// Alias given to the table in selects; ALLE_SPALTEN qualifies every column with it, so it
		/// must match that prefix.
		/// </summary>
		private String mTABLE_NAME_CLEAN = "NCITEMPROPERTY";
		
		//Konstanten für das Select
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		/// <summary>
		/// Each column is aliased as "NCITEMPROPERTY.&lt;column&gt;", and FillDOs reads rows by
		/// exactly these alias names.
		/// </summary>
		private static string mALLE_SPALTEN = 
		" NCITEMPROPERTY.\"Code\" AS \"NCITEMPROPERTY.Code\"" +
		", NCITEMPROPERTY.\"Name\" AS \"NCITEMPROPERTY.Name\"" +
		", NCITEMPROPERTY.\"U_ItemPlatformCode\" AS \"NCITEMPROPERTY.U_ItemPlatformCode\"" +
		", NCITEMPROPERTY.\"U_PropertyCode\" AS \"NCITEMPROPERTY.U_PropertyCode\"" +
		", NCITEMPROPERTY.\"U_PropertyValueCode\" AS \"NCITEMPROPERTY.U_PropertyValueCode\"" +
		", NCITEMPROPERTY.\"U_VarRelevant\" AS \"NCITEMPROPERTY.U_VarRelevant\""
		; 
		#endregion
		
		#region "Private Felder"
		/// <summary>
		/// A single statement builder shared by all methods; the statement text and parameters of
		/// one call are held here until that call executes it.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;
		#endregion
		
		#region "Konstruktor"
		public NcDbNCITEMPROPERTYBase(NiSQLAnbieter pSQLInterface) {
			mSQLInterface = pSQLInterface;
		}
		#endregion

		#region "Properties"
		public virtual String TABLE_NAME_PREFIX {
			get { return mTABLE_NAME_PREFIX; }
			set { mTABLE_NAME_PREFIX = value; }
		}
		
		public virtual String TABLE_NAME {
			// With an empty prefix this yields "\"@NCITEMPROPERTY\" AS NCITEMPROPERTY". The setter
			// replaces only the table name, not the alias.
			get { return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
			set { mTABLE_NAME = value; }
		}
		
		public static  String ALLE_SPALTEN {
			get { return mALLE_SPALTEN; }
		}
		
		public virtual String STANDARD_SELECT_STATEMENT {
			get {
				// Built on first read and cached, so later changes to TABLE_NAME_PREFIX or
				// TABLE_NAME do not reach this statement.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT)) {
					mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return mSTANDARD_SELECT_STATEMENT;
			}
		}
		
		
		public virtual NiSQLAnbieter SQLInterface {
			get { return mSQLInterface; }
		
		}
		#endregion

		#region "Select Methods"
		/// <summary>
		/// pSQLStatement must be a complete statement whose result columns carry the ALLE_SPALTEN
		/// aliases, because FillDOs reads by those names. pCustomFields lists extra result columns
		/// to copy into CustomFields.
		/// </summary>
		public virtual IList<NcDoNCITEMPROPERTY> Select(String pSQLStatement, Dictionary<String, object> pParameter, IList<string> pCustomFields) {
			IList<NcDoNCITEMPROPERTY> erg = new List<NcDoNCITEMPROPERTY>();
			// WHERE Bedingung hinzugefuegen.
			mSQLInterface.SQLAnweisung = pSQLStatement;
			
			// Parameter hinzufuegen.
			if (pParameter != null) {
				foreach (KeyValuePair<String, object> myPara in pParameter) {
					mSQLInterface.ParameterHinzufuegen(myPara.Key, myPara.Value);
				}
			}
			
			//Select ausfuehren und DO fuellen
			DataTable myDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			// A null result yields an empty list rather than null.
			if (myDataTable == null) {return erg;}
			// Rows read here are marked as coming from the database and as unmodified.
			erg = FillDOs(myDataTable, true, false, pCustomFields);
			
			return erg;
		}
		
		
		/// <summary>
		/// Creates one DO per row and stamps pIsFromDB and pModified on each. A null table gives an
		/// empty list.
		/// </summary>
		public virtual IList<NcDoNCITEMPROPERTY> FillDOs(DataTable pDataTable, Boolean pIsFromDB, Boolean pModified, IList<string> pCustomFields) {
			IList<NcDoNCITEMPROPERTY> erg = new List<NcDoNCITEMPROPERTY>();
			if (pDataTable == null) {return erg;}
			
			foreach (DataRow myRowObj in pDataTable.Rows) {
				NcDoNCITEMPROPERTY myDo = new NcDoNCITEMPROPERTY();
				// A database NULL arrives as DBNull.Value, whose ToString() is empty, so NULL and
				// an empty string both end up as null on the DO.
				if (myRowObj["NCITEMPROPERTY.Code"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.Code"].ToString())) {
					myDo.Code = null;
				} else {
					myDo.Code = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.Code"], String.Empty);
				}
				if (myRowObj["NCITEMPROPERTY.Name"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.Name"].ToString())) {
					myDo.Name = null;
				} else {
					myDo.Name = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.Name"], String.Empty);
				}
				if (myRowObj["NCITEMPROPERTY.U_ItemPlatformCode"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.U_ItemPlatformCode"].ToString())) {
					myDo.UItemPlatformCode = null;
				} else {
					myDo.UItemPlatformCode = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.U_ItemPlatformCode"], String.Empty);
				}
				if (myRowObj["NCITEMPROPERTY.U_PropertyCode"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.U_PropertyCode"].ToString())) {
					myDo.UPropertyCode = null;
				} else {
					myDo.UPropertyCode = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.U_PropertyCode"], String.Empty);
				}
				if (myRowObj["NCITEMPROPERTY.U_PropertyValueCode"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.U_PropertyValueCode"].ToString())) {
					myDo.UPropertyValueCode = null;
				} else {
					myDo.UPropertyValueCode = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.U_PropertyValueCode"], String.Empty);
				}
				if (myRowObj["NCITEMPROPERTY.U_VarRelevant"] == null || string.IsNullOrEmpty(myRowObj["NCITEMPROPERTY.U_VarRelevant"].ToString())) {
					myDo.UVarRelevant = null;
				} else {
					myDo.UVarRelevant = NcCastHelper.ConvertTo<String>(myRowObj["NCITEMPROPERTY.U_VarRelevant"], String.Empty);
				}

				// Each custom field is read from the row column whose name equals the field name
				// and stored under that same key.
				if (pCustomFields != null) {
					foreach (string myFieldName in pCustomFields) {
						myDo.CustomFields.Add(myFieldName, myRowObj[myFieldName]);
					}
				}
				
				myDo.IsFromDB = pIsFromDB;
				myDo.Modified = pModified;
				
				erg.Add(myDo);
			}
			return erg;
		}
		
		///<summary>
		///Funktion: SELECT für ein Do
		/// Die Funktion liest die Daten aus der Datenbank und füllt ein Domain-Objekt
		/// relativ zum aktuellen Datensatz aus.
		///Rückgabe: NcDoNCITEMPROPERTY - das gefüllt Domain-Objekt
		///</summary>
		public virtual IList<NcDoNCITEMPROPERTY> Select() {
			// Reads every row with the standard statement, no parameters and no custom fields.
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}


		///<summary>
		///Funktion: SELECT für ein Do
		/// Die Funktion liest die Daten aus der Datenbank und füllt ein Domain-Objekt
		/// relativ zum aktuellen Datensatz aus.
		///Rückgabe: NcDoNCITEMPROPERTY - das gefüllt Domain-Objekt
		///</summary>
		public virtual IList<NcDoNCITEMPROPERTY> Select(IList<string> pCustomFields) {
			if (pCustomFields != null) {
				// Custom fields are appended to the column list unquoted and without an alias. For
				// example, field U_X gives "SELECT <ALLE_SPALTEN> , NCITEMPROPERTY.U_X  FROM
				// \"@NCITEMPROPERTY\" AS NCITEMPROPERTY".
				string mySelect = String.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string myFieldName in pCustomFields) {
					mySelect = String.Format("{0}, NCITEMPROPERTY.{1} ", mySelect, myFieldName);
				}
				mySelect = String.Format("{0} FROM {1}", mySelect, TABLE_NAME);
				return Select(mySelect, null, pCustomFields);
			} else {
				return Select(STANDARD_SELECT_STATEMENT, null, null);
			}
		}
		
		///<summary>
		///Funktion: SELECT für ein Do
		/// Die Funktion liest die Anzahl der Datensätze in der Tabelle aus.
		///Rückgabe: int
		///</summary>
		public virtual int SelectCount() {
			// The count uses the aliased TABLE_NAME, so it follows the same prefix as the selects.
			mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			DataTable myDataTable = mSQLInterface.SQLAbfrageAusfuehren();
			if (myDataTable == null) {
				return 0;
			}
			// COUNT(*) returns a single row, so the first cell holds the total.
			return Convert.ToInt32(myDataTable.Rows[0][0]);
		}
		#endregion
		
		#region "Update"
		///<summary>
		///Funktion: UPDATE für ein Do
		/// Die Funktion überträgt die Änderung am NcDoNCITEMPROPERTY relativ zum übergebenen
		/// Bedingungsstatement in die Datenbank.
		///Rückgabe: 
		///</summary>
		public virtual NcDoNCITEMPROPERTY Update(NcDoNCITEMPROPERTY pDo, string pWhereBedingung, IDictionary<string, object> pParameter, bool pIsBatching = false) {
			//Do muss geändert worden sein, sonst keine Aktualisierung
			if (!pDo.Modified) return pDo;

			// If OriginalValues is not set, every non-null field is compared against an empty
			// object and therefore written.
			NcDoNCITEMPROPERTY myOriginalDO = (NcDoNCITEMPROPERTY)pDo.OriginalValues;
			if (myOriginalDO == null) myOriginalDO = new NcDoNCITEMPROPERTY();

			// UPDATE and INSERT use TABLE_NAME_PREFIX and mTABLE_NAME without the alias of the
			// select statements.
			String myUpdateStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			// The new key is bound as @NewCode so it cannot clash with @Code, which the key-based
			// overload uses in the WHERE clause for the original key. This lets an update change
			// Code itself.
			if ((pDo.Code != null) && !pDo.Code.Equals(myOriginalDO.Code)) {
				myUpdateStatement = String.Format("{0} \"Code\"=@NewCode, ", myUpdateStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
			}
			if ((pDo.Name != null) && !pDo.Name.Equals(myOriginalDO.Name)) {
				myUpdateStatement = String.Format("{0} \"Name\"=@Name, ", myUpdateStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}
			if ((pDo.UItemPlatformCode != null) && !pDo.UItemPlatformCode.Equals(myOriginalDO.UItemPlatformCode)) {
				myUpdateStatement = String.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", myUpdateStatement, pDo.UItemPlatformCode);
				mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
			}
			if ((pDo.UPropertyCode != null) && !pDo.UPropertyCode.Equals(myOriginalDO.UPropertyCode)) {
				myUpdateStatement = String.Format("{0} \"U_PropertyCode\"=@UPropertyCode, ", myUpdateStatement, pDo.UPropertyCode);
				mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode);
			}
			if ((pDo.UPropertyValueCode != null) && !pDo.UPropertyValueCode.Equals(myOriginalDO.UPropertyValueCode)) {
				myUpdateStatement = String.Format("{0} \"U_PropertyValueCode\"=@UPropertyValueCode, ", myUpdateStatement, pDo.UPropertyValueCode);
				mSQLInterface.ParameterHinzufuegen("@UPropertyValueCode", pDo.UPropertyValueCode);
			}
			if ((pDo.UVarRelevant != null) && !pDo.UVarRelevant.Equals(myOriginalDO.UVarRelevant)) {
				myUpdateStatement = String.Format("{0} \"U_VarRelevant\"=@UVarRelevant, ", myUpdateStatement, pDo.UVarRelevant);
				mSQLInterface.ParameterHinzufuegen("@UVarRelevant", pDo.UVarRelevant);
			}
			// Custom fields are written on every update, whether or not they changed, with their
			// keys used as unquoted column and parameter names.
			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> myCustomFieldPair in pDo.CustomFields) {
					myUpdateStatement = String.Format("{0} {1}=@{1}, ", myUpdateStatement, myCustomFieldPair.Key);
					mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", myCustomFieldPair.Key), myCustomFieldPair.Value);
				}
			}
			// Each SET clause ends in ", ". If none was added, no ", " exists and the method
			// returns without executing, leaving Modified true. Otherwise, for example, "SET
			// \"Name\"=@Name, " becomes "SET  \"Name\"=@Name".
			int lastIndexOf = myUpdateStatement.LastIndexOf(", ");
			if (lastIndexOf <= 0) return pDo;
			myUpdateStatement = myUpdateStatement.Substring(0, lastIndexOf);

			// pWhereBedingung is appended verbatim, so it must carry its own WHERE keyword.
			myUpdateStatement = String.Format("{0} {1}", myUpdateStatement, pWhereBedingung);
			
			mSQLInterface.SQLAnweisung = myUpdateStatement;
			
			// Parameter hinzufuegen.
			if (pParameter != null) {
				// Caller parameters are added after the SET parameters. A caller key matching a
				// SET parameter name therefore registers that name a second time.
				foreach (KeyValuePair<string, object> myPara in pParameter) {
					mSQLInterface.ParameterHinzufuegen(myPara.Key, myPara.Value);
				}
			}
			
			// pIsBatching is passed on unchanged to the execution call.
			mSQLInterface.SQLBefehlAusfuehren(pIsBatching);
			
			// Reset only after the command has run; if execution throws, the DO stays marked as
			// modified.
			pDo.Modified = false;
			
			return pDo;
		}

		
		///<summary>
		///Funktion: UPDATE für ein Do
		/// Die Funktion überträgt die Änderung am NcDoNCITEMPROPERTY relativ zum aktuellen
		/// Datensatz in die Datenbank.
		///Rückgabe: 
		///</summary>
		public virtual NcDoNCITEMPROPERTY Update(NcDoNCITEMPROPERTY pDo, bool pIsBatching = false) {
			// Builds a WHERE clause on the primary key Code and then delegates to the general
			// Update overload.
			String myWhere = " WHERE ";
			IDictionary<string, object> myParameter = new Dictionary<string, object>();
			NcDoNCITEMPROPERTY myOriginalDO = null;

			// Without a snapshot, the DO's current Code is used as the key, so a changed Code
			// would then look for the new key rather than the old one.
			if (pDo.OriginalValues == null) {
				myOriginalDO = pDo;
			} else {
				myOriginalDO = (NcDoNCITEMPROPERTY)pDo.OriginalValues;
			}

			//Keys für Where-Bedingung hinzufuegen
			myWhere = String.Format("{0} \"Code\"=@Code AND ", myWhere);
			// Binds the original key, so a DO whose Code was edited still targets its stored row.
			myParameter.Add("@Code", myOriginalDO.Code);
		
			// Trims the trailing "AND ", leaving " WHERE  \"Code\"=@Code ".
			myWhere = myWhere.Substring(0, myWhere.LastIndexOf("AND "));

			return Update(pDo, myWhere, myParameter, pIsBatching) ;
		}
		#endregion
		
		#region "Insert"
		///<summary>
		///Funktion: Insert für ein Do
		/// Die Funktion schreibt einen neuen Datensatz mit den Werten aus dem übergebenen Do.
		/// pDo: Ein DO des Typs NcDoNCITEMPROPERTY, dessen Werte genutzt werden.
		///Rückgabe: NcDoNCITEMPROPERTY - Das DO
		///</summary>
		public virtual NcDoNCITEMPROPERTY Insert(NcDoNCITEMPROPERTY pDo, bool pIsBatching = false) {
			// The column list and the VALUES list are built by two loops over the same
			// CustomFields, so their entries appear in the same order and stay paired.
			mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\", \"U_PropertyValueCode\", \"U_VarRelevant\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> myCustomFieldPair in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, myCustomFieldPair.Key);
				}
			}
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			
			// Parameter names here match the ones registered below; all six are bound even when a
			// value is null.
			mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UPropertyCode, @UPropertyValueCode, @UVarRelevant");
			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> myCustomFieldPair in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, myCustomFieldPair.Key);
				}
			}
			mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);
			
			// Werte als Parameter hinzufügen
			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code); 
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name); 
			mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode); 
			mSQLInterface.ParameterHinzufuegen("@UPropertyCode", pDo.UPropertyCode); 
			mSQLInterface.ParameterHinzufuegen("@UPropertyValueCode", pDo.UPropertyValueCode); 
			mSQLInterface.ParameterHinzufuegen("@UVarRelevant", pDo.UVarRelevant); 
			if (pDo.CustomFields != null) {
				foreach (KeyValuePair<string, object> myCustomFieldPair in pDo.CustomFields) {
					mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", myCustomFieldPair.Key), myCustomFieldPair.Value);
				}
			}			
			
			// Afterwards the DO is treated as persisted and unchanged, so a later Update with no
			// further edits does nothing.
			mSQLInterface.SQLBefehlAusfuehren(pIsBatching);

			pDo.IsFromDB = true;
			pDo.Modified = false;
			
			return pDo;
		}
		#endregion
		}
}
