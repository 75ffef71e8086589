using System;
using System.Globalization;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Datumsumwandlung für Werte aus der Datenbank.
    /// </summary>
    public static class NcDateTimeHelper
    {
        private static readonly string[] mFormate = { "yyyyMMdd", "yyyy-MM-dd", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss", "dd.MM.yyyy", "dd.MM.yyyy HH:mm:ss" };

        /// <summary>
        /// Liest ein Datum in den Formaten der Datenbank (JJJJMMTT, ISO) oder in deutscher
        /// Schreibweise; leere oder unlesbare Werte geben null.
        /// </summary>
        public static DateTime? ParseExtended(string pValue)
        {
            if (string.IsNullOrWhiteSpace(pValue))
            {
                return null;
            }
            DateTime tmpDate;
            if (DateTime.TryParseExact(pValue.Trim(), mFormate, CultureInfo.InvariantCulture, DateTimeStyles.None, out tmpDate)
                || DateTime.TryParse(pValue, CultureInfo.GetCultureInfo("de-DE"), DateTimeStyles.None, out tmpDate))
            {
                return tmpDate;
            }
            return null;
        }
    }
}
