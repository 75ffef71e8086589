using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Hilfsfunktionen der Bindings: kurze UIDs für Datenquellen und die Darstellung der
    /// ViewModel-Werte in Datenquellen und Grid-Zellen.
    /// </summary>
    public static class NcBindingHelper
    {
        /// <summary>
        /// UID (8 Zeichen) für Datenquellen eines Eigenschaftsnamens; gleiche Namen geben die gleiche
        /// UID, so dass eine Datenquelle wiederverwendet wird.
        /// </summary>
        public static string GetHashUID(string pName)
        {
            using (MD5 tmpMD5 = MD5.Create())
            {
                byte[] tmpHash = tmpMD5.ComputeHash(Encoding.UTF8.GetBytes(pName ?? string.Empty));
                return "U" + BitConverter.ToString(tmpHash).Replace("-", string.Empty).Substring(0, 7);
            }
        }

        /// <summary>
        /// Text einer UserDataSource für einen ViewModel-Wert: bool als Y/N, Zahlen mit Punkt,
        /// Datum als JJJJ-MM-TT; null bleibt null.
        /// </summary>
        public static string GetBoDataTypeStringValueOfVMProperty(Type pType, object pValue)
        {
            if (pValue == null)
            {
                return null;
            }
            if (pValue is bool)
            {
                return (bool)pValue ? "Y" : "N";
            }
            if (pValue is DateTime)
            {
                return ((DateTime)pValue).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(pValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Wert einer Grid-Zelle (Text) für einen ViewModel-Wert, wie für UserDataSources.
        /// </summary>
        public static object GetBoDataTypeValueOfVMProperty(Type pType, object pValue)
        {
            return GetBoDataTypeStringValueOfVMProperty(pType, pValue);
        }
    }
}
