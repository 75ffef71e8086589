#region Using Directives
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_UNITOFMEASUREMENT"
    /// </summary>    
    public class NcDoNCUNITOFMEASUREMENT : NcDoNCUNITOFMEASUREMENTBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the unit of measurement translation
        /// </summary>
        public NcDoNCUNITOFMEASURETRAN Translation { get; set; }

        /// <summary>
        /// Gets or sets the standard translation
        /// </summary>
        public NcDoNCUNITOFMEASURETRAN StandardTranslation { get; set; }

        /// <summary>
        /// Gets the standard title
        /// </summary>
        public String StandardName
        {
            // This throws NullReferenceException when StandardTranslation has not been set.
            get { return this.StandardTranslation.UTitle; }
        }

        /// <summary>
        /// Gets the standard short name
        /// </summary>
        public String StandardShortName
        {
            // This throws NullReferenceException when StandardTranslation has not been set.
            get { return this.StandardTranslation.UShortName; }
        }

        /// <summary>
        /// Gets the translated unit of measurement title
        /// </summary>
        public String TranslatedName
        {
            get 
            {
                // With no translation, this returns an empty string and never falls back to the
                // standard text.
                if (Translation != null)
                {
                    return Translation.UTitle;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the translated unit of measurement short name
        /// </summary>
        public String TranslatedShortName
        {
            get
            {
                if (Translation != null)
                {
                    return Translation.UShortName;
                }
                else
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// Gets the unit of measurement title
        /// </summary>
        public String Title
        {
            get
            {
                // Fallback order: the translated title first, then the standard title. Both being
                // null throws.
                if (Translation != null)
                {
                    return Translation.UTitle;
                }
                else
                {
                    return StandardTranslation.UTitle;
                }
            }
        }

        /// <summary>
        /// Gets the unit of measurement short name
        /// </summary>
        public String ShortName
        {
            get
            {
                // The same fallback order as Title, applied to the short name.
                if (Translation != null)
                {
                    return Translation.UShortName;
                }
                else
                {
                    return StandardTranslation.UShortName;
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the default string format of an unit of measurement
        /// </summary>
        /// <returns>The title</returns>
        public override string ToString()
        {
            // Get the title
            return Title;
        }
    }
}
