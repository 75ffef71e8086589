using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCITEMCROSS'
	/// </summary>
	public  class NcDoNCITEMCROSSBase : NcDo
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
		/// <summary>
		/// The code of the item that owns this cross-sell link.
		/// </summary>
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
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUCrossItemCode;
		/// <summary>
		/// The code of the item being linked to; nothing here checks that it exists or that it
		/// differs from the owning item.
		/// </summary>
		public virtual string UCrossItemCode
		{
			get
			{
				return mUCrossItemCode;
			}
			set
			{
				Modified = true;
				mUCrossItemCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUCrossType;
		/// <summary>
		/// A free-text type of up to 50 characters; no set of allowed values is enforced here.
		/// </summary>
		public virtual string UCrossType
		{
			get
			{
				return mUCrossType;
			}
			set
			{
				Modified = true;
				mUCrossType = value;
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
		public NcDoNCITEMCROSSBase() : base()
		{
		}
	}
}
