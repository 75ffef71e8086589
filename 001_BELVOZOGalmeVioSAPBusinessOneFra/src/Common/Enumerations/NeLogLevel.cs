/*
 * Log levels numbered in steps of ten, from Info (10) to Debug (50).
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeLogLevel
    {
        Info = 10,
        Warn = 20,
        Error = 30,
        Fatal = 40,
        Debug = 50
    }
}
