/*
 * Data object with three string values (Code, Name, UValue) and a dictionary of extra fields. Each
 * setter sets the inherited Modified flag to true on every assignment, even when the value is
 * unchanged.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCCOMMONSETTINGSBase : NcDo
	{
		private string mCode;
		private string mName;
		private string mUValue;
		#region Externe Api-Felder
		/// <summary>
		/// Changes made to this dictionary through the getter leave Modified untouched; only
		/// replacing the whole dictionary sets it.
		/// </summary>
		private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();
		public virtual string Code { get { return this.mCode; } set { this.Modified = true; this.mCode = value; } }
		public virtual string Name { get { return this.mName; } set { this.Modified = true; this.mName = value; } }
		public virtual string UValue { get { return this.mUValue; } set { this.Modified = true; this.mUValue = value; } }

		public virtual Dictionary<string, object> CustomFields { get { return mCustomFields; } set { this.Modified = true; mCustomFields = value; } }
		#endregion Externe Api-Felder
	}
}
