using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.CrossSelling
{
    /// <summary>
    /// ViewModel für die Cross Selling Registerkarte
    /// </summary>
    public class NcCrossSellingArtikelpflegeVM : NcBaseVM
    {
        #region Private Felder

        /// <summary>
        /// Ref auf das Artikelpflege VM
        /// </summary>
        private NcArtikelpflegeVM mArtikelpflegeVM;

        /// <summary>
        /// Gewähltes Cross Item
        /// </summary>
        private NcArtikelCrossVM mSelectedCrossItem;

        /// <summary>
        /// ObervableCollection für die Cross Selling Artikel
        /// </summary>
        private NcObservableCollection<NcArtikelCrossVM> mCrossSellingArtikel;

        /// <summary>
        /// Liste für die gelöschten Cross Selling Artikel
        /// </summary>
        private List<NcArtikelCrossVM> mGeloeschteCrossSellingArtikel;

        /// <summary>
        /// Suchfilter Artikelsuche
        /// </summary>
        private string mCrossSellingSuchFilter = string.Empty;

        /// <summary>
        /// Ausgewählter Searchitem (Artikel, die hinzugefügt werden sollen)
        /// </summary>
        private NcDoOITM mSelectedArtikel;

        /// <summary>
        /// Liste der anzuzeilgenden Items beim Suchen
        /// </summary>
        private NcObservableCollection<NcDoOITM> mArtikelListe = new NcObservableCollection<NcDoOITM>();

        /// <summary>
        /// Auswahloptions für Datasource
        /// </summary>
        private NcObservableCollection<NeDataSource> mCrossSellingDataSources = new NcObservableCollection<NeDataSource>();

        #endregion

        #region Konstruktor 

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="NcCrossSellingArtikelpflegeVM"/> Klasse.
        /// </summary>
        /// <param name="pArtikelpflegeVM">Ein Verweis auf das Artikelpflege-VM. Dieses ist notwendig, um vererbte Artikeldaten zu erhalten.</param>
        public NcCrossSellingArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM) : base(pArtikelpflegeVM.ViewState)
        {
            // Commands read this reference in their CanExecute checks, so it must be set before
            // CommandsHinzufuegen runs.
            mArtikelpflegeVM = pArtikelpflegeVM;
            mGeloeschteCrossSellingArtikel = new List<NcArtikelCrossVM>();

            // Must run before any ArtikeldatenLaden or property setter call, since those cast the
            // commands to NcCommand and call OnCanExecuteChanged on them.
            CommandsHinzufuegen();

            //Eventhandler für Cross Selling Source registrieren (ReadOnly / enabled)
            mArtikelpflegeVM.BasisdatenArtikelpflegeVM.PropertyChanged += BasisdatenArtikelpflegeVM_PropertyChanged;
        }

        /// <summary>
        /// Eventhandler bei Änderung der Cross Selling Source im Basisdaten Tab
        /// </summary>
        private void BasisdatenArtikelpflegeVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of the cross selling source on the base data tab triggers a reload;
            // every other property change of that view model is ignored.
            if (e == null || e.PropertyName != "CrossSellingSource")
                return;

            // Reloads the list and also rebuilds the source options, because the item's
            // dependencies may have changed.
            ArtikeldatenLaden();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Liefert das Artikelpflege VM
        /// </summary>
        public NcArtikelpflegeVM ArtikelpflegeVM { get { return mArtikelpflegeVM; } }

        /// <summary>
        /// Liste der Cross Selling Items zu diesem Artikel
        /// </summary>
        public NcObservableCollection<NcArtikelCrossVM> CrossSellingArtikel
        {
            get
            {
                // Lazy load on first binding; if the item or the language is not yet available,
                // the field stays null and the getter returns null.
                if (mCrossSellingArtikel == null)
                    CrossSellingArtikelLaden();

                return mCrossSellingArtikel;
            }

            set
            {
                SetField(ref mCrossSellingArtikel, value, notifyAfterSettingValue: true);
            }
        }

        /// <summary>
        /// Gewählter Cross Item
        /// </summary>
        public NcArtikelCrossVM SelectedCrossItem
        {
            get
            {
                return mSelectedCrossItem;
            }
            set
            {
                //Kann die Eigenschaft auf einen neuen Wert setzen
                SetField(ref mSelectedCrossItem, value);

                //Ausführbarkeit des Commands neu bewerten lassen
                (RemoveCrossSellItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Suchfilter Artikelsuche
        /// </summary>
        public string ArtikelSuchFilter
        {
            get
            {
                return mCrossSellingSuchFilter;
            }
            set
            {
                SetField(ref mCrossSellingSuchFilter, value);

                //Bewerten lassen ob der Command ausgeführt werden kann und ggf. Button im UI deaktivieren
                (SearchCrossSellItemsCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Liste der anzuzeilgenden Items beim Suchen
        /// </summary>
        public NcObservableCollection<NcDoOITM> ArtikelListe
        {
            get
            {
                return mArtikelListe;
            }
            set
            {
                SetField(ref mArtikelListe, value, notifyAfterSettingValue: true);
            }
        }

        /// <summary>
        /// Ausgewählter Searchitem (Artikel, die hinzugefügt werden sollen)
        /// </summary>
        public NcDoOITM SelectedArtikel
        {
            get
            {
                return mSelectedArtikel;
            }
            set
            {
                //SetField setzt den Wert bei Bedarf auf einen neuen Wert
                SetField(ref mSelectedArtikel, value);

                (AddCrossSellItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Liefert und setzt die CrossSellingSource
        /// </summary>
        public NeDataSource CrossSellingSource
        {
            set
            {
                // Writes the source to the item platform as a DB string and marks the view as
                // changed.
                SetProperty(mArtikelpflegeVM.ItemPlatform, x => x.UCrossSellingSource, NcDBCastHelper.DataSourceToDBString(value), true);
                // Source options are not rebuilt here, since picking one of them does not change
                // which options exist; only the list and the command states are refreshed.
                ArtikeldatenLaden(false);
            }

            get
            {
                return NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.ItemPlatform.UCrossSellingSource);
            }
        }

        /// <summary>
        /// Auswahloptionen für CrossSellingSource
        /// </summary>
        public NcObservableCollection<NeDataSource> CrossSellingDataSources
        {
            get
            {
                return mCrossSellingDataSources;
            }
        }

        /// <summary>
        /// Command zum Hinzufügen von Cross Items zu diesem Artikel
        /// </summary>
        public ICommand AddCrossSellItemCommand { get; protected set; }

        /// <summary>
        /// Command zum löschen von Cross Items zu diesem Artikel
        /// </summary>
        public ICommand RemoveCrossSellItemCommand { get; protected set; }

        /// <summary>
        /// Command für das suchen von Artikeln, die als CrossSellItems hinzugefügt werden können
        /// </summary>
        public ICommand SearchCrossSellItemsCommand { get; protected set; }
        
        #endregion

        #region Interne Methoden

        /// <summary>
        /// Aktualisiert die Artikeldaten in der Ansicht des Cross Selling
        /// </summary>
        internal void ArtikeldatenLaden(bool pLoadDataSourceOptions = true)
        {
            // Loading also clears the remembered deletions, so any pending removals are dropped on
            // every reload.
            CrossSellingArtikelLaden();
            if (pLoadDataSourceOptions)
                SetDataSourcesForFields();

            (AddCrossSellItemCommand as NcCommand).OnCanExecuteChanged();
            (RemoveCrossSellItemCommand as NcCommand).OnCanExecuteChanged();
            (SearchCrossSellItemsCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Lädt die CrossItems von der Datenbank
        /// </summary>
        internal void CrossSellingArtikelLaden()
        {
            // Cleared before the null check, so pending deletions are discarded even when the
            // method returns early.
            mGeloeschteCrossSellingArtikel.Clear();

            //Wenn ein Artikel initial angezeigt wird (z.B. erstes anzeigen der Artikelpflege) sind die Eigenschaften NULL
            //In diesem Fall soll die Methode nicht mehr ausgeführt werden
            if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null)
                return;

            //Anhand der Datasource den Code der Artikelplattform ermitteln (Cross Selling)
            string itemPlatformCode = NcDBCastHelper.GetPropertyValue(mArtikelpflegeVM.ItemPlatform, mArtikelpflegeVM.ItemStandardPlatform, mArtikelpflegeVM.MasterItemPlatform, mArtikelpflegeVM.MasterItemStandardPlatform, NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.ItemPlatform.UCrossSellingSource), NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.ItemStandardPlatform, x => x.UCrossSellingSource), NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform, x => x.UCrossSellingSource), x => x.Code, "CrossSellingArtikelLaden");

            //Alle Cross Selling Artikel ermitteln
            NcDbNCITEMCROSS crossDb = new NcDbNCITEMCROSS(new NcBusinessOneInterfaceItemModel());
            // Links are read for the code resolved from the chosen source, so with
            // Standardplattform or Variantenmaster the list shows another item's links, and the
            // commands stay disabled.
            IList<NcDoNCITEMCROSS> crossArtikel = crossDb.ZugeordneteCrossellingArtikelLaden(itemPlatformCode);

            //Listen zwischenspeichern weil es nicht möglich ist innerhalb der NcObservableCollection wie gewünscht zu iterieren
            List<NcArtikelCrossVM> crossArtikelToAdd = new List<NcArtikelCrossVM>();

            foreach (NcDoNCITEMCROSS crossDo in crossArtikel)
            {
                crossArtikelToAdd.Add(new NcArtikelCrossVM(crossDo, this));
            }

            // Sorting also creates the collection on first load, which is how the lazy getter gets
            // a value.
            CrossSellingArtikelSortieren(crossArtikelToAdd);
        }

        /// <summary>
        /// Speichert die Cross Selling Artikel, wenn die Source auf "Artikeldaten" eingestellt ist.
        /// </summary>
        internal void CrossSellingArtikelSpeichern()
        {
            // Only links owned by this item are written; with any other source the list belongs to
            // another item and nothing is saved, pending deletions included.
            if (CrossSellingSource != NeDataSource.Keine)
                return;

            NcDbNCITEMCROSS crossDb = new NcDbNCITEMCROSS(new NcBusinessOneInterfaceItemModel());
            //Zu speichernde Cross-Items mappen
            List<NcDoNCITEMCROSS> crossDosToSave = new List<NcDoNCITEMCROSS>();
            foreach (NcArtikelCrossVM currCross in CrossSellingArtikel)
            {
                crossDosToSave.Add(currCross.CrossDo);
            }
            // Saves every displayed entry, not just the new or changed ones.
            crossDb.SaveBatch(crossDosToSave);

            //Einzeln löschen, da ggf. nur als Primärschlüssel mehrere Einträge vorhanden waren die gelöscht werden müssen (Z.B. CrossSellingTyp Substitutes entfernt oder alle)
            foreach (NcArtikelCrossVM currCross in mGeloeschteCrossSellingArtikel)
            {
                // Deletions run after the batch save and one entry at a time.
                crossDb.DeleteSingle(currCross.CrossDo);
            }
            // Emptied only after all deletes, so a failing delete leaves the list in place.
            mGeloeschteCrossSellingArtikel.Clear();
        }

        #endregion

        #region private Methoden

        /// <summary>
        /// setzt die Optionen neu, je nach Artikelabhängigkeit
        /// </summary>
        private void SetDataSourcesForFields()
        {
            // The item's own platform data is always offered; the other two only when they apply.
            List<NeDataSource> items = new List<NeDataSource>();

            items.Add(NeDataSource.Keine);
            // When the standard platform is the selected one, it would point to itself, so it is
            // not offered.
            if (!mArtikelpflegeVM.StandardPlattformAusgewaehlt)
                items.Add(NeDataSource.Standardplattform);
            if (mArtikelpflegeVM.ArtikelIstVariante)
                items.Add(NeDataSource.MasterItem);

            CrossSellingDataSources.ReplaceRange(items);
            // Raised after the options are replaced so the bound selection re-resolves against the
            // new list.
            OnPropertyChanged("CrossSellingSource");
        }

        private void CommandsHinzufuegen()
        {
            AddCrossSellItemCommand = new NcCommand(CrossSellItemHinzufuegen, CrossAddCanExecute);
            RemoveCrossSellItemCommand = new NcCommand(CrossSellItemEntfernen, CrossRemoveCanExecute);
            SearchCrossSellItemsCommand = new NcCommand(ArtikelSuchen, ArtikelSuchenCanExecute);
        }

        /// <summary>
        /// Bewertet ob die Cross Items geändert / hinzugefügt werden dürfen
        /// </summary>
        private bool CrossAddCanExecute(object pParameter)
        {
            // Adding is only allowed while the links come from the item itself.
            if (SelectedArtikel == null || CrossSellingSource != NeDataSource.Keine)
                return false;

            return true;
        }

        /// <summary>
        /// Bewertet ob die Cross Items geändert / gelöscht werden dürfen
        /// </summary>
        private bool CrossRemoveCanExecute(object pParameter)
        {
            // Removing needs a selected link, and the source must be the item itself.
            if (SelectedCrossItem == null || CrossSellingSource != NeDataSource.Keine)
                return false;

            return true;
        }

        /// <summary>
        /// Bewertet ob die Cross Selling Artikel gesucht werden dürfen
        /// </summary>
        private bool ArtikelSuchenCanExecute(object pParameter)
        {
            // Search has no use unless adding is possible, so it follows the same source rule.
            if (CrossSellingSource != NeDataSource.Keine)
                return false;

            return true;
        }

        /// <summary>
        /// Fügt einen neuen Cross Item zum aktuellen Artikel hinzu
        /// </summary>
        private void CrossSellItemHinzufuegen(object pParameter)
        {
            //Ausgewähltes Such Item prüfen
            if (SelectedArtikel == null)
                return;

            //Prüfen ob dieser Artikel bereits als Cross in der Liste ist
            if (CrossSellingArtikel.Where(t => t.CrossDo.UCrossItemCode == SelectedArtikel.ItemCode).ToList().Count > 0)
            {
                // Duplicates are matched on the cross item code only, whatever their cross type.
                NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Artikel bereits in Cross Selling Liste vorhanden.", BoMessageTime.bmt_Medium, true);
                return;
            }

            //Cross Item mit aktuellem Artikel und gewünschtem Item erstellen
            NcArtikelCrossVM crossVM = new NcArtikelCrossVM(new NcDoNCITEMCROSS() { UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code, UCrossItemCode = SelectedArtikel.ItemCode }, this);

            //Standrad CrossTyp auf Substitute setzen
            crossVM.CrossSellingType = mArtikelpflegeVM.StatischeDaten.CrossSellingTypen.FirstOrDefault(t => t.Value == "S");

            //Liste für die Anzeige um den neuen Cross Item erweitern
            List<NcArtikelCrossVM> crossVMs = CrossSellingArtikel.ToList();
            // The collection is rebuilt via a copy because the displayed collection is replaced as
            // a whole when sorting.
            crossVMs.Add(crossVM);
            // The new link is only held in memory until CrossSellingArtikelSpeichern runs.
            CrossSellingArtikelSortieren(crossVMs);

            //changeViewState Aufruf (z.B. Save-Button wird gelb)
            ViewState.ChangeViewState(NeViewState.Edit);
        }

        /// <summary>
        /// Entfernt den aktuell gewählten Cross Item vom Artikel
        /// </summary>
        private void CrossSellItemEntfernen(object pParameter)
        {
            //Gewählten Cross Item prüfen
            if (SelectedCrossItem == null)
                return;

            //Artikel für das Löschen merken
            mGeloeschteCrossSellingArtikel.Add(SelectedCrossItem);

            //Artikel aus Anzeigeliste entfernen
            List<NcArtikelCrossVM> crossVMs = CrossSellingArtikel.ToList();
            // The removed link is already remembered, so saving deletes it from the database.
            crossVMs.Remove(SelectedCrossItem);
            // An entry that was added and removed before any save also ends up in the deletion
            // list.
            CrossSellingArtikelSortieren(crossVMs);

            //Gewählten Cross Item auf NULL setzen (wegen CanExecute)
            SelectedCrossItem = null;

            //SingleView trigger
            ViewState.ChangeViewState(NeViewState.Edit);
        }

        /// <summary>
        /// Sucht nach Artikel, die als CrossItems hinzugefügt werden können
        /// </summary>
        private void ArtikelSuchen(object pParameter)
        {
            //Prüfen ob ein Text zum Suchen eingegeben wurde
            if (string.IsNullOrEmpty(ArtikelSuchFilter))
                return;

            //Suche ausführen und Ergebnisse der VM-Liste zuweisen
            NcBusinessOneInterfaceItemModel businessOneInterface = new NcBusinessOneInterfaceItemModel();
            // Results from an empty filter are never fetched; the previous list stays.
            IList<NcDoOITM> artikelListe;

            //Updating true, damit EmptyText in der View nach der Suche verloren geht
            Updating = true;

            //Suche nach Artikeln ausführen
            NcDbOITM itemDb = new NcDbOITM(businessOneInterface);
            // The second argument is passed as false.
            artikelListe = itemDb.ArtikelSuchen(ArtikelSuchFilter, false);

            // The old selection may not be in the new result list, hence the reset below.
            mArtikelListe.ReplaceRange(artikelListe);

            //Als ausgewählter Artikel kann nur ein Artikel verwendet werden, der in der Artikelliste vorkommt
            SelectedArtikel = null;

            // Reset at the end so the view shows the new results; an exception in the search would
            // leave Updating set.
            Updating = false;
        }

        /// <summary>
        /// Sortiert die CrossDos aus der ViewModel Klasse anhand des Artikelcodes und weist diese der ObservableCollection neu zu
        /// </summary>
        /// <param name="pArtikelCrossVM">Die zu sortierenden Cross Items</param>
        private void CrossSellingArtikelSortieren(List<NcArtikelCrossVM> pArtikelCrossVM)
        {
            // Updating is held for the whole replace so the view treats the swap as one change.
            Updating = true;
            // Ordered by cross item code; entries with equal codes keep their previous order.
            pArtikelCrossVM = pArtikelCrossVM.OrderBy(t => t.Artikelnummer).ToList();

            // Replacing in place keeps the instance the view is bound to; a new collection is only
            // built when none exists yet.
            if (mCrossSellingArtikel != null)
                mCrossSellingArtikel.ReplaceRange(pArtikelCrossVM);
            else
            {
                mCrossSellingArtikel = new NcObservableCollection<NcArtikelCrossVM>(pArtikelCrossVM);
                OnPropertyChanged(nameof(CrossSellingArtikel));
            }

            (AddCrossSellItemCommand as NcCommand).OnCanExecuteChanged();
            (RemoveCrossSellItemCommand as NcCommand).OnCanExecuteChanged();

            // The search command is not re-evaluated here because its rule does not depend on the
            // list.
            Updating = false;
        }

        #endregion
    }
}
