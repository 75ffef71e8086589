/*
 * Holds one flat record of named values in nullable fields, and exposes each field through a
 * virtual property. Every setter stores its value and also sets the Modified member that NcDo
 * supplies. Field initializers give many members a starting value, mostly "Y" or "N" strings plus
 * a few integers. Because those initializers write the fields directly, a new object carries the
 * values without any setter having run. Nothing in the class validates, converts or relates one
 * value to another, and nothing clears Modified. Values that have no dedicated field go into the
 * CustomFields dictionary.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
  /// <summary>
  /// Every setter below assigns Modified = true, so NcDo or one of its ancestors must expose a
  /// writable Modified member that accepts true. This class only ever sets it to true. Whether and
  /// when it goes back to false is decided outside this class.
  /// </summary>
  public class NcDoOITMBase : NcDo
  {
    /// <summary>
    /// Fields with no initializer, such as this one, start as null. A caller reading ItemCode,
    /// ItemName or FrgnName on an object that was never filled must handle null. No property here
    /// substitutes a fallback value.
    /// </summary>
    private String mItemCode;
    private String mItemName;
    private String mFrgnName;
    /// <summary>
    /// Starts at 100 instead of null, so reading ItmsGrpCod on a new object gives 100, and HasValue
    /// is already true. Only an explicit assignment of null makes the property return null.
    /// </summary>
    private int? mItmsGrpCod = 100;
    /// <summary>
    /// Starts at -1, so this value is present from construction. A test such as CstGrpCode.HasValue
    /// cannot tell this untouched default from a value a caller assigned. Modified can't tell them
    /// apart either, because it covers the whole object, not one field.
    /// </summary>
    private int? mCstGrpCode = -1;
    /// <summary>
    /// The field and its property are spelled VatGourpSa, which differs from the purchase
    /// counterpart VatGroupPu further down. Anything that finds members by name with default
    /// case-sensitive matching must use these exact spellings.
    /// </summary>
    private String mVatGourpSa;
    private String mCodeBars;
    /// <summary>
    /// String flags like this one start at "Y" or "N" and are kept as plain strings. The setter
    /// accepts any text, including "y", "yes" or null, and stores it unchanged without checking the
    /// allowed letters.
    /// </summary>
    private String mVATLiable = "Y";
    private String mPrchseItem = "Y";
    private String mSellItem = "Y";
    private String mInvntItem = "Y";
    /// <summary>
    /// OnHand, IsCommited and OnOrder are nullable and independent. No available quantity is
    /// derived from them here, and null (never assigned) stays distinct from 0.0.
    /// </summary>
    private double? mOnHand;
    private double? mIsCommited;
    private double? mOnOrder;
    private String mIncomeAcct;
    private String mExmptIncom;
    /// <summary>
    /// MaxLevel and MinLevel are stored separately with no ordering check. For example, MinLevel =
    /// 50 with MaxLevel = 10 is kept exactly as given.
    /// </summary>
    private double? mMaxLevel;
    private String mDfltWH;
    private String mCardCode;
    private String mSuppCatNum;
    /// <summary>
    /// Starts at "N". Like the other flags, its value changes only when a caller assigns the
    /// property; nothing in this class sets it as a side effect of another assignment.
    /// </summary>
    private String mCanceled = "N";
    private String mBuyUnitMsr;
    /// <summary>
    /// NumInBuy, NumInSale and the other quantity factors accept any double, including 0 and
    /// negative numbers, and store it unchanged. Any arithmetic on them happens outside this class.
    /// </summary>
    private double? mNumInBuy;
    private double? mReorderQty;
    private double? mMinLevel;
    private double? mLstEvlPric;
    /// <summary>
    /// DateTime? values are stored exactly as assigned, with their Kind and time of day untouched.
    /// Null is the starting state for every date field in this class.
    /// </summary>
    private DateTime? mLstEvlDate;
    private double? mCustomPer;
    private int? mMnufctTime;
    private String mWholSlsTax;
    private String mRetilrTax;
    private double? mSpcialDisc;
    private int? mDscountCod;
    private String mTrackSales = "N";
    private String mSalUnitMsr;
    private double? mNumInSale;
    private double? mConsig;
    /// <summary>
    /// An int? that starts at 0. It has no link to the QryGroup1 to QryGroup64 strings: assigning
    /// one never updates the others.
    /// </summary>
    private int? mQueryGroup = 0;
    private double? mCounted;
    private double? mOpenBlnc;
    private String mEvalSystem;
    private int? mUserSign;
    /// <summary>
    /// FREE starts at "N", while the separate FREE1 field declared later has no initializer and
    /// starts null. They are two unrelated members despite the shared prefix.
    /// </summary>
    private String mFREE = "N";
    private String mPicturName;
    private String mTransfered = "N";
    private String mBlncTrnsfr = "N";
    private String mUserText;
    private String mSerialNum;
    private double? mCommisPcnt;
    private double? mCommisSum;
    private int? mCommisGrp = 0;
    /// <summary>
    /// TreeType starts at "N" and TreeQty at null. The two are not checked against each other, so a
    /// quantity can be set whatever the type string holds.
    /// </summary>
    private String mTreeType = "N";
    private double? mTreeQty;
    /// <summary>
    /// LastPurPrc, LastPurCur and LastPurDat are three independent members. Setting a price does
    /// not stamp a date or currency, so any combination of null and non-null values can coexist.
    /// </summary>
    private double? mLastPurPrc;
    private String mLastPurCur;
    private DateTime? mLastPurDat;
    private String mExitCur;
    private double? mExitPrice;
    private String mExitWH;
    private String mAssetItem = "N";
    private String mWasCounted = "N";
    private String mManSerNum = "N";
    /// <summary>
    /// From here the measurements come in pairs: a double? amount followed by an int? unit. The
    /// pairs are separate fields, so assigning SHeight1 = 2.5 leaves SHght1Unit null unless it is
    /// assigned too, and no amount is converted between units.
    /// </summary>
    private double? mSHeight1;
    private int? mSHght1Unit;
    private double? mSHeight2;
    private int? mSHght2Unit;
    private double? mSWidth1;
    private int? mSWdth1Unit;
    private double? mSWidth2;
    private int? mSWdth2Unit;
    private double? mSLength1;
    private int? mSLen1Unit;
    /// <summary>
    /// Spelled mSlength2 with a lower-case l, unlike mSLength1. Its property is Slength2 as well,
    /// so name-based lookups must use that exact casing.
    /// </summary>
    private double? mSlength2;
    private int? mSLen2Unit;
    /// <summary>
    /// SVolume is stored as given and is not computed from the length, width and height pairs.
    /// Changing SHeight1 leaves SVolume unchanged.
    /// </summary>
    private double? mSVolume;
    private int? mSVolUnit;
    private double? mSWeight1;
    private int? mSWght1Unit;
    private double? mSWeight2;
    private int? mSWght2Unit;
    /// <summary>
    /// The BHeight, BWidth, BLength, BVolume and BWeight members repeat the layout of the
    /// S-prefixed block above: amount and unit fields, all starting null and set independently.
    /// </summary>
    private double? mBHeight1;
    private int? mBHght1Unit;
    private double? mBHeight2;
    private int? mBHght2Unit;
    private double? mBWidth1;
    private int? mBWdth1Unit;
    private double? mBWidth2;
    private int? mBWdth2Unit;
    private double? mBLength1;
    private int? mBLen1Unit;
    /// <summary>
    /// Spelled mBlength2 with a lower-case l, matching its property Blength2 and differing from
    /// BLength1. Keep that spelling in any code that refers to the member by string.
    /// </summary>
    private double? mBlength2;
    private int? mBLen2Unit;
    private double? mBVolume;
    private int? mBVolUnit;
    private double? mBWeight1;
    private int? mBWght1Unit;
    private double? mBWeight2;
    private int? mBWght2Unit;
    private String mFixCurrCms;
    /// <summary>
    /// FirmCode starts at -1 rather than null, so like CstGrpCode it reports a value before
    /// anything is assigned.
    /// </summary>
    private int? mFirmCode = -1;
    private DateTime? mLstSalDate;
	    /// <summary>
	    /// QryGroup1 through QryGroup64 are sixty-four separate string fields, each starting at
	    /// "N". There is no indexer or array over them, so setting the fifth flag means assigning
	    /// QryGroup5 by name.
	    /// </summary>
	    private String mQryGroup1 = "N";
    private String mQryGroup2 = "N";
    private String mQryGroup3 = "N";
    private String mQryGroup4 = "N";
    private String mQryGroup5 = "N";
    private String mQryGroup6 = "N";
    private String mQryGroup7 = "N";
    private String mQryGroup8 = "N";
    private String mQryGroup9 = "N";
    private String mQryGroup10 = "N";
    private String mQryGroup11 = "N";
    private String mQryGroup12 = "N";
    private String mQryGroup13 = "N";
    private String mQryGroup14 = "N";
    private String mQryGroup15 = "N";
    private String mQryGroup16 = "N";
    private String mQryGroup17 = "N";
    private String mQryGroup18 = "N";
    private String mQryGroup19 = "N";
    private String mQryGroup20 = "N";
    private String mQryGroup21 = "N";
    private String mQryGroup22 = "N";
    private String mQryGroup23 = "N";
    private String mQryGroup24 = "N";
    private String mQryGroup25 = "N";
    private String mQryGroup26 = "N";
    private String mQryGroup27 = "N";
    private String mQryGroup28 = "N";
    private String mQryGroup29 = "N";
    private String mQryGroup30 = "N";
    private String mQryGroup31 = "N";
    private String mQryGroup32 = "N";
    private String mQryGroup33 = "N";
    private String mQryGroup34 = "N";
    private String mQryGroup35 = "N";
    private String mQryGroup36 = "N";
    private String mQryGroup37 = "N";
    private String mQryGroup38 = "N";
    private String mQryGroup39 = "N";
    private String mQryGroup40 = "N";
    private String mQryGroup41 = "N";
    private String mQryGroup42 = "N";
    private String mQryGroup43 = "N";
    private String mQryGroup44 = "N";
    private String mQryGroup45 = "N";
    private String mQryGroup46 = "N";
    private String mQryGroup47 = "N";
    private String mQryGroup48 = "N";
    private String mQryGroup49 = "N";
    private String mQryGroup50 = "N";
    private String mQryGroup51 = "N";
    private String mQryGroup52 = "N";
    private String mQryGroup53 = "N";
    private String mQryGroup54 = "N";
    private String mQryGroup55 = "N";
    private String mQryGroup56 = "N";
    private String mQryGroup57 = "N";
    private String mQryGroup58 = "N";
    private String mQryGroup59 = "N";
    private String mQryGroup60 = "N";
    private String mQryGroup61 = "N";
    private String mQryGroup62 = "N";
    private String mQryGroup63 = "N";
    private String mQryGroup64 = "N";
    /// <summary>
    /// CreateDate and UpdateDate start null, and nothing in the class fills them in when other
    /// properties change. Assigning ItemName, for example, leaves UpdateDate as it was.
    /// </summary>
    private DateTime? mCreateDate;
    private DateTime? mUpdateDate;
    private String mExportCode;
    /// <summary>
    /// SalFactor1 to SalFactor4 and PurFactor1 to PurFactor4 are eight independent doubles.
    /// SalFormula and PurFormula are plain strings that are stored but never evaluated against
    /// these factors here.
    /// </summary>
    private double? mSalFactor1;
    private double? mSalFactor2;
    private double? mSalFactor3;
    private double? mSalFactor4;
    private double? mPurFactor1;
    private double? mPurFactor2;
    private double? mPurFactor3;
    private double? mPurFactor4;
    private String mSalFormula;
    private String mPurFormula;
    private String mVatGroupPu;
    private double? mAvgPrice;
    private String mPurPackMsr;
    private double? mPurPackUn;
    private String mSalPackMsr;
    private double? mSalPackUn;
    private int? mSCNCounter;
    /// <summary>
    /// ManBtchNum, ManOutOnly and DataSource each start at "N". They are set one at a time with no
    /// cross-checks, so two flags that would conflict can both be stored.
    /// </summary>
    private String mManBtchNum = "N";
    private String mManOutOnly = "N";
    private String mDataSource = "N";
    /// <summary>
    /// ValidFor starts at "N", and ValidFrom and ValidTo start null. Nothing requires ValidFrom to
    /// precede ValidTo: a ValidFrom later than ValidTo is stored as given. The FrozenFor,
    /// FrozenFrom and FrozenTo trio that follows works the same way.
    /// </summary>
    private String mValidFor = "N";
    private DateTime? mValidFrom;
    private DateTime? mValidTo;
    private String mFrozenFor = "N";
    private DateTime? mFrozenFrom;
    private DateTime? mFrozenTo;
    /// <summary>
    /// BlockOut starts at "Y" while the neighbouring ValidFor and FrozenFor start at "N". A new
    /// object therefore reports different values across these three flags until callers change
    /// them.
    /// </summary>
    private String mBlockOut = "Y";
    private String mValidComm;
    private String mFrozenComm;
    /// <summary>
    /// LogInstanc starts at 0, not null. A reader checking for null to detect an unset value will
    /// find it set from the start.
    /// </summary>
    private int? mLogInstanc = 0;
    /// <summary>
    /// ObjType is a string starting at "4", not an integer. Comparisons must use the string "4"; an
    /// integer 4 would need converting first.
    /// </summary>
    private String mObjType = "4";
    private String mSWW;
    private String mDeleted = "N";
    /// <summary>
    /// DocEntry starts null. It is an ordinary settable property here, with no generation or
    /// uniqueness check in this class.
    /// </summary>
    private int? mDocEntry;
    private String mExpensAcct;
    private String mFrgnInAcct;
    private int? mShipType;
    /// <summary>
    /// GLMethod starts at "W", TaxType and WTLiable at "Y", and ItemType at "I". These
    /// single-character strings are stored and returned unchanged, with no enumeration restricting
    /// them.
    /// </summary>
    private String mGLMethod = "W";
    private String mECInAcct;
    private String mFrgnExpAcc;
    private String mECExpAcc;
    private String mTaxType = "Y";
    private String mByWh;
    private String mWTLiable = "Y";
    private String mItemType = "I";
    private String mWarrntTmpl;
    private String mBaseUnit;
    private String mCountryOrg;
    private double? mStockValue;
    private String mPhantom = "N";
    private String mIssueMthd;
    private String mFREE1;
    private double? mPricingPrc;
    /// <summary>
    /// MngMethod starts at "R", PlaningSys at "N" and PrcrmntMtd at "B". Their neighbours
    /// OrdrIntrvl, OrdrMulti, MinOrdrQty and LeadTime start null and are not checked against them.
    /// </summary>
    private String mMngMethod = "R";
    private double? mReorderPnt;
    private String mInvntryUom;
    private String mPlaningSys = "N";
    private String mPrcrmntMtd = "B";
    private int? mOrdrIntrvl;
    private double? mOrdrMulti;
    private double? mMinOrdrQty;
    private int? mLeadTime;
    private String mIndirctTax = "N";
    private String mTaxCodeAR;
    private String mTaxCodeAP;
    private String mNotifyASN;
    private String mProAssNum;
    private double? mAssblValue;
    /// <summary>
    /// OSvcCode, ISvcCode, ServiceGrp and NCMCode start at -1, as do MatGrp, ServiceCtg, ChapterID,
    /// DNFEntry, FuelCode and BeverTM below. Each of these ten reports a value on a new object,
    /// while nearby int? members such as Series and Number start null.
    /// </summary>
    private int? mOSvcCode = -1;
    private int? mISvcCode = -1;
    private int? mServiceGrp = -1;
    private int? mNCMCode = -1;
    private int? mUserSign2;
    private String mSpec;
    private String mTaxCtg;
    /// <summary>
    /// MatType starts at "1", ProductSrc at "0" and ItemClass at "2". They are digits held as
    /// strings, so "1" and the integer 1 are different values to any comparison.
    /// </summary>
    private String mMatType = "1";
    private int? mMatGrp = -1;
    private String mProductSrc = "0";
    private int? mServiceCtg = -1;
    private String mItemClass = "2";
    private int? mSeries;
    private int? mNumber;
    private String mExcisable = "N";
    private int? mChapterID = -1;
    private int? mDNFEntry = -1;
    private int? mFuelCode = -1;
    private String mBeverTblC;
    private String mBeverGrpC;
    private int? mBeverTM = -1;
    private String mAttachment;
    private int? mAtcEntry;
    private int? mToleranDay;
	/// <summary>
	/// UgpEntry and the PUoMEntry, SUoMEntry and IUoMEntry fields that follow all start null. They
	/// are independent ints, and this class never looks up or checks them against one another.
	/// </summary>
	private int? mUgpEntry;
    private int? mPUoMEntry;
    private int? mSUoMEntry;
    private int? mIUoMEntry;
    private int? mIssuePriBy;
    private String mAssetClass;
    private String mAssetGroup;
    private String mInventryNo;
    private int? mTechnician;
    private int? mEmployee;
    private int? mLocation;
    /// <summary>
    /// StatAsset, Cession, DeacAftUL and AsstStatus start at "N", and CapDate, AcqDate and RetDate
    /// start null. No date is filled in when one of these flags changes.
    /// </summary>
    private String mStatAsset = "N";
    private String mCession = "N";
    private String mDeacAftUL = "N";
    private String mAsstStatus = "N";
    private DateTime? mCapDate;
    private DateTime? mAcqDate;
    private DateTime? mRetDate;
    /// <summary>
    /// GLPickMeth starts at "A", while NoDiscount and MgrByQty start at "N".
    /// </summary>
    private String mGLPickMeth = "A";
    private String mNoDiscount = "N";
    private String mMgrByQty = "N";
    private String mAssetRmk1;
    private String mAssetRmk2;
    private double? mAssetAmnt1;
    private double? mAssetAmnt2;
    private String mDeprGroup;
    private String mAssetSerNo;
    private String mCntUnitMsr;
    private double? mNumInCnt;
    /// <summary>
    /// INUoMEntry is a separate member from IUoMEntry above; the names differ only by the letter N.
    /// Assigning one never changes the other.
    /// </summary>
    private int? mINUoMEntry;
    private String mOneBOneRec = "N";
    private String mRuleCode;
    private String mScsCode;
    private String mSpProdType;
    /// <summary>
    /// IWeight1 and IWeight2, each with its IWght unit member, follow the same amount-plus-unit
    /// pattern as the S and B blocks, with all four starting null.
    /// </summary>
    private double? mIWeight1;
    private int? mIWght1Unit;
    private double? mIWeight2;
    private int? mIWght2Unit;
    /// <summary>
    /// CompoWH starts at "B". It is the last plain field before the dictionary of extra values.
    /// </summary>
    private String mCompoWH = "B";
    /// <summary>
    /// Created eagerly, so CustomFields is non-null on a new object. It uses the default string
    /// comparer, so keys are case-sensitive and "Abc" and "abc" are separate entries. Add with an
    /// existing key throws ArgumentException, while the indexer replaces the stored value.
    /// </summary>
    private Dictionary<String, Object> mCustomFields = new Dictionary<String, Object>();

    #region "PROPERTIES"
    /// <summary>
    /// Each setter in this region assigns Modified = true before storing, and never compares old
    /// and new values. So ItemCode = ItemCode on a new object still leaves null in place and sets
    /// Modified. Because the properties are virtual, an override that does not call the base setter
    /// also skips this flag.
    /// </summary>
    public virtual String ItemCode
    {
      get { return mItemCode; }
      set { Modified = true; mItemCode = value; }
    }
    public virtual String ItemName
    {
      get { return mItemName; }
      set { Modified = true; mItemName = value; }
    }
    public virtual String FrgnName
    {
      get { return mFrgnName; }
      set { Modified = true; mFrgnName = value; }
    }
    /// <summary>
    /// Reading this on an untouched object returns the initializer value 100. Assigning 5 returns
    /// 5, and assigning null returns null, and both assignments set Modified.
    /// </summary>
    public virtual int? ItmsGrpCod
    {
      get { return mItmsGrpCod; }
      set { Modified = true; mItmsGrpCod = value; }
    }
    /// <summary>
    /// Assigning -1 here stores the same value the initializer put in, yet it still sets Modified.
    /// The setter cannot tell a real change from a repeated value.
    /// </summary>
    public virtual int? CstGrpCode
    {
      get { return mCstGrpCode; }
      set { Modified = true; mCstGrpCode = value; }
    }
    public virtual String VatGourpSa
    {
      get { return mVatGourpSa; }
      set { Modified = true; mVatGourpSa = value; }
    }
    public virtual String CodeBars
    {
      get { return mCodeBars; }
      set { Modified = true; mCodeBars = value; }
    }
    /// <summary>
    /// Assigning "y" stores "y" and returns "y", not "Y". No case folding or trimming is done on
    /// any string property in this class.
    /// </summary>
    public virtual String VATLiable
    {
      get { return mVATLiable; }
      set { Modified = true; mVATLiable = value; }
    }
    public virtual String PrchseItem
    {
      get { return mPrchseItem; }
      set { Modified = true; mPrchseItem = value; }
    }
    public virtual String SellItem
    {
      get { return mSellItem; }
      set { Modified = true; mSellItem = value; }
    }
    public virtual String InvntItem
    {
      get { return mInvntItem; }
      set { Modified = true; mInvntItem = value; }
    }
    /// <summary>
    /// OnHand returns exactly what was last assigned. For example, setting OnHand = 10 and
    /// IsCommited = 4 leaves both as given, and no third value like 6 is computed or stored.
    /// </summary>
    public virtual double? OnHand
    {
      get { return mOnHand; }
      set { Modified = true; mOnHand = value; }
    }
    public virtual double? IsCommited
    {
      get { return mIsCommited; }
      set { Modified = true; mIsCommited = value; }
    }
    public virtual double? OnOrder
    {
      get { return mOnOrder; }
      set { Modified = true; mOnOrder = value; }
    }
    public virtual String IncomeAcct
    {
      get { return mIncomeAcct; }
      set { Modified = true; mIncomeAcct = value; }
    }
    public virtual String ExmptIncom
    {
      get { return mExmptIncom; }
      set { Modified = true; mExmptIncom = value; }
    }
    /// <summary>
    /// Assigning MaxLevel never clamps or rejects MinLevel, and the reverse also holds.
    /// </summary>
    public virtual double? MaxLevel
    {
      get { return mMaxLevel; }
      set { Modified = true; mMaxLevel = value; }
    }
    public virtual String DfltWH
    {
      get { return mDfltWH; }
      set { Modified = true; mDfltWH = value; }
    }
    public virtual String CardCode
    {
      get { return mCardCode; }
      set { Modified = true; mCardCode = value; }
    }
    public virtual String SuppCatNum
    {
      get { return mSuppCatNum; }
      set { Modified = true; mSuppCatNum = value; }
    }
    public virtual String Canceled
    {
      get { return mCanceled; }
      set { Modified = true; mCanceled = value; }
    }
    public virtual String BuyUnitMsr
    {
      get { return mBuyUnitMsr; }
      set { Modified = true; mBuyUnitMsr = value; }
    }
    /// <summary>
    /// Assigning 0 is accepted and stored as 0.0. Any division by this factor is done outside this
    /// class and must deal with zero there.
    /// </summary>
    public virtual double? NumInBuy
    {
      get { return mNumInBuy; }
      set { Modified = true; mNumInBuy = value; }
    }
    public virtual double? ReorderQty
    {
      get { return mReorderQty; }
      set { Modified = true; mReorderQty = value; }
    }
    public virtual double? MinLevel
    {
      get { return mMinLevel; }
      set { Modified = true; mMinLevel = value; }
    }
    public virtual double? LstEvlPric
    {
      get { return mLstEvlPric; }
      set { Modified = true; mLstEvlPric = value; }
    }
    public virtual DateTime? LstEvlDate
    {
      get { return mLstEvlDate; }
      set { Modified = true; mLstEvlDate = value; }
    }
    public virtual double? CustomPer
    {
      get { return mCustomPer; }
      set { Modified = true; mCustomPer = value; }
    }
    public virtual int? MnufctTime
    {
      get { return mMnufctTime; }
      set { Modified = true; mMnufctTime = value; }
    }
    public virtual String WholSlsTax
    {
      get { return mWholSlsTax; }
      set { Modified = true; mWholSlsTax = value; }
    }
    public virtual String RetilrTax
    {
      get { return mRetilrTax; }
      set { Modified = true; mRetilrTax = value; }
    }
    public virtual double? SpcialDisc
    {
      get { return mSpcialDisc; }
      set { Modified = true; mSpcialDisc = value; }
    }
    public virtual int? DscountCod
    {
      get { return mDscountCod; }
      set { Modified = true; mDscountCod = value; }
    }
    public virtual String TrackSales
    {
      get { return mTrackSales; }
      set { Modified = true; mTrackSales = value; }
    }
    public virtual String SalUnitMsr
    {
      get { return mSalUnitMsr; }
      set { Modified = true; mSalUnitMsr = value; }
    }
    public virtual double? NumInSale
    {
      get { return mNumInSale; }
      set { Modified = true; mNumInSale = value; }
    }
    public virtual double? Consig
    {
      get { return mConsig; }
      set { Modified = true; mConsig = value; }
    }
    /// <summary>
    /// Assigning QueryGroup = 3 leaves QryGroup3 at its own value. The int and the sixty-four
    /// string flags have no mapping between them here.
    /// </summary>
    public virtual int? QueryGroup
    {
      get { return mQueryGroup; }
      set { Modified = true; mQueryGroup = value; }
    }
    public virtual double? Counted
    {
      get { return mCounted; }
      set { Modified = true; mCounted = value; }
    }
    public virtual double? OpenBlnc
    {
      get { return mOpenBlnc; }
      set { Modified = true; mOpenBlnc = value; }
    }
    public virtual String EvalSystem
    {
      get { return mEvalSystem; }
      set { Modified = true; mEvalSystem = value; }
    }
    public virtual int? UserSign
    {
      get { return mUserSign; }
      set { Modified = true; mUserSign = value; }
    }
    /// <summary>
    /// FREE and FREE1 are separate properties with separate fields. On a new object FREE returns
    /// "N" and FREE1 returns null.
    /// </summary>
    public virtual String FREE
    {
      get { return mFREE; }
      set { Modified = true; mFREE = value; }
    }
    public virtual String PicturName
    {
      get { return mPicturName; }
      set { Modified = true; mPicturName = value; }
    }
    public virtual String Transfered
    {
      get { return mTransfered; }
      set { Modified = true; mTransfered = value; }
    }
    public virtual String BlncTrnsfr
    {
      get { return mBlncTrnsfr; }
      set { Modified = true; mBlncTrnsfr = value; }
    }
    public virtual String UserText
    {
      get { return mUserText; }
      set { Modified = true; mUserText = value; }
    }
    public virtual String SerialNum
    {
      get { return mSerialNum; }
      set { Modified = true; mSerialNum = value; }
    }
    public virtual double? CommisPcnt
    {
      get { return mCommisPcnt; }
      set { Modified = true; mCommisPcnt = value; }
    }
    public virtual double? CommisSum
    {
      get { return mCommisSum; }
      set { Modified = true; mCommisSum = value; }
    }
    public virtual int? CommisGrp
    {
      get { return mCommisGrp; }
      set { Modified = true; mCommisGrp = value; }
    }
    public virtual String TreeType
    {
      get { return mTreeType; }
      set { Modified = true; mTreeType = value; }
    }
    public virtual double? TreeQty
    {
      get { return mTreeQty; }
      set { Modified = true; mTreeQty = value; }
    }
    public virtual double? LastPurPrc
    {
      get { return mLastPurPrc; }
      set { Modified = true; mLastPurPrc = value; }
    }
    public virtual String LastPurCur
    {
      get { return mLastPurCur; }
      set { Modified = true; mLastPurCur = value; }
    }
    public virtual DateTime? LastPurDat
    {
      get { return mLastPurDat; }
      set { Modified = true; mLastPurDat = value; }
    }
    public virtual String ExitCur
    {
      get { return mExitCur; }
      set { Modified = true; mExitCur = value; }
    }
    public virtual double? ExitPrice
    {
      get { return mExitPrice; }
      set { Modified = true; mExitPrice = value; }
    }
    public virtual String ExitWH
    {
      get { return mExitWH; }
      set { Modified = true; mExitWH = value; }
    }
    public virtual String AssetItem
    {
      get { return mAssetItem; }
      set { Modified = true; mAssetItem = value; }
    }
    public virtual String WasCounted
    {
      get { return mWasCounted; }
      set { Modified = true; mWasCounted = value; }
    }
    public virtual String ManSerNum
    {
      get { return mManSerNum; }
      set { Modified = true; mManSerNum = value; }
    }
    /// <summary>
    /// Assigning SHeight1 does not touch SHght1Unit. Callers that supply an amount also need to
    /// assign its unit, or the unit stays null.
    /// </summary>
    public virtual double? SHeight1
    {
      get { return mSHeight1; }
      set { Modified = true; mSHeight1 = value; }
    }
    public virtual int? SHght1Unit
    {
      get { return mSHght1Unit; }
      set { Modified = true; mSHght1Unit = value; }
    }
    public virtual double? SHeight2
    {
      get { return mSHeight2; }
      set { Modified = true; mSHeight2 = value; }
    }
    public virtual int? SHght2Unit
    {
      get { return mSHght2Unit; }
      set { Modified = true; mSHght2Unit = value; }
    }
    public virtual double? SWidth1
    {
      get { return mSWidth1; }
      set { Modified = true; mSWidth1 = value; }
    }
    public virtual int? SWdth1Unit
    {
      get { return mSWdth1Unit; }
      set { Modified = true; mSWdth1Unit = value; }
    }
    public virtual double? SWidth2
    {
      get { return mSWidth2; }
      set { Modified = true; mSWidth2 = value; }
    }
    public virtual int? SWdth2Unit
    {
      get { return mSWdth2Unit; }
      set { Modified = true; mSWdth2Unit = value; }
    }
    public virtual double? SLength1
    {
      get { return mSLength1; }
      set { Modified = true; mSLength1 = value; }
    }
    public virtual int? SLen1Unit
    {
      get { return mSLen1Unit; }
      set { Modified = true; mSLen1Unit = value; }
    }
    /// <summary>
    /// Name-based access must use Slength2 with this casing. The neighbouring SLength1 has an
    /// upper-case L, so a pattern built from one name will not match the other.
    /// </summary>
    public virtual double? Slength2
    {
      get { return mSlength2; }
      set { Modified = true; mSlength2 = value; }
    }
    public virtual int? SLen2Unit
    {
      get { return mSLen2Unit; }
      set { Modified = true; mSLen2Unit = value; }
    }
    public virtual double? SVolume
    {
      get { return mSVolume; }
      set { Modified = true; mSVolume = value; }
    }
    public virtual int? SVolUnit
    {
      get { return mSVolUnit; }
      set { Modified = true; mSVolUnit = value; }
    }
    public virtual double? SWeight1
    {
      get { return mSWeight1; }
      set { Modified = true; mSWeight1 = value; }
    }
    public virtual int? SWght1Unit
    {
      get { return mSWght1Unit; }
      set { Modified = true; mSWght1Unit = value; }
    }
    public virtual double? SWeight2
    {
      get { return mSWeight2; }
      set { Modified = true; mSWeight2 = value; }
    }
    public virtual int? SWght2Unit
    {
      get { return mSWght2Unit; }
      set { Modified = true; mSWght2Unit = value; }
    }
    public virtual double? BHeight1
    {
      get { return mBHeight1; }
      set { Modified = true; mBHeight1 = value; }
    }
    public virtual int? BHght1Unit
    {
      get { return mBHght1Unit; }
      set { Modified = true; mBHght1Unit = value; }
    }
    public virtual double? BHeight2
    {
      get { return mBHeight2; }
      set { Modified = true; mBHeight2 = value; }
    }
    public virtual int? BHght2Unit
    {
      get { return mBHght2Unit; }
      set { Modified = true; mBHght2Unit = value; }
    }
    public virtual double? BWidth1
    {
      get { return mBWidth1; }
      set { Modified = true; mBWidth1 = value; }
    }
    public virtual int? BWdth1Unit
    {
      get { return mBWdth1Unit; }
      set { Modified = true; mBWdth1Unit = value; }
    }
    public virtual double? BWidth2
    {
      get { return mBWidth2; }
      set { Modified = true; mBWidth2 = value; }
    }
    public virtual int? BWdth2Unit
    {
      get { return mBWdth2Unit; }
      set { Modified = true; mBWdth2Unit = value; }
    }
    public virtual double? BLength1
    {
      get { return mBLength1; }
      set { Modified = true; mBLength1 = value; }
    }
    public virtual int? BLen1Unit
    {
      get { return mBLen1Unit; }
      set { Modified = true; mBLen1Unit = value; }
    }
    /// <summary>
    /// Blength2 follows the same lower-case spelling as Slength2.
    /// </summary>
    public virtual double? Blength2
    {
      get { return mBlength2; }
      set { Modified = true; mBlength2 = value; }
    }
    public virtual int? BLen2Unit
    {
      get { return mBLen2Unit; }
      set { Modified = true; mBLen2Unit = value; }
    }
    public virtual double? BVolume
    {
      get { return mBVolume; }
      set { Modified = true; mBVolume = value; }
    }
    public virtual int? BVolUnit
    {
      get { return mBVolUnit; }
      set { Modified = true; mBVolUnit = value; }
    }
    public virtual double? BWeight1
    {
      get { return mBWeight1; }
      set { Modified = true; mBWeight1 = value; }
    }
    public virtual int? BWght1Unit
    {
      get { return mBWght1Unit; }
      set { Modified = true; mBWght1Unit = value; }
    }
    public virtual double? BWeight2
    {
      get { return mBWeight2; }
      set { Modified = true; mBWeight2 = value; }
    }
    public virtual int? BWght2Unit
    {
      get { return mBWght2Unit; }
      set { Modified = true; mBWght2Unit = value; }
    }
    public virtual String FixCurrCms
    {
      get { return mFixCurrCms; }
      set { Modified = true; mFixCurrCms = value; }
    }
    public virtual int? FirmCode
    {
      get { return mFirmCode; }
      set { Modified = true; mFirmCode = value; }
    }
    public virtual DateTime? LstSalDate
    {
      get { return mLstSalDate; }
      set { Modified = true; mLstSalDate = value; }
    }
    /// <summary>
    /// Each QryGroup property reads and writes only its own field. So setting QryGroup1 to "Y"
    /// leaves QryGroup2 through QryGroup64 unchanged, and still sets Modified for the whole object.
    /// </summary>
    public virtual String QryGroup1
    {
      get { return mQryGroup1; }
      set { Modified = true; mQryGroup1 = value; }
    }
    public virtual String QryGroup2
    {
      get { return mQryGroup2; }
      set { Modified = true; mQryGroup2 = value; }
    }
    public virtual String QryGroup3
    {
      get { return mQryGroup3; }
      set { Modified = true; mQryGroup3 = value; }
    }
    public virtual String QryGroup4
    {
      get { return mQryGroup4; }
      set { Modified = true; mQryGroup4 = value; }
    }
    public virtual String QryGroup5
    {
      get { return mQryGroup5; }
      set { Modified = true; mQryGroup5 = value; }
    }
    public virtual String QryGroup6
    {
      get { return mQryGroup6; }
      set { Modified = true; mQryGroup6 = value; }
    }
    public virtual String QryGroup7
    {
      get { return mQryGroup7; }
      set { Modified = true; mQryGroup7 = value; }
    }
    public virtual String QryGroup8
    {
      get { return mQryGroup8; }
      set { Modified = true; mQryGroup8 = value; }
    }
    public virtual String QryGroup9
    {
      get { return mQryGroup9; }
      set { Modified = true; mQryGroup9 = value; }
    }
    public virtual String QryGroup10
    {
      get { return mQryGroup10; }
      set { Modified = true; mQryGroup10 = value; }
    }
    public virtual String QryGroup11
    {
      get { return mQryGroup11; }
      set { Modified = true; mQryGroup11 = value; }
    }
    public virtual String QryGroup12
    {
      get { return mQryGroup12; }
      set { Modified = true; mQryGroup12 = value; }
    }
    public virtual String QryGroup13
    {
      get { return mQryGroup13; }
      set { Modified = true; mQryGroup13 = value; }
    }
    public virtual String QryGroup14
    {
      get { return mQryGroup14; }
      set { Modified = true; mQryGroup14 = value; }
    }
    public virtual String QryGroup15
    {
      get { return mQryGroup15; }
      set { Modified = true; mQryGroup15 = value; }
    }
    public virtual String QryGroup16
    {
      get { return mQryGroup16; }
      set { Modified = true; mQryGroup16 = value; }
    }
    public virtual String QryGroup17
    {
      get { return mQryGroup17; }
      set { Modified = true; mQryGroup17 = value; }
    }
    public virtual String QryGroup18
    {
      get { return mQryGroup18; }
      set { Modified = true; mQryGroup18 = value; }
    }
    public virtual String QryGroup19
    {
      get { return mQryGroup19; }
      set { Modified = true; mQryGroup19 = value; }
    }
    public virtual String QryGroup20
    {
      get { return mQryGroup20; }
      set { Modified = true; mQryGroup20 = value; }
    }
    public virtual String QryGroup21
    {
      get { return mQryGroup21; }
      set { Modified = true; mQryGroup21 = value; }
    }
    public virtual String QryGroup22
    {
      get { return mQryGroup22; }
      set { Modified = true; mQryGroup22 = value; }
    }
    public virtual String QryGroup23
    {
      get { return mQryGroup23; }
      set { Modified = true; mQryGroup23 = value; }
    }
    public virtual String QryGroup24
    {
      get { return mQryGroup24; }
      set { Modified = true; mQryGroup24 = value; }
    }
    public virtual String QryGroup25
    {
      get { return mQryGroup25; }
      set { Modified = true; mQryGroup25 = value; }
    }
    public virtual String QryGroup26
    {
      get { return mQryGroup26; }
      set { Modified = true; mQryGroup26 = value; }
    }
    public virtual String QryGroup27
    {
      get { return mQryGroup27; }
      set { Modified = true; mQryGroup27 = value; }
    }
    public virtual String QryGroup28
    {
      get { return mQryGroup28; }
      set { Modified = true; mQryGroup28 = value; }
    }
    public virtual String QryGroup29
    {
      get { return mQryGroup29; }
      set { Modified = true; mQryGroup29 = value; }
    }
    public virtual String QryGroup30
    {
      get { return mQryGroup30; }
      set { Modified = true; mQryGroup30 = value; }
    }
    public virtual String QryGroup31
    {
      get { return mQryGroup31; }
      set { Modified = true; mQryGroup31 = value; }
    }
    public virtual String QryGroup32
    {
      get { return mQryGroup32; }
      set { Modified = true; mQryGroup32 = value; }
    }
    public virtual String QryGroup33
    {
      get { return mQryGroup33; }
      set { Modified = true; mQryGroup33 = value; }
    }
    public virtual String QryGroup34
    {
      get { return mQryGroup34; }
      set { Modified = true; mQryGroup34 = value; }
    }
    public virtual String QryGroup35
    {
      get { return mQryGroup35; }
      set { Modified = true; mQryGroup35 = value; }
    }
    public virtual String QryGroup36
    {
      get { return mQryGroup36; }
      set { Modified = true; mQryGroup36 = value; }
    }
    public virtual String QryGroup37
    {
      get { return mQryGroup37; }
      set { Modified = true; mQryGroup37 = value; }
    }
    public virtual String QryGroup38
    {
      get { return mQryGroup38; }
      set { Modified = true; mQryGroup38 = value; }
    }
    public virtual String QryGroup39
    {
      get { return mQryGroup39; }
      set { Modified = true; mQryGroup39 = value; }
    }
    public virtual String QryGroup40
    {
      get { return mQryGroup40; }
      set { Modified = true; mQryGroup40 = value; }
    }
    public virtual String QryGroup41
    {
      get { return mQryGroup41; }
      set { Modified = true; mQryGroup41 = value; }
    }
    public virtual String QryGroup42
    {
      get { return mQryGroup42; }
      set { Modified = true; mQryGroup42 = value; }
    }
    public virtual String QryGroup43
    {
      get { return mQryGroup43; }
      set { Modified = true; mQryGroup43 = value; }
    }
    public virtual String QryGroup44
    {
      get { return mQryGroup44; }
      set { Modified = true; mQryGroup44 = value; }
    }
    public virtual String QryGroup45
    {
      get { return mQryGroup45; }
      set { Modified = true; mQryGroup45 = value; }
    }
    public virtual String QryGroup46
    {
      get { return mQryGroup46; }
      set { Modified = true; mQryGroup46 = value; }
    }
    public virtual String QryGroup47
    {
      get { return mQryGroup47; }
      set { Modified = true; mQryGroup47 = value; }
    }
    public virtual String QryGroup48
    {
      get { return mQryGroup48; }
      set { Modified = true; mQryGroup48 = value; }
    }
    public virtual String QryGroup49
    {
      get { return mQryGroup49; }
      set { Modified = true; mQryGroup49 = value; }
    }
    public virtual String QryGroup50
    {
      get { return mQryGroup50; }
      set { Modified = true; mQryGroup50 = value; }
    }
    public virtual String QryGroup51
    {
      get { return mQryGroup51; }
      set { Modified = true; mQryGroup51 = value; }
    }
    public virtual String QryGroup52
    {
      get { return mQryGroup52; }
      set { Modified = true; mQryGroup52 = value; }
    }
    public virtual String QryGroup53
    {
      get { return mQryGroup53; }
      set { Modified = true; mQryGroup53 = value; }
    }
    public virtual String QryGroup54
    {
      get { return mQryGroup54; }
      set { Modified = true; mQryGroup54 = value; }
    }
    public virtual String QryGroup55
    {
      get { return mQryGroup55; }
      set { Modified = true; mQryGroup55 = value; }
    }
    public virtual String QryGroup56
    {
      get { return mQryGroup56; }
      set { Modified = true; mQryGroup56 = value; }
    }
    public virtual String QryGroup57
    {
      get { return mQryGroup57; }
      set { Modified = true; mQryGroup57 = value; }
    }
    public virtual String QryGroup58
    {
      get { return mQryGroup58; }
      set { Modified = true; mQryGroup58 = value; }
    }
    public virtual String QryGroup59
    {
      get { return mQryGroup59; }
      set { Modified = true; mQryGroup59 = value; }
    }
    public virtual String QryGroup60
    {
      get { return mQryGroup60; }
      set { Modified = true; mQryGroup60 = value; }
    }
    public virtual String QryGroup61
    {
      get { return mQryGroup61; }
      set { Modified = true; mQryGroup61 = value; }
    }
    public virtual String QryGroup62
    {
      get { return mQryGroup62; }
      set { Modified = true; mQryGroup62 = value; }
    }
    public virtual String QryGroup63
    {
      get { return mQryGroup63; }
      set { Modified = true; mQryGroup63 = value; }
    }
    public virtual String QryGroup64
    {
      get { return mQryGroup64; }
      set { Modified = true; mQryGroup64 = value; }
    }
    /// <summary>
    /// Neither CreateDate nor UpdateDate is maintained automatically. A value appears only when a
    /// caller assigns one, and reading before that returns null.
    /// </summary>
    public virtual DateTime? CreateDate
    {
      get { return mCreateDate; }
      set { Modified = true; mCreateDate = value; }
    }
    public virtual DateTime? UpdateDate
    {
      get { return mUpdateDate; }
      set { Modified = true; mUpdateDate = value; }
    }
    public virtual String ExportCode
    {
      get { return mExportCode; }
      set { Modified = true; mExportCode = value; }
    }
    public virtual double? SalFactor1
    {
      get { return mSalFactor1; }
      set { Modified = true; mSalFactor1 = value; }
    }
    public virtual double? SalFactor2
    {
      get { return mSalFactor2; }
      set { Modified = true; mSalFactor2 = value; }
    }
    public virtual double? SalFactor3
    {
      get { return mSalFactor3; }
      set { Modified = true; mSalFactor3 = value; }
    }
    public virtual double? SalFactor4
    {
      get { return mSalFactor4; }
      set { Modified = true; mSalFactor4 = value; }
    }
    public virtual double? PurFactor1
    {
      get { return mPurFactor1; }
      set { Modified = true; mPurFactor1 = value; }
    }
    public virtual double? PurFactor2
    {
      get { return mPurFactor2; }
      set { Modified = true; mPurFactor2 = value; }
    }
    public virtual double? PurFactor3
    {
      get { return mPurFactor3; }
      set { Modified = true; mPurFactor3 = value; }
    }
    public virtual double? PurFactor4
    {
      get { return mPurFactor4; }
      set { Modified = true; mPurFactor4 = value; }
    }
    /// <summary>
    /// SalFormula is stored as text only. Changing SalFactor1 to SalFactor4 does not re-run it, and
    /// setting it does not recompute those factors.
    /// </summary>
    public virtual String SalFormula
    {
      get { return mSalFormula; }
      set { Modified = true; mSalFormula = value; }
    }
    public virtual String PurFormula
    {
      get { return mPurFormula; }
      set { Modified = true; mPurFormula = value; }
    }
    public virtual String VatGroupPu
    {
      get { return mVatGroupPu; }
      set { Modified = true; mVatGroupPu = value; }
    }
    public virtual double? AvgPrice
    {
      get { return mAvgPrice; }
      set { Modified = true; mAvgPrice = value; }
    }
    public virtual String PurPackMsr
    {
      get { return mPurPackMsr; }
      set { Modified = true; mPurPackMsr = value; }
    }
    public virtual double? PurPackUn
    {
      get { return mPurPackUn; }
      set { Modified = true; mPurPackUn = value; }
    }
    public virtual String SalPackMsr
    {
      get { return mSalPackMsr; }
      set { Modified = true; mSalPackMsr = value; }
    }
    public virtual double? SalPackUn
    {
      get { return mSalPackUn; }
      set { Modified = true; mSalPackUn = value; }
    }
    public virtual int? SCNCounter
    {
      get { return mSCNCounter; }
      set { Modified = true; mSCNCounter = value; }
    }
    public virtual String ManBtchNum
    {
      get { return mManBtchNum; }
      set { Modified = true; mManBtchNum = value; }
    }
    public virtual String ManOutOnly
    {
      get { return mManOutOnly; }
      set { Modified = true; mManOutOnly = value; }
    }
    public virtual String DataSource
    {
      get { return mDataSource; }
      set { Modified = true; mDataSource = value; }
    }
    /// <summary>
    /// ValidFor, ValidFrom and ValidTo are set one by one in any order. An object can end up with
    /// ValidFor "Y" and both dates null, because no setter looks at the other two.
    /// </summary>
    public virtual String ValidFor
    {
      get { return mValidFor; }
      set { Modified = true; mValidFor = value; }
    }
    public virtual DateTime? ValidFrom
    {
      get { return mValidFrom; }
      set { Modified = true; mValidFrom = value; }
    }
    public virtual DateTime? ValidTo
    {
      get { return mValidTo; }
      set { Modified = true; mValidTo = value; }
    }
    public virtual String FrozenFor
    {
      get { return mFrozenFor; }
      set { Modified = true; mFrozenFor = value; }
    }
    public virtual DateTime? FrozenFrom
    {
      get { return mFrozenFrom; }
      set { Modified = true; mFrozenFrom = value; }
    }
    public virtual DateTime? FrozenTo
    {
      get { return mFrozenTo; }
      set { Modified = true; mFrozenTo = value; }
    }
    public virtual String BlockOut
    {
      get { return mBlockOut; }
      set { Modified = true; mBlockOut = value; }
    }
    public virtual String ValidComm
    {
      get { return mValidComm; }
      set { Modified = true; mValidComm = value; }
    }
    public virtual String FrozenComm
    {
      get { return mFrozenComm; }
      set { Modified = true; mFrozenComm = value; }
    }
    /// <summary>
    /// Starts at 0, so LogInstanc.HasValue is true on a new object. Setting it back to 0 still sets
    /// Modified.
    /// </summary>
    public virtual int? LogInstanc
    {
      get { return mLogInstanc; }
      set { Modified = true; mLogInstanc = value; }
    }
    /// <summary>
    /// Returns the string "4" until reassigned. Code comparing it with ObjType == "4" works, while
    /// comparing the result of int.Parse needs the string to hold digits.
    /// </summary>
    public virtual String ObjType
    {
      get { return mObjType; }
      set { Modified = true; mObjType = value; }
    }
    public virtual String SWW
    {
      get { return mSWW; }
      set { Modified = true; mSWW = value; }
    }
    public virtual String Deleted
    {
      get { return mDeleted; }
      set { Modified = true; mDeleted = value; }
    }
    /// <summary>
    /// DocEntry is null until assigned. Nothing here reserves or reuses a number, so duplicates
    /// across objects are not detected.
    /// </summary>
    public virtual int? DocEntry
    {
      get { return mDocEntry; }
      set { Modified = true; mDocEntry = value; }
    }
    public virtual String ExpensAcct
    {
      get { return mExpensAcct; }
      set { Modified = true; mExpensAcct = value; }
    }
    public virtual String FrgnInAcct
    {
      get { return mFrgnInAcct; }
      set { Modified = true; mFrgnInAcct = value; }
    }
    public virtual int? ShipType
    {
      get { return mShipType; }
      set { Modified = true; mShipType = value; }
    }
    public virtual String GLMethod
    {
      get { return mGLMethod; }
      set { Modified = true; mGLMethod = value; }
    }
    public virtual String ECInAcct
    {
      get { return mECInAcct; }
      set { Modified = true; mECInAcct = value; }
    }
    public virtual String FrgnExpAcc
    {
      get { return mFrgnExpAcc; }
      set { Modified = true; mFrgnExpAcc = value; }
    }
    public virtual String ECExpAcc
    {
      get { return mECExpAcc; }
      set { Modified = true; mECExpAcc = value; }
    }
    public virtual String TaxType
    {
      get { return mTaxType; }
      set { Modified = true; mTaxType = value; }
    }
    public virtual String ByWh
    {
      get { return mByWh; }
      set { Modified = true; mByWh = value; }
    }
    public virtual String WTLiable
    {
      get { return mWTLiable; }
      set { Modified = true; mWTLiable = value; }
    }
    /// <summary>
    /// Returns "I" on a new object. Any other single-letter or longer string is accepted unchanged.
    /// </summary>
    public virtual String ItemType
    {
      get { return mItemType; }
      set { Modified = true; mItemType = value; }
    }
    public virtual String WarrntTmpl
    {
      get { return mWarrntTmpl; }
      set { Modified = true; mWarrntTmpl = value; }
    }
    public virtual String BaseUnit
    {
      get { return mBaseUnit; }
      set { Modified = true; mBaseUnit = value; }
    }
    public virtual String CountryOrg
    {
      get { return mCountryOrg; }
      set { Modified = true; mCountryOrg = value; }
    }
    public virtual double? StockValue
    {
      get { return mStockValue; }
      set { Modified = true; mStockValue = value; }
    }
    public virtual String Phantom
    {
      get { return mPhantom; }
      set { Modified = true; mPhantom = value; }
    }
    public virtual String IssueMthd
    {
      get { return mIssueMthd; }
      set { Modified = true; mIssueMthd = value; }
    }
    public virtual String FREE1
    {
      get { return mFREE1; }
      set { Modified = true; mFREE1 = value; }
    }
    public virtual double? PricingPrc
    {
      get { return mPricingPrc; }
      set { Modified = true; mPricingPrc = value; }
    }
    public virtual String MngMethod
    {
      get { return mMngMethod; }
      set { Modified = true; mMngMethod = value; }
    }
    public virtual double? ReorderPnt
    {
      get { return mReorderPnt; }
      set { Modified = true; mReorderPnt = value; }
    }
    public virtual String InvntryUom
    {
      get { return mInvntryUom; }
      set { Modified = true; mInvntryUom = value; }
    }
    public virtual String PlaningSys
    {
      get { return mPlaningSys; }
      set { Modified = true; mPlaningSys = value; }
    }
    public virtual String PrcrmntMtd
    {
      get { return mPrcrmntMtd; }
      set { Modified = true; mPrcrmntMtd = value; }
    }
    public virtual int? OrdrIntrvl
    {
      get { return mOrdrIntrvl; }
      set { Modified = true; mOrdrIntrvl = value; }
    }
    public virtual double? OrdrMulti
    {
      get { return mOrdrMulti; }
      set { Modified = true; mOrdrMulti = value; }
    }
    public virtual double? MinOrdrQty
    {
      get { return mMinOrdrQty; }
      set { Modified = true; mMinOrdrQty = value; }
    }
    public virtual int? LeadTime
    {
      get { return mLeadTime; }
      set { Modified = true; mLeadTime = value; }
    }
    public virtual String IndirctTax
    {
      get { return mIndirctTax; }
      set { Modified = true; mIndirctTax = value; }
    }
    public virtual String TaxCodeAR
    {
      get { return mTaxCodeAR; }
      set { Modified = true; mTaxCodeAR = value; }
    }
    public virtual String TaxCodeAP
    {
      get { return mTaxCodeAP; }
      set { Modified = true; mTaxCodeAP = value; }
    }
    /// <summary>
    /// Returns -1 on a new object, as do ISvcCode, ServiceGrp and NCMCode. Only assigning null
    /// makes these return null.
    /// </summary>
    public virtual int? OSvcCode
    {
      get { return mOSvcCode; }
      set { Modified = true; mOSvcCode = value; }
    }
    public virtual int? ISvcCode
    {
      get { return mISvcCode; }
      set { Modified = true; mISvcCode = value; }
    }
    public virtual int? ServiceGrp
    {
      get { return mServiceGrp; }
      set { Modified = true; mServiceGrp = value; }
    }
    public virtual int? NCMCode
    {
      get { return mNCMCode; }
      set { Modified = true; mNCMCode = value; }
    }
    public virtual String MatType
    {
      get { return mMatType; }
      set { Modified = true; mMatType = value; }
    }
    public virtual int? MatGrp
    {
      get { return mMatGrp; }
      set { Modified = true; mMatGrp = value; }
    }
    public virtual String ProductSrc
    {
      get { return mProductSrc; }
      set { Modified = true; mProductSrc = value; }
    }
    public virtual int? ServiceCtg
    {
      get { return mServiceCtg; }
      set { Modified = true; mServiceCtg = value; }
    }
    public virtual String ItemClass
    {
      get { return mItemClass; }
      set { Modified = true; mItemClass = value; }
    }
    public virtual String Excisable
    {
      get { return mExcisable; }
      set { Modified = true; mExcisable = value; }
    }
    public virtual int? ChapterID
    {
      get { return mChapterID; }
      set { Modified = true; mChapterID = value; }
    }
    public virtual String NotifyASN
    {
      get { return mNotifyASN; }
      set { Modified = true; mNotifyASN = value; }
    }
    public virtual String ProAssNum
    {
      get { return mProAssNum; }
      set { Modified = true; mProAssNum = value; }
    }
    public virtual double? AssblValue
    {
      get { return mAssblValue; }
      set { Modified = true; mAssblValue = value; }
    }
    public virtual int? DNFEntry
    {
      get { return mDNFEntry; }
      set { Modified = true; mDNFEntry = value; }
    }
    public virtual int? UserSign2
    {
      get { return mUserSign2; }
      set { Modified = true; mUserSign2 = value; }
    }
    public virtual String Spec
    {
      get { return mSpec; }
      set { Modified = true; mSpec = value; }
    }
    public virtual String TaxCtg
    {
      get { return mTaxCtg; }
      set { Modified = true; mTaxCtg = value; }
    }
    /// <summary>
    /// Series and Number start null and are independent. Setting Series does not produce or check a
    /// Number.
    /// </summary>
    public virtual int? Series
    {
      get { return mSeries; }
      set { Modified = true; mSeries = value; }
    }
    public virtual int? Number
    {
      get { return mNumber; }
      set { Modified = true; mNumber = value; }
    }
    public virtual int? FuelCode
    {
      get { return mFuelCode; }
      set { Modified = true; mFuelCode = value; }
    }
    public virtual String BeverTblC
    {
      get { return mBeverTblC; }
      set { Modified = true; mBeverTblC = value; }
    }
    public virtual String BeverGrpC
    {
      get { return mBeverGrpC; }
      set { Modified = true; mBeverGrpC = value; }
    }
    public virtual int? BeverTM
    {
      get { return mBeverTM; }
      set { Modified = true; mBeverTM = value; }
    }
    public virtual String Attachment
    {
      get { return mAttachment; }
      set { Modified = true; mAttachment = value; }
    }
    public virtual int? AtcEntry
    {
      get { return mAtcEntry; }
      set { Modified = true; mAtcEntry = value; }
    }
    public virtual int? ToleranDay
    {
      get { return mToleranDay; }
      set { Modified = true; mToleranDay = value; }
    }
    /// <summary>
    /// UgpEntry, PUoMEntry, SUoMEntry and IUoMEntry are stored without any check that the unit
    /// entries belong to the chosen group.
    /// </summary>
    public virtual int? UgpEntry
    {
      get { return mUgpEntry; }
      set { Modified = true; mUgpEntry = value; }
    }
    public virtual int? PUoMEntry
    {
      get { return mPUoMEntry; }
      set { Modified = true; mPUoMEntry = value; }
    }
    public virtual int? SUoMEntry
    {
      get { return mSUoMEntry; }
      set { Modified = true; mSUoMEntry = value; }
    }
    public virtual int? IUoMEntry
    {
      get { return mIUoMEntry; }
      set { Modified = true; mIUoMEntry = value; }
    }
    public virtual int? IssuePriBy
    {
      get { return mIssuePriBy; }
      set { Modified = true; mIssuePriBy = value; }
    }
    public virtual String AssetClass
    {
      get { return mAssetClass; }
      set { Modified = true; mAssetClass = value; }
    }
    public virtual String AssetGroup
    {
      get { return mAssetGroup; }
      set { Modified = true; mAssetGroup = value; }
    }
    public virtual String InventryNo
    {
      get { return mInventryNo; }
      set { Modified = true; mInventryNo = value; }
    }
    public virtual int? Technician
    {
      get { return mTechnician; }
      set { Modified = true; mTechnician = value; }
    }
    public virtual int? Employee
    {
      get { return mEmployee; }
      set { Modified = true; mEmployee = value; }
    }
    public virtual int? Location
    {
      get { return mLocation; }
      set { Modified = true; mLocation = value; }
    }
    public virtual String StatAsset
    {
      get { return mStatAsset; }
      set { Modified = true; mStatAsset = value; }
    }
    public virtual String Cession
    {
      get { return mCession; }
      set { Modified = true; mCession = value; }
    }
    public virtual String DeacAftUL
    {
      get { return mDeacAftUL; }
      set { Modified = true; mDeacAftUL = value; }
    }
    public virtual String AsstStatus
    {
      get { return mAsstStatus; }
      set { Modified = true; mAsstStatus = value; }
    }
    /// <summary>
    /// CapDate, AcqDate and RetDate accept any DateTime. No ordering is required, so a RetDate
    /// earlier than AcqDate is stored as given.
    /// </summary>
    public virtual DateTime? CapDate
    {
      get { return mCapDate; }
      set { Modified = true; mCapDate = value; }
    }
    public virtual DateTime? AcqDate
    {
      get { return mAcqDate; }
      set { Modified = true; mAcqDate = value; }
    }
    public virtual DateTime? RetDate
    {
      get { return mRetDate; }
      set { Modified = true; mRetDate = value; }
    }
    public virtual String GLPickMeth
    {
      get { return mGLPickMeth; }
      set { Modified = true; mGLPickMeth = value; }
    }
    public virtual String NoDiscount
    {
      get { return mNoDiscount; }
      set { Modified = true; mNoDiscount = value; }
    }
    public virtual String MgrByQty
    {
      get { return mMgrByQty; }
      set { Modified = true; mMgrByQty = value; }
    }
    public virtual String AssetRmk1
    {
      get { return mAssetRmk1; }
      set { Modified = true; mAssetRmk1 = value; }
    }
    public virtual String AssetRmk2
    {
      get { return mAssetRmk2; }
      set { Modified = true; mAssetRmk2 = value; }
    }
    public virtual double? AssetAmnt1
    {
      get { return mAssetAmnt1; }
      set { Modified = true; mAssetAmnt1 = value; }
    }
    public virtual double? AssetAmnt2
    {
      get { return mAssetAmnt2; }
      set { Modified = true; mAssetAmnt2 = value; }
    }
    public virtual String DeprGroup
    {
      get { return mDeprGroup; }
      set { Modified = true; mDeprGroup = value; }
    }
    public virtual String AssetSerNo
    {
      get { return mAssetSerNo; }
      set { Modified = true; mAssetSerNo = value; }
    }
    public virtual String CntUnitMsr
    {
      get { return mCntUnitMsr; }
      set { Modified = true; mCntUnitMsr = value; }
    }
    public virtual double? NumInCnt
    {
      get { return mNumInCnt; }
      set { Modified = true; mNumInCnt = value; }
    }
    /// <summary>
    /// INUoMEntry is distinct from IUoMEntry. Mixing the two up silently writes the other field,
    /// because both are int? and both setters accept any value.
    /// </summary>
    public virtual int? INUoMEntry
    {
      get { return mINUoMEntry; }
      set { Modified = true; mINUoMEntry = value; }
    }
    public virtual String OneBOneRec
    {
      get { return mOneBOneRec; }
      set { Modified = true; mOneBOneRec = value; }
    }
    public virtual String RuleCode
    {
      get { return mRuleCode; }
      set { Modified = true; mRuleCode = value; }
    }
    public virtual String ScsCode
    {
      get { return mScsCode; }
      set { Modified = true; mScsCode = value; }
    }
    public virtual String SpProdType
    {
      get { return mSpProdType; }
      set { Modified = true; mSpProdType = value; }
    }
    /// <summary>
    /// IWeight1 and IWght1Unit pair up like the S and B measurements, with amount and unit stored
    /// independently, starting null.
    /// </summary>
    public virtual double? IWeight1
    {
      get { return mIWeight1; }
      set { Modified = true; mIWeight1 = value; }
    }
    public virtual int? IWght1Unit
    {
      get { return mIWght1Unit; }
      set { Modified = true; mIWght1Unit = value; }
    }
    public virtual double? IWeight2
    {
      get { return mIWeight2; }
      set { Modified = true; mIWeight2 = value; }
    }
    public virtual int? IWght2Unit
    {
      get { return mIWght2Unit; }
      set { Modified = true; mIWght2Unit = value; }
    }
    /// <summary>
    /// Returns "B" on a new object. Like the other string properties, it stores whatever it is
    /// given, null included.
    /// </summary>
    public virtual String CompoWH
    {
      get { return mCompoWH; }
      set { Modified = true; mCompoWH = value; }
    }
    /// <summary>
    /// The getter returns the live dictionary, so adding or removing entries through CustomFields
    /// changes the object without setting Modified. Only assigning a whole new dictionary sets the
    /// flag. Assigning null is accepted, after which CustomFields returns null and indexing it
    /// throws NullReferenceException.
    /// </summary>
    public virtual Dictionary<String, Object> CustomFields { get { return mCustomFields; } set { Modified = true; mCustomFields = value; } }
    #endregion
  }
}
