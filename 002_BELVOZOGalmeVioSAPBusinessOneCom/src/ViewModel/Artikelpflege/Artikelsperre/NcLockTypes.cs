#region
#endregion


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Artikelsperre
{
    /// <summary>
    /// Ein Objekt in dem Lock Types abgebildet werden.
    /// </summary>
    public class NcLockTypes
    {
        #region Felder

        private string mKey = string.Empty;
        private string mName = string.Empty;

        #endregion Felder


        #region Properties

        /// <summary>
        /// Der Key des Locktypes.
        /// </summary>
        public string Key { get => mKey; set => mKey = value; }

        /// <summary>
        /// Der Name des Locktypes
        /// </summary>
        public string Name { get => mName; set => mName = value; }

        #endregion Properties


        #region Konstruktor

        /// <summary>
        /// Stores key and name as given; null is not replaced by the empty default.
        /// </summary>
        public NcLockTypes(string pKey, string pName)
        {
            mKey = pKey;
            mName = pName;
        }

        #endregion Konstruktor


        #region Methoden

        /// <summary>
        /// Returns the name so list controls that display objects via ToString show the lock type
        /// name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #endregion Methoden
    }
}
