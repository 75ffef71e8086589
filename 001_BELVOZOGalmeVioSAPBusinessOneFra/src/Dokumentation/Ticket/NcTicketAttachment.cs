/*
 * Describes one ticket attachment by type, file path, name and content. NcTicketVM creates these
 * from picked files, filling only Name and AttachmentPath, and uses Name both to reject duplicates
 * and to sort the list.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket
{
    /// <summary>
    /// Stellt Informationen eines Ticketanhanges zur Verfügung
    /// </summary>
    public class NcTicketAttachment : NcBaseVM
    {
        public NeAttachmentType AttachmentType { get; set; }
        public string AttachmentPath { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }

        public NcTicketAttachment() : base(null)
        {
        }
    }
}
