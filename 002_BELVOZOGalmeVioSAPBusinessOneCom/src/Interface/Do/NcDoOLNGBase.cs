/*
 * Holds one language row as nullable codes and text fields plus a dictionary of custom fields.
 * Every setter sets Modified to true before storing the value, so assigning even an unchanged
 * value marks the object as changed. Field initializers do not go through the setters, so a new
 * object is not marked by its defaults.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoOLNGBase : Framework.Interface.Do.NcDo
	{
		#region *** Attribute ***
		#region *** Code (ID) ***
		private int? mCode;
		/// <summary>
		/// Nullable, so a new object has no Code until one is assigned.
		/// </summary>
		virtual public int? Code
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
		#endregion // Code

		#region *** ShortName ***
		private string mShortName;
		virtual public string ShortName
		{
			get
			{
				return mShortName;
			}
			set
			{
                Modified = true;
				mShortName = value;
			}
		}
		#endregion // ShortName


		#region *** Name ***
		private string mName;
		virtual public string Name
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
		#endregion // Name


		#region *** SysLang ***
		private int? mSysLang;
		virtual public int? SysLang
		{
			get
			{
				return mSysLang;
			}
			set
			{
                Modified = true;
				mSysLang = value;
			}
		}
		#endregion // SysLang


      #region *** Locked ***
        /// <summary>
        /// Starts as "N" without raising Modified; only an explicit assignment marks the object as
        /// changed.
        /// </summary>
        private string mLocked = "N";
        virtual public string Locked
        {
            get
            {
                return mLocked;
            }
            set
            {
                Modified = true;
                mLocked = value;
            }
        }
        #endregion // Locked


      #region *** DataSource ***
        private string mDataSource = "N";
        virtual public string DataSource
        {
            get
            {
                return mDataSource;
            }
            set
            {
                Modified = true;
                mDataSource = value;
            }
        }
        #endregion // DataSource


		#region *** UserSign ***
		private int? mUserSign;
		virtual public int? UserSign
		{
			get
			{
				return mUserSign;
			}
			set
			{
                Modified = true;
				mUserSign = value;
			}
		}
		#endregion // UserSign


		#region *** CustomFields ***
		/// <summary>
		/// Adding to or removing from this dictionary does not set Modified; only assigning a new
		/// dictionary does, and the setter also accepts null.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
		virtual public Dictionary<string, object> CustomFields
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
		#endregion // CustomFields
		#endregion // Attribute
	}
}
