using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper
{
    /// <summary>
    /// Registrierungsfenster: lädt die Registrierungsseite vom Lizenzserver
    /// (<see cref="NcLicenseHelper.LicenseServerAddress"/>) und zeigt ihren Text. Trägt die Seite
    /// einen Lizenzschlüssel (Element mit id "licensekey"), steht er in <see cref="LicenseKey"/>.
    /// </summary>
    public class NcRegistrierungBrowser : Form
    {
        private const int TimeoutMillisekunden = 5000;

        private static readonly Regex mSchluesselMuster = new Regex("<(\\w+)[^>]*\\bid\\s*=\\s*[\"']licensekey[\"'][^>]*>(.*?)</\\1\\s*>", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly TextBox mSeitenText;

        /// <summary>
        /// Lizenzschlüssel der Seite; leer, wenn die Seite keinen vergibt oder nicht geladen wurde.
        /// </summary>
        public string LicenseKey { get; private set; } = string.Empty;

        /// <summary>
        /// Erstellt das Fenster und lädt die Seite (Zeitlimit 5 s). Der Host von pUrl wird durch den
        /// Lizenzserver ersetzt; Name enthält danach die geladene Adresse.
        /// </summary>
        public NcRegistrierungBrowser(string pUrl)
        {
            Text = "GalmeVio ComSuite - Registrierung";
            Width = 640;
            Height = 420;
            StartPosition = FormStartPosition.CenterScreen;
            mSeitenText = new TextBox
            {
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill
            };
            Controls.Add(mSeitenText);

            Name = AdresseAufLizenzserver(pUrl);
            SeiteLaden(Name);
        }

        /// <summary>
        /// Pfad und Abfrage von pUrl auf dem Lizenzserver.
        /// </summary>
        private static string AdresseAufLizenzserver(string pUrl)
        {
            Uri tmpUri;
            if (Uri.TryCreate(pUrl, UriKind.Absolute, out tmpUri))
            {
                return NcLicenseHelper.LicenseServerAddress + tmpUri.PathAndQuery.TrimStart('/');
            }
            return NcLicenseHelper.LicenseServerAddress;
        }

        private void SeiteLaden(string pUrl)
        {
            try
            {
                HttpWebRequest tmpRequest = (HttpWebRequest)WebRequest.Create(pUrl);
                tmpRequest.Timeout = TimeoutMillisekunden;
                tmpRequest.ReadWriteTimeout = TimeoutMillisekunden;
                string tmpSeite;
                using (WebResponse tmpResponse = tmpRequest.GetResponse())
                using (var tmpReader = new StreamReader(tmpResponse.GetResponseStream(), Encoding.UTF8))
                {
                    tmpSeite = tmpReader.ReadToEnd();
                }

                Match tmpSchluessel = mSchluesselMuster.Match(tmpSeite);
                if (tmpSchluessel.Success)
                {
                    LicenseKey = WebUtility.HtmlDecode(Regex.Replace(tmpSchluessel.Groups[2].Value, "<[^>]*>", string.Empty)).Trim();
                }
                mSeitenText.Text = SeitenText(tmpSeite);
            }
            catch (Exception tmpException)
            {
                Framework.General.NcEnvironment.Log.Info(tmpException, "Registrierungsseite {0} nicht geladen: {1}", pUrl, tmpException.Message);
                mSeitenText.Text = string.Format("Die Registrierungsseite konnte nicht geladen werden.\r\n{0}\r\n{1}", pUrl, tmpException.Message);
            }
        }

        /// <summary>
        /// Sichtbarer Text einer HTML-Seite, eine Zeile je Absatz.
        /// </summary>
        private static string SeitenText(string pHtml)
        {
            string tmpText = Regex.Replace(pHtml, "<(head|script|style)\\b.*?</\\1\\s*>", string.Empty, RegexOptions.IgnoreCase | RegexOptions.Singleline);
            tmpText = Regex.Replace(tmpText, "<(br|/p|/h\\d|/div|/li|/tr|/title)\\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            tmpText = WebUtility.HtmlDecode(Regex.Replace(tmpText, "<[^>]*>", string.Empty));
            return string.Join("\r\n", tmpText.Split('\n').Select(tmpZeile => tmpZeile.Trim()).Where(tmpZeile => tmpZeile.Length > 0));
        }
    }
}
