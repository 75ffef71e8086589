using System;
using System.Collections.Generic;
using System.Data;
using DataTable = System.Data.DataTable;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db {
	public class NcDbNCLANGUAGE : NcDbNCLANGUAGEBase {

		public NcDbNCLANGUAGE(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) { }
		

		/// <summary>
		/// Löscht die Sprache mit dem übergebenen Systemsprachcode aus einer Plattform.
		/// </summary>
		/// <param name="pPlattformCode"></param>
		internal void Delete(SAPbobsCOM.BoSuppLangs pSysLangCode, string pPlattformCode) {
			// With no platform code there is nothing to delete, so the method returns without
			// touching the database.
			if (string.IsNullOrEmpty(pPlattformCode)) return;

			SQLInterface.SQLAnweisung = String.Format("DELETE FROM \"@NCLANGUAGE\" WHERE \"U_SysLangCode\" = @SysLangCode AND \"U_PlatformCode\" = @PlatformCode");

			SQLInterface.ParameterHinzufuegen("@SysLangCode", Convert.ToInt32(pSysLangCode));
			// The platform code is passed as an integer. A non-numeric code throws a
			// FormatException before the delete runs.
			SQLInterface.ParameterHinzufuegen("@PlatformCode", Convert.ToInt32(pPlattformCode));

			SQLInterface.SQLBefehlAusfuehren(false);
		}

		/// <summary>
		/// Diese Methode ist einfachheitshalber eingeführt und ermöglicht es, einen 
		/// Datensatz nachzuführen, der seitens einer Kunden DLL angelegt wurde.
		/// </summary>
		/// <param name="pSprache"></param>
		public void SaveSingle(NcDoNCLANGUAGE pSprache) {
			// An empty Code means the record is new. The generated code is used for both Code and
			// Name.
			if (string.IsNullOrEmpty(pSprache.Code)) {
				String myNewCode = NcTableCodeGenerator.NewCode("NCLANGUAGE");
				pSprache.Code = myNewCode;
				pSprache.Name = myNewCode;
				Insert(pSprache);
			} else
				Update(pSprache);
		}

		/// <summary>
		/// Holt alle vorhandenen Sprachen einer Plattform
		/// </summary>
		/// <param name="pPlattformCode"></param>
		/// <returns></returns>
		public IList<NcDoNCLANGUAGE> SprachenDerPlattformAbrufen(String pPlattformCode) {
			// Here the platform code is bound as a string, whereas Delete binds it as an integer.
			SQLInterface.SQLAnweisung = String.Format("SELECT {0} FROM {1} WHERE \"U_PlatformCode\" = @PlattformCode", ALLE_SPALTEN, TABLE_NAME);
			SQLInterface.ParameterHinzufuegen("@PlattformCode", pPlattformCode);
			DataTable myDataTable = SQLInterface.SQLAbfrageAusfuehren();
			return FillDOs(myDataTable, true, false, null);
		}

	}
}
