/*
 * Holds a record keyed by Code and Name, together with bookkeeping columns as an NcDo data object.
 * These cover a cancel flag, an object type, a log instance, a user sign, a transfer flag, create
 * and update dates and times, a document entry, a data source and a dictionary of user-defined
 * fields. Each setter first sets the inherited Modified flag to true and then stores the value,
 * with no check for an unchanged value. Re-assigning the same value therefore still marks the
 * object as changed. Nullable ints and dates start as null and stay so until assigned.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCLIZENZBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        /// <summary>
        /// A new object starts with "N" here rather than null, so readers see that value before
        /// anything is assigned.
        /// </summary>
        private string mCanceled = "N";
        private string mObject;
        private int? mLogInst;
        private int? mUserSign;
        /// <summary>
        /// Like mCanceled, this starts as "N" rather than null.
        /// </summary>
        private string mTransfered = "N";
        /// <summary>
        /// Date and time are kept in separate fields: the date as DateTime? and the time as int?.
        /// Nothing here combines them or checks them against each other.
        /// </summary>
        private DateTime? mCreateDate;
        private int? mCreateTime;
        private int? mUpdateTime;
        private DateTime? mUpdateDate;
        private int? mDocEntry;
        private string mDataSource;
        /// <summary>
        /// Starts empty, not null, so CustomFields can be read and filled on a new object without
        /// first assigning a dictionary.
        /// </summary>
        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();


        /// <summary>
        /// Code.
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
        /// Name.
        /// </summary>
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
        /// Canceled.
        /// </summary>
        public virtual string Canceled
        {
            get
            {
                return mCanceled;
            }
            set
            {
                // Any string is accepted. Nothing restricts Canceled to "N" or to any other value.
                Modified = true;
                mCanceled = value;
            }
        }

        /// <summary>
        /// Object.
        /// </summary>
        public virtual string Object
        {
            get
            {
                return mObject;
            }
            set
            {
                Modified = true;
                mObject = value;
            }
        }

        /// <summary>
        /// LogInst.
        /// </summary>
        public virtual int? LogInst
        {
            get
            {
                return mLogInst;
            }
            set
            {
                Modified = true;
                mLogInst = value;
            }
        }

        /// <summary>
        /// UserSign.
        /// </summary>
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
        /// Transfered.
        /// </summary>
        public virtual string Transfered
        {
            get
            {
                return mTransfered;
            }
            set
            {
                // Accepts any string, including null, which would replace the "N" default.
                Modified = true;
                mTransfered = value;
            }
        }

        /// <summary>
        /// CreateDate.
        /// </summary>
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
        /// CreateTime.
        /// </summary>
        public virtual int? CreateTime
        {
            get
            {
                return mCreateTime;
            }
            set
            {
                Modified = true;
                mCreateTime = value;
            }
        }

        /// <summary>
        /// UpdateTime.
        /// </summary>
        public virtual int? UpdateTime
        {
            get
            {
                return mUpdateTime;
            }
            set
            {
                Modified = true;
                mUpdateTime = value;
            }
        }

        /// <summary>
        /// UpdateDate.
        /// </summary>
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
        /// DocEntry.
        /// </summary>
        public virtual int? DocEntry
        {
            get
            {
                return mDocEntry;
            }
            set
            {
                Modified = true;
                mDocEntry = value;
            }
        }

        /// <summary>
        /// DataSource.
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
        /// UDF Haltung.
        /// </summary>
        public virtual Dictionary<string, object> CustomFields
        {
            // Returns the live dictionary rather than a copy. Entries added or removed through it
            // go through no setter, so Modified stays as it was.
            get
            {
                return mCustomFields;
            }
            set
            {
                // Null is stored as given, so later readers of CustomFields may then get null
                // instead of the empty default.
                Modified = true;
                mCustomFields = value;
            }
        }
    }
}
