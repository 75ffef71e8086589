using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'NCITEMDOCUMENT'
	/// </summary>
	public  class NcDoNCITEMDOCUMENTBase : NcDo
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
		private string mUFileName;
		/// <summary>
		/// Holds up to 50 characters, a shorter limit than the description has.
		/// </summary>
		public virtual string UFileName
		{
			get
			{
				return mUFileName;
			}
			set
			{
				Modified = true;
				mUFileName = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mUSysLangCode;
		/// <summary>
		/// Nullable, but InitializeDo sets it to 0, so objects built through it never start null.
		/// </summary>
		public virtual int? USysLangCode
		{
			get
			{
				return mUSysLangCode;
			}
			set
			{
				Modified = true;
				mUSysLangCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(254)
		/// </summary>
		private string mUDescription;
		/// <summary>
		/// Holds up to 254 characters.
		/// </summary>
		public virtual string UDescription
		{
			get
			{
				return mUDescription;
			}
			set
			{
				Modified = true;
				mUDescription = value;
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
		public NcDoNCITEMDOCUMENTBase() : base()
		{
		}
	}
}
