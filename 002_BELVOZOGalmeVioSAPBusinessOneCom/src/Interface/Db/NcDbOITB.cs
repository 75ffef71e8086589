using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Basisklasse für den Zugriff auf Produktgruppendaten
    /// </summary>
    public class NcDbOITB : NcDbOITBBase
    {
        /// <summary>
        /// Konstruktor für die Zugriffsklasse auf Produktgruppendaten
        /// </summary>
        /// <param name="pSQLInterface">SQLInterface</param>
        public NcDbOITB(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {
            
        }
    }
}
