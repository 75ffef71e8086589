using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz
{
    /// <summary>
    /// Ein Knoten der Moduldaten des Lizenzservers: benannte Unterknoten (z. B. Modul "PIM" mit
    /// "AnzahlBenutzer") und die Werte des Knotens.
    /// </summary>
    [DataContract]
    public class NcModuleStatusReturn
    {
        /// <summary>
        /// Unterknoten nach Namen; nie null.
        /// </summary>
        [DataMember]
        public Dictionary<string, NcModuleStatusReturn> children { get; set; } = new Dictionary<string, NcModuleStatusReturn>();

        /// <summary>
        /// Werte des Knotens; nie null.
        /// </summary>
        [DataMember]
        public string[] values { get; set; } = new string[0];

        /// <summary>
        /// Fehlende Angaben der Antwort werden leer gesetzt, da beim Einlesen kein Konstruktor läuft.
        /// </summary>
        [OnDeserialized]
        private void OnDeserialized(StreamingContext pContext)
        {
            if (children == null)
            {
                children = new Dictionary<string, NcModuleStatusReturn>();
            }
            if (values == null)
            {
                values = new string[0];
            }
        }
    }
}
