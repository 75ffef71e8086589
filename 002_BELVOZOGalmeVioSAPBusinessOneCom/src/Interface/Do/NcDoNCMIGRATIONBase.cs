/*
 * Holds a migration row with Num, Code, Name and a per-instance CustomFields dictionary; the
 * strings start null and the dictionary starts empty. Each setter raises the inherited Modified
 * flag.
 */
using System;
using System.Collections.Generic;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCMIGRATIONBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
	{
		/// <summary>
		/// Num is held as a string; nothing here parses or checks it.
		/// </summary>
		public virtual System.String Num
		{
            get
			{
				return mNum;
			}
			set
			{
				Modified = true;
				mNum = value;
			}
		}
		
		private System.String mNum;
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
