using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using GalmeVio.SAP.BusinessOne.Framework.NcWebSvc;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket
{
    internal class NcRechteverwaltung
    {
        /// <summary>
        /// Test endpoints use plain http, so ClientWebServiceErstellen configures them without
        /// transport security.
        /// </summary>
        public static KeyValuePair<string, string>[] GetTestClientWebServiceUrls()
        {
            return new KeyValuePair<string, string>[]
            {
        new KeyValuePair<string, string>("localhost:8000", "http://localhost:8000/oscware/client/soap.svc/v1"),
        new KeyValuePair<string, string>("localhost:8000", "http://localhost:8000/oscware/client/soap.svc/v1")
            };
        }

        /// <summary>
        /// Umgebungsvariable mit der Adresse des ersten Ticket-Webservices.
        /// </summary>
        public const string TicketServiceVariable1 = "COMSUITE_TICKET_SERVICE_1";

        /// <summary>
        /// Umgebungsvariable mit der Adresse des zweiten Ticket-Webservices.
        /// </summary>
        public const string TicketServiceVariable2 = "COMSUITE_TICKET_SERVICE_2";

        /// <summary>
        /// The two ticket services, each keyed by its host; the settings
        /// <see cref="TicketServiceVariable1"/> and <see cref="TicketServiceVariable2"/> replace the
        /// address of srv1 and srv2.
        /// </summary>
        public static KeyValuePair<string, string>[] GetClientWebServiceUrls()
        {
            KeyValuePair<string, string>[] urls = new KeyValuePair<string, string>[2];

            // The order of the two hosts depends on whether the current second is odd or even. Odd
            // seconds put srv1 first, even seconds srv2, so the first entry varies between calls.
            if (DateTime.Now.Second % 2 == 1)
            {
                urls[0] = new KeyValuePair<string, string>("srv1-ticket-api.example", "https://srv1-ticket-api.example/ticketservice/client/soap/v1");
                urls[1] = new KeyValuePair<string, string>("srv2-ticket-api.example", "https://srv2-ticket-api.example/ticketservice/client/soap/v1");
            }
            else
            {
                urls[0] = new KeyValuePair<string, string>("srv2-ticket-api.example", "https://srv2-ticket-api.example/ticketservice/client/soap/v1");
                urls[1] = new KeyValuePair<string, string>("srv1-ticket-api.example", "https://srv1-ticket-api.example/ticketservice/client/soap/v1");
            }

            for (int i = 0; i < urls.Length; i++)
            {
                urls[i] = TicketServiceUrl(urls[i].Key.StartsWith("srv1") ? TicketServiceVariable1 : TicketServiceVariable2, urls[i]);
            }

            return urls;
        }

        /// <summary>
        /// Adresse aus der Umgebungsvariablen pVariable mit Host und Port als Schlüssel, sonst pDefault.
        /// </summary>
        private static KeyValuePair<string, string> TicketServiceUrl(string pVariable, KeyValuePair<string, string> pDefault)
        {
            string tmpUrl = Environment.GetEnvironmentVariable(pVariable);
            if (string.IsNullOrWhiteSpace(tmpUrl))
            {
                return pDefault;
            }
            tmpUrl = tmpUrl.Trim();
            Uri tmpUri;
            return new KeyValuePair<string, string>(Uri.TryCreate(tmpUrl, UriKind.Absolute, out tmpUri) ? tmpUri.Authority : tmpUrl, tmpUrl);
        }

        /// <summary>
        /// Builds a BasicHttpBinding client for one URL. The binding settings apply to that client
        /// only.
        /// </summary>
        public static IClientWebservice ClientWebServiceErstellen(string pUrl)
        {
            var endpointAddress = new EndpointAddress(pUrl);
            // Size limits below: 524288 bytes is 512 KiB. With the default buffered transfer, WCF
            // requires MaxBufferSize to equal MaxReceivedMessageSize.
            var ncBasicHttpBinding = new BasicHttpBinding();
            // Diese Eigenschaft zeigt an, dass Cookies ignoriert werden. Wenn die Bindung nicht durch einen Channel-Generator erstellt wird, gibt diese Eigenschaft an, dass ein Web-Anforderungsobjekt Cookies nicht als Teil der Anforderungsheader sendet oder empfängt.
            ncBasicHttpBinding.AllowCookies = false;
            // Zeitspanne, in der eine Nachrichtenverbindung erstellt sein muss, bevor eine Ausnahme ausgelöst wird.
            ncBasicHttpBinding.OpenTimeout = new TimeSpan(0, 0, 20);
            // Zeitspanne, gefolgt von einer ServiceModel-Ausnahme, innerhalb derer der Sendevorgang abgeschlossen wurden sein muss.
            ncBasicHttpBinding.SendTimeout = new TimeSpan(0, 30, 0);
            // Sending may take up to thirty minutes, while opening waits twenty seconds and
            // receiving and closing ten seconds each.
            ncBasicHttpBinding.ReceiveTimeout = new TimeSpan(0, 0, 10);
            ncBasicHttpBinding.CloseTimeout = new TimeSpan(0, 0, 10);
            ncBasicHttpBinding.BypassProxyOnLocal = false;
            // Maximalwert (in Bytes), der beim Puffern von eingehenden Nachrichten verwendet wird.
            ncBasicHttpBinding.MaxBufferSize = 524288;
            // Maximalwert (in Bytes) für den Größenwert einer einzelnen empfangenen Nachricht.
            ncBasicHttpBinding.MaxReceivedMessageSize = 524288;
            // Maximalwert (in Bytes) für den Pufferpool, der mit dieser Bindung verwendet wird.
            ncBasicHttpBinding.MaxBufferPoolSize = 524288;
            // Überprüfungsmodus, der für den DNS-Namen (Domain Name System) des Diensts verwendet wird.
            ncBasicHttpBinding.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
            // Wert, der die Verwendung diete Textmesssagekodierung für dieses Element angibt.
            ncBasicHttpBinding.TextEncoding = Encoding.UTF8;
            // Maximale Tiefe des Elements bei der Textnachrichtencodierung.
            ncBasicHttpBinding.ReaderQuotas.MaxDepth = 32;
            // Maximale Länge aller Zeichencounterdaten bei der Textnachrichtencodierung.
            ncBasicHttpBinding.ReaderQuotas.MaxStringContentLength = 8192;
            // Reader quotas limit incoming messages only, e.g. a returned array longer than 16384
            // elements is rejected.
            ncBasicHttpBinding.ReaderQuotas.MaxArrayLength = 16384;
            // Maximale Anzahl von bei einem Lesevorgang zurückgegebenen Bytes, wenn die an die Reader-Eigenschaften übergebene Bytearraygröße (in Bytes) nicht ausreicht. Dieser Wert gilt für das XmlReader-Dictionary-Objekt, das eine WCF-Bindung verwendet.
            ncBasicHttpBinding.ReaderQuotas.MaxBytesPerRead = 4096;
            ncBasicHttpBinding.ReaderQuotas.MaxNameTableCharCount = 16384;

            // An https URL gets transport security. Any other scheme is sent without security.
            if (pUrl.StartsWith("https"))
            {
                // Webbasierter Sicherheitsmodus, der verwendet wird.
                ncBasicHttpBinding.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            else
            {
                // Webbasierter Sicherheitsmodus, der verwendet wird.
                ncBasicHttpBinding.Security.Mode = BasicHttpSecurityMode.None;
            }

            // Typ der Transport-Client-Anmeldeinformation, die bei Verwendung von HTTP-basierter Transportsicherheit für den HTTP-Trägerdienst verwendet wird.
            ncBasicHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            ncBasicHttpBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            // Bereich, der vom Authentifizierungssystem verwendet wird.
            ncBasicHttpBinding.Security.Transport.Realm = string.Empty;
            // Anmeldedatentyp, der für die Nachrichtensicherheit beim Binden an einen HTTP-Dienst verwendet wird.
            ncBasicHttpBinding.Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            ncBasicHttpBinding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;
            return new ClientWebserviceClient(ncBasicHttpBinding, endpointAddress);
        }
    }
}
