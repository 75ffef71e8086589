/*
 * Adds to the base class a lookup of one @NCTABLECODES row whose Code equals the given table name.
 * It reuses the shared provider, the aliased column list and FillDOs.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System.Collections.Generic;

	using System.Data;
	using Framework.Common.Interface;

	using Do = ComSuite.Interface.Do;
	
	public class NcDbNCTABLECODES : NcDbNCTABLECODESBase
	{
		public NcDbNCTABLECODES(NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
		{
		}
		
		internal Do.NcDoNCTABLECODES SelectSingle(string pTableName)
		{
			string mSQLStatement = string.Format("SELECT {0} FROM {1} WHERE \"Code\" = @Code", NcDbNCTABLECODESBase.ALLE_SPALTEN, this.TABLE_NAME);

			SQLInterface.SQLAnweisung = mSQLStatement;
			SQLInterface.ParameterHinzufuegen("@Code", pTableName);
			DataTable mDataTable = SQLInterface.SQLAbfrageAusfuehren();

			IList<Do.NcDoNCTABLECODES> mDOListe = this.FillDOs(mDataTable, true, false, null);

			// Returns null when nothing matches, and only the first DO when several rows match.
			if (mDOListe.Count == 0)
			{
				return null;
			}
			else
			{
				return mDOListe[0];
			}
		}
	}
}
