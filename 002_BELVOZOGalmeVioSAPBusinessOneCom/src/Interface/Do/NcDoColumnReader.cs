/*
 * Data object that holds a single column name, set in the constructor and changeable later through
 * ColumnName.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoColumnReader : NcDo
	{
		private string mColumnName = string.Empty;

		public NcDoColumnReader(string pColumnName)
		{
			ColumnName = pColumnName;
		}

		public string ColumnName
		{
			get { return mColumnName; }
			set { mColumnName = value; }
		}
	}
}
