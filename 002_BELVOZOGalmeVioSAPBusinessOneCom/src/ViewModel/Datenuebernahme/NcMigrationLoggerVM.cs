/*
 * Collects migration messages in two places: a text file named with the creation time, and an
 * observable list of per-item entries that a view can show. Constructing the logger fixes the file
 * path under the environment's log directory and deletes old log files there. Info, Error and
 * MigrationStep each prepend a timestamp and write one line through NcArtikelSuiteLogger. Only
 * Info and Error add entries to LogItems, and only when an item code is given. CloseCmd closes the
 * bound view.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Collections.Generic;
using SAPbobsCOM;
using SAPbouiCOM;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using NcEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcMigrationLoggerVM : NcBaseVM
    {
        #region Variablen

        private NcEnvironment mEnvironment;
        private NcObservableCollection<NcMigrationLogEntry> mLogItems = new NcObservableCollection<NcMigrationLogEntry>();
        private string mTextFilepath = "";

        #endregion Variablen

        #region Konstruktor

        public NcMigrationLoggerVM() : base(null)
        {
            AddCommands();
            // mEnvironment has no initializer and the constructor sets it nowhere else, so a new
            // NcEnvironment is always created here.
            if (mEnvironment == null)
            {
                mEnvironment = new NcEnvironment();
            }
            var tmpLogPath = mEnvironment.LogVerzeichnis;
            // The file name has minute precision, so loggers created within the same minute write
            // to the same file.
            mTextFilepath = Path.Combine(tmpLogPath, $"MigrationLogFile {DateTime.Now.ToString("yyyy-M-dd HH-mm")}.txt");
            //Überprüfe auf alle Dateien die bearbeitet wurden, ob diese älter als 3 Tage sind, wenn ja löschen wir sie
            CheckOldMigrationFiles(tmpLogPath);
        }

        #endregion Konstruktor

        #region Properties

        public NcObservableCollection<NcMigrationLogEntry> LogItems
        {
            get { return mLogItems; }
            set { SetField(ref mLogItems, value); }
        }
        public System.Windows.Input.ICommand CloseCmd { get; protected set; }

        #endregion Properties

        #region Commands

        private void AddCommands()
        {
            CloseCmd = new NcCommand(Close);
        }

        #endregion Commands

        #region Methoden

        public void Close(object pParameter)
        {
            CloseView();
        }

        #region Logger

        /// <summary>
        /// The file line carries the timestamp and item number, while the list entry holds only the
        /// item code and the unprefixed message.
        /// </summary>
        public void Info(string pMessage, string pItemCode = null)
        {
            var tmpMessage = "Info vom " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ". ";
            // Without an item code (null or empty), the message goes only to the file and LogItems
            // is left unchanged.
            if (!string.IsNullOrEmpty(pItemCode))
            {
                LogItems.Add(new NcMigrationLogEntry(pItemCode, pMessage));
                tmpMessage += "Artikel-Nr: " + pItemCode + ". " + pMessage;
            }
            else
            {
                tmpMessage += pMessage;
            }

            NcArtikelSuiteLogger.Instance.WriteLocal(tmpMessage, mTextFilepath);
        }

        public void Error(string pItemCode, string pMessage, params object[] pArgs)
        {
            // The timestamp and item number prefix is added only for a non-empty item code. For
            // null or empty the message is written unchanged.
            if (!string.IsNullOrEmpty(pItemCode))
            {
                pMessage = "Error vom " + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + ". Artikel-Nr: " + pItemCode + ". Meldung: " + pMessage;
            }

            NcArtikelSuiteLogger.Instance.WriteLocal(pMessage, mTextFilepath);

            // This checks only for null, so an empty item code still adds a list entry holding the
            // unprefixed message.
            if (pItemCode != null)
            {
                // pArgs are applied only to the list entry; the file line above was already
                // written with the unformatted text. Example: Error("A1", "Wert {0}", 5) writes
                // "... Meldung: Wert {0}" to the file and lists "... Meldung: Wert 5".
                if (!string.IsNullOrEmpty(pMessage) && pArgs != null && pArgs.Length > 0)
                {
                    LogItems.Add(new NcMigrationLogEntry(pItemCode, string.Format(pMessage, pArgs)));
                }
                else
                {
                    LogItems.Add(new NcMigrationLogEntry(pItemCode, pMessage));
                }
            }

        }

        /// <summary>
        /// Writes only to the file and records the elapsed milliseconds for one step. With the
        /// defaults, the item number appears empty and the time appears as 0 ms.
        /// </summary>
        public void MigrationStep(string pMigrationStep, string pItemCode = "", long pSpentTimeMillisecond = 0)
        {
            var tmpMessage = $"Info vom {DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")}. Artikel-Nr: {pItemCode}. Ausführungszeit für den Schritt {pMigrationStep} ist: {pSpentTimeMillisecond} ms";
            NcArtikelSuiteLogger.Instance.WriteLocal(tmpMessage, mTextFilepath);
        }

        /// <summary>
        /// Diese Methode wird aufgerufen, wenn die Migration aufgerufen wird. Wir checken dort auf alle Dateien die bearbeitet wurden, ob diese älter als 3 Tage sind, wenn ja löschen wir sie
        /// </summary>
        /// <param name="pDir"></param>
        private void CheckOldMigrationFiles(string pDir)
        {
            if (Directory.Exists(pDir))
            {
                //Wir überprüfen ob es Dateien im Verzeichnis gibt, die älter als 3 Tage sind und sortieren sie aus
                var tmpFiles = Directory.GetFiles(pDir);
                // A file qualifies when its lowercased returned path contains "migration",
                // "framework" or "general" and its creation time plus three days is not later than
                // now.
                var tmpMigrationFiles = tmpFiles.Where(f => f.ToLower().Contains("migration") && File.GetCreationTime(Path.Combine(pDir, f)).AddDays(3) <= DateTime.Now).Select(f => f).ToList();
                var tmpFrameworkFiles = tmpFiles.Where(f => f.ToLower().Contains("framework") && File.GetCreationTime(Path.Combine(pDir, f)).AddDays(3) <= DateTime.Now).Select(f => f).ToList();
                var tmpGeneralFiles = tmpFiles.Where(f => f.ToLower().Contains("general") && File.GetCreationTime(Path.Combine(pDir, f)).AddDays(3) <= DateTime.Now).Select(f => f).ToList();

                // A file that matches more than one keyword appears more than once in the list.
                // File.Delete does not throw for a file that is already gone.
                tmpMigrationFiles.AddRange(tmpFrameworkFiles);
                tmpMigrationFiles.AddRange(tmpGeneralFiles);
                // Any exception ends the deletion loop, so the files after it stay, and the error
                // is not reported.
                try
                {
                    if (tmpMigrationFiles.Count >= 1)
                    {
                        tmpMigrationFiles.ForEach(f => { File.Delete(f); });
                    }
                }
                catch (Exception)
                {
                    
                }

            }
        }

        #endregion Logger

        #endregion Methoden
    }
}
