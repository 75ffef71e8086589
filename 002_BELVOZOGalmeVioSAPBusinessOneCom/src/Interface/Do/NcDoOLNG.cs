/*
 * A concrete data class that adds nothing to the fields it inherits.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoOLNG : NcDoOLNGBase
	{
		public NcDoOLNG()
		{
		}
	}
}
