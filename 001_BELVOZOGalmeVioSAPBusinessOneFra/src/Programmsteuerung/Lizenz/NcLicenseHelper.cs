using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization.Json;
using System.Text;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz
{
    /// <summary>
    /// Stellt die Anfragen des Add-Ons an den Lizenzserver und macht aus seinen Antworten den
    /// Lizenzstatus.
    /// </summary>
    /// <remarks>
    /// Adresse des Lizenzservers: Umgebungsvariable <c>COMSUITE_LICENSE_SERVER</c>, sonst
    /// <c>http://127.0.0.1:8471/</c>.
    /// Protokoll: jede Anfrage ist ein POST (application/x-www-form-urlencoded, UTF-8) mit den Feldern
    /// licenseKey, addOnVersion, frameworkVersion, systemId und database an
    /// <c>license/{NeLicenseRequestType}</c>, <c>module/{NeModuleRequestType}</c> oder, mit
    /// zusätzlichen Feldern <c>value</c>, an <c>module/{NeModuleRequestType}/data</c>. Jede Antwort
    /// ist ein JSON-Objekt in der Form von <see cref="NcLicenseStatus"/>
    /// ({"MessageCode":0,"Message":"…","ValidToDate":"yyyy-MM-dd","Modules":{"children":{…},"values":[…]},
    /// "CustomerData":{"crm_id":"…","company":"…"}}); die Modulanfragen liefern Modules.values.
    /// </remarks>
    public class NcLicenseHelper
    {
        #region Konstanten

        /// <summary>
        /// Meldung, wenn der Lizenzserver nicht erreichbar ist oder keine gültige Antwort gibt.
        /// </summary>
        public const string LicenseNoConnectionMessage = "Keine Verbindung zum Lizenzserver möglich oder Modul nicht freigeschaltet.\nBitte kontaktieren Sie unseren Support.\nTel: +49 (0) 1234 56 78 900\nMail: support@vendor.example";

        /// <summary>
        /// Name der Umgebungsvariablen mit der Adresse des Lizenzservers.
        /// </summary>
        public const string LicenseServerVariable = "COMSUITE_LICENSE_SERVER";

        /// <summary>
        /// Adresse des Lizenzservers, wenn die Umgebungsvariable fehlt.
        /// </summary>
        public const string DefaultLicenseServer = "http://127.0.0.1:8471/";

        private const int TimeoutMillisekunden = 10000;

        #endregion

        #region Enumerationen

        /// <summary>
        /// Prüfungen der Lizenz, in der Reihenfolge, in der die Lizenzprüfung sie stellt.
        /// </summary>
        public enum NeLicenseRequestType { CheckFrameworkVersion, AssemblyVersionCheck, MandatorCheck, OrganisationCheck, ModuleCheck, ReplacePlaceholders }

        /// <summary>
        /// Modulanfragen: GetCount = Zahl der lizenzierten Plattformen, DeletePlatform = Zähler der
        /// erlaubten Plattformlöschungen.
        /// </summary>
        public enum NeModuleRequestType { GetCount, DeletePlatform }

        #endregion

        #region Felder

        private readonly string mAddOnVersion;
        private readonly string mLicenseKey;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Erstellt den Helfer für eine Add-On-Version und einen Lizenzschlüssel.
        /// </summary>
        public NcLicenseHelper(string pAddOnVersion, string pLicenseKey)
        {
            mAddOnVersion = pAddOnVersion;
            mLicenseKey = pLicenseKey;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Adresse des Lizenzservers mit abschließendem "/": <c>COMSUITE_LICENSE_SERVER</c> oder
        /// <see cref="DefaultLicenseServer"/>.
        /// </summary>
        public static string LicenseServerAddress
        {
            get
            {
                string tmpAdresse = Environment.GetEnvironmentVariable(LicenseServerVariable);
                if (string.IsNullOrWhiteSpace(tmpAdresse))
                {
                    tmpAdresse = DefaultLicenseServer;
                }
                tmpAdresse = tmpAdresse.Trim();
                return tmpAdresse.EndsWith("/") ? tmpAdresse : tmpAdresse + "/";
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Stellt eine Prüfung. Ist der vorige Status nicht 0, wird nicht mehr gefragt und er bleibt
        /// das Ergebnis, so dass die erste Ablehnung gemeldet wird. Bei Antwort 0 übernimmt der
        /// Status, was die Antwort nicht nennt, aus dem vorigen.
        /// </summary>
        public NcLicenseStatus LicenseRequest(NeLicenseRequestType pType, NcLicenseStatus pPrevious)
        {
            if (pPrevious != null && pPrevious.MessageCode != 0)
            {
                return pPrevious;
            }

            NcLicenseStatus tmpStatus = Anfragen("license/" + pType, null);
            if (tmpStatus.MessageCode == 0)
            {
                tmpStatus.FehlendeAngabenUebernehmen(pPrevious);
            }
            return tmpStatus;
        }

        /// <summary>
        /// Liest die Werte eines Moduls; leer, wenn der Server ablehnt oder nicht erreichbar ist.
        /// </summary>
        public string[] SimpleModulRequest(NeModuleRequestType pType)
        {
            return ModulWerte(Anfragen("module/" + pType, null));
        }

        /// <summary>
        /// Schreibt neue Werte eines Moduls und gibt die Werte der Antwort zurück; leer, wenn der
        /// Server ablehnt oder nicht erreichbar ist.
        /// </summary>
        public string[] PostNewModuleData(NeModuleRequestType pType, string[] pValues)
        {
            return ModulWerte(Anfragen("module/" + pType + "/data", pValues ?? new string[0]));
        }

        private static string[] ModulWerte(NcLicenseStatus pStatus)
        {
            if (pStatus.MessageCode != 0)
            {
                return new string[0];
            }
            return pStatus.Modules.values;
        }

        /// <summary>
        /// Sendet eine Anfrage und liest die Antwort. Ohne Verbindung, bei einem HTTP-Fehler oder
        /// einer ungültigen Antwort ergibt sich der Status "keine Verbindung".
        /// </summary>
        private NcLicenseStatus Anfragen(string pPfad, string[] pWerte)
        {
            string tmpUrl = LicenseServerAddress + pPfad;
            try
            {
                byte[] tmpInhalt = Encoding.UTF8.GetBytes(FormularErstellen(pWerte));
                HttpWebRequest tmpRequest = (HttpWebRequest)WebRequest.Create(tmpUrl);
                tmpRequest.Method = "POST";
                tmpRequest.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
                tmpRequest.Accept = "application/json";
                tmpRequest.Timeout = TimeoutMillisekunden;
                tmpRequest.ReadWriteTimeout = TimeoutMillisekunden;
                tmpRequest.ContentLength = tmpInhalt.Length;
                using (Stream tmpStream = tmpRequest.GetRequestStream())
                {
                    tmpStream.Write(tmpInhalt, 0, tmpInhalt.Length);
                }

                NcLicenseStatus tmpStatus;
                using (WebResponse tmpResponse = tmpRequest.GetResponse())
                using (Stream tmpStream = tmpResponse.GetResponseStream())
                {
                    var tmpSerializer = new DataContractJsonSerializer(typeof(NcLicenseStatus), new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true });
                    tmpStatus = tmpSerializer.ReadObject(tmpStream) as NcLicenseStatus;
                }
                if (tmpStatus == null)
                {
                    NcEnvironment.Log.Info("Lizenzserver {0}: leere Antwort.", tmpUrl);
                    return new NcLicenseStatus();
                }
                if (tmpStatus.MessageCode != 0)
                {
                    NcEnvironment.Log.Info("Lizenzserver {0}: Code {1}, {2}", tmpUrl, tmpStatus.MessageCode, tmpStatus.Message);
                }
                return tmpStatus;
            }
            catch (Exception tmpException)
            {
                NcEnvironment.Log.Info(tmpException, "Lizenzserver {0} nicht erreichbar oder Antwort ungültig: {1}", tmpUrl, tmpException.Message);
                return new NcLicenseStatus();
            }
        }

        /// <summary>
        /// Felder der Anfrage: Schlüssel, Versionen, Installation und Mandant, dazu je Wert ein Feld "value".
        /// </summary>
        private string FormularErstellen(string[] pWerte)
        {
            string tmpSystemId = string.Empty;
            string tmpDatenbank = string.Empty;
            try
            {
                tmpSystemId = NcEnvironment.SboApp.Company.SystemId;
                tmpDatenbank = NcEnvironment.SboApp.Company.DatabaseName;
            }
            catch (Exception)
            {
                // Ohne Client (z. B. vor der Anmeldung) bleiben Installation und Mandant leer.
            }

            var tmpFormular = new StringBuilder();
            FeldAnhaengen(tmpFormular, "licenseKey", mLicenseKey);
            FeldAnhaengen(tmpFormular, "addOnVersion", mAddOnVersion);
            FeldAnhaengen(tmpFormular, "frameworkVersion", typeof(NcLicenseHelper).Assembly.GetName().Version.ToString());
            FeldAnhaengen(tmpFormular, "systemId", tmpSystemId);
            FeldAnhaengen(tmpFormular, "database", tmpDatenbank);
            if (pWerte != null)
            {
                foreach (string tmpWert in pWerte)
                {
                    FeldAnhaengen(tmpFormular, "value", tmpWert);
                }
            }
            return tmpFormular.ToString();
        }

        private static void FeldAnhaengen(StringBuilder pFormular, string pName, string pWert)
        {
            if (pFormular.Length > 0)
            {
                pFormular.Append('&');
            }
            pFormular.Append(pName).Append('=').Append(Uri.EscapeDataString(pWert ?? string.Empty));
        }

        #endregion
    }
}
