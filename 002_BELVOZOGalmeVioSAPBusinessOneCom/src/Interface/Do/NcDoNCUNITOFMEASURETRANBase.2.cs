using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{

    /// <summary>
    /// Translation record for a unit of measure. Every setter sets Modified to true, even when the
    /// new value equals the old one, so assigning a property always counts as a change.
    /// </summary>
    public class NcDoNCUNITOFMEASURETRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {

        #region BaseFields

        private string mCode;
        private string mName;
        private string mUUnitOfMeasureCode;
        /// <summary>
        /// Nullable, so an unset language code stays distinct from any real code, including zero.
        /// </summary>
        private int? mUSysLangCode;
        private string mUTitle;
        private string mUShortName;

        public virtual string Code
        {
            get { return this.mCode; }
            set
            {
                this.Modified = true;
                this.mCode = value;
            }
        }

        public virtual string Name
        {
            get { return this.mName; }
            set
            {
                this.Modified = true;
                this.mName = value;
            }
        }

        public virtual string UUnitOfMeasureCode
        {
            get { return this.mUUnitOfMeasureCode; }
            set
            {
                this.Modified = true;
                this.mUUnitOfMeasureCode = value;
            }
        }

        /// <summary>
        /// Null means no language code is set. Callers must handle null before using it as an int.
        /// </summary>
        public virtual int? USysLangCode
        {
            get { return this.mUSysLangCode; }
            set
            {
                this.Modified = true;
                this.mUSysLangCode = value;
            }
        }

        public virtual string UTitle
        {
            get { return this.mUTitle; }
            set
            {
                this.Modified = true;
                this.mUTitle = value;
            }
        }

        public virtual string UShortName
        {
            get { return this.mUShortName; }
            set
            {
                this.Modified = true;
                this.mUShortName = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// Created with each instance, so CustomFields is never null unless a caller assigns null.
        /// </summary>
        private Dictionary<String, Object> mCustomFields = new Dictionary<string, object>();

        public virtual Dictionary<String, Object> CustomFields
        {
            get { return this.mCustomFields; }
            // Only replacing the whole dictionary sets Modified. Adding, changing or removing
            // entries in the existing dictionary leaves Modified unchanged.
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
