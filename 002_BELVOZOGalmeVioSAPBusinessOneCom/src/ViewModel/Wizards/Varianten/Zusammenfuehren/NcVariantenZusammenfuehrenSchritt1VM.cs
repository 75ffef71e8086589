/*
 * First step of a wizard that gathers a set of items, at least two, into a store shared with the
 * later steps. A search fills ArtikelListe. The add commands copy entries into ListItems and
 * append an NcVarianteFinalVM for each one to the store's mVarianten. The remove commands take
 * entries out of both lists, so the two keep the same item codes. LoadData must run before any
 * selection setter fires, because those setters raise CanExecuteChanged on the commands it
 * creates. Next opens the step-2 view on the same store.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren
{
    public class NcVariantenZusammenfuehrenSchritt1VM : NcBaseVM
    {
        private string mArtikelsuche = string.Empty;
        private NcObservableCollection<NcDoOITM> mArtikelListe = new NcObservableCollection<NcDoOITM>();
        private NcObservableCollection<NcDoOITM> mListItem = new NcObservableCollection<NcDoOITM>();
        private NcDoOITM mSelectedArtikel = null;
        private NcDoOITM mSelectedListItem = null;
        /// <summary>
        /// Store handed on to the later steps; its mVarianten list receives one NcVarianteFinalVM
        /// per item added here and loses it again on removal.
        /// </summary>
        private NcVariantenZusammenfuehrenStoreVM mVM = null;


        public NcObservableCollection<NcDoOITM> ListItems
        {
            get { return mListItem; }
            set
            {
                SetField(ref mListItem, value);
            }
        }

        /// <summary>
        /// Each selection change re-evaluates both remove commands, even when SetField leaves the
        /// value as it was.
        /// </summary>
        public NcDoOITM SelectedListItem
        {
            get { return mSelectedListItem; }
            set
            {
                SetField(ref mSelectedListItem, value);

                (RemoveItemCommand as NcCommand).OnCanExecuteChanged();
                (RemoveAllItemsCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcDoOITM> ArtikelListe
        {
            get { return mArtikelListe; }
            set
            {
                SetField(ref mArtikelListe, value);
            }
        }

        /// <summary>
        /// Each selection change re-evaluates both add commands; ArtikelSuchen relies on this to
        /// refresh AddAllItemsCommand after new results arrive.
        /// </summary>
        public NcDoOITM SelectedArtikel
        {
            get { return mSelectedArtikel; }
            set
            {
                SetField(ref mSelectedArtikel, value);

                (AddItemCommand as NcCommand).OnCanExecuteChanged();
                (AddAllItemsCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public string Artikelsuche
        {
            get { return mArtikelsuche; }
            set { SetField(ref mArtikelsuche, value); }
        }

        public ICommand AddItemCommand { get; protected set; }

        public ICommand AddAllItemsCommand { get; protected set; }

        public ICommand RemoveItemCommand { get; protected set; }

        public ICommand RemoveAllItemsCommand { get; protected set; }

        public ICommand SearchItemsCommand { get; protected set; }

        public ICommand NextCmd { get; protected set; }

        public ICommand CancelCmd { get; protected set; }

        public NcVariantenZusammenfuehrenSchritt1VM(NcVariantenZusammenfuehrenStoreVM pVM)
        {
            mVM = pVM;
        }

        /// <summary>
        /// Until this runs, the command properties are null, and the selection setters would throw
        /// when they cast them to NcCommand.
        /// </summary>
        public void LoadData()
        {
            AddCommands();
        }

        #region private Methods

        private void AddCommands()
        {
            AddItemCommand = new NcCommand(AddItem, AddItemCanExecute);
            AddAllItemsCommand = new NcCommand(AddAllItems, AddAllItemsCanExecute);
            RemoveItemCommand = new NcCommand(RemoveItem, RemoveItemCanExecute);
            RemoveAllItemsCommand = new NcCommand(RemoveAllItems, RemoveAllItemsCanExecute);
            SearchItemsCommand = new NcCommand(ArtikelSuchen);
            NextCmd = new NcCommand(Next, NextCanExecute);
            CancelCmd = new NcCommand(Cancel);
        }

        private void Cancel(object pParameter)
        {
            CloseView();
        }

        /// <summary>
        /// Next is enabled only with two or more listed items: with one item Count is 1 and the
        /// result is false, and after a second add it becomes true.
        /// </summary>
        private bool NextCanExecute(object pParameter)
        {
            if (ListItems.Count < 2)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds the step-2 view on the same store and waits synchronously for its binding to
        /// finish before showing it. Only then does it close this view.
        /// </summary>
        private void Next(object pParameter)
        {
            NcVariantenZusammenfuehrenSchritt2 neuSchritt2 = new NcVariantenZusammenfuehrenSchritt2(mVM);
            neuSchritt2.BindControlsAsync().Wait();
            neuSchritt2.Show();
            CloseView();

            System.GC.Collect();
        }

        private bool AddItemCanExecute(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return false;
            }

            return true;
        }

        private void AddItem(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return;
            }

            try
            {
                Updating = true;

                // Items are matched by ItemCode, so a second add of the same code only shows a
                // status bar message and changes nothing.
                if (ListItems.Where(t => t.ItemCode == SelectedArtikel.ItemCode).ToList().Count > 0)
                {
                    NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Artikel bereits in Artikel Liste vorhanden.", SAPbouiCOM.BoMessageTime.bmt_Medium, true);
                    return;
                }

                ListItems.Add(SelectedArtikel);

                // Mirrors the list entry in the store so that later steps see the same items.
                mVM.mVarianten.Add(new NcVarianteFinalVM(SelectedArtikel));

                (NextCmd as NcCommand).OnCanExecuteChanged();
                (RemoveAllItemsCommand as NcCommand).OnCanExecuteChanged();

                // Selecting the new entry also raises CanExecuteChanged for both remove commands.
                SelectedListItem = SelectedArtikel;
            }
            finally
            {
                // This runs on the early duplicate return as well, so Updating is always reset.
                Updating = false;
            }
        }

        private bool AddAllItemsCanExecute(object pParameter)
        {
            if (ArtikelListe != null && ArtikelListe.Count > 0)
            {
                return true;
            }

            return false;
        }

        private void AddAllItems(object pParameter)
        {
            try
            {
                Updating = true;

                foreach (NcDoOITM tmpDoOITM in ArtikelListe)
                {
                    // The check runs against the growing ListItems, so repeats within ArtikelListe
                    // are skipped too, not only items added earlier.
                    if (ListItems.FirstOrDefault(t => t.ItemCode == tmpDoOITM.ItemCode) == null)
                    {
                        ListItems.Add(tmpDoOITM);

                        mVM.mVarianten.Add(new NcVarianteFinalVM(tmpDoOITM));
                    }
                }

                (NextCmd as NcCommand).OnCanExecuteChanged();
                (RemoveAllItemsCommand as NcCommand).OnCanExecuteChanged();

                // When run through the command, AddAllItemsCanExecute has required a non-empty
                // ArtikelListe. Each of its entries is either added or already present, so
                // ListItems is not empty here.
                SelectedListItem = ListItems.Last();
            }
            finally
            {
                Updating = false;
            }
        }

        private bool RemoveItemCanExecute(object pParameter)
        {
            if (SelectedListItem == null)
            {
                return false;
            }

            return true;
        }

        private void RemoveItem(object pParameter)
        {
            if (SelectedListItem == null)
            {
                return;
            }

            Updating = true;

            ListItems.Remove(SelectedListItem);

            // The matching variant is looked up by the item code of the entry just removed. Only
            // the first match is removed, and a missing match is ignored.
            NcVarianteFinalVM tmpVarianteFinalVM = mVM.mVarianten.FirstOrDefault(t => t.Item.ItemCode == SelectedListItem.ItemCode);
            if (tmpVarianteFinalVM != null)
            {
                mVM.mVarianten.Remove(tmpVarianteFinalVM);
            }

            (NextCmd as NcCommand).OnCanExecuteChanged();

            // Clearing the selection also disables RemoveItemCommand through the setter.
            SelectedListItem = null;

            Updating = false;
        }

        private bool RemoveAllItemsCanExecute(object pParameter)
        {
            if (ListItems != null && ListItems.Count > 0)
            {
                return true;
            }

            return false;
        }

        private void RemoveAllItems(object pParameter)
        {
            try
            {
                Updating = true;

                ListItems.Clear();
                // Both lists are cleared together so that the store stays in step with ListItems.
                mVM.mVarianten.Clear();

                SelectedListItem = null;

                (NextCmd as NcCommand).OnCanExecuteChanged();
            }
            finally
            {
                Updating = false;
            }
        }

        private void ArtikelSuchen(object pParameter)
        {
            // With null or empty search text no query runs, and the previous results stay in
            // place.
            if (string.IsNullOrEmpty(Artikelsuche))
            {
                return;
            }

            Updating = true;

            NcDbOITM tmpDbArtikel = new NcDbOITM(new NcBusinessOneInterfaceItemModel());

            IList<NcDoOITM> tmpArtikel = tmpDbArtikel.ArtikelSuchen(Artikelsuche, true);

            // The results go into the existing collection instance rather than through the
            // ArtikelListe setter, so the bound list object stays the same.
            mArtikelListe.ReplaceRange(tmpArtikel);

            // Resetting the selection disables AddItemCommand and re-evaluates AddAllItemsCommand
            // against the new result count.
            SelectedArtikel = null;

            Updating = false;
        }

        #endregion
    }
}
