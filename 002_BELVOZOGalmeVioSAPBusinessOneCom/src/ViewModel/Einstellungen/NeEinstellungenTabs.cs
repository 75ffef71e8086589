namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// Die Reiter der Einstellungen, mit denen die View geöffnet werden kann.
    /// </summary>
    public enum NeEinstellungenTabs
    {
        Allgemein,
        Verkaufseinheiten,
        Hersteller,
        Plattformen,
        Eigenschaften,
        Sprachen,
        Kategorien,
        Mengeneinheiten
    }
}
