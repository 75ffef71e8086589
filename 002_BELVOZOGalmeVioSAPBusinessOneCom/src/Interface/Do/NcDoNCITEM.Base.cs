/*
 * Data object with string codes, a nullable double factor, two nullable DateTime values and a
 * dictionary of extra fields. Every property setter sets the inherited Modified flag to true
 * before it stores the value, whether or not the value differs. Values are stored exactly as
 * given: this class does no validation, conversion or cross-field checks.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMBase : NcDo
	{
		private string mCode;
		private string mName;
		private string mUMasterItemCode;
		private string mUManufacturerCode;
		private string mUUnitOfMeasValCode;
		/// <summary>
		/// Nullable, so an unset factor (null) stays distinct from 0. Callers that multiply by it
		/// must handle null themselves.
		/// </summary>
		private Nullable<double> mUUnitOfMeasFactor;
		private string mUSalesUnitCode;
		/// <summary>
		/// Stored as passed in. No time-zone conversion is applied, and nothing here checks how
		/// this value relates to UUpdateDate.
		/// </summary>
		private Nullable<DateTime> mUCreateDate;
		private Nullable<DateTime> mUUpdateDate;
		private string mUUnitsSource;
		#region Externe Api-Felder
		/// <summary>
		/// Starts empty. Editing entries through CustomFields does not set Modified; only assigning
		/// a new dictionary does.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
		public virtual string Code { get { return this.mCode; } set { this.Modified = true; this.mCode = value; } }
		public virtual string Name { get { return this.mName; } set { this.Modified = true; this.mName = value; } }
		public virtual string UMasterItemCode { get { return this.mUMasterItemCode; } set { this.Modified = true; this.mUMasterItemCode = value; } }
		public virtual string UManufacturerCode { get { return this.mUManufacturerCode; } set { this.Modified = true; this.mUManufacturerCode = value; } }
		public virtual string UUnitOfMeasValCode { get { return this.mUUnitOfMeasValCode; } set { this.Modified = true; this.mUUnitOfMeasValCode = value; } }
		public virtual Nullable<double> UUnitOfMeasFactor { get { return this.mUUnitOfMeasFactor; } set { this.Modified = true; this.mUUnitOfMeasFactor = value; } }
		public virtual string USalesUnitCode { get { return this.mUSalesUnitCode; } set { this.Modified = true; this.mUSalesUnitCode = value; } }
		public virtual Nullable<DateTime> UCreateDate { get { return this.mUCreateDate; } set { this.Modified = true; this.mUCreateDate = value; } }
		public virtual Nullable<DateTime> UUpdateDate { get { return this.mUUpdateDate; } set { this.Modified = true; this.mUUpdateDate = value; } }
		public virtual string UUnitsSource { get { return this.mUUnitsSource; } set { this.Modified = true; this.mUUnitsSource = value; } }

		public virtual Dictionary<string, object> CustomFields { get { return mCustomFields; } set { this.Modified = true; mCustomFields = value; } }
		#endregion Externe Api-Felder
	}
}
