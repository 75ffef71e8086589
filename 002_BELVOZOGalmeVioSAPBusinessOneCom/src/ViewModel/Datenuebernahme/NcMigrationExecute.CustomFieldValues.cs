/*
 * Reads field values from migration item objects by reflection so they can be mapped to SAP
 * fields. Custom fields come from the object's CustomFields dictionary under an "OITM."-prefixed
 * key. Numeric text is normalised, then swapped for the matching valid-value description from
 * mItemUDFFields when one exists. Standard fields are read from the property of the same name, and
 * an item's existence is checked against the AllItemsDict lookup by item code.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        /// <summary>
        /// Returns false when the type has no CustomFields property or no matching key, and pValue
        /// then stays empty.
        /// </summary>
        private bool GetMappedSAPCustomFieldValue(Type pType, string pFieldName, object pItem, out string pValue, out string pValueID)
        {
            pValue = string.Empty;
            pValueID = string.Empty;
            PropertyInfo tmpCustomFieldsProperty = pType.GetProperty("CustomFields");
            if (tmpCustomFieldsProperty != null)
            {
                string tmpFieldName = pFieldName.Replace("_", "");
                // Every underscore is dropped to build the key, so "U_Color" looks up
                // "OITM.UColor". A missing key yields a default pair whose Key is null.
                var tmpCustomField = (tmpCustomFieldsProperty.GetValue(pItem) as Dictionary<string, object>).FirstOrDefault(t => t.Key == "OITM." + tmpFieldName);
                if (string.IsNullOrEmpty(tmpCustomField.Key)) return false;
                string tmpValue = tmpCustomField.Value.ToString();

                //Unnötige Trailing Zeros entfernen
                string pattern = @"^[-+]?[0-9]*\.?[0-9]+$";
                // The pattern accepts plain signed decimals such as "12", "-3.5" or ".5", but no
                // exponents or group separators, so other text passes through unchanged.
                if (Regex.IsMatch(tmpValue, pattern))
                {
                    // The value is parsed with the invariant culture; the comma copy only marks
                    // whether a fractional part was present.
                    string tmpValueformat = tmpValue.Replace('.', ',');
                    if (decimal.TryParse(tmpValue, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal result))
                    {
                        // The pattern admits no commas, so this is true only when the original
                        // text had a dot.
                        if (tmpValueformat.Contains(','))
                        {
                            // A value that had a fractional part keeps at least two places and
                            // loses only its trailing zeros beyond them, up to the six places the
                            // client stores, e.g. "3.14159" stays "3.14159" and "2.500000"
                            // becomes "2.50", then turned back to a dot.
                            tmpValue = string.Format("{0:0.00####}", result);
                            // string.Format uses the current culture, which may write a comma as
                            // the decimal separator.
                            tmpValue = tmpValue.Replace(',', '.');
                        }
                        else
                        {
                            tmpValue = result.ToString();
                        }
                    }
                }

                if (mItemUDFFields != null)
                {
                    // Only the first two characters are cut here, so "U_Color" gives the alias
                    // "Color".
                    tmpFieldName = pFieldName.Substring(2);
                    var tmpUDF = mItemUDFFields.FirstOrDefault(c => c.AliasID == tmpFieldName);
                    if (tmpUDF != null && tmpUDF.Values != null && tmpUDF.Values.Count > 0)
                    {
                        // The match is on the exact text after normalisation, and when nothing
                        // matches the raw value is kept.
                        var tmpValid = tmpUDF.Values.FirstOrDefault(v => v.FldValue == tmpValue);
                        if (tmpValid != null)
                        {
                            tmpValue = tmpValid.Descr;
                        }
                    }
                }

                pValue = tmpValue;
                return true;
            }
            return false;
        }
        /// <summary>
        /// pValue is left untouched when the property is missing, and a null property value becomes
        /// an empty string.
        /// </summary>
        private bool GetMappedSAPStandardFieldValue(Type pType, string pFieldName, object pItem, ref string pValue)
        {
            PropertyInfo tmpProperty = pType.GetProperty(pFieldName);
            if (tmpProperty != null)
            {
                var tmpPropertyValue = tmpProperty.GetValue(pItem);
                if (tmpPropertyValue == null)
                {
                    pValue = string.Empty;
                }
                else
                {
                    pValue = tmpPropertyValue.ToString();
                }
                return true;
            }

            return false;
        }

        private bool ArtikelVorhanden(NcDoOITM pItem, NiSQLAnbieter pSQLAnbieter, out NcDoNCITEM pVorhandenesDoNCITEM)
        {
            try
            {
                AllItemsDict.TryGetValue(pItem.ItemCode, out pVorhandenesDoNCITEM);
                // A missing code leaves the out value null, which reports the item as absent.
                if (pVorhandenesDoNCITEM == null) return false;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure is rethrown as a plain Exception carrying only the original message
                // text.
                throw new Exception($"{"Fehler beim Items-Abrufen."} {"Exception Message: "}{ex.Message}");
            }
        }
    }
}
