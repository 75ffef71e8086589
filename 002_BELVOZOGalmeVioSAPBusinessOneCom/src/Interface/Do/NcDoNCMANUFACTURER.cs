/*
 * Adds translation handling to the base record: a selected translation and a standard translation,
 * each of type NcDoNCMANUFACTURERTRAN. Their UTitle values feed the title properties and ToString.
 * None of the properties added here sets Modified.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCMANUFACTURER : NcDoNCMANUFACTURERBase
    {
        public NcDoNCMANUFACTURERTRAN Uebersetzung { get; set; }

        public NcDoNCMANUFACTURERTRAN StandardUebersetzung { get; set; }

        public bool Standard { get; set; }

        public string StandardTitle
        {
            get
            {
                // Gives an empty string when no standard translation is set.
                return StandardUebersetzung != null ? StandardUebersetzung.UTitle : string.Empty;
            }
        }

        public string UebersetzterTitle
        {
            // Gives only the selected translation's title, with no fallback to the standard one.
            // The result is an empty string when Uebersetzung is null.
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return string.Empty;
            }
        }

        public string Title
        {
            // Uses the translation when present, else the standard one; with both null it is
            // empty.
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return StandardTitle;
            }
        }


        public NcDoNCMANUFACTURER()
        {
            Standard = false;
        }

        public override string ToString()
        {
            // Cannot be null because of a missing translation, since Title then falls back to an
            // empty string. It can still be null if a UTitle itself is null.
            return Title;
        }
    }
}
