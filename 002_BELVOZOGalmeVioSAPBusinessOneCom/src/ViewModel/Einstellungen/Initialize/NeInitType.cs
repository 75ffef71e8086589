namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize
{
    /// <summary>
    /// Art der Artikel, für die eine Feldinitialisierung gilt: Masterartikel oder Variante (Slave).
    /// </summary>
    public enum NeInitType
    {
        Master,
        Slave
    }
}
