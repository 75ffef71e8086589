/*
 * Extends a property record with a type value and two NcDoNCPROPERTYTRAN translations. The title
 * properties and ToString read UTitle from these translations. The properties added here set no
 * Modified flag.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCPROPERTY : NcDoNCPROPERTYBase
    {
        private NcEigenschaftenTyp mEigenschaftenTyp;
        public NcEigenschaftenTyp EigenschaftenTyp
        {
            get
            {
                return mEigenschaftenTyp;
            }
            set
            {
                mEigenschaftenTyp = value;
            }
        }

        public NcDoNCPROPERTYTRAN Uebersetzung { get; set; }

        public NcDoNCPROPERTYTRAN StandardUebersetzung { get; set; }

        public string StandardTitle
        {
            // Requires StandardUebersetzung to be set, because it is dereferenced without a null
            // check.
            get
            {
                return StandardUebersetzung.UTitle;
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

        public string Title
        {
            // When Uebersetzung is null this falls back to StandardUebersetzung.UTitle. At least
            // the standard translation must therefore be assigned before Title or ToString is
            // read.
            get
            {
                if(Uebersetzung != null)
                {
                    return Uebersetzung.UTitle;
                }
                return StandardUebersetzung.UTitle;
            }
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
