/*
 * Maps rows of the "@NCITEMPRICE" user table to NcDoNCITEMPRICE objects and back, through one
 * injected NiSQLAnbieter. Each method sets SQLAnweisung, adds named parameters and then runs a
 * query or a command. Reads go through Select, which runs a statement and hands the DataTable to
 * FillDOs. FillDOs reads columns by the aliases in mALLE_SPALTEN, so the SELECT text and the row
 * lookups must stay in step. Update writes only columns that differ from the DO's OriginalValues,
 * while Insert writes all nine columns plus any custom fields.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMPRICEBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db.NcDb
    {
        /// <summary>
        /// Shared by every method, and each call leaves its statement text and parameters on this
        /// one object, so the statements and parameters of overlapping calls on the same instance
        /// would mix.
        /// </summary>
        private BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter mSQLInterface;

        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Bare table name without quotes or alias; the callers add those.
        /// </summary>
        private string mTABLE_NAME = "@NCITEMPRICE";
        /// <summary>
        /// Used as the SQL alias of the table, and mALLE_SPALTEN qualifies every column with this
        /// same alias, so the two have to match.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMPRICE";

        /// <summary>
        /// Empty means the standard SELECT has not been built yet; STANDARD_SELECT_STATEMENT fills
        /// it on first read.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public NcDbNCITEMPRICEBase(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
        {
            mSQLInterface = pSQLInterface;
        }

        /// <summary>
        /// Changing the prefix after STANDARD_SELECT_STATEMENT has been read does not change that
        /// cached string, because the string is built only once.
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        public virtual string TABLE_NAME
        {
            // Gives the quoted, prefixed table name with its alias, for example "@NCITEMPRICE" AS
            // NCITEMPRICE when the prefix is empty. Only SELECT statements use this form. Update
            // and Insert use the prefix and mTABLE_NAME without alias.
            get { return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN); }
            // The setter takes the bare name while the getter returns the quoted, prefixed and
            // aliased form, so reading TABLE_NAME and writing it back does not give the same
            // value.
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Gives the full column list with "NCITEMPRICE.&lt;column&gt;" aliases, which are exactly
        /// the keys FillDOs reads from each row; other classes can reuse it in their own joins.
        /// </summary>
        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built from ALLE_SPALTEN and TABLE_NAME on the first read and kept after that;
                // only an empty cache is rebuilt.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        ///<summary>
        ///SQL-Provider
        ///</summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

        /// <summary>
        /// Datensätze der nc_item_price-Tabelle über die Angabe eines gesamten SQL-Statements selektieren.
        /// </summary>
        /// <param name="pSQLStatement">SQL-Statement.</param>
        /// <param name="pParameter">Parameter.</param>
        /// <param name="pCustomFields">CustomFields.</param>
        /// <returns>Ergebnis der Abfrage in Form von DO-Collections.</returns>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> Select(string pSQLStatement, System.Collections.Generic.Dictionary<string, object> pParameter, System.Collections.Generic.IList<string> pCustomFields)
        {
            // Starting with an empty list means callers get an empty list, not null, when the
            // provider returns no table.
            System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> vDONCITEMPRICEList = new System.Collections.Generic.List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE>();

            mSQLInterface.SQLAnweisung = pSQLStatement;
            System.Data.DataTable vDataTabelle;

            // Each entry is added as a named parameter, so its key has to match a placeholder such
            // as "@Code" in pSQLStatement.
            if (pParameter != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(vItem.Key, vItem.Value);
                }
            }

            vDataTabelle = mSQLInterface.SQLAbfrageAusfuehren();
            if (vDataTabelle == null)
            {
                return vDONCITEMPRICEList;
            }

            // Every DO is marked as loaded from the database and not modified; pCustomFields names
            // extra columns to copy into each DO's CustomFields.
            vDONCITEMPRICEList = FillDOs(vDataTabelle, true, false, pCustomFields);

            return vDONCITEMPRICEList;
        }

        /// <summary>
        /// Prüft auf NULL, konvertiert in die übergebene Zielformat, und schreibt die Werte in ein DO-Objekt.
        /// </summary>
        /// <param name="pDataTable">Datatable welche gefüllt wird.</param>
        /// <param name="pIsFromDB">Merker ob Daten aus DB stammen.</param>
        /// <param name="pModified">Merker ob schon etwas am Datensatz verändert wurde.</param>
        /// <param name="pCustomFields">CustomFeldListe.</param>
        /// <returns>Ergebnis der Abfrage in Form von einer DO-Collections.</returns>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> FillDOs(System.Data.DataTable pDataTable, bool pIsFromDB, bool pModified, System.Collections.Generic.IList<string> pCustomFields)
        {

            System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> vDONCITEMPRICEList = new System.Collections.Generic.List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE>();

            // A null table gives an empty list instead of an exception.
            if (pDataTable == null)
            {
                return vDONCITEMPRICEList;
            }

            foreach (System.Data.DataRow vRow in pDataTable.Rows)
            {
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE vDoNCITEMPRICE = new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE();
                // A database NULL reaches the row as DBNull.Value, not as null, and
                // DBNull.ToString() is empty, so this test maps both NULL and an empty string to a
                // null property; every column below uses the same pattern.
                if (vRow["NCITEMPRICE.Code"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.Code"].ToString()))
                {
                    vDoNCITEMPRICE.Code = null;
                }
                else
                {

                    vDoNCITEMPRICE.Code = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(vRow["NCITEMPRICE.Code"], string.Empty);
                }
                if (vRow["NCITEMPRICE.Name"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.Name"].ToString()))
                {
                    vDoNCITEMPRICE.Name = null;
                }
                else
                {

                    vDoNCITEMPRICE.Name = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(vRow["NCITEMPRICE.Name"], string.Empty);
                }
                if (vRow["NCITEMPRICE.U_ItemPlatformCode"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_ItemPlatformCode"].ToString()))
                {
                    vDoNCITEMPRICE.UItemPlatformCode = null;
                }
                else
                {

                    vDoNCITEMPRICE.UItemPlatformCode = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcCastHelper.ConvertTo<string>(vRow["NCITEMPRICE.U_ItemPlatformCode"], string.Empty);
                }
                if (vRow["NCITEMPRICE.U_CustomerGroupCode"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_CustomerGroupCode"].ToString()))
                {
                    vDoNCITEMPRICE.UCustomerGroupCode = null;
                }
                else
                {

                    // The value is read as a double with the en-GB number format, whose decimal
                    // separator is a point, and then converted to Int32; Convert.ToInt32 rounds to
                    // the nearest whole number with ties to even, so "3.0" gives 3 and 2.5 gives
                    // 2.
                    vDoNCITEMPRICE.UCustomerGroupCode = System.Convert.ToInt32(System.Convert.ToDouble(vRow["NCITEMPRICE.U_CustomerGroupCode"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (vRow["NCITEMPRICE.U_QuantityFrom"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_QuantityFrom"].ToString()))
                {
                    vDoNCITEMPRICE.UQuantityFrom = null;
                }
                else
                {

                    // When the cell arrives as text, the fixed culture makes "1.5" read as 1.5
                    // whatever the machine culture is.
                    vDoNCITEMPRICE.UQuantityFrom = System.Convert.ToDouble(vRow["NCITEMPRICE.U_QuantityFrom"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }
                if (vRow["NCITEMPRICE.U_PriceFromDate"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_PriceFromDate"].ToString()))
                {
                    vDoNCITEMPRICE.UPriceFromDate = null;
                }
                else
                {

                    // Dates are parsed from the cell's string form by
                    // NcDateTimeHelper.ParseExtended, not converted directly.
                    vDoNCITEMPRICE.UPriceFromDate = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcDateTimeHelper.ParseExtended(vRow["NCITEMPRICE.U_PriceFromDate"].ToString());
                }
                if (vRow["NCITEMPRICE.U_PriceToDate"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_PriceToDate"].ToString()))
                {
                    vDoNCITEMPRICE.UPriceToDate = null;
                }
                else
                {

                    vDoNCITEMPRICE.UPriceToDate = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper.NcDateTimeHelper.ParseExtended(vRow["NCITEMPRICE.U_PriceToDate"].ToString());
                }
                if (vRow["NCITEMPRICE.U_Price"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_Price"].ToString()))
                {
                    vDoNCITEMPRICE.UPrice = null;
                }
                else
                {

                    vDoNCITEMPRICE.UPrice = System.Convert.ToDouble(vRow["NCITEMPRICE.U_Price"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }
                if (vRow["NCITEMPRICE.U_OldPrice"] == null || string.IsNullOrEmpty(vRow["NCITEMPRICE.U_OldPrice"].ToString()))
                {
                    vDoNCITEMPRICE.UOldPrice = null;
                }
                else
                {

                    vDoNCITEMPRICE.UOldPrice = System.Convert.ToDouble(vRow["NCITEMPRICE.U_OldPrice"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat);
                }

                if (pCustomFields != null)
                {
                    foreach (string vItem in pCustomFields)
                    {
                        // Custom fields are read by their plain name, without the "NCITEMPRICE."
                        // alias prefix, so the query must return them under that name; a name that
                        // is not a column of the table makes the DataRow indexer throw.
                        vDoNCITEMPRICE.CustomFields.Add(vItem, vRow[vItem]);
                    }
                }
				
                vDoNCITEMPRICE.IsFromDB = pIsFromDB;
                vDoNCITEMPRICE.Modified = pModified;
                vDONCITEMPRICEList.Add(vDoNCITEMPRICE);
            }
            return vDONCITEMPRICEList;
        }

        /// <summary>
        /// Alle Datensätze aus der NC_ITEM_PRICE-Tabelle selektieren.
        /// </summary>
        /// <returns>Ergebnismenge der Abfrage als List mit NcDoNCITEMPRICE.</returns>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> Select()
        {
            // Uses the cached standard statement, with no parameters and no custom fields.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Alle Datensätze aus der NC_ITEM_PRICE-Tabelle selektieren.
        /// </summary>
        /// <param name="pCustomFields">Zusätzliche Felder.</param>
        /// <returns>Ergebnismenge der Abfrage als List mit NcDoNCITEMPRICE.</returns>
        public virtual System.Collections.Generic.IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE> Select(System.Collections.Generic.IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // Example: with pCustomFields ["U_Extra"] the text becomes SELECT <ALLE_SPALTEN> ,
                // NCITEMPRICE.U_Extra  FROM "@NCITEMPRICE" AS NCITEMPRICE; the custom column has
                // no alias, so that FillDOs can look it up under its own name.
                string sql = string.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (string vItem in pCustomFields)
                {
                    sql = string.Format("{0}, NCITEMPRICE.{1} ", sql, vItem);
                }
                // TABLE_NAME carries the prefix and the NCITEMPRICE alias, which is needed
                // because the column list uses it as a qualifier.
                sql = string.Format("{0} FROM {1}", sql, TABLE_NAME);
                return Select(sql, null, pCustomFields);
            }

            // A null list falls back to the plain standard statement.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Anzahl Datensätze der NC_ITEM_PRICE-Tabelle ermitteln.
        /// </summary>
        /// <returns>Anzahl der Datensätze</returns>
        public virtual int SelectCount()
        {
            // Counts every row of the table with no filter; the result is 0 when the provider
            // returns no table, and otherwise it is the first cell of the first row.
            mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            System.Data.DataTable vDataTabelle = mSQLInterface.SQLAbfrageAusfuehren();
            if (vDataTabelle == null)
            {
                return 0;
            }
            return System.Convert.ToInt32(vDataTabelle.Rows[0][0]);
        }

        /// <summary>Datensätze in die NC_ITEM_PRICE-Tabelle aktualisieren. </summary>
        /// <param name="pDo">NcDoNCITEMPRICE-Objekt welches die zu ändernden Werte enthält.</param>
        /// <param name="pWhereBedingung">
        /// Zum Filtern der NC_ITEM_PRICE-Tabelle. 
        /// Keyword 'WHERE' muss vorhanden sein.
        /// </param>
        /// <param name="pParameter">Parameter die im Where Statement vom NC_ITEM_PRICE-Objekt verwendet.</param>
        /// <returns>Aktualisierte NC_ITEM_PRICE-Objekt.</returns>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE pDo, string pWhereBedingung, System.Collections.Generic.IDictionary<string, object> pParameter)
        {
            // A DO that is not flagged as Modified is returned as it is, without any database
            // call.
            if (!pDo.Modified)
            {
                return pDo;
            }
            // Without OriginalValues an empty DO becomes the comparison base, so every non-null
            // field counts as changed and is written.
            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE vOrgValuesDo = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE)pDo.OriginalValues ?? new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE();

            // Uses the prefix plus the bare name in quotes, without the alias that TABLE_NAME
            // adds, since UPDATE takes no alias here.
            string sqlCommand = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            // A column is added only when its new value is non-null and differs from the original,
            // so no column can be set to NULL through this method. Example: if only UPrice changed
            // from 10 to 12, the text is UPDATE "@NCITEMPRICE" SET  "U_Price"=@UPrice, .
            if (pDo.Code != null && !pDo.Code.Equals(vOrgValuesDo.Code))
            {
                sqlCommand = string.Format("{0} \"Code\"=@Code, ", sqlCommand, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }
            if (pDo.Name != null && !pDo.Name.Equals(vOrgValuesDo.Name))
            {
                sqlCommand = string.Format("{0} \"Name\"=@Name, ", sqlCommand, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }
            if (pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(vOrgValuesDo.UItemPlatformCode))
            {
                sqlCommand = string.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", sqlCommand, pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            }
            // Equals on these nullable fields compares values, so an original of null and a new
            // value of 5 counts as a change.
            if (pDo.UCustomerGroupCode != null)
            {
                if (!pDo.UCustomerGroupCode.Equals(vOrgValuesDo.UCustomerGroupCode))
                {
                    sqlCommand = string.Format("{0} \"U_CustomerGroupCode\"=@UCustomerGroupCode, ", sqlCommand, pDo.UCustomerGroupCode);
                    mSQLInterface.ParameterHinzufuegen("@UCustomerGroupCode", pDo.UCustomerGroupCode);
                }
            }
            if (pDo.UQuantityFrom != null)
            {
                if (!pDo.UQuantityFrom.Equals(vOrgValuesDo.UQuantityFrom))
                {
                    sqlCommand = string.Format("{0} \"U_QuantityFrom\"=@UQuantityFrom, ", sqlCommand, pDo.UQuantityFrom);
                    mSQLInterface.ParameterHinzufuegen("@UQuantityFrom", pDo.UQuantityFrom);
                }
            }
            if (pDo.UPriceFromDate != null)
            {
                if (!pDo.UPriceFromDate.Equals(vOrgValuesDo.UPriceFromDate))
                {
                    sqlCommand = string.Format("{0} \"U_PriceFromDate\"=@UPriceFromDate, ", sqlCommand, pDo.UPriceFromDate);
                    mSQLInterface.ParameterHinzufuegen("@UPriceFromDate", pDo.UPriceFromDate);
                }
            }
            if (pDo.UPriceToDate != null)
            {
                if (!pDo.UPriceToDate.Equals(vOrgValuesDo.UPriceToDate))
                {
                    sqlCommand = string.Format("{0} \"U_PriceToDate\"=@UPriceToDate, ", sqlCommand, pDo.UPriceToDate);
                    mSQLInterface.ParameterHinzufuegen("@UPriceToDate", pDo.UPriceToDate);
                }
            }
            if (pDo.UPrice != null)
            {
                if (!pDo.UPrice.Equals(vOrgValuesDo.UPrice))
                {
                    sqlCommand = string.Format("{0} \"U_Price\"=@UPrice, ", sqlCommand, pDo.UPrice);
                    mSQLInterface.ParameterHinzufuegen("@UPrice", pDo.UPrice);
                }
            }
            if (pDo.UOldPrice != null)
            {
                if (!pDo.UOldPrice.Equals(vOrgValuesDo.UOldPrice))
                {
                    sqlCommand = string.Format("{0} \"U_OldPrice\"=@UOldPrice, ", sqlCommand, pDo.UOldPrice);
                    mSQLInterface.ParameterHinzufuegen("@UOldPrice", pDo.UOldPrice);
                }
            }
            // Custom fields are always written, changed or not, as unquoted column names with a
            // parameter named after the key.
            if (pDo.CustomFields != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    sqlCommand = string.Format("{0} {1}=@{1}, ", sqlCommand, vItem.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vItem.Key), vItem.Value);
                }
            }

            // With no ", " in the text, no assignment was added and only "UPDATE ... SET " is
            // left, so nothing runs and the DO keeps its Modified flag.
            if (sqlCommand.LastIndexOf(", ") <= 0)
            {
                return pDo;
            }

            // Cuts off the comma after the last assignment before the condition is appended.
            sqlCommand = sqlCommand.Substring(0, sqlCommand.LastIndexOf(", "));

            // pWhereBedingung is appended as raw text and must start with WHERE; without a
            // condition the UPDATE would apply to every row of the table.
            sqlCommand = string.Format("{0} {1}", sqlCommand, pWhereBedingung);

            mSQLInterface.SQLAnweisung = sqlCommand;
            // These parameters, such as @WhereCode from the single-argument overload, are added
            // after the SET parameters, so their names must not clash with the column parameters
            // such as @Code.
            if (pParameter != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(vItem.Key, vItem.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);
            pDo.Modified = false;

            return pDo;
        }

        /// <summary>
        /// NCITEMPRICE-Datensatz in DB aktualisieren.
        /// </summary>
        /// <param name="pDo">NcDoNCITEMPRICE-Objekt welches die NCITEMPRICE-Primarykey enthält.</param>
        /// <returns>Aktualisierte NcDoNCITEMPRICE-Objekt.</returns>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE pDo)
        {
            // Builds "WHERE "Code"=@WhereCode" and matches on the original Code, so changing the
            // Code itself still finds the stored row.
            string vWhereBedingung = " WHERE ";
            System.Collections.Generic.IDictionary<string, object> vParameter = new System.Collections.Generic.Dictionary<string, object>();

            BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE vOrgValuesDo = null;
            // Without OriginalValues the DO itself supplies the key, so the row is matched on its
            // current Code.
            if (pDo.OriginalValues == null)
            {
                vOrgValuesDo = pDo;
            }
            else
            {
                vOrgValuesDo = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE)pDo.OriginalValues;
            }
            vWhereBedingung = string.Format("{0} \"Code\"=@WhereCode AND ", vWhereBedingung);
            vParameter.Add("@WhereCode", vOrgValuesDo.Code);
            vWhereBedingung = vWhereBedingung.Substring(0, vWhereBedingung.LastIndexOf("AND "));

            return Update(pDo, vWhereBedingung, vParameter);
        }

        /// <summary>
        /// Datensätze in die NC_ITEM_PRICE-Tabelle einfügen..
        /// </summary>
        /// <param name="pDo">NcDoNCITEMPRICE-Object welches die zu uspeichernden Werte beinhaltet.</param>
        /// <returns>Gespeichertes NcDoNCITEMPRICE-Object.</returns>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE Insert(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMPRICE pDo)
        {
            // The column list is fixed to the nine table columns. Custom field keys are appended
            // unquoted in dictionary order, and the VALUES list repeats that order as @<key>
            // placeholders. Example: one custom field U_X gives ..."U_OldPrice" , U_X)  Values (
            // @Code, ..., @UOldPrice, @U_X) .
            mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CustomerGroupCode\", \"U_QuantityFrom\", \"U_PriceFromDate\", \"U_PriceToDate\", \"U_Price\", \"U_OldPrice\" "
                                                   , mTABLE_NAME_PREFIX + mTABLE_NAME);
            if (pDo.CustomFields != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, vItem.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @UCustomerGroupCode, @UQuantityFrom, @UPriceFromDate, @UPriceToDate, @UPrice, @UOldPrice");
            if (pDo.CustomFields != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, vItem.Key);
                }
            }
            mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // All nine parameters are added even when a value is null.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            mSQLInterface.ParameterHinzufuegen("@UCustomerGroupCode", pDo.UCustomerGroupCode);
            mSQLInterface.ParameterHinzufuegen("@UQuantityFrom", pDo.UQuantityFrom);
            mSQLInterface.ParameterHinzufuegen("@UPriceFromDate", pDo.UPriceFromDate);
            mSQLInterface.ParameterHinzufuegen("@UPriceToDate", pDo.UPriceToDate);
            mSQLInterface.ParameterHinzufuegen("@UPrice", pDo.UPrice);
            mSQLInterface.ParameterHinzufuegen("@UOldPrice", pDo.UOldPrice);
            if (pDo.CustomFields != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, object> vItem in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", vItem.Key), vItem.Value);
                }
            }

            // On success the DO is marked as stored and not modified, then returned; otherwise
            // null is returned and the DO's flags stay as they were.
            if (mSQLInterface.SQLBefehlAusfuehren(false))
            {
                pDo.IsFromDB = true;
                pDo.Modified = false;
                return pDo;
            }
            return null;
        }
        /// <summary>
        /// Each column is qualified by the NCITEMPRICE alias and renamed to
        /// "NCITEMPRICE.&lt;column&gt;", the exact keys FillDOs uses; adding a column means
        /// changing this list, FillDOs, Insert and Update together.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMPRICE.\"Code\" AS \"NCITEMPRICE.Code\", NCITEMPRICE.\"Name\" AS \"NCITEMPRICE.Name\", NCITEMPRICE.\"U_ItemPlatformCode\" AS \"NCITEMPRICE.U_ItemPlatformCode\", NCITEMPRICE.\"U_CustomerGroupCode\" AS \"NCITEMPRICE.U_CustomerGroupCode\", NCITEMPRICE.\"U_QuantityFrom\" AS \"NCITEMPRICE.U_QuantityFrom\", NCITEMPRICE.\"U_PriceFromDate\" AS \"NCITEMPRICE.U_PriceFromDate\", NCITEMPRICE.\"U_PriceToDate\" AS \"NCITEMPRICE.U_PriceToDate\", NCITEMPRICE.\"U_Price\" AS \"NCITEMPRICE.U_Price\", NCITEMPRICE.\"U_OldPrice\" AS \"NCITEMPRICE.U_OldPrice\"";
    }
}
