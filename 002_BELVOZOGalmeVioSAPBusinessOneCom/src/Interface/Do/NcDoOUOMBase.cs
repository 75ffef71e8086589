using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'OUOM'
	/// </summary>
	public  class NcDoOUOMBase : NcDo
	{
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mUomEntry;
		/// <summary>
		/// Every setter below raises Modified before storing, even when the new value equals the
		/// old one, so any assignment counts as a change.
		/// </summary>
		public virtual int? UomEntry
		{
			get
			{
				return mUomEntry;
			}
			set
			{
				Modified = true;
				mUomEntry = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(20)
		/// </summary>
		private string mUomCode;
		/// <summary>
		/// Holds up to 20 characters; longer values are stored here as given and are not cut or
		/// checked.
		/// </summary>
		public virtual string UomCode
		{
			get
			{
				return mUomCode;
			}
			set
			{
				Modified = true;
				mUomCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(100)
		/// </summary>
		private string mUomName;
		public virtual string UomName
		{
			get
			{
				return mUomName;
			}
			set
			{
				Modified = true;
				mUomName = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(1)
		/// </summary>
		private string mLocked = @"N";
		/// <summary>
		/// Starts as "N", so a newly built object carries that flag until a caller assigns another
		/// one-character value.
		/// </summary>
		public virtual string Locked
		{
			get
			{
				return mLocked;
			}
			set
			{
				Modified = true;
				mLocked = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(1)
		/// </summary>
		private string mDataSource = @"N";
		/// <summary>
		/// Starts as "N" like Locked; these are the only preset strings in this class, and every
		/// other string starts null.
		/// </summary>
		public virtual string DataSource
		{
			get
			{
				return mDataSource;
			}
			set
			{
				Modified = true;
				mDataSource = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mUserSign;
		public virtual int? UserSign
		{
			get
			{
				return mUserSign;
			}
			set
			{
				Modified = true;
				mUserSign = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mLogInstanc = (int?)0;
		/// <summary>
		/// Starts at 0 rather than null, unlike the other int? fields here, so a new object already
		/// holds a value.
		/// </summary>
		public virtual int? LogInstanc
		{
			get
			{
				return mLogInstanc;
			}
			set
			{
				Modified = true;
				mLogInstanc = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mUserSign2;
		public virtual int? UserSign2
		{
			get
			{
				return mUserSign2;
			}
			set
			{
				Modified = true;
				mUserSign2 = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mUpdateDate;
		public virtual DateTime? UpdateDate
		{
			get
			{
				return mUpdateDate;
			}
			set
			{
				Modified = true;
				mUpdateDate = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mCreateDate;
		public virtual DateTime? CreateDate
		{
			get
			{
				return mCreateDate;
			}
			set
			{
				Modified = true;
				mCreateDate = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mLength1;
		/// <summary>
		/// Each measure field pairs with the unit field that follows it, such as Length1 with
		/// Len1Unit; the two are set on their own and nothing here keeps them in step.
		/// </summary>
		public virtual double? Length1
		{
			get
			{
				return mLength1;
			}
			set
			{
				Modified = true;
				mLength1 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mLen1Unit;
		public virtual int? Len1Unit
		{
			get
			{
				return mLen1Unit;
			}
			set
			{
				Modified = true;
				mLen1Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mLength2;
		public virtual double? Length2
		{
			get
			{
				return mLength2;
			}
			set
			{
				Modified = true;
				mLength2 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mLen2Unit;
		public virtual int? Len2Unit
		{
			get
			{
				return mLen2Unit;
			}
			set
			{
				Modified = true;
				mLen2Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mWidth1;
		public virtual double? Width1
		{
			get
			{
				return mWidth1;
			}
			set
			{
				Modified = true;
				mWidth1 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mWdth1Unit;
		public virtual int? Wdth1Unit
		{
			get
			{
				return mWdth1Unit;
			}
			set
			{
				Modified = true;
				mWdth1Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mWidth2;
		public virtual double? Width2
		{
			get
			{
				return mWidth2;
			}
			set
			{
				Modified = true;
				mWidth2 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mWdth2Unit;
		public virtual int? Wdth2Unit
		{
			get
			{
				return mWdth2Unit;
			}
			set
			{
				Modified = true;
				mWdth2Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mHeight1;
		public virtual double? Height1
		{
			get
			{
				return mHeight1;
			}
			set
			{
				Modified = true;
				mHeight1 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mHght1Unit;
		public virtual int? Hght1Unit
		{
			get
			{
				return mHght1Unit;
			}
			set
			{
				Modified = true;
				mHght1Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mHeight2;
		public virtual double? Height2
		{
			get
			{
				return mHeight2;
			}
			set
			{
				Modified = true;
				mHeight2 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mHght2Unit;
		public virtual int? Hght2Unit
		{
			get
			{
				return mHght2Unit;
			}
			set
			{
				Modified = true;
				mHght2Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mVolume;
		/// <summary>
		/// Volume has a single unit field, VolUnit, unlike the length, width, height and weight
		/// fields, which come in two numbered pairs.
		/// </summary>
		public virtual double? Volume
		{
			get
			{
				return mVolume;
			}
			set
			{
				Modified = true;
				mVolume = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mVolUnit;
		public virtual int? VolUnit
		{
			get
			{
				return mVolUnit;
			}
			set
			{
				Modified = true;
				mVolUnit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mWeight1;
		/// <summary>
		/// Weight1 pairs with WghtUnit, which has no "1" in its name, while Weight2 pairs with
		/// Wght2Unit.
		/// </summary>
		public virtual double? Weight1
		{
			get
			{
				return mWeight1;
			}
			set
			{
				Modified = true;
				mWeight1 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mWghtUnit;
		public virtual int? WghtUnit
		{
			get
			{
				return mWghtUnit;
			}
			set
			{
				Modified = true;
				mWghtUnit = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mWeight2;
		public virtual double? Weight2
		{
			get
			{
				return mWeight2;
			}
			set
			{
				Modified = true;
				mWeight2 = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mWght2Unit;
		public virtual int? Wght2Unit
		{
			get
			{
				return mWght2Unit;
			}
			set
			{
				Modified = true;
				mWght2Unit = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(3)
		/// </summary>
		private string mIntSymbol;
		/// <summary>
		/// Holds up to 3 characters.
		/// </summary>
		public virtual string IntSymbol
		{
			get
			{
				return mIntSymbol;
			}
			set
			{
				Modified = true;
				mIntSymbol = value;
			}
		}
		
		/// <summary>
		/// Holds the custom fields of the business object
		/// </summary>
		/// <remarks>Type: Dictionary&lt;string, object&gt;</remarks>
		private System.Collections.Generic.Dictionary<string, object> mCustomFields = new System.Collections.Generic.Dictionary<string, object>();
		/// <summary>
		/// Only assigning a new dictionary sets Modified; adding, changing or removing entries
		/// through the getter leaves the flag as it was.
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
		/// All defaults come from the field initialisers, so the constructor body has nothing to
		/// set.
		/// </summary>
		public NcDoOUOMBase() : base()
		{
		}
	}
}
