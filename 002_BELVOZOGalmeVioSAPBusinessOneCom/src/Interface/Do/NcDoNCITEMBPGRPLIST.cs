/*
 * Concrete data-object type that adds nothing to its base class.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
	public class NcDoNCITEMBPGRPLIST: NcDoNCITEMBPGRPLISTBase
	{
	}
}
