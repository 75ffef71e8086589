#region Using Directives
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
#endregion Using Directives

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    /// <summary>
    /// User data class for the table: "@NC_SALESUNIT"
    /// </summary>    
    public class NcDoNCSALESUNIT : NcDoNCSALESUNITBase
    {
        #region Properties

        /// <summary>
        /// Gets or sets the sales unit translation
        /// </summary>
        public NcDoNCSALESUNITTRAN Translation { get; set; }

        /// <summary>
        /// Gets or sets the standard translation
        /// </summary>
        public NcDoNCSALESUNITTRAN StandardTranslation { get; set; }

        /// <summary>
        /// Gets or sets whether this is the default sales unit
        /// </summary>
        public Boolean Default { get; set; }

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
        /// Gets the translated sales unit title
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
        /// Gets the translated sales unit short name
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
        /// Gets the sales unit title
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
                    // If StandardTranslation is null, this throws NullReferenceException.
                    return StandardTranslation.UTitle;
                }
            }
        }

        /// <summary>
        /// Gets the sales unit short name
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

        #region Contructor

        /// <summary>
        /// Contructor of the NcDoNCSALESUNIT
        /// </summary>
        public NcDoNCSALESUNIT()
        {
            // Default is not a stored column, so it has to be set again after every load.
            Default = false;
        }
        #endregion

        /// <summary>
        /// Gets the default string format of a sales unit
        /// </summary>
        /// <returns>The title</returns>
        public override string ToString()
        {
            // Get the title
            return Title;
        }
    }
}
