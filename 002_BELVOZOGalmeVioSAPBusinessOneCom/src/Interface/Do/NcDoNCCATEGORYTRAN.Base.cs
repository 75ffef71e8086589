/*
 * Data object with a string Code and Name, eight further values and a dictionary of extra fields
 * keyed by name. One of the eight values is a nullable int; the rest are strings. Every property
 * setter sets the inherited Modified flag to true before it stores the value. It does this even
 * when the new value equals the old one, so Modified records that a write happened, not that the
 * data changed. Nothing clears the flag here.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCCATEGORYTRANBase : NcDo
	{
		private string mCode;
		private string mName;
		private string mUCategoryCode;
		/// <summary>
		/// Nullable, so "no value" (null) stays distinct from 0.
		/// </summary>
		private Nullable<int> mUSysLangCode;
		private string mUTitle;
		private string mUMetaTitle;
		private string mUMetaDescription;
		private string mUKeywords;
		private string mUImage;
		private string mUDescription;
		#region Externe Api-Felder
		/// <summary>
		/// Starts as an empty dictionary, so CustomFields is never null unless null is assigned.
		/// Adding or removing entries through the getter does not set Modified; only assigning a
		/// whole new dictionary does.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
		public virtual string Code { get { return this.mCode; } set { this.Modified = true; this.mCode = value; } }
		public virtual string Name { get { return this.mName; } set { this.Modified = true; this.mName = value; } }
		public virtual string UCategoryCode { get { return this.mUCategoryCode; } set { this.Modified = true; this.mUCategoryCode = value; } }
		public virtual Nullable<int> USysLangCode { get { return this.mUSysLangCode; } set { this.Modified = true; this.mUSysLangCode = value; } }
		public virtual string UTitle { get { return this.mUTitle; } set { this.Modified = true; this.mUTitle = value; } }
		public virtual string UMetaTitle { get { return this.mUMetaTitle; } set { this.Modified = true; this.mUMetaTitle = value; } }
		public virtual string UMetaDescription { get { return this.mUMetaDescription; } set { this.Modified = true; this.mUMetaDescription = value; } }
		public virtual string UKeywords { get { return this.mUKeywords; } set { this.Modified = true; this.mUKeywords = value; } }
		public virtual string UImage { get { return this.mUImage; } set { this.Modified = true; this.mUImage = value; } }
		public virtual string UDescription { get { return this.mUDescription; } set { this.Modified = true; this.mUDescription = value; } }

		public virtual Dictionary<string, object> CustomFields { get { return mCustomFields; } set { this.Modified = true; mCustomFields = value; } }
		#endregion Externe Api-Felder
	}
}
