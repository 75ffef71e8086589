/*
 * Carries the data of one support ticket: subject, message, category, the requester's salutation,
 * name, phone and e-mail, and a license. NcTicketVM writes these fields through its property
 * setters and hands the whole object to NcTicketModel.TicketErstellen when sending.
 */
using GalmeVio.SAP.BusinessOne.Framework.NcWebSvc;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket
{
    public class NcTicketContext
    {
        public string TicketID { get; set; }
        public string Betreff { get; set; }
        public string Nachricht { get; set; }
        public TicketType TicketKategorie { get; set; }
        public string AnfragenderAnrede { get; set; }
        public string AnfragenderVorname { get; set; }
        public string AnfragenderNachname { get; set; }
        public string AnfragenderTelNummer { get; set; }
        public string AnfragenderEmail { get; set; }
        public string KundenLizenz { get; set; }
        public Inquirer tmpAnfragender { get; set; }
    }
}
