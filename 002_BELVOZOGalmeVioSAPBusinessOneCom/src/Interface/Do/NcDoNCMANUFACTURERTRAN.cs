#region Using Directives
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	///  User data class for the table: "@NC_MANUFACTURERTRAN"
	/// </summary>
	public class NcDoNCMANUFACTURERTRAN : NcDoNCMANUFACTURERTRANBase
	{
        /// <summary>
        /// Default contructor of the NcDoNCMANUFACTURERTRAN
        /// </summary>
        public NcDoNCMANUFACTURERTRAN()
        {
        }

        /// <summary>
        /// NcDoNCMANUFACTURERTRAN copy contructor
        /// </summary>
        /// <param name="pStandardManufacturerTran">Standard translation</param>
        /// <param name="pSysLangCode">SysLangCode of the new translation</param>
        public NcDoNCMANUFACTURERTRAN(NcDoNCMANUFACTURERTRAN pStandardManufacturerTran, Int32 pSysLangCode)
        {
            // With a null source, nothing is set at all, including the language code, so the
            // object stays blank and unmodified.
            if (pStandardManufacturerTran != null)
            {
                // Copy the fallback values
                UManufacturerCode = pStandardManufacturerTran.UManufacturerCode;
                // The title is copied from the standard translation, so the new language shows
                // that text until it is translated.
                UTitle = pStandardManufacturerTran.UTitle;
                // Only the language differs from the source; Code and Name are not copied, so the
                // copy is saved as a separate row.
                USysLangCode = pSysLangCode;
            }
        }
	}
}
