/*
 * Holds one property title translation keyed by UPropertyCode and USysLangCode.
 * NcDoNCPROPERTYTRAN's copy constructor copies UPropertyCode and UTitle from a standard
 * translation and sets a new USysLangCode through these setters, so the copy is marked modified;
 * Code and Name are not copied.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCPROPERTYTRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		public virtual System.String UPropertyCode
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
		
		private System.String mUPropertyCode;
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
		/// UTitle is the only text field here; when the object is built by the copy constructor, it
		/// holds the standard translation's title until overwritten.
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
		
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
