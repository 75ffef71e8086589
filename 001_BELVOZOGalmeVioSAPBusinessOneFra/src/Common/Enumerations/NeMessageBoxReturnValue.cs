/*
 * Message box results numbered 0 to 4, with OK as zero.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeMessageBoxReturnValue
    {
        OK = 0,
        Yes = 1,
        No = 2,
        Cancel = 3,
        Ticket = 4
    }
}
