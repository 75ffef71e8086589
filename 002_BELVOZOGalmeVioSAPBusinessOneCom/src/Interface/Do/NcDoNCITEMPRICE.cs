/*
 * InitializeDo binds a price row to a platform code with both prices set to 0, and CopyDo copies
 * the price, quantity, group and date-range fields from another row.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object for table 'NCITEMPRICE'
	/// </summary>
	public class NcDoNCITEMPRICE : NcDoNCITEMPRICEBase
	{
		#region Methods
		
		internal void InitializeDo(string pItemPlatformCode)
		{
			UItemPlatformCode = pItemPlatformCode;
			UPrice = 0;
			UOldPrice = 0;
		}
		
		/// <summary>
		/// Code, Name and UItemPlatformCode are left untouched.
		/// </summary>
		internal void CopyDo(NcDoNCITEMPRICE pSourceDo)
		{
			UCustomerGroupCode = pSourceDo.UCustomerGroupCode;
			UOldPrice = pSourceDo.UOldPrice;
			UPrice = pSourceDo.UPrice;
			UPriceFromDate = pSourceDo.UPriceFromDate;
			UPriceToDate = pSourceDo.UPriceToDate;
			UQuantityFrom = pSourceDo.UQuantityFrom;
		}
		
		#endregion
	}
}
