#region Using Directives

using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;

#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_ITEMPLATFORM"
    /// </summary>    
    public class NcDoNCITEMPLATFORM : NcDoNCITEMPLATFORMBase
    {
        /// <summary>
        /// Initialization of the item platform do
        /// </summary>
        /// <param name="pDataSource">DataSource</param>
        /// <param name="pItemCode">ItemCode</param>
        /// <param name="pPlatformCode">Platform code</param>
        internal void InitializeDo(NeDataSource pDataSource, string pItemCode, string pPlatformCode)
        {
            // Only the keys, the active flag and the data source fields are set here; every other
            // field keeps its default, so the EAN stays null and the list type stays "B".
            UItemCode = pItemCode;
            UPlatformCode = pPlatformCode;
            
            // Initialization of the item platform
            UActive = NcDBCastHelper.BoolToDBString(true);

            // Initialization of the entity datasources
            UActiveSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            // Each source field records where its entity's data comes from, so every entity starts
            // out tied to the same data source as the assignment itself.
            UEANSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UCrossSellingSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UPricesSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UPropertiesSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            
            // Images and documents are not assigned in a first run from file
            if (pDataSource != NeDataSource.Keine)
            {
                // With a file directory source, the images and documents sources stay null, so a
                // later run can still set them.
                UImagesSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
                UDocumentsSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            }
        }
    }
}
