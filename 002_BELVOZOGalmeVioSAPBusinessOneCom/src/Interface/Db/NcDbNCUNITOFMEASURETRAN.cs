/*
 * Handles the translation rows of a unit of measurement, which point to their unit through the
 * U_UnitOfMeasureCode column. Deletion and lookup work per unit rather than per row, so one call
 * covers all of a unit's translations. Each method sets a statement on the shared SQL interface,
 * then adds parameters, then executes. Save chooses insert or update by whether the translation
 * already has a Code.
 */
using System.Collections.Generic;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{	
	public class NcDbNCUNITOFMEASURETRAN : NcDbNCUNITOFMEASURETRANBase
	{
		public NcDbNCUNITOFMEASURETRAN(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) { }
		
		
		/// <summary>
		/// Deletes all translations of the given unit of measurement
		/// </summary>
		/// <param name="pUnitOfMeasurement"></param>
		internal void DeleteAllOf(NcDoNCUNITOFMEASUREMENT pUnitOfMeasurement)
		{
			// Matches on the unit's Code in U_UnitOfMeasureCode, so every translation of that unit
			// is removed in one statement.
			SQLInterface.SQLAnweisung = "DELETE FROM \"@NCUNITOFMEASURETRAN\" WHERE \"U_UnitOfMeasureCode\" = @Code";
			SQLInterface.ParameterHinzufuegen("@Code", pUnitOfMeasurement.Code);
			SQLInterface.SQLBefehlAusfuehren(false);
		}
	
		/// <summary>
		/// Selects all translations of the given unit of measurement
		/// </summary>
		/// <param name="pCode"></param>
		/// <returns></returns>
		internal IList<NcDoNCUNITOFMEASURETRAN> SelectSingleUnit(string pCode)
    	{
    		// Build an appropiate select statement..
    		SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_UnitOfMeasureCode\" = @Code",
    		                                          ALLE_SPALTEN, TABLE_NAME);
    		
    		SQLInterface.ParameterHinzufuegen("@Code", pCode);
    		DataTable aDataTable = SQLInterface.SQLAbfrageAusfuehren();
    		// Returns every matching translation, or an empty list when none match.
    		return this.FillDOs(aDataTable, true, false, null);
    	}

            public void Save(NcDoNCUNITOFMEASURETRAN pUnitOfMeasureTran)
        {
            if (string.IsNullOrEmpty(pUnitOfMeasureTran.Code))
            {
                // As with units, a missing Code gets a new generated code, also used as Name; the
                // generator is keyed on this table's own name.
                string lCode = NcTableCodeGenerator.NewCode("NCUNITOFMEASURETRAN");
                pUnitOfMeasureTran.Code = lCode;
                pUnitOfMeasureTran.Name = lCode;

                this.Insert(pUnitOfMeasureTran);
            }
            else
            {
                this.Update(pUnitOfMeasureTran);
            }
        }
	}
}
