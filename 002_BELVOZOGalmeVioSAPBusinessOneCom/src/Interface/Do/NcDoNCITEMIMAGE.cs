/*
 * InitializeDo binds an image row to a platform code and blanks it, and CopyDo copies the row's
 * data fields from another row.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object for table 'NCITEMIMAGE'
	/// </summary>
	public class NcDoNCITEMIMAGE : NcDoNCITEMIMAGEBase
	{
		#region Methods

        /// <summary>
        /// UDescription is not set here, so it keeps whatever value the object already had,
        /// although CopyDo does overwrite it.
        /// </summary>
        internal void InitializeDo(string pItemPlatformCode)
        {
            UItemPlatformCode = pItemPlatformCode;
            Code = null;
            Name = null;
            UFileName = string.Empty;
            UOrder = 0;
            USysLangCode = 0;
        }

        internal void CopyDo(NcDoNCITEMIMAGE pSourceDo)
        {
            UDescription = pSourceDo.UDescription;
            UFileName = pSourceDo.UFileName;
            UOrder = pSourceDo.UOrder;
            USysLangCode = pSourceDo.USysLangCode;
        }

        #endregion
    }
}
