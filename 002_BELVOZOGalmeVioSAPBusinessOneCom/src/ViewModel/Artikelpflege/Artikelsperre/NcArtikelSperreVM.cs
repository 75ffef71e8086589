/*
 * Keeps the customer-group blocks of one item platform inside item maintenance. Loading reads
 * every customer group and the stored group links of the parent's current platform, and it ticks
 * each group that has a link. The list loads lazily on first read and reloads whenever the parent
 * reports a platform change. Speichern replaces the platform's stored links with one new row per
 * ticked group.
 */
using NcCom = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using NcFrw = BELVOZO.GalmeVio.SAP.BusinessOne.Framework;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Linq;




#region
#endregion


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Artikelsperre
{
    public class NcArtikelSperreVM : NcFrw.General.ViewModel.NcBaseVM
    {
        #region Felder

        /// <summary>
        /// Created empty, never null; an empty collection is taken to mean not yet loaded, so with
        /// no customer groups in the database every read queries again.
        /// </summary>
        private NcObservableCollection<NcKundegruppeVM> mKundengruppen = new NcObservableCollection<NcKundegruppeVM>();
        /// <summary>
        /// The parent supplies the current platform code, the view state handed to each group and
        /// the platform-change event.
        /// </summary>
        private NcArtikelpflegeVM mArtikelpflegeVM;

        #endregion Felder


        #region Properties

        public NcObservableCollection<NcKundegruppeVM> Kundengruppen
        {
            get
            {
                if (mKundengruppen.Count <= 0)
                {
                    LoadKundengruppen();
                }

                return mKundengruppen;
            }
            set => SetField(ref mKundengruppen, value, true);
        }

        #endregion Properties


        #region Konstruktor

        public NcArtikelSperreVM(NcArtikelpflegeVM pArtikelpflegeVM) : base()
        {
            mArtikelpflegeVM = pArtikelpflegeVM;
            // Subscribing here ties this view model to the parent's static data, so a platform
            // switch refills the group ticks.
            mArtikelpflegeVM.StatischeDaten.PlattformGeandertEvent += StatischeDaten_PlattformGeandertEvent;
        }

        private void StatischeDaten_PlattformGeandertEvent()
        {
            Updating = true;

            // LoadKundengruppen sets and clears Updating itself, so the flag is already false when
            // the call returns.
            LoadKundengruppen();

            Updating = false;
        }

        #endregion


        #region Methoden

        private void LoadKundengruppen()
        {
            try
            {
                Updating = true;

                NcFrw.Interface.NcBusinessOneInterfaceItemModel vBusinessOneInterfaceModel = new NcFrw.Interface.NcBusinessOneInterfaceItemModel();

                Interface.Db.NcDbOCRG vDbOCRG = new Interface.Db.NcDbOCRG(vBusinessOneInterfaceModel);

                Interface.Db.NcDbNCITEMBPGRPLIST vDbNCITEMBPGRPLIST = new Interface.Db.NcDbNCITEMBPGRPLIST(vBusinessOneInterfaceModel);

                System.Collections.Generic.IList<Interface.Do.NcDoOCRG> vKundengruppenDo = vDbOCRG.Select();
                System.Collections.Generic.IList<NcDoNCITEMBPGRPLIST> vNcItemBPGrpListDo = vDbNCITEMBPGRPLIST.SelectByItemPlattform(mArtikelpflegeVM.ItemPlatform.Code);
                System.Collections.Generic.List<NcKundegruppeVM> vNeueKundengruppen = new System.Collections.Generic.List<NcKundegruppeVM>();

                foreach (Interface.Do.NcDoOCRG tmpDo in vKundengruppenDo)
                {
                    bool isChecked = false;

                    // A group is ticked when any stored link for this platform carries its group
                    // code; with links for groups 1 and 3, groups 1 and 3 are ticked and group 2
                    // is not.
                    if (vNcItemBPGrpListDo != null && vNcItemBPGrpListDo.FirstOrDefault(t => t.UCustomerGroupCode == tmpDo.GroupCode) != null)
                    {
                        isChecked = true;
                    }
                    vNeueKundengruppen.Add(new NcKundegruppeVM(tmpDo.GroupCode.Value, tmpDo.GroupName, isChecked, mArtikelpflegeVM.ViewState));
                }

                // Refilled in place, so the bound list keeps the same collection instance.
                mKundengruppen.ReplaceRange(vNeueKundengruppen);
            }
            finally
            {
                Updating = false;
            }
        }

        internal void Speichern()
        {

            Interface.Db.NcDbNCITEMBPGRPLIST vDbNCITEMBPGRPLIST = new Interface.Db.NcDbNCITEMBPGRPLIST(new NcFrw.Interface.NcBusinessOneInterfaceItemModel());

            // Groups not read yet (folder never opened) are loaded first, so the stored blocks are
            // written back unchanged.
            if (mKundengruppen.Count <= 0)
            {
                LoadKundengruppen();
            }

            // All links of the platform are deleted before the ticked groups are inserted, so the
            // stored set ends up matching the ticks exactly.
            vDbNCITEMBPGRPLIST.DeleteByItemPlatformCode(mArtikelpflegeVM.ItemPlatform.Code);
            foreach (NcKundegruppeVM tmpVM in mKundengruppen.Where(t => t.IsChecked).ToList())
            {
                Interface.Do.NcDoNCITEMBPGRPLIST tmpDo = new NcDoNCITEMBPGRPLIST();

                // Each row gets a freshly generated table code, used as both Code and Name.
                string vNeuerCode = Interface.NcTableCodeGenerator.NewCode("NCITEMBPGRPLIST");
                tmpDo.Code = vNeuerCode;
                tmpDo.Name = vNeuerCode;

                tmpDo.UCustomerGroupCode = tmpVM.GroupCode;
                tmpDo.UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code;

                vDbNCITEMBPGRPLIST.Insert(tmpDo);
            }
        }
        #endregion Methoden
    }

}
