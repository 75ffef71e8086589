namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    /// <summary>
    /// Values 0 to 3 in order from not yet run to succeeded.
    /// </summary>
    public enum MigrationCheckStatus
    {
        Unchecked = 0, // Migration noch nicht durchgeführt.
        InProgress = 1, // Migration läuft.
        Failed = 2, // Migration Fehlgeschlagen.
        Passed = 3, // Migration erfolgreich durchgeführt.

        // Names used for the same states.
        None = Unchecked,
        Completed = Passed,
        Succesfull = Passed,
        OK = Passed
    }
}
