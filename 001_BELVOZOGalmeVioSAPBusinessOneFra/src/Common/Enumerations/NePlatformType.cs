/*
 * Platforms numbered 0 to 4, with Standard as the zero value.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NePlatformType
    {
        Standard = 0,
        Shopware = 1,
        Oxid = 2,
        Amazon = 3,
        eBay = 4
    }
}
