/*
 * Holds a record keyed by Code and Name as an NcDo data object. Alongside the keys it keeps the
 * usual bookkeeping columns: document entry, cancel and transfer flags, object type, log instance,
 * user sign, create and update dates and times, and data source. It also keeps three user-defined
 * fields, a user ID, a module ID and a right flag, plus a dictionary of further user-defined
 * fields. Each setter sets the inherited Modified flag to true and then stores the value, with no
 * comparison to the old value. The three string flags start as "N", the dictionary starts empty,
 * and the rest start as null.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCUSERLIZENZBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        private int? mDocEntry;
        /// <summary>
        /// Starts as "N" rather than null, so a new object already carries a value here.
        /// </summary>
        private string mCanceled = "N";
        private string mObject;
        private int? mLogInst;
        private int? mUserSign;
        /// <summary>
        /// Also starts as "N"; it is set independently of mCanceled.
        /// </summary>
        private string mTransfered = "N";
        /// <summary>
        /// Dates are DateTime? and times are int?, held separately. Nothing here keeps a date and
        /// its time in step.
        /// </summary>
        private DateTime? mCreateDate;
        private int? mCreateTime;
        private DateTime? mUpdateDate;
        private int? mUpdateTime;
        private string mDataSource;
        /// <summary>
        /// The user ID is held as an int?, while the module ID below is a string. Values assigned
        /// must match these types.
        /// </summary>
        private int? mUUserID;
        /// <summary>
        /// Held as a string, so a module ID is stored exactly as given, with no conversion.
        /// </summary>
        private string mUModulID;
        /// <summary>
        /// Like the cancel and transfer flags, the right flag starts as "N" rather than null.
        /// </summary>
        private string mURecht = "N";
        /// <summary>
        /// Created with the object so that CustomFields is not null on a new instance.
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
        /// U_UserID.
        /// </summary>
        public virtual int? UUserID
        {
            get
            {
                return mUUserID;
            }
            set
            {
                // Any integer or null is accepted. No range or existence check is done.
                Modified = true;
                mUUserID = value;
            }
        }

        /// <summary>
        /// U_ModulID.
        /// </summary>
        public virtual string UModulID
        {
            get
            {
                return mUModulID;
            }
            set
            {
                Modified = true;
                mUModulID = value;
            }
        }

        /// <summary>
        /// U_Recht.
        /// </summary>
        public virtual string URecht
        {
            get
            {
                return mURecht;
            }
            set
            {
                // Accepts any string, including null, which replaces the "N" default.
                Modified = true;
                mURecht = value;
            }
        }


        /// <summary>
        /// UDF Haltung.
        /// </summary>
        public virtual Dictionary<string, object> CustomFields
        {
            get
            {
                // Hands out the stored dictionary itself. Adding or removing entries through it
                // leaves Modified unchanged.
                return mCustomFields;
            }
            set
            {
                // Only replacing the whole dictionary sets Modified. Null is stored as given.
                Modified = true;
                mCustomFields = value;
            }
        }
    }
}
