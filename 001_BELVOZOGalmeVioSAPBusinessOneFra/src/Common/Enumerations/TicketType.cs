/*
 * Ticket categories 39 to 42, the same numbers as the web service's ComSuite ticket types.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum TicketType
    {
        Fehler = 39,
        Beratung = 40,
        Lizenz = 41,
        Buchhaltung = 42
    }
}
