using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper
{
    public static class NcTexthelper
    {
        /// <summary>
        /// Schneidet einen String ab der maximalen Länge ab.
        /// </summary>
        /// <param name="value">string.</param>
        /// <param name="maxLength">maximale Länge.</param>
        /// <returns>gekürzter string.</returns>
        public static string Truncate(this string value, int maxLength)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            // Example: "abcdef" with max 3 gives "abc". A negative maxLength makes Substring
            // throw.
            return value.Substring(0, Math.Min(value.Length, maxLength));
        }
    }
}
