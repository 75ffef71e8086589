namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations
{
    /// <summary>
    /// Anzeigemodi von Editorgruppen bzw. Verwaltungsgruppen
    /// </summary>
    public enum NeViewState
    {
        /// <summary>
        /// Spaced by 10; Unchanged discards edits and shows the stored values again.
        /// </summary>
        Unchanged = 10,             // Auf Wert in der Datenbank zurücksetzen
        Add = 20,                   // Bearbeitungsmodus zum Hinzufügen von Stammdaten
        Edit = 30,                  // Bearbeitungsmodus zum Bearbeiten von Stammdaten
        Find = 40                   // Suchmodus um Stammdaten zu selektieren
    }
}
