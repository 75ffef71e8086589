/*
 * Prepares item-category rows: InitializeDo binds a row to a platform code and clears it, and
 * CopyDo takes the category from another row.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// Interface object for table 'NCITEMCATEGORY'
    /// </summary>
    public class NcDoNCITEMCATEGORY : NcDoNCITEMCATEGORYBase
    {
        #region Methods

        internal void InitializeDo(string pItemPlatformCode)
        {
            UItemPlatformCode = pItemPlatformCode;
            Code = null;
            Name = null;
            UCategoryCode = string.Empty;
        }

        /// <summary>
        /// Only UCategoryCode is copied, so this row keeps its own Code, Name and platform code.
        /// </summary>
        internal void CopyDo(NcDoNCITEMCATEGORY pSourceDo)
        {
            UCategoryCode = pSourceDo.UCategoryCode;
        }

        #endregion
    }
}
