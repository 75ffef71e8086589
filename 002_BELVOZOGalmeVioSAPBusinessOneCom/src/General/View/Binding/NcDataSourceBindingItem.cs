using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.View.Binding
{
    /// <summary>
    /// Klasse für ein Item in der Datenquelle-Auswahl
    /// </summary>
    public class NcDataSourceBindingItem
    {
        #region Properties
        /// <summary>
        /// Datenquelle
        /// </summary>
        public NeDataSource DataSource { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pDataSource">Datenquelle</param>
        public NcDataSourceBindingItem(NeDataSource pDataSource)
        {
            this.DataSource = pDataSource;
        }
        #endregion

        #region ToString
        /// <summary>
        /// ToStringHandler für Darstellung der Item-Liste
        /// </summary>
        public override string ToString()
        {
            // Display text only. Nothing parses it back into a value; conversion goes through the
            // DataSource property.
            switch (this.DataSource)
            {
                case NeDataSource.Keine:
                    // Keine and unknown values both appear as "---".
                    return "---";

                case NeDataSource.Standardplattform:
                    return "Standardplattform";

                case NeDataSource.MasterItem:
                    return "Master-Artikel";

                default:
                    return "---";
            }
        }
        #endregion
    }
}
