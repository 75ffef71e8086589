/*
 * Maps rows of the "@NCITEMTRAN" table to NcDoNCITEMTRAN objects and writes changed or new objects
 * back, all through one NiSQLAnbieter that carries the statement text and its parameters. Reads
 * set SQLAnweisung, add parameters, run SQLAbfrageAusfuehren and hand the DataTable to FillDOs,
 * which finds each value by the "NCITEMTRAN.<column>" alias that ALLE_SPALTEN gives it. Update and
 * Insert build their SQL one column at a time, register one parameter per placeholder and then run
 * SQLBefehlAusfuehren. The Update path registers its SET parameters before it assigns the finished
 * statement text, so the provider is expected to keep parameters across that assignment.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{



	using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;

    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

    /// <summary>
    /// Every public instance member is virtual, so a derived class can replace any single query or
    /// write while keeping the others.
    /// </summary>
    public class NcDbNCITEMTRANBase : NcDb
    {
        /// <summary>
        /// The only route to the database; each method sets the statement and parameters on it and
        /// then runs it, so a call must finish before another call on the same provider starts.
        /// </summary>
        private NiSQLAnbieter mSQLInterface;
        /// <summary>
        /// Written in front of the table name in TABLE_NAME, UPDATE and INSERT.
        /// </summary>
        private string mTABLE_NAME_PREFIX = "";
        /// <summary>
        /// Raw table name used in FROM, UPDATE and INSERT; the TABLE_NAME setter replaces only this
        /// value.
        /// </summary>
        private string mTABLE_NAME = "@NCITEMTRAN";
        /// <summary>
        /// Alias written after AS; every column in ALLE_SPALTEN is qualified with NCITEMTRAN, so
        /// this alias must stay equal to that qualifier or the SELECT fails.
        /// </summary>
        private string mTABLE_NAME_CLEAN = "NCITEMTRAN";

        /// <summary>
        /// Cache for STANDARD_SELECT_STATEMENT, built on the first read.
        /// </summary>
        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        public NcDbNCITEMTRANBase(NiSQLAnbieter pSQLInterface) 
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

        /// <summary>
        /// The getter and setter are not symmetric: setting "X" and reading back gives "\"X\" AS
        /// NCITEMTRAN" with the prefix and alias added.
        /// </summary>
        public virtual string TABLE_NAME
        {
            get
            {
                // With an empty prefix this yields "\"@NCITEMTRAN\" AS NCITEMTRAN"; the quotes
                // keep the "@" part of the identifier.
                return String.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
            }
            set
            {
                mTABLE_NAME = value;
            }
        }

        /// <summary>
        /// Each of the 16 columns is aliased as "NCITEMTRAN.&lt;column&gt;", which is exactly the
        /// key FillDOs reads from the DataRow; adding a column needs matching changes here, in
        /// FillDOs, in Update and in Insert.
        /// </summary>
        private static string mALLE_SPALTEN = " NCITEMTRAN.\"Code\" AS \"NCITEMTRAN.Code\", NCITEMTRAN.\"Name\" AS \"NCITEMTRAN.Name\", NCITEMTRAN.\"U_ItemPlatformCode\" AS \"NCITEMTRAN.U_ItemPlatformCode\", NCITEMTRAN.\"U_SysLangCode\" AS \"NCITEMTRAN.U_SysLangCode\", NCITEMTRAN.\"U_Title\" AS \"NCITEMTRAN.U_Title\", NCITEMTRAN.\"U_Description\" AS \"NCITEMTRAN.U_Description\", NCITEMTRAN.\"U_ShortDescription\" AS \"NCITEMTRAN.U_ShortDescription\", NCITEMTRAN.\"U_MetaTitle\" AS \"NCITEMTRAN.U_MetaTitle\", NCITEMTRAN.\"U_MetaDescription\" AS \"NCITEMTRAN.U_MetaDescription\", NCITEMTRAN.\"U_Keywords\" AS \"NCITEMTRAN.U_Keywords\", NCITEMTRAN.\"U_DescriptionSource\" AS \"NCITEMTRAN.U_DescriptionSource\", NCITEMTRAN.\"U_ShortDescSource\" AS \"NCITEMTRAN.U_ShortDescSource\", NCITEMTRAN.\"U_MetaTitleSource\" AS \"NCITEMTRAN.U_MetaTitleSource\", NCITEMTRAN.\"U_MetaDescSource\" AS \"NCITEMTRAN.U_MetaDescSource\", NCITEMTRAN.\"U_KeyWordsSource\" AS \"NCITEMTRAN.U_KeyWordsSource\", NCITEMTRAN.\"U_TitleSource\" AS \"NCITEMTRAN.U_TitleSource\"";
        public static string ALLE_SPALTEN
        {
            get { return NcDbNCITEMTRANBase.mALLE_SPALTEN; }
        }
        
        /// <summary>
        /// Built once; changing TABLE_NAME_PREFIX or TABLE_NAME after the first read does not
        /// change the cached text.
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                if (String.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = String.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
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

        /// <summary>
        /// Runs any SELECT whose result uses the ALLE_SPALTEN aliases, adding each parameter to the
        /// provider first; the rows come back marked as loaded from the database and unmodified.
        /// </summary>
        public virtual IList<NcDoNCITEMTRAN> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMTRAN> lDos = new List<NcDoNCITEMTRAN>();

            mSQLInterface.SQLAnweisung = pSQLStatement;
            if (pParameter != null)
            {
                foreach (var lKeyValue in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lKeyValue.Key, lKeyValue.Value);
                }
            }

            var lDatatable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null table from the provider gives an empty list, not null, so callers can always
            // iterate the result.
            if (lDatatable == null)
            {
                return lDos;
            }

            lDos = FillDOs(lDatatable, true, false, pCustomFields);

            return lDos;
        }


        /// <summary>
        /// Builds one object per row; pIsFromDB and pModified are copied onto every object, so the
        /// caller decides whether the rows count as stored and changed.
        /// </summary>
        public virtual IList<NcDoNCITEMTRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCITEMTRAN> lResultList = new List<NcDoNCITEMTRAN>();

            if (pDataTable == null)
            {
                return lResultList;
            }

            foreach (DataRow lDataRow in pDataTable.Rows)
            {
                NcDoNCITEMTRAN lDo = new NcDoNCITEMTRAN();
                // A database NULL arrives as DBNull, whose ToString is empty, so NULL and empty
                // text both become a null property here; the same rule applies to every column
                // below.
                if (lDataRow["NCITEMTRAN.Code"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.Code"].ToString()))
                {
                    lDo.Code =  null;
                }
                else
                {
                    lDo.Code = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.Code"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.Name"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.Name"].ToString()))
                {
                    lDo.Name =  null;
                }
                else
                {
                    lDo.Name = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.Name"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_ItemPlatformCode"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_ItemPlatformCode"].ToString()))
                {
                    lDo.UItemPlatformCode =  null;
                }
                else
                {
                    lDo.UItemPlatformCode = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_ItemPlatformCode"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_SysLangCode"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_SysLangCode"].ToString()))
                {
                    lDo.USysLangCode = null ;
                }
                else
                {
                    // Parsed through double with the fixed en-GB number format, so a value such as
                    // "2.0" reads the same on any machine culture; Convert.ToInt32 then rounds,
                    // for example 2.0 gives 2, and a value beyond the Int32 range throws
                    // OverflowException.
                    lDo.USysLangCode = Convert.ToInt32(Convert.ToDouble(lDataRow["NCITEMTRAN.U_SysLangCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                }
                if (lDataRow["NCITEMTRAN.U_Title"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_Title"].ToString()))
                {
                    lDo.UTitle =  null;
                }
                else
                {
                    lDo.UTitle = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_Title"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_Description"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_Description"].ToString()))
                {
                    lDo.UDescription =  null;
                }
                else
                {
                    lDo.UDescription = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_Description"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_ShortDescription"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_ShortDescription"].ToString()))
                {
                    lDo.UShortDescription =  null;
                }
                else
                {
                    lDo.UShortDescription = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_ShortDescription"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_MetaTitle"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_MetaTitle"].ToString()))
                {
                    lDo.UMetaTitle =  null;
                }
                else
                {
                    lDo.UMetaTitle = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_MetaTitle"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_MetaDescription"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_MetaDescription"].ToString()))
                {
                    lDo.UMetaDescription =  null;
                }
                else
                {
                    lDo.UMetaDescription = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_MetaDescription"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_Keywords"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_Keywords"].ToString()))
                {
                    lDo.UKeywords =  null;
                }
                else
                {
                    lDo.UKeywords = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_Keywords"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_DescriptionSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_DescriptionSource"].ToString()))
                {
                    lDo.UDescriptionSource =  null;
                }
                else
                {
                    lDo.UDescriptionSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_DescriptionSource"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_ShortDescSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_ShortDescSource"].ToString()))
                {
                    lDo.UShortDescSource =  null;
                }
                else
                {
                    lDo.UShortDescSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_ShortDescSource"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_MetaTitleSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_MetaTitleSource"].ToString()))
                {
                    lDo.UMetaTitleSource =  null;
                }
                else
                {
                    lDo.UMetaTitleSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_MetaTitleSource"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_MetaDescSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_MetaDescSource"].ToString()))
                {
                    lDo.UMetaDescSource =  null;
                }
                else
                {
                    lDo.UMetaDescSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_MetaDescSource"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_KeyWordsSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_KeyWordsSource"].ToString()))
                {
                    lDo.UKeyWordsSource =  null;
                }
                else
                {
                    lDo.UKeyWordsSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_KeyWordsSource"], string.Empty);
                }
                if (lDataRow["NCITEMTRAN.U_TitleSource"] == null || String.IsNullOrEmpty(lDataRow["NCITEMTRAN.U_TitleSource"].ToString()))
                {
                    lDo.UTitleSource =  null;
                }
                else
                {
                    lDo.UTitleSource = NcCastHelper.ConvertTo(lDataRow["NCITEMTRAN.U_TitleSource"], string.Empty);
                }
                
                // Custom fields are read by their plain column name, so the SELECT must return
                // them under exactly that name; a name missing from the table makes the DataRow
                // indexer throw ArgumentException.
                if (pCustomFields != null)
                {
                    foreach (var lCustomField in pCustomFields)
                    {
                        lDo.CustomFields.Add(lCustomField, lDataRow[lCustomField]);
                    }
                }
                // Select passes true and false, so freshly loaded objects are not written back by
                // Update until something marks them modified.
                lDo.IsFromDB = pIsFromDB;
                lDo.Modified = pModified;
                lResultList.Add(lDo);
            }

            return lResultList;
        }
        
        /// <summary>
        /// Reads every row with no filter and no custom fields.
        /// </summary>
        public virtual IList<NcDoNCITEMTRAN> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        public virtual IList<NcDoNCITEMTRAN> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                string lSQLStatement = String.Format("SELECT {0} ", ALLE_SPALTEN);
                foreach (var lCustomField in pCustomFields)
                {
                    lSQLStatement = String.Format("{0}, NCITEMTRAN.{1} ", lSQLStatement, lCustomField);
                }
                lSQLStatement = String.Format("{0} FROM {1}", lSQLStatement, TABLE_NAME);
                
                return Select(lSQLStatement, null, pCustomFields);
            }
            // A null list falls back to the cached standard statement.
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }


        /// <summary>
        /// Counts all rows of the table; a null result from the provider is reported as 0.
        /// </summary>
        public virtual int SelectCount()
        {
            mSQLInterface.SQLAnweisung = String.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);

            DataTable lDataTable = mSQLInterface.SQLAbfrageAusfuehren();
            if (lDataTable == null)
            {
                return 0;
            }

            // Reads the single value in the first cell of the first row.
            return Convert.ToInt32(lDataTable.Rows[0][0]);
        }


        /// <summary>
        /// Writes only what changed: an unmodified object returns at once with no database call. A
        /// column enters SET only when its new value is non-null and differs from OriginalValues,
        /// so a property set to null is left out and this path never writes NULL. pWhereBedingung
        /// is appended verbatim and must contain the WHERE keyword, and pParameter supplies its
        /// placeholder values.
        /// </summary>
        public virtual NcDoNCITEMTRAN Update(NcDoNCITEMTRAN pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            if (!pDo.Modified)
            {
                return pDo;
            }

            // Without OriginalValues the object is compared with itself, since each column check reads from it.
            NcDoNCITEMTRAN lOriginalValues = (NcDoNCITEMTRAN)pDo.OriginalValues ?? pDo;

            // The table name here carries the prefix but no alias, unlike TABLE_NAME.
            string lSQLStatement = String.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

            // Each check below follows the same pattern: append "\"Column\"=@Param, " and register
            // the matching parameter in the same step, so text and parameters always agree.
            if (pDo.Code != null && !pDo.Code.Equals(lOriginalValues.Code))
            {
                lSQLStatement = String.Format("{0} \"Code\"=@Code, ", lSQLStatement, pDo.Code);
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            }

            if (pDo.Name != null && !pDo.Name.Equals(lOriginalValues.Name))
            {
                lSQLStatement = String.Format("{0} \"Name\"=@Name, ", lSQLStatement, pDo.Name);
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            }

            if (pDo.UItemPlatformCode != null && !pDo.UItemPlatformCode.Equals(lOriginalValues.UItemPlatformCode))
            {
                lSQLStatement = String.Format("{0} \"U_ItemPlatformCode\"=@UItemPlatformCode, ", lSQLStatement, pDo.UItemPlatformCode);
                mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            }

            if (pDo.USysLangCode != null && !pDo.USysLangCode.Equals(lOriginalValues.USysLangCode))
            {
                lSQLStatement = String.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", lSQLStatement, pDo.USysLangCode);
                mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            }

            if (pDo.UTitle != null && !pDo.UTitle.Equals(lOriginalValues.UTitle))
            {
                lSQLStatement = String.Format("{0} \"U_Title\"=@UTitle, ", lSQLStatement, pDo.UTitle);
                mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
            }

            if (pDo.UDescription != null && !pDo.UDescription.Equals(lOriginalValues.UDescription))
            {
                lSQLStatement = String.Format("{0} \"U_Description\"=@UDescription, ", lSQLStatement, pDo.UDescription);
                mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
            }

            if (pDo.UShortDescription != null && !pDo.UShortDescription.Equals(lOriginalValues.UShortDescription))
            {
                lSQLStatement = String.Format("{0} \"U_ShortDescription\"=@UShortDescription, ", lSQLStatement, pDo.UShortDescription);
                mSQLInterface.ParameterHinzufuegen("@UShortDescription", pDo.UShortDescription);
            }

            if (pDo.UMetaTitle != null && !pDo.UMetaTitle.Equals(lOriginalValues.UMetaTitle))
            {
                lSQLStatement = String.Format("{0} \"U_MetaTitle\"=@UMetaTitle, ", lSQLStatement, pDo.UMetaTitle);
                mSQLInterface.ParameterHinzufuegen("@UMetaTitle", pDo.UMetaTitle);
            }

            if (pDo.UMetaDescription != null && !pDo.UMetaDescription.Equals(lOriginalValues.UMetaDescription))
            {
                lSQLStatement = String.Format("{0} \"U_MetaDescription\"=@UMetaDescription, ", lSQLStatement, pDo.UMetaDescription);
                mSQLInterface.ParameterHinzufuegen("@UMetaDescription", pDo.UMetaDescription);
            }

            if (pDo.UKeywords != null && !pDo.UKeywords.Equals(lOriginalValues.UKeywords))
            {
                lSQLStatement = String.Format("{0} \"U_Keywords\"=@UKeywords, ", lSQLStatement, pDo.UKeywords);
                mSQLInterface.ParameterHinzufuegen("@UKeywords", pDo.UKeywords);
            }

            if (pDo.UDescriptionSource != null && !pDo.UDescriptionSource.Equals(lOriginalValues.UDescriptionSource))
            {
                lSQLStatement = String.Format("{0} \"U_DescriptionSource\"=@UDescriptionSource, ", lSQLStatement, pDo.UDescriptionSource);
                mSQLInterface.ParameterHinzufuegen("@UDescriptionSource", pDo.UDescriptionSource);
            }

            if (pDo.UShortDescSource != null && !pDo.UShortDescSource.Equals(lOriginalValues.UShortDescSource))
            {
                lSQLStatement = String.Format("{0} \"U_ShortDescSource\"=@UShortDescSource, ", lSQLStatement, pDo.UShortDescSource);
                mSQLInterface.ParameterHinzufuegen("@UShortDescSource", pDo.UShortDescSource);
            }

            if (pDo.UMetaTitleSource != null && !pDo.UMetaTitleSource.Equals(lOriginalValues.UMetaTitleSource))
            {
                lSQLStatement = String.Format("{0} \"U_MetaTitleSource\"=@UMetaTitleSource, ", lSQLStatement, pDo.UMetaTitleSource);
                mSQLInterface.ParameterHinzufuegen("@UMetaTitleSource", pDo.UMetaTitleSource);
            }

            if (pDo.UMetaDescSource != null && !pDo.UMetaDescSource.Equals(lOriginalValues.UMetaDescSource))
            {
                lSQLStatement = String.Format("{0} \"U_MetaDescSource\"=@UMetaDescSource, ", lSQLStatement, pDo.UMetaDescSource);
                mSQLInterface.ParameterHinzufuegen("@UMetaDescSource", pDo.UMetaDescSource);
            }

            if (pDo.UKeyWordsSource != null && !pDo.UKeyWordsSource.Equals(lOriginalValues.UKeyWordsSource))
            {
                lSQLStatement = String.Format("{0} \"U_KeyWordsSource\"=@UKeyWordsSource, ", lSQLStatement, pDo.UKeyWordsSource);
                mSQLInterface.ParameterHinzufuegen("@UKeyWordsSource", pDo.UKeyWordsSource);
            }

            if (pDo.UTitleSource != null && !pDo.UTitleSource.Equals(lOriginalValues.UTitleSource))
            {
                lSQLStatement = String.Format("{0} \"U_TitleSource\"=@UTitleSource, ", lSQLStatement, pDo.UTitleSource);
                mSQLInterface.ParameterHinzufuegen("@UTitleSource", pDo.UTitleSource);
            }
            
            // Custom fields are added without any change check and with unquoted names, so every
            // entry in CustomFields is written on each update.
            if (pDo.CustomFields != null)
            {
                foreach (var lCustomField in pDo.CustomFields)
                {
                    lSQLStatement = String.Format("{0} {1}=@{1}, ", lSQLStatement, lCustomField.Key);
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }

            // If no column was appended the statement still ends in "SET " with no ", ", so
            // LastIndexOf gives -1; the method returns without touching the database and Modified
            // stays true.
            if (lSQLStatement.LastIndexOf(", ") <= 0)
            {
                //es gibt nichts zu updaten
                return pDo;
            }
            
            // Cuts off the trailing ", ": with only UTitle changed, "UPDATE \"@NCITEMTRAN\" SET
            // \"U_Title\"=@UTitle, " becomes "... SET  \"U_Title\"=@UTitle".
            lSQLStatement = lSQLStatement.Substring(0, lSQLStatement.LastIndexOf(", "));
            lSQLStatement = String.Format("{0} {1}", lSQLStatement, pWhereBedingung);
            mSQLInterface.SQLAnweisung = lSQLStatement;
            // The WHERE parameters are added after the SET parameters; their names must differ
            // from the SET names, as "@OldCode" does from "@Code".
            if (pParameter != null)
            {
                foreach (var lKeyValue in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(lKeyValue.Key, lKeyValue.Value);
                }
            }
            mSQLInterface.SQLBefehlAusfuehren(false);

            // Cleared only after the command has run, so if SQLBefehlAusfuehren throws, the object
            // stays marked as modified.
            pDo.Modified = false;
            return pDo;
        }

        /// <summary>
        /// Updates the row found by its original Code, so changing Code itself still hits the
        /// stored row.
        /// </summary>
        public virtual NcDoNCITEMTRAN Update(NcDoNCITEMTRAN pDo)
        {
            string lWhereBed = " WHERE ";
            IDictionary<string, object> lParameterListWhere = new Dictionary<string, object>();

            // The same fallback as in the three-argument Update: with no OriginalValues the
            // current Code is used as the key.
            NcDoNCITEMTRAN lOriginalValues = null;
            if (pDo.OriginalValues == null)
            {
                lOriginalValues = pDo;
            }
            else
            {
                lOriginalValues = (NcDoNCITEMTRAN)pDo.OriginalValues;
            }
            

            lWhereBed = String.Format("{0} \"Code\"=@OldCode AND ", lWhereBed);
            // The WHERE part uses its own parameter name, so it does not clash with "@Code" from
            // the SET part when Code was changed.
            lParameterListWhere.Add("@OldCode", lOriginalValues.Code);

            // Strips the last "AND ", leaving " WHERE  \"Code\"=@OldCode " for the three-argument
            // Update to append.
            lWhereBed = lWhereBed.Substring(0, lWhereBed.LastIndexOf("AND "));
            return Update(pDo, lWhereBed, lParameterListWhere);
        }

        /// <summary>
        /// Writes all 16 columns on every call, including properties that are null, plus any custom
        /// fields; Code must already be set by the caller, since nothing here fills it.
        /// </summary>
        public virtual NcDoNCITEMTRAN Insert(NcDoNCITEMTRAN pDo)
        {

            mSQLInterface.SQLAnweisung = String.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_Title\", \"U_Description\", \"U_ShortDescription\", \"U_MetaTitle\", \"U_MetaDescription\", \"U_Keywords\", \"U_DescriptionSource\", \"U_ShortDescSource\", \"U_MetaTitleSource\", \"U_MetaDescSource\", \"U_KeyWordsSource\", \"U_TitleSource\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
            
            if (pDo.CustomFields != null)
            {
                foreach (var lCustomField in pDo.CustomFields)
                {
                    // The column list is built by reading SQLAnweisung back from the provider and
                    // extending it, so the provider must return the text that was last assigned.
                    mSQLInterface.SQLAnweisung = String.Format("{0}, {1}", mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);

            mSQLInterface.SQLAnweisung = String.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UItemPlatformCode, @USysLangCode, @UTitle, @UDescription, @UShortDescription, @UMetaTitle, @UMetaDescription, @UKeywords, @UDescriptionSource, @UShortDescSource, @UMetaTitleSource, @UMetaDescSource, @UKeyWordsSource, @UTitleSource");

            if (pDo.CustomFields != null)
            {
                foreach (var lCustomField in pDo.CustomFields)
                {
                    // CustomFields is enumerated a second time here; the column list and the
                    // values list only line up if it yields the same order both times, so it must
                    // not change between the two loops.
                    mSQLInterface.SQLAnweisung = String.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, lCustomField.Key);
                }
            }

            mSQLInterface.SQLAnweisung = String.Format("{0}) ", mSQLInterface.SQLAnweisung);

            // One parameter per placeholder in the VALUES list, named exactly as written there.
            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@UItemPlatformCode", pDo.UItemPlatformCode);
            mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
            mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
            mSQLInterface.ParameterHinzufuegen("@UDescription", pDo.UDescription);
            mSQLInterface.ParameterHinzufuegen("@UShortDescription", pDo.UShortDescription);
            mSQLInterface.ParameterHinzufuegen("@UMetaTitle", pDo.UMetaTitle);
            mSQLInterface.ParameterHinzufuegen("@UMetaDescription", pDo.UMetaDescription);
            mSQLInterface.ParameterHinzufuegen("@UKeywords", pDo.UKeywords);
            mSQLInterface.ParameterHinzufuegen("@UDescriptionSource", pDo.UDescriptionSource);
            mSQLInterface.ParameterHinzufuegen("@UShortDescSource", pDo.UShortDescSource);
            mSQLInterface.ParameterHinzufuegen("@UMetaTitleSource", pDo.UMetaTitleSource);
            mSQLInterface.ParameterHinzufuegen("@UMetaDescSource", pDo.UMetaDescSource);
            mSQLInterface.ParameterHinzufuegen("@UKeyWordsSource", pDo.UKeyWordsSource);
            mSQLInterface.ParameterHinzufuegen("@UTitleSource", pDo.UTitleSource);
            
            if (pDo.CustomFields != null)
            {
                foreach (var lCustomField in pDo.CustomFields)
                {
                    mSQLInterface.ParameterHinzufuegen(String.Format("@{0}", lCustomField.Key), lCustomField.Value);
                }
            }

            mSQLInterface.SQLBefehlAusfuehren(false);

            // After the insert the object counts as stored and unchanged, so a later Update with
            // no edits does nothing.
            pDo.IsFromDB = true;
            pDo.Modified = false;
            return pDo;
        }

        
        
    }
}
