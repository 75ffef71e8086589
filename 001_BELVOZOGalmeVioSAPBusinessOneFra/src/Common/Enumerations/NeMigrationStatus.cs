/*
 * Migration states: NotStarted (0), InProgress (1), Successful (2) and Failed (3).
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeMigrationStatus
    {
        NotStarted = 0,
        InProgress = 1,
        Successful = 2,
        Failed = 3
    }
}
