/*
 * Holds the fields of a language record as a data object derived from NcDo: a code, a name, a
 * platform code, a nullable system language code and a dictionary of user-defined fields. Every
 * setter sets the inherited Modified flag to true before it stores the value. It does this even
 * when the new value equals the old one, so any assignment marks the object as changed.
 * NcDoNCLANGUAGE builds on this class and adds the link to a language view model.
 */
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCLANGUAGEBase : Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        private string mUPlatformCode;
        private int? mUSysLangCode;
        /// <summary>
        /// Starts as an empty dictionary so that CustomFields is not null on a new object. Adding
        /// entries through the returned reference does not touch Modified; only assigning a whole
        /// dictionary does.
        /// </summary>
        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();


        /// <summary>
        /// CODE.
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
        /// NAME.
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
        /// U_PlatformCode.
        /// </summary>
        public virtual string UPlatformCode
        {
            get
            {
                return mUPlatformCode;
            }
            set
            {
                Modified = true;
                mUPlatformCode = value;
            }
        }

        /// <summary>
        /// U_SysLangCode.
        /// </summary>
        public virtual int? USysLangCode
        {
            // Null until a value is assigned; no range is checked here.
            get
            {
                return mUSysLangCode;
            }
            set
            {
                Modified = true;
                mUSysLangCode = value;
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
