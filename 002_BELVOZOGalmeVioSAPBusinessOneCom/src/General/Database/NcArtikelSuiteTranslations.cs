/*
 * Holds three static lookup tables that map user-defined item field names, each prefixed U_, to
 * German display labels, grouped into unit-of-measure fields, base fields such as EAN and
 * manufacturer, and text fields.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Database
{
    /// <summary>
    /// The dictionaries are public, non-readonly static fields, so any caller that reassigns one or
    /// adds or removes entries changes the labels for every other user in the process.
    /// </summary>
    public  static class NcArtikelSuiteTranslations
    {
        //benutzerdefinierte Felden von Artikel suite
        //Umrechnungseinheiten
        public static Dictionary<string, string> NCItem = new Dictionary<string, string>()
        {
              {"U_UnitOfMeasValCode", "Mengeneinheit"}
             ,{"U_UnitOfMeasFactor", "Mengeneinheit Faktor"}
             ,{"U_SalesUnitCode", "Verkaufseinheit"}
        };

        public static Dictionary<string, string> NCItemBase = new Dictionary<string, string>()
        {
              {"U_EAN", "EAN-Code"}
             ,{"U_ManufacturerCode", "Hersteller"}
        };
        //Texte
        public static Dictionary<string, string> NCItemText = new Dictionary<string, string>()
        {
            {"U_Title", "Bezeichnung"}
           ,{"U_Description", "Beschreibung (Lang)"}
           ,{"U_ShortDescription", "Beschreibung (Kurz)"}
           ,{"U_MetaTitle", "Meta-Titel"}
           ,{"U_MetaDescription", "Meta-Beschreibung"}
           ,{"U_Keywords", "Keywords"}
        };
    }
}
