/*
 * Holds the code, the name and the user-defined fields of the record that NcDoNCMANUFACTURER
 * extends with translations. Each setter sets the inherited Modified flag to true before storing.
 * Any assignment, even of an equal value, therefore marks the object as changed.
 */
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCMANUFACTURERBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        /// <summary>
        /// Starts empty, not null. Adding entries through the returned reference leaves Modified
        /// untouched.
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
