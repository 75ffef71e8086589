#region Using Directives

using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;

#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_ITEMPROPRTYVALUE"
    /// </summary>    
    public class NcDoNCITEMPROPERTYVALUE : NcDoNCITEMPROPERTYVALUEBase
    {
        /// <summary>
        /// This is a plain auto-property: it does not set Modified and is never written by
        /// InitializeDo or CopyDo.
        /// </summary>
        public NcDoNCITEMPROPERTY ItemProperty { get; set; }
        
        /// <summary>
        /// Initialization of the do
        /// </summary>
        /// <param name="pItemPropertyCode">ItemPropertyCode</param>
        /// <param name="pSysLangCode">Translation syslangcode</param>
        internal void InitializeDo(string pItemPropertyCode, int pSysLangCode)
        {
            // Assigning the translation keys
            UItemPropertyCode = pItemPropertyCode;
            // Language code and property code together identify one translated value row for the
            // property.
            USysLangCode = pSysLangCode;

            // Initializing the values
            UDoubleValue = 0d;
            // The numeric values start at zero rather than null, so a new row stores 0 until a
            // real value is copied or set.
            UIntValue = 0;
            // The text value starts as null, not as an empty string.
            UTextValue = null;
        }

        /// <summary>
        /// Copying the item property value do from the source do.
        /// </summary>
        /// <param name="pSourceDo">The source do instance</param>
        internal void CopyDo(NcDoNCITEMPROPERTYVALUE pSourceDo)
        {
            // Only the three value fields are copied; the keys, Code and Name keep the target's
            // own values, so a value can be moved onto a row with a different language.
            UDoubleValue = pSourceDo.UDoubleValue;
            UIntValue = pSourceDo.UIntValue;
            UTextValue = pSourceDo.UTextValue;
        }
    }
}
