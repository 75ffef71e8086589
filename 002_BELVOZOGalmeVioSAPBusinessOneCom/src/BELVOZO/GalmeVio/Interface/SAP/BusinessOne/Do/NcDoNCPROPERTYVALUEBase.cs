using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.Interface.SAP.BusinessOne.Do
{
    /// <summary>
    /// Stellt die Basis-DO-Klasse für NCPROPERTYVALUE bereit.
    /// </summary>
    public class NcDoNCPROPERTYVALUEBase : NcDo
    {
        /// <summary>
        /// Every setter marks the object as modified, even when the new value equals the old one.
        /// FillDOs resets Modified after filling, so values loaded from the database do not count
        /// as changes.
        /// </summary>
        private String mCode;
        private String mName;
        private String mUPropertyCode;
        /// <summary>
        /// Null means the column was empty or missing in the row. Update never writes a null value
        /// back.
        /// </summary>
        private Nullable<int> mUOrder;
        private Dictionary<String, Object> mCustomFields = new Dictionary<String, Object>();

        #region Property-Deklarationen
        /// <summary>
        /// Ruft den Code ab oder legt ihn fest.
        /// </summary>
        public virtual String Code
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
        /// Ruft den Name ab oder legt ihn fest.
        /// </summary>
        public virtual String Name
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
        /// Ruft den PropertyCode ab oder legt ihn fest.
        /// </summary>
        public virtual String UPropertyCode
        {
            get
            {
                return mUPropertyCode;
            }
            set
            {
                Modified = true;
                mUPropertyCode = value;
            }
        }

        /// <summary>
        /// Ruft den PropertyOrder ab oder legt ihn fest.
        /// </summary>
        public virtual Nullable<int> UOrder
        {
            get
            {
                return mUOrder;
            }
            set
            {
                Modified = true;
                mUOrder = value;
            }
        }

        /// <summary>
        /// Ruft die CutomFields ab oder legt sie fest.
        /// </summary>
        public virtual Dictionary<String, Object> CustomFields
        {
            // Adding entries through this getter does not set Modified. Only replacing the whole
            // dictionary does.
            get
            {
                return mCustomFields;
            }
            set
            {
                Modified = true;
                // Update and Insert turn each key into a column name, so keys must be valid column
                // names of the table.
                mCustomFields = value;
            }
        }

        #endregion
    }
}
