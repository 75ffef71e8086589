/*
 * Holds one log row (code, name, date, time, user, level, message and stack trace) plus a
 * dictionary for extra columns. Every setter marks the object Modified before assigning, so NcDo
 * can snapshot the previous values of objects loaded from the database. Setters mark a change even
 * when the value is unchanged. All fields start as null except the empty CustomFields dictionary.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace  BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public class NcDoNCLOGBase: NcDo
    {
        public virtual string Code
        {
            get { return this.mCode; }
        
            set
            {
                // Raising Modified first lets the snapshot be taken while mCode still holds its
                // old value.
                Modified = true;
                mCode = value;
            }
        }

        public virtual string Name
        {
            get { return this.mName; }
        
            set
            {
                Modified = true;
                mName = value;
            }
        }

        public virtual System.Nullable<System.DateTime> UDate
        {
            get { return this.mUDate; }
        
            set
            {
                Modified = true;
                mUDate = value;
            }
        }

        public virtual System.Nullable<int> UTime
        {
            get { return this.mUTime; }
        
            set
            {
                Modified = true;
                mUTime = value;
            }
        }

        public virtual string UUserName
        {
            get { return this.mUUserName; }
        
            set
            {
                Modified = true;
                mUUserName = value;
            }
        }

        public virtual string ULogLevel
        {
            get { return this.mULogLevel; }
        
            set
            {
                Modified = true;
                mULogLevel = value;
            }
        }

        public virtual string UMessage
        {
            get { return this.mUMessage; }
        
            set
            {
                Modified = true;
                mUMessage = value;
            }
        }

        public virtual string UStackTrace
        {
            get { return this.mUStackTrace; }
        
            set
            {
                Modified = true;
                mUStackTrace = value;
            }
        }

        /// <summary>
        /// Editing entries of the returned dictionary bypasses this setter and leaves Modified
        /// unchanged; only assigning a new dictionary counts as a change.
        /// </summary>
        public virtual Dictionary<string, object> CustomFields
        {
            get { return this.mCustomFields; }

            set
            {
                Modified = true;
                mCustomFields = value;
            }
        }
                          
        private string mCode;
        private string mName;
        private System.Nullable<DateTime> mUDate;
        private System.Nullable<int> mUTime;
        private string mUUserName;
        private string mULogLevel;
        private string mUMessage;
        private string mUStackTrace;


        /// <summary>
        /// This instance is shared by reference with any MemberwiseClone snapshot taken in NcDo, so
        /// entry edits also appear in OriginalValues.
        /// </summary>
        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
}
}
