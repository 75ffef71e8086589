using System;
using System.IO;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General
{
    /// <summary>
    /// Schreibt das Protokoll der Datenübernahme zeilenweise in eine Textdatei.
    /// </summary>
    public class NcArtikelSuiteLogger
    {
        private static readonly NcArtikelSuiteLogger mInstance = new NcArtikelSuiteLogger();
        private readonly object mLock = new object();

        private NcArtikelSuiteLogger()
        {
        }

        /// <summary>
        /// Einzige Instanz.
        /// </summary>
        public static NcArtikelSuiteLogger Instance
        {
            get { return mInstance; }
        }

        /// <summary>
        /// Hängt die Meldung als Zeile an die Datei pFilePath an.
        /// </summary>
        public void WriteLocal(string pMessage, string pFilePath)
        {
            lock (mLock)
            {
                File.AppendAllText(pFilePath, pMessage + Environment.NewLine);
            }
        }
    }
}
