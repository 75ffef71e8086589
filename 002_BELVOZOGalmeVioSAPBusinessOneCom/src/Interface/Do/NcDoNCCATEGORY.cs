/*
 * Extends the generated category row with two translation records and exposes their text fields in
 * three groups of read-only getters. The Standard getters read StandardUebersetzung directly. The
 * Uebersetzt getters read Uebersetzung, or give string.Empty when it is null. The unprefixed
 * getters prefer Uebersetzung and otherwise fall back to StandardUebersetzung. The caller attaches
 * both records beforehand; no getter loads or changes data.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// Interface object for table 'NCCATEGORY'
    /// </summary>
    public class NcDoNCCATEGORY : NcDoNCCATEGORYBase
    {
        #region Properties

        /// <summary>
        /// Optional record: when it is null, the Uebersetzt getters return string.Empty and the
        /// unprefixed getters switch to StandardUebersetzung.
        /// </summary>
        public NcDoNCCATEGORYTRAN Uebersetzung { get; set; }

        /// <summary>
        /// Fallback record that is dereferenced without a null check, by the Standard getters and
        /// on the fallback path of the unprefixed ones, so it must be set before they are read.
        /// </summary>
        public NcDoNCCATEGORYTRAN StandardUebersetzung { get; set; }

        public string StandardTitle
        {
            get
            {
                return StandardUebersetzung.UTitle;
            }
        }

        public string StandardBeschreibung
        {
            get
            {
                return StandardUebersetzung.UDescription;
            }
        }

        public string StandardMetaTitle
        {
            get
            {
                return StandardUebersetzung.UMetaTitle;
            }
        }

        public string StandardMetaBeschreibung
        {
            get
            {
                return StandardUebersetzung.UMetaDescription;
            }
        }

        public string StandardKeywords
        {
            get
            {
                return StandardUebersetzung.UKeywords;
            }
        }

        /// <summary>
        /// The check is on the record, not the field, so a present Uebersetzung with a null UTitle
        /// returns that null, not string.Empty.
        /// </summary>
        public string UebersetzterTitle
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UTitle;

                return string.Empty;
            }
        }

        public string UebersetzteBeschreibung
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UDescription;

                return string.Empty;
            }
        }

        public string UebersetzterMetaTitle
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UMetaTitle;

                return string.Empty;
            }
        }

        public string UebersetzteMetaBeschreibung
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UMetaDescription;

                return string.Empty;
            }
        }

        public string UebersetzteKeywords
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UKeywords;

                return string.Empty;
            }
        }

        /// <summary>
        /// Chooses a whole record, not a field. A set Uebersetzung with an empty UTitle still wins,
        /// and only a null Uebersetzung falls back to StandardUebersetzung.UTitle.
        /// </summary>
        public string Title
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UTitle;

                return StandardUebersetzung.UTitle;
            }
        }

        public string Beschreibung
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UDescription;

                return StandardUebersetzung.UDescription;
            }
        }

        public string MetaTitle
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UMetaTitle;

                return StandardUebersetzung.UMetaTitle;
            }
        }

        public string MetaBeschreibung
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UMetaDescription;

                return StandardUebersetzung.UMetaDescription;
            }
        }

        public string Keywords
        {
            get
            {
                if (Uebersetzung != null)
                    return Uebersetzung.UKeywords;

                return StandardUebersetzung.UKeywords;
            }
        }
        

        #endregion

        #region Methods

        /// <summary>
        /// Goes through Title, so without an Uebersetzung this too needs StandardUebersetzung to be
        /// set.
        /// </summary>
        public override string ToString()
        {
            return Title;
        }

        #endregion
    }
}
