using System;
using System.Linq.Expressions;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper
{
    public static class NcDBCastHelper
    {
        /// <summary>
        /// Wandelt eine Datenquelle in einen DB-String um
        /// </summary>
        /// <param name="pValue">Wert</param>
        /// <returns>DB-String der Datenquelle</returns>
        public static string DataSourceToDBString(this NeDataSource pValue)
        {
            // Keine and unknown values are stored as an empty string, which reads back as
            // Keine.
            switch (pValue)
            {
                case NeDataSource.Keine:
                    return string.Empty;

                case NeDataSource.Standardplattform:
                    return "SP";

                case NeDataSource.MasterItem:
                    return "MI";

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Wandelt einen DB-String in eine Datenquelle um
        /// </summary>
        /// <param name="pValue">Wert</param>
        /// <returns>NeDataSource-Datenquelle</returns>
        public static NeDataSource DBStringToDataSource(this string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
            {
                return NeDataSource.Keine;
            }

            // Matching ignores case, so "sp" and "SP" read the same. Any unknown code falls back
            // to Keine.
            switch (pValue.ToLower())
            {
                case "":
                    return NeDataSource.Keine;

                case "sp":
                    return NeDataSource.Standardplattform;

                case "mi":
                    return NeDataSource.MasterItem;

                default:
                    return NeDataSource.Keine;
            }
        }

        /// <summary>
        /// Liest den DB-String der Datenquelle aus einem Objekt und wandelt ihn in eine Datenquelle um
        /// </summary>
        /// <param name="pObjekt">Aktuelles Objekt mit der gesetzten Datenquelle</param>
        /// <param name="pDataSourcePropertyNameExpression">Datenquelle-Property-Expression</param>
        /// <returns>NeDataSource-Datenquelle oder null, falls pObjekt=null</returns>
        public static NeDataSource? DBStringToDataSource<T>(this T pObjekt,
                                                            Expression<System.Func<T, string>> pDataSourcePropertyNameExpression)
        {
            if (pObjekt == null)
            {
                return null;
            }

            // The expression must be a plain property access such as x => x.Prop. Anything else
            // fails the cast in GetValueByReflection.
            string tmpDataSource = GetValueByReflection<T, string>(pObjekt, pDataSourcePropertyNameExpression);

            if (string.IsNullOrEmpty(tmpDataSource))
            {
                return NeDataSource.Keine;
            }

            switch (tmpDataSource.ToLower())
            {
                case "":
                    return NeDataSource.Keine;

                case "sp":
                    return NeDataSource.Standardplattform;

                case "mi":
                    return NeDataSource.MasterItem;

                default:
                    return NeDataSource.Keine;
            }
        }

        /// <summary>
        /// Holt einen Wert oder Referenz mittels SelectorMethode anhand der Datenquellen
        /// </summary>
        /// <param name="pAktuellesObjekt">Aktuelles Zeilenobjekt</param>
        /// <param name="pStandardPlattformObjekt">Hilfsdaten aus der Standardplattform</param>
        /// <param name="pMasterObjekt">Hilfsdaten aus den Masterdaten</param>
        /// <param name="pMasterStandardPlattformObjekt">Hilfsdaten aus der Standardplattform der Master</param>
        /// <param name="pDataSourceAktuellesObjekt">Datenquelle des aktuellen Objekts</param>
        /// <param name="pDataSourceStandardPlattformObjekt">Datenquelle des StandardPlattform-Objekts (null, falls pStandardPlattformObjekt=null)</param>
        /// <param name="pDataSourceMasterObjekt">Datenquelle des Master-Objekts (null, falls pMasterObjekt=null)</param>
        /// <param name="pWertExpression">Expression für das Feld</param>
        /// <param name="pPropertyName">Name der Property</param>
        /// <returns>Ausgabewert oder Referenz</returns>
        public static S GetPropertyValue<T, S>(this T pAktuellesObjekt,
                                               T pStandardPlattformObjekt,
                                               T pMasterObjekt,
                                               T pMasterStandardPlattformObjekt,
                                               NeDataSource pDataSourceAktuellesObjekt,
                                               NeDataSource? pDataSourceStandardPlattformObjekt,
                                               NeDataSource? pDataSourceMasterObjekt,
                                               Expression<System.Func<T, S>> pWertExpression,
                                               [System.Runtime.CompilerServices.CallerMemberName] string pPropertyName = null)
        {
            // Only when all four objects are null is default returned. A single null object still
            // yields default for its own branch.
            if (pAktuellesObjekt == null && pStandardPlattformObjekt == null && pMasterObjekt == null && pMasterStandardPlattformObjekt == null)
            {
                return default(S);
            }

            S tmpResult = default(S);

            // Picks the source object: an own entry reads the current object. Standard platform
            // follows the platform object's own data source one step, so a platform that points to
            // master reads the master's platform data.
            switch (pDataSourceAktuellesObjekt)
            {
                case NeDataSource.Keine:
                    tmpResult = GetValueByReflection(pAktuellesObjekt, pWertExpression);
                    break;

                case NeDataSource.Standardplattform:

                    if (!pDataSourceStandardPlattformObjekt.HasValue || 
                        (pDataSourceStandardPlattformObjekt.HasValue && pDataSourceStandardPlattformObjekt.Value == NeDataSource.Keine))
                    {
                        tmpResult = GetValueByReflection(pStandardPlattformObjekt, pWertExpression);
                    }

                    if (pDataSourceStandardPlattformObjekt.HasValue && pDataSourceStandardPlattformObjekt.Value == NeDataSource.MasterItem)
                    {
                        tmpResult = GetValueByReflection(pMasterStandardPlattformObjekt, pWertExpression);
                    }

                    break;
                case NeDataSource.MasterItem:

                    // Master data works the same way: a master that points to the platform reads
                    // the master's platform object instead of the master object.
                    if (!pDataSourceMasterObjekt.HasValue || (pDataSourceMasterObjekt.HasValue && pDataSourceMasterObjekt.Value == NeDataSource.Keine))
                    {
                        tmpResult = GetValueByReflection(pMasterObjekt, pWertExpression);
                    }

                    if (pDataSourceMasterObjekt.HasValue && pDataSourceMasterObjekt.Value == NeDataSource.Standardplattform)
                    {
                        tmpResult = GetValueByReflection(pMasterStandardPlattformObjekt, pWertExpression);
                    }

                    break;

                default:
                    tmpResult = GetValueByReflection(pAktuellesObjekt, pWertExpression);
                    break;
            }

            // Null strings become "" so callers never get null for text fields. Non-string null
            // results stay default.
            if (typeof(S) == typeof(string) && tmpResult == null)
            {
                tmpResult = (S)Convert.ChangeType(string.Empty, typeof(S));
            }

            return tmpResult;
        }

        /// <summary>
        /// Fragt die Eigenschaftswerte per Reflection ab
        /// </summary>
        /// <typeparam name="T">Datenobjekt</typeparam>
        /// <typeparam name="R">Eigenschaft</typeparam>
        /// <param name="pObjekt">Objekt</param>
        /// <param name="pValueExpression">Ausgabewerte Expression</param>
        /// <returns>Objekt der angeforderten Eigenschaft</returns>
        private static R GetValueByReflection<T, R>(T pObjekt, Expression<System.Func<T, R>> pValueExpression)
        {
            if (pObjekt == null)
            {
                return default(R);
            }

            // Reads a property through the member info of the expression. A missing value type or
            // a field member throws on the cast.
            return (R)((System.Reflection.PropertyInfo)((MemberExpression)(pValueExpression.Body)).Member).GetValue(pObjekt);
        }

        /// <summary>
        /// Konvertiert Y/N
        /// </summary>
        /// <param name="pValue">DB-Wert</param>
        /// <returns>True oder false</returns>
        public static bool DBStringToBool(string pValue)
        {
            // Only "y" or "Y" gives true. Null, empty or any other text gives false.
            if (!string.IsNullOrEmpty(pValue) && (pValue.ToLower() == "y"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Konvertiert bool-Wert in Y oder N
        /// </summary>
        /// <param name="pValue">Boole'scher Wert</param>
        /// <returns>Y oder N</returns>
        public static string BoolToDBString(bool pValue)
        {
            if (pValue == true)
            {
                return "Y";
            }

            return "N";
        }

    }
}
