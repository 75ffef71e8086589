/*
 * Backs the item list: it searches items by text, result count and a variants switch, wraps each
 * hit in NcArtikelVM, sorts by item code and puts the result into one observable collection that
 * is created on the first read of ArtikelListe and refilled in place afterwards. The selected item
 * decides whether the copy, open and delete commands can run, and each of them acts on that
 * selection. Deleting a main item first loads its variants so they can be handed to the delete
 * view model, and a successful delete reloads the list. Loads raise the Updating flag while they
 * run.
 */
using NcCom = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using NcFrw = BELVOZO.GalmeVio.SAP.BusinessOne.Framework;
using NcGen = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Loeschen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren;
using NcGenCol = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste
{
    /// <summary>
    /// Die View Model Definition für den Artikel
    /// </summary>
    public class NcArtikellisteVM : NcFrw.General.ViewModel.NcBaseVM
    {
        #region Felder

        /// <summary>
        /// Null until ArtikelListe is first read; ArtikelSortieren creates it once, and later loads
        /// refill the same instance with ReplaceRange so a bound grid keeps its collection.
        /// </summary>
        private NcGenCol.NcObservableCollection<NcArtikelVM> mArtikelListe = null;
        private NcArtikelVM mSelectedArtikel;
        private bool mArtikelCanChange = true;
        private NcGenCol.NcObservableCollection<NcCom.Enumerations.NeDataSource> mArtikelDataSources = new NcGenCol.NcObservableCollection<NcCom.Enumerations.NeDataSource>();
        private string mSuchtext = string.Empty;
        /// <summary>
        /// Default cap of 25 results, passed to the search query and checked again while the hits
        /// are wrapped.
        /// </summary>
        private int mAnzahlSuchergebnisse = 25;
        /// <summary>
        /// Null until ArtikelVariantenLaden runs; it is filled only when a main item is about to be
        /// deleted, and it is what gets passed to the delete view model.
        /// </summary>
        private NcGenCol.NcObservableCollection<NcVarianteVM> mVarianten;
        private bool mVariantenAnzeigen = true;

        #endregion Felder

        #region Properties

        /// <summary>
        /// Alle Artikel, die Geladen wurden.
        /// </summary>
        public NcGenCol.NcObservableCollection<NcArtikelVM> ArtikelListe
        {
            get
            {
                // The first read triggers a search with the current Suchtext, count and variant
                // switch; ArtikelSortieren assigns the field, so the getter then returns a
                // collection, empty if nothing matched.
                if (mArtikelListe == null)
                {
                    ArtikelLaden();
                }

                return mArtikelListe;
            }
            set => this.SetField(ref this.mArtikelListe, value, true);
        }

        public NcArtikelVM SelectedArtikel
        {
            get => mSelectedArtikel;
            set
            {
                // The field is stored first so the CanExecute predicates see the new selection
                // when the three commands re-query; the casts hold because CommandsHinzufuegen
                // creates all of them as NcCommand in the constructor.
                this.SetField(ref this.mSelectedArtikel, value);

                (CopyItemCommand as NcCommand).OnCanExecuteChanged();
                (OpenItemCommand as NcCommand).OnCanExecuteChanged();
                (DeleteItemCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public string Suchtext
        {
            get => mSuchtext;
            set
            {
                // Wenn der Gleiche Suchtext wieder eingegeben wird, so soll nochmals gesucht werden.
                if (value == mSuchtext)
                {
                    // Entering the same text again, for example "ABC" after "ABC", reruns the
                    // search; a different text is only stored and is searched when
                    // SearchItemCommand or another trigger calls ArtikelLaden.
                    ArtikelLaden();
                }
                else
                {
                    SetField(ref mSuchtext, value);
                }
            }
        }

        public int AnzahlSuchergebnisse
        {
            get => mAnzahlSuchergebnisse;
            set
            {
                // Wenn die gleiche Ergebnisanzahl wieder eingegeben wird, so soll nochmals gesucht werden.
                if (value == mAnzahlSuchergebnisse)
                {
                    ArtikelLaden();
                }
                else
                {
                    SetField(ref mAnzahlSuchergebnisse, value);
                }
            }
        }

        public bool VariantenAnzeigen
        {
            get => mVariantenAnzeigen;
            set
            {
                SetField(ref mVariantenAnzeigen, value);

                // The list is reloaded on every assignment, even when the value did not change.
                ArtikelLaden();
            }
        }

        /// <summary>
        /// Gibt an, welche DataSource für Neuanlage von Artikel in Frage kommt.
        /// Bei Suchartikel ist keine Neuanlage von Artikel möglich. Bei anderen Artikel
        /// Datensourcen hingengen schon.
        /// </summary>
        public NcGenCol.NcObservableCollection<NcCom.Enumerations.NeDataSource> ArtikelDataSources
        {
            get => mArtikelDataSources;
        }

        /// <summary>
        /// Gibt an, ob der derzeitige Schritt Veränderungen an den Artikel zulässt.
        /// Dies ist dann der Fall wenn ein Artikel geladen und der Schritt Artikeldaten ist.
        /// </summary>
        public bool ArtikelCanChange { get => mArtikelCanChange; set => SetField(ref mArtikelCanChange, value, true); }

        /// <summary>
        /// Gibt an, ob es sich bei diesem Artikel um eine Variante handelt, oder ob es eine "Hauptartikel" ist.
        /// </summary>
        public bool ArtikelIstVariante
        {
            get
            {
                // An item counts as a variant when it has a non-empty master item code; with no
                // selection the result is false.
                if (SelectedArtikel != null && !string.IsNullOrEmpty(SelectedArtikel.MasterItemCode))
                {
                    return true;
                }

                return false;
            }
        }


        #endregion Properties

        #region Commands

        public System.Windows.Input.ICommand AddArtikelCommand { get; protected set; }
        public System.Windows.Input.ICommand RemoveArtikelCommand { get; protected set; }
        public System.Windows.Input.ICommand SearchItemCommand { get; protected set; }
        public System.Windows.Input.ICommand CopyItemCommand { get; protected set; }
        public System.Windows.Input.ICommand OpenItemCommand { get; protected set; }
        public System.Windows.Input.ICommand DeleteItemCommand { get; protected set; }
        public System.Windows.Input.ICommand GridSortCommand { get; protected set; }

        #endregion Commands

        #region Konstruktoren

        public NcArtikellisteVM() : base()
        {
            // The commands must exist before SelectedArtikel is set, because its setter casts and
            // notifies all three selection-dependent commands.
            CommandsHinzufuegen();
        }

        #endregion Konstruktoren

        #region Methoden

        private void ArtikelLaden()
        {
            // Updating stays true for the query and the wrapping, and the finally clears it even
            // when the database call throws; ArtikelSortieren also sets and clears the flag, so it
            // is already false when the sort returns.
            Updating = true;
            try
            {
                NcFrw.Interface.NcBusinessOneInterfaceItemModel vModel = new NcFrw.Interface.NcBusinessOneInterfaceItemModel();

                // A new interface model and table accessor are created for each search; the query
                // receives the search text, the result cap and whether variants are included.
                NcDbNCITEM vNcItems = new NcDbNCITEM(vModel);

                IList<NcDoNCITEM> vItemsDo = vNcItems.AnhandSuchmusterSuchen(Suchtext, AnzahlSuchergebnisse, VariantenAnzeigen);

                List<NcArtikelVM> vArtikel = new List<NcArtikelVM>();

                foreach (NcDoNCITEM tmpDo in vItemsDo)
                {
                    vArtikel.Add(new NcArtikelVM(tmpDo));

                    if (vArtikel.Count > mAnzahlSuchergebnisse)
                    {
                        break;
                    }
                }

                ArtikelSortieren(vArtikel);
            }
            finally
            {
                Updating = false;
            }
        }

        private void ArtikelSortieren(List<NcArtikelVM> pArtikel)
        {
            Updating = true;

            // Default string ordering by ItemCode; OrderBy is stable, so equal codes keep the
            // query's order.
            pArtikel = pArtikel.OrderBy(t => t.ItemCode).ToList();

            // Refilling the existing collection keeps bindings on the same instance; the first
            // load creates it by assigning the field directly, which bypasses the ArtikelListe
            // setter and its notification.
            if (mArtikelListe != null)
            {
                mArtikelListe.ReplaceRange(pArtikel);
            }
            else
            {
                mArtikelListe = new NcGenCol.NcObservableCollection<NcArtikelVM>(pArtikel);
            }

            Updating = false;
        }

        /// <summary>
        /// Fügt die entsprechenden Commands hinzu.
        /// </summary>
        private void CommandsHinzufuegen()
        {
            SearchItemCommand = new NcCommand(new Action<object>((parameter) =>
            {
                // A null command parameter is ignored, so the view has to bind some non-null
                // parameter for the search to run.
                if (parameter == null) return;

                ArtikelLaden();
            }));

            // CanExecute only checks for a selection; the parameter is ignored.
            CopyItemCommand = new NcCommand(new Action<object>(ArtikelKopieren), new Predicate<object>(CopyItemCanExecute));

            OpenItemCommand = new NcCommand(new Action<object>((parameter) =>
            {
                // Same null-parameter rule as the search command; OpenItemCanExecute additionally
                // requires a selection.
                if (parameter == null) return;

                OpenSelectedItem();
            }), new Predicate<object>(OpenItemCanExecute));

            GridSortCommand = new NcCommand(new Action<object>((parameter) =>
            {
                if (parameter == null) return;

                SortGrid();
            }));

            // Delete uses the same selection rule as copy and open, and ArtikelLoeschen ignores a
            // null parameter.
            DeleteItemCommand = new NcCommand(new Action<object>(ArtikelLoeschen), new Predicate<object>(DeleteItemCanExecute));
        }

        /// <summary>
        /// Ermittelt, ob der ausgewähle Artikel kopiert werden kann.
        /// </summary>
        /// <param name="pParameter"></param>
        /// <returns></returns>
        private bool CopyItemCanExecute(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ermittelt, ob der ausgewählte Artikel geöffnet werden kann.
        /// </summary>
        /// <param name="pParameter"></param>
        /// <returns></returns>
        private bool OpenItemCanExecute(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Öffnet den ausgewählten Artikel in einer eigenen View.
        /// </summary>
        internal void OpenSelectedItem()
        {
            // The guard is repeated here because the method is internal and can be called without
            // going through OpenItemCanExecute.
            if (SelectedArtikel == null)
            {
                return;
            }

            // The maintenance view model is keyed by the selected item code and loads its data
            // before the view is created; Wait blocks the caller until the view service's task
            // completes.
            NcArtikelpflegeVM tmpArtikelpflege = new NcArtikelpflegeVM(SelectedArtikel.ItemCode);

            // Die Artikeldaten importieren.
            tmpArtikelpflege.ArtikeldatenLaden(false);

            NcGen.NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpArtikelpflege, null, false).Wait();
        }

        /// <summary>
        /// Kopiert den aktuell ausgewählten Artikel.
        /// </summary>
        /// <param name="pParameter"></param>
        private async void ArtikelKopieren(object pParameter)
        {
            if (pParameter == null) return;

            NcArtikelKopierenStoreVM tmpKopierenStore = new NcArtikelKopierenStoreVM(SelectedArtikel.ItemCode);
            NcArtikelKopierenSchritt1 tmpView = new NcArtikelKopierenSchritt1(tmpKopierenStore);
            await tmpView.BindControlsAsync();
            tmpView.Show();
        }

        /// <summary>
        /// Ermittelt ob der ausgewährte Artikel gelöscht werden kann.
        /// </summary>
        /// <param name="pParameter"></param>
        /// <returns></returns>
        private bool DeleteItemCanExecute(object pParameter)
        {
            if (SelectedArtikel == null)
            {
                return false;
            }

            return true;
        }

        private void ArtikelLoeschen(object pParameter)
        {
            if (pParameter == null)
            {
                return;
            }

            string tmpNachricht = "Soll der Artikel " + SelectedArtikel.ItemCode + " unwiderruflich aus der ComSuite gelöscht werden?";

            // For a main item the variants are loaded into mVarianten before the question, and the
            // message warns that they are deleted too; for a variant mVarianten is left as it is.
            if (!ArtikelIstVariante)
            {
                ArtikelVariantenLaden();

                tmpNachricht = tmpNachricht + System.Environment.NewLine + " Achtung: Alle zugehörigen Varianten werden ebenfalls gelöscht!";
            }

            // Only a Yes answer deletes; any other answer leaves the list unchanged.
            if (NcGen.NcEnvironment.MessageBox(tmpNachricht, NcCom.Enumerations.NeMessageBoxType.YesNo) == NcCom.Enumerations.NeMessageBoxReturnValue.Yes)
            {
                NcArtikelLoeschenVM tmpLoeschenVM = new NcArtikelLoeschenVM(SelectedArtikel.ItemCode);

                // Only a main product passes its variants; a variant is deleted alone.
                if (tmpLoeschenVM.StartDelete(ArtikelIstVariante ? null : mVarianten))
                {
                    // The list is reloaded only when StartDelete reports success, so a failed
                    // delete keeps the current rows and selection.
                    ArtikelLaden();
                }
            }
        }

        /// <summary>
        /// Lädt alle Varianten
        /// </summary>
        internal void ArtikelVariantenLaden()
        {
            NcFrw.Interface.NcBusinessOneInterfaceItemModel vBusinessOneInterfaceItemModel;
            vBusinessOneInterfaceItemModel = new NcFrw.Interface.NcBusinessOneInterfaceItemModel();
            NcDbOITM tmpDbOITM = new NcDbOITM(vBusinessOneInterfaceItemModel);
            // Variants are read from the SAP item master by the selected item's code, so a
            // selection is required here.
            System.Collections.Generic.IList<NcDoOITM> tmpOITMVarianteDos = tmpDbOITM.SelectVarianten(SelectedArtikel.ItemCode);

            System.Collections.Generic.List<NcVarianteVM> vNeueArtikelVarianten = new System.Collections.Generic.List<NcVarianteVM>();
            // A null result yields an empty list, which still replaces mVarianten and so clears
            // the variants of an earlier load.
            if (tmpOITMVarianteDos != null)
            {
                foreach (NcDoOITM tmpOITMVarianteDo in tmpOITMVarianteDos)
                {
                    // Sicherstellen das der Artikelcode aus der OITM bei der Registerkarte der Varianten 
                    // nicht leer ist. Falls doch Variante nicht anzeigen, da der Artikelcode das wichtigste ist.
                    if (!string.IsNullOrEmpty(tmpOITMVarianteDo.ItemCode))
                    {
                        vNeueArtikelVarianten.Add(new NcVarianteVM(tmpOITMVarianteDo, null));
                    }
                }
            }

            VariantenSortieren(vNeueArtikelVarianten);
        }

        private void VariantenSortieren(List<NcVarianteVM> pArtikelVarianten)
        {
            this.Updating = true;

            pArtikelVarianten = pArtikelVarianten.OrderBy(t => t.Artikelname).ToList();

            // Same in-place refill pattern as ArtikelSortieren, here ordered by item name.
            if (mVarianten != null)
            {
                mVarianten.ReplaceRange(pArtikelVarianten);
            }
            else
            {
                mVarianten = new NcGen.Collections.NcObservableCollection<NcVarianteVM>(pArtikelVarianten);
            }

            this.Updating = false;
        }

        private void SortGrid()
        {
        }

        #endregion Methoden
    }
}
