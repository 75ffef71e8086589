/*
 * Holds one translated title and short name for a property value, keyed by UPropertyValueCode and
 * USysLangCode. NcDoNCPROPERTYVALUETRAN copies the code, UTitle and UValueShortName from a
 * standard translation and shows UTitle through ToString.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCPROPERTYVALUETRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
	{
		public virtual System.String Code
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
		
		private System.String mCode;
		public virtual System.String Name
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
		
		private System.String mName;
		public virtual System.String UPropertyValueCode
		{
            get
			{
				return mUPropertyValueCode;
			}
			set
			{
				Modified = true;
				mUPropertyValueCode = value;
			}
		}
		
		private System.String mUPropertyValueCode;
		public virtual System.Nullable<System.Int32> USysLangCode
		{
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
		
		private System.Nullable<System.Int32> mUSysLangCode;
		/// <summary>
		/// ToString in NcDoNCPROPERTYVALUETRAN returns this field directly, so it yields null while
		/// UTitle is unset.
		/// </summary>
		public virtual System.String UTitle
		{
            get
			{
				return mUTitle;
			}
			set
			{
				Modified = true;
				mUTitle = value;
			}
		}
		
		private System.String mUTitle;
		/// <summary>
		/// The copy constructor copies this together with UTitle; neither field is checked for null
		/// or empty.
		/// </summary>
		public virtual System.String UValueShortName
		{
            get
			{
				return mUValueShortName;
			}
			set
			{
				Modified = true;
				mUValueShortName = value;
			}
		}
		
		private System.String mUValueShortName;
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
		
		/// <summary>
		/// Each instance has its own dictionary, and the copy constructor does not copy it.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
