/*
 * Base for data objects that track whether they have changed since being loaded from the database.
 * When Modified first goes to true on an object whose IsFromDB is set, SaveOrginalValues stores a
 * shallow copy of the current state in OriginalValues. Setting Modified to false drops that copy
 * again. Derived setters raise Modified before writing their field, so the copy holds the values
 * from before the first edit.
 */
using System;
using System.Runtime;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do
{
    public abstract class NcDo : NcBaseVM
    {
        protected object mOriginalValues;
        private bool mIsFromDB = false;
        private bool mModified = false;

        protected NcDo() : base(null)
        {
        }

        public bool Modified
        {
            get
            {
                return this.mModified;
            }
            set
            {
                if (value == false)
                {
                    this.mModified = value;

                    if (IsFromDB)
                    {
                        mOriginalValues = null;
                    }

                    return;
                }

                // Only the first change on a loaded object without a snapshot takes a copy, so
                // later edits keep the state from before the first change.
                if (mModified == false && IsFromDB && mOriginalValues == null)
                {
                    this.SaveOrginalValues();
                }

                this.mModified = value;
            }
        }

        public bool IsFromDB
        {
            get { return this.mIsFromDB; }
            set { this.mIsFromDB = value; }
        }
        
        public Object OriginalValues
        {
            get
            {
                return this.mOriginalValues;
            }
        }   
        #region Base methods

        public virtual void SaveOrginalValues()
        {
            // Clearing first means the clone's own mOriginalValues field is null, so snapshots
            // never nest inside each other.
            ResetOriginalValues();
            // MemberwiseClone is shallow: reference fields such as CustomFields dictionaries are
            // shared between the snapshot and the live object.
            this.mOriginalValues = this.MemberwiseClone();
        }

        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }

        public virtual void Validate()
        {

        }

        public void ResetOriginalValues()
        {
            mOriginalValues = null;
        }
        #endregion
    }
}
