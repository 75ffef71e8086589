/*
 * Adds queries and save helpers for the item property table on top of NcDbNCITEMPROPERTYBase, all
 * through the shared SQLInterface. Each method sets a statement, adds named parameters, runs it
 * and maps the resulting DataTable with FillDOs. Lookups filter by item platform code, property
 * code, variant relevance or property value code, and one of them joins the property value table
 * for a chosen language. Save and SaveBatch choose between insert and update by whether the DO
 * already has a Code.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using System;
    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using SAPbobsCOM;
    using System.Collections.Generic;
    using System.Data;

    public class NcDbNCITEMPROPERTY : NcDbNCITEMPROPERTYBase
    {
        public NcDbNCITEMPROPERTY(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        public IList<NcDoNCITEMPROPERTY> GetAllPaginated()
        {
            // Ordering by Code gives the paginated reads of NcDBHelper.PaginatedSQLQuery a stable
            // row order from one page to the next.
            DataTable dt = NcDBHelper.PaginatedSQLQuery(this.SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return this.FillDOs(dt, true, false, null);
        }

        public IList<NcDoNCITEMPROPERTY> GetByItemPlatformCode(string pItemPlatformCode)
        {
            //Select Alle Spalten
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        "WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode ";

            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            return this.FillDOs(dt, true, false, null);
        }

        public IList<NcDoNCITEMPROPERTY> GetByItemPlatformCodeWithPropertyValue(string pItemPlatformCode, BoSuppLangs pSysLangCode)
        {
            //Select Alle Spalten
            NcDbNCITEMPROPERTYVALUE vNcDbNCITEMPROPERTYVALUE = new NcDbNCITEMPROPERTYVALUE(SQLInterface);
            // The LEFT JOIN keeps properties that have no value in the requested language, and the
            // language enum is passed as its integer value.
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN}, {NcDbNCITEMPROPERTYVALUEBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        $"LEFT JOIN {vNcDbNCITEMPROPERTYVALUE.TABLE_NAME} ON NCITEMPROPERTY.\"Code\" = NCITEMPROPERTYVALUE.\"U_ItemPropertyCode\" "+
                        $"AND NCITEMPROPERTYVALUE.\"U_SysLangCode\" = @SysLangCode "+

                        "WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode ";
            SQLInterface.ParameterHinzufuegen("@SysLangCode", Convert.ToInt32(pSysLangCode));
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            if (dt != null && dt.Rows.Count > 0)
            {
                // Both DO lists are filled from the same rows, so result[i] is paired with the
                // value read from row i; a property with several value rows in that language
                // appears once for each of them.
                IList<NcDoNCITEMPROPERTY> result = this.FillDOs(dt, true, false, null);
                IList<NcDoNCITEMPROPERTYVALUE> vPropertyValues = vNcDbNCITEMPROPERTYVALUE.FillDOs(dt, true, false, null);
                for (int i = 0; i < result.Count; i++)
                {
                    result[i].ItemPropertyValue = vPropertyValues[i];
                }
                return result;
            }
            else
            {
                // No rows, or no table, gives an empty list, never null.
                return new List<NcDoNCITEMPROPERTY>();
            }
        }

        public IList<NcDoNCITEMPROPERTY> NichtVariantenrelevanteEigenschaftenLaden(string pItemPlatformCode)
        {
            //Select Alle Spalten
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        "WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode AND \"U_VarRelevant\" <>  'Y'";
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            return this.FillDOs(dt, true, false, null);
        }
        public IList<NcDoNCITEMPROPERTY> VariantenrelevanteEigenschaftenLaden(string pItemPlatformCode)
        {
            //Select Alle Spalten
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        "WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode AND \"U_VarRelevant\" =  'Y'";
            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);

            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            return this.FillDOs(dt, true, false, null);
        }

        internal void SaveBatch(List<NcDoNCITEMPROPERTY> pEigenschaftenListe)
        {
            foreach (NcDoNCITEMPROPERTY vItemProperty in pEigenschaftenListe)
            {
                // A missing Code marks a new row: a fresh code from NcTableCodeGenerator becomes
                // both Code and Name before Insert; otherwise the row is updated. Every call
                // passes false as the flag.
                if (string.IsNullOrEmpty(vItemProperty.Code))
                {
                    string code = NcTableCodeGenerator.NewCode("NCITEMPROPERTY");
                    vItemProperty.Code = code;
                    vItemProperty.Name = code;
                    this.Insert(vItemProperty, false);
                }
                else
                {
                    this.Update(vItemProperty, false);
                }
            }
        }

        /// <summary>
        /// Makes the same insert-or-update choice as SaveBatch, but for one DO, and passes
        /// pIsBatching through to Insert or Update.
        /// </summary>
        internal void Save(NcDoNCITEMPROPERTY pItemProperty, bool pIsBatching = false)
        {
            if (string.IsNullOrEmpty(pItemProperty.Code))
            {
                string code = NcTableCodeGenerator.NewCode("NCITEMPROPERTY");
                pItemProperty.Code = code;
                pItemProperty.Name = code;
                this.Insert(pItemProperty, pIsBatching);
            }
            else
            {
                this.Update(pItemProperty, pIsBatching);
            }
        }

        internal IList<NcDoNCITEMPLATFORM> AnzahlEigeschaftVerwendet(string pPropertyCode)
        {
            // An empty code gives null rather than a list.
            if (string.IsNullOrEmpty(pPropertyCode))
            {
                return null;
            }
            NcDbNCITEMPLATFORM vDbNCITEMPLATFORM = new NcDbNCITEMPLATFORM(this.SQLInterface);
            NcDbNCITEM vDbITEM = new NcDbNCITEM(this.SQLInterface);

            // Only the platform columns are selected, so the platform class maps the rows. The
            // result has one platform row for each property row using this code, and the inner
            // joins drop platforms whose item has no row in the item table.
            string sqlStatement = $"SELECT {NcDbNCITEMPLATFORMBase.ALLE_SPALTEN} " +
                $"FROM {base.TABLE_NAME} " +
                $"INNER JOIN {vDbNCITEMPLATFORM.TABLE_NAME} ON NCITEMPROPERTY.\"U_ItemPlatformCode\" = NCITEMPLATFORM.\"Code\" " +
                $"INNER JOIN {vDbITEM.TABLE_NAME} ON NCITEMPLATFORM.\"U_ItemCode\" = NCITEM.\"Code\" " +
                $"WHERE NCITEMPROPERTY.\"U_PropertyCode\" = @Wert";


            this.SQLInterface.ParameterHinzufuegen("@Wert", pPropertyCode);
            this.SQLInterface.SQLAnweisung = sqlStatement;
            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            return vDbNCITEMPLATFORM.FillDOs(dt, true, false, null);
        }

        internal int AnzahlEigeschaftsWertVerwendet(string pPropertyValueCode)
        {
            // Counts the property rows that point at the given value code; the result is 0 for an
            // empty code or when no table comes back.
            if (string.IsNullOrEmpty(pPropertyValueCode))
            {
                return 0;
            }

            string sqlStatement = $"SELECT COUNT(\"U_PropertyValueCode\") AS \"COUNTER\" FROM {base.TABLE_NAME} WHERE \"U_PropertyValueCode\" = @Wert";


            this.SQLInterface.ParameterHinzufuegen("@Wert", pPropertyValueCode);
            this.SQLInterface.SQLAnweisung = sqlStatement;
            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            if (dt != null && dt.Rows.Count > 0)
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            return 0;
        }

        internal void DeleteSingle(NcDoNCITEMPROPERTY pDoNCITEMPROPERTY)
        {
            if (pDoNCITEMPROPERTY == null)
            {
                return;
            }


            // Names the table directly as "@NCITEMPROPERTY" rather than through TABLE_NAME, so no
            // prefix is applied to this statement.
            this.SQLInterface.SQLAnweisung =
                "DELETE FROM \"@NCITEMPROPERTY\" " +
                "WHERE \"Code\" = @Code";

            this.SQLInterface.ParameterHinzufuegen("@Code", pDoNCITEMPROPERTY.Code);
            this.SQLInterface.SQLBefehlAusfuehren(false);
        }

        internal NcDoNCITEMPROPERTY GetByPropertyCode(string pItemPlatformCode, string pPropertyCode)
        {
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        "WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode AND \"U_PropertyCode\" =  @PropertyCode";

            this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
            this.SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);
            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            IList<NcDoNCITEMPROPERTY> vList = this.FillDOs(dt, true, false, null);
            // Gives the first matching row, or null when none matches.
            return (vList.Count == 0) ? null : vList[0];
        }

        internal IList<NcDoNCITEMPROPERTY> GetByPropertyCode(string pPropertyCode)
        {
            this.SQLInterface.SQLAnweisung =
                $"SELECT {NcDbNCITEMPROPERTYBase.ALLE_SPALTEN} FROM {base.TABLE_NAME} " +
                        "WHERE \"U_PropertyCode\" =  @PropertyCode";

            this.SQLInterface.ParameterHinzufuegen("@PropertyCode", pPropertyCode);
            DataTable dt = this.SQLInterface.SQLAbfrageAusfuehren();
            IList<NcDoNCITEMPROPERTY> vList = this.FillDOs(dt, true, false, null);
            // Unlike the other list queries here, this one returns null instead of an empty list
            // when no row matches.
            return (vList.Count == 0) ? null : vList;
        }
    }
}
