using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCITEMPROPERTY'
	/// </summary>
	public  class NcDoNCITEMPROPERTYBase : NcDo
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
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUPropertyCode;
		public virtual string UPropertyCode
		{
			get
			{
				return mUPropertyCode;
			}
			set
			{
				Modified = true;
				mUPropertyCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(50)
		/// </summary>
		private string mUPropertyValueCode;
		/// <summary>
		/// Null means no value has been chosen for the property.
		/// </summary>
		public virtual string UPropertyValueCode
		{
			get
			{
				return mUPropertyValueCode;
			}
			set
			{
				Modified = true;
				mUPropertyValueCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(1)
		/// </summary>
		private string mUVarRelevant;
		/// <summary>
		/// Holds the one-character text form of a bool, produced by NcDBCastHelper.BoolToDBString.
		/// </summary>
		public virtual string UVarRelevant
		{
			get
			{
				return mUVarRelevant;
			}
			set
			{
				Modified = true;
				mUVarRelevant = value;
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
		public NcDoNCITEMPROPERTYBase() : base()
		{
		}
	}
}
