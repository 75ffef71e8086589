/*
 * Wraps a language record and exposes the name and short code of the attached NcSprache view
 * model. Its display text, from ToString, is that name.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoNCLANGUAGE : NcDoNCLANGUAGEBase
    {
        /// <summary>
        /// Sprache.Name.
        /// </summary>
        public string SprachenName
        {
            // Reads through Sprache, so Sprache must be assigned before this getter or ToString is
            // used.
            get
            {
                return Sprache.Name;
            }
        }

        /// <summary>
        /// Sprache.Kuerzel.
        /// </summary>
        public string SprachenKuerzel
        {
            get
            {
                return Sprache.Kuerzel;
            }
        }

        private ViewModel.NcSprache mSprache;
        public ViewModel.NcSprache Sprache
        {
            get
            {
                return mSprache;
            }
            // Assigning Sprache does not set Modified, unlike the setters in the base class.
            set
            {
                mSprache = value;
            }
        }

        public override string ToString()
        {
            return SprachenName;
        }
    }
}
