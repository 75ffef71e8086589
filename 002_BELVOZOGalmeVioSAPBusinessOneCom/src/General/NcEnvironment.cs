/*
 * Holds application-wide static state for the add-on on top of the framework environment: the SAP
 * UI application, the license status and key, the database version and the numbering series
 * settings. Initialisieren sets the application that GetServerTime and IsBrowser read. It then
 * upgrades the database when needed, builds the menu and registers each view model type with its
 * view type. CheckLicense builds a license helper from the lazily loaded key, runs a chain of
 * license requests and keeps the result in LicenseStatus. The settings readers each open the
 * settings table through NcDbNCCOMMONSETTINGS, and GetCurrentDbVersion also checks that the table
 * exists before it reads.
 */
using System;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung;
using SAPbouiCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.ViewModel.Ticket;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften.Initialize;
using System.Timers;
using System.Threading;
using System.Data;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Database;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General
{
    /// <summary>
    /// Stellt Ressourcen zur Verfügung,die innerhalb der gesamten Anwendung zur Verfügung stehen müssen.
    /// </summary>
    public class NcEnvironment : Framework.General.NcEnvironment
    {
        #region public Konstanten

        public const string LicenseNoConnectionMessage = "Keine Verbindung zum Lizenzserver möglich oder Modul nicht freigeschaltet.\nBitte kontaktieren Sie unseren Support.\nTel: +49 (0) 1234 56 78 900\nMail: support@vendor.example";

        #endregion
        #region private Konstanten

        /// <summary>
        /// Static and shared across the process. Its Elapsed handler below stops it and detaches
        /// itself, so each attachment of that handler yields one license check.
        /// </summary>
        private static System.Timers.Timer LicenseTimer = new System.Timers.Timer();
        #endregion
        #region public Variablen

        /// <summary>
        /// Gibt an, ob die Lizenz der ComSuite in dieser Sitzung registriert gewesen ist.
        /// </summary>
        public static bool MustRegister { get; set; }

        /// <summary>
        /// Gibt den Lizenzstatus zurück
        /// </summary>
        public static NcLicenseStatus LicenseStatus { get; set; }

        /// <summary>
        /// Gibt das Programmmenü der ComSuite zurück.
        /// </summary>
        public static NcMenue Menue
        {
            get
            {
                // Every call returns the same shared NcMenue instance, so the menu setup in
                // Initialisieren acts on the object that other callers get.
                return NcMenue.Instanz;
            }
        }


        #region LatestDatabaseVersion's
        /// <summary>
        /// Fixed at 9 and exposed without a setter, so raising the schema level means changing this
        /// value in code.
        /// </summary>
        private static int mLatestDatabaseVersion = 9;

        public static int LatestDatabaseVersion
        {
            get { return mLatestDatabaseVersion; }
        }


        #endregion

        #endregion
        #region private Variablen

        /// <summary>
        /// Cache for GetLicenseKey. An empty value or "unregistriert" means the key must be read
        /// again from the settings table.
        /// </summary>
        private static string mLicenseKey = string.Empty;

        #endregion
        #region public Funktionen

        /// <summary>
        /// Combines the company server's date and time strings into one DateTime with seconds set
        /// to zero. For a date that parses and a time of "14:05", the result is that day at
        /// 14:05:00. If the date doesn't parse, or the time doesn't split into exactly two parts on
        /// ':' (for example "14:05:30"), the result is DateTime.MinValue. A non-numeric hour or
        /// minute becomes 0. Any exception, such as a missing application or an hour above 23,
        /// falls back to the local clock's DateTime.Now.
        /// </summary>
        public static DateTime GetServerTime()
        {
            try
            {
                var sServerDate = SboApp.Company.ServerDate;
                var sServerTime = SboApp.Company.ServerTime;
                DateTime sCompanyDateTime = DateTime.MinValue;
                DateTime sTmpDate;
                // TryParse uses the current culture, so the server's date format has to be
                // readable in it.
                if ( DateTime.TryParse(sServerDate, out sTmpDate) )
                {
                    string[] sTmp = sServerTime.Split(':');
                    if(sTmp.Length == 2 )
                    {
                        int sTmpHour;
                        int.TryParse(sTmp[0], out sTmpHour);
                        int sTmpMinute;
                        int.TryParse(sTmp[1], out sTmpMinute);
                        // Only year, month and day are taken from the parsed date, so any time
                        // part the date string carried is dropped.
                        sCompanyDateTime = new DateTime(sTmpDate.Year, sTmpDate.Month,sTmpDate.Day, sTmpHour,sTmpMinute, 0);
                    }
                    
                }
                return sCompanyDateTime;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        /// <summary>
        /// Initialisiert das ComSuite Environement.
        /// </summary>
        /// <param name="pApplication">SAP Applicaiton</param>
        internal static void Initialisieren(SAPbouiCOM.Application pApplication)
        {
            // Stored first, so every later step in this method runs with the application already
            // set.
            SboApp = pApplication;
            // When an upgrade is required, it finishes before the menu is built and before any
            // view is registered.
            if (NcDatabaseUpgrade.UpdateRequired())
            {
                //Es muss ein Datenbankupgrade durchgeführt werden.
                NcDatabaseUpgrade.UpgradeDatabase();
            }
            Menue.Initialisieren();

            // Each pair tells ViewService which view type belongs to a view model type.
            ViewService.AddViewModelTypeToViewType(typeof(NcEinstellungenVM), typeof(NcEinstellungenV));
            ViewService.AddViewModelTypeToViewType(typeof(NcAuswahlListeVM), typeof(NcAuswahlListeV));
            ViewService.AddViewModelTypeToViewType(typeof(NcWartungsmodusVM), typeof(NcWartungsmodusV));
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationLandingPageVM), typeof(NcMigrationLandingPage));
            // NcVariantenZusammenfuehrenStoreVM is registered here without a key and again below
            // under "Schritt1", both times with the same step-one view.
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenZusammenfuehrenStoreVM), typeof(NcVariantenZusammenfuehrenSchritt1));
            ViewService.AddViewModelTypeToViewType(typeof(NcArtikelpflegeVM), typeof(NcArtikelpflegeV));
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenEigenschaftVM), typeof(NcVariantenWizardEigenschaftsWerteAuswahlV));
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenWizardVM), typeof(NcVariantenWizardV));
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenWizardVorschauVM), typeof(NcVariantenWizardVorschau));
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationLoggerVM), typeof(NcMigrationLogViewer));

            // Keyed registrations let one store view model have several views; the key string
            // tells apart the step views registered for the same view model type.
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationVMStore), typeof(UebernahmeSchritt1), "Schritt1");
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationVMStore), typeof(UebernahmeSchritt2), "Schritt2");
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationVMStore), typeof(UebernahmeSchritt3), "Schritt3");
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationVMStore), typeof(UebernahmeSchritt4), "Schritt4");
            ViewService.AddViewModelTypeToViewType(typeof(NcMigrationVMStore), typeof(UebernahmeSchritt5), "Schritt5");
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenZusammenfuehrenStoreVM), typeof(NcVariantenZusammenfuehrenSchritt1), "Schritt1");
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenZusammenfuehrenStoreVM), typeof(NcVariantenZusammenfuehrenSchritt2), "Schritt2");
            ViewService.AddViewModelTypeToViewType(typeof(NcVariantenZusammenfuehrenStoreVM), typeof(NcVariantenZusammenfuehrenSchritt3), "Schritt3");
            ViewService.AddViewModelTypeToViewType(typeof(NcInitializeSBOFieldsVM), typeof(NcInitializeSBOFieldsV));
            ViewService.AddViewModelTypeToViewType(typeof(NcTicketVM), typeof(NcTicketView));
            ViewService.AddViewModelTypeToViewType(typeof(NcArtikellisteVM), typeof(NcArtikellisteV));

            ViewService.AddViewModelTypeToViewType(typeof(NcEigenschaftenTypUmwandelnVM), typeof(NcEigenschaftenTypUmwandelnV));

        }

        /// <summary>
        /// True only when the client type reports the browser client. Any exception while reading
        /// it, such as no application being set, gives false.
        /// </summary>
        public static bool IsBrowser()
        {
            try
            {
                if (SboApp.ClientType == BoClientType.ct_Browser)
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
        /// Prüft die Lizenz
        /// </summary>
        public static void CheckLicense()
        {
            try
            {
                // The helper is built from the add-on version and the license key, which
                // GetLicenseKey may first load from the settings table.
                NcLicenseHelper sLicenseHelper = new NcLicenseHelper(AddOneVersion, GetLicenseKey());
                // Each request gets the status returned by the one before, starting with null, in
                // the fixed order framework version, assembly version, mandator, organisation,
                // module. A final MessageCode of 0 counts as passed.
                NcLicenseStatus sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.CheckFrameworkVersion, null);
                sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.AssemblyVersionCheck, sLicenseStatus);
                sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.MandatorCheck, sLicenseStatus);
                sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.OrganisationCheck, sLicenseStatus);
                sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.ModuleCheck, sLicenseStatus);
                if (sLicenseStatus.MessageCode != 0)
                {
                    // The refused status is kept, so the start goes on without the licensed menus.
                    LicenseStatus = sLicenseStatus;
                    // The helper's text follows a fixed prefix and is shown for every refusal,
                    // both below 10 and for the codes that end the process.
                    MessageBox("Fehler bei der Lizenzprüfung der ComSuite:\n" + sLicenseStatus.Message, Framework.Common.Enumerations.NeMessageBoxType.Standard);
                    if(sLicenseStatus.MessageCode >= 10 ) // Ein Wert zwischen 10 und 19 zeigt das Ende an. Es hat also keinen Zweck, die ComSuite weiter laufen zu lassen. 
                    {
                        // Kill ends the current process at once, so no code after it runs.
                        System.Diagnostics.Process sCurrentProcess = System.Diagnostics.Process.GetCurrentProcess();
                        sCurrentProcess.Kill();
                    }
                }
                else
                {
                    // When the helper returns a message, it is appended after a dash. The combined
                    // text is only logged, not shown to the user.
                    string sMessage = "ComSuite Lizenz erfolgreich geprüft.";
                    if (!string.IsNullOrEmpty(sLicenseStatus.Message))
                    {
                        sMessage += " - " + sLicenseStatus.Message;
                    }

                    //Platzhalter setzen.
                    sLicenseStatus = sLicenseHelper.LicenseRequest(NcLicenseHelper.NeLicenseRequestType.ReplacePlaceholders, sLicenseStatus);
                    LicenseStatus = sLicenseStatus;
                    NcEnvironment.Log.Info(sMessage);
                }
            }
            catch (Exception sException)
            {
                // Failures are only logged at Info level and LicenseStatus keeps its previous
                // value, so a check that throws neither refuses nor grants.
                NcEnvironment.Log.Info(sException,"Fehler bei der Lizenzprüfung: {0}",sException.ToString());
            }
        }

        private static void LicenseTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping and detaching first means this handler runs once per attachment, even if
            // the check takes longer than the interval.
            LicenseTimer.Stop();
            LicenseTimer.Elapsed -= LicenseTimer_Elapsed;
            try
            {
                // CheckLicense runs on its own thread, so the timer thread returns at once.
                // CheckLicense catches its own errors, so this catch only covers creating and
                // starting the thread.
                Thread sThread = new Thread(new ThreadStart(CheckLicense));
                sThread.Start();
            }
            catch (Exception sException)
            {
                NcEnvironment.Log.Info(sException, "Fehler bei der zyklischen Lizenzprüfung: {0}", sException.Message);
            }
        }


        #region Umstellung OS Handling
        /// <summary>
        /// Ermittelt die Windows Version aus der Registry, ersatzweise aus der Versionsnummer des Betriebssystems.
        /// </summary>
        /// <returns></returns>
        public static string OsVersion()
        {
            // Describes the operating system, not the running process, and is appended to every
            // recognised name.
            string sBitness = Environment.Is64BitOperatingSystem ? "64-bit" : "32-bit";
            try
            {
                // If the key is missing, GetValue returns null and ToString throws, which leads to
                // the version-number fallback. A missing value name returns the empty default,
                // which gives just "/64-bit" or "/32-bit".
                return string.Concat(Microsoft.Win32.Registry.GetValue(@"HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion", "productName", "").ToString(), "/", sBitness);
            }
            catch (Exception)
            {
                // The fallback maps major, minor and build numbers to a name. On a 64-bit system,
                // 10.0.19045 gives "Windows 10/64-bit" and 10.0.22631 gives "Windows 11/64-bit".
                int sWindowsMajorVersion = Environment.OSVersion.Version.Major;
                int sWindowsMinorVersion = Environment.OSVersion.Version.Minor;
                int sWindowsDotVersion = Environment.OSVersion.Version.Build;

                //Windows 95 Release 1 - 4.0.950
                if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 0 && sWindowsDotVersion == 950)
                    return "Windows 95 Release 1/" + sBitness;

                //Windows 95 Release 2 - 4.0.1111
                else if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 0 && sWindowsDotVersion == 1111)
                    return "Windows 95 Release 2/" + sBitness;

                //Windows 95 Release 2.1 - 4.03.1212, 4.03.1213, 4.03.1214
                else if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 3)
                {
                    // A 4.3 version with any other build leaves this branch without returning and
                    // reaches the unrecognised text below.
                    if (sWindowsDotVersion == 1212 || sWindowsDotVersion == 1213 || sWindowsDotVersion == 1214)
                        return "Windows 95 Release 2.1/" + sBitness;
                }

                //Windows 98 - 4.10.1998
                else if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 10 && sWindowsDotVersion == 1998)
                    return "Windows 98/" + sBitness;

                //Windows 98 Second Edition " - 4.10.2222
                else if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 10 && sWindowsDotVersion == 2222)
                    return "Windows 98 Second Edition/" + sBitness;

                //Windows Millenium - 4.90
                else if (sWindowsMajorVersion == 4 && sWindowsMinorVersion == 90)
                    return "Windows Me/" + sBitness;

                //Windows 2000 - 5.0
                else if (sWindowsMajorVersion == 5 && sWindowsMinorVersion == 0)
                    return "Windows 2000/" + sBitness;

                //Windows XP - 5.1
                else if (sWindowsMajorVersion == 5 && sWindowsMinorVersion == 1 && sWindowsDotVersion >= 2600 && sWindowsDotVersion <= 3790)
                    return "Windows XP/" + sBitness;

                //Windows Vista
                else if (sWindowsMajorVersion == 6 && sWindowsMinorVersion == 0)
                    return "Windows Vista/" + sBitness;

                //Windows 7 -  6.1
                else if (sWindowsMajorVersion == 6 && sWindowsMinorVersion == 1)
                    return "Windows 7/" + sBitness;

                //Windows 8 | Windows 8.1 -  6.2
                else if (sWindowsMajorVersion == 6 && sWindowsMinorVersion == 2 && sWindowsDotVersion == 9200)
                    return "Windows 8 | Windows 8.1/" + sBitness;

                //Windows 8.1 Update 1-  6.2.9600
                else if (sWindowsMajorVersion == 6 && sWindowsMinorVersion == 2 && sWindowsDotVersion == 9600)
                    return "Windows 8.1 Update 1/" + sBitness;

                //Windows 10  - 10.0.10240 - 10.0.19045
                else if (sWindowsMajorVersion == 10 && sWindowsMinorVersion == 0 && sWindowsDotVersion >= 10240 && sWindowsDotVersion <= 19045 )
                    return "Windows 10/" + sBitness;

                //Windows 11  - 10.0.22000
                else if (sWindowsMajorVersion == 10 && sWindowsMinorVersion == 0 && sWindowsDotVersion >= 22000)
                    return "Windows 11/" + sBitness;

                // Unlike the recognised names, this text carries no bitness suffix.
                return "Betriebssystem Version nicht erkannt.";
            }
        }
        #endregion

        #region Lizenzbeschaffung

        /// <summary>
        /// Gibt den LizenzKey der aktuellen Installation zurück.
        /// </summary>
        /// <returns></returns>
        internal static string GetLicenseKey()
        {

            // The key is read again on every call while it is null, empty or "unregistriert", so
            // an unregistered installation queries the settings table each time.
            if (string.IsNullOrEmpty(mLicenseKey) || mLicenseKey == "unregistriert")
            {
                //Lizenz ermiteln.
                TryGetLicenseKey();
            }
            return mLicenseKey;
        }

        /// <summary>
        /// Es wird versucht, den LizenzKey aus der Datenbank zu laden.
        /// </summary>
        private static void TryGetLicenseKey()
        {

                var sDbNCCOMMONSETTINGS = new NcDbNCCOMMONSETTINGS(new Framework.Interface.NcBusinessOneInterfaceItemModel());

                // Whatever GetSettingsValue returns replaces the cache, so an empty result makes
                // the next GetLicenseKey call try again.
                mLicenseKey = sDbNCCOMMONSETTINGS.GetSettingsValue("LicenseKey");

            
        }
        #endregion

        /// <summary>
        /// Ermittelt die aktuelle DB Version in DB 
        /// </summary>
        public static int GetCurrentDbVersion()
        {
            // -1 means unknown. It is returned when the settings table doesn't exist, when the
            // stored value is null, or after an exception has been logged.
            int sDBVersion = -1;
            UserTablesMD sUserTable = null;

            try
            {
                sUserTable = (UserTablesMD)CompanyErstellen().GetBusinessObject(SAPbobsCOM.BoObjectTypes.oUserTables);
                // Checking the user table first avoids reading settings from a table that hasn't
                // been created.
                if (!sUserTable.GetByKey("NCCOMMONSETTINGS"))
                {
                    return sDBVersion;
                }
                var sDbNCCOMMONSETTINGS = new NcDbNCCOMMONSETTINGS(new Framework.Interface.NcBusinessOneInterfaceItemModel());

                var sTmpDBVersion = sDbNCCOMMONSETTINGS.GetSettingsValue("DBVersion");
                
                if(sTmpDBVersion != null)
                {
                    // A value that isn't a whole number makes TryParse set the result to 0, so
                    // "abc" yields 0, not -1.
                    int.TryParse(sTmpDBVersion, out sDBVersion);
                }

            }
            catch (Exception sException)
            {
                Log.Info(sException,"Fehler bei der Ermittlung der Datenbankversion: {0}",sException.Message);
            }
            finally
            {
                // Runs on every path, including the early return. It releases the COM object and
                // then calls CompanyFreigebeDatumSetzen to pair with CompanyErstellen above.
                NcDIAPIHelper.ComObjektFreigeben(ref sUserTable);
                CompanyFreigebeDatumSetzen();
            }


            return sDBVersion;
        }

        /// <summary>
        /// Ermittelt die Belegnummernserie für die ComSuite Artikelpflege Master.
        /// </summary>
        /// <returns>DocumentSeriesID. ist die Belegnummernserie gleich -1, ist die Masterserie nicht eingestellt.</returns>
        public static int GetMasterItemDocumentNumberingSeries()
        {
            return GetItemDocumentNumberingSeries("MasterItemNumberingSeries");
        }

        /// <summary>
        /// Ermittelt die Belegnummernserie für die ComSuite Artikelpflege Slave.
        /// </summary>
        /// <returns>DocumentSeriesID. ist die Belegnummernserie gleich -1, ist die Slaveserie nicht eingestellt.</returns>
        public static int GetSlaveItemDocumentNumberingSeries()
        {
            return GetItemDocumentNumberingSeries("SlaveItemNumberingSeries");
        }

        /// <summary>
        /// Ermittelt die Belegnummernserie der ComSuite Artikelpflege Master und Artikelpflege Slave aufgrund des Datenbankschlüssels aus der ComSuite Einstellungsdatenbank.
        /// </summary>
        /// <param name="pKey"></param>
        /// <returns></returns>
        private static int GetItemDocumentNumberingSeries(string pKey)
        {
            var sDbNCCOMMONSETTINGS = new NcDbNCCOMMONSETTINGS(new Framework.Interface.NcBusinessOneInterfaceItemModel());

            var sValue = sDbNCCOMMONSETTINGS.GetSettingsValue(pKey);

            // Null or empty means the series isn't set and gives -1, and "12" gives 12. A
            // non-numeric value makes Convert.ToInt32 throw a FormatException, which reaches the
            // caller.
            if (string.IsNullOrEmpty(sValue))
            {
                return -1;
            }

            return Convert.ToInt32(sValue);
        }

        #endregion

    }
}
