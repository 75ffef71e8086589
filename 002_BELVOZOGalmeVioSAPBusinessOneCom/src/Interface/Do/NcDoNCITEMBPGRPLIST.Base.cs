/*
 * Data object with two string codes, a string and a nullable int code, and a dictionary of extra
 * fields. Each setter sets the inherited Modified flag to true on every assignment.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMBPGRPLISTBase : NcDo
	{
		private string mCode;
		private string mName;
		private string mUItemPlatformCode;
		/// <summary>
		/// Nullable, so a missing group code (null) stays distinct from group 0.
		/// </summary>
		private Nullable<int> mUCustomerGroupCode;
		#region Externe Api-Felder
		/// <summary>
		/// Editing this dictionary through the getter does not set Modified; only assigning a new
		/// dictionary does.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
		public virtual string Code { get { return this.mCode; } set { this.Modified = true; this.mCode = value; } }
		public virtual string Name { get { return this.mName; } set { this.Modified = true; this.mName = value; } }
		public virtual string UItemPlatformCode { get { return this.mUItemPlatformCode; } set { this.Modified = true; this.mUItemPlatformCode = value; } }
		public virtual Nullable<int> UCustomerGroupCode { get { return this.mUCustomerGroupCode; } set { this.Modified = true; this.mUCustomerGroupCode = value; } }

		public virtual Dictionary<string, object> CustomFields { get { return mCustomFields; } set { this.Modified = true; mCustomFields = value; } }
		#endregion Externe Api-Felder
	}
}
