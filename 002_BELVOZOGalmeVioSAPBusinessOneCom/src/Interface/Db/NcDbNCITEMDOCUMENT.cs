/*
 * Adds queries and write helpers for the @NCITEMDOCUMENT table on top of NcDbNCITEMDOCUMENTBase,
 * reusing its ALLE_SPALTEN, TABLE_NAME, STANDARD_SELECT_STATEMENT, FillDOs, Insert and Update.
 * Each method sets a statement and its parameters on the shared SQLInterface and executes it. Read
 * results become NcDoNCITEMDOCUMENT objects through FillDOs, marked as loaded and unchanged. Save
 * and SaveBatch insert DOs that lack a Code after giving them a generated one, and update the
 * rest; the two delete methods address the table by its fixed name.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCITEMDOCUMENT : NcDbNCITEMDOCUMENTBase
    {
        /// <summary>
        /// Standardkonstruktor für diese Klasse, damit diese instanziert werden kann.
        /// </summary>
        /// <param name="pSQLInterface">Ein eindeutiger Bezeichner, der dem Anwendungsfall entspricht</param>
        public NcDbNCITEMDOCUMENT(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        public IList<NcDoNCITEMDOCUMENT> GetAllPaginated()
        {
            // Orders the standard select by Code and hands it to NcDBHelper.PaginatedSQLQuery with
            // no parameters and 500 as the last argument; no custom fields are read.
            DataTable tempReader = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return FillDOs(tempReader, true, false, null);
        }

        public IList<NcDoNCITEMDOCUMENT> ZugeordneteArtikelDokumenteLaden(String pPlatformCode, BoSuppLangs pSysLangCode)
        {
            // Rows whose U_SysLangCode is 0 are returned together with those of the requested
            // language.
            this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} " +
                                                           "WHERE \"U_ItemPlatformCode\" = @PlatformCode AND (\"U_SysLangCode\" = 0 OR \"U_SysLangCode\" = @SysLangCode)", ALLE_SPALTEN, this.TABLE_NAME);

            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pPlatformCode);
            // The BoSuppLangs value is bound as its integer value.
            this.SQLInterface.ParameterHinzufuegen("@SysLangCode", System.Convert.ToInt32(pSysLangCode));

            DataTable tempReader = this.SQLInterface.SQLAbfrageAusfuehren();
            return FillDOs(tempReader, true, false, null);
        }

        internal NcDoNCITEMDOCUMENT GetByItemPlatformCodeAndFileName(String pItemPlatformCode, string pFileName)
        {
            this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} " +
                                                           "WHERE \"U_ItemPlatformCode\" = @PlatformCode " +
                                                           "AND \"U_FileName\" = @FileName", ALLE_SPALTEN, this.TABLE_NAME);

            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);
            this.SQLInterface.ParameterHinzufuegen("@FileName", pFileName);


            DataTable tempReader = this.SQLInterface.SQLAbfrageAusfuehren();
            IList<NcDoNCITEMDOCUMENT> dos = FillDOs(tempReader, true, false, null);
            // Several rows can match; only the first in result order is returned, and null when
            // there is none.
            if (dos.Count == 0)
            {
                return null;
            }
            return dos[0];
        }

        internal int GetCountByItemPlatformCode(string pItemPlatformCode)
        {
            this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} " +
                                                           "WHERE \"U_ItemPlatformCode\" = @PlatformCode ", ALLE_SPALTEN, this.TABLE_NAME);

            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);


            DataTable tempReader = this.SQLInterface.SQLAbfrageAusfuehren();
            IList<NcDoNCITEMDOCUMENT> dos = FillDOs(tempReader, true, false, null);
            // The count is the number of DOs built from all matching rows, not the result of a
            // COUNT query.
            return dos.Count;
        }

        internal void SaveBatch(List<NcDoNCITEMDOCUMENT> pDokumenteListe)
        {
            foreach (NcDoNCITEMDOCUMENT tempDo in pDokumenteListe)
            {
                // A null or empty Code marks a new record: a code from NcTableCodeGenerator for
                // NCITEMDOCUMENT becomes both Code and Name before Insert, and any other DO goes
                // to Update.
                if (string.IsNullOrEmpty(tempDo.Code))
                {
                    string lvNewCode = NcTableCodeGenerator.NewCode("NCITEMDOCUMENT");
                    tempDo.Code = lvNewCode;
                    tempDo.Name = lvNewCode;
                    this.Insert(tempDo);
                }
                else
                {
                    this.Update(tempDo);
                }
            }
        }

        internal void Save(NcDoNCITEMDOCUMENT pItemDocument)
        {
            // Same insert-or-update decision as SaveBatch, applied to a single DO.
            if (string.IsNullOrEmpty(pItemDocument.Code))
            {
                string lvNewCode = NcTableCodeGenerator.NewCode("NCITEMDOCUMENT");
                pItemDocument.Code = lvNewCode;
                pItemDocument.Name = lvNewCode;
                this.Insert(pItemDocument);
            }
            else
            {
                this.Update(pItemDocument);
            }
        }

        internal void DeleteSingle(NcDoNCITEMDOCUMENT pDoNCITEMDOCUMENT)
        {
            // Uses the fixed table name, so TABLE_NAME_PREFIX does not apply here.
            string sql = "DELETE FROM \"@NCITEMDOCUMENT\" WHERE \"Code\" = @Code";
            this.SQLInterface.SQLAnweisung = sql;

            this.SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMDOCUMENT.Code);

            this.SQLInterface.SQLBefehlAusfuehren();
        }

        internal bool RemoveAllFromPlatformItem(string pItemPlatformCode)
        {
            // Removes every document row of the platform item in one statement, again through the
            // fixed table name.
            string sql = string.Format("DELETE FROM {0} WHERE \"U_ItemPlatformCode\" = @PlatformCode ", "\"@NCITEMDOCUMENT\"");
            this.SQLInterface.SQLAnweisung = sql;

            this.SQLInterface.ParameterHinzufuegen("@PlatformCode", pItemPlatformCode);

            // Returns the result of SQLBefehlAusfuehren unchanged.
            return this.SQLInterface.SQLBefehlAusfuehren();
        }
    }
}
