/*
 * Holds one field-definition row: table and alias identifiers, type and edit type, sizes,
 * defaults, link targets, validation rule, and a dictionary for extra columns. Every setter sets
 * Modified to true before storing the value, even when the new value equals the old one. Through
 * NcDo, this makes a loaded object snapshot its pre-change state on the first edit. All fields
 * start as null, except three flags that default to "N" and an empty CustomFields dictionary.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;

namespace  BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public class NcDoCUFDBase: NcDo
    {
        public virtual string TableID
        {
            get { return this.mTableID; }
        
            set
            {
                // Modified must be raised before the field is written so the NcDo snapshot still
                // holds the old TableID. If these two lines were swapped, OriginalValues would
                // already contain the new value.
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

        public virtual string AliasID
        {
            get { return this.mAliasID; }
        
            set
            {
                Modified = true;
                mAliasID = value;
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

        public virtual string TypeID
        {
            get { return this.mTypeID; }
        
            set
            {
                Modified = true;
                mTypeID = value;
            }
        }

        public virtual string EditType
        {
            get { return this.mEditType; }
        
            set
            {
                Modified = true;
                mEditType = value;
            }
        }

        public virtual System.Nullable<int> SizeID
        {
            get { return this.mSizeID; }
        
            set
            {
                Modified = true;
                mSizeID = value;
            }
        }

        public virtual System.Nullable<int> EditSize
        {
            get { return this.mEditSize; }
        
            set
            {
                Modified = true;
                mEditSize = value;
            }
        }

        public virtual string Dflt
        {
            get { return this.mDflt; }
        
            set
            {
                Modified = true;
                mDflt = value;
            }
        }

        public virtual string NotNull
        {
            get { return this.mNotNull; }
        
            set
            {
                Modified = true;
                mNotNull = value;
            }
        }

        public virtual string IndexID
        {
            get { return this.mIndexID; }
        
            set
            {
                Modified = true;
                mIndexID = value;
            }
        }

        public virtual string RTable
        {
            get { return this.mRTable; }
        
            set
            {
                Modified = true;
                mRTable = value;
            }
        }

        public virtual System.Nullable<int> RField
        {
            get { return this.mRField; }
        
            set
            {
                Modified = true;
                mRField = value;
            }
        }

        public virtual string Action
        {
            get { return this.mAction; }
        
            set
            {
                Modified = true;
                mAction = value;
            }
        }

        public virtual string Sys
        {
            get { return this.mSys; }
        
            set
            {
                Modified = true;
                mSys = value;
            }
        }

        public virtual System.Nullable<System.DateTime> DfltDate
        {
            get { return this.mDfltDate; }
        
            set
            {
                Modified = true;
                mDfltDate = value;
            }
        }

        public virtual string RelUDO
        {
            get { return this.mRelUDO; }
        
            set
            {
                Modified = true;
                mRelUDO = value;
            }
        }

        public virtual string ValidRule
        {
            get { return this.mValidRule; }
        
            set
            {
                Modified = true;
                mValidRule = value;
            }
        }

        /// <summary>
        /// Only replacing the whole dictionary marks the object modified. Adding or changing
        /// entries through the getter leaves Modified untouched.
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
        private string mAliasID;
        private string mDescr;
        private string mTypeID;
        private string mEditType;
        private System.Nullable<int> mSizeID;
        private System.Nullable<int> mEditSize;
        private string mDflt;
        /// <summary>
        /// NotNull, IndexID and Sys read as "N" on a new object even if never assigned, while all
        /// other string fields read as null.
        /// </summary>
        private string mNotNull = "N";
        private string mIndexID = "N";
        private string mRTable;
        private System.Nullable<int> mRField;
        private string mAction;
        private string mSys = "N";
        private System.Nullable<DateTime> mDfltDate;
        private string mRelUDO;
        private string mValidRule;


        /// <summary>
        /// Created up front so CustomFields is not null on a new object; assigning null through the
        /// setter would still make it null. Because NcDo snapshots with MemberwiseClone, the
        /// snapshot shares this same dictionary, so entry changes made after the snapshot also
        /// appear in OriginalValues.
        /// </summary>
        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
}
}
