/*
 * Module numbers; PIM, valued 1, is the only member.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeComSuiteModules
    {
        PIM = 1,
    }
}
