using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    /// <summary>
    /// Datenbankzugriffe auf NNM1:
    /// </summary>
    public class NcDbNNM1 : NcDbNNM1Base
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pSQLInterface">SQL Interface</param>
        public NcDbNNM1(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface.NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        /// <summary>
        /// sucht eine Belegnummer anhand der Belegart und Nummerierung
        /// </summary>          
        /// <returns>.</returns>
        internal IList<NcDoNNM1> SelectItemDocumentNumbering()
        {
            // Restricts the numbering series to object code '4' with a non-negative initial
            // number; the built text is reused as the statement passed to Select.
            SQLInterface.SQLAnweisung = string.Format("{0} WHERE NNM1.\"ObjectCode\" = '4' AND " +
                            " NNM1.\"InitialNum\" >= 0 ", this.STANDARD_SELECT_STATEMENT);

            return Select(SQLInterface.SQLAnweisung, null, null);

        }


    }
}
