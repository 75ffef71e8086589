#region Using Directives
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	///  User data class for the table: "@NC_PROPRTYVALUETRAN"
	/// </summary>
	public class NcDoNCPROPERTYVALUETRAN : NcDoNCPROPERTYVALUETRANBase
	{
        /// <summary>
        /// Default contructor of the NcDoNCPROPERTYVALUETRAN
        /// </summary>
        public NcDoNCPROPERTYVALUETRAN()
        {
        }

        /// <summary>
        /// NcDoNCPROPERTYVALUETRAN copy contructor
        /// </summary>
        /// <param name="pStandardPropertyValueTran">Standard translation</param>
        /// <param name="pSysLangCode">SysLangCode of the new translation</param>
        public NcDoNCPROPERTYVALUETRAN(NcDoNCPROPERTYVALUETRAN pStandardPropertyValueTran, Int32 pSysLangCode)
        {
            // With a null source, the object stays blank and USysLangCode stays null.
            if (pStandardPropertyValueTran != null)
            {
                // Copy the fallback values
                UPropertyValueCode = pStandardPropertyValueTran.UPropertyValueCode;
                // Both the short name and the title are copied from the standard translation.
                UValueShortName = pStandardPropertyValueTran.UValueShortName;
                UTitle = pStandardPropertyValueTran.UTitle;
                USysLangCode = pSysLangCode;
            }
        }

        /// <summary>
        /// The default string format of the NcDoNCPROPERTYVALUETRAN
        /// </summary>
        /// <returns>The title</returns>
        public override string ToString()
        {
            // This returns null when UTitle is unset, so callers that display it must handle null.
            return this.UTitle;
        }
	}
}
