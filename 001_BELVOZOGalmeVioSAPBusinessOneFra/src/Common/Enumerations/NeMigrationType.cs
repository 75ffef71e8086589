/*
 * Migration run kinds: Insert (0), Update (1) and NewImport (2).
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeMigrationType
    {
        Insert = 0,
        Update = 1,
        NewImport = 2,
    }
}
