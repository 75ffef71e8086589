/*
 * Holds one record's values as nullable properties, most of them strings and some int?, double? or
 * DateTime?, each backed by a private field. Each setter sets the inherited Modified flag to true
 * and then stores the value with no comparison, validation or conversion, so even reassigning the
 * current value marks the object. Many fields start with preset values, such as "N" flags, digit
 * strings or -1 codes, and these initializers write the fields directly rather than through the
 * setters. Values without a property of their own go into the CustomFields dictionary.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{

    public class NcDoOITBBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {

        #region BaseFields

        /// <summary>
        /// Starts null; nothing in this class assigns it, so it stays null until it is set through
        /// the property.
        /// </summary>
        private int? mItmsGrpCod;
        private string mItmsGrpNam;
        /// <summary>
        /// Locked, DataSource, Alert and PlaningSys all start as the string "N"; reading them on a
        /// new object yields "N" without any setter having run.
        /// </summary>
        private string mLocked = "N";
        private string mDataSource = "N";
        /// <summary>
        /// UserSign and UserSign2 are independent fields, and both start null.
        /// </summary>
        private int? mUserSign;
        /// <summary>
        /// From here to mExmptIncom the string fields have no initializer and start null.
        /// </summary>
        private string mBalInvntAc;
        private string mSaleCostAc;
        private string mTransferAc;
        private string mRevenuesAc;
        private string mVarianceAc;
        private string mDecreasAc;
        private string mIncreasAc;
        private string mReturnAc;
        private string mExpensesAc;
        private string mEURevenuAc;
        private string mEUExpensAc;
        private string mFrRevenuAc;
        private string mFrExpensAc;
        private string mExmptIncom;
        /// <summary>
        /// CycleCode starts null; null and 0 remain distinguishable.
        /// </summary>
        private int? mCycleCode;
        private string mAlert = "N";
        private string mPriceDifAc;
        private string mExchangeAc;
        private string mBalanceAcc;
        private string mPurchaseAc;
        private string mPAReturnAc;
        private string mPurchOfsAc;
        private string mShpdGdsAct;
        private string mVatRevAct;
        private string mDecresGlAc;
        private string mIncresGlAc;
        private string mInvntSys;
        private string mPlaningSys = "N";
        /// <summary>
        /// Starts as "B", the same letter that mCompoWH starts with.
        /// </summary>
        private string mPrcrmntMtd = "B";
        /// <summary>
        /// OrdrIntrvl and LeadTime are int?, while OrdrMulti and MinOrdrQty are double?, so only
        /// the latter two can hold fractions such as 0.5.
        /// </summary>
        private int? mOrdrIntrvl;
        private double? mOrdrMulti;
        private double? mMinOrdrQty;
        private int? mLeadTime;
        private string mStokRvlAct;
        private string mStkOffsAct;
        private string mWipAcct;
        private string mWipVarAcct;
        private string mCostRvlAct;
        private string mCstOffsAct;
        private string mExpClrAct;
        private string mExpOfstAct;
        /// <summary>
        /// Starts as the string "52": not null and not a number.
        /// </summary>
        private string mObject = "52";
        /// <summary>
        /// LogInstanc starts null like the other int? fields without an initializer.
        /// </summary>
        private int? mLogInstanc;

        /// <summary>
        /// CreateDate and UpdateDate start null, and no setter here stamps them; they change only
        /// when assigned directly.
        /// </summary>
        private DateTime? mCreateDate;
        private int? mUserSign2;
        private DateTime? mUpdateDate;
        private string mARCMAct;
        private string mARCMFrnAct;
        private string mARCMEUAct;
        private string mARCMExpAct;
        private string mAPCMAct;
        private string mAPCMFrnAct;
        private string mAPCMEUAct;
        private string mRevRetAct;
        /// <summary>
        /// ItemClass, MatType and ProductSrc start as the digit strings "2", "1" and "0"; because
        /// they are text, the string "2" and the integer 2 never compare equal.
        /// </summary>
        private string mItemClass = "2";
        /// <summary>
        /// OSvcCode, ISvcCode, ServiceGrp, NCMCode and MatGrp start at -1 instead of null, so
        /// HasValue is already true on a new object and a default -1 looks the same as an assigned
        /// -1.
        /// </summary>
        private int? mOSvcCode = -1;
        private int? mISvcCode = -1;
        private int? mServiceGrp = -1;
        private int? mNCMCode = -1;
        private string mMatType = "1";
        private int? mMatGrp = -1;
        private string mProductSrc = "0";
        /// <summary>
        /// The string fields from here up to mStockOffst start null, except mCompoWH with its "B".
        /// </summary>
        private string mNegStckAct;
        private string mStkInTnAct;
        private string mPurBalAct;
        private string mWhICenAct;
        private string mWhOCenAct;
        private string mCompoWH = "B";
        private string mWipOffset;
        private string mStockOffst;
        /// <summary>
        /// UgpEntry, IUoMEntry and ToleranDay are int? with no default, and RuleCode is a string
        /// that starts null.
        /// </summary>
        private int? mUgpEntry;
        private int? mIUoMEntry;
        private int? mToleranDay;
        private string mRuleCode;

        /// <summary>
        /// Virtual, like every property here: an override that skips the base setter also skips
        /// setting Modified and writing the field.
        /// </summary>
        public virtual int? ItmsGrpCod
        {
            get { return this.mItmsGrpCod; }
            set
            {
                this.Modified = true;
                this.mItmsGrpCod = value;
            }
        }

        /// <summary>
        /// Any string is stored as passed, including null, empty or whitespace; no trimming
        /// happens.
        /// </summary>
        public virtual string ItmsGrpNam
        {
            get { return this.mItmsGrpNam; }
            set
            {
                this.Modified = true;
                this.mItmsGrpNam = value;
            }
        }

        /// <summary>
        /// Assigning "N" to a new object, the value it already holds, still sets Modified to true.
        /// </summary>
        public virtual string Locked
        {
            get { return this.mLocked; }
            set
            {
                this.Modified = true;
                this.mLocked = value;
            }
        }

        /// <summary>
        /// Accepts any string; nothing restricts it to a single letter.
        /// </summary>
        public virtual string DataSource
        {
            get { return this.mDataSource; }
            set
            {
                this.Modified = true;
                this.mDataSource = value;
            }
        }

        /// <summary>
        /// UserSign = 5 stores 5 and sets Modified; UserSign = null stores null and sets Modified
        /// as well.
        /// </summary>
        public virtual int? UserSign
        {
            get { return this.mUserSign; }
            set
            {
                this.Modified = true;
                this.mUserSign = value;
            }
        }

        /// <summary>
        /// Only mBalInvntAc and Modified change; each property here writes exactly one backing
        /// field.
        /// </summary>
        public virtual string BalInvntAc
        {
            get { return this.mBalInvntAc; }
            set
            {
                this.Modified = true;
                this.mBalInvntAc = value;
            }
        }

        public virtual string SaleCostAc
        {
            get { return this.mSaleCostAc; }
            set
            {
                this.Modified = true;
                this.mSaleCostAc = value;
            }
        }

        public virtual string TransferAc
        {
            get { return this.mTransferAc; }
            set
            {
                this.Modified = true;
                this.mTransferAc = value;
            }
        }

        public virtual string RevenuesAc
        {
            get { return this.mRevenuesAc; }
            set
            {
                this.Modified = true;
                this.mRevenuesAc = value;
            }
        }

        public virtual string VarianceAc
        {
            get { return this.mVarianceAc; }
            set
            {
                this.Modified = true;
                this.mVarianceAc = value;
            }
        }

        public virtual string DecreasAc
        {
            get { return this.mDecreasAc; }
            set
            {
                this.Modified = true;
                this.mDecreasAc = value;
            }
        }

        public virtual string IncreasAc
        {
            get { return this.mIncreasAc; }
            set
            {
                this.Modified = true;
                this.mIncreasAc = value;
            }
        }

        public virtual string ReturnAc
        {
            get { return this.mReturnAc; }
            set
            {
                this.Modified = true;
                this.mReturnAc = value;
            }
        }

        public virtual string ExpensesAc
        {
            get { return this.mExpensesAc; }
            set
            {
                this.Modified = true;
                this.mExpensesAc = value;
            }
        }

        public virtual string EURevenuAc
        {
            get { return this.mEURevenuAc; }
            set
            {
                this.Modified = true;
                this.mEURevenuAc = value;
            }
        }

        public virtual string EUExpensAc
        {
            get { return this.mEUExpensAc; }
            set
            {
                this.Modified = true;
                this.mEUExpensAc = value;
            }
        }

        public virtual string FrRevenuAc
        {
            get { return this.mFrRevenuAc; }
            set
            {
                this.Modified = true;
                this.mFrRevenuAc = value;
            }
        }

        public virtual string FrExpensAc
        {
            get { return this.mFrExpensAc; }
            set
            {
                this.Modified = true;
                this.mFrExpensAc = value;
            }
        }

        public virtual string ExmptIncom
        {
            get { return this.mExmptIncom; }
            set
            {
                this.Modified = true;
                this.mExmptIncom = value;
            }
        }

        /// <summary>
        /// CycleCode = 0 and CycleCode = null are stored differently: the first gives HasValue
        /// true, the second false.
        /// </summary>
        public virtual int? CycleCode
        {
            get { return this.mCycleCode; }
            set
            {
                this.Modified = true;
                this.mCycleCode = value;
            }
        }

        public virtual string Alert
        {
            get { return this.mAlert; }
            set
            {
                this.Modified = true;
                this.mAlert = value;
            }
        }

        /// <summary>
        /// PriceDifAc through IncresGlAc are strings with no default, so each reads null until it
        /// is set.
        /// </summary>
        public virtual string PriceDifAc
        {
            get { return this.mPriceDifAc; }
            set
            {
                this.Modified = true;
                this.mPriceDifAc = value;
            }
        }

        public virtual string ExchangeAc
        {
            get { return this.mExchangeAc; }
            set
            {
                this.Modified = true;
                this.mExchangeAc = value;
            }
        }

        public virtual string BalanceAcc
        {
            get { return this.mBalanceAcc; }
            set
            {
                this.Modified = true;
                this.mBalanceAcc = value;
            }
        }

        public virtual string PurchaseAc
        {
            get { return this.mPurchaseAc; }
            set
            {
                this.Modified = true;
                this.mPurchaseAc = value;
            }
        }

        public virtual string PAReturnAc
        {
            get { return this.mPAReturnAc; }
            set
            {
                this.Modified = true;
                this.mPAReturnAc = value;
            }
        }

        public virtual string PurchOfsAc
        {
            get { return this.mPurchOfsAc; }
            set
            {
                this.Modified = true;
                this.mPurchOfsAc = value;
            }
        }

        public virtual string ShpdGdsAct
        {
            get { return this.mShpdGdsAct; }
            set
            {
                this.Modified = true;
                this.mShpdGdsAct = value;
            }
        }

        public virtual string VatRevAct
        {
            get { return this.mVatRevAct; }
            set
            {
                this.Modified = true;
                this.mVatRevAct = value;
            }
        }

        public virtual string DecresGlAc
        {
            get { return this.mDecresGlAc; }
            set
            {
                this.Modified = true;
                this.mDecresGlAc = value;
            }
        }

        public virtual string IncresGlAc
        {
            get { return this.mIncresGlAc; }
            set
            {
                this.Modified = true;
                this.mIncresGlAc = value;
            }
        }

        /// <summary>
        /// Unlike Locked or Alert, InvntSys has no default and starts null, so calling a method on
        /// it on a new object throws NullReferenceException.
        /// </summary>
        public virtual string InvntSys
        {
            get { return this.mInvntSys; }
            set
            {
                this.Modified = true;
                this.mInvntSys = value;
            }
        }

        public virtual string PlaningSys
        {
            get { return this.mPlaningSys; }
            set
            {
                this.Modified = true;
                this.mPlaningSys = value;
            }
        }

        /// <summary>
        /// Returns "B" until assigned; the initializer put that value there, not this setter.
        /// </summary>
        public virtual string PrcrmntMtd
        {
            get { return this.mPrcrmntMtd; }
            set
            {
                this.Modified = true;
                this.mPrcrmntMtd = value;
            }
        }

        /// <summary>
        /// Holds whole numbers only, and nothing checks for zero or negative values.
        /// </summary>
        public virtual int? OrdrIntrvl
        {
            get { return this.mOrdrIntrvl; }
            set
            {
                this.Modified = true;
                this.mOrdrIntrvl = value;
            }
        }

        /// <summary>
        /// OrdrMulti = 2.5 stores 2.5 as given; no rounding, range or sign check is applied, so 0
        /// and -1 are kept too.
        /// </summary>
        public virtual double? OrdrMulti
        {
            get { return this.mOrdrMulti; }
            set
            {
                this.Modified = true;
                this.mOrdrMulti = value;
            }
        }

        /// <summary>
        /// Starts null, so MinOrdrQty.Value on a fresh object throws InvalidOperationException,
        /// while GetValueOrDefault() returns 0.
        /// </summary>
        public virtual double? MinOrdrQty
        {
            get { return this.mMinOrdrQty; }
            set
            {
                this.Modified = true;
                this.mMinOrdrQty = value;
            }
        }

        /// <summary>
        /// LeadTime = -3 is stored as -3 because the setter has no range check.
        /// </summary>
        public virtual int? LeadTime
        {
            get { return this.mLeadTime; }
            set
            {
                this.Modified = true;
                this.mLeadTime = value;
            }
        }

        /// <summary>
        /// StokRvlAct through ExpOfstAct are strings with no default, so each reads null until it
        /// is set.
        /// </summary>
        public virtual string StokRvlAct
        {
            get { return this.mStokRvlAct; }
            set
            {
                this.Modified = true;
                this.mStokRvlAct = value;
            }
        }

        public virtual string StkOffsAct
        {
            get { return this.mStkOffsAct; }
            set
            {
                this.Modified = true;
                this.mStkOffsAct = value;
            }
        }

        public virtual string WipAcct
        {
            get { return this.mWipAcct; }
            set
            {
                this.Modified = true;
                this.mWipAcct = value;
            }
        }

        public virtual string WipVarAcct
        {
            get { return this.mWipVarAcct; }
            set
            {
                this.Modified = true;
                this.mWipVarAcct = value;
            }
        }

        public virtual string CostRvlAct
        {
            get { return this.mCostRvlAct; }
            set
            {
                this.Modified = true;
                this.mCostRvlAct = value;
            }
        }

        public virtual string CstOffsAct
        {
            get { return this.mCstOffsAct; }
            set
            {
                this.Modified = true;
                this.mCstOffsAct = value;
            }
        }

        public virtual string ExpClrAct
        {
            get { return this.mExpClrAct; }
            set
            {
                this.Modified = true;
                this.mExpClrAct = value;
            }
        }

        public virtual string ExpOfstAct
        {
            get { return this.mExpOfstAct; }
            set
            {
                this.Modified = true;
                this.mExpOfstAct = value;
            }
        }

        /// <summary>
        /// Returns "52" on a new object; overwriting it sets Modified like any other property.
        /// </summary>
        public virtual string Object
        {
            get { return this.mObject; }
            set
            {
                this.Modified = true;
                this.mObject = value;
            }
        }

        /// <summary>
        /// Starts null, and no code here increments or sets it on its own.
        /// </summary>
        public virtual int? LogInstanc
        {
            get { return this.mLogInstanc; }
            set
            {
                this.Modified = true;
                this.mLogInstanc = value;
            }
        }

        /// <summary>
        /// Keeps the DateTime exactly as passed, including its Kind and time of day; nothing
        /// converts or truncates it.
        /// </summary>
        public virtual DateTime? CreateDate
        {
            get { return this.mCreateDate; }
            set
            {
                this.Modified = true;
                this.mCreateDate = value;
            }
        }

        /// <summary>
        /// Setting UserSign2 does not touch UserSign.
        /// </summary>
        public virtual int? UserSign2
        {
            get { return this.mUserSign2; }
            set
            {
                this.Modified = true;
                this.mUserSign2 = value;
            }
        }

        /// <summary>
        /// Setting any other property leaves UpdateDate unchanged; only this setter changes it.
        /// </summary>
        public virtual DateTime? UpdateDate
        {
            get { return this.mUpdateDate; }
            set
            {
                this.Modified = true;
                this.mUpdateDate = value;
            }
        }

        /// <summary>
        /// This property and the seven string properties after it, up to RevRetAct, start null and
        /// accept any text.
        /// </summary>
        public virtual string ARCMAct
        {
            get { return this.mARCMAct; }
            set
            {
                this.Modified = true;
                this.mARCMAct = value;
            }
        }

        public virtual string ARCMFrnAct
        {
            get { return this.mARCMFrnAct; }
            set
            {
                this.Modified = true;
                this.mARCMFrnAct = value;
            }
        }

        public virtual string ARCMEUAct
        {
            get { return this.mARCMEUAct; }
            set
            {
                this.Modified = true;
                this.mARCMEUAct = value;
            }
        }

        public virtual string ARCMExpAct
        {
            get { return this.mARCMExpAct; }
            set
            {
                this.Modified = true;
                this.mARCMExpAct = value;
            }
        }

        public virtual string APCMAct
        {
            get { return this.mAPCMAct; }
            set
            {
                this.Modified = true;
                this.mAPCMAct = value;
            }
        }

        public virtual string APCMFrnAct
        {
            get { return this.mAPCMFrnAct; }
            set
            {
                this.Modified = true;
                this.mAPCMFrnAct = value;
            }
        }

        public virtual string APCMEUAct
        {
            get { return this.mAPCMEUAct; }
            set
            {
                this.Modified = true;
                this.mAPCMEUAct = value;
            }
        }

        public virtual string RevRetAct
        {
            get { return this.mRevRetAct; }
            set
            {
                this.Modified = true;
                this.mRevRetAct = value;
            }
        }

        /// <summary>
        /// ItemClass = "2" restores the default text but still sets Modified.
        /// </summary>
        public virtual string ItemClass
        {
            get { return this.mItemClass; }
            set
            {
                this.Modified = true;
                this.mItemClass = value;
            }
        }

        /// <summary>
        /// Returns -1 on a new object; OSvcCode = null makes HasValue false, and both the null and
        /// any later value set Modified.
        /// </summary>
        public virtual int? OSvcCode
        {
            get { return this.mOSvcCode; }
            set
            {
                this.Modified = true;
                this.mOSvcCode = value;
            }
        }

        public virtual int? ISvcCode
        {
            get { return this.mISvcCode; }
            set
            {
                this.Modified = true;
                this.mISvcCode = value;
            }
        }

        public virtual int? ServiceGrp
        {
            get { return this.mServiceGrp; }
            set
            {
                this.Modified = true;
                this.mServiceGrp = value;
            }
        }

        public virtual int? NCMCode
        {
            get { return this.mNCMCode; }
            set
            {
                this.Modified = true;
                this.mNCMCode = value;
            }
        }

        public virtual string MatType
        {
            get { return this.mMatType; }
            set
            {
                this.Modified = true;
                this.mMatType = value;
            }
        }

        public virtual int? MatGrp
        {
            get { return this.mMatGrp; }
            set
            {
                this.Modified = true;
                this.mMatGrp = value;
            }
        }

        /// <summary>
        /// Starts as "0", a non-empty string, so string.IsNullOrEmpty(ProductSrc) is false on a new
        /// object.
        /// </summary>
        public virtual string ProductSrc
        {
            get { return this.mProductSrc; }
            set
            {
                this.Modified = true;
                this.mProductSrc = value;
            }
        }

        public virtual string NegStckAct
        {
            get { return this.mNegStckAct; }
            set
            {
                this.Modified = true;
                this.mNegStckAct = value;
            }
        }

        public virtual string StkInTnAct
        {
            get { return this.mStkInTnAct; }
            set
            {
                this.Modified = true;
                this.mStkInTnAct = value;
            }
        }

        public virtual string PurBalAct
        {
            get { return this.mPurBalAct; }
            set
            {
                this.Modified = true;
                this.mPurBalAct = value;
            }
        }

        public virtual string WhICenAct
        {
            get { return this.mWhICenAct; }
            set
            {
                this.Modified = true;
                this.mWhICenAct = value;
            }
        }

        public virtual string WhOCenAct
        {
            get { return this.mWhOCenAct; }
            set
            {
                this.Modified = true;
                this.mWhOCenAct = value;
            }
        }

        public virtual string WipOffset
        {
            get { return this.mWipOffset; }
            set
            {
                this.Modified = true;
                this.mWipOffset = value;
            }
        }

        public virtual string StockOffst
        {
            get { return this.mStockOffst; }
            set
            {
                this.Modified = true;
                this.mStockOffst = value;
            }
        }

        /// <summary>
        /// UgpEntry and IUoMEntry are separate int? values, and nothing here keeps them consistent
        /// with each other.
        /// </summary>
        public virtual int? UgpEntry
        {
            get { return this.mUgpEntry; }
            set
            {
                this.Modified = true;
                this.mUgpEntry = value;
            }
        }

        public virtual int? IUoMEntry
        {
            get { return this.mIUoMEntry; }
            set
            {
                this.Modified = true;
                this.mIUoMEntry = value;
            }
        }

        /// <summary>
        /// ToleranDay stores zero and negative values unchanged.
        /// </summary>
        public virtual int? ToleranDay
        {
            get { return this.mToleranDay; }
            set
            {
                this.Modified = true;
                this.mToleranDay = value;
            }
        }

        public virtual string RuleCode
        {
            get { return this.mRuleCode; }
            set
            {
                this.Modified = true;
                this.mRuleCode = value;
            }
        }

        /// <summary>
        /// Its backing field is declared between mWhOCenAct and mWipOffset, but the property comes
        /// last, after RuleCode; it starts as "B".
        /// </summary>
        public virtual string CompoWH
        {
            get { return this.mCompoWH; }
            set
            {
                this.Modified = true;
                this.mCompoWH = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// Each instance gets its own dictionary; the initializer bypasses the setter, and adding,
        /// changing or removing keys through the getter leaves Modified as it was.
        /// </summary>
        private Dictionary<String, Object> mCustomFields = new Dictionary<string, object>();

        /// <summary>
        /// Only assigning a whole new dictionary sets Modified; null is accepted, after which
        /// CustomFields returns null.
        /// </summary>
        public virtual Dictionary<String, Object> CustomFields
        {
            get { return this.mCustomFields; }
            set
            {
                this.Modified = true;
                this.mCustomFields = value;
            }
        }

        #endregion

        #endregion

    }

}
