using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.HtmlEditor;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Basisdaten
{
    /// <summary>
    /// View model of the basic-data tab of the item maintenance: texts of the item for the
    /// selected platform and language, EAN and active flag of the item platform, manufacturer and
    /// units of the item, each with the data source it is read from (own data, standard platform
    /// or master item).
    /// </summary>
    public class NcBasisdatenArtikelpflegeVM : NcBaseVM
    {
        #region Felder

        private NcArtikelpflegeVM mArtikelpflegeVM;

        /// <summary>
        /// Texts of the item platform in the selected language, and the texts the data sources can
        /// point to: standard platform, master item platform, master standard platform.
        /// </summary>
        private NcDoNCITEMTRAN mItemTran;
        private NcDoNCITEMTRAN mItemStandardTran;
        private NcDoNCITEMTRAN mMasterItemTran;
        private NcDoNCITEMTRAN mMasterItemStandardTran;

        private NcObservableCollection<NeDataSource> mBasisDataSources = new NcObservableCollection<NeDataSource>();
        private NcObservableCollection<NeDataSource> mEinheitenDataSources = new NcObservableCollection<NeDataSource>();

        /// <summary>
        /// Folder of this form's description files for the HTML editor; the view deletes it when
        /// the form closes.
        /// </summary>
        public string mDescriptionDirectoryPfad;

        #endregion

        #region Konstruktor

        /// <summary>
        /// Shares the view state of the item maintenance; no data is loaded until ArtikeldatenLaden.
        /// </summary>
        public NcBasisdatenArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM) : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;
            mDescriptionDirectoryPfad = Path.Combine(NcEnvironment.TempVerzeichnis, "ComSuite-Beschreibungen", pArtikelpflegeVM.mGuid.ToString());

            HtmlBeschreibungKurzCommand = new NcCommand(p => HtmlEditorOeffnen(true), p => mItemTran != null && BeschreibungKurzSource == NeDataSource.Keine);
            HtmlBeschreibungLangCommand = new NcCommand(p => HtmlEditorOeffnen(false), p => mItemTran != null && BeschreibungLangSource == NeDataSource.Keine);
        }

        #endregion

        #region Properties

        public NcArtikelpflegeVM ArtikelpflegeVM
        {
            get { return mArtikelpflegeVM; }
        }

        /// <summary>
        /// Watches the short description file while the HTML editor is open on it.
        /// </summary>
        public FileSystemWatcher WatcherKurz { get; private set; }

        /// <summary>
        /// Watches the long description file while the HTML editor is open on it.
        /// </summary>
        public FileSystemWatcher WatcherLang { get; private set; }

        /// <summary>
        /// Choices for the sources of texts, EAN and active flag: own data, the standard platform
        /// (not on the standard platform itself) and the master item (variants only).
        /// </summary>
        public NcObservableCollection<NeDataSource> BasisDataSources
        {
            get { return mBasisDataSources; }
        }

        /// <summary>
        /// Choices for the units source: own data and, for variants, the master item.
        /// </summary>
        public NcObservableCollection<NeDataSource> EinheitenDataSources
        {
            get { return mEinheitenDataSources; }
        }

        public string WebBezeichnung
        {
            get { return TextWert(x => x.UTitle, x => x.UTitleSource); }
            set { TextSetzen(x => x.UTitle, value); }
        }

        public NeDataSource WebBezeichnungSource
        {
            get { return TextQuelle(x => x.UTitleSource); }
            set { TextQuelleSetzen(x => x.UTitleSource, value, nameof(WebBezeichnung)); }
        }

        public string BeschreibungLang
        {
            get { return TextWert(x => x.UDescription, x => x.UDescriptionSource); }
            set { TextSetzen(x => x.UDescription, value); }
        }

        public NeDataSource BeschreibungLangSource
        {
            get { return TextQuelle(x => x.UDescriptionSource); }
            set { TextQuelleSetzen(x => x.UDescriptionSource, value, nameof(BeschreibungLang)); }
        }

        public string BeschreibungKurz
        {
            get { return TextWert(x => x.UShortDescription, x => x.UShortDescSource); }
            set { TextSetzen(x => x.UShortDescription, value); }
        }

        public NeDataSource BeschreibungKurzSource
        {
            get { return TextQuelle(x => x.UShortDescSource); }
            set { TextQuelleSetzen(x => x.UShortDescSource, value, nameof(BeschreibungKurz)); }
        }

        public string MetaTitle
        {
            get { return TextWert(x => x.UMetaTitle, x => x.UMetaTitleSource); }
            set { TextSetzen(x => x.UMetaTitle, value); }
        }

        public NeDataSource MetaTitleSource
        {
            get { return TextQuelle(x => x.UMetaTitleSource); }
            set { TextQuelleSetzen(x => x.UMetaTitleSource, value, nameof(MetaTitle)); }
        }

        public string MetaBeschreibung
        {
            get { return TextWert(x => x.UMetaDescription, x => x.UMetaDescSource); }
            set { TextSetzen(x => x.UMetaDescription, value); }
        }

        public NeDataSource MetaBeschreibungSource
        {
            get { return TextQuelle(x => x.UMetaDescSource); }
            set { TextQuelleSetzen(x => x.UMetaDescSource, value, nameof(MetaBeschreibung)); }
        }

        public string Keywords
        {
            get { return TextWert(x => x.UKeywords, x => x.UKeyWordsSource); }
            set { TextSetzen(x => x.UKeywords, value); }
        }

        public NeDataSource KeywordsSource
        {
            get { return TextQuelle(x => x.UKeyWordsSource); }
            set { TextQuelleSetzen(x => x.UKeyWordsSource, value, nameof(Keywords)); }
        }

        /// <summary>
        /// EAN of the item on the platform (the item's own barcode is NcArtikelpflegeVM.EanCode).
        /// </summary>
        public string WebEan
        {
            get { return PlattformWert(x => x.UEAN, x => x.UEANSource); }
            set { PlattformSetzen(x => x.UEAN, value); }
        }

        public NeDataSource EANSource
        {
            get { return PlattformQuelle(x => x.UEANSource); }
            set { PlattformQuelleSetzen(x => x.UEANSource, value, nameof(WebEan)); }
        }

        /// <summary>
        /// Whether the item is active on the platform.
        /// </summary>
        public bool PlattformAktiv
        {
            get { return NcDBCastHelper.DBStringToBool(PlattformWert(x => x.UActive, x => x.UActiveSource)); }
            set { PlattformSetzen(x => x.UActive, NcDBCastHelper.BoolToDBString(value)); }
        }

        public NeDataSource PlattformAktivSource
        {
            get { return PlattformQuelle(x => x.UActiveSource); }
            set { PlattformQuelleSetzen(x => x.UActiveSource, value, nameof(PlattformAktiv)); }
        }

        /// <summary>
        /// Source of the images of the item platform; setting it makes the images tab reload.
        /// </summary>
        public NeDataSource BilderSource
        {
            get { return PlattformQuelle(x => x.UImagesSource); }
            set { PlattformQuelleSetzen(x => x.UImagesSource, value, null); }
        }

        /// <summary>
        /// Where the assigned categories come from: a variant shows those of its master item
        /// platform, any other item its own.
        /// </summary>
        public NeDataSource KategorienSource
        {
            get
            {
                if (mArtikelpflegeVM.Item != null && mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null)
                {
                    return NeDataSource.MasterItem;
                }
                return NeDataSource.Keine;
            }
        }

        /// <summary>
        /// Manufacturer of the item; always its own, there is no source for it.
        /// </summary>
        public NcDoNCMANUFACTURER Hersteller
        {
            get
            {
                string tmpCode = mArtikelpflegeVM.Item?.UManufacturerCode;
                return mArtikelpflegeVM.StatischeDaten.Hersteller?.FirstOrDefault(h => h.Code == tmpCode);
            }
            set
            {
                if (mArtikelpflegeVM.Item == null)
                    return;
                SetProperty(mArtikelpflegeVM.Item, x => x.UManufacturerCode, value?.Code, true);
            }
        }

        /// <summary>
        /// Sales unit of the item, read as the units source says.
        /// </summary>
        public NcDoNCSALESUNIT SalesUnit
        {
            get
            {
                string tmpCode = EinheitenWert(x => x.USalesUnitCode);
                return mArtikelpflegeVM.StatischeDaten.SalesUnits?.FirstOrDefault(s => s.Code == tmpCode);
            }
            set { EinheitSetzen(x => x.USalesUnitCode, value?.Code); }
        }

        /// <summary>
        /// Unit of measurement value (e.g. 500 g) of the item, read as the units source says.
        /// </summary>
        public NcDoNCUNITOFMEASUREVAL UnitOfMeasurementValue
        {
            get
            {
                string tmpCode = EinheitenWert(x => x.UUnitOfMeasValCode);
                return mArtikelpflegeVM.StatischeDaten.UnitOfMeasurementValues?.FirstOrDefault(u => u.Code == tmpCode);
            }
            set { EinheitSetzen(x => x.UUnitOfMeasValCode, value?.Code); }
        }

        /// <summary>
        /// Unit of measurement factor of the item (0 when none is set), read as the units source
        /// says.
        /// </summary>
        public double UnitOfMeasurementFactor
        {
            get { return EinheitenWert(x => x.UUnitOfMeasFactor) ?? 0; }
            set { EinheitSetzen(x => x.UUnitOfMeasFactor, (double?)value); }
        }

        /// <summary>
        /// Source of sales unit and unit of measurement: own data or the master item.
        /// </summary>
        public NeDataSource EinheitenSource
        {
            get
            {
                if (mArtikelpflegeVM.Item == null)
                    return NeDataSource.Keine;
                return mArtikelpflegeVM.Item.UUnitsSource.DBStringToDataSource();
            }
            set
            {
                if (mArtikelpflegeVM.Item == null)
                    return;
                if (SetProperty(mArtikelpflegeVM.Item, x => x.UUnitsSource, value.DataSourceToDBString(), true))
                {
                    OnPropertyChanged(nameof(SalesUnit));
                    OnPropertyChanged(nameof(UnitOfMeasurementValue));
                    OnPropertyChanged(nameof(UnitOfMeasurementFactor));
                }
            }
        }

        /// <summary>
        /// Opens the HTML editor on the short description (own data only).
        /// </summary>
        public ICommand HtmlBeschreibungKurzCommand { get; protected set; }

        /// <summary>
        /// Opens the HTML editor on the long description (own data only).
        /// </summary>
        public ICommand HtmlBeschreibungLangCommand { get; protected set; }

        #endregion

        #region Laden und Speichern

        /// <summary>
        /// Loads the texts for the selected platform and language after the item maintenance has
        /// loaded the item and its platform records. Missing texts are created in memory, taken
        /// from the standard platform unless it is the selected one. Open HTML editors are let go,
        /// as their files belong to the texts loaded before.
        /// </summary>
        internal void ArtikeldatenLaden()
        {
            Updating = true;
            try
            {
                HtmlEditorWatcherFreigeben();

                NcSprache tmpSprache = mArtikelpflegeVM.StatischeDaten.Sprache;
                NcDoNCITEMPLATFORM tmpItemPlatform = mArtikelpflegeVM.ItemPlatform;
                if (tmpItemPlatform == null || tmpSprache == null)
                {
                    mItemTran = mItemStandardTran = mMasterItemTran = mMasterItemStandardTran = null;
                }
                else
                {
                    NcDbNCITEMTRAN tmpDb = new NcDbNCITEMTRAN(new NcBusinessOneInterfaceItemModel());

                    mItemTran = TextLaden(tmpDb, tmpItemPlatform, tmpSprache);
                    if (mItemTran == null)
                    {
                        mItemTran = new NcDoNCITEMTRAN();
                        mItemTran.InitializeDo(mArtikelpflegeVM.StandardPlattformAusgewaehlt ? NeDataSource.Keine : NeDataSource.Standardplattform,
                            tmpItemPlatform.Code, tmpSprache.IntSysLangCode);
                    }

                    mItemStandardTran = mArtikelpflegeVM.StandardPlattformAusgewaehlt ? mItemTran : TextLaden(tmpDb, mArtikelpflegeVM.ItemStandardPlatform, tmpSprache);

                    if (mArtikelpflegeVM.Item != null && mArtikelpflegeVM.ArtikelIstVariante)
                    {
                        mMasterItemTran = TextLaden(tmpDb, mArtikelpflegeVM.MasterItemPlatform, tmpSprache);
                        mMasterItemStandardTran = mArtikelpflegeVM.StandardPlattformAusgewaehlt ? mMasterItemTran : TextLaden(tmpDb, mArtikelpflegeVM.MasterItemStandardPlatform, tmpSprache);
                    }
                    else
                    {
                        mMasterItemTran = mMasterItemStandardTran = null;
                    }
                }

                SetDataSourcesForFields();
                EigenschaftenMelden();
            }
            finally
            {
                Updating = false;
            }
        }

        /// <summary>
        /// Saves the texts of the selected platform and language; item and item platform are saved
        /// by the item maintenance itself.
        /// </summary>
        internal void ArtikelTranSpeichern()
        {
            if (mItemTran == null)
                return;

            NcDbNCITEMTRAN tmpDb = new NcDbNCITEMTRAN(new NcBusinessOneInterfaceItemModel());
            tmpDb.Save(mItemTran);
        }

        /// <summary>
        /// The texts of an item platform in a language, or null if the platform record or the texts
        /// do not exist.
        /// </summary>
        private NcDoNCITEMTRAN TextLaden(NcDbNCITEMTRAN pDb, NcDoNCITEMPLATFORM pItemPlatform, NcSprache pSprache)
        {
            if (pItemPlatform == null || string.IsNullOrEmpty(pItemPlatform.Code))
                return null;
            return pDb.GetByLanguageSysLangCode(pItemPlatform.Code, pSprache.SysLangCode);
        }

        /// <summary>
        /// Fills the source choices for the loaded item.
        /// </summary>
        private void SetDataSourcesForFields()
        {
            List<NeDataSource> tmpBasis = new List<NeDataSource> { NeDataSource.Keine };
            List<NeDataSource> tmpEinheiten = new List<NeDataSource> { NeDataSource.Keine };

            if (mArtikelpflegeVM.ItemPlatform != null && !mArtikelpflegeVM.StandardPlattformAusgewaehlt)
                tmpBasis.Add(NeDataSource.Standardplattform);

            if (mArtikelpflegeVM.Item != null && mArtikelpflegeVM.ArtikelIstVariante)
            {
                tmpBasis.Add(NeDataSource.MasterItem);
                tmpEinheiten.Add(NeDataSource.MasterItem);
            }

            BasisDataSources.ReplaceRange(tmpBasis);
            EinheitenDataSources.ReplaceRange(tmpEinheiten);
        }

        /// <summary>
        /// Reports every property of this tab as changed so the view reads the loaded item. The
        /// images and categories sources are left out: the tabs that listen to them load
        /// themselves when the item maintenance says so.
        /// </summary>
        private void EigenschaftenMelden()
        {
            foreach (PropertyInfo tmpProperty in GetType().GetProperties())
            {
                if (tmpProperty.Name != nameof(BilderSource) && tmpProperty.Name != nameof(KategorienSource))
                {
                    OnPropertyChanged(tmpProperty.Name);
                }
            }
            HtmlCommandsAktualisieren();
        }

        #endregion

        #region Datenquellen

        /// <summary>
        /// A text of the selected language, from the record its source field points to.
        /// </summary>
        private string TextWert(Expression<Func<NcDoNCITEMTRAN, string>> pWert, Expression<Func<NcDoNCITEMTRAN, string>> pQuelle)
        {
            if (mItemTran == null)
                return string.Empty;

            return mItemTran.GetPropertyValue(mItemStandardTran, mMasterItemTran, mMasterItemStandardTran,
                mItemTran.DBStringToDataSource(pQuelle).Value,
                mItemStandardTran.DBStringToDataSource(pQuelle),
                mMasterItemTran.DBStringToDataSource(pQuelle),
                pWert);
        }

        private void TextSetzen(Expression<Func<NcDoNCITEMTRAN, string>> pWert, string pValue, [CallerMemberName] string pPropertyName = null)
        {
            if (mItemTran == null)
                return;
            SetProperty(mItemTran, pWert, pValue, true, pPropertyName);
        }

        private NeDataSource TextQuelle(Expression<Func<NcDoNCITEMTRAN, string>> pQuelle)
        {
            if (mItemTran == null)
                return NeDataSource.Keine;
            return mItemTran.DBStringToDataSource(pQuelle).Value;
        }

        /// <summary>
        /// Sets a text source and reports the text, which is now read from elsewhere.
        /// </summary>
        private void TextQuelleSetzen(Expression<Func<NcDoNCITEMTRAN, string>> pQuelle, NeDataSource pValue, string pWertPropertyName, [CallerMemberName] string pPropertyName = null)
        {
            if (mItemTran == null)
                return;
            if (SetProperty(mItemTran, pQuelle, pValue.DataSourceToDBString(), true, pPropertyName))
            {
                OnPropertyChanged(pWertPropertyName);
                HtmlCommandsAktualisieren();
            }
        }

        /// <summary>
        /// A field of the item platform, from the platform record its source field points to.
        /// </summary>
        private string PlattformWert(Expression<Func<NcDoNCITEMPLATFORM, string>> pWert, Expression<Func<NcDoNCITEMPLATFORM, string>> pQuelle)
        {
            NcDoNCITEMPLATFORM tmpItemPlatform = mArtikelpflegeVM.ItemPlatform;
            if (tmpItemPlatform == null)
                return string.Empty;

            return tmpItemPlatform.GetPropertyValue(mArtikelpflegeVM.ItemStandardPlatform, mArtikelpflegeVM.MasterItemPlatform, mArtikelpflegeVM.MasterItemStandardPlatform,
                tmpItemPlatform.DBStringToDataSource(pQuelle).Value,
                mArtikelpflegeVM.ItemStandardPlatform.DBStringToDataSource(pQuelle),
                mArtikelpflegeVM.MasterItemPlatform.DBStringToDataSource(pQuelle),
                pWert);
        }

        private void PlattformSetzen(Expression<Func<NcDoNCITEMPLATFORM, string>> pWert, string pValue, [CallerMemberName] string pPropertyName = null)
        {
            if (mArtikelpflegeVM.ItemPlatform == null)
                return;
            SetProperty(mArtikelpflegeVM.ItemPlatform, pWert, pValue, true, pPropertyName);
        }

        private NeDataSource PlattformQuelle(Expression<Func<NcDoNCITEMPLATFORM, string>> pQuelle)
        {
            if (mArtikelpflegeVM.ItemPlatform == null)
                return NeDataSource.Keine;
            return mArtikelpflegeVM.ItemPlatform.DBStringToDataSource(pQuelle).Value;
        }

        private void PlattformQuelleSetzen(Expression<Func<NcDoNCITEMPLATFORM, string>> pQuelle, NeDataSource pValue, string pWertPropertyName, [CallerMemberName] string pPropertyName = null)
        {
            if (mArtikelpflegeVM.ItemPlatform == null)
                return;
            if (SetProperty(mArtikelpflegeVM.ItemPlatform, pQuelle, pValue.DataSourceToDBString(), true, pPropertyName) && pWertPropertyName != null)
            {
                OnPropertyChanged(pWertPropertyName);
            }
        }

        /// <summary>
        /// A unit field of the item, or of the master item when the units source says so. Items
        /// have no platform, so there is no standard-platform level.
        /// </summary>
        private S EinheitenWert<S>(Expression<Func<NcDoNCITEM, S>> pWert)
        {
            NcDoNCITEM tmpItem = mArtikelpflegeVM.Item;
            if (tmpItem == null)
                return default(S);

            return tmpItem.GetPropertyValue(null, mArtikelpflegeVM.MasterItem, null,
                tmpItem.UUnitsSource.DBStringToDataSource(), null, null, pWert);
        }

        private void EinheitSetzen<S>(Expression<Func<NcDoNCITEM, S>> pWert, S pValue, [CallerMemberName] string pPropertyName = null)
        {
            if (mArtikelpflegeVM.Item == null)
                return;
            SetProperty(mArtikelpflegeVM.Item, pWert, pValue, true, pPropertyName);
        }

        #endregion

        #region HTML-Editor

        /// <summary>
        /// Writes the description to this form's description folder and opens the external HTML
        /// editor on it; what the editor saves is taken over into the description.
        /// </summary>
        private void HtmlEditorOeffnen(bool pKurz)
        {
            if (mItemTran == null)
                return;

            NcDoNCITEMTRAN tmpItemTran = mItemTran;
            string tmpPfad = Path.Combine(mDescriptionDirectoryPfad, pKurz ? "BeschreibungKurz.html" : "BeschreibungLang.html");
            string tmpBeschreibung = pKurz ? BeschreibungKurz : BeschreibungLang;

            // Folders of earlier forms that were never closed are cleared after 30 days.
            NcHtmlEditorHelper.Delete30DaysOldDirectories(Path.GetDirectoryName(mDescriptionDirectoryPfad));

            if (pKurz)
                WatcherKurz?.Dispose();
            else
                WatcherLang?.Dispose();

            NcHtmlEditor tmpEditor = new NcHtmlEditor(tmpBeschreibung, tmpPfad);
            tmpEditor.HtmlTextOnChanged += (sender, e) => HtmlTextUebernehmen(tmpItemTran, pKurz, tmpPfad);

            if (pKurz)
                WatcherKurz = tmpEditor.mWatcher;
            else
                WatcherLang = tmpEditor.mWatcher;

            tmpEditor.ShowHtmlEditor(tmpBeschreibung);
        }

        /// <summary>
        /// Takes the edited file into the description, as long as the same texts are still loaded.
        /// </summary>
        private void HtmlTextUebernehmen(NcDoNCITEMTRAN pItemTran, bool pKurz, string pPfad)
        {
            if (!ReferenceEquals(pItemTran, mItemTran))
                return;

            string tmpText = NcHtmlEditorHelper.ReadHtmlEditorChanges(pPfad);
            if (pKurz)
                BeschreibungKurz = tmpText;
            else
                BeschreibungLang = tmpText;
        }

        private void HtmlEditorWatcherFreigeben()
        {
            WatcherKurz?.Dispose();
            WatcherKurz = null;
            WatcherLang?.Dispose();
            WatcherLang = null;
        }

        private void HtmlCommandsAktualisieren()
        {
            (HtmlBeschreibungKurzCommand as NcCommand).OnCanExecuteChanged();
            (HtmlBeschreibungLangCommand as NcCommand).OnCanExecuteChanged();
        }

        #endregion
    }
}
