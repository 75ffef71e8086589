/*
 * Stores and removes sales-unit translation rows in "@NCSALESUNITTRAN" on top of the inherited
 * CRUD base. Each command sets its statement text and parameters on the shared SQLInterface and
 * then executes.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	public class NcDbNCSALESUNITTRAN : NcDbNCSALESUNITTRANBase
	{
		#region Objektinitialisierung
		public NcDbNCSALESUNITTRAN(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) {
		}
		#endregion

		#region Schnittstelle von Objektoperationen (CRUDL) für #Table NCSALESUNITTRAN

		/// <summary>
		/// A null object or an empty Code returns before any SQL is set, so the DELETE never runs
		/// without a key.
		/// </summary>
		internal void Delete(NcDoNCSALESUNITTRAN pDoUnitTran) {
			if (pDoUnitTran == null || String.IsNullOrEmpty(pDoUnitTran.Code)) {
				return;
			}

			SQLInterface.SQLAnweisung = "DELETE FROM \"@NCSALESUNITTRAN\" WHERE \"Code\" = @Code";
			SQLInterface.ParameterHinzufuegen("@Code", pDoUnitTran.Code);
			SQLInterface.SQLBefehlAusfuehren(false);
		}

		/// <summary>
		/// Removes every translation row whose U_SalesUnitCode equals the unit's Code, with the
		/// same empty-Code guard.
		/// </summary>
		internal void DeleteAllFromUnit(NcDoNCSALESUNIT pDoUnit) {
			if (pDoUnit == null || String.IsNullOrEmpty(pDoUnit.Code)) {
				return;
			}

			SQLInterface.SQLAnweisung = "DELETE FROM \"@NCSALESUNITTRAN\" WHERE \"U_SalesUnitCode\" = @SalesUnitCode";
			SQLInterface.ParameterHinzufuegen("@SalesUnitCode", pDoUnit.Code);
			SQLInterface.SQLBefehlAusfuehren(false);
		}

		/// <summary>
		/// An empty Code marks a new row: the generated code fills both Code and Name before
		/// Insert. Any other Code goes to the inherited Update, which writes only changed fields
		/// and does nothing while Modified is false.
		/// </summary>
		public void Save(NcDoNCSALESUNITTRAN pSalesUnitTran) {
			if (String.IsNullOrEmpty(pSalesUnitTran.Code)) {
				var newCode = NcTableCodeGenerator.NewCode("NCSALESUNITTRAN");
				pSalesUnitTran.Code = newCode;
				pSalesUnitTran.Name = newCode;
				Insert(pSalesUnitTran);
				return;
			}

			Update(pSalesUnitTran);
		}

		#endregion
	}
}
