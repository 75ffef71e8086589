#region Using Directives
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	///  User data class for the table: "@NC_PROPERTYTRAN"
	/// </summary>
	public class NcDoNCPROPERTYTRAN : NcDoNCPROPERTYTRANBase
	{
        /// <summary>
        /// Default contructor of the NcDoNCPROPERTYTRAN
        /// </summary>
        public NcDoNCPROPERTYTRAN()
        {
        }

        /// <summary>
        /// NcDoNCPROPERTYTRAN copy contructor
        /// </summary>
        /// <param name="pStandardPropertyTran">Standard translation</param>
        /// <param name="pSysLangCode">SysLangCode of the new translation</param>
        public NcDoNCPROPERTYTRAN(NcDoNCPROPERTYTRAN pStandardPropertyTran, Int32 pSysLangCode)
        {
            // With a null source, nothing is set, including the language code.
            if (pStandardPropertyTran != null)
            {
                // Copy the fallback values
                UPropertyCode = pStandardPropertyTran.UPropertyCode;
                // The title is copied from the standard translation as a fallback text for the new
                // language.
                UTitle = pStandardPropertyTran.UTitle;
                // Code and Name are not copied, so the new object is a separate row.
                USysLangCode = pSysLangCode;
            }
        }
	}
}
