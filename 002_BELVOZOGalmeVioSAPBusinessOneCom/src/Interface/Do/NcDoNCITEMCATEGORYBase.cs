using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCITEMCATEGORY'
	/// </summary>
	public  class NcDoNCITEMCATEGORYBase : NcDo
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
		/// The code of the item the link belongs to; InitializeDo sets it first.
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
		private string mUCategoryCode;
		/// <summary>
		/// Holds the Code of a category; an empty string means none has been chosen yet.
		/// </summary>
		public virtual string UCategoryCode
		{
			get
			{
				return mUCategoryCode;
			}
			set
			{
				Modified = true;
				mUCategoryCode = value;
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
		/// No defaults are set here; InitializeDo in the derived class sets the starting values.
		/// </summary>
		public NcDoNCITEMCATEGORYBase() : base()
		{
		}
	}
}
