/*
 * Gives the migration config row a display string: ToString never returns null and falls back to
 * an empty string.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCMIGRATIONCONFIG : NcDoNCMIGRATIONCONFIGBase
	{
        /// <summary>
        /// Returns the name, if present
        /// </summary>
        /// <returns>Name of the migration</returns>
        public override string ToString()
        {
            // IsNullOrEmpty sends both null and "" to the empty-string branch, so a null Name
            // yields string.Empty rather than null.
            if (!string.IsNullOrEmpty(Name))
            {
                return Name;
            }
            else
            {
                return string.Empty;
            }
        }
	}
}
