/*
 * Holds one value row for an item property. UItemPropertyCode and USysLangCode are the keys that
 * NcDoNCITEMPROPERTYVALUE.InitializeDo sets, and the value itself sits in the int, double or text
 * field. Every setter raises the inherited Modified flag.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMPROPERTYVALUEBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		public virtual System.String UItemPropertyCode
		{
            get
			{
				return mUItemPropertyCode;
			}
			set
			{
				Modified = true;
				mUItemPropertyCode = value;
			}
		}
		
		private System.String mUItemPropertyCode;
		/// <summary>
		/// Nullable, so null means never assigned; InitializeDo replaces null with 0 for both
		/// numeric fields, and CopyDo carries over the source's value, including null.
		/// </summary>
		public virtual System.Nullable<System.Int32> UIntValue
		{
            get
			{
				return mUIntValue;
			}
			set
			{
				Modified = true;
				mUIntValue = value;
			}
		}
		
		private System.Nullable<System.Int32> mUIntValue;
		public virtual System.Nullable<System.Double> UDoubleValue
		{
            get
			{
				return mUDoubleValue;
			}
			set
			{
				Modified = true;
				mUDoubleValue = value;
			}
		}
		
		private System.Nullable<System.Double> mUDoubleValue;
		public virtual System.String UTextValue
		{
            get
			{
				return mUTextValue;
			}
			set
			{
				Modified = true;
				mUTextValue = value;
			}
		}
		
		private System.String mUTextValue;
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
		/// Changing entries in this dictionary does not set Modified; only assigning a new
		/// dictionary does, and CopyDo does not copy it.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
