/*
 * Holds the state shared by both steps of the variant assignment wizard: the master item code, the
 * property list and the variant collection, which step 2 takes by reference. The constructor
 * stores the inputs first, then builds step 1 and step 2 with itself and calls LoadData on each,
 * so both steps can read those fields from the start. Step 2 calls FireWizardCompletedEvent once
 * all variants are saved.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zuordnen
{
    public class NcVariantenZuordnenStoreVM : NcBaseVM
    {
        public NcVariantenZuordnen1VM mSchritt1VM;
        public NcVariantenZuordnen2VM mSchritt2VM;
        public List<NcEigenschaftVM> mArtikelEigenschaften;

        public delegate void WizardCompletedEvent(object sender, EventArgs e);

        public event WizardCompletedEvent WizardCompleted;

        public NcObservableCollection<NcVarianteFinalVM> mVarianten = new NcObservableCollection<NcVarianteFinalVM>();
        public string mMasterItemCode = string.Empty;

        public NcVariantenZuordnenStoreVM(string pMasterItemCode, List<NcEigenschaftVM> pEigenschaften) : base()
        {
            mMasterItemCode = pMasterItemCode;
            mArtikelEigenschaften = pEigenschaften;

            mSchritt1VM = new NcVariantenZuordnen1VM(this);
            mSchritt1VM.LoadData();
            mSchritt2VM = new NcVariantenZuordnen2VM(this);
            mSchritt2VM.LoadData();
        }

        internal void FireWizardCompletedEvent()
        {
            // Subscribers receive this store as sender and null as event arguments; with no
            // subscriber nothing happens.
            if (WizardCompleted != null)
                WizardCompleted.Invoke(this, null);
        }
    }
}
