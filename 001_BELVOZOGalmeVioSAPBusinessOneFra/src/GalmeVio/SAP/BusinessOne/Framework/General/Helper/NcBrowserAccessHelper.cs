using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;

namespace GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    public static class NcBrowserAccessHelper
    {
        /// <summary>
        /// Lädt den Dateipfad einer Datei, die über die Dateiauswahl der SBO-Applikation gewählt wird.
        /// </summary>
        /// <returns>Dateipfad oder ein leerer String bei einem Fehler.</returns>
        public static string GetFileFromBrowser()
        {
            try
            {
                // Errors are logged and an empty string is returned, so callers must treat "" as
                // "no file".
                return NcEnvironment.SboApp.GetFileFromBrowser();
            }
            catch (Exception e)
            {
                NcEnvironment.Log.Error(e, "Fehler beim Import des Bildes: {0}", e.Message);
                return string.Empty;
            }
        }
    }
}
