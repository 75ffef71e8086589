/*
 * Provides the concrete data-access class derived from NcDbOUOMBase; it declares only a
 * constructor and inherits everything else unchanged.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using DBO = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{	
	/// <summary>
	/// Units of measure information.
	/// </summary>
	public class NcDbOUOM : NcDbOUOMBase
	{
		/// <summary>
		/// Passes the SQL provider straight to the NcDbOUOMBase constructor; nothing else is set up
		/// here.
		/// </summary>
		public NcDbOUOM(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) {}
	}
}
