/*
 * Message box variants numbered 1 to 6, from Standard to BackupWarning.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    public enum NeMessageBoxType
    {
        Standard = 1,
        YesNo = 2,
        YesNoCancel = 3,
        OkTicket = 4,
        Cancel = 5,
        BackupWarning = 6
    }
}
