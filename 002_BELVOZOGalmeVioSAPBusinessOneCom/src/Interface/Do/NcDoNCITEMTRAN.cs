#region Using Directives
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	///  User data class for the table: "@NC_ITEMTRAN"
	/// </summary>
	public class NcDoNCITEMTRAN : NcDoNCITEMTRANBase
	{
        /// <summary>
        /// Initialization of the do
        /// </summary>
        /// <param name="pDataSource">DataSource</param>
        /// <param name="pItemPlatformCode">Item platform code</param>
        /// <param name="pSysLangCode">Translation SysLangCode</param>
        internal void InitializeDo(NeDataSource pDataSource, string pItemPlatformCode, int pSysLangCode)
        {
            // Language code and item platform code together key one translation of an item's
            // platform texts.
            USysLangCode = pSysLangCode;
            UItemPlatformCode = pItemPlatformCode;

            // Initialization of the translation
            UDescriptionSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            // All six text sources start from the same data source; the text fields themselves
            // stay null.
            UKeyWordsSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UMetaDescSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UMetaTitleSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UShortDescSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
            UTitleSource = NcDBCastHelper.DataSourceToDBString(pDataSource);
        }
	}
}
