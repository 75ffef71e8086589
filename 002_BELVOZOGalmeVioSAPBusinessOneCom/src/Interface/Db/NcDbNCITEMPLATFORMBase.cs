/*
 * Maps rows of the NCITEMPLATFORM user table to NcDoNCITEMPLATFORM data objects and back, through
 * one NiSQLAnbieter instance supplied at construction. Every database method follows the same
 * order: set the statement text on that shared SQL interface, add its named parameters, then
 * execute. Because statement and parameters live in the interface, calls on one instance must not
 * interleave. The SELECT paths build their text from the static column list ALLE_SPALTEN and the
 * aliased TABLE_NAME, and FillDOs reads the columns back by the aliases that list defines. Update
 * writes only the fields that differ from the object's OriginalValues, while Insert always writes
 * all fourteen fixed columns plus any custom fields.
 */
#pragma warning disable 1591

#region ImportingNamespaces

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Data;
using DataTable = System.Data.DataTable;
#endregion

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    #region NcDBNCITEMPLATFORMBase

    /// <summary>
    /// Tabelle: NCITEMPLATFORMBase ()
    /// </summary>
    public class NcDbNCITEMPLATFORMBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db.NcDb
    {
        //Interface zum SQL Modul
        private BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter mSQLInterface;

        //Standardfelder der Tabelle
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Bare table name without quotes; UPDATE and INSERT quote it themselves behind
        /// TABLE_NAME_PREFIX, so a prefix affects them as it does the SELECT and COUNT statements.
        /// </summary>
        private string mTABLE_NAME = "@NCITEMPLATFORM";
        /// <summary>
        /// Alias placed after AS in TABLE_NAME. The column list in mALLE_SPALTEN qualifies every
        /// column as NCITEMPLATFORM."...", so this alias must keep matching that prefix. Setting
        /// TABLE_NAME leaves it unchanged.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMPLATFORM";
        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT; an empty value means it has not been built yet.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        #region Konstruktor und Eigenschaften

        /// <summary>
        /// Konstruktor 
        /// </summary>
        public NcDbNCITEMPLATFORMBase(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
        {
            // The single SQL interface kept for the object's lifetime. Every method writes its
            // statement and parameters into it before executing, so this state is shared by all
            // calls on the instance.
            this.mSQLInterface = pSQLInterface;
        }

        /// <summary>
        /// TABLE_NAME_PREFIX: Prefix welches vor den Tabellennamen gesetzt wird 
        /// </summary>
        public virtual string TABLE_NAME_PREFIX
        {
            // The prefix is read at build time by TABLE_NAME, Update and Insert, so a new prefix
            // takes effect for statements built afterwards.
            get { return mTABLE_NAME_PREFIX; }
            // A STANDARD_SELECT_STATEMENT that was already read stays cached with the old prefix,
            // so set the prefix before the first Select.
            set { mTABLE_NAME_PREFIX = value; }
        }

        /// <summary>
        /// TABLE_NAME: gibt den Tabellennamen (mit Prefix) in "' aufbereitet zurück
        /// </summary>
        public virtual string TABLE_NAME
        {
            // Quotes prefix plus bare name as one identifier and adds the alias. With an empty
            // prefix this yields "@NCITEMPLATFORM" AS NCITEMPLATFORM; with prefix X it yields
            // "X@NCITEMPLATFORM" AS NCITEMPLATFORM. Because of the AS part the result only fits a
            // FROM clause, which is why UPDATE and INSERT build their own unaliased name.
            get { return string.Format(@"""{0}{1}"" AS {2}", this.mTABLE_NAME_PREFIX, this.mTABLE_NAME, this.mTABLE_NAME_CLEAN); }
            // The setter replaces only the bare name. The getter still appends the same
            // NCITEMPLATFORM alias, so column references built on the alias keep working.
            set { mTABLE_NAME = value; }
        }

        /// <summary>
        /// Gibt die Select Abschnitte aller Felder dieser Tabelle zurück  
        /// </summary>
        public static string ALLE_SPALTEN { get { return mALLE_SPALTEN; } }

        /// <summary>
        /// Standard Select Statement
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    // Built on first read and reused afterwards; later changes to the prefix or
                    // table name do not reach this cached text.
                    mSTANDARD_SELECT_STATEMENT = string.Format(@"SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// SQL: Interface
        /// </summary>
        public virtual BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter SQLInterface { get { return mSQLInterface; } }

        #endregion

        #region CRUD: SELECT

        /// <summary>
        /// Datenbankstatement ausführen
        /// </summary>
        public virtual IList<NcDoNCITEMPLATFORM> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            // Returned unchanged when the query yields no table, so callers get an empty list
            // rather than null.
            IList<NcDoNCITEMPLATFORM> vResultDOs = new List<NcDoNCITEMPLATFORM>();

            // The statement is set before parameters are added; the parameters bind by name to
            // placeholders in this text.
            mSQLInterface.SQLAnweisung = pSQLStatement;
            // A null dictionary simply adds no parameters, which suits statements without
            // placeholders such as STANDARD_SELECT_STATEMENT.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> qPara in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(qPara.Key, qPara.Value);
                }
            }
            DataTable vTable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result table is treated like an empty result, not as an error.
            if (vTable == null)
                return vResultDOs;
            // pIsFromDB true and pModified false mark freshly read rows as stored and unchanged,
            // so a following Update without field changes returns early.
            vResultDOs = FillDOs(vTable, true, false, pCustomFields);

            return vResultDOs;
        }

        /// <summary>
        /// Füllt Datenobjekte
        /// </summary>
        public virtual IList<NcDoNCITEMPLATFORM> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMPLATFORM> vResultList = new List<NcDoNCITEMPLATFORM>();
            // A null table gives an empty list, matching Select's handling of a missing result.
            if (pDataTable == null)
            {
                return vResultList;
            }

            foreach (DataRow vRow in pDataTable.Rows)
            {
                // Each row yields a new object. The column names looked up below are the aliases
                // from mALLE_SPALTEN, such as NCITEMPLATFORM.Code, so a table lacking any of them
                // makes the DataRow indexer throw.
                NcDoNCITEMPLATFORM vDo = new NcDoNCITEMPLATFORM();
                // A DBNull value turns into an empty string under ToString, so both database NULL
                // and empty text end up as null on the object. The same rule applies to every
                // field below.
                if (vRow["NCITEMPLATFORM.Code"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.Code"].ToString()))
                {
                    vDo.Code = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.Code"], string.Empty);
                }
                else
                {
                    vDo.Code = null;
                }

                if (vRow["NCITEMPLATFORM.Name"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.Name"].ToString()))
                {
                    vDo.Name = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.Name"], string.Empty);
                }
                else
                {
                    vDo.Name = null;
                }

                if (vRow["NCITEMPLATFORM.U_ItemCode"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_ItemCode"].ToString()))
                {
                    vDo.UItemCode = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_ItemCode"], string.Empty);
                }
                else
                {
                    vDo.UItemCode = null;
                }

                if (vRow["NCITEMPLATFORM.U_PlatformCode"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_PlatformCode"].ToString()))
                {
                    vDo.UPlatformCode = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_PlatformCode"], string.Empty);
                }
                else
                {
                    vDo.UPlatformCode = null;
                }

                if (vRow["NCITEMPLATFORM.U_EAN"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_EAN"].ToString()))
                {
                    vDo.UEAN = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_EAN"], string.Empty);
                }
                else
                {
                    vDo.UEAN = null;
                }

                if (vRow["NCITEMPLATFORM.U_EANSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_EANSource"].ToString()))
                {
                    vDo.UEANSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_EANSource"], string.Empty);
                }
                else
                {
                    vDo.UEANSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_Active"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_Active"].ToString()))
                {
                    vDo.UActive = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_Active"], string.Empty);
                }
                else
                {
                    vDo.UActive = null;
                }

                if (vRow["NCITEMPLATFORM.U_PricesSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_PricesSource"].ToString()))
                {
                    vDo.UPricesSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_PricesSource"], string.Empty);
                }
                else
                {
                    vDo.UPricesSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_CrossSellingSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_CrossSellingSource"].ToString()))
                {
                    vDo.UCrossSellingSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_CrossSellingSource"], string.Empty);
                }
                else
                {
                    vDo.UCrossSellingSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_PropertiesSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_PropertiesSource"].ToString()))
                {
                    vDo.UPropertiesSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_PropertiesSource"], string.Empty);
                }
                else
                {
                    vDo.UPropertiesSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_ImagesSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_ImagesSource"].ToString()))
                {
                    vDo.UImagesSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_ImagesSource"], string.Empty);
                }
                else
                {
                    vDo.UImagesSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_DocumentsSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_DocumentsSource"].ToString()))
                {
                    vDo.UDocumentsSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_DocumentsSource"], string.Empty);
                }
                else
                {
                    vDo.UDocumentsSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_ActiveSource"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_ActiveSource"].ToString()))
                {
                    vDo.UActiveSource = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_ActiveSource"], string.Empty);
                }
                else
                {
                    vDo.UActiveSource = null;
                }

                if (vRow["NCITEMPLATFORM.U_ListType"] != null && !string.IsNullOrEmpty(vRow["NCITEMPLATFORM.U_ListType"].ToString()))
                {
                    vDo.UListType = NcCastHelper.ConvertTo<string>(vRow["NCITEMPLATFORM.U_ListType"], string.Empty);
                }
                else
                {
                    vDo.UListType = null;
                }

                // Custom field values are copied raw, without conversion, from the row column with
                // exactly the given name. A missing column throws, as for the fixed fields.
                if (pCustomFields != null)
                {
                    foreach (string qFieldName in pCustomFields)
                    {
                        vDo.CustomFields.Add(qFieldName, vRow[qFieldName]);
                    }
                }

                // The flags come from the caller rather than being fixed, so FillDOs can also mark
                // objects built from tables that were not just read from the database.
                vDo.IsFromDB = pIsFromDB;
                vDo.Modified = pModified;

                vResultList.Add(vDo);
            }
            return vResultList;
        }

        /// <summary>
        /// Findet alle Datensätze  
        /// </summary>
        public virtual IList<NcDoNCITEMPLATFORM> Select()
        {
            // Reads every row with the cached standard statement, with no parameters and no custom
            // fields.
            return Select(this.STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual IList<NcDoNCITEMPLATFORM> Select(IList<string> pCustomFields)
        {
            // Sonderfall für Custom Fields aktuell auf der Tabelle nur möglich bei der Basis Select
            if (pCustomFields != null)
            {
                // Custom columns are appended after the fixed list. Example: for pCustomFields
                // ["U_X"] the text becomes SELECT <columns> , NCITEMPLATFORM.U_X  FROM
                // "@NCITEMPLATFORM" AS NCITEMPLATFORM.
                string vSelectStatement = string.Format(@"SELECT {0} ", ALLE_SPALTEN);
                foreach (string qFieldName in pCustomFields)
                {
                    // Field names go into the text as given, unquoted and qualified with the table
                    // alias.
                    vSelectStatement = string.Format(@"{0}, NCITEMPLATFORM.{1} ", vSelectStatement, qFieldName);
                }
                // Uses TABLE_NAME, like the standard select.
                vSelectStatement = string.Format(@"{0} FROM {1}", vSelectStatement, TABLE_NAME);
                // The same list is passed on, so FillDOs copies each custom column into the
                // object's CustomFields.
                return Select(vSelectStatement, null, pCustomFields);
            }
            else
            {
                return Select(this.STANDARD_SELECT_STATEMENT, null, null);
            }
        }

        /// <summary>
        /// Zählt alle Datensätze (SELECT COUNT(*))
        /// </summary>
        public virtual int SelectCount()
        {
            // Uses the aliased TABLE_NAME, so the prefix applies to the count as well.
            mSQLInterface.SQLAnweisung = string.Format(@"SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
            DataTable vTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (vTable == null)
                return 0;
            // Reads the single cell of the first row. A null table has already returned 0 above.
            return Convert.ToInt32(vTable.Rows[0][0]);
        }


        #endregion

        #region CRUD: UPDATE

        /// <summary>
        /// Aktualisiert den Datensatz ggf. anhand der Parameter die zum Datensatz gehören
        /// </summary>
        public virtual NcDoNCITEMPLATFORM Update(NcDoNCITEMPLATFORM pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // Objects not marked as modified are returned as they are, without any database call.
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without OriginalValues an empty object is compared against, so every non-null field is written.
            NcDoNCITEMPLATFORM vOriginalDoNCITEMPLATFORM = (NcDoNCITEMPLATFORM)pDo.OriginalValues ?? new NcDoNCITEMPLATFORM();

            // The target is quoted as prefix plus bare name without an alias. Example: with an
            // empty prefix this gives UPDATE "@NCITEMPLATFORM" SET.
            string vSQLStatement = string.Format(@"UPDATE ""{0}"" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // A field is written only when it is non-null and differs from the original, so a
            // field set back to null is never written. Example: original UEAN 1 and current 2 adds
            // "U_EAN"=@UEAN; current null adds nothing.
            if (pDo.Code != null && !pDo.Code.Equals(vOriginalDoNCITEMPLATFORM.Code))
            {
                // The parameter is named @SetCode rather than @Code because the WHERE clause built
                // by the single-argument Update binds the original key as @Code, and both are
                // added to the same interface.
                vSQLStatement = string.Format(@"{0} ""Code""=@SetCode, ", vSQLStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen(@"@SetCode", pDo.Code);
            }

            if (pDo.Name != null && !pDo.Name.Equals(vOriginalDoNCITEMPLATFORM.Name))
            {
                vSQLStatement = string.Format(@"{0} ""Name""=@Name, ", vSQLStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen(@"@Name", pDo.Name);
            }

            if (pDo.UItemCode != null && !pDo.UItemCode.Equals(vOriginalDoNCITEMPLATFORM.UItemCode))
            {
                vSQLStatement = string.Format(@"{0} ""U_ItemCode""=@UItemCode, ", vSQLStatement, pDo.UItemCode);
                mSQLInterface.ParameterHinzufuegen(@"@UItemCode", pDo.UItemCode);
            }

            if (pDo.UPlatformCode != null && !pDo.UPlatformCode.Equals(vOriginalDoNCITEMPLATFORM.UPlatformCode))
            {
                vSQLStatement = string.Format(@"{0} ""U_PlatformCode""=@UPlatformCode, ", vSQLStatement, pDo.UPlatformCode);
                mSQLInterface.ParameterHinzufuegen(@"@UPlatformCode", pDo.UPlatformCode);
            }

            if (pDo.UEAN != null && !pDo.UEAN.Equals(vOriginalDoNCITEMPLATFORM.UEAN))
            {
                vSQLStatement = string.Format(@"{0} ""U_EAN""=@UEAN, ", vSQLStatement, pDo.UEAN);
                mSQLInterface.ParameterHinzufuegen(@"@UEAN", pDo.UEAN);
            }

            if (pDo.UEANSource != null && !pDo.UEANSource.Equals(vOriginalDoNCITEMPLATFORM.UEANSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_EANSource""=@UEANSource, ", vSQLStatement, pDo.UEANSource);
                mSQLInterface.ParameterHinzufuegen(@"@UEANSource", pDo.UEANSource);
            }

            if (pDo.UActive != null && !pDo.UActive.Equals(vOriginalDoNCITEMPLATFORM.UActive))
            {
                vSQLStatement = string.Format(@"{0} ""U_Active""=@UActive, ", vSQLStatement, pDo.UActive);
                mSQLInterface.ParameterHinzufuegen(@"@UActive", pDo.UActive);
            }

            if (pDo.UPricesSource != null && !pDo.UPricesSource.Equals(vOriginalDoNCITEMPLATFORM.UPricesSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_PricesSource""=@UPricesSource, ", vSQLStatement, pDo.UPricesSource);
                mSQLInterface.ParameterHinzufuegen(@"@UPricesSource", pDo.UPricesSource);
            }

            if (pDo.UCrossSellingSource != null && !pDo.UCrossSellingSource.Equals(vOriginalDoNCITEMPLATFORM.UCrossSellingSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_CrossSellingSource""=@UCrossSellingSource, ", vSQLStatement, pDo.UCrossSellingSource);
                mSQLInterface.ParameterHinzufuegen(@"@UCrossSellingSource", pDo.UCrossSellingSource);
            }

            if (pDo.UPropertiesSource != null && !pDo.UPropertiesSource.Equals(vOriginalDoNCITEMPLATFORM.UPropertiesSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_PropertiesSource""=@UPropertiesSource, ", vSQLStatement, pDo.UPropertiesSource);
                mSQLInterface.ParameterHinzufuegen(@"@UPropertiesSource", pDo.UPropertiesSource);
            }

            if (pDo.UImagesSource != null && !pDo.UImagesSource.Equals(vOriginalDoNCITEMPLATFORM.UImagesSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_ImagesSource""=@UImagesSource, ", vSQLStatement, pDo.UImagesSource);
                mSQLInterface.ParameterHinzufuegen(@"@UImagesSource", pDo.UImagesSource);
            }

            if (pDo.UDocumentsSource != null && !pDo.UDocumentsSource.Equals(vOriginalDoNCITEMPLATFORM.UDocumentsSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_DocumentsSource""=@UDocumentsSource, ", vSQLStatement, pDo.UDocumentsSource);
                mSQLInterface.ParameterHinzufuegen(@"@UDocumentsSource", pDo.UDocumentsSource);
            }

            if (pDo.UActiveSource != null && !pDo.UActiveSource.Equals(vOriginalDoNCITEMPLATFORM.UActiveSource))
            {
                vSQLStatement = string.Format(@"{0} ""U_ActiveSource""=@UActiveSource, ", vSQLStatement, pDo.UActiveSource);
                mSQLInterface.ParameterHinzufuegen(@"@UActiveSource", pDo.UActiveSource);
            }

            if (pDo.UListType != null && !pDo.UListType.Equals(vOriginalDoNCITEMPLATFORM.UListType))
            {
                vSQLStatement = string.Format(@"{0} ""U_ListType""=@UListType, ", vSQLStatement, pDo.UListType);
                mSQLInterface.ParameterHinzufuegen(@"@UListType", pDo.UListType);
            }

            // Custom fields are always written, with no comparison against OriginalValues.
            // Placeholder and parameter both take the field key, e.g. key U_X gives U_X=@U_X.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> qCustomField in pDo.CustomFields)
                {
                    vSQLStatement = string.Format(@"{0} {1}=@{1}, ", vSQLStatement, qCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", qCustomField.Key), qCustomField.Value);
                }
            }

            // The base text UPDATE "..." SET contains no ", ", so if no assignment was appended
            // there is nothing to write. The object is then returned with Modified still true.
            if (vSQLStatement.LastIndexOf(", ") <= 0) return pDo;
            // Cuts the separator after the last assignment so the WHERE clause follows it
            // directly.
            vSQLStatement = vSQLStatement.Substring(0, vSQLStatement.LastIndexOf(", "));
            // The condition is appended verbatim. An empty condition leaves the UPDATE without
            // WHERE, so it would apply to every row.
            vSQLStatement = string.Format("{0} {1}", vSQLStatement, pWhereBedingung);
            mSQLInterface.SQLAnweisung = vSQLStatement;
            // WHERE parameters are added after the SET parameters, so their names must not clash
            // with SET names such as @Name or @UEAN.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> qPara in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(qPara.Key, qPara.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);

            // Cleared only after the execute call returns, so if that call throws, the object
            // stays marked as modified.
            pDo.Modified = false;
            return pDo;
        }

        /// <summary>
        /// Aktualisiert den Datensatz anhand der Primarykey Spalten
        /// </summary>
        public virtual NcDoNCITEMPLATFORM Update(NcDoNCITEMPLATFORM pDo)
        {
            // Builds a WHERE clause on the key column Code from the original values, so an object
            // whose Code was changed still addresses its stored row.
            string vWhereBedingung = " WHERE ";
            IDictionary<string, object> vParameter = new Dictionary<string, object>();
            NcDoNCITEMPLATFORM vOriginalDo = null;
            // Without OriginalValues the current Code serves as the key.
            if (pDo.OriginalValues == null)
            {
                vOriginalDo = pDo;
            }
            else
            {
                vOriginalDo = (NcDoNCITEMPLATFORM)pDo.OriginalValues;
            }
             // After this line the text is ' WHERE  "Code"=@Code AND '.
             vWhereBedingung = string.Format(@"{0} ""Code""=@Code AND ", vWhereBedingung);
             vParameter.Add(@"@Code", vOriginalDo.Code);
            // Cutting at the last "AND " leaves ' WHERE  "Code"=@Code ', which is handed to the
            // general Update together with @Code.
            vWhereBedingung = vWhereBedingung.Substring(0, vWhereBedingung.LastIndexOf("AND "));
            return Update(pDo, vWhereBedingung, vParameter);
        }




        #endregion

        #region CRUD: INSERT

        /// <summary>
        /// Datensatz hinzufügen
        /// </summary>
        public virtual NcDoNCITEMPLATFORM Insert(NcDoNCITEMPLATFORM pDo)
        {

            // Columns and VALUES placeholders use the same fixed order of fourteen fields. Custom
            // fields are appended to both lists by iterating the same CustomFields collection
            // twice, which keeps columns and placeholders aligned.
            mSQLInterface.SQLAnweisung = string.Format(@"INSERT INTO ""{0}"" (  ""Code"", ""Name"", ""U_ItemCode"", ""U_PlatformCode"", ""U_EAN"", ""U_EANSource"", ""U_Active"", ""U_PricesSource"", ""U_CrossSellingSource"", ""U_PropertiesSource"", ""U_ImagesSource"", ""U_DocumentsSource"", ""U_ActiveSource"", ""U_ListType"" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> qCustomField in pDo.CustomFields)
                {
                    // Custom field names are appended unquoted. Example: key U_X turns the column
                    // list into ... "U_ListType" , U_X.
                    mSQLInterface.SQLAnweisung = string.Format(@"{0}, {1}", mSQLInterface.SQLAnweisung, qCustomField.Key);
                }
            }
            // Closes the column list before the VALUES part is added.
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);
            mSQLInterface.SQLAnweisung = string.Format(@"{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemCode, @UPlatformCode, @UEAN, @UEANSource, @UActive, @UPricesSource, @UCrossSellingSource, @UPropertiesSource, @UImagesSource, @UDocumentsSource, @UActiveSource, @UListType");

            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> qCustomField in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = string.Format(@"{0}, @{1}", mSQLInterface.SQLAnweisung, qCustomField.Key);
                }
            }
            // Closes the VALUES list. Example with key U_X: Values ( @Code, ..., @UListType,
            // @U_X).
            mSQLInterface.SQLAnweisung = string.Format(@"{0}) ", mSQLInterface.SQLAnweisung);

            // All fourteen parameters are added unconditionally, including null values, unlike
            // Update, which skips null fields.
            mSQLInterface.ParameterHinzufuegen(@"@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen(@"@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen(@"@UItemCode", pDo.UItemCode);
            mSQLInterface.ParameterHinzufuegen(@"@UPlatformCode", pDo.UPlatformCode);
            mSQLInterface.ParameterHinzufuegen(@"@UEAN", pDo.UEAN);
            mSQLInterface.ParameterHinzufuegen(@"@UEANSource", pDo.UEANSource);
            mSQLInterface.ParameterHinzufuegen(@"@UActive", pDo.UActive);
            mSQLInterface.ParameterHinzufuegen(@"@UPricesSource", pDo.UPricesSource);
            mSQLInterface.ParameterHinzufuegen(@"@UCrossSellingSource", pDo.UCrossSellingSource);
            mSQLInterface.ParameterHinzufuegen(@"@UPropertiesSource", pDo.UPropertiesSource);
            mSQLInterface.ParameterHinzufuegen(@"@UImagesSource", pDo.UImagesSource);
            mSQLInterface.ParameterHinzufuegen(@"@UDocumentsSource", pDo.UDocumentsSource);
            mSQLInterface.ParameterHinzufuegen(@"@UActiveSource", pDo.UActiveSource);
            mSQLInterface.ParameterHinzufuegen(@"@UListType", pDo.UListType);

            // Custom parameters use the same @key names as the placeholders appended above.
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> qCustomField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", qCustomField.Key), qCustomField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // After the insert the object counts as stored and unchanged, so a later Update with
            // no changes skips the database.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }



        #endregion

        #region Felder der Datenbankabfrage

        /// <summary>
        /// Felder der Datenbankabfrage (Für alle zur Verfügung stehende Felder muss jeweils eine Variable zur Verfügung stehen)
        /// </summary>
        private static string mALLE_SPALTEN = @" NCITEMPLATFORM.""Code"" AS ""NCITEMPLATFORM.Code"", NCITEMPLATFORM.""Name"" AS ""NCITEMPLATFORM.Name"", NCITEMPLATFORM.""U_ItemCode"" AS ""NCITEMPLATFORM.U_ItemCode"", NCITEMPLATFORM.""U_PlatformCode"" AS ""NCITEMPLATFORM.U_PlatformCode"", NCITEMPLATFORM.""U_EAN"" AS ""NCITEMPLATFORM.U_EAN"", NCITEMPLATFORM.""U_EANSource"" AS ""NCITEMPLATFORM.U_EANSource"", NCITEMPLATFORM.""U_Active"" AS ""NCITEMPLATFORM.U_Active"", NCITEMPLATFORM.""U_PricesSource"" AS ""NCITEMPLATFORM.U_PricesSource"", NCITEMPLATFORM.""U_CrossSellingSource"" AS ""NCITEMPLATFORM.U_CrossSellingSource"", NCITEMPLATFORM.""U_PropertiesSource"" AS ""NCITEMPLATFORM.U_PropertiesSource"", NCITEMPLATFORM.""U_ImagesSource"" AS ""NCITEMPLATFORM.U_ImagesSource"", NCITEMPLATFORM.""U_DocumentsSource"" AS ""NCITEMPLATFORM.U_DocumentsSource"", NCITEMPLATFORM.""U_ActiveSource"" AS ""NCITEMPLATFORM.U_ActiveSource"", NCITEMPLATFORM.""U_ListType"" AS ""NCITEMPLATFORM.U_ListType""";

        #endregion


    }

    #endregion
}
