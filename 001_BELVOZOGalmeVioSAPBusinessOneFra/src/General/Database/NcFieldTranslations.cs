using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Database
{
    /// <summary>
    /// Deutsche Anzeigenamen der Standardfelder von SAP-Tabellen; Felder ohne Eintrag werden unter
    /// ihrem Spaltennamen gezeigt.
    /// </summary>
    public static class NcFieldTranslations
    {
        /// <summary>
        /// Artikelstammdaten (OITM).
        /// </summary>
        public static Dictionary<string, string> OITM = new Dictionary<string, string>()
        {
              {"ItemCode", "Artikelnummer"}
             ,{"ItemName", "Artikelbezeichnung"}
             ,{"FrgnName", "Fremdsprachliche Bezeichnung"}
             ,{"ItmsGrpCod", "Artikelgruppe"}
             ,{"CodeBars", "Barcode"}
             ,{"SuppCatNum", "Katalognummer des Lieferanten"}
             ,{"CardCode", "Bevorzugter Lieferant"}
             ,{"FirmCode", "Hersteller"}
             ,{"SalUnitMsr", "Verkaufsmengeneinheit"}
             ,{"BuyUnitMsr", "Einkaufsmengeneinheit"}
             ,{"InvntryUom", "Lagermengeneinheit"}
             ,{"SWeight1", "Gewicht (Verkauf)"}
             ,{"SLength1", "Länge (Verkauf)"}
             ,{"SWidth1", "Breite (Verkauf)"}
             ,{"SHeight1", "Höhe (Verkauf)"}
             ,{"SVolume", "Volumen (Verkauf)"}
             ,{"UserText", "Bemerkungen"}
             ,{"PicturName", "Bild"}
             ,{"validFor", "Aktiv"}
             ,{"frozenFor", "Inaktiv"}
             ,{"OnHand", "Lagerbestand"}
             ,{"CreateDate", "Erstellt am"}
             ,{"UpdateDate", "Geändert am"}
        };
    }
}
