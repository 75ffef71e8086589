/*
 * Holds the code, the name, a nullable UType and a dictionary of user-defined fields of the record
 * that NcDoNCPLATFORM displays by Name. Every setter sets the inherited Modified flag to true
 * before it stores the value. Any assignment, even one that repeats the current value, therefore
 * marks the object as changed.
 */
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCPLATFORMBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        /// <summary>
        /// Null until assigned. No range of UType values is checked here.
        /// </summary>
        private int? mUType;
        /// <summary>
        /// Starts as an empty dictionary. Entries added through the CustomFields getter change it
        /// without setting Modified.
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
        /// UType.
        /// </summary>
        public virtual int? UType
        {
            get
            {
                return mUType;
            }
            set
            {
                Modified = true;
                mUType = value;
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
