/*
 * Issues sequential codes for a table from a counter row kept in a code table. The counter row has
 * the table's name, with any "@" removed, as its key.
 */
using SAPbouiCOM.Framework;
using System;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface
{
	internal static class NcTableCodeGenerator
	{
		internal static string NewCode(string pTableName)
		{
			// Removes every "@", so "@NCITEM" and "NCITEM" share one counter row.
			if (pTableName.Contains("@")) { pTableName = pTableName.Replace("@", ""); }
			NcDbNCTABLECODES tmpDbNCTABLECODES = new NcDbNCTABLECODES(new NcBusinessOneInterfaceItemModel());
			NcDoNCTABLECODES tmpTableCode = tmpDbNCTABLECODES.SelectSingle(pTableName);
			// On first use for a table, a counter row is inserted that starts at 1, or at 2 for
			// "NCPLATFORM". It is then updated below like an existing row.
			if (tmpTableCode == null)
			{
				tmpTableCode = new NcDoNCTABLECODES();
				tmpTableCode.Code = pTableName;
				tmpTableCode.Name = pTableName;
				tmpTableCode.UNextNum = 1;
				if (pTableName == "NCPLATFORM") {
					tmpTableCode.UNextNum = 2;
				}
				tmpDbNCTABLECODES.Insert(tmpTableCode);
			}
			// Returns the current value and stores that value plus one. For example, a new table
			// gets the row inserted with 1, this call returns "1", and the row is updated to 2;
			// the next call returns "2".
			string tmpNewCode = tmpTableCode.UNextNum.ToString();
			tmpTableCode.UNextNum = Convert.ToInt32(tmpTableCode.UNextNum) + 1;
			tmpDbNCTABLECODES.Update(tmpTableCode);
			return tmpNewCode;
		}
	}
}
