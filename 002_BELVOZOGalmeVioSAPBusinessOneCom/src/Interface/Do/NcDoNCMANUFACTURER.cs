namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// Manufacturer with a chosen translation and a standard translation used as fallback for the
    /// title.
    /// </summary>
    public class NcDoNCMANUFACTURER : NcDoNCMANUFACTURERBase
    {
        public NcDoNCMANUFACTURERTRAN Uebersetzung { get; set; }

        public NcDoNCMANUFACTURERTRAN StandardUebersetzung { get; set; }

        /// <summary>
        /// Standard is a plain auto-property, so setting it does not set Modified.
        /// </summary>
        public bool Standard { get; set; }

        public string StandardTitle
        {
            get
            {
                // Throws when StandardUebersetzung is null, as there is no null check.
                return StandardUebersetzung.UTitle;
            }
        }

        public string UebersetzterTitle
        {
            get
            {
                // Gives an empty string, not the standard title, when no translation is set.
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return string.Empty;
            }
        }

        public string Title
        {
            // Uses the translation when present, else the standard one; with both null this
            // throws.
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return StandardUebersetzung.UTitle;
            }
        }


        public NcDoNCMANUFACTURER()
        {
            Standard = false;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
