using System.Threading;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper
{
    /// <summary>
    /// Klasse zur Bereitstellung von Browser Hilfsmethoden.
    /// </summary>
    public static class NcBrowserHelper
    {
        private const string SapProcessName = "SAP Business One";

        /// <summary>
        /// Zeigt einen Browser an und gibt den danach ausgewählten URL zurück.
        /// </summary>
        /// <param name="pUrl">Standard Url.</param>
        /// <returns>Ausgewählter Url.</returns>
        public static string ShowBrowser(string pUrl)
        {
            // The browser dialog needs an STA thread. Join blocks the caller until the dialog
            // closes.
            var tmpThread = new Thread(() =>
            {
                OpenBrowser(ref pUrl);
            });

            tmpThread.SetApartmentState(ApartmentState.STA);
            tmpThread.Start();
            tmpThread.Join();

            return pUrl;
        }

        private static void OpenBrowser(ref string pUrl)
        {
            var tmpBrowser = new NcRegistrierungBrowser(pUrl);
            tmpBrowser.ShowDialog();
            // The result is carried back through the captured pUrl. The browser's Name holds the
            // chosen URL.
            pUrl = tmpBrowser.Name;
        }
    }
}
