/*
 * Adds two platform operations to the base table access: a delete by Code and an insert that first
 * assigns a newly generated Code.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCPLATFORM : NcDbNCPLATFORMBase
    {
        public NcDbNCPLATFORM(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
        }
        internal void Delete(NcDoNCPLATFORM pDoPlattform)
        {
            // Null objects, empty codes and the code "1" return silently, so this method never
            // deletes the row with Code "1".
            if (pDoPlattform == null || string.IsNullOrEmpty(pDoPlattform.Code) || pDoPlattform.Code == "1")
            {
                return;
            }
            SQLInterface.SQLAnweisung = @"DELETE FROM ""@NCPLATFORM"" WHERE ""Code"" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoPlattform.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        public NcDoNCPLATFORM InsertNew(NcDoNCPLATFORM pPlattform)
        {
            // The generated code replaces any Code already on pPlattform before the base Insert
            // runs.
            var code = NcTableCodeGenerator.NewCode("NCPLATFORM");
            pPlattform.Code = code;
            return this.Insert(pPlattform);
        }
    }
}
