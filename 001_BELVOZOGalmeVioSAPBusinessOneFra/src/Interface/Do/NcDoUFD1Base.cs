/*
 * Holds one row tied to a field definition: table ID, field number, index, value, description,
 * date, and a dictionary for extra columns. TableID and FieldID have the same names and types as
 * in NcDoCUFDBase. Each setter raises Modified before storing the value, so objects loaded from
 * the database snapshot their old state on the first edit. All fields start as null except the
 * empty dictionary.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace  BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public class NcDoUFD1Base: NcDo
    {
        public virtual string TableID
        {
            get { return this.mTableID; }
        
            set
            {
                Modified = true;
                mTableID = value;
            }
        }

        public virtual System.Nullable<int> FieldID
        {
            get { return this.mFieldID; }
        
            set
            {
                Modified = true;
                mFieldID = value;
            }
        }

        /// <summary>
        /// Unlike NcDoCUFDBase, where IndexID is a string defaulting to "N", here it is a nullable
        /// int that starts as null.
        /// </summary>
        public virtual System.Nullable<int> IndexID
        {
            get { return this.mIndexID; }
        
            set
            {
                Modified = true;
                mIndexID = value;
            }
        }

        public virtual string FldValue
        {
            get { return this.mFldValue; }
        
            set
            {
                Modified = true;
                mFldValue = value;
            }
        }

        public virtual string Descr
        {
            get { return this.mDescr; }
        
            set
            {
                Modified = true;
                mDescr = value;
            }
        }

        public virtual System.Nullable<System.DateTime> FldDate
        {
            get { return this.mFldDate; }
        
            set
            {
                Modified = true;
                mFldDate = value;
            }
        }

        /// <summary>
        /// Entry changes made through the getter do not set Modified. The dictionary is also shared
        /// with any shallow snapshot NcDo takes, so the snapshot does not keep the old entries.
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
                          
        private string mTableID;
        private System.Nullable<int> mFieldID;
        private System.Nullable<int> mIndexID;
        private string mFldValue;
        private string mDescr;
        private System.Nullable<DateTime> mFldDate;


        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
}
}
