/*
 * Attachment kinds; CsvDatei, valued 1, is the only member.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeAttachmentType
    {
        CsvDatei = 1
    }
}
