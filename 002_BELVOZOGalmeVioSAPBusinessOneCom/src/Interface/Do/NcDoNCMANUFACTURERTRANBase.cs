/*
 * Holds one manufacturer title translation keyed by UManufacturerCode and USysLangCode. The copy
 * constructor in NcDoNCMANUFACTURERTRAN fills UManufacturerCode, UTitle and USysLangCode through
 * these setters, so a copied object is marked modified, while Code, Name and CustomFields keep
 * their defaults.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCMANUFACTURERTRANBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		public virtual System.String UManufacturerCode
		{
            get
			{
				return mUManufacturerCode;
			}
			set
			{
				Modified = true;
				mUManufacturerCode = value;
			}
		}
		
		private System.String mUManufacturerCode;
		/// <summary>
		/// Nullable; the default constructor leaves it null, and the copy constructor sets it from
		/// its int argument unless the source translation is null.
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
