/*
 * Holds one translation row for an item on a platform, keyed by UItemPlatformCode and
 * USysLangCode, with six text fields and six matching *Source fields. NcDoNCITEMTRAN.InitializeDo
 * sets the keys and writes the same data-source string to all six source fields, but leaves the
 * text fields null. Each setter raises the inherited Modified flag before storing, whether or not
 * the value changed.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMTRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
	{
		/// <summary>
		/// Code and Name are not set by InitializeDo and remain null until assigned.
		/// </summary>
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
		public virtual System.String UItemPlatformCode
		{
            get
			{
				return mUItemPlatformCode;
			}
			set
			{
				Modified = true;
				mUItemPlatformCode = value;
			}
		}
		
		private System.String mUItemPlatformCode;
		/// <summary>
		/// Nullable, so an unset language code stays distinguishable from 0; InitializeDo always
		/// assigns a concrete int.
		/// </summary>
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
		/// The text fields below stay null after InitializeDo; each is paired by name with a
		/// *Source field further down, for example UTitle with UTitleSource and UMetaDescription
		/// with UMetaDescSource.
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
		public virtual System.String UDescription
		{
            get
			{
				return mUDescription;
			}
			set
			{
				Modified = true;
				mUDescription = value;
			}
		}
		
		private System.String mUDescription;
		public virtual System.String UShortDescription
		{
            get
			{
				return mUShortDescription;
			}
			set
			{
				Modified = true;
				mUShortDescription = value;
			}
		}
		
		private System.String mUShortDescription;
		public virtual System.String UMetaTitle
		{
            get
			{
				return mUMetaTitle;
			}
			set
			{
				Modified = true;
				mUMetaTitle = value;
			}
		}
		
		private System.String mUMetaTitle;
		public virtual System.String UMetaDescription
		{
            get
			{
				return mUMetaDescription;
			}
			set
			{
				Modified = true;
				mUMetaDescription = value;
			}
		}
		
		private System.String mUMetaDescription;
		/// <summary>
		/// Its source partner is spelled UKeyWordsSource, and InitializeDo sets only that partner,
		/// not this field.
		/// </summary>
		public virtual System.String UKeywords
		{
            get
			{
				return mUKeywords;
			}
			set
			{
				Modified = true;
				mUKeywords = value;
			}
		}
		
		private System.String mUKeywords;
		/// <summary>
		/// The six *Source fields hold the string from NcDBCastHelper.DataSourceToDBString;
		/// InitializeDo writes the same value to all six, so they differ only after later
		/// assignments.
		/// </summary>
		public virtual System.String UDescriptionSource
		{
            get
			{
				return mUDescriptionSource;
			}
			set
			{
				Modified = true;
				mUDescriptionSource = value;
			}
		}
		
		private System.String mUDescriptionSource;
		public virtual System.String UShortDescSource
		{
            get
			{
				return mUShortDescSource;
			}
			set
			{
				Modified = true;
				mUShortDescSource = value;
			}
		}
		
		private System.String mUShortDescSource;
		public virtual System.String UMetaTitleSource
		{
            get
			{
				return mUMetaTitleSource;
			}
			set
			{
				Modified = true;
				mUMetaTitleSource = value;
			}
		}
		
		private System.String mUMetaTitleSource;
		public virtual System.String UMetaDescSource
		{
            get
			{
				return mUMetaDescSource;
			}
			set
			{
				Modified = true;
				mUMetaDescSource = value;
			}
		}
		
		private System.String mUMetaDescSource;
		public virtual System.String UKeyWordsSource
		{
            get
			{
				return mUKeyWordsSource;
			}
			set
			{
				Modified = true;
				mUKeyWordsSource = value;
			}
		}
		
		private System.String mUKeyWordsSource;
		public virtual System.String UTitleSource
		{
            get
			{
				return mUTitleSource;
			}
			set
			{
				Modified = true;
				mUTitleSource = value;
			}
		}
		
		private System.String mUTitleSource;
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
		/// Each instance has its own dictionary; changing its entries bypasses the setter and
		/// leaves Modified as it was.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
