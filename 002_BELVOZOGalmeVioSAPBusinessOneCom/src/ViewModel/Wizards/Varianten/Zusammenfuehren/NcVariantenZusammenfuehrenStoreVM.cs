/*
 * Holds the state shared by the three steps of the variant merge wizard: the variant collection
 * and one view model per step, each created with a reference to this store. Because the collection
 * is a field initializer, it exists before the constructor body builds the steps, so they can
 * reach it right away.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren
{
    public class NcVariantenZusammenfuehrenStoreVM : NcBaseVM
    {
        public NcObservableCollection<NcVarianteFinalVM> mVarianten = new NcObservableCollection<NcVarianteFinalVM>();
        public NcVariantenZusammenfuehrenSchritt1VM mSchritt1VM;
        public NcVariantenZusammenfuehrenSchritt2VM mSchritt2VM;
        public NcVariantenZusammenfuehrenSchritt3VM mSchritt3VM;

        public NcVariantenZusammenfuehrenStoreVM() : base()
        {
            mSchritt1VM = new NcVariantenZusammenfuehrenSchritt1VM(this);
            mSchritt2VM = new NcVariantenZusammenfuehrenSchritt2VM(this);
            mSchritt3VM = new NcVariantenZusammenfuehrenSchritt3VM(this);
        }
    }
}
