#pragma warning disable 1591

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
	using System.Collections.Generic;
	using System.Data;

	/// <summary>
	/// Customizing fuer die Table NcDoNCMIGRATIONCONFIG
	/// </summary>
	public class NcDbNCMIGRATIONCONFIG : NcDbNCMIGRATIONCONFIGBase
	{
		/// <summary>
		/// Konstruktor: NcDbNCMIGRATIONCONFIG
		/// </summary>
		/// <param name="pSQLInterface">der DbSQL-Anbieter</param>
		public NcDbNCMIGRATIONCONFIG(NiSQLAnbieter pSQLInterface) : base (pSQLInterface)
		{
		}

        /// <summary>
        /// Fügt das übergebene Objekt mit einem neu erzeugten Code ein,
        /// der Code wird im übergebenen Object gesetzt und zurückgegeben
        /// </summary>
        /// <param name="pDo">Konfigurationszeile</param>
        internal string InsertSingleLine(NcDoNCMIGRATIONCONFIG pDo)
        {
            // Code and Name both get the same generated value. Any Code already on the object is
            // overwritten.
            string sCode = NcTableCodeGenerator.NewCode("NCMIGRATIONCONFIG");
            pDo.Code = sCode;
            pDo.Name = sCode;

            NcDoNCMIGRATIONCONFIG returnConfig = Insert(pDo);
            // The Insert shown in this codebase always returns its argument, so the null branch
            // covers only an override that returns null.
            if(returnConfig == null)
            {
                return string.Empty;
            }
            return returnConfig.Code;            
        }

        /// <summary>
        /// Gibt alle Zeilen eines Migrationsobjekts zurück 
        /// </summary>
        /// <param name="pID">Code des Migrationsobjekts</param>
        internal IList<NcDoNCMIGRATIONCONFIG> GetByCode(string pID)
        {
            // Returns every configuration line whose U_MigrationCode matches, or null when the
            // query yields no table. An empty table gives an empty list.
            SQLInterface.SQLAnweisung = $"SELECT {NcDbNCMIGRATIONCONFIGBase.ALLE_SPALTEN} FROM {TABLE_NAME} WHERE \"U_MigrationCode\" = @MigrationCode";
            SQLInterface.ParameterHinzufuegen("@MigrationCode", pID);

            DataTable dt = SQLInterface.SQLAbfrageAusfuehren();
            if (dt != null)
            {
                return this.FillDOs(dt, true, false, null);
            }
            else
            {
                return null;
            }
        }
        
        /// <summary>
        /// löscht alle Konfigurationslinien eines Migrationsobjekts 
        /// </summary>
        /// <param name="pMigrationCode">Migrationsobjekt</param>
        internal bool DeleteByMigrationCode(string pMigrationCode)
        {
            // Removes every line of the given migration in one statement and leaves the
            // @NCMIGRATION row itself in place.
            SQLInterface.SQLAnweisung = $"DELETE FROM \"@NCMIGRATIONCONFIG\" WHERE \"U_MigrationCode\" = @MigrationCode";
            SQLInterface.ParameterHinzufuegen("@MigrationCode", pMigrationCode);
            return SQLInterface.SQLBefehlAusfuehren(false);
        }
    }
}
#pragma warning restore 1591
