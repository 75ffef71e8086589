/*
 * Holds process-wide SAP Business One state as static members: the UI application, the DI company,
 * a lazily created view service and logger, several paths and the add-on version. One DI company
 * is cached and reused across calls. CompanyErstellen hands it out, and callers then stamp a
 * release time with CompanyFreigebeDatumSetzen. Only a later CompanyErstellen call, made more than
 * 30 seconds after that stamp, disconnects and releases the company through
 * CompanyEndgueltigFreigeben. SAPVersion and DbServerType follow this fetch-then-stamp order and
 * cache their first result. MessageBox wraps the SAP dialog and can open a ticket window from the
 * answer.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung;
    using global::BELVOZO.GalmeVio.SAP.BusinessOne.Framework.ViewModel.Ticket;
    using SAPbobsCOM;
    using SAPbouiCOM;

    /// <summary>
    /// Wichtige Programmumgebung
    /// </summary>
    public class NcEnvironment
    {
        /// <summary>
        /// Instance field, unlike almost everything else here; it is filled on the first read of
        /// LogVerzeichnis through SetLogDir.
        /// </summary>
        private string mLogDir = "";
        /// <summary>
        /// Cache for AddOneVersion; it stays empty until the first read.
        /// </summary>
        private static string mAddOneVersion = "";
        #region "Getter und Setter"
        #region "Variablen"
        /// <summary>
        /// Only derived classes can set the application. MessageBox, IsBrowser and CompanyErstellen
        /// all read it, so it must be set before any of them is used.
        /// </summary>
        public static SAPbouiCOM.Application SboApp
        {
            get { return mSboApp; }
            protected set { mSboApp = value; }
        }
        private static SAPbouiCOM.Application mSboApp = null;
        public static SAPbobsCOM.Company SboCompany
        {
            get { return mSboCompany; }
            protected set { mSboCompany = value; }
        }
        /// <summary>
        /// Backing field of the public SboCompany. It is separate from mCompany, which is managed
        /// only by CompanyErstellen and the release methods.
        /// </summary>
        private static SAPbobsCOM.Company mSboCompany = null;
        /// <summary>
        /// Cached DI company handed out by CompanyErstellen; it is released and replaced there once
        /// its release stamp is older than 30 seconds.
        /// </summary>
        private static SAPbobsCOM.Company mCompany = null;
        public static NcViewService ViewService
        {
            get
            {
                if (mViewService == null)
                {
                    mViewService = new NcViewService();
                }
                return mViewService;
            }
        }

        private static NcViewService mViewService = null;
        public static NcLogger Log
        {
            get
            {
                if (mLog == null)
                {
                    mLog = NcLogger.Instance;
                }
                return mLog;
            }
        }
        private static NcLogger mLog = null;
        public static NcStartupShutdown StartUpShutDown
        {
            get
            {
                return NcStartupShutdown.Instanz;
            }
        }
        /// <summary>
        /// Gibt das Basis-Programmverzeichnis des Add-Ons zurück.
        /// </summary>
        public static string ProgrammVerzeichnis
        {
            get
            {
                // Directory of the running executable; a trailing separator is appended so callers
                // can append a file name by plain concatenation.
                var lProgrammAbsoluterPfad = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                return string.Format("{0}{1}", lProgrammAbsoluterPfad, Path.DirectorySeparatorChar);
            }
        }

        /// <summary>
        /// Gibt den Temporären Verzeichnis des Add-Ons zurück.
        /// </summary>
        public static string TempVerzeichnis
        {
            get
                {
                return System.IO.Path.GetTempPath();
                }
            }

        /// <summary>
        /// Per-instance property, so each NcEnvironment object works out its own log directory once
        /// and then keeps it.
        /// </summary>
        public string LogVerzeichnis
        {
            get
            {
                if (String.IsNullOrEmpty(mLogDir))
                {
                    SetLogDir();
                }
                return mLogDir;
            }
        }
        /// <summary>
        /// Der Speicherort der datenbank für die lokalen Einstellungen
        /// </summary>
        public static string SpeicherortDatenbank
        {
            get
            {
                // A null, empty or whitespace value falls back to AppSettings.sdf in the program
                // directory. Assigning such a value therefore restores the default location.
                if (string.IsNullOrWhiteSpace(mSpeicherortDatenbank))
                {
                    return System.IO.Path.Combine(ProgrammVerzeichnis, "AppSettings.sdf");
                }
                else
                {
                    return mSpeicherortDatenbank;
                }
            }
            set
            {
                mSpeicherortDatenbank = value;
            }

        }

        private static string mSpeicherortDatenbank = null;
        public static string AddOneVersion
        {
            get
            {
                // The version is read once and cached. If the lookup yields null or an empty
                // string, the next access reads it again.
                if (String.IsNullOrEmpty(mAddOneVersion))
                {
                    mAddOneVersion = VerionAuslesen();

                }
                return mAddOneVersion;
            }
        }


        private static string VerionAuslesen()
        {
            var lVersionNumber = "2.0.00169";
            try
            {
                FileVersionInfo lVersionInfo = FileVersionInfo.GetVersionInfo(
                    System.IO.Path.Combine(Environment.CurrentDirectory, "GalmeVio ComSuite.exe")
                    );
                if (lVersionInfo.FileVersion != "1.0.0.0")
                {
                    return lVersionInfo.FileVersion;
                }
                return lVersionNumber;

            }
            catch (Exception)
            {
                return lVersionNumber;
            }
        }
        #endregion "Variablen"
        #endregion "Getter und Setter"
        #region "Öffentliche Methoden"

        /// <summary>
        /// Shows the SAP message box with German button captions chosen by pMessageBoxType and maps
        /// the pressed button number to NeMessageBoxReturnValue. For Standard, YesNo, YesNoCancel
        /// and BackupWarning the button number is cast straight to the enum. An unhandled type
        /// shows nothing and returns Cancel.
        /// </summary>
        public static NeMessageBoxReturnValue MessageBox(string pText, NeMessageBoxType pMessageBoxType = NeMessageBoxType.Standard)
        {
            int lReturnValue = 0;
            NeMessageBoxReturnValue lMessageBoxReturnValue = NeMessageBoxReturnValue.Cancel;
            switch (pMessageBoxType)
            {
                case NeMessageBoxType.Standard:
                    lMessageBoxReturnValue = (NeMessageBoxReturnValue)SboApp.MessageBox(pText, 1, "Ok", "", "");
                    break;
                case NeMessageBoxType.YesNo:
                    lMessageBoxReturnValue = (NeMessageBoxReturnValue)SboApp.MessageBox(pText, 1, "Ja", "Nein", "");
                    break;
                case NeMessageBoxType.YesNoCancel:
                    lMessageBoxReturnValue = (NeMessageBoxReturnValue)SboApp.MessageBox(pText, 1, "Ja", "Nein", "Abbrechen");
                    break;
                case NeMessageBoxType.Cancel:
                    lReturnValue = SboApp.MessageBox(pText, 1, "Abbrechen");
                    // The single button returns 1, which maps to Cancel; any other return value
                    // maps to Yes.
                    if (lReturnValue == 1)
                        lMessageBoxReturnValue = NeMessageBoxReturnValue.Cancel;
                    else
                        lMessageBoxReturnValue = NeMessageBoxReturnValue.Yes;
                    break;
                case NeMessageBoxType.OkTicket:
                    // Empty text skips the dialog and leaves lReturnValue at 0, so the result
                    // becomes Ticket and the ticket window opens.
                    if (!String.IsNullOrEmpty(pText))
                    {
                        lReturnValue = SboApp.MessageBox(pText, 1, "Ok", "Ticket erstellen");
                    }
                    // Only 1, the Ok button, gives Yes; 2 (Ticket erstellen) and 0 both give
                    // Ticket.
                    if (lReturnValue == 1)
                        lMessageBoxReturnValue = NeMessageBoxReturnValue.Yes;
                    else
                        lMessageBoxReturnValue = NeMessageBoxReturnValue.Ticket;
                    break;
                case NeMessageBoxType.BackupWarning:
                    lMessageBoxReturnValue = (NeMessageBoxReturnValue)SboApp.MessageBox(pText, 1, "Ja", "Nein", "");
                    break;
                default:
                    break;
            }
            // A Ticket result opens the ticket view with the message text and blocks on Wait until
            // the asynchronous view call finishes.
            if (lMessageBoxReturnValue == NeMessageBoxReturnValue.Ticket)
            {
                NcTicketVM ticketWindow = new NcTicketVM(pText);
                ViewService.ViewErstellenUndAnzeigenAsync(ticketWindow).Wait();
            }
            return lMessageBoxReturnValue;
        }

        /// <summary>
        /// Cached SAP version, filled on the first successful read of SAPVersion.
        /// </summary>
        private static int? mVersion = null;
        /// <summary>
        /// Gibt die Version des SAP Business One Systems zurück
        /// </summary>
        public static int SAPVersion
        {
            get
            {
                if (mVersion.HasValue)
                {
                    return mVersion.Value;
                }
                else
                {
                    try
                    {
                        // Uses the shared cached company. The finally block only stamps the
                        // release time, so the company is released on a later CompanyErstellen
                        // call rather than immediately.
                        SAPbobsCOM.Company lCompany = CompanyErstellen();
                        mVersion = lCompany.Version;
                        return mVersion.Value;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        CompanyFreigebeDatumSetzen();
                    }
                }
            }
        }

        /// <summary>
        /// Cached database server type, filled the same way as mVersion.
        /// </summary>
        private static SAPbobsCOM.BoDataServerTypes? mDBServerType = null;
        /// <summary>
        /// Gibt den Datenbankservertyp des SAP Business One Systems zurück
        /// </summary>
        public static SAPbobsCOM.BoDataServerTypes DbServerType
        {
            get
            {
                if (mDBServerType.HasValue)
                {
                    return mDBServerType.Value;
                }
                else
                {
                    try
                    {
                        // Same fetch-then-stamp sequence as SAPVersion, so the company stays
                        // cached after this read.
                        SAPbobsCOM.Company lCompany = CompanyErstellen();
                        mDBServerType = lCompany.DbServerType;
                        return mDBServerType.Value;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        CompanyFreigebeDatumSetzen();
                    }
                }
            }
        }

        /// <summary>
        /// Gibt das DI-API Company-Objekt zurück
        /// </summary>
        /// <returns>Ein gültiges DI-API Company-Objekt</returns>
        public static SAPbobsCOM.Company CompanyErstellen()
        {
            try
            {
                // For a null field or a dead COM object, reading Connected throws and
                // ObjectCanBeUsed returns false. In that case a new DI company is fetched from the
                // UI application and the release stamp is cleared.
                if (!ObjectCanBeUsed(mCompany))
                {
                    SAPbobsCOM.Company lCompany = (SAPbobsCOM.Company)SboApp.Company.GetDICompany();
                    mCompany = lCompany;
                    mZuletztFreigegeben = null;
                    return lCompany;
                }
                else
                {
                    // Release check: a company stamped 31 seconds ago is disconnected and released
                    // before anything is returned; one stamped 29 seconds ago is kept.
                    if (mCompany != null && mZuletztFreigegeben != null)
                    {
                        if ((DateTime.Now - (DateTime)mZuletztFreigegeben).TotalSeconds > 30)
                        {
                            CompanyEndgueltigFreigeben();
                        }
                    }
                    // If the release left the field null, a new company is fetched and the stamp
                    // reset. Otherwise the cached company is returned, with its stamp left as it
                    // was.
                    if (mCompany != null)
                    {
                        return mCompany;
                    }
                    else
                    {
                        mCompany = (SAPbobsCOM.Company)SboApp.Company.GetDICompany();
                        mZuletztFreigegeben = null;
                        return mCompany;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception that carries only the original
                // message text, not the original exception object.
                throw new Exception("Fehler beim Verbindungsaufbau zur SAP Business One Firma: " + ex.Message);
            }
        }

        /// <summary>
        /// Merkt sich den Zeitpunkt, zu dem das Company-Objekt zuletzt freigegeben wurde
        /// </summary>
        public static void CompanyFreigebeDatumSetzen()
        {
            try
            {
                // Releases nothing by itself; it only marks the moment from which CompanyErstellen
                // counts the 30-second window.
                mZuletztFreigegeben = DateTime.Now;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Disconnects the cached company if it is connected, releases its COM object through
        /// NcDIAPIHelper and then forces a garbage collection. All exceptions are swallowed, so a
        /// failed release goes unreported.
        /// </summary>
        public static void CompanyEndgueltigFreigeben()
        {
            try
            {

                if (mCompany != null)
                {
                    if (mCompany.Connected)
                    {
                        mCompany.Disconnect();
                    }

                    NcDIAPIHelper.ComObjektFreigeben(ref mCompany);
                    GC.Collect();
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Gibt ja zurück, wenn die Anwendung auf einem Browser ausgeführt wird
        /// </summary>
        /// <returns>true, wenn Browser; false sonst</returns>
        public static bool IsBrowser()
        {
            try
            {
                // Any exception while reading the client type, for example while SboApp is not yet
                // set, yields false.
                if (SboApp.ClientType == SAPbouiCOM.BoClientType.ct_Browser)
                {
                    return true;
                }
            }
            catch
            {
                return false;
            }

            return false;
        }
        /// <summary>
        /// Null means the cached company is in use or freshly fetched; a value is the time it was
        /// last stamped as released.
        /// </summary>
        private static DateTime? mZuletztFreigegeben = null;
        #endregion "Öffentliche Methoden"

        #region "Interne Methoden"
        /// <summary>
        /// Tries log-files under the current working directory. If creating it fails, the error is
        /// ignored and the write test below then fails as well, which switches to log-files under
        /// the temp path.
        /// </summary>
        private void SetLogDir()
        {
            // Environment.CurrentDirectory verwenden, um den Ort des Log-Verzeichnisses dynamisch zu finden
            // Versucht, ein Log-Verzeichnis im aktuellen Verzeichnis zu erstellen
            mLogDir = System.IO.Path.Combine(Environment.CurrentDirectory, "log-files");
            try
            {
                if (!Directory.Exists(mLogDir))
                {
                    Directory.CreateDirectory(mLogDir);
                }
            }
            catch (Exception)
            {
            }

            // Überprüfen, ob Schreibrechte vorhanden sind
            if (!CheckWritePermissions(new DirectoryInfo(mLogDir)))
            {
                // Verwenden Sie ein temporäres Verzeichnis, wenn keine Schreibrechte vorhanden sind
                mLogDir = System.IO.Path.Combine(NcEnvironment.TempVerzeichnis, "log-files");
                // Creation here is not wrapped in try, so a failure in the temp path propagates to
                // whoever read LogVerzeichnis.
                if (!Directory.Exists(mLogDir))
                {
                    Directory.CreateDirectory(mLogDir);
                }
            }
            else
            {
                if (!Directory.Exists(mLogDir))
                {
                    Directory.CreateDirectory(mLogDir);
                }
            }
        }

        /// <summary>
        /// Methode prüft, ob das Programm SchreibRechte hat.
        /// </summary>
        /// <returns></returns>
        static bool CheckWritePermissions(DirectoryInfo directoryInfo)
        {
            try
            {
                // Eine zufällige Datei erstellen, um die Schreibberechtigung zu testen
                var tempFilePath = System.IO.Path.Combine(directoryInfo.FullName, Guid.NewGuid().ToString() + ".txt");
                using (var fs = File.Create(tempFilePath)) { }
                File.Delete(tempFilePath);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (Exception ex)
            {
                Console.WriteLine("An error occurred: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Methode prüft, ob das übergebene COM-Objekt noch nutzbar ist.
        /// </summary>
        /// <param name="pCompany"></param>
        /// <returns></returns>
        public static bool ObjectCanBeUsed(SAPbobsCOM.Company pCompany)
        {
            // Only checks that reading Connected does not throw. A null reference or a released
            // COM object returns false, while a reachable but disconnected company still returns
            // true.
            try
            {
                // Der Zugriff auf Connected schlägt fehl, wenn das Objekt nicht mehr nutzbar ist
                var lValue = pCompany.Connected;
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion "Interne Methoden"
    }
}
