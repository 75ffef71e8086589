/*
 * InitializeDo binds an item-property row to a platform and property code, with no value code and
 * UVarRelevant encoded as false. CopyDo copies only those two data fields.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object for table 'NCITEMPROPERTY'
	/// </summary>
	public class NcDoNCITEMPROPERTY : NcDoNCITEMPROPERTYBase
	{
		#region Properties
		
		public NcDoNCITEMPROPERTYVALUE ItemPropertyValue { get; set; }
		
		#endregion
		
		#region Methods
		
		internal void InitializeDo(string pItemPlatformCode, string pPropertyCode)
		{
			UItemPlatformCode = pItemPlatformCode;
			UPropertyCode = pPropertyCode;
			UPropertyValueCode = null;
			UVarRelevant  = NcDBCastHelper.BoolToDBString(false);
		}
		
		internal void CopyDo(NcDoNCITEMPROPERTY pSourceDo)
		{
			UPropertyValueCode = pSourceDo.UPropertyValueCode;
			UVarRelevant = pSourceDo.UVarRelevant;
		}
		
		/// <summary>
		/// Returns Name, which InitializeDo never sets, so the result can be null.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
		
		#endregion
	}
}
