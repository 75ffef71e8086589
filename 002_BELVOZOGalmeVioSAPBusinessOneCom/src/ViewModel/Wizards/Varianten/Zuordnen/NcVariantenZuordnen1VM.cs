/*
 * This is the first step of a wizard in which the user searches for articles and collects the ones
 * that become variants. Each article added to the list is mirrored as a NcVarianteFinalVM in the
 * shared store's mVarianten, and removing it from the list removes that variant too, so the list
 * and the store stay in step. LoadData must run before the selection properties are set, because
 * their setters call OnCanExecuteChanged on the commands it creates. Next gives every variant the
 * store's article properties, opens step two on the same store and closes this view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zuordnen
{
    public class NcVariantenZuordnen1VM : NcBaseVM
    {
        #region Felder
        private string mArtikelsuche = string.Empty;
        /// <summary>
        /// Search results the user picks from; ArtikelSuchen refills this collection.
        /// </summary>
        private NcObservableCollection<NcDoOITM> mArtikelListe = new NcObservableCollection<NcDoOITM>();
        /// <summary>
        /// Articles chosen as variants. Each entry has a matching variant in the store that holds
        /// the same object instance.
        /// </summary>
        private NcObservableCollection<NcDoOITM> mListItem = new NcObservableCollection<NcDoOITM>();
        private NcDoOITM mSelectedArtikel;
        private NcDoOITM mSelectedListItem;
        /// <summary>
        /// Store shared with the next wizard step. This step adds variants to it and removes them.
        /// </summary>
        private NcVariantenZuordnenStoreVM mVM;
        #endregion
        #region .CTORS

        public NcVariantenZuordnen1VM(NcVariantenZuordnenStoreVM pVMStore) : base(null)
        {
            mVM = pVMStore;
        }
        #endregion
        #region Properties
        public NcObservableCollection<NcDoOITM> ListItems
        {
            get => mListItem;
            set => SetField(ref mListItem, value);
        }
        public NcDoOITM SelectedListItem
        {
            get => mSelectedListItem;
            // The setter refreshes whether removing is allowed. RemoveItemCommand is null until
            // LoadData has run, so setting this property earlier would throw.
            set
            {
                SetField(ref mSelectedListItem, value);
                (RemoveItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcDoOITM> ArtikelListe
        {
            get => mArtikelListe;
            set => SetField(ref mArtikelListe, value);
        }
        public NcDoOITM SelectedArtikel
        {
            get => mSelectedArtikel;
            set
            {
                // Refreshes whether adding is allowed; this also needs LoadData to have run first.
                SetField(ref mSelectedArtikel, value);
                (AddItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }
        public string Artikelsuche
        {
            get => mArtikelsuche;
            set => SetField(ref mArtikelsuche, value);
        }
        #endregion
        #region PublicMethods
        /// <summary>
        /// Only creates the commands; it loads no list data.
        /// </summary>
        public void LoadData()
        {
            AddCommands();
        }
        #endregion

        #region Commands
        public ICommand AddItemCommand { get; protected set; }
        public ICommand RemoveItemCommand { get; protected set; }
        public ICommand SearchItemsCommand { get; protected set; }
        public ICommand NextCmd { get; protected set; }
        public ICommand PreviousCmd { get; protected set; }
        public ICommand CancelCmd { get; protected set; }
        private void AddCommands()
        {
            AddItemCommand = new NcCommand(Hinzufuegen, AddCanExecute);
            RemoveItemCommand = new NcCommand(Entfernen, RemoveCanExecute);
            SearchItemsCommand = new NcCommand(ArtikelSuchen, ArtikelSuchenCanExecute);

            NextCmd = new NcCommand(Next, NextCanExecute);
            PreviousCmd = new NcCommand(Previous, PreviousCanExecute);
            CancelCmd = new NcCommand(Cancel, CancelCanExecute);
        }
        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }
        private void Cancel(object pParameter)
        {
            CloseView();
        }

        private bool PreviousCanExecute(object pParameter)
        {
            return false;
        }
        private void Previous(object pParameter)
        {
        }
        /// <summary>
        /// Next is enabled once the list holds at least one article. Hinzufuegen and Entfernen
        /// refresh this check after each change.
        /// </summary>
        private bool NextCanExecute(object pParameter)
        {
            if (ListItems.Count < 1)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// For every variant and every store property, the property's translation row is read by
        /// PropertyCode. If the variant has no property with that title, a value entry is added and
        /// its values are loaded. For example, 2 variants and 3 properties give 6 lookups.
        /// </summary>
        private void Next(object pParameter)
        {
            NiSQLAnbieter sqlAnbieter = new NcBusinessOneInterfaceItemModel();
            NcDbNCPROPERTYTRAN cNcPropertyTran = new NcDbNCPROPERTYTRAN(sqlAnbieter);

            foreach (NcVarianteFinalVM variante in mVM.mVarianten)
            {
                foreach (NcEigenschaftVM eigenschaft in mVM.mArtikelEigenschaften)
                {
                    var tmpDo = cNcPropertyTran.SelectSingle(eigenschaft.PropertyCode);
                    if (variante.ItemProperties.FirstOrDefault(t => t.PropertyName == tmpDo.UTitle) == null)
                    {
                        variante.AddItemProperty(new NcItemPropertyValueVM(tmpDo));
                        variante.LoadPropertyValues(sqlAnbieter);
                    }
                }
            }
            // Step two gets the same store. It is bound synchronously by waiting on
            // BindControlsAsync and is shown before this view closes.
            var zuordnenStep2 = new NcVariantenZuordnenSchritt2(mVM);

            zuordnenStep2.BindControlsAsync().Wait();

            zuordnenStep2.Show();

            CloseView();
        }
        private bool AddCanExecute(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return false;
            }
            return true;
        }
        private bool RemoveCanExecute(object pParameter)
        {
            if (SelectedListItem == null)
            {
                return false;
            }
            return true;
        }
        private bool ArtikelSuchenCanExecute(object pParameter)
        {
            return true;
        }

        #endregion
        private void Hinzufuegen(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return;
            }
            // Updating stays true while the list changes and is reset on both exit paths.
            Updating = true;

            // Duplicates are detected by ItemCode, not by reference. A fresh search result for an
            // article already in the list is therefore refused with a status bar message.
            if (ListItems.Where(t => t.ItemCode == SelectedArtikel.ItemCode).ToList().Count > 0)
            {
                NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Artikel bereits in Artikel Liste vorhanden.");
                Updating = false;
                return;
            }


            ListItems.Add(SelectedArtikel);

            // The same SelectedArtikel instance goes into both the list and the variant, which
            // lets Entfernen find the variant by reference.
            mVM.mVarianten.Add(new NcVarianteFinalVM(SelectedArtikel));
            (NextCmd as NcCommand).OnCanExecuteChanged();
            Updating = false;
        }

        private void Entfernen(object pParameter)
        {
            if (SelectedListItem == null)
            {
                return;
            }

            Updating = true;

            NcDoOITM tmpItem = SelectedListItem;
            ListItems.Remove(SelectedListItem);

            // Casting to object forces a reference comparison, so only the variant built from this
            // exact list entry matches. If none matches, only the list entry is removed.
            NcVarianteFinalVM tmpVariante = mVM.mVarianten.FirstOrDefault(t => (object)t.Item == (object)tmpItem);
            if (tmpVariante != null)
            {
                mVM.mVarianten.Remove(tmpVariante);
            }
            (NextCmd as NcCommand).OnCanExecuteChanged();

            // Clearing the selection also refreshes RemoveItemCommand through the setter.
            SelectedListItem = null;

            Updating = false;
        }

        private void ArtikelSuchen(object pParameter)
        {
            // Null or empty search text leaves the results unchanged.
            if (string.IsNullOrEmpty(Artikelsuche))
            {
                return;
            }

            Updating = true;

            NiSQLAnbieter cSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            var tmpDbOitm = new NcDbOITM(cSQLAnbieter);
            var result = tmpDbOitm.ArtikelSuchen(Artikelsuche, true);
            // The results go through the field's ReplaceRange instead of the ArtikelListe setter,
            // so the collection object stays the same.
            mArtikelListe.ReplaceRange(result);

            // The previous selection is cleared, which also disables AddItemCommand until a new
            // result is picked.
            SelectedArtikel = null;

            Updating = false;
        }
    }
}
