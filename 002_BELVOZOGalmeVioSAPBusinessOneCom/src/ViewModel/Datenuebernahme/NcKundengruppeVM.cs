/*
 * Pairs a customer group's ID and name, both given to the constructor, with a price list view
 * model. All three can be changed afterwards through the base class's SetField.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcKundengruppeVM : NcBaseVM
    {
        private int mID = -1;

        private string mName = string.Empty;

        /// <summary>
        /// Stays null until a caller assigns a price list, since nothing in this class sets it.
        /// </summary>
        private NcPreislisteVM mPreisliste;

        public NcKundengruppeVM(int pGroupCode, string pGroupName) : base()
        {
            // The fields are assigned directly, so construction makes no SetField call.
            mID = pGroupCode;
            mName = pGroupName;
        }

        public int ID
        {
            get => mID;
            set => SetField(ref mID, value);
        }

        public string GroupName
        {
            get => mName;
            set => SetField(ref mName, value);
        }

        public NcPreislisteVM Preisliste
        {
            get => mPreisliste;
            set => SetField(ref mPreisliste, value);
        }
    }
}
