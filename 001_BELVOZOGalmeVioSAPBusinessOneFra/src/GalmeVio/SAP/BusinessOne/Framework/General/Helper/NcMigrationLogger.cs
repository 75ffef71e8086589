using System;
using System.Globalization;
using System.IO;

namespace GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Lokales Protokoll der Datenübernahme und der Datenbankzugriffe: Tagesdateien migration_*.log
    /// im Log-Verzeichnis, die einem Ticket beigelegt werden.
    /// </summary>
    public static class NcMigrationLogger
    {
        private static readonly object mLock = new object();

        /// <summary>
        /// Schreibt einen Fehler in migration_errors_JJJJMMTT.log.
        /// </summary>
        public static void WriteErrorLocal(string pMessage)
        {
            Schreiben("migration_errors", pMessage);
        }

        /// <summary>
        /// Schreibt einen Fehler des Company-Objekts (DI-API) in migration_com_JJJJMMTT.log.
        /// </summary>
        public static void WriteMigrationCOMObjectErrorsLocal(string pMessage)
        {
            Schreiben("migration_com", pMessage);
        }

        private static void Schreiben(string pDateiPraefix, string pMessage)
        {
            try
            {
                string tmpPfad = Path.Combine(new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment().LogVerzeichnis,
                                              string.Format("{0}_{1:yyyyMMdd}.log", pDateiPraefix, DateTime.Now));
                lock (mLock)
                {
                    File.AppendAllText(tmpPfad, string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1}{2}", DateTime.Now, pMessage, Environment.NewLine));
                }
            }
            catch (Exception)
            {
                // Das Protokollieren darf den Ablauf nie unterbrechen.
            }
        }
    }
}
