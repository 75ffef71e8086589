/*
 * Holds one migration configuration row whose UMigrationCode, UDataType, UProperty and UValue are
 * plain strings that this class stores without parsing or validation. NcDoNCMIGRATIONCONFIG adds
 * only a ToString over Name.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCMIGRATIONCONFIGBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		/// <summary>
		/// NcDoNCMIGRATIONCONFIG.ToString returns this field, and a null or empty value here shows
		/// as an empty string.
		/// </summary>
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
		public virtual System.String UMigrationCode
		{
            get
			{
				return mUMigrationCode;
			}
			set
			{
				Modified = true;
				mUMigrationCode = value;
			}
		}
		
		private System.String mUMigrationCode;
		public virtual System.String UDataType
		{
            get
			{
				return mUDataType;
			}
			set
			{
				Modified = true;
				mUDataType = value;
			}
		}
		
		private System.String mUDataType;
		public virtual System.String UProperty
		{
            get
			{
				return mUProperty;
			}
			set
			{
				Modified = true;
				mUProperty = value;
			}
		}
		
		private System.String mUProperty;
		/// <summary>
		/// UValue is typed as string whatever UDataType holds, and this class does no conversion
		/// between them.
		/// </summary>
		public virtual System.String UValue
		{
            get
			{
				return mUValue;
			}
			set
			{
				Modified = true;
				mUValue = value;
			}
		}
		
		private System.String mUValue;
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
		/// Entries added to this dictionary do not set Modified; only replacing it through the
		/// setter does.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
