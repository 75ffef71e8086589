/*
 * Reads, saves and deletes "@NCSBOITEMINITCONFIG" rows grouped by NeInitType, using the inherited
 * column list, row mapping, Insert and Update on the shared SQLInterface.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using System.Collections.Generic;
using System.Data;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	public class NcDbNCSBOITEMINITCONFIG : NcDbNCSBOITEMINITCONFIGBase
	{
		#region Objektinitialisierung
		public NcDbNCSBOITEMINITCONFIG(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) { }
		#endregion

		#region Schnittstelle von Objektoperationen (CRUDL) für #Table NCSBOITEMINITCONFIG

		public IList<NcDoNCSBOITEMINITCONFIG> SelectByInitType(NeInitType pInitType) {
			SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_InitType\" = @InitType",
				ALLE_SPALTEN, TABLE_NAME);

			SQLInterface.ParameterHinzufuegen("@InitType", pInitType);

			DataTable dataTable = SQLInterface.SQLAbfrageAusfuehren();

			return FillDOs(dataTable, true, false, null);
		}

		/// <summary>
		/// Configs are handled in list order. An empty Code gets a generated code for Code and Name
		/// and is inserted. Any other config goes through Update, which skips unmodified ones.
		/// </summary>
		public void SaveBatch(List<NcDoNCSBOITEMINITCONFIG> pItemConfigs) {
			foreach (var config in pItemConfigs) {
				if (string.IsNullOrEmpty(config.Code)) {
					var newCode = NcTableCodeGenerator.NewCode("NCSBOITEMINITCONFIG");
					config.Code = newCode;
					config.Name = newCode;
					Insert(config);
				} else {
					Update(config);
				}
			}
		}

		/// <summary>
		/// Removes every row of the init type; the table name is written literally, without
		/// TABLE_NAME_PREFIX.
		/// </summary>
		public void DeleteByInitType(NeInitType pInitType) {
			SQLInterface.SQLAnweisung = "DELETE FROM \"@NCSBOITEMINITCONFIG\" WHERE \"U_InitType\" = @InitType";
			SQLInterface.ParameterHinzufuegen("@InitType", pInitType);
			SQLInterface.SQLBefehlAusfuehren(false);
		}
		#endregion
	}
}
