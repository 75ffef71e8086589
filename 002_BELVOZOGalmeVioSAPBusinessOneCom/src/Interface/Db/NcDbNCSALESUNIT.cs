/*
 * Adds delete and save to the generated NCSALESUNIT mapper. Save inserts an entity without a Code
 * under a newly generated code and updates one that already has a Code.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    #region Using Directives

    using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

    #endregion

    public class NcDbNCSALESUNIT : NcDbNCSALESUNITBase
    {
        #region Ctor

        /// <summary>
        /// Erzeugt eine Instanz von NcDbNCSALESUNIT mit Datenbankanbindung im Konstruktor
        /// übergebenem Anbieter.
        /// </summary>
        /// <param name="pSQLInterface">Eine instanziierte Datenbankanbindung.</param>
        public NcDbNCSALESUNIT(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        #endregion

        /// <summary>
        /// Does nothing for a null entity or an empty Code. The table name is fixed here, so
        /// TABLE_NAME_PREFIX and TABLE_NAME are ignored.
        /// </summary>
        internal void Delete(NcDoNCSALESUNIT pDoUnit)
        {
            if (pDoUnit == null || string.IsNullOrEmpty(pDoUnit.Code)) return;

            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCSALESUNIT\" WHERE \"Code\" = @Code";
            SQLInterface.ParameterHinzufuegen("@Code", pDoUnit.Code);
            SQLInterface.SQLBefehlAusfuehren(false);
        }

        public void Save(NcDoNCSALESUNIT pSalesUnit)
        {
            // The generated code is used as both Code and Name. The update branch writes only when
            // Modified is true.
            if (string.IsNullOrEmpty(pSalesUnit.Code))
            {
                var newCode = NcTableCodeGenerator.NewCode("NCSALESUNIT");
                pSalesUnit.Code = newCode;
                pSalesUnit.Name = newCode;
                Insert(pSalesUnit);
            }
            else
            {
                Update(pSalesUnit);
            }
        }
    }
}
