using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCCATEGORY'
	/// </summary>
	public  class NcDoNCCATEGORYBase : NcDo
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
		private string mUParentCode;
		/// <summary>
		/// Holds the Code of another category, or null at the top level; nothing here checks that
		/// the parent exists or that no cycle forms.
		/// </summary>
		public virtual string UParentCode
		{
			get
			{
				return mUParentCode;
			}
			set
			{
				Modified = true;
				mUParentCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUPlatformCode;
		/// <summary>
		/// Holds up to 50 characters and is stored as given.
		/// </summary>
		public virtual string UPlatformCode
		{
			get
			{
				return mUPlatformCode;
			}
			set
			{
				Modified = true;
				mUPlatformCode = value;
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
		/// No defaults are set, so every field starts null.
		/// </summary>
		public NcDoNCCATEGORYBase() : base()
		{
		}
	}
}
