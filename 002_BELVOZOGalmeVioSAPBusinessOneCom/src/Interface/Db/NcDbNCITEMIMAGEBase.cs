/*
 * Maps rows of the @NCITEMIMAGE user-defined table to NcDoNCITEMIMAGE objects and back, through an
 * NiSQLAnbieter given to the constructor. Reads build a SELECT from the aliased column list and
 * the table name, run it on the shared SQL interface, and hand the DataTable to FillDOs, which
 * turns each row into an object. Writes build UPDATE or INSERT text and parameters on the same
 * interface. Every call sets the statement, then adds parameters, then executes, so calls on one
 * instance must not interleave. Update writes only fields that differ from the object's original
 * values and clears Modified once the command has run.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{

	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.Data;
	using System.Globalization;

	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;


	///<summary>
	///Base class for NcDbNCITEMIMAGE
	///</summary>
	public class NcDbNCITEMIMAGEBase : NcDb {

			///<summary>
			///class constructor
			///</summary>
			public NcDbNCITEMIMAGEBase(NiSQLAnbieter pSQLInterface) {
				// The interface is kept for the object's lifetime and carries the statement text
				// and parameters of every query and command this class issues.
				mSQLInterface = pSQLInterface;
			}

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			private string mTABLE_NAME_PREFIX = "";

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			private string mTABLE_NAME = "@NCITEMIMAGE";

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			private string mTABLE_NAME_CLEAN = "NCITEMIMAGE";

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
            private static string mALLE_SPALTEN = " NCITEMIMAGE.\"Code\" AS \"NCITEMIMAGE.Code\", NCITEMIMAGE.\"Name\" AS \"NCITEMIMAGE.Name\", NCITEMIMAGE.\"U_ItemPlatformCode\" AS \"NCITEMIMAGE.U_ItemPlatformCode\", NCITEMIMAGE.\"U_SysLangCode\" AS \"NCITEMIMAGE.U_SysLangCode\", NCITEMIMAGE.\"U_FileName\" AS \"NCITEMIMAGE.U_FileName\", NCITEMIMAGE.\"U_Description\" AS \"NCITEMIMAGE.U_Description\", NCITEMIMAGE.\"U_Order\" AS \"NCITEMIMAGE.U_Order\"";

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			private string mSTANDARD_SELECT_STATEMENT = string.Empty;

			/// <summary>
			///abstraction interface 
			///</summary>
			private NiSQLAnbieter mSQLInterface;

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			public virtual string TABLE_NAME_PREFIX {
				get {
				   return mTABLE_NAME_PREFIX;
				} 
				// The prefix goes inside the quotes before the table name, both in TABLE_NAME and
				// in the UPDATE and INSERT targets.
				set {
				   mTABLE_NAME_PREFIX = value;
				} 
			} 

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			public virtual string TABLE_NAME {
				get {
				   // Quotes prefix plus table name and adds the fixed alias NCITEMIMAGE, so a
				   // prefix X gives "X@NCITEMIMAGE" AS NCITEMIMAGE. The column list and the
				   // custom-field qualifiers rely on that alias.
				   return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX,mTABLE_NAME, mTABLE_NAME_CLEAN);
				} 
				set {
				   // The setter replaces only the table name; the alias stays NCITEMIMAGE.
				   mTABLE_NAME = value;
				} 
			} 

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
            public static string ALLE_SPALTEN {
				get {
				   // Every column is aliased as "NCITEMIMAGE.<column>", which are the exact keys
				   // FillDOs reads, so any statement passed to Select must produce these column
				   // names.
				   return mALLE_SPALTEN;
				} 
			} 

			/// <summary>
			/// <para>DB Name:@NCITEMIMAGE</para>
			/// <para>Table Type:User-Defined Table</para>
			/// </summary>
			public virtual string STANDARD_SELECT_STATEMENT {
				get {
				   // Built once on first read and then cached. A prefix or table name set after
				   // that no longer changes the returned statement, so set them before the first
				   // read.
				   if(string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				   {
				       mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, this.TABLE_NAME);
				   }
				   return mSTANDARD_SELECT_STATEMENT;
				} 
			} 

			///<summary>
			///abstraction SQLInterface
			///</summary>
			public virtual NiSQLAnbieter SQLInterface {
				get {
				   return mSQLInterface;
				} 
			} 

			///<summary>
			///Select Statement mit Where und Parameter
			///</summary>
			///<param name="pSQLStatement">Select Statement</param>
			///<param name="pParameter">Parameter des Where Statements</param>
            ///<param name="pCustomFields">Benutzerdefinierte Felder</param>
            ///<returns>Array von NcDoNCITEMIMAGE Do Objekt gefullt mit pSQLStatement</returns>
            public virtual IList<NcDoNCITEMIMAGE> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
			{
                IList<NcDoNCITEMIMAGE> tempNcDoNCITEMIMAGEList = new List<NcDoNCITEMIMAGE>();

				// SQL Statement vorbereiten
				mSQLInterface.SQLAnweisung = pSQLStatement;
				// Parameter hinzufuegen
				if(pParameter != null)
				{
					foreach(KeyValuePair<string, object> para in pParameter)
					{
						// Parameters are added after the statement text is set and before
						// execution.
						mSQLInterface.ParameterHinzufuegen(para.Key, para.Value);
					}
				}
				// SQL Statement ausfuehren
				DataTable tempDataTable = mSQLInterface.SQLAbfrageAusfuehren();
				// A null result gives an empty list, the same as a query with no rows.
				if(tempDataTable == null)
				{
					return tempNcDoNCITEMIMAGEList;
				}

				// Result in DataTable in Array von Do Objekten schreiben
                tempNcDoNCITEMIMAGEList = this.FillDOs(tempDataTable, true, false, pCustomFields);
                return tempNcDoNCITEMIMAGEList;
			} 

			///<summary>
			///Benutzerdefinierte Do-Objekte über DataTable füllen
			///</summary>
			///<param name="pDataTable">Datatable</param>
            ///<param name="pIsFromDB">aus Datenbank</param>
            ///<param name="pModified">wurde verändert</param>
            ///<param name="pCustomFields">Benutzerdefinierte Felder</param>
            ///<returns>Array von NcDoNCITEMIMAGE Do Objekt gefullt mit pDataTable</returns>
            public virtual IList<NcDoNCITEMIMAGE> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
			{
                // RückgabeArray initialisieren
                IList<NcDoNCITEMIMAGE> tempNcDoNCITEMIMAGEList = new List<NcDoNCITEMIMAGE>();
				// verify DataTable not null
				if(pDataTable == null)
				{
					return tempNcDoNCITEMIMAGEList;
				}

				foreach(DataRow tempRow in pDataTable.Rows)
				{

					NcDoNCITEMIMAGE tempNcDoNCITEMIMAGE = new NcDoNCITEMIMAGE();
					 // The DataRow indexer returns DBNull.Value for a database null, and its
					 // ToString is empty, so both database nulls and empty strings become null on
					 // the object. The same rule holds for every column below. A column missing
					 // from the table makes the indexer throw.
					 if(tempRow["NCITEMIMAGE.Code"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.Code"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.Code = null;
					 }
					 else
					 {
						tempNcDoNCITEMIMAGE.Code = NcCastHelper.ConvertTo<string>(tempRow["NCITEMIMAGE.Code"], string.Empty);
					 }
					 if(tempRow["NCITEMIMAGE.Name"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.Name"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.Name = null;
					 }
					 else
					 {
						tempNcDoNCITEMIMAGE.Name = NcCastHelper.ConvertTo<string>(tempRow["NCITEMIMAGE.Name"], string.Empty);
					 }
					 if(tempRow["NCITEMIMAGE.U_ItemPlatformCode"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.U_ItemPlatformCode"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.UItemPlatformCode = null;
					 }
					 else
					 {
						tempNcDoNCITEMIMAGE.UItemPlatformCode = NcCastHelper.ConvertTo<string>(tempRow["NCITEMIMAGE.U_ItemPlatformCode"], string.Empty);
					 }
					 if(tempRow["NCITEMIMAGE.U_SysLangCode"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.U_SysLangCode"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.USysLangCode = null;
					 }
					 else
					 {
						// The cell is read as a double with en-GB number format and then rounded
						// to int by Convert.ToInt32, which rounds halves to even: "3.0" gives 3
						// and 2.5 gives 2.
						tempNcDoNCITEMIMAGE.USysLangCode = Convert.ToInt32(Convert.ToDouble(tempRow["NCITEMIMAGE.U_SysLangCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
					 }
					 if(tempRow["NCITEMIMAGE.U_FileName"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.U_FileName"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.UFileName = null;
					 }
					 else
					 {
						tempNcDoNCITEMIMAGE.UFileName = NcCastHelper.ConvertTo<string>(tempRow["NCITEMIMAGE.U_FileName"], string.Empty);
					 }
					 if(tempRow["NCITEMIMAGE.U_Description"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.U_Description"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.UDescription = null;
					 }
					 else
					 {
						tempNcDoNCITEMIMAGE.UDescription = NcCastHelper.ConvertTo<string>(tempRow["NCITEMIMAGE.U_Description"], string.Empty);
					 }
					 if(tempRow["NCITEMIMAGE.U_Order"] == null 
                        || string.IsNullOrEmpty(tempRow["NCITEMIMAGE.U_Order"].ToString()) )
					 {
						tempNcDoNCITEMIMAGE.UOrder = null;
					 }
					 else
					 {
						// Same conversion as the language code, so 7.6 gives 8.
						tempNcDoNCITEMIMAGE.UOrder = Convert.ToInt32(Convert.ToDouble(tempRow["NCITEMIMAGE.U_Order"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
					 }

                    // Setze benutzerdefinierten Felder
                    if (pCustomFields != null)
                    {
                        foreach (string tempField in pCustomFields)
                        {
                            // Custom columns are read by their bare name, matching
                            // Select(IList<string>), which selects them without an alias.
                            tempNcDoNCITEMIMAGE.CustomFields.Add(tempField, tempRow[tempField]);
                        }
                    }

                    // weitere Einstellungen
                    tempNcDoNCITEMIMAGE.IsFromDB = pIsFromDB;
					// Every object gets the same flags from the caller. Select passes true and
					// false, so fetched objects start unmodified and Update skips them until
					// Modified is set.
					tempNcDoNCITEMIMAGE.Modified = pModified;
					tempNcDoNCITEMIMAGEList.Add(tempNcDoNCITEMIMAGE);
				}
				// return values of table in array
				return tempNcDoNCITEMIMAGEList;

			} 

			///<summary>
			///Gibt gefilterte Do 
			///</summary>
			///<returns>Array von NcDoNCITEMIMAGE Do-Objekt gefullt mit Selektstatement aus STANDARD_SELECT_STATEMENT und pParameter</returns>
            public virtual IList<NcDoNCITEMIMAGE> Select()
            {
                // Without custom fields or parameters this returns every row of the table.
                return this.Select(STANDARD_SELECT_STATEMENT, null, null);
            }

            ///<summary>
            ///Gibt gefilterte Do 
            ///</summary>
            ///<param name="pCustomFields">Benutzerdefinierte Felder</param>
            ///<returns>Array von NcDoNCITEMIMAGE Do-Objekt gefullt mit Selektstatement aus STANDARD_SELECT_STATEMENT En und pParameter</returns>
            public virtual IList<NcDoNCITEMIMAGE> Select(IList<string> pCustomFields)
            {
                if (pCustomFields != null)
                {
                    string tempSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);

                    foreach (string tempField in pCustomFields)
                    {
                        // For fields A and B this builds "SELECT <columns> , NCITEMIMAGE.A ,
                        // NCITEMIMAGE.B ", with the field names inserted as given and without
                        // quotes.
                        tempSelectStatement = string.Format("{0}, NCITEMIMAGE.{1} ", tempSelectStatement, tempField);
                    }
                    // FROM uses TABLE_NAME, whose alias NCITEMIMAGE resolves the
                    // NCITEMIMAGE.<field> qualifier.
                    tempSelectStatement = string.Format("{0} FROM {1}", tempSelectStatement, this.TABLE_NAME);

                    // The same list goes on to FillDOs, so each selected custom column is copied
                    // into CustomFields.
                    return this.Select(tempSelectStatement, null, pCustomFields);
                }
                // A null list falls back to the cached standard statement.
                return this.Select(STANDARD_SELECT_STATEMENT, null, null);
            }

            ///<summary>
            ///Gibt die Menge der Datensaetze in der Tabelle
            ///</summary>
            ///<returns>Anzahl der Datensätze</returns>
            public virtual int SelectCount()
			{
				// SQL Statement vorbereiten
				mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", this.TABLE_NAME);
				// SQL Statement ausfuehren
				DataTable tempDataTable = mSQLInterface.SQLAbfrageAusfuehren();
				if(tempDataTable == null)
				{
					// A null result counts as zero rows.
					return 0;
				}
				// COUNT(*) returns one row with one cell, read at [0][0].
				return Convert.ToInt32(tempDataTable.Rows[0][0]);
			} 

			///<summary>
			///Update
			///</summary>
			///<param name="pDo">NcDoNCITEMIMAGE Do</param>
			///<param name="pWhereBedingung">Where-Bedingung</param>
			///<param name="pParameter">List von Paramter</param>
			///<returns>Aktualisierter NcDoNCITEMIMAGE Do </returns>
			public virtual NcDoNCITEMIMAGE Update(NcDoNCITEMIMAGE pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
			{
				// An object that is not modified is returned without running any SQL.
				if(!pDo.Modified)
				{
					return pDo;
				}

				// Without original values every field is compared against null, so each non-null
				// field is written.
				NcDoNCITEMIMAGE tempOldDo = (NcDoNCITEMIMAGE)pDo.OriginalValues ?? new NcDoNCITEMIMAGE();

				// The UPDATE target is prefix plus table name without the alias, so the WHERE text
				// must name bare columns.
				string tempStrSQL = string.Format("UPDATE \"{0}\" SET ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);

				// A field is written only when it is non-null and differs from its original value,
				// so setting a field to null never writes that column through this method.
				if(pDo.Code != null && !pDo.Code.Equals(tempOldDo.Code))
				{
					tempStrSQL = string.Format("{0} \"Code\"=@Code, ", tempStrSQL, pDo.Code);
					mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
				}
				if(pDo.Name != null && !pDo.Name.Equals(tempOldDo.Name))
				{
					tempStrSQL = string.Format("{0} \"Name\"=@Name, ", tempStrSQL, pDo.Name);
					mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
				}
				if(pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(tempOldDo.UItemPlatformCode))
				{
					tempStrSQL = string.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", tempStrSQL, pDo.UItemPlatformCode);
					mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
				}
				if(pDo.USysLangCode != null && !pDo.USysLangCode.Equals(tempOldDo.USysLangCode))
				{
					tempStrSQL = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", tempStrSQL, pDo.USysLangCode);
					// The cast unwraps the nullable int, which is non-null at this point.
					mSQLInterface.ParameterHinzufuegen("@USysLangCode", (System.Int32) pDo.USysLangCode);
				}
				if(pDo.UFileName != null && !pDo.UFileName.Equals(tempOldDo.UFileName))
				{
					tempStrSQL = string.Format("{0} \"U_FileName\"=@UFileName, ", tempStrSQL, pDo.UFileName);
					mSQLInterface.ParameterHinzufuegen("@UFileName", pDo.UFileName);
				}
				if(pDo.UDescription != null && !pDo.UDescription.Equals(tempOldDo.UDescription))
				{
					tempStrSQL = string.Format("{0} \"U_Description\"=@UDescription, ", tempStrSQL, pDo.UDescription);
					mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
				}
				if(pDo.UOrder != null && !pDo.UOrder.Equals(tempOldDo.UOrder))
				{
					tempStrSQL = string.Format("{0} \"U_Order\"=@UOrder, ", tempStrSQL, pDo.UOrder);
					mSQLInterface.ParameterHinzufuegen("@UOrder", (System.Int32) pDo.UOrder);
				}

                // Setze benutzerdefinierten Felder
                if (pDo.CustomFields != null)
                {
                    foreach (KeyValuePair<string, object> tempCustomField in pDo.CustomFields)
                    {
                        // Every custom field is written on each update, whether or not it changed.
                        tempStrSQL = string.Format("{0} {1}=@{1}, ", tempStrSQL, tempCustomField.Key);
                        // The parameter is named with "@" to match the SET text for the same
                        // field.
                        mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", tempCustomField.Key), tempCustomField.Value);
                    }
                }

                // If no field was added, the text has no ", " and the method returns without
                // executing, leaving Modified as it was.
                if (tempStrSQL.LastIndexOf(", ") <= 0)
                {
                    return pDo;
                }

				// Cuts the last separator, so "SET  "Name"=@Name, " becomes "SET  "Name"=@Name".
				tempStrSQL = tempStrSQL.Substring(0, tempStrSQL.LastIndexOf(", "));

				// With the WHERE text from Update(pDo), this reads UPDATE "<prefix>@NCITEMIMAGE"
				// SET  "Name"=@Name  WHERE  "Code"=@WhereCode.
				tempStrSQL = string.Format("{0} {1}", tempStrSQL, pWhereBedingung);

				mSQLInterface.SQLAnweisung = tempStrSQL;

				// WHERE parameters are added after the SET parameters, so their names must differ
				// from @Code, @Name and the others; Update(pDo) uses @WhereCode for that reason.
				if(pParameter != null)
				{
					foreach(KeyValuePair<string,object> para in pParameter)
					{
						mSQLInterface.ParameterHinzufuegen(para.Key, para.Value);
					}
				}
				// Modified is cleared after the command runs, whatever the command returns.
				mSQLInterface.SQLBefehlAusfuehren(false);

				pDo.Modified = false;
				return pDo;
			} 

			///<summary>
			///Update
			///</summary>
			///<param name="pDo">NcDoNCITEMIMAGE Do</param>
			///<returns>Aktualisierter NcDoNCITEMIMAGE Do </returns>
			public virtual NcDoNCITEMIMAGE Update(NcDoNCITEMIMAGE pDo)
			{
				string tempWhereBed = " WHERE ";
				IDictionary<string,object> tempParas = new Dictionary<string, object>();

				NcDoNCITEMIMAGE tempOldDo;
				// The row is found by its original Code, so an object whose Code was changed still
				// updates the row stored under the old Code. Without original values, the current
				// Code is used.
				if(pDo.OriginalValues == null)
				{
					tempOldDo = pDo;
				}
				else
				{
					tempOldDo = (NcDoNCITEMIMAGE)pDo.OriginalValues;
				}


				tempWhereBed = string.Format("{0} \"Code\"=@WhereCode AND ", tempWhereBed);
				tempParas.Add("@WhereCode", tempOldDo.Code);

				// Removes the trailing "AND ", leaving " WHERE  "Code"=@WhereCode ".
				tempWhereBed = tempWhereBed.Substring(0, tempWhereBed.LastIndexOf("AND "));

				return this.Update(pDo, tempWhereBed, tempParas);
			} 

			///<summary>
			///insert Benutzerdefinierten DO
			///</summary>
			///<param name="pDo">NcDoNCITEMIMAGE Do</param>
			///<returns>Eingetragener Do</returns>
			public virtual NcDoNCITEMIMAGE Insert(NcDoNCITEMIMAGE pDo)
			{
				// Uses the prefixed table name without the alias of the select statements.
				mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_FileName\", \"U_Description\", \"U_Order\" ", this.mTABLE_NAME_PREFIX + this.mTABLE_NAME);
                // setze userdefinierte Felder
                if (pDo.CustomFields != null)
                {
                    foreach (KeyValuePair<string, object> tempCustomField in pDo.CustomFields)
                    {
                        // Custom field names are appended as bare column names after the seven
                        // fixed columns.
                        mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung
                            , tempCustomField.Key);
                    }
                }

                mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
				// The VALUES list uses the same fixed parameter names that are added below.
				mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @USysLangCode, @UFileName, @UDescription, @UOrder");

                if (pDo.CustomFields != null)
                {
                    foreach (KeyValuePair<string, object> tempCustomField in pDo.CustomFields)
                    {
                        // Both loops walk the same CustomFields collection, so the @names line up
                        // with the column list in the same order.
                        mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, tempCustomField.Key);
                    }
                }

                mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

                // All seven fixed parameters are added, null values included, whereas Update skips
                // null fields.
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
                mSQLInterface.ParameterHinzufuegen("@UFileName", pDo.UFileName);
                mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
                mSQLInterface.ParameterHinzufuegen("@UOrder", pDo.UOrder);

                if (pDo.CustomFields != null)
                {
                    foreach (KeyValuePair<string, object> tempCustomField in pDo.CustomFields)
                    {
                        mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", tempCustomField.Key), tempCustomField.Value);
                    }
                }

				// A failed command returns null and leaves the object's flags unchanged. On
				// success the object is marked as stored and unmodified, so a later Update with no
				// changes does nothing.
				if(!mSQLInterface.SQLBefehlAusfuehren(false))
				{
					return null;
				}
				pDo.IsFromDB = true;
				pDo.Modified = false;
				return pDo;
			} 
	}
}
