#pragma warning disable 1591

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

	/// <summary>
	/// Customizing fuer die Table NcDoNCMIGRATION
	/// </summary>
	public class NcDbNCMIGRATION : NcDbNCMIGRATIONBase
	{
		/// <summary>
		/// Speichert das übergebene Objekt, wenn noch kein Code vorhanden ist
		/// wird dieser erzeugt und im übergebenen Object gesetzt
		/// </summary>
		/// <param name="pMigrationDo"></param>
		public void Save(NcDoNCMIGRATION pMigrationDo)
		{
			// An empty or null Code means a new record. A fresh code is generated and set on the
			// object before the insert, so the caller sees it afterwards.
			if (string.IsNullOrEmpty(pMigrationDo.Code))
			{
				string sCode = NcTableCodeGenerator.NewCode("NCMIGRATION");
				pMigrationDo.Code = sCode;
				this.Insert(pMigrationDo);
			}
			else
			{
				// With a Code present the record is only updated, so a code for a row that does
				// not exist updates nothing.
				this.Update(pMigrationDo);
			}
		}

		/// <summary>
		/// Konstruktor: NcDbNCMIGRATION
		/// </summary>
		/// <param name="pSQLInterface">der DbSQL-Anbieter</param>
		public NcDbNCMIGRATION(NiSQLAnbieter pSQLInterface) : base (pSQLInterface)
		{
		}

        /// <summary>
        /// Migrationsobjekt auf Basis des Codes löschen
        /// wenn das Objekt nicht vorhanden ist, wird nichts gelöscht aber ohne Fehler beendet
        /// </summary>
        /// <param name="pCode">Code des Migrationsobjekts</param>
        internal bool DeleteByCode(string pCode)
        {
            // Deleting a code that does not exist affects no rows. The result of the provider's
            // execute call is passed back unchanged.
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCMIGRATION\" WHERE \"Code\" = @MigrationCode";
            SQLInterface.ParameterHinzufuegen("@MigrationCode", pCode);
            return SQLInterface.SQLBefehlAusfuehren(false);
        }
    }
}
#pragma warning restore 1591
