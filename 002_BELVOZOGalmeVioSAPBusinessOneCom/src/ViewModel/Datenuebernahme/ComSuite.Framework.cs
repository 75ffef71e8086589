/*
 * Holds one NcKategorie as a list of strings, Ebenen, which the constructor creates empty so it
 * starts non-null.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    internal class NcKategorie
    {
        #region Eigenschaften
        public List<String> Ebenen { get; set; }
        #endregion

        public NcKategorie()
        {
            Ebenen = new List<String>();
        }
    }
}
