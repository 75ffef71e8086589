/*
 * Holds a row with Code, Name and a nullable integer UNextNum, plus a per-instance CustomFields
 * dictionary; each setter raises the inherited Modified flag.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCTABLECODESBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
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
		/// UNextNum starts null, and this class never increments it; any update must be written
		/// through the setter, which also marks the row modified.
		/// </summary>
		public virtual System.Nullable<System.Int32> UNextNum
		{
            get
			{
				return mUNextNum;
			}
			set
			{
				Modified = true;
				mUNextNum = value;
			}
		}
		
		private System.Nullable<System.Int32> mUNextNum;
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
