using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Diese ist die Datenbankklasse ("Data Access Object") für die Datenbanktabelle "NCPROPERTY".<br />
    /// Es sollen nur System und Programmintern genutzte Felder / Spalten angelegt werden.
    /// </summary>
    /// <version>4.6.0</version>
    /// <since>4.6.0</since>
    public class NcDbNCPROPERTY : NcDbNCPROPERTYBase
    {
        /// <summary>
        /// Konstruktor.<para/>
        /// Erwartet als Paramater das für den Datenbankzugriff zuständige SQL Interface.
        /// </summary>
        /// <param name="pSQLInterface">Das für den Datenbankzugriff zuständige SQL Interface</param>
        public NcDbNCPROPERTY(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }

        /// <summary>
        /// Holt alle gespeicherten Properties aus der DB
        /// </summary>
        /// <returns>Alle gespeicherten Properties aus der DB</returns>
        public IList<NcDoNCPROPERTY> GetAllPaginated()
        {
            // Sorted by Code so the pages come back in a fixed order; 500 is passed to
            // NcDBHelper.PaginatedSQLQuery as the page setting.
            DataTable lDataTable = NcDBHelper.PaginatedSQLQuery(SQLInterface, STANDARD_SELECT_STATEMENT + " ORDER BY \"Code\"", null, 500);
            return FillDOs(lDataTable, true, false, null);
        }

        /// <summary>
        /// Speichert das gegebene Property
        /// </summary>
        /// <param name="pProperty"></param>
        internal void Save(NcDoNCPROPERTY pProperty)
        {
            // An empty Code means a new row: a code is generated and also used as Name before the
            // insert.
            if (string.IsNullOrEmpty(pProperty.Code))
            {
                string lCode = NcTableCodeGenerator.NewCode("NCPROPERTY");
                pProperty.Code = lCode;
                pProperty.Name = lCode;
                Insert(pProperty);
            }
            else
            {
                // Writes only when the object is marked Modified; see Update.
                Update(pProperty);
            }
        }

        internal void Delete(NcDoNCPROPERTY pDoProperty)
        {
            // A null object or an empty Code deletes nothing and returns quietly.
            if (pDoProperty == null || String.IsNullOrEmpty(pDoProperty.Code))
                return;

            // The table name is written out here, so this ignores TABLE_NAME_PREFIX and a changed
            // TABLE_NAME.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCPROPERTY\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoProperty.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        public NcDoNCPROPERTY GetByCode(string pCode)
        {
            SQLInterface.SQLAnweisung = String.Format("SELECT {0} FROM {1} WHERE \"Code\" = @Code", ALLE_SPALTEN, TABLE_NAME);
            SQLInterface.ParameterHinzufuegen("@Code", pCode);

            DataTable lDataTable = SQLInterface.SQLAbfrageAusfuehren();

            // FillDOs needs the ALLE_SPALTEN aliases, which is why this selects those instead of
            // "*".
            IList<NcDoNCPROPERTY> lResult = FillDOs(lDataTable, true, false, null);

            if(lResult != null && lResult.Count > 0)
            {
                // Code is the key, so at most one row is expected; if there are more, the first
                // one is returned.
                return lResult.First();
            }
            else
            {
                return null;
            }
        }
    }
}
