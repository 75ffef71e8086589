/*
 * Maps the OCRG table to NcDoOCRG objects and writes them back through one NiSQLAnbieter provider.
 * Reads build a SELECT from ALLE_SPALTEN, whose "OCRG.X" aliases are the keys FillDOs uses to read
 * each DataRow; the custom-field overloads add extra columns that FillDOs copies raw into
 * CustomFields. Update compares each field with the object's OriginalValues and writes only
 * changed, non-null columns, while Insert always writes all eight columns plus any custom fields.
 * Each method stages its statement and parameters on the shared provider and then executes them,
 * and a write that runs clears Modified, so an immediate second Update returns without touching
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Text;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbOCRGBase : NcDb
    {
        /// <summary>
        /// The provider holds the statement text and parameters between calls; each method assigns
        /// SQLAnweisung and adds its parameters right before running the query or command, so a
        /// statement staged by one method is executed inside that same method.
        /// </summary>
        private NiSQLAnbieter mSQLInterface = null;
        /// <summary>
        /// Static and shared by all instances. Each column is aliased as "OCRG.&lt;Column&gt;";
        /// FillDOs reads rows by exactly these alias names, so a column added here needs a matching
        /// read there.
        /// </summary>
        private static string mALLE_SPALTEN = " OCRG.\"GroupCode\" AS \"OCRG.GroupCode\", OCRG.\"GroupName\" AS \"OCRG.GroupName\", OCRG.\"GroupType\" AS \"OCRG.GroupType\", OCRG.\"Locked\" AS \"OCRG.Locked\", OCRG.\"DataSource\" AS \"OCRG.DataSource\", OCRG.\"UserSign\" AS \"OCRG.UserSign\", OCRG.\"PriceList\" AS \"OCRG.PriceList\", OCRG.\"DiscRel\" AS \"OCRG.DiscRel\""; 

        #region TABLE_NAME

        /// <summary>
        /// Prepended to the physical table name in TABLE_NAME, Update and Insert; it is empty
        /// unless a caller sets it.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        public virtual string TABLE_NAME_PREFIX
        {
            get
            {
                return this.mTABLE_NAME_PREFIX;
            }
            set
            {
                this.mTABLE_NAME_PREFIX = value;
            }
        }

        private string mTABLE_NAME = "OCRG";
        public virtual string TABLE_NAME
        {
            get
            {
                // Quotes the prefix plus the table name and aliases it as the clean name, so the
                // "OCRG." qualifiers in ALLE_SPALTEN still resolve; with prefix "X_" this yields
                // "X_OCRG" AS OCRG.
                return string.Format(@"""{0}{1}"" AS {2}", mTABLE_NAME_PREFIX, this.mTABLE_NAME, this.mTABLE_NAME_CLEAN);
            }
            set
            {
                // Changes only the physical name; the alias after AS stays mTABLE_NAME_CLEAN.
                this.mTABLE_NAME = value;
            }
        }

        #endregion
        #region TABLE_NAME_CLEAN
        /// <summary>
        /// The alias used after AS in TABLE_NAME; it has no setter, so it stays "OCRG" whatever the
        /// physical name is.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "OCRG";
        #endregion
        #region SELECT_STANDARD_ALLE

        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public static string ALLE_SPALTEN
        {
            get { return mALLE_SPALTEN; }
        }

        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // Built once on first read and then cached, so a prefix or table name set after
                // that first read is not reflected in the standard statement.
                if (string.IsNullOrEmpty(this.mSTANDARD_SELECT_STATEMENT))
                {
                    this.mSTANDARD_SELECT_STATEMENT = string.Format(@"SELECT {0} FROM {1}", ALLE_SPALTEN, this.TABLE_NAME);
                }
                return this.mSTANDARD_SELECT_STATEMENT;
            }
        }

        #endregion

        /// <summary>
        /// The provider is kept for the instance's lifetime and used by every read and write below.
        /// </summary>
        public NcDbOCRGBase(NiSQLAnbieter pSQLInterface)
        {
            this.mSQLInterface = pSQLInterface;
        }

        #region SQLInterface

        public virtual NiSQLAnbieter SQLInterface
        {
            get { return mSQLInterface; }
        }

        #endregion

        #region Select

        /// <summary>
        /// Runs pSQLStatement with its parameters and maps the result through FillDOs as rows
        /// loaded from the database and unmodified. A null result table gives an empty list, not
        /// null. pCustomFields must name columns present in the result, because FillDOs indexes
        /// each row by them.
        /// </summary>
        public virtual IList<NcDoOCRG> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoOCRG> doList = new List<NcDoOCRG>();

            //SQL-Statement vorbereiten
            mSQLInterface.SQLAnweisung = pSQLStatement;

            //Parameter hinzufügen
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> kvpairs in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(kvpairs.Key, kvpairs.Value);
                }
            }

            DataTable sqlResultTable = mSQLInterface.SQLAbfrageAusfuehren();

            //SQL fehler
            if (sqlResultTable == null)
                return doList;
            //Ergebnis in Liste aufnehmen
            doList = this.FillDOs(sqlResultTable, true, false, pCustomFields);

            return doList;
        }

        /// <summary>
        /// Builds one NcDoOCRG per row; a null table gives an empty list. A cell that is null or
        /// whose text is empty, such as DBNull, leaves the property null instead of converting it.
        /// </summary>
        public virtual IList<NcDoOCRG> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoOCRG> doList = new List<NcDoOCRG>();

            //fehler
            if (pDataTable == null)
                return doList;

            foreach (DataRow dr in pDataTable.Rows)
            {
                NcDoOCRG neuesDo = new NcDoOCRG();
                if (dr["OCRG.GroupCode"] == null || string.IsNullOrEmpty(dr["OCRG.GroupCode"].ToString()))
                    neuesDo.GroupCode = null;
                else
                    neuesDo.GroupCode = Convert.ToInt32(Convert.ToDouble(dr["OCRG.GroupCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));

                if (dr["OCRG.GroupName"] == null || string.IsNullOrEmpty(dr["OCRG.GroupName"].ToString()))
                    neuesDo.GroupName = null;
                else
                    neuesDo.GroupName = NcCastHelper.ConvertTo<string>(dr["OCRG.GroupName"], string.Empty);

                if (dr["OCRG.GroupType"] == null || string.IsNullOrEmpty(dr["OCRG.GroupType"].ToString()))
                    neuesDo.GroupType = null;
                else
                    neuesDo.GroupType = NcCastHelper.ConvertTo<string>(dr["OCRG.GroupType"], string.Empty);

                if (dr["OCRG.Locked"] == null || string.IsNullOrEmpty(dr["OCRG.Locked"].ToString()))
                    neuesDo.Locked = null;
                else
                    neuesDo.Locked = NcCastHelper.ConvertTo<string>(dr["OCRG.Locked"], string.Empty);

                if (dr["OCRG.DataSource"] == null || string.IsNullOrEmpty(dr["OCRG.DataSource"].ToString()))
                    neuesDo.DataSource = null;
                else
                    neuesDo.DataSource = NcCastHelper.ConvertTo<string>(dr["OCRG.DataSource"], string.Empty);

                if (dr["OCRG.UserSign"] == null || string.IsNullOrEmpty(dr["OCRG.UserSign"].ToString()))
                    neuesDo.UserSign = null;
                else
                    neuesDo.UserSign = Convert.ToInt32(Convert.ToDouble(dr["OCRG.UserSign"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));

                if (dr["OCRG.PriceList"] == null || string.IsNullOrEmpty(dr["OCRG.PriceList"].ToString()))
                    neuesDo.PriceList = null;
                else
                    neuesDo.PriceList = Convert.ToInt32(Convert.ToDouble(dr["OCRG.PriceList"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));

                if (dr["OCRG.DiscRel"] == null || string.IsNullOrEmpty(dr["OCRG.DiscRel"].ToString()))
                    neuesDo.DiscRel = null;
                else
                    neuesDo.DiscRel = NcCastHelper.ConvertTo<string>(dr["OCRG.DiscRel"], string.Empty);


                // Each custom field is read by its exact column name and stored as the raw cell
                // value, DBNull included; a name absent from the table makes the DataRow indexer
                // throw ArgumentException.
                if (pCustomFields != null)
                {
                    foreach (string item in pCustomFields)
                    {
                        neuesDo.CustomFields.Add(item, dr[item]);
                    }
                }

                // The flags come from the caller; Select passes true and false, so loaded objects
                // count as persisted and unchanged.
                neuesDo.IsFromDB = pIsFromDB;
                neuesDo.Modified = pModified;
                doList.Add(neuesDo);
            }

            return doList;
        }
        public virtual IList<NcDoOCRG> Select()
        {
            //Select Standardstatement
            return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Each custom field is appended as OCRG.&lt;name&gt; without an alias, so the result
        /// column carries the field's own name, which is how FillDOs finds it; e.g. ["U_Region"]
        /// gives SELECT &lt;columns&gt; , OCRG.U_Region  FROM OCRG. This path names OCRG bare,
        /// without TABLE_NAME_PREFIX, and a null list falls back to the standard statement.
        /// </summary>
        public virtual IList<NcDoOCRG> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string sqlStatement = string.Format(@"SELECT {0} ", ALLE_SPALTEN);
                foreach (string item in pCustomFields)
                {
                    sqlStatement = string.Format(@"{0}, OCRG.{1} ", sqlStatement, item);
                }
                sqlStatement = string.Format(@"{0} FROM OCRG", sqlStatement);

                return this.Select(sqlStatement, null, pCustomFields);
            }
            
            //Select Standardstatement
            return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        #endregion

        #region SelectCount

        /// <summary>
        /// Counts through TABLE_NAME, so the prefix applies. COUNT(*) returns a single row, read at
        /// [0][0]; a null result from the provider gives 0.
        /// </summary>
        public virtual int SelectCount()
        {
            this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable dtCount = this.mSQLInterface.SQLAbfrageAusfuehren();
            if (dtCount == null)
                return 0;
            return Convert.ToInt32(dtCount.Rows[0][0]);
        }

        #endregion
        #region Update

        /// <summary>
        /// Writes only the columns whose value is not null and differs from OriginalValues, so a
        /// field set back to null is never written. When OriginalValues is null, every column whose
        /// value is not null is written.
        /// </summary>
        public virtual NcDoOCRG Update(NcDoOCRG pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            //BusinessObject wurde nicht geändert -> ende
            if (!pDo.Modified)
                return pDo;

            //SQL Statement vorbereiten
            StringBuilder sb = new StringBuilder();
            NcDoOCRG originalValues = (NcDoOCRG)pDo.OriginalValues ?? new NcDoOCRG();

            // Uses the prefixed table name without quotes or alias, unlike TABLE_NAME, which
            // Select and SelectCount use.
            sb.AppendFormat(@"UPDATE {0} SET ", mTABLE_NAME_PREFIX + mTABLE_NAME); 		
            if(pDo.GroupCode.HasValue)
            {
                if (!pDo.GroupCode.Equals(originalValues.GroupCode))
                {
                    // The new value binds to @NewGroupCode because Update(pDo) already uses
                    // @GroupCode in the WHERE clause for the original code; changing 100 to 105
                    // yields SET GroupCode=@NewGroupCode (105) ... WHERE GroupCode=@GroupCode
                    // (100). Equals on the nullable compares values, so an unchanged code adds
                    // nothing.
                    sb.AppendFormat(@" GroupCode=@NewGroupCode, ", pDo.GroupCode);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@NewGroupCode", pDo.GroupCode); 
                }
            }
            if (pDo.GroupName != null)
            {               
                if (!pDo.GroupName.Equals(originalValues.GroupName))
                {
                    sb.AppendFormat(@" GroupName=@GroupName, ", pDo.GroupName);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@GroupName", pDo.GroupName);
                }
            }
            if (pDo.GroupType != null)
            {               
                if (!pDo.GroupType.Equals(originalValues.GroupType))
                {
                    sb.AppendFormat(@" GroupType=@GroupType, ", pDo.GroupType);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@GroupType", pDo.GroupType);
                }
            }
            if (pDo.Locked != null)
            {               
                if (!pDo.Locked.Equals(originalValues.Locked))
                {
                    sb.AppendFormat(@" Locked=@Locked, ", pDo.Locked);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);
                }
            }
            if (pDo.DataSource != null)
            {               
                if (!pDo.DataSource.Equals(originalValues.DataSource))
                {
                    sb.AppendFormat(@" DataSource=@DataSource, ", pDo.DataSource);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);
                }
            }
            if(pDo.UserSign.HasValue)
            {
                if (!pDo.UserSign.Equals(originalValues.UserSign))
                {
                    sb.AppendFormat(@" UserSign=@UserSign, ", pDo.UserSign);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign); 
                }
            }
            if(pDo.PriceList.HasValue)
            {
                if (!pDo.PriceList.Equals(originalValues.PriceList))
                {
                    sb.AppendFormat(@" PriceList=@PriceList, ", pDo.PriceList);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@PriceList", pDo.PriceList); 
                }
            }
            if (pDo.DiscRel != null)
            {               
                if (!pDo.DiscRel.Equals(originalValues.DiscRel))
                {
                    sb.AppendFormat(@" DiscRel=@DiscRel, ", pDo.DiscRel);
                    //Parameter hinzufügen
                    this.mSQLInterface.ParameterHinzufuegen("@DiscRel", pDo.DiscRel);
                }
            }


            // Custom fields are written on every update, changed or not, each bound to a parameter
            // named after its key. The SET text then ends in ", ", which is cut at its last
            // occurrence before the WHERE text is appended; e.g. UPDATE OCRG SET
            // GroupName=@GroupName, becomes UPDATE OCRG SET  GroupName=@GroupName  WHERE
            // GroupCode=@GroupCode. If no column was appended the text has no ", ", so pDo is
            // returned with Modified still true and nothing executed.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    sb.AppendFormat(@" {0}=@{0}, ", item.Key);
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", item.Key), item.Value);
                }
            }

            //wenn nichts zum speichern ausgewählt wurde -> ende
            if (sb.ToString().LastIndexOf(", ") <= 0)
                return pDo;

            //nachgestellten Komma entfernen
            string sqlStatement = sb.ToString().Substring(0, sb.ToString().LastIndexOf(", "));
            //WHERE-Bedingung hinzufügen
            sqlStatement = string.Format("{0} {1}", sqlStatement, pWhereBedingung);
            //SQL-Statement übertragen
            this.mSQLInterface.SQLAnweisung = sqlStatement;

            //DynamischeParameter hinzufügen
            if (pParameter != null)
            {
                // Caller parameters are added after the SET parameters; through Update(pDo) this
                // is the single @GroupCode holding the original code.
                foreach (KeyValuePair<string, object> item in pParameter)
                {
                    this.mSQLInterface.ParameterHinzufuegen(item.Key, item.Value);
                }
            }

            //SQL Statement ausführen
            this.mSQLInterface.SQLBefehlAusfuehren(false);

            // Cleared after the command is issued, so a later Update on the same object returns at
            // once until it is marked modified again.
            pDo.Modified = false;

            return pDo;
        }


        /// <summary>
        /// Identifies the row by its original GroupCode: the one in OriginalValues when present,
        /// otherwise the object's current code.
        /// </summary>
        public virtual NcDoOCRG Update(NcDoOCRG pDo)
        {
            string whereBedingung = @" WHERE ";
            IDictionary<string, object> parameter = new Dictionary<string, object>();
            NcDoOCRG originalValues = null;

            if (pDo.OriginalValues == null)
                originalValues = pDo;
            else        
                originalValues = (NcDoOCRG)pDo.OriginalValues;

            whereBedingung = string.Format(@"{0} GroupCode=@GroupCode AND ", whereBedingung);
            parameter.Add("@GroupCode", originalValues.GroupCode);

            // Trace: " WHERE " becomes " WHERE  GroupCode=@GroupCode AND ", and cutting at the
            // last "AND " leaves " WHERE  GroupCode=@GroupCode ".
            whereBedingung = whereBedingung.Substring(0, whereBedingung.LastIndexOf("AND "));

            return this.Update(pDo, whereBedingung, parameter);
        }

        #endregion
        #region Insert

        /// <summary>
        /// Always lists all eight columns and binds every property, nulls included, so unset fields
        /// are inserted as given. The table is the quoted prefix plus name, without an alias.
        /// Afterwards the object counts as persisted and unmodified.
        /// </summary>
        public virtual NcDoOCRG Insert(NcDoOCRG pDo)
        {
            //Sql-Statement vorbereiten
            this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" ( ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            //Feldnamen hinzufügen
            this.mSQLInterface.SQLAnweisung = string.Format("{0} GroupCode, GroupName, GroupType, Locked, DataSource, UserSign, PriceList, DiscRel ", this.mSQLInterface.SQLAnweisung); 	
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, item.Key);
                }
            }	
            // Custom field keys are appended to the column list here and to the VALUES list below
            // by enumerating the same CustomFields twice, so names and placeholders follow the
            // same order; e.g. with U_Region: INSERT INTO "OCRG" (  GroupCode, ..., DiscRel ,
            // U_Region)  Values ( @GroupCode, ..., @DiscRel, @U_Region).
            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
            this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, 
@"Values ( @GroupCode, @GroupName, @GroupType, @Locked, @DataSource, @UserSign, @PriceList, @DiscRel");
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, item.Key);
                }
            }
            this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);

            //Parameter hinzufügen
            this.mSQLInterface.ParameterHinzufuegen("@GroupCode", pDo.GroupCode); 

            this.mSQLInterface.ParameterHinzufuegen("@GroupName", pDo.GroupName);

            this.mSQLInterface.ParameterHinzufuegen("@GroupType", pDo.GroupType);

            this.mSQLInterface.ParameterHinzufuegen("@Locked", pDo.Locked);

            this.mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);

            this.mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign); 

            this.mSQLInterface.ParameterHinzufuegen("@PriceList", pDo.PriceList); 

            this.mSQLInterface.ParameterHinzufuegen("@DiscRel", pDo.DiscRel);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> item in pDo.CustomFields)
                {
                    this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", item.Key), item.Value);
                }
            }

            //Befehl ausführen
            this.mSQLInterface.SQLBefehlAusfuehren(false);

            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }

        #endregion
    }
}
