/*
 * Deletes and saves unit-of-measure value rows in the "@NCUNITOFMEASUREVAL" table through the
 * inherited SQL provider. Each statement is set, its "@Code" parameter is bound and then it is
 * executed. Save chooses between insert and update by whether a Code is present.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db {
    public class NcDbNCUNITOFMEASUREVAL : NcDbNCUNITOFMEASUREVALBase {
        public NcDbNCUNITOFMEASUREVAL(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) {
        }

        /// <summary>
        /// Removes every value row whose U_UnitOfMeasureCode equals the given measurement's Code.
        /// </summary>
        internal void DeleteAllOf(NcDoNCUNITOFMEASUREMENT pUnitOfMeasurement) {
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCUNITOFMEASUREVAL\" WHERE \"U_UnitOfMeasureCode\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pUnitOfMeasurement.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        internal void Delete(NcDoNCUNITOFMEASUREVAL pUnitOfMeasureVal) {
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCUNITOFMEASUREVAL\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pUnitOfMeasureVal.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        public void Save(NcDoNCUNITOFMEASUREVAL pUnitOfMeasureVal) {
            // A null or empty Code marks a new row: a generated code becomes both Code and Name
            // before the insert.
            if (String.IsNullOrEmpty(pUnitOfMeasureVal.Code)) {
                String uNewCode = NcTableCodeGenerator.NewCode("NCUNITOFMEASUREVAL");
                pUnitOfMeasureVal.Code = uNewCode;
                pUnitOfMeasureVal.Name = uNewCode;
                Insert(pUnitOfMeasureVal);
            } else {
                Update(pUnitOfMeasureVal);
            }
        }
    }
}
