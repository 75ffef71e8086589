using System;
using System.Globalization;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Umwandlung von Datenbankwerten in die Typen der Datenobjekte.
    /// </summary>
    public static class NcCastHelper
    {
        /// <summary>
        /// Wandelt pValue in T um (Zahlen mit Punkt als Dezimaltrennzeichen); null, DBNull und
        /// nicht umwandelbare Werte geben pDefault.
        /// </summary>
        public static T ConvertTo<T>(object pValue, T pDefault)
        {
            if (pValue == null || pValue == DBNull.Value)
            {
                return pDefault;
            }
            if (pValue is T)
            {
                return (T)pValue;
            }
            try
            {
                Type tmpType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
                return (T)Convert.ChangeType(pValue, tmpType, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return pDefault;
            }
        }
    }
}
