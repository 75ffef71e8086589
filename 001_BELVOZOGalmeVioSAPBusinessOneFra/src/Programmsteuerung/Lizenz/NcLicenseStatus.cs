using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz
{
    /// <summary>
    /// Ergebnis einer Lizenzanfrage. MessageCode 0: Lizenz bestätigt; 1 bis 9: Warnung, das Add-On
    /// läuft weiter; ab 10: Ende. Nur eine Antwort des Lizenzservers mit 0 ergibt 0.
    /// </summary>
    [DataContract]
    public class NcLicenseStatus
    {
        /// <summary>
        /// Code eines Status ohne Antwort des Lizenzservers (Warnung, das Add-On läuft weiter).
        /// </summary>
        private const int NoConnectionCode = 9;

        /// <summary>
        /// Erstellt einen nicht bestätigten Status: keine Verbindung zum Lizenzserver.
        /// </summary>
        public NcLicenseStatus()
        {
            MessageCode = NoConnectionCode;
            Message = NcLicenseHelper.LicenseNoConnectionMessage;
        }

        /// <summary>
        /// 0 ok, 1–9 Warnung, ab 10 Ende. Pflichtangabe der Antwort: fehlt sie, gilt die Antwort
        /// als ungültig.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int MessageCode { get; set; }

        /// <summary>
        /// Meldung für den Benutzer.
        /// </summary>
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// Ende der Lizenz; DateTime.MinValue, wenn der Server keines nennt.
        /// </summary>
        public DateTime ValidToDate { get; private set; }

        private NcModuleStatusReturn mModules;

        /// <summary>
        /// Lizenzierte Module mit ihren Einstellungen (z. B. "PIM" → "AnzahlBenutzer"); ohne Angabe
        /// keine Module.
        /// </summary>
        [DataMember]
        public NcModuleStatusReturn Modules
        {
            get { return mModules ?? (mModules = new NcModuleStatusReturn()); }
            set { mModules = value; }
        }

        /// <summary>
        /// Kundendaten der Lizenz.
        /// </summary>
        [DataMember]
        public NcLicenseCustomerData CustomerData { get; set; }

        /// <summary>
        /// ValidToDate in der Antwort als "yyyy-MM-dd".
        /// </summary>
        [DataMember(Name = "ValidToDate")]
        private string ValidToDateText
        {
            get { return ValidToDate == DateTime.MinValue ? null : ValidToDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); }
            set
            {
                DateTime tmpDate;
                ValidToDate = DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate) ? tmpDate : DateTime.MinValue;
            }
        }

        /// <summary>
        /// Übernimmt, was die Antwort nicht nennt (Ende, Module, Kundendaten), aus dem vorigen Status.
        /// </summary>
        internal void FehlendeAngabenUebernehmen(NcLicenseStatus pVorher)
        {
            if (pVorher == null)
            {
                return;
            }
            if (ValidToDate == DateTime.MinValue)
            {
                ValidToDate = pVorher.ValidToDate;
            }
            if (mModules == null)
            {
                Modules = pVorher.Modules;
            }
            if (CustomerData == null)
            {
                CustomerData = pVorher.CustomerData;
            }
        }
    }

    /// <summary>
    /// Kundendaten des Lizenzservers.
    /// </summary>
    [DataContract]
    public class NcLicenseCustomerData
    {
        /// <summary>
        /// Kundennummer.
        /// </summary>
        [DataMember]
        public string crm_id { get; set; }

        /// <summary>
        /// Firmenname des Lizenznehmers.
        /// </summary>
        [DataMember]
        public string company { get; set; }
    }
}
