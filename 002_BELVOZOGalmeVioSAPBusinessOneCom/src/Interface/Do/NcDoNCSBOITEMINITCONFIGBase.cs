/*
 * Holds one configuration row with UInitType, UProperty, UValue and UCopy, all plain strings that
 * this class stores without parsing or validation. Each setter raises the inherited Modified flag
 * on every assignment, including one that writes an unchanged value, and CustomFields is a
 * separate dictionary for each instance.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCSBOITEMINITCONFIGBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		public virtual System.String UInitType
		{
            get
			{
				return mUInitType;
			}
			set
			{
				Modified = true;
				mUInitType = value;
			}
		}
		
		private System.String mUInitType;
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
		/// <summary>
		/// UCopy is stored as a string, not as a typed value, and nothing here converts it.
		/// </summary>
		public virtual System.String UCopy
		{
            get
			{
				return mUCopy;
			}
			set
			{
				Modified = true;
				mUCopy = value;
			}
		}
		
		private System.String mUCopy;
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
		/// Adding entries leaves Modified unchanged; only replacing the dictionary sets it.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
