/*
 * Adds deletion, lookup by Code and saving of unit-of-measurement rows to the base data-access
 * class. Each method sets a statement on the shared SQL interface, adds its parameters and then
 * executes. Save chooses insert or update by whether the object already has a Code. The base
 * update writes only modified objects, keyed by their original Code.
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
	public class NcDbNCUNITOFMEASUREMENT : NcDbNCUNITOFMEASUREMENTBase
	{
		public NcDbNCUNITOFMEASUREMENT(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) { }
		
		internal void Delete(NcDoNCUNITOFMEASUREMENT pUnitOfMeasurement)
		{
			SQLInterface.SQLAnweisung = "DELETE FROM \"@NCUNITOFMEASUREMENT\" WHERE \"Code\" = @Code";
			SQLInterface.ParameterHinzufuegen("@Code", pUnitOfMeasurement.Code);
			SQLInterface.SQLBefehlAusfuehren(false);
		}
		
		internal NcDoNCUNITOFMEASUREMENT SelectSingle(string pCode)
    	{
    		// Build an appropiate select statement..
    		SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"Code\" = @Code",
    		                                          NcDbNCUNITOFMEASUREMENTBase.ALLE_SPALTEN, TABLE_NAME);
    		
    		SQLInterface.ParameterHinzufuegen("@Code", pCode);
    		DataTable aDataTable = SQLInterface.SQLAbfrageAusfuehren();
    		// FillDOs marks each row as loaded from the database and unmodified; the first match
    		// is returned, or null when no row has this Code.
    		IList<NcDoNCUNITOFMEASUREMENT> aDOs = this.FillDOs(aDataTable, true, false, null);
    		if (aDOs.Count == 0) return null;
    		return aDOs[0];
    	}

        public void Save(NcDoNCUNITOFMEASUREMENT pUnitOfMeasure)
        {
            if (string.IsNullOrEmpty(pUnitOfMeasure.Code))
            {
                // A null or empty Code means a new row: one generated code becomes both Code and
                // Name before the insert.
                string lCode = NcTableCodeGenerator.NewCode("NCUNITOFMEASUREMENT");
                pUnitOfMeasure.Code = lCode;
                pUnitOfMeasure.Name = lCode;

                this.Insert(pUnitOfMeasure);
            }
            else
            {
                this.Update(pUnitOfMeasure);
            }
        }
    }
}
