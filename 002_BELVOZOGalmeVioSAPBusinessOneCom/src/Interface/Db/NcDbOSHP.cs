/*
 * Provides the concrete data-access class for the OSHP table; it adds nothing to NcDbOSHPBase,
 * which builds and runs the select, count, update and insert statements.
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
	/// Shipping type information.
	/// </summary>
	public class NcDbOSHP : NcDbOSHPBase
	{
		/// <summary>
		/// Hands the SQL provider to the base class, which keeps it and reuses it for every
		/// statement this object runs.
		/// </summary>
		public NcDbOSHP(NiSQLAnbieter pSQLInterface) : base(pSQLInterface) {}
	}
}
