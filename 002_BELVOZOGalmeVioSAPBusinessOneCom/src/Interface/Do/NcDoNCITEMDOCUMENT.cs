/*
 * InitializeDo binds a document row to a platform code with empty texts and language 0, and CopyDo
 * takes the description, file name and language from another row.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	/// <summary>
	/// Interface object for table 'NCITEMDOCUMENT'
	/// </summary>
	public class NcDoNCITEMDOCUMENT : NcDoNCITEMDOCUMENTBase
	{
		#region Methods
		
		internal void InitializeDo(string pItemPlatformCode)
		{
			UItemPlatformCode = pItemPlatformCode;
			Code = null;
			Name = null;
			UDescription = string.Empty;
			UFileName = string.Empty;
			USysLangCode = 0;
		}
		
		/// <summary>
		/// Code, Name and platform code stay as they are on this row.
		/// </summary>
		internal void CopyDo(NcDoNCITEMDOCUMENT pSourceDo)
		{
			UDescription = pSourceDo.UDescription;
			UFileName = pSourceDo.UFileName;
			USysLangCode = pSourceDo.USysLangCode;
		}
		
		#endregion
	}
}
