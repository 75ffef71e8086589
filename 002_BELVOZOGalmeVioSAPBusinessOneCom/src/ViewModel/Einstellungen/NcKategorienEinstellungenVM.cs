/*
 * A view model for editing the category tree of the current platform and for choosing whether that
 * platform takes its categories from another platform. Selecting a category copies its translated
 * texts into five editable string properties. It also rebuilds the flat Kategorien list so that it
 * shows the root categories plus every sibling level along the selected path. Save, new and delete
 * write through the Db classes, reload the shared static data with KategorienLaden(true) and then
 * select the affected category again by code. Takeover settings are stored as common settings
 * keyed by the current platform code, and while takeover is active every editing command is
 * disabled.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// Shares StatischeDatenVM and ViewState with the owning NcEinstellungenVM; this class never
    /// owns the category objects, it only reorders references taken from the static data.
    /// </summary>
    public class NcKategorienEinstellungenVM : NcBaseVM
    {
        /// <summary>
        /// Parameterless callback type for UebernahmeOptionEvent.
        /// </summary>
        public delegate void NdUebernahmeOption();
        /// <summary>
        /// Raised by UebernahmeKategorienDatenAktualisieren before the list is rebuilt, and by
        /// UebernahmeDatenAktualisieren after the list is rebuilt.
        /// </summary>
        public event NdUebernahmeOption UebernahmeOptionEvent;

        /// <summary>
        /// Assigned once in the constructor; nearly every getter and command dereferences it, so it
        /// must not be null.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;

        private NcObservableCollection<NcKategorieVM> mKategorien = new NcObservableCollection<NcKategorieVM>();
        public NcObservableCollection<NcKategorieVM> Kategorien
        {
            get
            {
                // Lazy first fill with no selection, which shows only root categories; if the
                // static data holds no categories the list stays empty and every read repeats this
                // attempt.
                if (mKategorien.Count <= 0)
                {
                    KategorienSortieren(null, mEinstellungenVM.StatischeDatenVM.Kategorien.ToList());
                }

                return mKategorien;
            }
            set
            {
                // Replacing the instance is honoured by KategorienSortieren, which always fills
                // whichever collection the field holds at that moment.
                SetField<NcObservableCollection<NcKategorieVM>>(ref mKategorien, value);
            }
        }

        private NcKategorieVM mSelektierteKategorie;
        public NcKategorieVM SelektierteKategorie
        {
            get
            {
                return mSelektierteKategorie;
            }
            set
            {
                // While the static data reports takeover as active, any selection is dropped by
                // writing the field directly, so no change is raised, the edit fields keep their
                // text and the commands are not refreshed.
                if(mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktiv == true)
                {
                    mSelektierteKategorie = null;
                    return;
                }

                // The result of SetField is ignored, so selecting the same category again still
                // recopies its texts and rebuilds the list, discarding unsaved edits.
                SetField<NcKategorieVM>(ref mSelektierteKategorie, value);

                if(mSelektierteKategorie != null)
                {
                    // Edits stay in these buffers until KategorieSpeichern writes them into a
                    // translation row.
                    KategorieName = mSelektierteKategorie.Name;
                    KategorieBeschreibung = mSelektierteKategorie.Beschreibung;

                    KategorieMetaTitel = mSelektierteKategorie.MetaTitel;
                    KategorieMetaBeschreibung = mSelektierteKategorie.MetaBeschreibung;
                    KategorieKeywords = mSelektierteKategorie.Keywords;
                }
                else
                {
                    // Clearing the buffers on null keeps stale text from showing;
                    // KategorieSpeichern does nothing without a selection anyway.
                    KategorieName = string.Empty;
                    KategorieBeschreibung = string.Empty;
                    KategorieMetaTitel = string.Empty;
                    KategorieMetaBeschreibung = string.Empty;
                    KategorieKeywords = string.Empty;
                }

                // Expands the path to the selection. Example: selecting C under B under root A
                // shows the roots, A's children (including B), B's children (including C) and C's
                // children.
                KategorienSortieren(mSelektierteKategorie, mEinstellungenVM.StatischeDatenVM.Kategorien.ToList());

                (KategorieNeuGleicheEbeneCommand as NcCommand).OnCanExecuteChanged();
                (KategorieNeuUntergeordneteEbeneCommand as NcCommand).OnCanExecuteChanged();
                (KategorieSpeichernCommand as NcCommand).OnCanExecuteChanged();
                (KategorieAbbrechenCommand as NcCommand).OnCanExecuteChanged();
                (KategorieLoeschenCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// First of five edit buffers; each starts as an empty string, not null, and only
        /// KategorieSpeichern and the SelektierteKategorie setter read or fill them in this class.
        /// </summary>
        private string mKategorieName = string.Empty;
        public string KategorieName
        {
            get
            {
                return mKategorieName;
            }
            set
            {
                SetField<string>(ref mKategorieName, value);
            }
        }

        private string mKategorieBeschreibung = string.Empty;
        public string KategorieBeschreibung
        {
            get
            {
                return mKategorieBeschreibung;
            }
            set
            {
                SetField<string>(ref mKategorieBeschreibung, value);
            }
        }

        private string mKategorieMetaTitel = string.Empty;
        public string KategorieMetaTitel
        {
            get
            {
                return mKategorieMetaTitel;
            }
            set
            {
                SetField<string>(ref mKategorieMetaTitel, value);
            }
        }

        private string mKategorieMetaBeschreibung = string.Empty;
        public string KategorieMetaBeschreibung
        {
            get
            {
                return mKategorieMetaBeschreibung;
            }
            set
            {
                SetField<string>(ref mKategorieMetaBeschreibung, value);
            }
        }

        private string mKategorieKeywords = string.Empty;
        public string KategorieKeywords
        {
            get
            {
                return mKategorieKeywords;
            }
            set
            {
                SetField<string>(ref mKategorieKeywords, value);
            }
        }

        /// <summary>
        /// An empty string means the flag has not been read yet; StatischeDatenVM_GeandertEvent
        /// resets it to force a fresh read.
        /// </summary>
        private string mStrKategorienUebernahmeAktiv = "";
        /// <summary>
        /// Once read, this field holds the user's possibly unsaved choice, and
        /// KategorienUebernahmeAktualisieren persists exactly this value.
        /// </summary>
        private bool mKategorienUebernahmeAktiv;
        public bool KategorienUebernahmeAktiv
        {
            get
            {
                // Reads the stored flag from the static data and passes it through BoolToDBString
                // and DBStringToBool, keeping the string as the cache marker; the setter never
                // touches the string, so later sets are not overwritten.
                if (string.IsNullOrEmpty(mStrKategorienUebernahmeAktiv))
                {
                    mStrKategorienUebernahmeAktiv = ComSuite.General.Helper.NcDBCastHelper.BoolToDBString(mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktiv);
                    mKategorienUebernahmeAktiv = ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(mStrKategorienUebernahmeAktiv);
                }

                return mKategorienUebernahmeAktiv;
            }
            set
            {
                // Marks pending changes before the value is stored; this enables the update
                // command and switches the view to Edit.
                if (mKategorienUebernahmeAktiv != value)
                {
                    KategorienUebernahmeGeaendert = true;
                }

                // Command states are refreshed only when SetField reports a real change, so
                // ticking the box disables editing immediately, before anything is saved.
                if (SetField<bool>(ref mKategorienUebernahmeAktiv, value) == false)
                    return;

                (KategorieNeuGleicheEbeneCommand as NcCommand).OnCanExecuteChanged();
                (KategorieNeuUntergeordneteEbeneCommand as NcCommand).OnCanExecuteChanged();
                (KategorieSpeichernCommand as NcCommand).OnCanExecuteChanged();
                (KategorieAbbrechenCommand as NcCommand).OnCanExecuteChanged();
                (KategorieLoeschenCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Candidate source platforms; built once and rebuilt only after
        /// StatischeDatenVM_GeandertEvent swaps in a new, empty instance.
        /// </summary>
        private NcObservableCollection<NcDoNCPLATFORM> mKategorienUebernahmePlattformen = new NcObservableCollection<SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCPLATFORM>();
        public NcObservableCollection<NcDoNCPLATFORM> KategorienUebernahmePlattformen
        {
            get
            {
                if (mKategorienUebernahmePlattformen.Count <= 0)
                {
                    // The standard platform is always the first entry, even when it is the current
                    // platform itself.
                    mKategorienUebernahmePlattformen.Add(mEinstellungenVM.StatischeDatenVM.StandardPlattform);

                    // Each platform costs one settings query in IstUebernahmeAktiv plus one query
                    // per platform in IstUebernommenVonPlattform, so building the list grows
                    // quadratically with the platform count.
                    foreach (NcDoNCPLATFORM iPlattform in mEinstellungenVM.StatischeDatenVM.Plattformen)
                    {
                        // A platform cannot take its categories from itself.
                        if (iPlattform.Code == mEinstellungenVM.StatischeDatenVM.Plattform.Code)
                            continue;

                        // Platforms that themselves take their categories from elsewhere are
                        // skipped, which keeps takeover chains one level deep.
                        if (IstUebernahmeAktiv(iPlattform.Code) == true)
                            continue;

                        // As traced at IstUebernommenVonPlattform, this is true when any platform
                        // has the current platform stored as its source.
                        if (IstUebernommenVonPlattform(iPlattform.Code) == true)
                            continue;

                        // Already added as the first entry, so it is skipped here to avoid a
                        // duplicate.
                        if (iPlattform.Code == mEinstellungenVM.StatischeDatenVM.StandardPlattform.Code)
                            continue;

                        mKategorienUebernahmePlattformen.Add(iPlattform);
                    }
                }

                return mKategorienUebernahmePlattformen;
            }
        }

        /// <summary>
        /// Null means the selection has not been resolved; it is reset after a language change and
        /// after UebernahmeKategorienDatenAktualisieren.
        /// </summary>
        private NcDoNCPLATFORM mKategorienUebernahmePlattform;
        public NcDoNCPLATFORM KategorienUebernahmePlattform
        {
            get
            {
                if (mKategorienUebernahmePlattform == null)
                {
                    // The stored source platform from the static data takes precedence over the
                    // default.
                    mKategorienUebernahmePlattform = mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeSelektiertePlattform;
                }

                if (mKategorienUebernahmePlattform == null)
                {
                    // Reads the backing field, so it yields the standard platform only after the
                    // KategorienUebernahmePlattformen getter has filled the list; before that the
                    // result stays null.
                    mKategorienUebernahmePlattform = mKategorienUebernahmePlattformen.FirstOrDefault();
                }

                return mKategorienUebernahmePlattform;
            }
            set
            {
                // The first assignment from null, such as the initial binding, does not count as a
                // change; switching between two platforms or to null does.
                if (mKategorienUebernahmePlattform != value && mKategorienUebernahmePlattform != null)
                {
                    KategorienUebernahmeGeaendert = true;
                }

                SetField<NcDoNCPLATFORM>(ref mKategorienUebernahmePlattform, value);
            }
        }

        /// <summary>
        /// Gates KategorienUebernahmeAktualisierenCommand; only KategorienUebernahmeAktualisieren
        /// clears it.
        /// </summary>
        private bool mKategorienUebernahmeGeaendert = false;
        public bool KategorienUebernahmeGeaendert
        {
            get
            {
                return mKategorienUebernahmeGeaendert;
            }
            set
            {
                // Nothing happens unless the value actually changes.
                if (SetField<bool>(ref mKategorienUebernahmeGeaendert, value) == false)
                    return;

                (KategorienUebernahmeAktualisierenCommand as NcCommand).OnCanExecuteChanged();

                // Only a change to true touches the view state; on false the caller sets Unchanged
                // itself.
                if(mKategorienUebernahmeGeaendert == true)
                {
                    mEinstellungenVM.ViewState.ChangeViewState(NeViewState.Edit);
                }
            }
        }
        /// <summary>
        /// All six commands are created in CommandsErstellen, and the setters cast them to
        /// NcCommand, so any replacement must be an NcCommand as well.
        /// </summary>
        public System.Windows.Input.ICommand KategorieSpeichernCommand
        {
            get;
            protected set;
        }
        public System.Windows.Input.ICommand KategorieNeuGleicheEbeneCommand
        {
            get;
            protected set;
        }
        public System.Windows.Input.ICommand KategorieNeuUntergeordneteEbeneCommand
        {
            get;
            protected set;
        }

        public System.Windows.Input.ICommand KategorieLoeschenCommand
        {
            get;
            protected set;
        }

        public System.Windows.Input.ICommand KategorieAbbrechenCommand
        {
            get;
            protected set;
        }

        public System.Windows.Input.ICommand KategorienUebernahmeAktualisierenCommand
        {
            get;
            protected set;
        }

        /// <summary>
        /// CommandsErstellen must run before any setter that refreshes command states, because
        /// those casts would otherwise dereference null.
        /// </summary>
        public NcKategorienEinstellungenVM(NcEinstellungenVM pEinstellungenVM) : base(null)
        {
            mEinstellungenVM = pEinstellungenVM;
            pEinstellungenVM.StatischeDatenVM.SpracheGeandertEvent += StatischeDatenVM_GeandertEvent;
            CommandsErstellen();
        }

        /// <summary>
        /// Handles the static data's language change: pending changes are saved first, then every
        /// takeover cache is reset so the getters read fresh values.
        /// </summary>
        private void StatischeDatenVM_GeandertEvent()
        {
            // Runs before the caches are cleared, so unsaved edits are stored while they still
            // exist.
            mEinstellungenVM.SaveUnsavedData();
            mStrKategorienUebernahmeAktiv = "";
            mKategorienUebernahmePlattform = null;
            // A new empty instance makes the next KategorienUebernahmePlattformen read rebuild the
            // candidate list.
            mKategorienUebernahmePlattformen = new NcObservableCollection<NcDoNCPLATFORM>();
            UebernahmeDatenAktualisieren();
        }

        /// <summary>
        /// Public refresh after takeover data changed elsewhere; the list is rebuilt from the
        /// static data as it stands before its own takeover refresh runs.
        /// </summary>
        public void UebernahmeKategorienDatenAktualisieren()
        {
            UebernahmeOptionEvent?.Invoke();
            KategorienAktualisieren();
            mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktualisieren();
            // Forces the getter to re-read the stored source platform on the next access.
            mKategorienUebernahmePlattform = null;
            OnPropertyChanged("KategorienUebernahmePlattform");
        }

        /// <summary>
        /// Re-raises the three takeover properties so bindings read them through their lazy
        /// getters, then rebuilds the list and the command states.
        /// </summary>
        private void UebernahmeDatenAktualisieren()
        {
            OnPropertyChanged("KategorienUebernahmeAktiv");
            OnPropertyChanged("KategorienUebernahmePlattformen");
            OnPropertyChanged("KategorienUebernahmePlattform");

            KategorienAktualisieren();
            UebernahmeOptionEvent?.Invoke();

            (KategorieNeuGleicheEbeneCommand as NcCommand).OnCanExecuteChanged();
			(KategorieNeuUntergeordneteEbeneCommand as NcCommand).OnCanExecuteChanged();
            (KategorieSpeichernCommand as NcCommand).OnCanExecuteChanged();
            (KategorieAbbrechenCommand as NcCommand).OnCanExecuteChanged();
            // Drops the selection without going through the setter, so no change is raised and the
            // edit fields keep their text.
            mSelektierteKategorie = null;
            (KategorieLoeschenCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Chooses the source by the stored flag in the static data, not by the locally edited
        /// KategorienUebernahmeAktiv.
        /// </summary>
        private void KategorienAktualisieren()
        {
            // While takeover is active the list shows the source platform's categories in place of
            // the current platform's own.
            if (mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktiv == true)
            {
                KategorienSortieren(null, mEinstellungenVM.StatischeDatenVM.UebernahmeKategorien.ToList());
            }
            else
            {
                KategorienSortieren(null, mEinstellungenVM.StatischeDatenVM.Kategorien.ToList());
            }
        }

        /// <summary>
        /// Both parameters are optional. With no list, the current entries are reused but cut back
        /// to roots, which collapses any expanded path.
        /// </summary>
        private void KategorienSortieren(NcKategorieVM pAktuelleKategorie = null, List<NcKategorieVM> pKategorieVMs = null)
        {
            Updating = true;

            if (mKategorien == null)
            {
                mKategorien = new NcObservableCollection<NcKategorieVM>();
            }

            List<NcKategorieVM> tmpKategorieVMs = null;

            if (pKategorieVMs != null)
            {
                tmpKategorieVMs = pKategorieVMs;
            }
            else
            {
                tmpKategorieVMs = mKategorien.ToList();
            }

            // Only roots survive this filter; deeper levels are added back solely along the path
            // of pAktuelleKategorie.
            tmpKategorieVMs = tmpKategorieVMs.Where(k => k.UebergeordneteKategorie == null).ToList();

            if (pAktuelleKategorie != null)
            {
                // Walks up the parent chain, adding each ancestor's children; the chain must end
                // at a root, or the walk never stops.
                for (NcKategorieVM tmpKategorieVM = pAktuelleKategorie; tmpKategorieVM.UebergeordneteKategorie != null; tmpKategorieVM = tmpKategorieVM.UebergeordneteKategorie)
                {
                    if (tmpKategorieVM.UebergeordneteKategorie != null && tmpKategorieVM.UebergeordneteKategorie.UntergeordneteKategorien.Count > 0)
                    {
                        tmpKategorieVMs.AddRange(tmpKategorieVM.UebergeordneteKategorie.UntergeordneteKategorien);
                    }
                }

                // Also shows one level below the selection, so that new subcategories become
                // visible.
                if (pAktuelleKategorie.UntergeordneteKategorien.Count > 0)
                {
                    tmpKategorieVMs.AddRange(pAktuelleKategorie.UntergeordneteKategorien);
                }
            }

            // Orders roots and the added child lists together by comparing BreadCrumb values.
            tmpKategorieVMs.Sort(delegate (NcKategorieVM s1, NcKategorieVM s2)
            {
                return s1.BreadCrumb.CompareTo(s2.BreadCrumb);
            });

            // Swaps the contents of the existing instance in one call, so bound views keep the
            // same collection.
            mKategorien.ReplaceRange(tmpKategorieVMs);

            Updating = false;
        }

        /// <summary>
        /// Creates a category for the current platform under pParentCode, where null makes a root,
        /// plus a placeholder title in the standard language.
        /// </summary>
        private void NeueKategorieHinzufuegen(string pParentCode)
        {
            NcBusinessOneInterfaceItemModel tmpInterfaceItemModel = new NcBusinessOneInterfaceItemModel();

            NcDbNCCATEGORY tmpDbNcCategory = new NcDbNCCATEGORY(tmpInterfaceItemModel);
            NcDoNCCATEGORY tmpDoKategorie = new NcDoNCCATEGORY();

            tmpDoKategorie.UPlatformCode = mEinstellungenVM.StatischeDatenVM.Plattform.Code;
            tmpDoKategorie.UParentCode = pParentCode;
            // The category is saved first; the translation then takes tmpDoKategorie.Code as it
            // reads after this save.
            tmpDbNcCategory.SaveSingle(tmpDoKategorie);

            NcDbNCCATEGORYTRAN tmpDbNcCategoryTran = new NcDbNCCATEGORYTRAN(tmpInterfaceItemModel);
            NcDoNCCATEGORYTRAN tmpDoCategoryTran = new NcDoNCCATEGORYTRAN();

            tmpDoCategoryTran.UCategoryCode = tmpDoKategorie.Code;
            tmpDoCategoryTran.UTitle = "-NEU-";
            tmpDoCategoryTran.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.StandardSprache.SysLangCode);

            tmpDbNcCategoryTran.SaveSingle(tmpDoCategoryTran);

            // Reloading replaces the category objects, so the new one is found again by code; the
            // calling thread then waits 300 ms, and if no match is found the selection becomes
            // null.
            mEinstellungenVM.StatischeDatenVM.KategorienLaden(true);
            Thread.Sleep(300);

            //neu hinzugefügte Kategorie-VM im VM holen
            SelektierteKategorie = mEinstellungenVM.StatischeDatenVM.Kategorien.FirstOrDefault(k => k.KategorieDo.Code == tmpDoKategorie.Code);
        }

        /// <summary>
        /// Validation order: no selection exits silently, while a missing language or an empty name
        /// shows a message and saves nothing.
        /// </summary>
        internal void KategorieSpeichern()
        {
            if (SelektierteKategorie == null)
                return;

            if (mEinstellungenVM.StatischeDatenVM.Sprache == null)
            {
                ShowNotification("Es wurde keine Sprache ausgewählt!");
                return;
            }

            if (string.IsNullOrEmpty(KategorieName))
            {
                ShowNotification("Der Name der Kategorie muss gefüllt sein!");
                return;
            }

            NcBusinessOneInterfaceItemModel tmpInterfaceItemModel = new NcBusinessOneInterfaceItemModel();

            NcDbNCCATEGORY tmpDbNcCategory = new NcDbNCCATEGORY(tmpInterfaceItemModel);
            NcDbNCCATEGORYTRAN tmpDbNcCategoryTran = new NcDbNCCATEGORYTRAN(tmpInterfaceItemModel);

            // The category row is saved before its translation, on a shared item model.
            tmpDbNcCategory.SaveSingle(SelektierteKategorie.KategorieDo);

            // Defaults to the translation for the current language, switching to the standard
            // translation when the current language is the standard language object.
            NcDoNCCATEGORYTRAN tmpDoCategoryTran = SelektierteKategorie.KategorieDo.Uebersetzung;

            if (mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                tmpDoCategoryTran = SelektierteKategorie.KategorieDo.StandardUebersetzung;
            }

            // Creates the missing translation for the current language; Convert.ToInt32 throws if
            // SysLangCode is not numeric.
            if (tmpDoCategoryTran == null)
            {
                tmpDoCategoryTran = new NcDoNCCATEGORYTRAN();
                tmpDoCategoryTran.UCategoryCode = SelektierteKategorie.KategorieDo.Code;
                tmpDoCategoryTran.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
            }

            tmpDoCategoryTran.UTitle = KategorieName;
            tmpDoCategoryTran.UDescription = KategorieBeschreibung;
            tmpDoCategoryTran.UMetaTitle = KategorieMetaTitel;
            tmpDoCategoryTran.UMetaDescription = KategorieMetaBeschreibung;
            tmpDoCategoryTran.UKeywords = KategorieKeywords;
            tmpDbNcCategoryTran.SaveSingle(tmpDoCategoryTran);

            // Reloads, then selects again by code, which also recopies the saved texts into the
            // edit buffers.
            mEinstellungenVM.StatischeDatenVM.KategorienLaden(true);

            SelektierteKategorie = mEinstellungenVM.StatischeDatenVM.Kategorien.FirstOrDefault(k => k.KategorieDo.Code == tmpDoCategoryTran.UCategoryCode);
        }

        /// <summary>
        /// Deletes the selected category, or only its translation when a non-standard language is
        /// active; every failure after the child check is shown as a notification.
        /// </summary>
        internal void KategorieLoeschen()
        {
            if (SelektierteKategorie == null)
                return;

            // Only leaf categories may be deleted.
            if (SelektierteKategorie.UntergeordneteKategorien != null && SelektierteKategorie.UntergeordneteKategorien.Count > 0)
            {
                ShowNotification("Die Kategorie besitzt noch Unterkategorien. Löschen Sie diese erst, bevor die Kategorie gelöscht werden kann");
                return;
            }

            try
            {

                NcBusinessOneInterfaceItemModel tmpInterfaceItemModel = new NcBusinessOneInterfaceItemModel();

                // Deleting in the standard language removes the whole category, so item usages are
                // checked first.
                if (mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
                {
                    NcDbNCITEMCATEGORY tmpDbNcItemCategory = new NcDbNCITEMCATEGORY(tmpInterfaceItemModel);

                    var tmpVerwendungen = tmpDbNcItemCategory.AnzahlKategorienVerwendet(SelektierteKategorie.KategorieDo.Code);

                    // At most 10 item codes, in ascending order, go into the message, while the
                    // message states the full count; for example, 25 usages gives "25-mal" and
                    // lists the first ten codes.
                    var tmpArtikelplattformen = tmpVerwendungen.OrderBy(i => i.UItemCode).Take(10).ToList();

                    if(tmpArtikelplattformen != null && tmpArtikelplattformen.Count > 0)
                    {
                        ShowNotification($"Die Kategorie wird noch {tmpVerwendungen.Count}-mal in Artikeln verwendet. Entfernen Sie erst die Kategoriezuordnung aus den Artikeln, um die Kategorie löschen zu können. In folgenden Artikeln (max. 10) wird die Kategorie noch verwendet{Environment.NewLine}{Environment.NewLine}{string.Join(Environment.NewLine, tmpArtikelplattformen.Select(k => k.UItemCode))}{Environment.NewLine}");
                        return;
                    }

                    NcDbNCCATEGORYTRAN tmpDbNcCategoryTran = new NcDbNCCATEGORYTRAN(tmpInterfaceItemModel);
                    // All translations are removed before the category row itself.
                    tmpDbNcCategoryTran.DeleteAllFromCategory(SelektierteKategorie.KategorieDo);

                    NcDbNCCATEGORY tmpDbNcCategory = new NcDbNCCATEGORY(tmpInterfaceItemModel);
                    tmpDbNcCategory.Delete(SelektierteKategorie.KategorieDo);
                }
                else
                {
                    // In any other language only that language's translation is deleted, and the
                    // category stays.
                    if (SelektierteKategorie.KategorieDo.Uebersetzung != null)
                    {
                        NcDbNCCATEGORYTRAN tmpDbNcCategoryTran = new NcDbNCCATEGORYTRAN(tmpInterfaceItemModel);
                        tmpDbNcCategoryTran.Delete(SelektierteKategorie.KategorieDo.Uebersetzung);
                    }
                }

                // The parent is captured before the reload, because the reload replaces the
                // category objects.
                NcKategorieVM tmpUebergeordneteKategorieVM = SelektierteKategorie.UebergeordneteKategorie;

                mEinstellungenVM.StatischeDatenVM.KategorienLaden(true);

                if (tmpUebergeordneteKategorieVM != null)
                {
                    // Reselects the parent by code, which also expands the list around it;
                    // deleting a root clears the selection.
                    SelektierteKategorie = mEinstellungenVM.StatischeDatenVM.Kategorien.FirstOrDefault(k => k.KategorieDo.Code == tmpUebergeordneteKategorieVM.KategorieDo.Code);
                }
                else
                {
                    SelektierteKategorie = null;
                }

            }
            catch (Exception ex)
            {
                ShowNotification("Beim Löschen der Kategorie ist ein Fehler aufgetreten: " + ex.Message);
            }
        }
        /// <summary>
        /// Each command is blocked while the local takeover flag is on, including an unsaved
        /// choice.
        /// </summary>
        private void CommandsErstellen()
        {
            KategorieSpeichernCommand = new NcCommand(
              pParameter =>
              {
                  KategorieSpeichern();
              },
              pParameter =>
              {
                  if(KategorienUebernahmeAktiv == true)
                  {
                      return false;
                  }

                  // With no selection and a non-standard language, saving is disabled;
                  // KategorieSpeichern would return early anyway.
                  if (SelektierteKategorie == null && mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache)
                      return false;

                  return true;
              }
              );

            KategorieNeuGleicheEbeneCommand = new NcCommand(
              parameter =>
              {
                  // A new sibling of the selection gets its ParentCode; with no selection, or a
                  // root selected, the new category becomes a root.
                  if (SelektierteKategorie != null && !string.IsNullOrEmpty(SelektierteKategorie.ParentCode))
                  {
                      NeueKategorieHinzufuegen(SelektierteKategorie.ParentCode);
                  }
                  else
                  {
                      NeueKategorieHinzufuegen(null);
                  }
              },
              pParameter =>
              {
                  if (KategorienUebernahmeAktiv == true)
                  {
                      return false;
                  }

                  // New categories can be created only with no language selected or in the
                  // standard language.
                  if (mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache)
                      return false;

                  return true;
              }
          );

            KategorieNeuUntergeordneteEbeneCommand = new NcCommand(
              parameter =>
              {
                  // Without a selection this does nothing, although its CanExecute does not
                  // require one.
                  if (SelektierteKategorie != null && !string.IsNullOrEmpty(SelektierteKategorie.Code))
                      NeueKategorieHinzufuegen(SelektierteKategorie.Code);
              },
              pParameter =>
              {
                  if (KategorienUebernahmeAktiv == true)
                  {
                      return false;
                  }

                  if (mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache)
                      return false;

                  return true;
              }
          );

            KategorieLoeschenCommand = new NcCommand(
            parameter =>
            {
                KategorieLoeschen();
            },
            pParameter =>
            {
                if (KategorienUebernahmeAktiv == true)
                {
                    return false;
                }

                // Deleting needs a selection; the child and usage checks happen inside
                // KategorieLoeschen.
                if (SelektierteKategorie == null)
                    return false;

                return true;
            }
        );

            KategorieAbbrechenCommand = new NcCommand(
                pParameter =>
                {
                    // Going through the setter clears the edit buffers and collapses the list to
                    // roots.
                    SelektierteKategorie = null;
                },
                pParameter =>
                {
                    if (KategorienUebernahmeAktiv == true)
                    {
                        return false;
                    }

                    return true;
                }
                );

            KategorienUebernahmeAktualisierenCommand = new NcCommand(
              Parameter =>
              {
                  KategorienUebernahmeAktualisieren();
              },
              pParameter =>
              {
                  // Enabled only while takeover settings have unsaved changes.
                  if (KategorienUebernahmeGeaendert == true)
                  {
                      return true;
                  }

                  return false;
              });
        }

		/// <summary>
		/// Persists the takeover settings for the current platform, refreshes the static data and
		/// the list, then marks the view as unchanged.
		/// </summary>
		public void KategorienUebernahmeAktualisieren()
        {
            // Stores the local, possibly unsaved flag from the backing field, not a fresh read.
            SetCommonSetting("CategoryReferenceActiveFor:" + mEinstellungenVM.StatischeDatenVM.Plattform.Code, ComSuite.General.Helper.NcDBCastHelper.BoolToDBString(mKategorienUebernahmeAktiv));
            if (mKategorienUebernahmeAktiv == true)
            {
                // Requires a resolved KategorienUebernahmePlattform; a null value throws here.
                SetCommonSetting("CategoryReferencePlatformFor:" + mEinstellungenVM.StatischeDatenVM.Plattform.Code, KategorienUebernahmePlattform.Code);
            }
            else
            {
                // Turning takeover off also clears the stored source platform.
                SetCommonSetting("CategoryReferencePlatformFor:" + mEinstellungenVM.StatischeDatenVM.Plattform.Code, null);
            }

            // The static data read the stored takeover first, so the list shows its categories.
            mEinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktualisieren();
            // Rebuilt after the static refresh so that KategorienAktualisieren sees the new flag.
            KategorienAktualisieren();
            // Clearing the flag disables the update command again.
            KategorienUebernahmeGeaendert = false;
            mEinstellungenVM.ViewState.ChangeViewState(NeViewState.Unchanged);
        }

        /// <summary>
        /// Writes one key and value through a new settings Db object and item model on each call.
        /// </summary>
        public void SetCommonSetting(string pSettingCode, string pValue)
        {
            ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS tmpDbNcCommonSettings = new ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS(new SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());
            tmpDbNcCommonSettings.SaveSetting(pSettingCode, pValue);
        }

        /// <summary>
        /// Reads the stored CategoryReferenceActiveFor flag of the given platform as a bool.
        /// </summary>
        public bool IstUebernahmeAktiv(string pPlattformCode)
        {
            ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS tmpDbNcCommonSettings = new ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS(new SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());

            return ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDbNcCommonSettings.GetSettingsValue("CategoryReferenceActiveFor:" + pPlattformCode));
        }

        /// <summary>
        /// Returns true when at least one platform, the current one included, has the current
        /// platform's code stored as its CategoryReferencePlatformFor value.
        /// </summary>
        public bool IstUebernommenVonPlattform(string pPlattformCode)
        {
            ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS tmpDbNcCommonSettings = new ComSuite.Interface.Db.NcDbNCCOMMONSETTINGS(new SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());

            List<string> tmpPlattformCodesList = new List<string>();

            foreach (NcDoNCPLATFORM iPlattform in mEinstellungenVM.StatischeDatenVM.Plattformen)
            {
                string tmpUebernahmePlattform = tmpDbNcCommonSettings.GetSettingsValue("CategoryReferencePlatformFor:" + iPlattform.Code);

                // Empty or missing values never match.
                if (string.IsNullOrEmpty(tmpUebernahmePlattform) == false && tmpUebernahmePlattform == mEinstellungenVM.StatischeDatenVM.Plattform.Code)
                {
                    tmpPlattformCodesList.Add(tmpUebernahmePlattform);
                }
            }

            if (tmpPlattformCodesList.Count > 0)
            {
                return true;
            }

            return false;
        }
    }
}
