using System.Collections.Generic;
using System.Linq;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
	public class NcDbUFD1 : NcDbUFD1Base
	{
		public NcDbUFD1(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
		{

		}

		/// <summary>
		/// Get all UDVs for a specific table.
		/// </summary>
		/// <param name="pTable">B1 Table where the UDFs should be fetched from.</param>
		internal IList<NcDoUFD1> GetUDFValuesFromTable(string pTable)
		{
			// The table name is passed as a parameter, while the column list and table come from
			// the base class.
			SQLInterface.SQLAnweisung = string.Format(@"SELECT {0} FROM {1} WHERE ""TableID"" = @TableID", NcDbUFD1Base.ALLE_SPALTEN, TABLE_NAME);
			SQLInterface.ParameterHinzufuegen("@TableID", pTable);
			var tmpList = FillDOs(SQLInterface.SQLAbfrageAusfuehren(), true, false, null);
			if (tmpList.Count > 0)
			{
				return tmpList;
			}
			// An empty result is returned as null rather than an empty list, so callers must check
			// for null.
			return null;
		}

	}
}
