/*
 * Holds one row of the item platform table as plain string properties, each backed by a private
 * field whose setter raises the inherited Modified flag before storing the value.
 * NcDoNCITEMPLATFORM.InitializeDo fills the keys, UActive and the *Source fields through these
 * setters, so a freshly initialized object is marked modified. Boolean and data-source values are
 * kept as database strings produced by NcDBCastHelper, not as typed values.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMPLATFORMBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
	{
		public virtual System.String Code
		{
            get
			{
				return mCode;
			}
			set
			{
				// Modified is set on every assignment, even when the new value equals the old one,
				// so writing back an unchanged value still counts as a change.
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
		public virtual System.String UItemCode
		{
            get
			{
				return mUItemCode;
			}
			set
			{
				Modified = true;
				mUItemCode = value;
			}
		}
		
		private System.String mUItemCode;
		public virtual System.String UPlatformCode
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
		
		private System.String mUPlatformCode;
		public virtual System.String UEAN
		{
            get
			{
				return mUEAN;
			}
			set
			{
				Modified = true;
				mUEAN = value;
			}
		}
		
		/// <summary>
		/// InitializeDo sets only UEANSource and never this field, so it stays null after
		/// initialization until assigned.
		/// </summary>
		private System.String mUEAN;
		public virtual System.String UEANSource
		{
            get
			{
				return mUEANSource;
			}
			set
			{
				Modified = true;
				mUEANSource = value;
			}
		}
		
		private System.String mUEANSource;
		public virtual System.String UActive
		{
            get
			{
				return mUActive;
			}
			set
			{
				Modified = true;
				mUActive = value;
			}
		}
		
		private System.String mUActive;
		public virtual System.String UPricesSource
		{
            get
			{
				return mUPricesSource;
			}
			set
			{
				Modified = true;
				mUPricesSource = value;
			}
		}
		
		private System.String mUPricesSource;
		public virtual System.String UCrossSellingSource
		{
            get
			{
				return mUCrossSellingSource;
			}
			set
			{
				Modified = true;
				mUCrossSellingSource = value;
			}
		}
		
		private System.String mUCrossSellingSource;
		public virtual System.String UPropertiesSource
		{
            get
			{
				return mUPropertiesSource;
			}
			set
			{
				Modified = true;
				mUPropertiesSource = value;
			}
		}
		
		private System.String mUPropertiesSource;
		public virtual System.String UImagesSource
		{
            get
			{
				return mUImagesSource;
			}
			set
			{
				Modified = true;
				mUImagesSource = value;
			}
		}
		
		private System.String mUImagesSource;
		public virtual System.String UDocumentsSource
		{
            get
			{
				return mUDocumentsSource;
			}
			set
			{
				Modified = true;
				mUDocumentsSource = value;
			}
		}
		
		private System.String mUDocumentsSource;
		public virtual System.String UActiveSource
		{
            get
			{
				return mUActiveSource;
			}
			set
			{
				Modified = true;
				mUActiveSource = value;
			}
		}
		
		private System.String mUActiveSource;
		public virtual System.String UListType
		{
            get
			{
				return mUListType;
			}
			set
			{
				Modified = true;
				mUListType = value;
			}
		}
		
		/// <summary>
		/// Starts as "B" through the field initializer, which bypasses the setter, so this default
		/// alone does not set Modified; InitializeDo does not change it.
		/// </summary>
		private System.String mUListType = "B";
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
		/// Each instance gets its own empty dictionary. Adding or removing entries goes through the
		/// getter and does not set Modified; only replacing the whole dictionary through the setter
		/// does.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();

	}
}
