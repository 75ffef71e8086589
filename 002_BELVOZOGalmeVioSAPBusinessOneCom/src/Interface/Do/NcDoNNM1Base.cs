/*
 * Holds one record's values as nullable properties backed by private fields, several of which
 * start with preset values such as "N" flags or 0 counters. Every setter sets the inherited
 * Modified flag to true and then stores the value without comparing it with the old one, so
 * assigning an unchanged value still marks the object. The defaults come from field initializers,
 * which write the fields directly rather than through the setters. Values that have no property of
 * their own go into the CustomFields dictionary, whose contents can change without the flag being
 * set.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{

    public class NcDoNNM1Base : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {

        #region BaseFields

        private string mObjectCode;
        /// <summary>
        /// Series, InitialNum, NextNumber and DefESeries start at 0, not null, so their HasValue is
        /// already true on a new object.
        /// </summary>
        private int? mSeries = 0;
        private string mSeriesName;
        private int? mInitialNum = 0;
        private int? mNextNumber = 0;
        /// <summary>
        /// LastNum, NumSize, NextFolio and BPLId have no initializer and start null.
        /// </summary>
        private int? mLastNum;
        private string mBeginStr;
        private string mEndStr;
        private string mRemark;
        /// <summary>
        /// GroupCode is the only int? here that starts at 1.
        /// </summary>
        private int? mGroupCode = 1;
        /// <summary>
        /// Locked, YearTransf, IsDigSerie, IsManual, IsForCncl and IsElAuth start as "N"; these
        /// flags are strings, not bool, so any text can be stored in them.
        /// </summary>
        private string mLocked = "N";
        private string mYearTransf = "N";
        /// <summary>
        /// Starts as a single space, so string.IsNullOrEmpty(Indicator) is false on a new object
        /// while string.IsNullOrWhiteSpace(Indicator) is true.
        /// </summary>
        private string mIndicator = " ";
        private string mTemplate;
        private int? mNumSize;
        private string mFolioPref;
        private int? mNextFolio;
        /// <summary>
        /// DocSubType starts as "--" and SeriesType as "D".
        /// </summary>
        private string mDocSubType = "--";
        private int? mDefESeries = 0;
        private string mIsDigSerie = "N";
        private string mSeriesType = "D";
        private string mIsManual = "N";
        private int? mBPLId;
        private string mIsForCncl = "N";
        private string mAtDocType;
        private string mIsElAuth = "N";

        /// <summary>
        /// Every setter in this class has this shape: set Modified to true, then write the field,
        /// with no check of the new value.
        /// </summary>
        public virtual string ObjectCode
        {
            get { return this.mObjectCode; }
            set
            {
                this.Modified = true;
                this.mObjectCode = value;
            }
        }

        /// <summary>
        /// Series = null replaces the 0 default and sets Modified; Series.Value then throws
        /// InvalidOperationException.
        /// </summary>
        public virtual int? Series
        {
            get { return this.mSeries; }
            set
            {
                this.Modified = true;
                this.mSeries = value;
            }
        }

        /// <summary>
        /// NcDoNNM1.ToString shows this value, giving an empty string when it is null.
        /// </summary>
        public virtual string SeriesName
        {
            get { return this.mSeriesName; }
            set
            {
                this.Modified = true;
                this.mSeriesName = value;
            }
        }

        public virtual int? InitialNum
        {
            get { return this.mInitialNum; }
            set
            {
                this.Modified = true;
                this.mInitialNum = value;
            }
        }

        /// <summary>
        /// Nothing here ties NextNumber to InitialNum or LastNum, so NextNumber = 5 together with
        /// LastNum = 3 is stored as is.
        /// </summary>
        public virtual int? NextNumber
        {
            get { return this.mNextNumber; }
            set
            {
                this.Modified = true;
                this.mNextNumber = value;
            }
        }

        public virtual int? LastNum
        {
            get { return this.mLastNum; }
            set
            {
                this.Modified = true;
                this.mLastNum = value;
            }
        }

        /// <summary>
        /// BeginStr and EndStr are stored verbatim, with no length or content check.
        /// </summary>
        public virtual string BeginStr
        {
            get { return this.mBeginStr; }
            set
            {
                this.Modified = true;
                this.mBeginStr = value;
            }
        }

        public virtual string EndStr
        {
            get { return this.mEndStr; }
            set
            {
                this.Modified = true;
                this.mEndStr = value;
            }
        }

        public virtual string Remark
        {
            get { return this.mRemark; }
            set
            {
                this.Modified = true;
                this.mRemark = value;
            }
        }

        public virtual int? GroupCode
        {
            get { return this.mGroupCode; }
            set
            {
                this.Modified = true;
                this.mGroupCode = value;
            }
        }

        public virtual string Locked
        {
            get { return this.mLocked; }
            set
            {
                this.Modified = true;
                this.mLocked = value;
            }
        }

        public virtual string YearTransf
        {
            get { return this.mYearTransf; }
            set
            {
                this.Modified = true;
                this.mYearTransf = value;
            }
        }

        /// <summary>
        /// Indicator = null replaces the single-space default, and reading it then returns null.
        /// </summary>
        public virtual string Indicator
        {
            get { return this.mIndicator; }
            set
            {
                this.Modified = true;
                this.mIndicator = value;
            }
        }

        public virtual string Template
        {
            get { return this.mTemplate; }
            set
            {
                this.Modified = true;
                this.mTemplate = value;
            }
        }

        public virtual int? NumSize
        {
            get { return this.mNumSize; }
            set
            {
                this.Modified = true;
                this.mNumSize = value;
            }
        }

        public virtual string FolioPref
        {
            get { return this.mFolioPref; }
            set
            {
                this.Modified = true;
                this.mFolioPref = value;
            }
        }

        public virtual int? NextFolio
        {
            get { return this.mNextFolio; }
            set
            {
                this.Modified = true;
                this.mNextFolio = value;
            }
        }

        /// <summary>
        /// Reads "--" on a new object; any string, including an empty one, replaces it.
        /// </summary>
        public virtual string DocSubType
        {
            get { return this.mDocSubType; }
            set
            {
                this.Modified = true;
                this.mDocSubType = value;
            }
        }

        public virtual int? DefESeries
        {
            get { return this.mDefESeries; }
            set
            {
                this.Modified = true;
                this.mDefESeries = value;
            }
        }

        public virtual string IsDigSerie
        {
            get { return this.mIsDigSerie; }
            set
            {
                this.Modified = true;
                this.mIsDigSerie = value;
            }
        }

        public virtual string SeriesType
        {
            get { return this.mSeriesType; }
            set
            {
                this.Modified = true;
                this.mSeriesType = value;
            }
        }

        public virtual string IsManual
        {
            get { return this.mIsManual; }
            set
            {
                this.Modified = true;
                this.mIsManual = value;
            }
        }

        /// <summary>
        /// BPLId stays null until assigned, because its field has no initializer.
        /// </summary>
        public virtual int? BPLId
        {
            get { return this.mBPLId; }
            set
            {
                this.Modified = true;
                this.mBPLId = value;
            }
        }

        public virtual string IsForCncl
        {
            get { return this.mIsForCncl; }
            set
            {
                this.Modified = true;
                this.mIsForCncl = value;
            }
        }

        public virtual string AtDocType
        {
            get { return this.mAtDocType; }
            set
            {
                this.Modified = true;
                this.mAtDocType = value;
            }
        }

        public virtual string IsElAuth
        {
            get { return this.mIsElAuth; }
            set
            {
                this.Modified = true;
                this.mIsElAuth = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// One dictionary per instance; the initializer does not go through the setter, and edits
        /// made to its entries via the getter leave Modified unchanged.
        /// </summary>
        private Dictionary<String, Object> mCustomFields = new Dictionary<string, object>();

        /// <summary>
        /// Assigning a new dictionary sets Modified and drops this object's reference to the old
        /// one.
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
