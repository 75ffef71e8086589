/*
 * Drives the second step of an item copy wizard: the user searches items, moves chosen ones into a
 * target list, picks a target platform and then starts the copy. Search results land in
 * ArtikelListe, and the add and remove commands move the multi-selected entries into and out of
 * ZielArtikelListe. The platform list loads from the database on first read. Start is enabled only
 * while the target list has entries and a platform is selected. It asks for confirmation, hands
 * the work to the shared store view model, raises WizardCompleted and closes the view. LoadData
 * must run before any selection setter is used, because those setters cast and refresh commands
 * that exist only after it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren
{
    public class NcArtikelKopieren2VM : NcBaseVM
    {
        #region Properties

    

        /// <summary>
        /// Filled by the constructor from the store view model's mVarianten, so this step and the
        /// store refer to the same variant collection.
        /// </summary>
        public NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren.NcVarianteFinalVM> Varianten
        {
            get
            {
                return this.mVarianten;
            }

            set
            {
                this.SetField(ref this.mVarianten, value, true, "Varianten");
            }
        }

        public BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren.NcVarianteFinalVM SelectedVariante
        {
            get
            {
                return this.mSelectedVariante;
            }

            set
            {
                this.SetField(ref this.mSelectedVariante, value, true, "SelectedVariante");
            }
        }

       

        /// <summary>
        /// Loads all platforms with a full reload on the first read while the backing field is
        /// still null; later reads return the cached collection.
        /// </summary>
        public NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM> Plattformen
        {
            get
            {
                if (this.mPlattformen == null)
                {
                    this.PlattformenLaden(true);
                }

                return this.mPlattformen;
            }

            set
            {
                this.SetField(ref this.mPlattformen, value, true, "Plattformen");
            }
        }

        public BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM SelektierteZielPlattform
        {
            get
            {
                return this.mSelektierteZielPlattform;
            }

            // StartCanExecute depends on this value, so the start command is told to re-query
            // after each change; StartCmd must already exist (LoadData) or the cast result is
            // null.
            set
            {
                this.SetField(ref this.mSelektierteZielPlattform, value, true, "SelektierteZielPlattform");
                (this.StartCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        public string Artikelsuche
        {
            get
            {
                return this.mArtikelsuche;
            }

            set
            {
                this.SetField(ref this.mArtikelsuche, value, true, "Artikelsuche");
            }
        }

        public ICommand PreviousCmd { get; protected set; }
        public ICommand StartCmd { get; protected set; }
        public ICommand CancelCmd { get; protected set; }

        /// <summary>
        /// Target list backed by mListItem; Start is only possible while it holds at least one
        /// item.
        /// </summary>
        public NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM> ZielArtikelListe
        {
            get
            {
                return this.mListItem;
            }

            set
            {
                this.SetField(ref this.mListItem, value, true, "ZielArtikelListe");
            }
        }

        public BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM SelectedListItem
        {
            get
            {
                return this.mSelectedListItem;
            }

            // Refreshes RemoveItemCommand so the remove button follows the selection.
            set
            {
                this.SetField(ref this.mSelectedListItem, value, true, "SelectedListItem");
                (this.RemoveItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<object> SelectedListItems
        {
            get
            {
                return this.mSelectedListItems;
            }

            // Receives the multi-selection of the target list; RemoveCanExecute only checks this
            // for null, and each entry is cast to NcDoOITM when removing.
            set
            {
                this.SetField(ref this.mSelectedListItems, value, true, "SelectedListItems");
                (this.RemoveItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Search results; ArtikelSuchen refills this same instance via ReplaceRange rather than
        /// assigning a new collection.
        /// </summary>
        public NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM> ArtikelListe
        {
            get
            {
                return this.mArtikelListe;
            }

            set
            {
                this.SetField(ref this.mArtikelListe, value, true, "ArtikelListe");
            }
        }

        public BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM SelectedArtikel
        {
            get
            {
                return this.mSelectedArtikel;
            }

            set
            {
                this.SetField(ref this.mSelectedArtikel, value, true, "SelectedArtikel");
                (this.AddItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<object> SelectedArtikels
        {
            get
            {
                return this.mSelectedArtikels;
            }

            // Multi-selection of the search results; Hinzufuegen casts every entry to NcDoOITM, so
            // it must hold only items.
            set
            {
                this.SetField(ref this.mSelectedArtikels, value, true, "SelectedArtikels");
                (this.AddItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public ICommand AddItemCommand { get; protected set; }
        public ICommand RemoveItemCommand { get; protected set; }

        public ICommand SearchItemsCommand { get; protected set; }


        private NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren.NcVarianteFinalVM> mVarianten;
        private BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren.NcVarianteFinalVM mSelectedVariante;
        /// <summary>
        /// Shared state across wizard steps: Previous hands it to the step 1 view and Start
        /// delegates the copy to it.
        /// </summary>
        private NcArtikelKopierenStoreVM mVM;
        private NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM> mPlattformen;
        private BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM mSelektierteZielPlattform;
        private BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM mSelectedArtikel;
        private NcObservableCollection<object> mSelectedArtikels;
        private NcObservableCollection<object> mSelectedListItems;
        private BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM mSelectedListItem;

        private string mArtikelsuche = string.Empty;
        /// <summary>
        /// Created empty up front so ReplaceRange, Count and Where work without null checks before
        /// the first search or add.
        /// </summary>
        private NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM> mArtikelListe = new GalmeVio.SAP.BusinessOne.Framework.General.Collections.NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM>();
        private NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM> mListItem = new GalmeVio.SAP.BusinessOne.Framework.General.Collections.NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM>();

        #endregion Properties

        #region Declarations

        public delegate void WizardCompletedEvent(object sender, EventArgs e);
        public event WizardCompletedEvent WizardCompleted;

        #endregion Declarations

        #region Constructor

        /// <summary>
        /// Passes a null view state to the base; the caller's store view model becomes the source
        /// of variants and the target of Start.
        /// </summary>
        public NcArtikelKopieren2VM(NcArtikelKopierenStoreVM pVM) : base((NcViewState)null)
        {
            this.mVarianten = pVM.mVarianten;
            this.mVM = pVM;
        }

        #endregion Constructor

        #region Event Invoker

        /// <summary>
        /// Raised with null EventArgs, so handlers must not read e.
        /// </summary>
        internal void FireWizardCompletedEvent()
        {
            if (this.WizardCompleted != null)
            {
                this.WizardCompleted(this, null);
            }
        }

        #endregion Event Invoker

        #region Public Methods

        /// <summary>
        /// Creates all commands; call this before binding the view, since several property setters
        /// dereference the commands.
        /// </summary>
        public void LoadData()
        {
            this.AddCommands();
        }

        #endregion Public Methods

        #region Private Methods

        private void AddCommands()
        {
            this.PreviousCmd = new NcCommand(this.Previous, this.PreviousCanExecute);
            this.StartCmd = new NcCommand(this.Start, this.StartCanExecute);
            this.CancelCmd = new NcCommand(this.Cancel, this.CancelCanExecute);
            this.AddItemCommand = new NcCommand(this.Hinzufuegen, this.AddCanExecute);
            this.RemoveItemCommand = new NcCommand(this.Entfernen, this.RemoveCanExecute);
            // Created without a can-execute callback; the empty-text check is done inside
            // ArtikelSuchen instead.
            this.SearchItemsCommand = new NcCommand(this.ArtikelSuchen);
        }

        #endregion Private Methods

    

        #region Command Methods

        #region CancelCmd

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            this.CloseView();
        }

        #endregion CancelCmd

        #region StartCmd

        /// <summary>
        /// Example: two items in the target list but no platform gives false; one item plus a
        /// platform gives true.
        /// </summary>
        private bool StartCanExecute(object pParameter)
        {
            if (this.ZielArtikelListe.Count <= 0 || this.SelektierteZielPlattform == null)
            {
                return false;
            }

            return true;
        }

        #endregion StartCmd

        #region PreviousCmd

        private bool PreviousCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Rebuilds the step 1 view on the same store so earlier choices stay. Binding is awaited
        /// synchronously before Show, and this view closes only after the previous one is visible.
        /// </summary>
        private void Previous(object pParameter)
        {
            var tmpView = new NcArtikelKopierenSchritt1(this.mVM);
            tmpView.BindControlsAsync().Wait();

            tmpView.Show();
            this.CloseView();
        }

        #endregion PreviousCmd

        #endregion Command Methods
        /// <summary>
        /// Queries all platforms when the collection is still null or a full reload is requested.
        /// An existing collection is refilled in place so bound controls keep their reference, and
        /// Updating brackets the change.
        /// </summary>
        public void PlattformenLaden(bool pKomplettNeuLaden)
        {
            this.Updating = true;
            var items = new List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM>();
            if (this.mPlattformen == null || pKomplettNeuLaden)
            {
                items = new NcDbNCPLATFORM(new NcBusinessOneInterfaceItemModel()).Select().ToList();
            }

            if (mPlattformen != null)
            {
                mPlattformen.ReplaceRange(items);
            }
            else
            {
                mPlattformen = new NcObservableCollection<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM>(items);
            }
            this.Updating = false;
        }
        /// <summary>
        /// Only null is rejected; an empty selection still enables the command, and Hinzufuegen
        /// then adds nothing.
        /// </summary>
        private bool AddCanExecute(object pParameter)
        {
            if (SelectedArtikels == null)
            {
                return false;
            }

            return true;
        }

        private bool RemoveCanExecute(object pParameter)
        {
            if (SelectedListItems == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Works all-or-nothing in two passes: it first checks every selected item against the
        /// target list by ItemCode, and only if none is already there adds them all. Example: the
        /// target holds A and the selection is A and B, so a status bar message appears and neither
        /// item is added.
        /// </summary>
        private void Hinzufuegen(object pParameter)
        {
            if (this.SelectedArtikels == null)
            {
                return;
            }

            this.Updating = true;

            foreach (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM tmpSelectedArtikel in this.SelectedArtikels)
            {
                if (this.ZielArtikelListe.Where(t => t.ItemCode == tmpSelectedArtikel.ItemCode).ToList().Count > 0)
                {
                    NcEnvironment.SboApp.SetStatusBarMessage($"{"[-9000] Artikel bereits in Artikel Liste vorhanden."}",
                        (BoMessageTime)20, true);
                    // Resets Updating before the early return so the view model does not stay in
                    // updating mode.
                    this.Updating = false;
                    return;
                }
            }

            foreach (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM tmpArtikel in this.SelectedArtikels)
            {
                this.ZielArtikelListe.Add(tmpArtikel);
            }

            (this.StartCmd as NcCommand).OnCanExecuteChanged();

            this.Updating = false;
        }

        /// <summary>
        /// Removes every selected target item, refreshes the start command because the list may now
        /// be empty, then clears the selection.
        /// </summary>
        private void Entfernen(object pParameter)
        {
            if (this.SelectedListItems == null)
            {
                return;
            }

            this.Updating = true;

            foreach (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoOITM tmpArtikel in this.SelectedListItems)
            {
                this.ZielArtikelListe.Remove(tmpArtikel);
            }

            (this.StartCmd as NcCommand).OnCanExecuteChanged();

            // Going through the property setter also refreshes RemoveItemCommand, which disables
            // it until a new selection arrives.
            this.SelectedListItems = null;

            this.Updating = false;
        }

        /// <summary>
        /// Empty or null search text leaves the current results untouched; otherwise the results of
        /// NcDbOITM.ArtikelSuchen replace the list contents.
        /// </summary>
        private void ArtikelSuchen(object pParameter)
        {
            if (string.IsNullOrEmpty(this.Artikelsuche))
            {
                return;
            }

            this.Updating = true;
            var cDbItem = new NcDbOITM(new NcBusinessOneInterfaceItemModel());
            var artikel = cDbItem.ArtikelSuchen(this.Artikelsuche, false);

            this.mArtikelListe.ReplaceRange(artikel);

            // Clearing the single selection through the setter also refreshes AddItemCommand
            // against the new result set.
            this.SelectedArtikel = null;

            this.Updating = false;
        }
        #region Start

        /// <summary>
        /// Proceeds only on Yes; No and Cancel both return without copying. After the store view
        /// model runs the copy, WizardCompleted fires before the view closes, so handlers run while
        /// it is still open.
        /// </summary>
        internal void Start(object pParameter)
        {
            if (NcEnvironment.MessageBox("Sind Sie sicher, dass Sie den Kopiervorgang starten und damit die ausgewählten Merkmale überschreiben wollen?",
                                     NeMessageBoxType.YesNoCancel) != NeMessageBoxReturnValue.Yes)
            {
                return;
            }

            this.mVM.Start();
            this.FireWizardCompletedEvent();
            this.CloseView();
        }

        #endregion Start
    }
}
