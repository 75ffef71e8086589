/*
 * Represents one price list, an ID and a name, for selection lists; ToString returns the name so
 * lists can show it directly.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcPreislisteVM : NcBaseVM
    {
        #region Variablen

        private int mID = -1;
        private string mName = string.Empty;

        #endregion Variablen

        #region Konstruktor
        
        /// <summary>
        /// Both fields are set directly, without change notification, and the base receives null as
        /// view state.
        /// </summary>
        public NcPreislisteVM(int pID, string pName) : base(null)
        {
            this.mID = pID;
            this.mName = pName;
        }

        #endregion Konstruktor

        #region Überschriebene Methoden

        public override string ToString()
        {
            return this.Name;
        }

        #endregion Überschriebene Methoden

        #region Properties

        public int ID
        {
            get { return mID; }
            set { SetField(ref mID, value); }
        }

        public string Name
        {
            get { return mName; }
            set { SetField(ref mName, value); }
        }

        #endregion Properties
    }
}
