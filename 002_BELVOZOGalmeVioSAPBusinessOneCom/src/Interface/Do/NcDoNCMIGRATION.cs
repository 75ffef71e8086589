/*
 * Concrete data class for the migration table, with no members beyond those inherited from
 * NcDoNCMIGRATIONBase.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCMIGRATION : NcDoNCMIGRATIONBase
	{
	}
}
