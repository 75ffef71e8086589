/*
 * Adds a selected and a standard NcDoNCPROPERTYVALUETRAN translation to a property value record.
 * It derives a title and a short name from them. The standard getters and the combined Title and
 * ShortName use null-conditional access, so missing translations yield null. The getters for the
 * selected translation alone yield an empty string instead.
 */
using BELVOZO.GalmeVio.Interface.SAP.BusinessOne.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCPROPERTYVALUE : NcDoNCPROPERTYVALUEBase
    {
        public NcDoNCPROPERTYVALUETRAN Uebersetzung { get; set; }

        public NcDoNCPROPERTYVALUETRAN StandardUebersetzung { get; set; }

        public string StandardTitle
        {
            get
            {
                return StandardUebersetzung?.UTitle;
            }
        }

        public string StandardShortName
        {
            get
            {
                return StandardUebersetzung?.UValueShortName;
            }
        }

        public string UebersetzterTitle
        {
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gives an empty string, not null, when no translation is selected. ShortName, by
        /// contrast, would then fall back to the standard short name.
        /// </summary>
        public string UebersetzterShortName
        {
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung?.UValueShortName;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// With Uebersetzung null and StandardUebersetzung set, Title returns the standard UTitle.
        /// With both null it returns null, and so does ToString.
        /// </summary>
        public string Title
        {
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung?.UTitle;
                }
                return StandardUebersetzung?.UTitle;
            }
        }

        public string ShortName
        {
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung?.UValueShortName;
                }
                return StandardUebersetzung?.UValueShortName;
            }
        }

        public override string ToString()
        {
            return Title;
        }

    }
}
