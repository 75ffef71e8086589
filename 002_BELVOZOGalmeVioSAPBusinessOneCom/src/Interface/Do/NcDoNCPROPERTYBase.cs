/*
 * Holds the code, the name, a value type held as a string and a dictionary of user-defined fields
 * of the record that NcDoNCPROPERTY extends with translations. Each setter sets the inherited
 * Modified flag to true before storing its value. Any assignment, whether or not the value
 * changes, therefore marks the object as changed.
 */
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCPROPERTYBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        /// <summary>
        /// Kept as a plain string. Nothing here restricts which value types are allowed.
        /// </summary>
        private string mUValueType;
        /// <summary>
        /// Starts empty, not null. Changes made through the returned reference do not set Modified;
        /// only assigning a new dictionary does.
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
        /// U_ValueType.
        /// </summary>
        public virtual string UValueType
        {
            get
            {
                return mUValueType;
            }
            set
            {
                Modified = true;
                mUValueType = value;
            }
        }


        /// <summary>
        /// UDF Haltung.
        /// </summary>
        public virtual Dictionary<string, object> CustomFields
        {
            get
            {
                return mCustomFields;
            }
            set
            {
                Modified = true;
                mCustomFields = value;
            }
        }
    }
}
