using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.DAC;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.DiApi.Service;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Dac;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Exceptions;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.UI.Db.Service;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// No members are added; all fields come from the base class.
	/// </summary>
	public class NcDoNCSBOITEMINITCONFIG : NcDoNCSBOITEMINITCONFIGBase
	{
	}
}
