using System.Runtime.InteropServices;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Hilfsfunktionen für die Objekte der DI-/UI-API.
    /// </summary>
    public static class NcDIAPIHelper
    {
        /// <summary>
        /// Gibt ein API-Objekt frei (COM-Objekte über Marshal) und setzt die Variable auf null.
        /// </summary>
        public static void ComObjektFreigeben<T>(ref T pObjekt)
        {
            if (pObjekt != null && Marshal.IsComObject(pObjekt))
            {
                Marshal.ReleaseComObject(pObjekt);
            }
            pObjekt = default(T);
        }
    }
}
