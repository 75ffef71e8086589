namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    /// <summary>
    /// Starts at 1; 0 is not a defined type.
    /// </summary>
    public enum NeMessageBoxType
    {
        Standard = 1,
        YesNo = 2,
        YesNoCancel = 3,
        OkTicket = 4,
        Cancel = 5,
        BackupWarning = 6,

        // Names used for the same box types.
        OkButton = Standard,
        Ok = Standard,
        INFO = Standard,
        Info = Standard,
        Information = Standard,
        Message = Standard,
        SAPGUI = Standard,
        mbt_Warning = Standard,
        Fehler_Ok = Standard,
        ERROR = OkTicket,
        Error = OkTicket,
        ErrorMessageBox = OkTicket,
        Error_LOG = OkTicket,
        Error_Large = OkTicket,
        Critical = OkTicket,
        YESNO = YesNo,
        Question = YesNo,
        QuestionYesNo = YesNo,
        Question_No_Yes = YesNo,
        OkCancel = YesNo,
        Warning_Cancel = YesNo,
        YES_NO_CANCEL = YesNoCancel,
        YesNoAbort = YesNoCancel
    }
}
