using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using System.Collections.Generic;
using System.Data;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// DB Access for Table NcLIZENZ
    /// </summary>
    public class NcDbNCLIZENZBase : NcDb
    {

        #region Membervariablen

        private NiSQLAnbieter mSQLInterface = null;

        private string mTABLE_NAME_PREFIX = "";
        private string mTABLE_NAME = "@NCLIZENZ";
        private string mTABLE_NAME_CLEAN = "NCLIZENZ";

        private string mSTANDARD_SELECT_STATEMENT = string.Empty;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Contructor for NcDbNcLIZENZ
        /// </summary>
        /// <param name="pSQLInterface"></param>
        public NcDbNCLIZENZBase(NiSQLAnbieter pSQLInterface)
        {
            ///Initialisieren der DB-Optionen
            mSQLInterface = pSQLInterface;
        }

        #endregion

        #region Propertys

        public virtual string TABLE_NAME_PREFIX
        {
            get { return mTABLE_NAME_PREFIX; }
            set { mTABLE_NAME_PREFIX = value; }
        }

        public virtual string TABLE_NAME
        {
            // Yields the quoted table name plus an alias. With an empty prefix this is
            // "\"@NCLIZENZ\" AS NCLIZENZ". The alias must stay NCLIZENZ, because ALLE_SPALTEN
            // qualifies every column with it and FillDOs reads the row keys "NCLIZENZ.<column>".
            // The setter replaces only the table part and leaves the alias unchanged.
            get { return $"\"{mTABLE_NAME_PREFIX}{mTABLE_NAME}\" AS {mTABLE_NAME_CLEAN}"; }

            set { mTABLE_NAME = value; }
        }

        /// <summary>
        ///Alle Spalten
        /// </summary>
        public static string ALLE_SPALTEN { get { return mALLE_SPALTEN; } }

        /// <summary>
        ///Standard Statement für eine Selektion.
        /// </summary>
        public virtual string STANDARD_SELECT_STATEMENT
        {
            get
            {
                // The statement is built once and then cached. Changing TABLE_NAME_PREFIX or
                // TABLE_NAME afterwards does not change the cached statement.
                if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
                {
                    mSTANDARD_SELECT_STATEMENT = $"SELECT {ALLE_SPALTEN} FROM {TABLE_NAME}";
                }
                return mSTANDARD_SELECT_STATEMENT;
            }
        }

        /// <summary>
        /// SQL Interface
        /// </summary>
        public virtual NiSQLAnbieter SQLInterface { get { return mSQLInterface; } }

        #endregion

        #region Selektionsmöglichkeiten
        /// <summary>
        /// Selektiert Informationen aus der Datenbank in eine Data-Object-Collection. 
        /// ACHTUNG: In den Do werden die Datenbankwerte in den CustomFields mitgeliefert
        /// </summary>
        /// <param name="pSQLStatement"></param>
        /// <param name="pParameter"></param>
        /// <param name="pCustomFields">Gibt an, welche Customfields zusätzlich ausgelesen werden sollen.</param>
        /// <returns></returns>
        public virtual IList<NcDoNCLIZENZ> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
        {
            IList<NcDoNCLIZENZ> mList = new List<NcDoNCLIZENZ>();

            // Set the statement before the parameters, which then apply to this statement.
            mSQLInterface.SQLAnweisung = pSQLStatement;

            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }
            }
            DataTable mTable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result table gives an empty list, never null.
            if (mTable == null) return mList;

            mList = FillDOs(mTable, true, false, pCustomFields);

            return mList;
        }

        /// <summary>
        /// Selektieren der Table und erzeugt die Data-Objekt-Collection
        /// </summary>
        /// <param name="pDataTable">Datatable muss alle Attribute enthalten</param>
        /// <param name="pIsFromDB">Bool-Parameter, der angibt, ob der Datensatz aus der Datenbank befüllt wurde</param>
        /// <param name = "pModified" > Inwieweit das Atribut [Modified] gesetzt werden soll</param>
        /// <param name="pCustomFields">Gibt an, welche Customfields ausgelesen werden sollen.</param>
        /// <returns></returns>
        public virtual IList<NcDoNCLIZENZ> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
        {
            IList<NcDoNCLIZENZ> mList = new List<NcDoNCLIZENZ>();
            if (pDataTable == null) return mList;

            foreach (DataRow mDataRow in pDataTable.Rows)
            {
                NcDoNCLIZENZ mDO = new NcDoNCLIZENZ();

                /// Code
                if (mDataRow["NCLIZENZ.Code"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.Code"].ToString()))
                    mDO.Code = null;
                else
                    mDO.Code = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.Code"], string.Empty);
                /// Name
                if (mDataRow["NCLIZENZ.Name"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.Name"].ToString()))
                    mDO.Name = null;
                else
                    mDO.Name = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.Name"], string.Empty);
                /// DocEntry
                if (mDataRow["NCLIZENZ.DocEntry"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.DocEntry"].ToString()))
                    mDO.DocEntry = null;
                else
                    mDO.DocEntry = Convert.ToInt32(Convert.ToDouble(mDataRow["NCLIZENZ.DocEntry"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                /// Canceled
                if (mDataRow["NCLIZENZ.Canceled"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.Canceled"].ToString()))
                    mDO.Canceled = null;
                else
                    mDO.Canceled = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.Canceled"], string.Empty);
                /// Object
                if (mDataRow["NCLIZENZ.Object"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.Object"].ToString()))
                    mDO.Object = null;
                else
                    mDO.Object = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.Object"], string.Empty);
                /// LogInst
                if (mDataRow["NCLIZENZ.LogInst"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.LogInst"].ToString()))
                    mDO.LogInst = null;
                else
                    mDO.LogInst = Convert.ToInt32(Convert.ToDouble(mDataRow["NCLIZENZ.LogInst"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                /// UserSign
                if (mDataRow["NCLIZENZ.UserSign"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.UserSign"].ToString()))
                    mDO.UserSign = null;
                else
                    mDO.UserSign = Convert.ToInt32(Convert.ToDouble(mDataRow["NCLIZENZ.UserSign"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                /// Transfered
                if (mDataRow["NCLIZENZ.Transfered"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.Transfered"].ToString()))
                    mDO.Transfered = null;
                else
                    mDO.Transfered = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.Transfered"], string.Empty);
                /// CreateDate
                if (mDataRow["NCLIZENZ.CreateDate"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.CreateDate"].ToString()))
                    mDO.CreateDate = null;
                else
                    mDO.CreateDate = NcDateTimeHelper.ParseExtended(mDataRow["NCLIZENZ.CreateDate"].ToString());
                /// CreateTime
                if (mDataRow["NCLIZENZ.CreateTime"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.CreateTime"].ToString()))
                    mDO.CreateTime = null;
                else
                    mDO.CreateTime = Convert.ToInt32(Convert.ToDouble(mDataRow["NCLIZENZ.CreateTime"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                /// UpdateDate
                if (mDataRow["NCLIZENZ.UpdateDate"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.UpdateDate"].ToString()))
                    mDO.UpdateDate = null;
                else
                    mDO.UpdateDate = NcDateTimeHelper.ParseExtended(mDataRow["NCLIZENZ.UpdateDate"].ToString());
                /// UpdateTime
                if (mDataRow["NCLIZENZ.UpdateTime"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.UpdateTime"].ToString()))
                    mDO.UpdateTime = null;
                else
                    mDO.UpdateTime = Convert.ToInt32(Convert.ToDouble(mDataRow["NCLIZENZ.UpdateTime"], System.Globalization.CultureInfo.GetCultureInfo("en-GB").NumberFormat));
                /// DataSource
                if (mDataRow["NCLIZENZ.DataSource"] == null || string.IsNullOrEmpty(mDataRow["NCLIZENZ.DataSource"].ToString()))
                    mDO.DataSource = null;
                else
                    mDO.DataSource = NcCastHelper.ConvertTo<System.String>(mDataRow["NCLIZENZ.DataSource"], string.Empty);

                /// CustomFields              
                if (pCustomFields != null)
                {
                    // Each custom field name must be a column name in the result table exactly as
                    // given. The raw cell value is stored without conversion, including DBNull.
                    foreach (string fieldName in pCustomFields)
                    {
                        mDO.CustomFields.Add(fieldName, mDataRow[fieldName]);
                    }
                }

                // Both flags come from the caller. Select passes true and false, so loaded rows
                // count as stored and unchanged.
                mDO.IsFromDB = pIsFromDB;
                mDO.Modified = pModified;
                mList.Add(mDO);
            }
            return mList;
        }

        /// <summary>
        /// Selektiert Informationen aus der Datenbank in eine Data-Object-Collection. 
        /// </summary>
        /// <returns></returns>
        public virtual IList<NcDoNCLIZENZ> Select()
        {
            return Select(STANDARD_SELECT_STATEMENT, null, null);
        }

        /// <summary>
        /// Selektiert Informationen aus der Datenbank in eine Data-Object-Collection. 
        /// ACHTUNG: In den Do werden die Datenbankwerte in den CustomFields mitgeliefert
        /// </summary>
        /// <param name="pCustomFields">Gibt an, welche Customfields mitgeliefert werden sollen.
        /// In einem Do sind die Custom-Fields im CustomFields-Feld abgelegt (Type IDictionary<System.String, Object>).</param>
        /// <returns></returns>
        public virtual IList<NcDoNCLIZENZ> Select(IList<string> pCustomFields)
        {
            if (pCustomFields != null)
            {
                // Builds, for example, for ["U_X"]: "SELECT <columns> , NCLIZENZ.U_X  FROM ...".
                // Field names are inserted unquoted and qualified with the alias.
                string mStatement = $"SELECT {ALLE_SPALTEN} ";
                foreach (string fieldName in pCustomFields)
                {
                    mStatement = $"{mStatement}, NCLIZENZ.{fieldName} ";
                }
                mStatement = $"{mStatement} FROM {TABLE_NAME}";

                // The same list is passed on so that FillDOs copies these columns into
                // CustomFields.
                return Select(mStatement, null, pCustomFields);
            }
            else
                return Select(STANDARD_SELECT_STATEMENT, null, null);

        }

        /// <summary>
        /// Gibt die Anzahl der richtigen Einträge zurück.
        /// </summary>
        /// <returns></returns>
        public virtual int SelectCount()
        {
            // Counts every row in the table, with no filter applied.
            mSQLInterface.SQLAnweisung = $"SELECT COUNT(*) AS Anzahl FROM {TABLE_NAME} ";
            DataTable mTable = mSQLInterface.SQLAbfrageAusfuehren();
            // A null result gives 0. Otherwise the single cell holds the count.
            if (mTable == null) return 0;
            else return Convert.ToInt32(mTable.Rows[0][0]);
        }
        #endregion

        #region Action "Update"
        /// <summary>
        /// Update-Kommando
        /// </summary>
        /// <param name="pDo">Der Datensatz der aktualisiert werden soll.</param>
        /// <param name="pWhereBedingung">Where-Bedingung.</param> 
        /// <param name="pParameter">Parameter, der Key wird als Parametername und der Value als Wert übergeben</param>
        /// <returns></returns>
        public virtual NcDoNCLIZENZ Update(NcDoNCLIZENZ pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
        {
            // An unmodified object returns at once. No statement is run and no parameters are
            // added.
            if (!pDo.Modified) return pDo;

            // When Modified is true, OriginalValues must be set. Otherwise the comparisons below
            // dereference null.
            NcDoNCLIZENZ mOrgDo = (NcDoNCLIZENZ)pDo.OriginalValues;
            // Unlike the select statements, this uses the bare table name with no prefix and no
            // alias. The where clause must therefore use plain, unqualified column names.
            string mStatement = $"UPDATE \"{mTABLE_NAME}\" SET ";

            // A column is written only when the new value is non-null and differs from the
            // original. Setting a property to null therefore never clears the column.
            if (pDo.Code != null && !pDo.Code.Equals(mOrgDo.Code))
            {
                mStatement = $"{mStatement} \"Code\"=@Code, ";
                mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);

            }
            if (pDo.Name != null && !pDo.Name.Equals(mOrgDo.Name))
            {
                mStatement = $"{mStatement} \"Name\"=@Name, ";
                mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);

            }
            if (pDo.DocEntry != null && !pDo.DocEntry.Equals(mOrgDo.DocEntry))
            {
                mStatement = $"{mStatement} \"DocEntry\"=@DocEntry, ";
                mSQLInterface.ParameterHinzufuegen("@DocEntry", pDo.DocEntry);

            }
            if (pDo.Canceled != null && !pDo.Canceled.Equals(mOrgDo.Canceled))
            {
                mStatement = $"{mStatement} \"Canceled\"=@Canceled, ";
                mSQLInterface.ParameterHinzufuegen("@Canceled", pDo.Canceled);

            }
            if (pDo.Object != null && !pDo.Object.Equals(mOrgDo.Object))
            {
                mStatement = $"{mStatement} \"Object\"=@Object, ";
                mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);

            }
            if (pDo.LogInst != null && !pDo.LogInst.Equals(mOrgDo.LogInst))
            {
                mStatement = $"{mStatement} \"LogInst\"=@LogInst, ";
                mSQLInterface.ParameterHinzufuegen("@LogInst", pDo.LogInst);

            }
            if (pDo.UserSign != null && !pDo.UserSign.Equals(mOrgDo.UserSign))
            {
                mStatement = $"{mStatement} \"UserSign\"=@UserSign, ";
                mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);

            }
            if (pDo.Transfered != null && !pDo.Transfered.Equals(mOrgDo.Transfered))
            {
                mStatement = $"{mStatement} \"Transfered\"=@Transfered, ";
                mSQLInterface.ParameterHinzufuegen("@Transfered", pDo.Transfered);

            }
            if (pDo.CreateDate != null && !pDo.CreateDate.Equals(mOrgDo.CreateDate))
            {
                mStatement = $"{mStatement} \"CreateDate\"=@CreateDate, ";
                mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);

            }
            if (pDo.CreateTime != null && !pDo.CreateTime.Equals(mOrgDo.CreateTime))
            {
                mStatement = $"{mStatement} \"CreateTime\"=@CreateTime, ";
                mSQLInterface.ParameterHinzufuegen("@CreateTime", pDo.CreateTime);

            }
            if (pDo.UpdateDate != null && !pDo.UpdateDate.Equals(mOrgDo.UpdateDate))
            {
                mStatement = $"{mStatement} \"UpdateDate\"=@UpdateDate, ";
                mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);

            }
            if (pDo.UpdateTime != null && !pDo.UpdateTime.Equals(mOrgDo.UpdateTime))
            {
                mStatement = $"{mStatement} \"UpdateTime\"=@UpdateTime, ";
                mSQLInterface.ParameterHinzufuegen("@UpdateTime", pDo.UpdateTime);

            }
            if (pDo.DataSource != null && !pDo.DataSource.Equals(mOrgDo.DataSource))
            {
                mStatement = $"{mStatement} \"DataSource\"=@DataSource, ";
                mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);

            }


            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mStatement = $"{mStatement} {pair.Key}=@{pair.Key}, ";
                    mSQLInterface.ParameterHinzufuegen($"@{pair.Key}", pair.Value);
                }
            }

            // With no SET entries there is no ", " in the statement. The method then returns
            // without running anything and leaves Modified unchanged.
            if (mStatement.LastIndexOf(", ") <= 0) return pDo;
            // Cuts the trailing ", " after the last SET entry. For example, " \"Name\"=@Name, "
            // becomes " \"Name\"=@Name", and the where clause is appended after it.
            mStatement = mStatement.Substring(0, mStatement.LastIndexOf(", "));
            mStatement = $"{mStatement} {pWhereBedingung}";

            mSQLInterface.SQLAnweisung = mStatement;

            // The where parameters are added after the SET parameters, on the same interface
            // instance, before the statement runs.
            if (pParameter != null)
            {
                foreach (KeyValuePair<string, object> pair in pParameter)
                {
                    mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
                }
            }

            ///Statement ausführen
            mSQLInterface.SQLBefehlAusfuehren(false);

            // Modified is reset only after the statement has run. If execution throws, the object
            // stays marked as modified.
            pDo.Modified = false;

            return pDo;
        }

        /// <summary>
        /// Ruft die Updatemethode mit der Standard-Where-Bedingung auf 
        /// </summary>
        /// <param name="pDo">Der Datensatz der aktualisiert werden soll.</param>
        /// <returns></returns>
        public virtual NcDoNCLIZENZ Update(NcDoNCLIZENZ pDo)
        {
            string mWhereBedingung = $" WHERE ";
            IDictionary<string, object> mParameter = new Dictionary<string, object>();
            NcDoNCLIZENZ mOrgDo = null;

            // Without original values, the object itself supplies the key. This happens for
            // objects that were never loaded or have not been changed.
            if (pDo.OriginalValues == null)
                mOrgDo = pDo;
            else
                mOrgDo = (NcDoNCLIZENZ)pDo.OriginalValues;

            // The key comes from the original values. A row whose Code has been changed is still
            // found under its old code.
            mWhereBedingung = $"{mWhereBedingung} \"Code\"=@Code AND ";
            mParameter.Add("@Code", mOrgDo.Code);

            // Removes the trailing "AND ", leaving " WHERE  \"Code\"=@Code ". Any further key
            // columns would have to be added before this trim.
            mWhereBedingung = mWhereBedingung.Substring(0, mWhereBedingung.LastIndexOf("AND "));

            return Update(pDo, mWhereBedingung, mParameter);
        }
        #endregion

        #region Action "Insert"
        /// <summary>
        /// Insert-Methode
        /// </summary>
        /// <param name="pDo"></param>
        /// <returns></returns>
        public virtual NcDoNCLIZENZ Insert(NcDoNCLIZENZ pDo)
        {
            // Unlike Update, every standard column is written here, including nulls.
            mSQLInterface.SQLAnweisung = $"INSERT INTO \"{mTABLE_NAME}\" (  \"Code\", \"Name\", \"DocEntry\", \"Canceled\", \"Object\", \"LogInst\", \"UserSign\", \"Transfered\", \"CreateDate\", \"CreateTime\", \"UpdateDate\", \"UpdateTime\", \"DataSource\" ";

            /// CustomFields einfügen
            if (pDo.CustomFields != null)
            {
                // The custom field names go unquoted into the column list. The values list below
                // must enumerate the same dictionary in the same order so that columns and values
                // pair up.
                foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, {pair.Key}";
                }
            }
            mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";
            // The value placeholders must follow the same order as the column list above.
            mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung} {"Values ( @Code, @Name, @DocEntry, @Canceled, @Object, @LogInst, @UserSign, @Transfered, @CreateDate, @CreateTime, @UpdateDate, @UpdateTime, @DataSource"}";
            ///CustomField-Parameter
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}, @{pair.Key}";
                }
            }
            mSQLInterface.SQLAnweisung = $"{mSQLInterface.SQLAnweisung}) ";

            mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
            mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
            mSQLInterface.ParameterHinzufuegen("@DocEntry", pDo.DocEntry);
            mSQLInterface.ParameterHinzufuegen("@Canceled", pDo.Canceled);
            mSQLInterface.ParameterHinzufuegen("@Object", pDo.Object);
            mSQLInterface.ParameterHinzufuegen("@LogInst", pDo.LogInst);
            mSQLInterface.ParameterHinzufuegen("@UserSign", pDo.UserSign);
            mSQLInterface.ParameterHinzufuegen("@Transfered", pDo.Transfered);
            mSQLInterface.ParameterHinzufuegen("@CreateDate", pDo.CreateDate);
            mSQLInterface.ParameterHinzufuegen("@CreateTime", pDo.CreateTime);
            mSQLInterface.ParameterHinzufuegen("@UpdateDate", pDo.UpdateDate);
            mSQLInterface.ParameterHinzufuegen("@UpdateTime", pDo.UpdateTime);
            mSQLInterface.ParameterHinzufuegen("@DataSource", pDo.DataSource);

            ///CustomFields-Parameter
            if (pDo.CustomFields != null)
            {
                foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
                {
                    // Parameter names are "@" plus the field name, matching the placeholders
                    // appended to the values list.
                    mSQLInterface.ParameterHinzufuegen($"@{pair.Key}", pair.Value);
                }
            }

            ///Statement ausführen
            mSQLInterface.SQLBefehlAusfuehren(false);

            // From here on the object counts as stored, so a later save goes through Update
            // instead of Insert.
            pDo.IsFromDB = true;
            pDo.Modified = false;

            return pDo;
        }
        #endregion

        #region Allgemeine Methoden

        /// <summary>
        /// Every alias has the form "NCLIZENZ.&lt;column&gt;". FillDOs reads these exact names, so
        /// renaming an alias here requires the same change there.
        /// </summary>
        private static string mALLE_SPALTEN = " NCLIZENZ.\"Code\" AS \"NCLIZENZ.Code\", NCLIZENZ.\"Name\" AS \"NCLIZENZ.Name\", NCLIZENZ.\"DocEntry\" AS \"NCLIZENZ.DocEntry\", NCLIZENZ.\"Canceled\" AS \"NCLIZENZ.Canceled\", NCLIZENZ.\"Object\" AS \"NCLIZENZ.Object\", NCLIZENZ.\"LogInst\" AS \"NCLIZENZ.LogInst\", NCLIZENZ.\"UserSign\" AS \"NCLIZENZ.UserSign\", NCLIZENZ.\"Transfered\" AS \"NCLIZENZ.Transfered\", NCLIZENZ.\"CreateDate\" AS \"NCLIZENZ.CreateDate\", NCLIZENZ.\"CreateTime\" AS \"NCLIZENZ.CreateTime\", NCLIZENZ.\"UpdateDate\" AS \"NCLIZENZ.UpdateDate\", NCLIZENZ.\"UpdateTime\" AS \"NCLIZENZ.UpdateTime\", NCLIZENZ.\"DataSource\" AS \"NCLIZENZ.DataSource\"";

        #endregion
    }
}
