using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// UUnitOfMeasureCode and USysLangCode together identify one translation of a measurement unit.
	/// Every setter sets Modified to true, even when the new value equals the old one, so assigning
	/// a property always counts as a change.
	/// </summary>
	public class NcDoNCUNITOFMEASURETRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		/// <summary>
		/// This links the row to its unit of measurement through the unit's Code.
		/// </summary>
		public virtual System.String UUnitOfMeasureCode
		{
            get
			{
				return mUUnitOfMeasureCode;
			}
			set
			{
				Modified = true;
				mUUnitOfMeasureCode = value;
			}
		}
		
		private System.String mUUnitOfMeasureCode;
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
		/// The short name is read by ShortName in the unit of measurement when this row is its
		/// translation.
		/// </summary>
		public virtual System.String UShortName
		{
            get
			{
				return mUShortName;
			}
			set
			{
				Modified = true;
				mUShortName = value;
			}
		}
		
		private System.String mUShortName;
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
