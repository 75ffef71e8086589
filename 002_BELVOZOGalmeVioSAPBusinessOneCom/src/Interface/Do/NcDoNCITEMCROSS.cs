/*
 * InitializeDo binds a cross row to a platform code and blanks it, and CopyDo takes the two cross
 * fields from another row.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// Interface object for table 'NCITEMCROSS'
    /// </summary>
    public class NcDoNCITEMCROSS : NcDoNCITEMCROSSBase
    {
        #region Methods

        internal void InitializeDo(string pItemPlatformCode)
        {
            UItemPlatformCode = pItemPlatformCode;
            Code = null;
            Name = null;
            UCrossItemCode = string.Empty;
            UCrossType = string.Empty;
        }

        /// <summary>
        /// Code, Name and UItemPlatformCode are not copied, so the target stays bound to its own
        /// platform code.
        /// </summary>
        internal void CopyDo(NcDoNCITEMCROSS pSourceDo)
        {
            UCrossItemCode = pSourceDo.UCrossItemCode;
            UCrossType = pSourceDo.UCrossType;
        }

        #endregion
    }
}
