using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object base class for table 'OPLN'
	/// </summary>
	public  class NcDoOPLNBase : NcDo
	{
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mListNum;
		/// <summary>
		/// Every setter here sets Modified as well, so a caller that only wants to load values also
		/// leaves the object marked as changed.
		/// </summary>
		public virtual int? ListNum
		{
			get
			{
				return mListNum;
			}
			set
			{
				Modified = true;
				mListNum = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(50)
        /// </summary>
        private string mListName;
		public virtual string ListName
		{
			get
			{
				return mListName;
			}
			set
			{
				Modified = true;
				mListName = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mBASENUM;
		public virtual int? BASENUM
		{
			get
			{
				return mBASENUM;
			}
			set
			{
				Modified = true;
				mBASENUM = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mFactor;
		/// <summary>
		/// Stored as a nullable double; nothing here sets it, so a new object holds null, not 1 or
		/// 0.
		/// </summary>
		public virtual double? Factor
		{
			get
			{
				return mFactor;
			}
			set
			{
				Modified = true;
				mFactor = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mRoundSys = (int?)0;
		/// <summary>
		/// Starts at 0 while the other int? fields start null, except GroupCode.
		/// </summary>
		public virtual int? RoundSys
		{
			get
			{
				return mRoundSys;
			}
			set
			{
				Modified = true;
				mRoundSys = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mGroupCode = (int?)1;
		/// <summary>
		/// Starts at 1, the only nonzero numeric default in this class.
		/// </summary>
		public virtual int? GroupCode
		{
			get
			{
				return mGroupCode;
			}
			set
			{
				Modified = true;
				mGroupCode = value;
			}
		}
		
		/// <summary>
		/// Data type: nvarchar(1)
		/// </summary>
		private string mDataSource = @"N";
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
		private int? mSPPCounter;
		public virtual int? SPPCounter
		{
			get
			{
				return mSPPCounter;
			}
			set
			{
				Modified = true;
				mSPPCounter = value;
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
		/// Data type: nvarchar(1)
		/// </summary>
		private string mIsGrossPrc = @"N";
		/// <summary>
		/// Starts as "N"; this is a one-character flag, not a bool, so callers compare against the
		/// stored text.
		/// </summary>
		public virtual string IsGrossPrc
		{
			get
			{
				return mIsGrossPrc;
			}
			set
			{
				Modified = true;
				mIsGrossPrc = value;
			}
		}
		
		/// <summary>
		/// Data type: int
		/// </summary>
		private int? mLogInstanc = (int?)0;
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
		/// Data type: nvarchar(1)
		/// </summary>
		private string mValidFor = @"Y";
		/// <summary>
		/// Starts as "Y", while the other one-character flags here start as "N".
		/// </summary>
		public virtual string ValidFor
		{
			get
			{
				return mValidFor;
			}
			set
			{
				Modified = true;
				mValidFor = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mValidFrom;
		/// <summary>
		/// ValidFrom and ValidTo are set on their own; nothing here checks that the start comes
		/// before the end.
		/// </summary>
		public virtual DateTime? ValidFrom
		{
			get
			{
				return mValidFrom;
			}
			set
			{
				Modified = true;
				mValidFrom = value;
			}
		}
		
		/// <summary>
		/// Data type: datetime
		/// </summary>
		private DateTime? mValidTo;
		public virtual DateTime? ValidTo
		{
			get
			{
				return mValidTo;
			}
			set
			{
				Modified = true;
				mValidTo = value;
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
        /// Data type: nvarchar(3)
        /// </summary>
        private string mPrimCurr;
		/// <summary>
		/// The three currency fields hold up to 3 characters each and all start null.
		/// </summary>
		public virtual string PrimCurr
		{
			get
			{
				return mPrimCurr;
			}
			set
			{
				Modified = true;
				mPrimCurr = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(3)
        /// </summary>
        private string mAddCurr1;
		public virtual string AddCurr1
		{
			get
			{
				return mAddCurr1;
			}
			set
			{
				Modified = true;
				mAddCurr1 = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(3)
        /// </summary>
        private string mAddCurr2;
		public virtual string AddCurr2
		{
			get
			{
				return mAddCurr2;
			}
			set
			{
				Modified = true;
				mAddCurr2 = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(1)
        /// </summary>
        private string mRoundRule = @"R";
		/// <summary>
		/// Starts as "R"; any other one-character value is stored without a check.
		/// </summary>
		public virtual string RoundRule
		{
			get
			{
				return mRoundRule;
			}
			set
			{
				Modified = true;
				mRoundRule = value;
			}
		}
		
		/// <summary>
		/// Data type: numeric
		/// </summary>
		private double? mExtAmount;
		public virtual double? ExtAmount
		{
			get
			{
				return mExtAmount;
			}
			set
			{
				Modified = true;
				mExtAmount = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(7)
        /// </summary>
        private string mRndFrmtInt;
		/// <summary>
		/// RndFrmtInt and RndFrmtDec hold up to 7 characters each and start null.
		/// </summary>
		public virtual string RndFrmtInt
		{
			get
			{
				return mRndFrmtInt;
			}
			set
			{
				Modified = true;
				mRndFrmtInt = value;
			}
		}

        /// <summary>
        /// Data type: nvarchar(7)
        /// </summary>
        private string mRndFrmtDec;
		public virtual string RndFrmtDec
		{
			get
			{
				return mRndFrmtDec;
			}
			set
			{
				Modified = true;
				mRndFrmtDec = value;
			}
		}
		
		/// <summary>
		/// Holds the custom fields of the business object
		/// </summary>
		/// <remarks>Type: Dictionary&lt;string, object&gt;</remarks>
		private System.Collections.Generic.Dictionary<string, object> mCustomFields = new System.Collections.Generic.Dictionary<string, object>();
		/// <summary>
		/// Replacing the dictionary sets Modified, but changes made through the returned instance
		/// do not.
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
		/// All defaults come from the field initialisers.
		/// </summary>
		public NcDoOPLNBase() : base()
		{
		}
	}
}
