using System;
using System.Security.Cryptography;
using System.Text;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Kodierung und Prüfsummen.
    /// </summary>
    public static class NcCryptographyHelper
    {
        /// <summary>
        /// Base64-Text eines Inhalts (Dateianhänge für den Ticket-Webservice).
        /// </summary>
        public static string Base64Encode(byte[] pInhalt)
        {
            return Convert.ToBase64String(pInhalt);
        }

        /// <summary>
        /// MD5-Prüfsumme eines Textes (UTF-8) als Hex-Text in Kleinbuchstaben.
        /// </summary>
        public static string MD5HashCodeErzeugen(string pText)
        {
            using (MD5 tmpMD5 = MD5.Create())
            {
                byte[] tmpHash = tmpMD5.ComputeHash(Encoding.UTF8.GetBytes(pText ?? string.Empty));
                return BitConverter.ToString(tmpHash).Replace("-", string.Empty).ToLowerInvariant();
            }
        }
    }
}
