/*
 * Loads, edits and saves the property records of an item on the selected item platform.
 * ArtikelEigenschaftenLaden decides which platforms to read from, using the data source stored on
 * the item platform (NeDataSource.Keine reads the item platform's own records, Standardplattform
 * reads the standard platform's). It also looks at whether the item is a variant with a master.
 * GetItemProperties merges several queries, and the results are grouped by property code into one
 * NcEigenschaftVM each. EigenschaftenSortieren publishes them in order into the shared
 * mArtikelEigenschaften collection. The add and remove commands only change that in-memory list
 * and queue removals in mGeloeschteArtikelEigenschaften, and ArtikelEigenschaftenSpeichern writes
 * both to the database.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbouiCOM;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften
{
    /// <summary>
    /// Depends on the parent item-maintenance view model for platform, master item, language and
    /// static data. It reloads when the parent's base-data view model reports a change named
    /// EigenschaftenSource.
    /// </summary>
    public class NcEigenschaftenArtikelpflegeVM : NcBaseVM
    {
        #region Variables

        /// <summary>
        /// Parent view model, set once in the constructor and read by almost every member here.
        /// </summary>
        private NcArtikelpflegeVM mArtikelpflegeVM;
        /// <summary>
        /// Stays null until the first read of ArtikelEigenschaften or the first sort. After that
        /// the same instance is refilled via ReplaceRange.
        /// </summary>
        private NcObservableCollection<NcEigenschaftVM> mArtikelEigenschaften;
        /// <summary>
        /// Properties removed by the user that are waiting to be deleted at save. Every reload
        /// clears this list, which discards pending removals, and so does a completed save.
        /// </summary>
        private List<NcEigenschaftVM> mGeloeschteArtikelEigenschaften;
        private NcEigenschaftVM mSelectedEigenschaftenVM;
        /// <summary>
        /// Property definition chosen for adding. Each reload resets it to the first entry of the
        /// static property list.
        /// </summary>
        private NcDoNCPROPERTY mSelektierteNeueEigenschaft;
        /// <summary>
        /// Choices offered for the property data source. The instance is never replaced, so
        /// bindings keep working while SetDataSourcesForFields swaps its contents.
        /// </summary>
        private NcObservableCollection<NeDataSource> mPropertyDataSources = new NcObservableCollection<NeDataSource>();
        /// <summary>
        /// Starts as true and stays so until SetDataSourcesForFields or the EigenschaftenSource
        /// setter computes it.
        /// </summary>
        private bool mPropertiesCanChange = true;
        #endregion
        #region Propertys
        public NcArtikelpflegeVM ArtikelpflegeVM => mArtikelpflegeVM;


        public NcObservableCollection<NcEigenschaftVM> ArtikelEigenschaften
        {
            get
            {
                // A first read triggers a full load. ArtikelEigenschaftenLaden ends in
                // EigenschaftenSortieren, which assigns mArtikelEigenschaften, so the return below
                // is not null.
                if (mArtikelEigenschaften == null)
                {
                    ArtikelEigenschaftenLaden();
                }

                return mArtikelEigenschaften;
            }
            set => SetField(ref mArtikelEigenschaften, value);
        }

        public NcEigenschaftVM SelectedEigenschaft
        {
            get => mSelectedEigenschaftenVM;
            set
            {
                // The remove command's CanExecute depends on the selection, so it is re-evaluated
                // after every change.
                SetField(ref mSelectedEigenschaftenVM, value, false);

                (EigenschaftEntfernenCommand as NcCommand).OnCanExecuteChanged();
            }
        }


        public NcDoNCPROPERTY SelektierteNeueEigenschaft
        {
            get => mSelektierteNeueEigenschaft;
            set
            {
                // The add command's CanExecute requires a selected definition, so it is refreshed
                // here.
                SetField(ref mSelektierteNeueEigenschaft, value, false);
                (EigenschaftHinzufuegenCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NeDataSource EigenschaftenSource
        {
            set
            {
                // Stores the choice on the item platform, reloads the property list and updates
                // whether editing is allowed. The data-source options are not rebuilt here,
                // because SetDataSourcesForFields sets this property itself and rebuilding them
                // would call back into this setter.
                SetProperty(mArtikelpflegeVM.ItemPlatform, pIp => pIp.UPropertiesSource,
                    NcDBCastHelper.DataSourceToDBString(value));
                ArtikeldatenLaden(false);
                // Editing is allowed when the standard language is selected or the source is
                // Keine, and in addition the item is not a variant or its master platform exists
                // and does not inherit from Standardplattform. Example: for a variant whose master
                // platform inherits from Standardplattform, the result is false even with the
                // standard language selected.
                PropertiesCanChange = (mArtikelpflegeVM.StandardSpracheAusgewaehlt ||
                                       EigenschaftenSource == NeDataSource.Keine) &&
                                      (!mArtikelpflegeVM.ArtikelIstVariante ||
                                       (mArtikelpflegeVM.MasterItemPlatform != null &&
                                        NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform.UPropertiesSource) !=
                                        NeDataSource.Standardplattform));
            }

            // Nothing is cached: every read converts the string currently stored on ItemPlatform.
            get => NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.ItemPlatform.UPropertiesSource);
        }

        public NcObservableCollection<NeDataSource> PropertyDataSources
        {
            get => mPropertyDataSources;
        }

        public bool PropertiesCanChange
        {
            get => mPropertiesCanChange;
            set => SetField(ref mPropertiesCanChange, value);
        }

        public ICommand EigenschaftHinzufuegenCommand { get; protected set; }
        public ICommand EigenschaftEntfernenCommand { get; protected set; }

        #endregion

        #region Constructor

        /// <summary>
        /// pArtikelpflegeVM must not be null, because its ViewState is read for the base
        /// constructor.
        /// </summary>
        public NcEigenschaftenArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM) : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;
            mGeloeschteArtikelEigenschaften = new List<NcEigenschaftVM>();
            // The commands must exist before any load runs. The SelektierteNeueEigenschaft and
            // SelectedEigenschaft setters cast them with "as" and call OnCanExecuteChanged on the
            // result.
            CommandsHinzufuegen();

            // The handler matches only the property name string EigenschaftenSource raised by the
            // base-data view model.
            mArtikelpflegeVM.BasisdatenArtikelpflegeVM.PropertyChanged += BasisdatenArtikelpflegeVM_PropertyChanged;
        }

        private void BasisdatenArtikelpflegeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e?.PropertyName)
            {
                case nameof(EigenschaftenSource):
                    // Uses the default argument, so the data-source options are rebuilt as well.
                    ArtikeldatenLaden();
                    break;
            }
        }

        #endregion
        /// <summary>
        /// Lädt alle Artikeldaten.
        /// </summary>
        internal void ArtikeldatenLaden(bool pLoadDataSourceOptions = true)
        {
            // Passing false skips SetDataSourcesForFields. The EigenschaftenSource setter relies
            // on this, because SetDataSourcesForFields can assign EigenschaftenSource and would
            // otherwise loop.
            ArtikelEigenschaftenLaden();

            if (pLoadDataSourceOptions)
            {
                SetDataSourcesForFields();
            }

            (EigenschaftHinzufuegenCommand as NcCommand).OnCanExecuteChanged();
            (EigenschaftEntfernenCommand as NcCommand).OnCanExecuteChanged();
        }

        private void ArtikelEigenschaftenLaden()
        {
            var interfaceItemModel = new NcBusinessOneInterfaceItemModel();
            // Reloading replaces the list with database state, so queued removals no longer apply.
            mGeloeschteArtikelEigenschaften.Clear();

            var itemPropertyDB = new NcDbNCITEMPROPERTY(interfaceItemModel);
            var itemPropertyValueDB = new NcDbNCITEMPROPERTYVALUE(interfaceItemModel);

            var properties = new List<NcDoNCITEMPROPERTY>();

            // When the standard platform itself is selected, the item platform's records are read.
            // For a variant with a master platform, the master's non-variant-relevant records are
            // added.
            if (mArtikelpflegeVM.StandardPlattformAusgewaehlt)
            {
                if (!mArtikelpflegeVM.ArtikelIstVariante || mArtikelpflegeVM.MasterItemPlatform == null)
                {
                    // Alle Standard-Eigenschaften
                    properties = GetItemProperties(mArtikelpflegeVM.ItemPlatform.Code);
                }
                else
                {
                    // Alle Standard-Eigenschaften
                    properties = GetItemProperties(mArtikelpflegeVM.ItemPlatform.Code,
                                         mArtikelpflegeVM.MasterItemPlatform.Code);
                }
            }
            else
            {
                // On any other platform, the stored data source decides which platforms are read.
                var usedItemSource = EigenschaftenSource;

                // Wenn der Artikel eine Variante ist und der Stammartikel die Daten von der Standard-Plattform erbt, 
                // dann sollen alle Eigenschaften der Standard-Plattform angezeigt werden.
                if (mArtikelpflegeVM.ArtikelIstVariante)
                {
                    var masterDataSource =
                        NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform, pIp => pIp.UPropertiesSource);

                    // A variant whose master inherits from the standard platform is read as
                    // Standardplattform, whatever its own stored source is.
                    if (masterDataSource == NeDataSource.Standardplattform)
                    {
                        usedItemSource = NeDataSource.Standardplattform;
                    }
                }

                // Source values other than the two cases below leave properties empty, which
                // yields an empty list.
                switch (usedItemSource)
                {
                    // EigenschaftVM sollen nicht übernommen werden.
                    case NeDataSource.Keine:
                        // Keine reads the item platform's own records plus the standard platform's
                        // variant-relevant ones. For a variant with a master platform, the
                        // master's non-variant-relevant records are added.
                        if (!mArtikelpflegeVM.ArtikelIstVariante || mArtikelpflegeVM?.MasterItemPlatform == null)
                        {
                            properties = GetItemProperties(mArtikelpflegeVM?.ItemPlatform?.Code,
                                pItemPlatformCodeOnlyVariantRelevantProperties: mArtikelpflegeVM?.ItemStandardPlatform
                                    ?.Code);
                        }
                        else
                        {
                            properties = GetItemProperties(mArtikelpflegeVM?.ItemPlatform?.Code,
                                mArtikelpflegeVM?.MasterItemPlatform?.Code,
                                mArtikelpflegeVM?.ItemStandardPlatform?.Code);
                        }
                        break;

                    // EigenschaftVM sollen von der Standardplattform übernommen werden.
                    case NeDataSource.Standardplattform:
                        // Standardplattform reads the item's standard-platform records. For a
                        // variant, it also reads the master standard platform's
                        // non-variant-relevant records.
                        if (mArtikelpflegeVM?.ArtikelIstVariante == false)
                        {
                            properties =
                                GetItemProperties(mArtikelpflegeVM?.ItemStandardPlatform?.Code);
                        }
                        else {
                            properties =
                                GetItemProperties(mArtikelpflegeVM?.ItemStandardPlatform?.Code,
                                    mArtikelpflegeVM?.MasterItemStandardPlatform?.Code);
                        }

                        break;
                }
            }

            var itemPropertiesVM = new List<NcEigenschaftVM>();

            // Each property code becomes one NcEigenschaftVM. Example: if code A comes from both
            // the variant's platform and its master's platform, both records land in one group and
            // are paired below.
            foreach (var lItemPropertyGroup in properties.GroupBy(i => i.UPropertyCode)
                         .ToDictionary(k => k.Key, k => k.ToList()))
            {
                NcDoNCITEMPROPERTY itemProperty = null;
                NcDoNCITEMPROPERTY masterItemProperty = null;
                // Chooses which record in the group is the item's own and which is the master's.
                // The choice compares UItemPlatformCode with the relevant platform codes.
                if (EigenschaftenSource != NeDataSource.Standardplattform)
                {
                    itemProperty = lItemPropertyGroup.Value.FirstOrDefault(i =>
                        i.UItemPlatformCode == mArtikelpflegeVM.ItemPlatform.Code);

                    if (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null)
                    {
                        masterItemProperty = lItemPropertyGroup.Value.FirstOrDefault(i =>
                            i.UItemPlatformCode == mArtikelpflegeVM.MasterItemPlatform.Code);
                    }

                    // If nothing matched, the first record becomes the item record so the code is
                    // still shown. Example: under Keine, a variant-relevant property found only on
                    // the standard platform.
                    if (itemProperty == null && masterItemProperty == null)
                    {
                        itemProperty = lItemPropertyGroup.Value.First();
                    }
                }
                else
                {
                    // Here both records can stay null if no platform code matches.
                    // EigenschaftenSortieren later drops view models whose DoProperty is null.
                    if (mArtikelpflegeVM.ItemStandardPlatform != null)
                    {
                        itemProperty = lItemPropertyGroup.Value.FirstOrDefault(i =>
                            i.UItemPlatformCode == mArtikelpflegeVM.ItemStandardPlatform.Code);
                    }

                    if (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemStandardPlatform != null)
                    {
                        masterItemProperty = lItemPropertyGroup.Value.FirstOrDefault(i =>
                            i.UItemPlatformCode == mArtikelpflegeVM.MasterItemStandardPlatform.Code);
                    }
                }

                itemPropertiesVM.Add(new NcEigenschaftVM(itemProperty, masterItemProperty, mArtikelpflegeVM.StatischeDaten, mArtikelpflegeVM));
            }

            // Sorts the new list and publishes it into the bound collection.
            EigenschaftenSortieren(itemPropertiesVM);

            // Assigning through the property also refreshes the add command.
            if (mArtikelpflegeVM.StatischeDaten.Eigenschaften != null)
            {
                SelektierteNeueEigenschaft = mArtikelpflegeVM.StatischeDaten.Eigenschaften.FirstOrDefault();
            }
        }

        /// <summary>
        /// Runs up to three queries in this order: own records, variant-relevant records,
        /// non-variant-relevant records. Null or empty codes skip their query. Duplicate codes
        /// across queries are not removed here; the grouping in ArtikelEigenschaftenLaden merges
        /// them.
        /// </summary>
        private List<NcDoNCITEMPROPERTY> GetItemProperties(string pItemPlatformCode,
            string pItemPlatformCodeNotVariantRelevantProperties = null,
            string pItemPlatformCodeOnlyVariantRelevantProperties = null)
        {
            var interfaceItemModel = new NcBusinessOneInterfaceItemModel();
            var itemPropertyDB = new NcDbNCITEMPROPERTY(interfaceItemModel);
            var itemPropertyValueDB = new NcDbNCITEMPROPERTYVALUE(interfaceItemModel);

            var properties = new List<NcDoNCITEMPROPERTY>();

            if (!string.IsNullOrEmpty(pItemPlatformCode))
            {
                properties.AddRange(itemPropertyDB.GetByItemPlatformCode(pItemPlatformCode));
            }

            if (!string.IsNullOrEmpty(pItemPlatformCodeOnlyVariantRelevantProperties))
            {
                properties.AddRange(itemPropertyDB.VariantenrelevanteEigenschaftenLaden(
                    pItemPlatformCodeOnlyVariantRelevantProperties));
            }

            if (!string.IsNullOrEmpty(pItemPlatformCodeNotVariantRelevantProperties))
            {
                properties.AddRange(itemPropertyDB.NichtVariantenrelevanteEigenschaftenLaden(
                    pItemPlatformCodeNotVariantRelevantProperties));
            }

            return properties;
        }

        /// <summary>
        /// Persists only when the source is Keine. Otherwise the displayed records belong to
        /// another platform and are left untouched.
        /// </summary>
        internal void ArtikelEigenschaftenSpeichern()
        {
            // nur speichern wenn die eigene Plattform genutzt wird
            if (EigenschaftenSource != NeDataSource.Keine)
            {
                return;
            }

            var interfaceItemModel = new NcBusinessOneInterfaceItemModel();

            var itemPropertyDB = new NcDbNCITEMPROPERTY(interfaceItemModel);
            var itemPropertyValueDB = new NcDbNCITEMPROPERTYVALUE(interfaceItemModel);

            var itemPropertiesToSave = new List<NcDoNCITEMPROPERTY>();
            var itemPropertyValuesToSave = new List<NcDoNCITEMPROPERTYVALUE>();
            // Reading ArtikelEigenschaften triggers a load if the list was never loaded.
            foreach (var lItemProperty in ArtikelEigenschaften)
            {
                // Only view models that report a difference from the standard are written. Each
                // one's value record is saved only when it exists.
                if (lItemProperty.EigenschaftUnterschiedlichZumStandard)
                {
                    itemPropertiesToSave.Add(lItemProperty.DoItemProperty);
                    if (lItemProperty.DoItemPropertyValue != null)
                    {
                        itemPropertyValuesToSave.Add(lItemProperty.DoItemPropertyValue);
                    }
                }
            }

            // Saves run before the queued deletions below.
            itemPropertyDB.SaveBatch(itemPropertiesToSave);
            itemPropertyValueDB.SaveBatch(itemPropertyValuesToSave);

            foreach (var lItemProperty in mGeloeschteArtikelEigenschaften)
            {
                if (lItemProperty.DoItemPropertyValue != null)
                {
                    // A property's value record is deleted before the property record itself.
                    itemPropertyValueDB.DeleteSingle(lItemProperty.DoItemPropertyValue);
                }

                itemPropertyDB.DeleteSingle(lItemProperty.DoItemProperty);
            }

            // This clear runs only after every delete has been called. If a delete throws, the
            // queue is kept.
            mGeloeschteArtikelEigenschaften.Clear();
        }

        /// <summary>
        /// Rebuilds the source options, the edit flag and possibly the source itself. Example: a
        /// non-variant on a non-standard platform gets [Standardplattform, Keine]. With the
        /// standard platform selected, the list is [Keine]. A variant whose master exists and
        /// inherits from Standardplattform gets only [Standardplattform] and is forced to it below.
        /// </summary>
        private void SetDataSourcesForFields()
        {
            var propertyDataSources = new List<NeDataSource>();

            if (!mArtikelpflegeVM.StandardPlattformAusgewaehlt &&
                (!mArtikelpflegeVM.ArtikelIstVariante ||
                    (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItem != null &&
                        NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform?.UPropertiesSource) ==
                        NeDataSource.Standardplattform)))
            {
                propertyDataSources.Add(NeDataSource.Standardplattform);
            }

            if (!mArtikelpflegeVM.ArtikelIstVariante || mArtikelpflegeVM.MasterItem == null ||
                NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform?.UPropertiesSource) !=
                NeDataSource.Standardplattform)
            {
                propertyDataSources.Add(NeDataSource.Keine);
            }

            // The contents are replaced in place, so the bound collection instance stays the same.
            PropertyDataSources.ReplaceRange(propertyDataSources);

            // Non-variants may edit when the standard language is selected or the source is Keine.
            // Variants additionally need a master platform that does not inherit from
            // Standardplattform.
            if (!mArtikelpflegeVM.ArtikelIstVariante && (mArtikelpflegeVM.StandardSpracheAusgewaehlt ||
                EigenschaftenSource == NeDataSource.Keine))
            {
                PropertiesCanChange = true;
            }
            else if (mArtikelpflegeVM.ArtikelIstVariante && (mArtikelpflegeVM.StandardSpracheAusgewaehlt ||
                                                             EigenschaftenSource == NeDataSource.Keine) &&
                     (mArtikelpflegeVM.MasterItemPlatform != null &&
                      NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform.UPropertiesSource) !=
                      NeDataSource.Standardplattform))
            {
                PropertiesCanChange = true;
            }
            else
            {
                PropertiesCanChange = false;
            }

            // Wenn der Stammartikel auf der Standard-Plattform erbt, dauerhaft auf Standard-Plattform anzeigen.
            if (mArtikelpflegeVM.ArtikelIstVariante &&
                mArtikelpflegeVM.MasterItemPlatform != null &&
                NcDBCastHelper.DBStringToDataSource(mArtikelpflegeVM.MasterItemPlatform.UPropertiesSource) ==
                NeDataSource.Standardplattform)
            {
                // Assigning through the setter stores the value, reloads the list without
                // rebuilding options and recomputes PropertiesCanChange.
                EigenschaftenSource = NeDataSource.Standardplattform;
            }

            // Raised explicitly so the view re-reads the source after the option list changed,
            // including when the setter above did not run.
            OnPropertyChanged(nameof(EigenschaftenSource));
        }

        #region Eigenschaften

        private void CommandsHinzufuegen()
        {
            // Each command pairs an action with its CanExecute predicate. The setters and
            // ArtikeldatenLaden re-query these predicates.
            EigenschaftHinzufuegenCommand = new NcCommand(EigenschaftHinzufuegen, EigenschaftCanExecute);
            EigenschaftEntfernenCommand = new NcCommand(EigenschaftEntfernen, DeleteEigenschaftCanExecute);
        }

        /// <summary>
        /// Adding requires a chosen definition, the standard language and the source Keine.
        /// </summary>
        private bool EigenschaftCanExecute(object pParameter)
        {
            if (SelektierteNeueEigenschaft == null ||
                !mArtikelpflegeVM.StandardSpracheAusgewaehlt ||
                EigenschaftenSource != NeDataSource.Keine)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Removing has the same three preconditions, plus a rule for variant attributes.
        /// </summary>
        private bool DeleteEigenschaftCanExecute(object pParameter)
        {
            if (SelectedEigenschaft == null ||
                !mArtikelpflegeVM.StandardSpracheAusgewaehlt ||
                EigenschaftenSource != NeDataSource.Keine)
            {
                return false;
            }

            // Eigenschaft muss von der eigenen plattform kommen -> nicht-variantenrelevant
            if (!SelectedEigenschaft.VariantenAttribut)
            {
                return true;
            }

            // Eigenschaft muss eine Variante sein -> variantenrelevant
            // Und es darf keine Variante bestehen
            if (mArtikelpflegeVM.VariantenArtikelpflegeVM.Varianten.Count <= 0 &&
                !mArtikelpflegeVM.ArtikelIstVariante)
            {
                return true;
            }

            return false;
        }

        private void EigenschaftHinzufuegen(object pParameter)
        {
            // Each guard simply returns without a message.
            if (SelektierteNeueEigenschaft == null) return;
            if (mArtikelpflegeVM.ItemPlatform == null) return;
            if (mArtikelpflegeVM.StatischeDaten.Sprache == null) return;

            // Duplicates are checked by property code against the current list. The command then
            // shows status message -9000 and adds nothing.
            if (ArtikelEigenschaften.Where(t => t.PropertyCode == SelektierteNeueEigenschaft.Code).ToList().Count > 0)
            {
                NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Eigenschaft bereits vorhanden.",
                    BoMessageTime.bmt_Medium, true);
                return;
            }

            // The new record belongs to the item platform and has no master record. It exists only
            // in memory until ArtikelEigenschaftenSpeichern runs.
            var itemPropertyNew = new NcEigenschaftVM(new NcDoNCITEMPROPERTY()
            {
                UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code,
                UPropertyCode = SelektierteNeueEigenschaft.Code
            }, null, mArtikelpflegeVM.StatischeDaten, mArtikelpflegeVM);

            // The list is copied, extended and re-sorted, so the collection is refilled rather
            // than appended to.
            var itemProperties = ArtikelEigenschaften.ToList();
            itemProperties.Add(itemPropertyNew);
            EigenschaftenSortieren(itemProperties);

            // Puts the view into edit state so the change can be saved.
            ViewState.ChangeViewState(NeViewState.Edit);
        }

        private void EigenschaftEntfernen(object pParameter)
        {
            if (SelectedEigenschaft == null) return;

            // The removed entry is queued before the list is rebuilt and is deleted only at save.
            mGeloeschteArtikelEigenschaften.Add(SelectedEigenschaft);
            var itemProperties = ArtikelEigenschaften.ToList();
            itemProperties.Remove(SelectedEigenschaft);
            EigenschaftenSortieren(itemProperties);
            // Clearing the selection through the setter also disables the remove command.
            SelectedEigenschaft = null;

            ViewState.ChangeViewState(NeViewState.Edit);
        }

        private void EigenschaftenSortieren(List<NcEigenschaftVM> pArtikelEigenschaften)
        {
            // Updating is set for the duration of the replacement and reset afterwards. A null
            // argument changes nothing.
            Updating = true;
            if (pArtikelEigenschaften != null)
            {
                // Drops entries without DoProperty. OrderBy on "VariantenAttribut == false" puts
                // false first, so variant attributes come first, then everything by name. Example:
                // A (variant), B (not), C (variant) becomes A, C, B.
                pArtikelEigenschaften = pArtikelEigenschaften.Where(p => p.DoProperty != null)
                    .OrderBy(e => e.VariantenAttribut == false)
                    .ThenBy(t => t.PropertyName).ToList();

                if (mArtikelEigenschaften != null)
                {
                    // An existing collection is refilled in place, keeping bindings to it intact.
                    mArtikelEigenschaften.ReplaceRange(pArtikelEigenschaften);
                }
                else
                {
                    mArtikelEigenschaften = new NcObservableCollection<NcEigenschaftVM>(pArtikelEigenschaften);
                    // The field was set directly rather than through SetField, so the change
                    // notification is raised by hand.
                    OnPropertyChanged(nameof(ArtikelEigenschaften));
                }
            }
            Updating = false;
        }
        #endregion
    }
}
