using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCITEMPRICE'
	/// </summary>
	public  class NcDoNCITEMPRICEBase : NcDo
	{
		/// <summary>
		/// Data type: nvarchar(50)
		/// </summary>
		private string mCode;
		/// <summary>
		/// Every setter sets Modified, even when the value is unchanged.
		/// </summary>
		public virtual string Code
		{
			get
			{
				return mCode;
			}
			set
			{
				Modified = true;
				mCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(100)
		/// </summary>
		private string mName;
		public virtual string Name
		{
			get
			{
				return mName;
			}
			set
			{
				Modified = true;
				mName = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUItemPlatformCode;
		public virtual string UItemPlatformCode
		{
			get
			{
				return mUItemPlatformCode;
			}
			set
			{
				Modified = true;
				mUItemPlatformCode = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mUCustomerGroupCode;
		/// <summary>
		/// Stored as an int, unlike the string codes used elsewhere; null means no group has been
		/// set.
		/// </summary>
		public virtual int? UCustomerGroupCode
		{
			get
			{
				return mUCustomerGroupCode;
			}
			set
			{
				Modified = true;
				mUCustomerGroupCode = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mUQuantityFrom;
		/// <summary>
		/// The minimum quantity for this price, stored as a double, so fractional quantities are
		/// allowed.
		/// </summary>
		public virtual double? UQuantityFrom
		{
			get
			{
				return mUQuantityFrom;
			}
			set
			{
				Modified = true;
				mUQuantityFrom = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mUPriceFromDate;
		/// <summary>
		/// UPriceFromDate and UPriceToDate are set on their own; nothing here checks their order,
		/// and null leaves that side open.
		/// </summary>
		public virtual DateTime? UPriceFromDate
		{
			get
			{
				return mUPriceFromDate;
			}
			set
			{
				Modified = true;
				mUPriceFromDate = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mUPriceToDate;
		public virtual DateTime? UPriceToDate
		{
			get
			{
				return mUPriceToDate;
			}
			set
			{
				Modified = true;
				mUPriceToDate = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mUPrice;
		/// <summary>
		/// UPrice and UOldPrice both start at 0 after InitializeDo; nothing here enforces any
		/// relation between them.
		/// </summary>
		public virtual double? UPrice
		{
			get
			{
				return mUPrice;
			}
			set
			{
				Modified = true;
				mUPrice = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mUOldPrice;
		public virtual double? UOldPrice
		{
			get
			{
				return mUOldPrice;
			}
			set
			{
				Modified = true;
				mUOldPrice = value;
			}
		}
		
		/// <summary>
		/// Holds the custom fields of the business object
		/// </summary>
		/// <remarks>Type: Dictionary&lt;string, object&gt;</remarks>
		private System.Collections.Generic.Dictionary<string, object> mCustomFields = new System.Collections.Generic.Dictionary<string, object>();
		/// <summary>
		/// Only replacing the dictionary sets Modified; changing its entries does not.
		/// </summary>
		public virtual System.Collections.Generic.Dictionary<string, object> CustomFields
		{
			get
			{
				return mCustomFields;
			}
			set
			{
				Modified = true;
				mCustomFields = value;
			}
		}
		
		/// <summary>
		/// No defaults are set; all fields start null.
		/// </summary>
		public NcDoNCITEMPRICEBase() : base()
		{
		}
	}
}
