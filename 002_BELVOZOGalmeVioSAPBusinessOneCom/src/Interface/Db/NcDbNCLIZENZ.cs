namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

    /// <summary>
    /// Database-Access class for the NCLIZENZ table.
    /// </summary>    
    public class NcDbNCLIZENZ : NcDbNCLIZENZBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NcDbNCLIZENZ"/> class.
        /// </summary>
        /// <param name="pSQLInterface">The P SQL interface.</param>
        public NcDbNCLIZENZ(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }
    }
}
