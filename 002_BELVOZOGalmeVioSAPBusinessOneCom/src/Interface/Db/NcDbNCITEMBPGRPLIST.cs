/*
 * Reads and deletes "@NCITEMBPGRPLIST" rows by their U_ItemPlatformCode value through the base
 * class's SQL provider. Each method sets the statement text, then adds the @ItemPlatformCode
 * parameter, then runs it, and keeps that order.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System.Collections.Generic;
	using System.Data;
	
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
	
	public class NcDbNCITEMBPGRPLIST : NcDbNCITEMBPGRPLISTBase
	{
		public NcDbNCITEMBPGRPLIST(NiSQLAnbieter pSQLInterface): 
				base(pSQLInterface)
		{
		}
		
		internal IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEMBPGRPLIST> SelectByItemPlattform(string pItemPlatformCode)
		{
			// Selects every column the base class names and maps the rows through FillDOs as
			// loaded, unmodified objects without custom fields.
			this.SQLInterface.SQLAnweisung = string.Format("SELECT {0} FROM {1} WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode", NcDbNCITEMBPGRPLISTBase.ALLE_SPALTEN, TABLE_NAME);
			this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
			DataTable data = this.SQLInterface.SQLAbfrageAusfuehren();
			return FillDOs(data, true, false, null);
		}
		
		internal void DeleteByItemPlatformCode(string pItemPlatformCode)
		{
			// The table name is written out in full here instead of coming from TABLE_NAME, so
			// neither a prefix nor an alias applies.
			this.SQLInterface.SQLAnweisung = "DELETE FROM \"@NCITEMBPGRPLIST\" WHERE \"U_ItemPlatformCode\" = @ItemPlatformCode";
			this.SQLInterface.ParameterHinzufuegen("@ItemPlatformCode", pItemPlatformCode);
			this.SQLInterface.SQLBefehlAusfuehren(false);
		}
	}
}
