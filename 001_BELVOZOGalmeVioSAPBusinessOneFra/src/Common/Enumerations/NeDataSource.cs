/*
 * Data source choices spaced by ten, from Keine (10) to MasterItem (30).
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeDataSource
    {
        Keine = 10,
        Standardplattform = 20,
        MasterItem = 30
    }
}
