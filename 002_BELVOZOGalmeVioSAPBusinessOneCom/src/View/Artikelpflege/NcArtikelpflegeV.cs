/*
 * Drives an SAP Business One form that edits one article's data for a selected platform and
 * language. The form has header fields, a basic-data tab, and tabs for prices, images, documents,
 * categories, cross-selling, properties, variants and an item lock list. The constructor takes the
 * article view model, caches its child view models and subscribes to the static data's language
 * and take-over events. OnInitializeComponent looks up the form items, and BindControlsAsync binds
 * the header, the platform and language selection and the basic data. Most other tabs bind on
 * their first folder click and set a flag only after success, while the categories tab refreshes
 * on every click and the lock tab rebinds each time. Form events lay out the split tabs on resize,
 * refresh categories on form clicks, save pending data before closing and clean up description
 * files after it.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using SAPbouiCOM.Framework;
    using Framework.Common.Enumerations;
    using Framework.General;
    using Framework.General.Collections;
    using Framework.General.View;
    using Framework.General.View.Binding;
    using Framework.General.View.Binding.Grid;
    using Framework.General.ViewModel;
    using General.Helper;
    using General.Helper.HtmlEditor;
    using Interface.Do;
    using ViewModel;
    using ViewModel.Artikelpflege.Artikelsperre;
    using ViewModel.Artikelpflege.Bilder;
    using ViewModel.Artikelpflege.CrossSelling;
    using ViewModel.Artikelpflege.Dokumente;
    using ViewModel.Artikelpflege.Eigenschaften;
    using ViewModel.Artikelpflege.Kategorien;
    using ViewModel.Artikelpflege.Preise;
    using ViewModel.Artikelpflege.Varianten;

    /// <summary>
    /// Registers the view under this form type with the layout file from which
    /// OnInitializeComponent reads every item by its UID.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.GUI.Artikelpflege", "View/Artikelpflege/NcArtikelpflegeV.b1f")]
    internal class NcArtikelpflegeV : NcUserFormBase
    {
        /// <summary>
        /// Root view model; every child view model below is read from it once, in the constructor.
        /// </summary>
        private NcArtikelpflegeVM mArtikelVM;
        /// <summary>
        /// Shared static data: supplies the value lists for the combos and raises the
        /// language-changed and take-over events handled below.
        /// </summary>
        private NcStatischeDatenVM mStatischeDatenVM;
        /// <summary>
        /// Child view models are assigned only in the constructor, so the tab handlers keep using
        /// the instances that existed when the form was built.
        /// </summary>
        private ViewModel.Artikelpflege.Basisdaten.NcBasisdatenArtikelpflegeVM mBasisdatenArtikelpflegeVM;
        private NcPreiseArtikelpflegeVM mPreiseArtikelpflegeVM;
        private NcBilderArtikelpflegeVM mBilderArtikelpflegeVM;
        private NcDokumenteArtikelpflegeVM mDokumenteArtikelpflegeVM;
        private NcKategorienArtikelpflegeVM mKategorienArtikelpflegeVM;
        private NcCrossSellingArtikelpflegeVM mCrossSellingArtikelpflegeVM;
        private NcEigenschaftenArtikelpflegeVM mEigenschaftenArtikelpflegeVM;
        private NcVariantenArtikelpflegeVM mVariantenArtikelpflegeVM;
        private NcArtikelSperreVM mArtikelSperreVM;

        /// <summary>
        /// Control fields stay null until OnInitializeComponent has looked them up from the form's
        /// items.
        /// </summary>
        private SAPbouiCOM.StaticText StaticText29;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.StaticText StaticText6;
        private SAPbouiCOM.StaticText StaticText16;
        private SAPbouiCOM.StaticText StaticText17;
        private SAPbouiCOM.StaticText StaticText18;
        private SAPbouiCOM.StaticText StaticText22;
        private SAPbouiCOM.StaticText StaticText23;
        private SAPbouiCOM.StaticText StaticText24;
        private SAPbouiCOM.StaticText StaticText25;
        private SAPbouiCOM.StaticText StaticText26;
        private SAPbouiCOM.Folder fldBase;
        private SAPbouiCOM.Folder fldPreise;
        private SAPbouiCOM.Folder fldBilder;
        private SAPbouiCOM.Folder fldKategorien;
        private SAPbouiCOM.Folder fldVarianten;
        private SAPbouiCOM.Folder fldEigenschaften;
        private SAPbouiCOM.Folder fldCrossSelling;
        private SAPbouiCOM.Folder fldDokumente;
        private SAPbouiCOM.EditText etxtArtikelTyp;
        private SAPbouiCOM.EditText etxtMasterItemCode;
        private SAPbouiCOM.EditText etxtItmCode;
        private SAPbouiCOM.EditText etxtItemName;
        private SAPbouiCOM.EditText etxtItemEAN;
        private SAPbouiCOM.EditText etxtWebBezeichnung;
        private SAPbouiCOM.EditText etxtWebEan;
        private SAPbouiCOM.EditText etxtBeschreibungKurz;
        private SAPbouiCOM.EditText etxtBeschreibungLang;
        private SAPbouiCOM.EditText etxtUnitOfMeasurementFactor;
        private SAPbouiCOM.EditText etxtMetaTitle;
        private SAPbouiCOM.EditText etxtMetaBeschreibung;
        private SAPbouiCOM.EditText etxtKeywords;
        private SAPbouiCOM.EditText etxtCrossSellingArtikelFilter;
        private SAPbouiCOM.Button btnOkAktualisieren;
        private SAPbouiCOM.Button btnAbbrechen;
        private SAPbouiCOM.Button btnBildHinzu;
        private SAPbouiCOM.Button btnBildLoeschen;
        private SAPbouiCOM.Button btnKategorieZuordnen;
        private SAPbouiCOM.Button btnKategorieZuordnungLoeschen;
        private SAPbouiCOM.Button btnVariantenWizard;
        private SAPbouiCOM.Button btnEigenschaftHinzu;
        private SAPbouiCOM.Button btnEigenschaftLoeschen;
        private SAPbouiCOM.Button btnDokumentLoeschen;
        private SAPbouiCOM.Button btnDokumentHinzu;
        private SAPbouiCOM.Button btnPreisHinzu;
        private SAPbouiCOM.Button btnPreisLoeschen;
        private SAPbouiCOM.Button btnHtmlBeschreibungKurz;
        private SAPbouiCOM.Button btnHtmlBeschreibungLang;
        private SAPbouiCOM.Button btnBilderReihenfolgeErhoehen;
        private SAPbouiCOM.Button btnBilderReihenfolgeVeringern;
        private SAPbouiCOM.Button btnCrossSellingArtikelHinzufuegen;
        private SAPbouiCOM.Button btnCrossSellingArtikelLoeschen;
        private SAPbouiCOM.Button btnCrossSellingArtikelSuchen;
        private SAPbouiCOM.Button btnAddVariant;
        private SAPbouiCOM.Button btnEinstellungen;
        private SAPbouiCOM.Button btnArtikelKopieren;
        private SAPbouiCOM.Button btnArtikelLoeschen;
        private SAPbouiCOM.Grid grdArtikelPreise;
        private SAPbouiCOM.Grid grdBilder;
        private SAPbouiCOM.Grid grdKategorieBaum;
        private SAPbouiCOM.Grid grdKategorieZuordnung;
        private SAPbouiCOM.Grid grdVarianten;
        private SAPbouiCOM.Grid grdEigenschaften;
        private SAPbouiCOM.Grid grdCrossSellingZuordnung;
        private SAPbouiCOM.Grid grdDokumente;
        private SAPbouiCOM.Grid grdCrossSellingArtikel;
        private SAPbouiCOM.PictureBox pbxPreviewImage;
        private SAPbouiCOM.PictureBox pbxMainPicture;
        private SAPbouiCOM.ComboBox cbxPlattform;
        private SAPbouiCOM.ComboBox cbxEigenschaften;
        private SAPbouiCOM.ComboBox cbxUnitOfMeasurement;
        private SAPbouiCOM.ComboBox cbxHersteller;
        private SAPbouiCOM.ComboBox cbxWebBezeichnungSource;
        private SAPbouiCOM.ComboBox cbxEANSource;
        private SAPbouiCOM.ComboBox cbxBeschreibungLangSource;
        private SAPbouiCOM.ComboBox cbxBeschreibungKurzAktiv;
        private SAPbouiCOM.ComboBox cbxMetaTitleAktiv;
        private SAPbouiCOM.ComboBox cbxMetaBeschreibungAktiv;
        private SAPbouiCOM.ComboBox cbxKeywordsAktiv;
        private SAPbouiCOM.ComboBox cbxBilderAktiv;
        private SAPbouiCOM.ComboBox cbxDokumenteAktiv;
        private SAPbouiCOM.ComboBox cbxCrossSellingAktiv;
        private SAPbouiCOM.ComboBox cbxPreiseAktiv;
        private SAPbouiCOM.ComboBox cbxEigenschaftenAktiv;
        private SAPbouiCOM.ComboBox cbxSalesUnit;
        private SAPbouiCOM.ComboBox cbxSprache;
        private SAPbouiCOM.ComboBox cbxEinheitenAktiv;
        private SAPbouiCOM.ComboBox cbxPlatformActivAktiv;
        /// <summary>
        /// A check box, unlike the cbx fields around it; its data-source combo is
        /// cbxPlatformActivAktiv.
        /// </summary>
        private SAPbouiCOM.CheckBox cbPlatformAktiv;
        private SAPbouiCOM.ComboBox cbxSperrListeType;
        private SAPbouiCOM.Grid grdKundengruppen;
        private SAPbouiCOM.Folder fldArtikelsperre;
        private SAPbouiCOM.StaticText StaticText30;
        private SAPbouiCOM.StaticText StaticText31;
        private SAPbouiCOM.StaticText StaticText32;
        private SAPbouiCOM.StaticText StaticText33;
        private SAPbouiCOM.StaticText StaticText34;
        private SAPbouiCOM.StaticText StaticText35;
        private SAPbouiCOM.StaticText StaticText36;
        private SAPbouiCOM.StaticText StaticText37;
        private SAPbouiCOM.StaticText StaticText38;
        private SAPbouiCOM.StaticText StaticText39;
        private SAPbouiCOM.StaticText StaticText40;
        private SAPbouiCOM.StaticText StaticText41;
        private SAPbouiCOM.StaticText StaticText42;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.StaticText StaticText5;
        private SAPbouiCOM.StaticText StaticText7;
        private SAPbouiCOM.Button btnDeleteVariant;
        private SAPbouiCOM.StaticText StaticText8;
        private SAPbouiCOM.StaticText StaticText9;
        private SAPbouiCOM.StaticText StaticText10;
        private SAPbouiCOM.LinkedButton lbtnMasterItem;

        /// <summary>
        /// Each flag is set only as the last step of its tab's binding, so an exception leaves it
        /// false and the next click binds again. The Artikelsperre tab has no flag and binds on
        /// every click.
        /// </summary>
        private bool mPreiseInitialisiert;
        private bool mKategorienInitialisiert;
        private bool mBilderInitialisiert;
        private bool mVariantenInitialisiert;
        private bool mEigenschaftenInitialisiert;
        private bool mCrossSellingInitialisiert;
        private bool mDokumenteInitialisiert;

        /// <summary>
        /// pNcArtikelVM must not be null, since its properties are read right away to fill the
        /// child view model fields.
        /// </summary>
        public NcArtikelpflegeV(NcArtikelpflegeVM pNcArtikelVM) : base()
        {
            this.mArtikelVM = pNcArtikelVM;
            this.mStatischeDatenVM = this.mArtikelVM.StatischeDaten;
            this.mBasisdatenArtikelpflegeVM = this.mArtikelVM.BasisdatenArtikelpflegeVM;
            this.mPreiseArtikelpflegeVM = this.mArtikelVM.PreiseArtikelpflegeVM;
            this.mBilderArtikelpflegeVM = this.mArtikelVM.BilderArtikelpflegeVM;
            this.mDokumenteArtikelpflegeVM = this.mArtikelVM.DokumenteArtikelpflegeVM;
            this.mKategorienArtikelpflegeVM = this.mArtikelVM.KategorienArtikelpflegeVM;
            this.mCrossSellingArtikelpflegeVM = this.mArtikelVM.CrossSellingArtikelpflegeVM;
            this.mEigenschaftenArtikelpflegeVM = this.mArtikelVM.EigenschaftenArtikelpflegeVM;
            this.mVariantenArtikelpflegeVM = this.mArtikelVM.VariantenArtikelpflegeVM;
            this.mArtikelSperreVM = this.mArtikelVM.ArtikelSperreVM;

            // Both handlers can run before any tab is bound. The language handler checks each
            // column field for null, and the take-over handler's caption update swallows its own
            // exceptions.
            this.mStatischeDatenVM.SpracheGeandertEvent += this.mStatischeDatenVM_SpracheGeandertEvent;
            this.mStatischeDatenVM.UebernahmeOptionEvent += this.mStatischeDatenVM_UebernahmeOptionEvent;

            // CloseBefore moves focus out of any field still being edited and saves unsaved data
            // before the form goes away.
            this.CloseBefore += this.NcArtikelpflegeV_CloseBefore;
        }
        /// <summary>
        /// Looks up the items of the form definition and subscribes the item events; the bindings
        /// follow in BindControlsAsync.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("lblCode").Specific));
            this.etxtItmCode = ((SAPbouiCOM.EditText)(this.GetItem("ItemCode").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("lblName").Specific));
            this.etxtItemName = ((SAPbouiCOM.EditText)(this.GetItem("ItemName").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("lblEAN").Specific));
            this.etxtItemEAN = ((SAPbouiCOM.EditText)(this.GetItem("ItemEAN").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("lblTyp").Specific));
            this.etxtArtikelTyp = ((SAPbouiCOM.EditText)(this.GetItem("ArtTyp").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("lblMaster").Specific));
            this.etxtMasterItemCode = ((SAPbouiCOM.EditText)(this.GetItem("MasterCode").Specific));
            this.lbtnMasterItem = ((SAPbouiCOM.LinkedButton)(this.GetItem("lbMaster").Specific));
            this.lbtnMasterItem.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.lbtnMasterItem_ClickAfter);
            this.StaticText5 = ((SAPbouiCOM.StaticText)(this.GetItem("lblPlatt").Specific));
            this.cbxPlattform = ((SAPbouiCOM.ComboBox)(this.GetItem("Plattform").Specific));
            this.StaticText6 = ((SAPbouiCOM.StaticText)(this.GetItem("lblSprache").Specific));
            this.cbxSprache = ((SAPbouiCOM.ComboBox)(this.GetItem("Sprache").Specific));
            this.pbxMainPicture = ((SAPbouiCOM.PictureBox)(this.GetItem("MainPic").Specific));

            this.fldBase = ((SAPbouiCOM.Folder)(this.GetItem("fldBase").Specific));
            this.fldPreise = ((SAPbouiCOM.Folder)(this.GetItem("fldPreise").Specific));
            this.fldPreise.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldPreise_ClickAfter);
            this.fldBilder = ((SAPbouiCOM.Folder)(this.GetItem("fldBilder").Specific));
            this.fldBilder.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldBilder_ClickAfter);
            this.fldDokumente = ((SAPbouiCOM.Folder)(this.GetItem("fldDok").Specific));
            this.fldDokumente.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldDokumente_ClickAfter);
            this.fldCrossSelling = ((SAPbouiCOM.Folder)(this.GetItem("fldCross").Specific));
            this.fldCrossSelling.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldCrossSelling_ClickAfter);
            this.fldEigenschaften = ((SAPbouiCOM.Folder)(this.GetItem("fldEig").Specific));
            this.fldEigenschaften.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldEigenschaften_ClickAfter);
            this.fldKategorien = ((SAPbouiCOM.Folder)(this.GetItem("fldKat").Specific));
            this.fldKategorien.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldKategorien_ClickAfter);
            this.fldVarianten = ((SAPbouiCOM.Folder)(this.GetItem("fldVar").Specific));
            this.fldVarianten.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldVarianten_ClickAfter);
            this.fldArtikelsperre = ((SAPbouiCOM.Folder)(this.GetItem("fldSperre").Specific));
            this.fldArtikelsperre.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.fldArtikelSperre_ClickAfter);

            // Basisdaten
            this.StaticText7 = ((SAPbouiCOM.StaticText)(this.GetItem("lblAktiv").Specific));
            this.cbPlatformAktiv = ((SAPbouiCOM.CheckBox)(this.GetItem("PlAktiv").Specific));
            this.cbxPlatformActivAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("PlAktivQ").Specific));
            this.StaticText8 = ((SAPbouiCOM.StaticText)(this.GetItem("lblWebBez").Specific));
            this.etxtWebBezeichnung = ((SAPbouiCOM.EditText)(this.GetItem("WebBez").Specific));
            this.cbxWebBezeichnungSource = ((SAPbouiCOM.ComboBox)(this.GetItem("WebBezQ").Specific));
            this.StaticText9 = ((SAPbouiCOM.StaticText)(this.GetItem("lblWebEan").Specific));
            this.etxtWebEan = ((SAPbouiCOM.EditText)(this.GetItem("WebEan").Specific));
            this.cbxEANSource = ((SAPbouiCOM.ComboBox)(this.GetItem("WebEanQ").Specific));
            this.StaticText16 = ((SAPbouiCOM.StaticText)(this.GetItem("lblBeschrK").Specific));
            this.etxtBeschreibungKurz = ((SAPbouiCOM.EditText)(this.GetItem("BeschrK").Specific));
            this.cbxBeschreibungKurzAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("BeschrKQ").Specific));
            this.btnHtmlBeschreibungKurz = ((SAPbouiCOM.Button)(this.GetItem("HtmlKurz").Specific));
            this.StaticText17 = ((SAPbouiCOM.StaticText)(this.GetItem("lblBeschrL").Specific));
            this.etxtBeschreibungLang = ((SAPbouiCOM.EditText)(this.GetItem("BeschrL").Specific));
            this.cbxBeschreibungLangSource = ((SAPbouiCOM.ComboBox)(this.GetItem("BeschrLQ").Specific));
            this.btnHtmlBeschreibungLang = ((SAPbouiCOM.Button)(this.GetItem("HtmlLang").Specific));
            this.StaticText18 = ((SAPbouiCOM.StaticText)(this.GetItem("lblMetaT").Specific));
            this.etxtMetaTitle = ((SAPbouiCOM.EditText)(this.GetItem("MetaTitle").Specific));
            this.cbxMetaTitleAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("MetaTitleQ").Specific));
            this.StaticText22 = ((SAPbouiCOM.StaticText)(this.GetItem("lblMetaB").Specific));
            this.etxtMetaBeschreibung = ((SAPbouiCOM.EditText)(this.GetItem("MetaBeschr").Specific));
            this.cbxMetaBeschreibungAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("MetaBesQ").Specific));
            this.StaticText23 = ((SAPbouiCOM.StaticText)(this.GetItem("lblKeyw").Specific));
            this.etxtKeywords = ((SAPbouiCOM.EditText)(this.GetItem("Keywords").Specific));
            this.cbxKeywordsAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("KeywordsQ").Specific));
            this.StaticText24 = ((SAPbouiCOM.StaticText)(this.GetItem("lblHerst").Specific));
            this.cbxHersteller = ((SAPbouiCOM.ComboBox)(this.GetItem("Hersteller").Specific));
            this.StaticText25 = ((SAPbouiCOM.StaticText)(this.GetItem("lblEinhQ").Specific));
            this.cbxEinheitenAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("EinheitQ").Specific));
            this.StaticText26 = ((SAPbouiCOM.StaticText)(this.GetItem("lblVkEinh").Specific));
            this.cbxSalesUnit = ((SAPbouiCOM.ComboBox)(this.GetItem("SalesUnit").Specific));
            this.StaticText29 = ((SAPbouiCOM.StaticText)(this.GetItem("lblMass").Specific));
            this.cbxUnitOfMeasurement = ((SAPbouiCOM.ComboBox)(this.GetItem("UoM").Specific));
            this.StaticText30 = ((SAPbouiCOM.StaticText)(this.GetItem("lblFaktor").Specific));
            this.etxtUnitOfMeasurementFactor = ((SAPbouiCOM.EditText)(this.GetItem("UoMFaktor").Specific));

            // Preise
            this.StaticText31 = ((SAPbouiCOM.StaticText)(this.GetItem("lblPreisQ").Specific));
            this.cbxPreiseAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("PreiseQ").Specific));
            this.grdArtikelPreise = ((SAPbouiCOM.Grid)(this.GetItem("grdPreise").Specific));
            this.btnPreisHinzu = ((SAPbouiCOM.Button)(this.GetItem("PreisAdd").Specific));
            this.btnPreisLoeschen = ((SAPbouiCOM.Button)(this.GetItem("PreisDel").Specific));

            // Bilder
            this.StaticText32 = ((SAPbouiCOM.StaticText)(this.GetItem("lblBildQ").Specific));
            this.cbxBilderAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("BilderQ").Specific));
            this.grdBilder = ((SAPbouiCOM.Grid)(this.GetItem("grdBilder").Specific));
            this.btnBildHinzu = ((SAPbouiCOM.Button)(this.GetItem("BildAdd").Specific));
            this.btnBildLoeschen = ((SAPbouiCOM.Button)(this.GetItem("BildDel").Specific));
            this.btnBilderReihenfolgeErhoehen = ((SAPbouiCOM.Button)(this.GetItem("BildUp").Specific));
            this.btnBilderReihenfolgeVeringern = ((SAPbouiCOM.Button)(this.GetItem("BildDown").Specific));
            this.pbxPreviewImage = ((SAPbouiCOM.PictureBox)(this.GetItem("Vorschau").Specific));

            // Dokumente
            this.StaticText33 = ((SAPbouiCOM.StaticText)(this.GetItem("lblDokQ").Specific));
            this.cbxDokumenteAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("DokQ").Specific));
            this.grdDokumente = ((SAPbouiCOM.Grid)(this.GetItem("grdDok").Specific));
            this.grdDokumente.DoubleClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.grdDokumente_DoubleClickBefore);
            this.btnDokumentHinzu = ((SAPbouiCOM.Button)(this.GetItem("DokAdd").Specific));
            this.btnDokumentLoeschen = ((SAPbouiCOM.Button)(this.GetItem("DokDel").Specific));

            // CrossSelling
            this.StaticText34 = ((SAPbouiCOM.StaticText)(this.GetItem("lblCrossQ").Specific));
            this.cbxCrossSellingAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("CrossQ").Specific));
            this.StaticText35 = ((SAPbouiCOM.StaticText)(this.GetItem("lblSuche").Specific));
            this.etxtCrossSellingArtikelFilter = ((SAPbouiCOM.EditText)(this.GetItem("CrossFilt").Specific));
            this.etxtCrossSellingArtikelFilter.KeyDownAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.etxtCrossSellingArtikelFilter_KeyDownAfter);
            this.btnCrossSellingArtikelSuchen = ((SAPbouiCOM.Button)(this.GetItem("CrossSuch").Specific));
            this.grdCrossSellingArtikel = ((SAPbouiCOM.Grid)(this.GetItem("grdCrossA").Specific));
            this.btnCrossSellingArtikelHinzufuegen = ((SAPbouiCOM.Button)(this.GetItem("CrossAdd").Specific));
            this.btnCrossSellingArtikelLoeschen = ((SAPbouiCOM.Button)(this.GetItem("CrossDel").Specific));
            this.grdCrossSellingZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("grdCross").Specific));

            // Eigenschaften
            this.StaticText36 = ((SAPbouiCOM.StaticText)(this.GetItem("lblEigQ").Specific));
            this.cbxEigenschaftenAktiv = ((SAPbouiCOM.ComboBox)(this.GetItem("EigQ").Specific));
            this.StaticText37 = ((SAPbouiCOM.StaticText)(this.GetItem("lblEigNeu").Specific));
            this.cbxEigenschaften = ((SAPbouiCOM.ComboBox)(this.GetItem("EigNeu").Specific));
            this.btnEigenschaftHinzu = ((SAPbouiCOM.Button)(this.GetItem("EigAdd").Specific));
            this.btnEigenschaftLoeschen = ((SAPbouiCOM.Button)(this.GetItem("EigDel").Specific));
            this.grdEigenschaften = ((SAPbouiCOM.Grid)(this.GetItem("grdEig").Specific));

            // Kategorien
            this.StaticText10 = ((SAPbouiCOM.StaticText)(this.GetItem("lblKatUeb").Specific));
            this.StaticText38 = ((SAPbouiCOM.StaticText)(this.GetItem("lblKat").Specific));
            this.grdKategorieBaum = ((SAPbouiCOM.Grid)(this.GetItem("grdKat").Specific));
            this.btnKategorieZuordnen = ((SAPbouiCOM.Button)(this.GetItem("KatAdd").Specific));
            this.btnKategorieZuordnungLoeschen = ((SAPbouiCOM.Button)(this.GetItem("KatDel").Specific));
            this.StaticText39 = ((SAPbouiCOM.StaticText)(this.GetItem("lblKatZu").Specific));
            this.grdKategorieZuordnung = ((SAPbouiCOM.Grid)(this.GetItem("grdKatZu").Specific));

            // Varianten
            this.StaticText40 = ((SAPbouiCOM.StaticText)(this.GetItem("lblVar").Specific));
            this.grdVarianten = ((SAPbouiCOM.Grid)(this.GetItem("grdVar").Specific));
            this.grdVarianten.DoubleClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.grdVarianten_DoubleClickBefore);
            this.btnVariantenWizard = ((SAPbouiCOM.Button)(this.GetItem("VarWiz").Specific));
            this.btnAddVariant = ((SAPbouiCOM.Button)(this.GetItem("VarAdd").Specific));
            this.btnDeleteVariant = ((SAPbouiCOM.Button)(this.GetItem("VarDel").Specific));

            // Artikelsperre
            this.StaticText41 = ((SAPbouiCOM.StaticText)(this.GetItem("lblSperrT").Specific));
            this.cbxSperrListeType = ((SAPbouiCOM.ComboBox)(this.GetItem("SperrTyp").Specific));
            this.StaticText42 = ((SAPbouiCOM.StaticText)(this.GetItem("lblKdGrp").Specific));
            this.grdKundengruppen = ((SAPbouiCOM.Grid)(this.GetItem("grdKdGrp").Specific));

            this.btnOkAktualisieren = ((SAPbouiCOM.Button)(this.GetItem("1").Specific));
            this.btnAbbrechen = ((SAPbouiCOM.Button)(this.GetItem("2").Specific));
            this.btnAbbrechen.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.btnAbbrechen_ClickAfter);
            this.btnEinstellungen = ((SAPbouiCOM.Button)(this.GetItem("btnEinst").Specific));
            this.btnArtikelKopieren = ((SAPbouiCOM.Button)(this.GetItem("btnKopie").Specific));
            this.btnArtikelLoeschen = ((SAPbouiCOM.Button)(this.GetItem("btnLoesch").Specific));
            this.OnCustomInitialize();
        }

        /// <summary>
        /// Binds the header, the platform and language selection, the basic-data tab and the
        /// buttons; the other tabs are bound on their first click. The basic-data tab is shown.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            // Ties the view model's close request and freeze state to this form before any value
            // binding starts.
            this.BindFormCloseEventAsync(this.mArtikelVM);
            await this.BindFormFreezeValueAsync(this.mArtikelVM);

            // Header: the item of the client, shown only.
            await this.BindEditTextValueAsync(this.etxtItmCode, this.mArtikelVM, nameof(NcArtikelpflegeVM.ItemCode));
            await this.BindEditTextValueAsync(this.etxtItemName, this.mArtikelVM, nameof(NcArtikelpflegeVM.ItemName));
            await this.BindEditTextValueAsync(this.etxtItemEAN, this.mArtikelVM, nameof(NcArtikelpflegeVM.EanCode));
            await this.BindEditTextValueAsync(this.etxtArtikelTyp, this.mArtikelVM, nameof(NcArtikelpflegeVM.ArtikelTyp));
            await this.BindEditTextValueAsync(this.etxtMasterItemCode, this.mArtikelVM, nameof(NcArtikelpflegeVM.MasterItemCode));
            // The five header texts are disabled at item level, so the user cannot type in them; a
            // new header field must be added to this array to be read-only as well.
            foreach (SAPbouiCOM.Item lItem in new[] { this.etxtItmCode.Item, this.etxtItemName.Item, this.etxtItemEAN.Item, this.etxtArtikelTyp.Item, this.etxtMasterItemCode.Item })
            {
                lItem.Enabled = false;
            }

            // Platform and language; the tab check follows the language binding, so it sees the new
            // language.
            this.BindComboBoxValidValues(this.cbxPlattform, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Plattformen));
            await this.BindComboBoxValueAsync(this.cbxPlattform, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Plattform));
            this.BindComboBoxValidValues(this.cbxSprache, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.PlattformSprachen));
            await this.BindComboBoxValueAsync(this.cbxSprache, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Sprache));
            // Subscribed after the value binding. Each later language pick runs TabSprung, which
            // leaves tabs that cannot be used in the new language.
            this.cbxSprache.ComboSelectAfter += this.cbxSprache_ComboSelectAfter;

            // The main picture is the first image; the event sizes the picture box to it.
            this.mBilderArtikelpflegeVM.MainPictureChanged += this.mBilderArtikelpflegeVM_MainPictureChanged;
            // The handler is attached before this binding, so a main picture set by the binding
            // itself is already sized and centred.
            await this.BindPictureBoxValueAsync(this.pbxMainPicture, this.mBilderArtikelpflegeVM, nameof(NcBilderArtikelpflegeVM.HauptBildPfad));

            // Only the basic-data tab is bound here, as it is the tab shown first; the other tabs
            // wait for their folder click.
            await this.BasisdatenBindenAsync();

            // The OK button runs SaveCommand and, through BindFormMode, also follows the form mode
            // of the article view model.
            this.BindButtonCommand(this.btnOkAktualisieren, this.mArtikelVM, nameof(NcArtikelpflegeVM.SaveCommand));
            this.BindFormMode(this.btnOkAktualisieren, this.mArtikelVM);
            this.BindButtonCommand(this.btnEinstellungen, this.mArtikelVM, nameof(NcArtikelpflegeVM.OpenSettingsCmd));
            this.BindButtonCommand(this.btnArtikelKopieren, this.mArtikelVM, nameof(NcArtikelpflegeVM.CopyItemCommand));
            this.BindButtonCommand(this.btnArtikelLoeschen, this.mArtikelVM, nameof(NcArtikelpflegeVM.DeleteItemCommand));

            // Selected last so the form opens on the basic-data tab; fldBase has no click handler
            // because its bindings are complete at this point.
            this.fldBase.Select();
        }

        /// <summary>
        /// Binds the basic-data tab: each text with the combo of its data source, which locks the
        /// text while it is taken from the standard platform or the master item.
        /// </summary>
        private async Task BasisdatenBindenAsync()
        {
            // Short alias for the basic-data view model, which is also used as source for every
            // nameof below.
            ViewModel.Artikelpflege.Basisdaten.NcBasisdatenArtikelpflegeVM lVM = this.mBasisdatenArtikelpflegeVM;
            // All text fields share this one list of data sources; the unit fields at the end use
            // EinheitenDataSources instead.
            string lQuellen = nameof(lVM.BasisDataSources);

            // Pattern for each field: bind the value first, then its source combo. The combo's
            // last arguments are the items that the chosen source enables or locks.
            await this.BindCheckBoxValueAsync(this.cbPlatformAktiv, lVM, nameof(lVM.PlattformAktiv));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxPlatformActivAktiv, lVM, nameof(lVM.PlattformAktivSource), lVM, lQuellen, this.cbPlatformAktiv.Item);

            await this.BindEditTextValueAsync(this.etxtWebBezeichnung, lVM, nameof(lVM.WebBezeichnung));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxWebBezeichnungSource, lVM, nameof(lVM.WebBezeichnungSource), lVM, lQuellen, this.etxtWebBezeichnung.Item);
            await this.BindEditTextValueAsync(this.etxtWebEan, lVM, nameof(lVM.WebEan));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxEANSource, lVM, nameof(lVM.EANSource), lVM, lQuellen, this.etxtWebEan.Item);
            await this.BindEditTextValueAsync(this.etxtBeschreibungKurz, lVM, nameof(lVM.BeschreibungKurz));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxBeschreibungKurzAktiv, lVM, nameof(lVM.BeschreibungKurzSource), lVM, lQuellen, this.etxtBeschreibungKurz.Item);
            // The HTML button edits the short description; Form_CloseAfter later deletes the
            // directory of description text files and disposes the two watchers kept for them.
            this.BindButtonCommand(this.btnHtmlBeschreibungKurz, lVM, nameof(lVM.HtmlBeschreibungKurzCommand));
            await this.BindEditTextValueAsync(this.etxtBeschreibungLang, lVM, nameof(lVM.BeschreibungLang));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxBeschreibungLangSource, lVM, nameof(lVM.BeschreibungLangSource), lVM, lQuellen, this.etxtBeschreibungLang.Item);
            this.BindButtonCommand(this.btnHtmlBeschreibungLang, lVM, nameof(lVM.HtmlBeschreibungLangCommand));
            await this.BindEditTextValueAsync(this.etxtMetaTitle, lVM, nameof(lVM.MetaTitle));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxMetaTitleAktiv, lVM, nameof(lVM.MetaTitleSource), lVM, lQuellen, this.etxtMetaTitle.Item);
            await this.BindEditTextValueAsync(this.etxtMetaBeschreibung, lVM, nameof(lVM.MetaBeschreibung));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxMetaBeschreibungAktiv, lVM, nameof(lVM.MetaBeschreibungSource), lVM, lQuellen, this.etxtMetaBeschreibung.Item);
            await this.BindEditTextValueAsync(this.etxtKeywords, lVM, nameof(lVM.Keywords));
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxKeywordsAktiv, lVM, nameof(lVM.KeywordsSource), lVM, lQuellen, this.etxtKeywords.Item);

            // The value lists come from the shared static data, while the selected manufacturer,
            // sales unit and unit of measure are stored on the basic-data view model.
            this.BindComboBoxValidValues(this.cbxHersteller, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Hersteller), true);
            await this.BindComboBoxValueAsync(this.cbxHersteller, lVM, nameof(lVM.Hersteller));
            this.BindComboBoxValidValues(this.cbxSalesUnit, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.SalesUnits), true);
            await this.BindComboBoxValueAsync(this.cbxSalesUnit, lVM, nameof(lVM.SalesUnit));
            this.BindComboBoxValidValues(this.cbxUnitOfMeasurement, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.UnitOfMeasurementValues), true);
            await this.BindComboBoxValueAsync(this.cbxUnitOfMeasurement, lVM, nameof(lVM.UnitOfMeasurementValue));
            await this.BindEditTextValueAsync(this.etxtUnitOfMeasurementFactor, lVM, nameof(lVM.UnitOfMeasurementFactor));
            // One source combo governs three items at once, so sales unit, unit of measure and its
            // factor always switch between local and taken-over values together.
            await NcBindingHelper.BindDataSourceAsync(this, this.cbxEinheitenAktiv, lVM, nameof(lVM.EinheitenSource), lVM, nameof(lVM.EinheitenDataSources), this.cbxSalesUnit.Item, this.cbxUnitOfMeasurement.Item, this.etxtUnitOfMeasurementFactor.Item);
        }

        /// <summary>
        /// Runs on each language change. The image and document language columns are created only
        /// when their tab is first opened, hence the null checks. After that they are editable only
        /// while the standard language is selected.
        /// </summary>
        private void mStatischeDatenVM_SpracheGeandertEvent()
        {
            if (mSpalteBilderSprachenbezogen != null)
            {
                mSpalteBilderSprachenbezogen.Editable = this.mArtikelVM.StandardSpracheAusgewaehlt;
            }

            if (mSpalteDokumentSprachenbezogen != null)
            {
                mSpalteDokumentSprachenbezogen.Editable = this.mArtikelVM.StandardSpracheAusgewaehlt;
            }

            if (mSpalteEigenschaftenVariantenRelevant != null)
            {
                // Here "variant relevant" is editable only on the standard platform with the
                // standard language, and only for an article that is not itself a variant. When
                // the Eigenschaften tab builds this column, it also locks the column if the
                // article already has variants. This handler applies the same check.
                if (this.mArtikelVM.StandardPlattformUndSpracheAusgewaehlt == false || this.mArtikelVM.ArtikelIstVariante == true || (this.mArtikelVM.VariantenArtikelpflegeVM != null && this.mArtikelVM.VariantenArtikelpflegeVM.Varianten != null && this.mArtikelVM.VariantenArtikelpflegeVM.Varianten.Count > 0))
                {
                    mSpalteEigenschaftenVariantenRelevant.Editable = false;
                }
                else
                {
                    mSpalteEigenschaftenVariantenRelevant.Editable = true;
                }
            }

            if (mSpalteEigenschaftenAufPlattformSichtbar != null)
            {
                mSpalteEigenschaftenAufPlattformSichtbar.Editable = this.mArtikelVM.StandardSpracheAusgewaehlt;
            }
        }

        /// <summary>
        /// Raised when the category take-over option changes; refreshes the take-over caption on
        /// the Kategorien tab.
        /// </summary>
        private void mStatischeDatenVM_UebernahmeOptionEvent()
        {
            this.KategoreinUebernahmePruefen();
        }

        /// <summary>
        /// CharPressed 13 is the Enter key; every other key returns at once, so typing in the
        /// filter never starts a search on its own.
        /// </summary>
        private void etxtCrossSellingArtikelFilter_KeyDownAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            if (pVal.CharPressed != 13)
            {
                return;
            }

            // Runs the same command that fldCrossSelling_ClickAfter binds to the search button,
            // and only when its CanExecute allows it.
            if (this.mCrossSellingArtikelpflegeVM.SearchCrossSellItemsCommand.CanExecute(null))
            {
                this.mCrossSellingArtikelpflegeVM.SearchCrossSellItemsCommand.Execute(null);
            }
        }
        
        /// <summary>
        /// Cancel closes the form directly through the raw UI API form object.
        /// </summary>
        private void btnAbbrechen_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            this.UIAPIRawForm.Close();
        }

        /// <summary>
        /// Opens a type-specific editor when a property value cell is clicked. Variant attributes
        /// are never edited here. Nothing opens either when the data source is Standardplattform.
        /// </summary>
        private async void EigenschaftWertColumn_CellClickedEvent(NcBaseVM pVM)
        {
            // Variant attribute values are never edited here, and no editor opens while the
            // properties are taken from the standard platform.
            if ((pVM as NcEigenschaftVM).VariantenAttribut == true || mEigenschaftenArtikelpflegeVM.EigenschaftenSource == Framework.Common.Enumerations.NeDataSource.Standardplattform)
            {
                return;
            }
            
            switch ((pVM as NcEigenschaftVM).PropertyTyp)
            {
                case "H":
                    string lWertClear = string.Empty;
                    if ((pVM as NcEigenschaftVM).PropertyValue != null)
                    {
                        lWertClear = (pVM as NcEigenschaftVM).PropertyValue.ToString();
                    }
                    (pVM as NcEigenschaftVM).PropertyValue = "";
                    return;
                case "I":
                    NcEditorV lEditorInt = new NcEditorV(pVM, nameof(NcEigenschaftVM.PropertyValue), typeof(Int32));
                    lEditorInt.Show();
                    return;
                case "D":
                    NcEditorV lEditorDouble = new NcEditorV(pVM, nameof(NcEigenschaftVM.PropertyValue), typeof(double));
                    lEditorDouble.Show();
                    return;
                case "S":
                    NcEditorV lEditorString = new NcEditorV(pVM, nameof(NcEigenschaftVM.PropertyValue), typeof(string));
                    lEditorString.Show();
                    return;
                case "C":
                    // Replaces the shared EigenschaftsWerte with a new collection sorted by Title,
                    // so later users of the list also see it in order; values titled Rot and Blau
                    // come out as Blau, Rot.
                    this.mArtikelVM.StatischeDaten.EigenschaftsWerte = new NcObservableCollection<NcDoNCPROPERTYVALUE>(this.mArtikelVM.StatischeDaten.EigenschaftsWerte.OrderBy(t => t.Title));
                    // Only values of the clicked property are offered (the row selection follows
                    // the click only after this handler).
                    List<object> lPropertyValues = this.mArtikelVM.StatischeDaten.EigenschaftsWerte.Where(e => e != null && e.UPropertyCode == (pVM as NcEigenschaftVM).PropertyCode).Select(e => (object)e).ToList();
                    // Maps a property of the value objects to the caption of its pick-list column.
                    Dictionary<string, string> lPropertyValueColumns = new System.Collections.Generic.Dictionary<string, string>();
                    lPropertyValueColumns.Add("Title", "Name");
                    lPropertyValueColumns.Add("ShortName", "Kürzel");
                    // The pick list receives the filtered values, the column map, and pVM with the
                    // name PropertyValue as the target of the choice.
                    await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcAuswahlListeVM(lPropertyValues, lPropertyValueColumns, pVM, nameof(NcEigenschaftVM.PropertyValue)));

                    break;
            }
        }
        
        private void NcArtikelpflegeV_CloseBefore(SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Enabling and clicking the item code moves focus out of any field still being edited,
            // so that edit reaches the view model before the save. Any failure here is ignored so
            // the close can continue.
            try
            {
                // The header code is disabled in BindControlsAsync, and a disabled item cannot
                // take a click, so it is enabled first.
                this.etxtItmCode.Item.Enabled = true;
                this.etxtItmCode.Item.Click(SAPbouiCOM.BoCellClickType.ct_Regular);
            }
            catch
            {
            }

            // Saves after the focus change, then always lets the close go on.
            this.mArtikelVM.SaveUnsavedData();
            BubbleEvent = true;
        }

        /// <summary>
        /// Opens the master item only when the master code text is non-empty; an article without a
        /// master ignores the link button.
        /// </summary>
        private void lbtnMasterItem_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            if (this.etxtMasterItemCode.Value.Length > 0)
            {
                this.mArtikelVM.OpenMasterItem();
            }
        }

        #region Bilder
       
        /// <summary>
        /// sender carries the image path through its ToString value, and the event args are not
        /// read. The work runs in a Task.Run task, with the form frozen while the preview box is
        /// resized and moved.
        /// </summary>
        private async void mBilderArtikelpflegeVM_PreviewPictureChanged(object sender, EventArgs e)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                // A null sender or a path that does not exist leaves the preview untouched, and
                // the form is never frozen in that case.
                if (sender == null)
                {
                    return;
                }

                try
                {
                    string lBildPfad = sender.ToString();
                    if (!System.IO.File.Exists(lBildPfad))
                    {
                        return;
                    }

                    this.UIAPIRawForm.Freeze(true);
                    // The image is opened only to read its size and is disposed at once, so the
                    // file is not held open afterwards.
                    System.Drawing.Image lImage = System.Drawing.Image.FromFile(lBildPfad);
                    double lBildBreite = lImage.Width;
                    double lBildHoehe = lImage.Height;
                    lImage.Dispose();

                    // Portrait: the width shrinks to 365 divided by height/width, and the height
                    // is left as is; an 800 by 1200 image gives a ratio of 1.5 and a width of 243.
                    if (lBildHoehe > lBildBreite)
                    {
                        double lSkalierung = System.Convert.ToDouble(lBildHoehe / lBildBreite);
                        this.pbxPreviewImage.Item.Width = System.Convert.ToInt32(System.Math.Round(365 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                    }
                    else if (lBildBreite > lBildHoehe)
                    {
                        // Landscape: height is 365 and width is 500, each divided by width/height;
                        // a 1200 by 800 image gives a ratio of 1.5, a height of 243 and a width of
                        // 333.
                        double lSkalierung = System.Convert.ToDouble(lBildBreite / lBildHoehe);
                        this.pbxPreviewImage.Item.Height = System.Convert.ToInt32(System.Math.Round(365 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                        this.pbxPreviewImage.Item.Width = System.Convert.ToInt32(System.Math.Round(500 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                    }
                    else
                    {
                        // A square image gets a 365 by 365 box.
                        this.pbxPreviewImage.Item.Height = 365;
                        this.pbxPreviewImage.Item.Width = 365;
                    }

                    // Centres the box vertically on 317 using integer halving: a height of 243
                    // gives 317 minus 121, so the top is 196.
                    double lPosV = 317 - (this.pbxPreviewImage.Item.Height / 2);
                    this.pbxPreviewImage.Item.Top = System.Convert.ToInt32(System.Math.Round(lPosV, 0, MidpointRounding.AwayFromZero));

                    // Places the preview 36 pixels right of the images grid, the same rule
                    // Form_ResizeAfter uses.
                    this.pbxPreviewImage.Item.Left = this.grdBilder.Item.Width + this.grdBilder.Item.Left + 36;
                }
                catch
                {

                }

                // Reached after the try block whether it succeeded or its exception was swallowed,
                // so the form does not stay frozen after a bad image.
                this.UIAPIRawForm.Freeze(false);
            });
        }

        /// <summary>
        /// Same sizing as the preview, applied to the main picture: a 170 box, a base width of 300
        /// for landscape images, and the picture centred on the point (810, 200).
        /// </summary>
        private async void mBilderArtikelpflegeVM_MainPictureChanged(object sender, EventArgs e)
        {
            await System.Threading.Tasks.Task.Run(() =>
            {
                if (sender == null)
                {
                    return;
                }

                string lBildPfad = sender.ToString();
                if (!System.IO.File.Exists(lBildPfad))
                {
                    return;
                }

                this.UIAPIRawForm.Freeze(false);

                try
                {
                    System.Drawing.Image lImage = System.Drawing.Image.FromFile(lBildPfad);
                    double lBildBreite = lImage.Width;
                    double lBildHoehe = lImage.Height;
                    lImage.Dispose();

                    if (lBildHoehe > lBildBreite)
                    {
                        double lSkalierung = System.Convert.ToDouble(lBildHoehe / lBildBreite);
                        // Portrait example: a 600 by 900 image gives a ratio of 1.5 and a width of
                        // 113.
                        this.pbxMainPicture.Item.Width = System.Convert.ToInt32(System.Math.Round(170 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                    }
                    else if (lBildBreite > lBildHoehe)
                    {
                        double lSkalierung = System.Convert.ToDouble(lBildBreite / lBildHoehe);
                        // Landscape example: a 900 by 600 image gives a height of 113 and a width
                        // of 200.
                        this.pbxMainPicture.Item.Height = System.Convert.ToInt32(System.Math.Round(170 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                        this.pbxMainPicture.Item.Width = System.Convert.ToInt32(System.Math.Round(300 / lSkalierung, 0, MidpointRounding.AwayFromZero));
                    }
                    else
                    {
                        this.pbxMainPicture.Item.Height = 170;
                        this.pbxMainPicture.Item.Width = 170;
                    }

                    // A height of 113 gives 200 minus 56 with integer halving, so the top is 144.
                    double lPosV = 200 - (this.pbxMainPicture.Item.Height / 2);
                    this.pbxMainPicture.Item.Top = System.Convert.ToInt32(System.Math.Round(lPosV, 0, MidpointRounding.AwayFromZero));

                    // A width of 200 gives 810 minus 100, so the left edge is 710 and the picture
                    // stays centred horizontally on 810.
                    double lPosH = 810 - (this.pbxMainPicture.Item.Width / 2);
                    this.pbxMainPicture.Item.Left = System.Convert.ToInt32(System.Math.Round(lPosH, 0, MidpointRounding.AwayFromZero));
                }
                catch
                {

                }

                this.UIAPIRawForm.Freeze(false);
            });
        }

    /// <summary>
    /// Created on the first click on the Bilder tab and kept so the language handler can change its
    /// editability; it is null before that.
    /// </summary>
    private NcGridCheckBoxColumn mSpalteBilderSprachenbezogen;

    #endregion Bilder

    #region Varianten
    /// <summary>
    /// Stops the grid's own double-click handling. A double click on a data row opens the selected
    /// variant, while rows below zero only stop the event.
    /// </summary>
    private void grdVarianten_DoubleClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
    {
      BubbleEvent = false;
      if (pVal.Row > -1)
      {
        mVariantenArtikelpflegeVM.OpenSelectedVariante();
      }
    }

    #endregion Varianten

    #region Preise
    /// <summary>
    /// The Preise tab is bound lazily on its first click, like the other tabs; the flag is set
    /// last, so a failed binding is tried again on the next click.
    /// </summary>
    private async void fldPreise_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mPreiseInitialisiert)
        {
          return;
        }

        // Loads the price rows before the grid is bound, so the grid starts filled.
        this.mPreiseArtikelpflegeVM.ArtikeldatenLaden(true);

        // The customer group is not typed in: a click on its cell opens the picker. The dates are
        // shown only, as the grid hands a date cell over as text.
        List<NcGridBaseColumn> lGridColumns = new List<NcGridBaseColumn>();
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.KundengruppeName), "Kundengruppe", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254));
        // The trailing true marks a column as editable in the grid. The customer group and date
        // columns leave it out, as the note above describes.
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.AbMenge), "AbMenge", SAPbouiCOM.BoFieldsType.ft_Quantity, 10, true));
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.DatumVon), "GueltigVon", SAPbouiCOM.BoFieldsType.ft_Date, 10));
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.DatumBis), "GueltigBis", SAPbouiCOM.BoFieldsType.ft_Date, 10));
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.Preis), "Preis", SAPbouiCOM.BoFieldsType.ft_Price, 10, true));
        lGridColumns.Add(new NcGridEditTextColumn(nameof(NcPreisVM.PseudoPreis), "Streichpreis", SAPbouiCOM.BoFieldsType.ft_Price, 10, true));

        await this.BindGridValuesAsync(this.grdArtikelPreise, this.mPreiseArtikelpflegeVM, nameof(NcPreiseArtikelpflegeVM.Artikelpreise), lGridColumns);
        this.BindGridSelectedRow(this.grdArtikelPreise, this.mPreiseArtikelpflegeVM, nameof(this.mPreiseArtikelpflegeVM.SelectedArtikelpreis));
        // Subscribed after the row binding, so the picker gets the price of the clicked row.
        this.grdArtikelPreise.ClickAfter += this.grdArtikelPreise_ClickAfter;

        this.BindButtonCommand(this.btnPreisHinzu, this.mPreiseArtikelpflegeVM, nameof(this.mPreiseArtikelpflegeVM.AddPriceCommand));
        this.BindButtonCommand(this.btnPreisLoeschen, this.mPreiseArtikelpflegeVM, nameof(this.mPreiseArtikelpflegeVM.RemovePriceCommand));

        // The source combo governs only the price grid; the add and remove buttons are not passed
        // to it.
        await NcBindingHelper.BindDataSourceAsync(this, this.cbxPreiseAktiv, this.mPreiseArtikelpflegeVM, nameof(this.mPreiseArtikelpflegeVM.PreiseSource), this.mPreiseArtikelpflegeVM, nameof(this.mPreiseArtikelpflegeVM.PriceDataSources), this.grdArtikelPreise.Item);
        this.mPreiseInitialisiert = true;
      }
      catch (Exception e)
      {
        // Message and stack trace are shown separated by blank lines. Catching here keeps the
        // exception from leaving this async void handler.
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    /// <summary>
    /// The compared string must match the second argument of the customer group column built in
    /// fldPreise_ClickAfter; renaming only one of them stops the picker from opening.
    /// </summary>
    private async void grdArtikelPreise_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      if (pVal.ColUID == "Kundengruppe")
      {
        await this.mPreiseArtikelpflegeVM.OpenCustomerGroupSelectionAsync();
      }
    }

    #endregion Preise

    #region Dokumente

    /// <summary>
    /// Created on the first click on the Dokumente tab and adjusted by the language handler; it is
    /// null before that.
    /// </summary>
    private NcGridCheckBoxColumn mSpalteDokumentSprachenbezogen;
    /// <summary>
    /// Binds the Bilder tab on its first click. The order matches the other tabs: load the data,
    /// build the columns, bind the grid and its selection, bind the buttons and the source combo,
    /// then set the flag.
    /// </summary>
    private async void fldBilder_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mBilderInitialisiert)
        {
          return;
        }

        this.mBilderArtikelpflegeVM.ArtikeldatenLaden(true);

        NcBildVM lBildVM = new NcBildVM(null, null);

        List<NcGridBaseColumn> lGridColumnsActivities = new List<NcGridBaseColumn>();
        NcGridEditTextColumn lSpalteImages = new NcGridEditTextColumn("Bild", "Bild", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        NcGridEditTextColumn lSpalteImageText = new NcGridEditTextColumn("Beschreibung", "Beschreibung", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, true);
        // The third argument sets whether the column starts editable, so the language column can
        // be edited only if the standard language is selected at binding time. Later language
        // changes are applied by the language handler.
        this.mSpalteBilderSprachenbezogen = new NcGridCheckBoxColumn("Sprachenbezogen", "Sprachenbezogen", mArtikelVM.StandardSpracheAusgewaehlt);
        // The list order, not the creation order, is passed: image, language flag, then
        // description.
        lGridColumnsActivities.Add(lSpalteImages);
        lGridColumnsActivities.Add(mSpalteBilderSprachenbezogen);
        lGridColumnsActivities.Add(lSpalteImageText);

        await this.BindGridValuesAsync(this.grdBilder, this.mBilderArtikelpflegeVM, nameof(NcBilderArtikelpflegeVM.ArtikelBilder), lGridColumnsActivities);
        this.BindGridSelectedRow(this.grdBilder, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.SelectedBild));
        // The preview handler is attached only here, so preview sizing starts with the first
        // opening of this tab.
        this.mBilderArtikelpflegeVM.PreviewPictureChanged += this.mBilderArtikelpflegeVM_PreviewPictureChanged;
        await this.BindPictureBoxValueAsync(this.pbxPreviewImage, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.BildPfad));
        
        this.BindButtonCommand(this.btnBildHinzu, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.AddImageCommand));
        this.BindButtonCommand(this.btnBildLoeschen, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.RemoveImageCommand));
        this.BindButtonCommand(this.btnBilderReihenfolgeErhoehen, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.IncreaseImageOrderCommand));
        this.BindButtonCommand(this.btnBilderReihenfolgeVeringern, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.DecreaseImageOrderCommand));

        // Besides the source list, this call also passes the view model's ImagesCanChange
        // property; the source combo governs the images grid.
        await NcBindingHelper.BindDataSourceAsync(this, this.cbxBilderAktiv, this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.BilderSource), this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.ImageDataSources), this.mBilderArtikelpflegeVM, nameof(this.mBilderArtikelpflegeVM.ImagesCanChange), this.grdBilder.Item);

        this.mBilderInitialisiert = true;
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    /// <summary>
    /// Binds the Dokumente tab on its first click, following the same steps as the Bilder tab.
    /// </summary>
    private async void fldDokumente_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mDokumenteInitialisiert)
        {
          return;
        }

        this.mDokumenteArtikelpflegeVM.ArtikeldatenLaden(true);

        NcDokumentVM lDokumentVM = new NcDokumentVM(null, null);

        List<NcGridBaseColumn> lGridColumnsActivities = new List<NcGridBaseColumn>();
        NcGridEditTextColumn lSpalteFile = new NcGridEditTextColumn("Dokument", "Dokument", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        // Same rule as the image language column: editable at creation only when the standard
        // language is selected.
        this.mSpalteDokumentSprachenbezogen = new NcGridCheckBoxColumn("Sprachenbezogen", "Sprachenbezogen", mArtikelVM.StandardSpracheAusgewaehlt);
        NcGridEditTextColumn lSpalteFileName = new NcGridEditTextColumn("Beschreibung", "Beschreibung", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, true);
        lGridColumnsActivities.Add(lSpalteFile);
        lGridColumnsActivities.Add(mSpalteDokumentSprachenbezogen);
        lGridColumnsActivities.Add(lSpalteFileName);

        await this.BindGridValuesAsync(this.grdDokumente, this.mDokumenteArtikelpflegeVM, nameof(NcDokumenteArtikelpflegeVM.ArtikelDokumente), lGridColumnsActivities);
        this.BindGridSelectedRow(this.grdDokumente, this.mDokumenteArtikelpflegeVM, nameof(mDokumenteArtikelpflegeVM.SelectedDokument));

        this.BindButtonCommand(this.btnDokumentHinzu, this.mDokumenteArtikelpflegeVM, nameof(this.mDokumenteArtikelpflegeVM.AddDocumentCommand));
        this.BindButtonCommand(this.btnDokumentLoeschen, this.mDokumenteArtikelpflegeVM, nameof(this.mDokumenteArtikelpflegeVM.RemoveDocumentCommand));

        // The source combo receives DocumentsCanChange as well and governs the documents grid.
        await NcBindingHelper.BindDataSourceAsync(this, this.cbxDokumenteAktiv, this.mDokumenteArtikelpflegeVM, nameof(this.mDokumenteArtikelpflegeVM.DokumenteSource), this.mDokumenteArtikelpflegeVM, nameof(this.mDokumenteArtikelpflegeVM.DocumentDataSources), this.mDokumenteArtikelpflegeVM, nameof(this.mDokumenteArtikelpflegeVM.DocumentsCanChange), this.grdDokumente.Item);
        this.mDokumenteInitialisiert = true;
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    /// <summary>
    /// Stops the grid's default double click and loads the currently selected document. Unlike the
    /// variants grid, the row number is not checked here.
    /// </summary>
    private void grdDokumente_DoubleClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
    {
      BubbleEvent = false;
      this.mArtikelVM.DokumenteArtikelpflegeVM.DokumentLaden();
    }
    #endregion Dokumente

    #region Kategorien
    /// <summary>
    /// The take-over label and the article categories are refreshed on every click, even after
    /// binding. Only the grid and button binding is done once. Form_ClickAfter also calls this
    /// method on every click on the form while the tab is selected, except on the tab's grids and
    /// buttons.
    /// </summary>
    private async void fldKategorien_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {

      try
      {
        this.KategoreinUebernahmePruefen();
        // Loads with no argument, unlike most tabs, and runs on every click before the once-only
        // binding check.
        this.mKategorienArtikelpflegeVM.ArtikeldatenLaden();

        if (this.mKategorienInitialisiert)
        {
          return;
        }

        // These instances exist only so nameof can name their properties; nameof never reads their
        // values.
        NcKategorieVM lLevelVM = new NcKategorieVM((NcDoNCCATEGORY)null);
        NcArtikelKategorieVM lZugeordneteKategorieVM = new NcArtikelKategorieVM(null, null, null);

        List<NcGridBaseColumn> lGridColumnsActivities = new List<NcGridBaseColumn>();
        // The category tree shows the short breadcrumb, while the assignment grid below shows the
        // full BreadCrumb.
        NcGridEditTextColumn lSpalteLevelName = new NcGridEditTextColumn("BreadCrumbKurz", "Name", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        lGridColumnsActivities.Add(lSpalteLevelName);

        await this.BindGridValuesAsync(this.grdKategorieBaum, this.mKategorienArtikelpflegeVM, nameof(NcKategorienArtikelpflegeVM.Kategorien), lGridColumnsActivities);
        this.BindGridSelectedRow(this.grdKategorieBaum, this.mKategorienArtikelpflegeVM, nameof(this.mKategorienArtikelpflegeVM.SelectedKategorie));


        List<NcGridBaseColumn> lGridColumnsArtikelKategorien = new List<NcGridBaseColumn>();
        // The assignment grid takes its ID name from the article category view model and its
        // breadcrumb name from the category view model.
        NcGridEditTextColumn lSpalteID = new NcGridEditTextColumn(nameof(lZugeordneteKategorieVM.KategorieID), "ID", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        NcGridEditTextColumn lSpalteName = new NcGridEditTextColumn(nameof(lLevelVM.BreadCrumb), "Kategorie", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        lGridColumnsArtikelKategorien.Add(lSpalteID);
        lGridColumnsArtikelKategorien.Add(lSpalteName);

        await this.BindGridValuesAsync(this.grdKategorieZuordnung, this.mKategorienArtikelpflegeVM, nameof(NcKategorienArtikelpflegeVM.ZugeordneteArtikelKategorien), lGridColumnsArtikelKategorien);
        this.BindGridSelectedRow(this.grdKategorieZuordnung, this.mKategorienArtikelpflegeVM, nameof(this.mKategorienArtikelpflegeVM.SelectedZugeordneteArtikelKategorien));


        this.BindButtonCommand(this.btnKategorieZuordnen, this.mKategorienArtikelpflegeVM, nameof(this.mKategorienArtikelpflegeVM.AddKategorieCommand));
        this.BindButtonCommand(this.btnKategorieZuordnungLoeschen, this.mKategorienArtikelpflegeVM, nameof(this.mKategorienArtikelpflegeVM.RemoveKategorieCommand));

        // After the flag is set, later clicks only run the caption check and the reload at the
        // top; the caption is checked once more now that binding is done.
        this.mKategorienInitialisiert = true;
        this.KategoreinUebernahmePruefen();
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    /// <summary>
    /// Sets or clears the "taken over from platform" caption. The event that calls this can fire
    /// after the form has closed, and the visibility check prevents the form from being touched then.
    /// </summary>
    private void KategoreinUebernahmePruefen()
    {
      try
      {
        if (!this.UIAPIRawForm.Visible)
        {
          return;
        }

        if (this.mStatischeDatenVM.KategorienUebernahmeAktiv == true)
        {
          // The caption is written only when it differs. This avoids an extra UI API call each time
          // a form click refreshes the Kategorien tab.
          if (this.StaticText10.Caption != "Übernommen aus der Plattform: " + this.mStatischeDatenVM.KategorienUebernahmeSelektiertePlattform.Name)
          {
            // If no platform is selected, reading Name throws, and the catch below leaves the
            // caption as it was.
            this.StaticText10.Caption = "Übernommen aus der Plattform: " + this.mStatischeDatenVM.KategorienUebernahmeSelektiertePlattform.Name;
          }
        }
        else
        {
          this.StaticText10.Caption = "";
        }
      }
      catch (Exception)
      {

      }
    }

    #endregion Kategorien

    #region CrossSelling
    /// <summary>
    /// Binds both cross-selling grids on the first click. Form_ResizeAfter lays them out with the
    /// search results on the left and the assigned items on the right.
    /// </summary>
    private async void fldCrossSelling_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mCrossSellingInitialisiert)
        {
          return;
        }

        this.mCrossSellingArtikelpflegeVM.ArtikeldatenLaden(true);

        // Both instances only supply property names through nameof.
        NcDoOITM lCrossItem = new NcDoOITM();
        NcArtikelCrossVM lArtikelCrossVM = new NcArtikelCrossVM(null, null);

        List<NcGridBaseColumn> lGridColumnsCrossItem = new List<NcGridBaseColumn>();
        NcGridEditTextColumn lSpalteArtikelNr = new NcGridEditTextColumn(nameof(lCrossItem.ItemCode), "Artikelnummer", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        NcGridEditTextColumn lSpalteArtikelName = new NcGridEditTextColumn(nameof(lCrossItem.ItemName), "Name", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);

        lGridColumnsCrossItem.Add(lSpalteArtikelNr);
        lGridColumnsCrossItem.Add(lSpalteArtikelName);

        await this.BindGridValuesAsync(this.grdCrossSellingArtikel, this.mCrossSellingArtikelpflegeVM, nameof(NcCrossSellingArtikelpflegeVM.ArtikelListe), lGridColumnsCrossItem);
        this.BindGridSelectedRow(this.grdCrossSellingArtikel, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.SelectedArtikel));

        this.BindButtonCommand(this.btnCrossSellingArtikelSuchen, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.SearchCrossSellItemsCommand));
        // The filter text is bound only here. The Enter handler is attached in
        // OnInitializeComponent, so before this tab is opened a key press runs the search command
        // without this binding.
        await this.BindEditTextValueAsync(this.etxtCrossSellingArtikelFilter, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.ArtikelSuchFilter));

        List<NcGridBaseColumn> lGridColumnsArtikelCrossSelling = new List<NcGridBaseColumn>();
        NcGridEditTextColumn lSpalteArtikelNr2 = new NcGridEditTextColumn(nameof(NcArtikelCrossVM.Artikelnummer), "Artikelnummer", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, false, "4");
        // The type column is a combo filled from the shared CrossSellingTypen list.
        NcGridComboBoxColumn lSpalteCrossSellingTyp = new NcGridComboBoxColumn(nameof(lArtikelCrossVM.CrossSellingType), "CrossSelling Typ", this.mStatischeDatenVM, nameof(NcStatischeDatenVM.CrossSellingTypen), true);

        lGridColumnsArtikelCrossSelling.Add(lSpalteArtikelNr2);
        lGridColumnsArtikelCrossSelling.Add(lSpalteCrossSellingTyp);

        await this.BindGridValuesAsync(this.grdCrossSellingZuordnung, this.mCrossSellingArtikelpflegeVM, nameof(NcCrossSellingArtikelpflegeVM.CrossSellingArtikel), lGridColumnsArtikelCrossSelling);
        this.BindGridSelectedRow(this.grdCrossSellingZuordnung, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.SelectedCrossItem));

        this.BindButtonCommand(this.btnCrossSellingArtikelHinzufuegen, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.AddCrossSellItemCommand));
        this.BindButtonCommand(this.btnCrossSellingArtikelLoeschen, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.RemoveCrossSellItemCommand));

        // One source combo governs both grids and the filter text together.
        await NcBindingHelper.BindDataSourceAsync(this, this.cbxCrossSellingAktiv, this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.CrossSellingSource), this.mCrossSellingArtikelpflegeVM, nameof(this.mCrossSellingArtikelpflegeVM.CrossSellingDataSources), this.grdCrossSellingZuordnung.Item, this.grdCrossSellingArtikel.Item, this.etxtCrossSellingArtikelFilter.Item);
        this.mCrossSellingInitialisiert = true;
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }
    #endregion CrossSelling

    #region Varianten
    /// <summary>
    /// Binds the Varianten tab on its first click. Unlike the other lazily bound tabs, it has no
    /// source combo.
    /// </summary>
    private async void fldVarianten_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mVariantenInitialisiert)
        {
          return;
        }

        // Loaded without the true argument that most other tabs pass.
        this.mVariantenArtikelpflegeVM.ArtikeldatenLaden();

        // Only supplies the names of the stock columns through nameof.
        NcVarianteVM lVarianteVM = new NcVarianteVM(null, null);

        List<NcGridBaseColumn> lGridColumns = new List<NcGridBaseColumn>();
        // The five columns pass no editable flag; stock, reserved and ordered use the quantity
        // field type.
        NcGridEditTextColumn SpalteItemCode = new NcGridEditTextColumn("Artikelnummer", "Artikelnummer", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, false, "4");
        NcGridEditTextColumn SpalteItemName = new NcGridEditTextColumn("Artikelname", "Artikelname", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        NcGridEditTextColumn SpalteBestand = new NcGridEditTextColumn(nameof(lVarianteVM.OnHand), "Bestand", SAPbouiCOM.BoFieldsType.ft_Quantity, 10);
        NcGridEditTextColumn SpalteReserviert = new NcGridEditTextColumn(nameof(lVarianteVM.IsCommited), "Reserviert", SAPbouiCOM.BoFieldsType.ft_Quantity, 10);
        NcGridEditTextColumn SpalteBestellt = new NcGridEditTextColumn(nameof(lVarianteVM.OnOrder), "Bestellt", SAPbouiCOM.BoFieldsType.ft_Quantity, 10);

        lGridColumns.Add(SpalteItemCode);
        lGridColumns.Add(SpalteItemName);
        lGridColumns.Add(SpalteBestand);
        lGridColumns.Add(SpalteReserviert);
        lGridColumns.Add(SpalteBestellt);

        await this.BindGridValuesAsync(this.grdVarianten, this.mVariantenArtikelpflegeVM, nameof(NcVariantenArtikelpflegeVM.Varianten), lGridColumns);
        this.BindGridSelectedRow(this.grdVarianten, this.mVariantenArtikelpflegeVM, nameof(this.mVariantenArtikelpflegeVM.SelectedVariante));

        this.BindButtonCommand(this.btnVariantenWizard, this.mVariantenArtikelpflegeVM, nameof(this.mVariantenArtikelpflegeVM.VariantenWizardCommand));
        this.BindButtonCommand(this.btnAddVariant, this.mVariantenArtikelpflegeVM, nameof(this.mVariantenArtikelpflegeVM.VarianteAddCommand));
        this.BindButtonCommand(this.btnDeleteVariant, this.mVariantenArtikelpflegeVM, nameof(this.mVariantenArtikelpflegeVM.VarianteDeleteCommand));

        this.mVariantenInitialisiert = true;
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    #endregion Varianten

    #region Eigenschaften
    /// <summary>
    /// Created by the Eigenschaften tab and adjusted by the language handler; it is null until the
    /// tab is first opened.
    /// </summary>
    private NcGridCheckBoxColumn mSpalteEigenschaftenVariantenRelevant;
    private NcGridCheckBoxColumn mSpalteEigenschaftenAufPlattformSichtbar;

    /// <summary>
    /// Binds the Eigenschaften tab on its first click, including the grid, the combo for adding a
    /// property and its buttons.
    /// </summary>
    private async void fldEigenschaften_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      try
      {
        if (this.mEigenschaftenInitialisiert)
        {
          return;
        }

        this.mEigenschaftenArtikelpflegeVM.ArtikeldatenLaden(true);

        NcEigenschaftVM lEigenschaftVM = new NcEigenschaftVM(null, null, null, null);

        List<NcGridBaseColumn> lGridColumns = new List<NcGridBaseColumn>();
        NcGridEditTextColumn lSpaltePropertyName = new NcGridEditTextColumn(nameof(NcEigenschaftVM.PropertyName), "Eigenschaft", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
        NcGridEditTextColumn lSpaltePropertyWert = new NcGridEditTextColumn(nameof(NcEigenschaftVM.PropertyValue), "Wert", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, true);

        // Clicks on value cells go to EigenschaftWertColumn_CellClickedEvent, which picks the
        // editor from the property type.
        lSpaltePropertyWert.CellClickedEvent += this.EigenschaftWertColumn_CellClickedEvent;

        // Variant relevance starts editable only on the standard platform and language, for an
        // article that is not a variant and has no variants. For example, a non-variant master
        // with two variants meets the third clause, so the column is created read-only.
        if (this.mArtikelVM.StandardPlattformUndSpracheAusgewaehlt == false || this.mArtikelVM.ArtikelIstVariante == true || (this.mArtikelVM.ArtikelIstVariante == false && this.mArtikelVM.VariantenArtikelpflegeVM != null && this.mArtikelVM.VariantenArtikelpflegeVM.Varianten != null && this.mArtikelVM.VariantenArtikelpflegeVM.Varianten.Count > 0))
        {
          mSpalteEigenschaftenVariantenRelevant = new NcGridCheckBoxColumn(nameof(NcEigenschaftVM.VariantenAttribut), "Variantenrelevant", false);
        }
        else
        {
          mSpalteEigenschaftenVariantenRelevant = new NcGridCheckBoxColumn(nameof(NcEigenschaftVM.VariantenAttribut), "Variantenrelevant", true);
        }

        lGridColumns.Add(lSpaltePropertyName);
        lGridColumns.Add(lSpaltePropertyWert);
        lGridColumns.Add(mSpalteEigenschaftenVariantenRelevant);


        await this.BindGridValuesAsync(this.grdEigenschaften, this.mEigenschaftenArtikelpflegeVM, nameof(NcEigenschaftenArtikelpflegeVM.ArtikelEigenschaften), lGridColumns);
        this.BindGridSelectedRow(this.grdEigenschaften, this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.SelectedEigenschaft));

        // The combo for adding a property is filled from static data, and its selection is stored
        // in SelektierteNeueEigenschaft on the properties view model.
        this.BindComboBoxValidValues(this.cbxEigenschaften, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Eigenschaften));
        await this.BindComboBoxValueAsync(this.cbxEigenschaften, this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.SelektierteNeueEigenschaft));

        this.BindButtonCommand(this.btnEigenschaftHinzu, this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.EigenschaftHinzufuegenCommand));
        this.BindButtonCommand(this.btnEigenschaftLoeschen, this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.EigenschaftEntfernenCommand));
        // The source combo governs both the properties grid and the combo for adding a property.
        await NcBindingHelper.BindDataSourceAsync(this, this.cbxEigenschaftenAktiv, this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.EigenschaftenSource), this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.PropertyDataSources), this.mEigenschaftenArtikelpflegeVM, nameof(this.mEigenschaftenArtikelpflegeVM.PropertiesCanChange), this.grdEigenschaften.Item, this.cbxEigenschaften.Item);

        this.mEigenschaftenInitialisiert = true;
      }
      catch (Exception e)
      {
        NcEnvironment.MessageBox($"{e.Message}{System.Environment.NewLine}{System.Environment.NewLine}{System.Environment.NewLine}{e.StackTrace}", NeMessageBoxType.OkTicket);
      }
    }

    #endregion Eigenschaften
    /// <summary>
    /// Has no flag, so every click on this tab binds the lock-type combo and the customer group
    /// grid again.
    /// </summary>
    private async void fldArtikelSperre_ClickAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      this.BindComboBoxValidValues(this.cbxSperrListeType, this.mStatischeDatenVM, nameof(NcStatischeDatenVM.Locktypes));
      await this.BindComboBoxValueAsync(this.cbxSperrListeType, this.mArtikelVM, nameof(NcArtikelpflegeVM.ItemLockListType));

      // Only supplies the property names GroupName and IsChecked through nameof.
      NcKundegruppeVM lKundengruppeVM = new NcKundegruppeVM(0, null, false);

      List<NcGridBaseColumn> lGridColumns = new List<NcGridBaseColumn>();
      NcGridEditTextColumn SpalteGroupName = new NcGridEditTextColumn(nameof(lKundengruppeVM.GroupName), "Kundengruppe", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
      // The check box column passes true for its third argument, while the group name column
      // passes no editable flag.
      NcGridCheckBoxColumn SpalteIsChecked = new NcGridCheckBoxColumn(nameof(lKundengruppeVM.IsChecked), "Checked", true);

      lGridColumns.Add(SpalteGroupName);
      lGridColumns.Add(SpalteIsChecked);

      await this.BindGridValuesAsync(this.grdKundengruppen, this.mArtikelSperreVM, nameof(NcArtikelSperreVM.Kundengruppen), lGridColumns);
    }

    private void OnCustomInitialize()
    {
    }

    /// <summary>
    /// Registers the form-level handlers: resize lays out the split tabs, close cleans up the
    /// description files, and click refreshes the Kategorien tab.
    /// </summary>
    public override void OnInitializeFormEvents()
    {
      this.ResizeAfter += this.Form_ResizeAfter;
      this.CloseAfter += this.Form_CloseAfter;
      this.ClickAfter += this.Form_ClickAfter;
    }

    /// <summary>
    /// Splits the category, cross-selling and image tabs into two halves that follow the form
    /// width.
    /// </summary>
    private void Form_ResizeAfter(SAPbouiCOM.SBOItemEventArg pVal)
    {
      // Integer division: a form 1000 wide gives 500 minus 45, so the half width is 455.
      int lHalbeBreite = this.UIAPIRawForm.Width / 2 - 45;

      // With a half width of 455, the tree becomes 355 wide and the assignment grid 510. The
      // assignment grid starts 60 pixels right of the tree, and the buttons sit 5 pixels right of
      // the tree, inside that gap.
      this.grdKategorieBaum.Item.Width = lHalbeBreite - 100;
      this.grdKategorieZuordnung.Item.Width = lHalbeBreite + 55;
      this.grdKategorieZuordnung.Item.Left = this.grdKategorieBaum.Item.Width + this.grdKategorieBaum.Item.Left + 60;
      this.btnKategorieZuordnen.Item.Left = this.grdKategorieBaum.Item.Width + this.grdKategorieBaum.Item.Left + 5;
      this.btnKategorieZuordnungLoeschen.Item.Left = this.grdKategorieBaum.Item.Width + this.grdKategorieBaum.Item.Left + 5;

      // With a half width of 455, the search list is 455 wide and the assigned grid 408, with the
      // buttons again placed in the 60-pixel gap.
      this.grdCrossSellingArtikel.Item.Width = lHalbeBreite;
      this.grdCrossSellingZuordnung.Item.Width = lHalbeBreite - 47;
      this.grdCrossSellingZuordnung.Item.Left = this.grdCrossSellingArtikel.Item.Width + this.grdCrossSellingArtikel.Item.Left + 60;
      this.btnCrossSellingArtikelHinzufuegen.Item.Left = this.grdCrossSellingArtikel.Item.Width + this.grdCrossSellingArtikel.Item.Left + 5;
      this.btnCrossSellingArtikelLoeschen.Item.Left = this.grdCrossSellingArtikel.Item.Width + this.grdCrossSellingArtikel.Item.Left + 5;

      this.grdBilder.Item.Width = lHalbeBreite;
      // Resets the preview width to 375 on each resize, replacing the width set by the preview
      // handler until the next preview change. Its left edge follows the grid by the same 36
      // pixels.
      this.pbxPreviewImage.Item.Width = 375;
      this.pbxPreviewImage.Item.Left = this.grdBilder.Item.Width + this.grdBilder.Item.Left + 36;
      this.btnBilderReihenfolgeErhoehen.Item.Left = this.grdBilder.Item.Width + this.grdBilder.Item.Left + 5;
      this.btnBilderReihenfolgeVeringern.Item.Left = this.grdBilder.Item.Width + this.grdBilder.Item.Left + 5;
    }

    /// <summary>
    /// After the form has closed, deletes the directory of description text files held by the
    /// basic-data view model and disposes whichever of the two watchers exists.
    /// </summary>
    private void Form_CloseAfter(SAPbouiCOM.SBOItemEventArg pVal)
    {
      NcHtmlEditorHelper.DeleteTextFileDirectory(this.mBasisdatenArtikelpflegeVM.mDescriptionDirectoryPfad);
      this.mBasisdatenArtikelpflegeVM.WatcherKurz?.Dispose();
      this.mBasisdatenArtikelpflegeVM.WatcherLang?.Dispose();
    }

    /// <summary>
    /// Runs after the user picks a language; the value binding has already been set up.
    /// </summary>
    private void cbxSprache_ComboSelectAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
    {
      this.TabSprung();
    }

    /// <summary>
    /// Leaves tabs that cannot be used in the selected language. Kategorien goes to Bilder, Preise
    /// goes to the basic data, and CrossSelling goes to Eigenschaften. None of the target tabs is
    /// checked later, so at most one jump happens per call.
    /// </summary>
    private void TabSprung()
    {
      if (this.fldKategorien.Selected)
      {
        // Categories are also left in the standard language when the view model reports that they
        // cannot change.
        if (!this.mArtikelVM.StandardSpracheAusgewaehlt || !this.mKategorienArtikelpflegeVM.CategoriesCanChange)
        {
          this.fldBilder.Select();
        }
      }

      if (this.fldPreise.Selected && !this.mArtikelVM.StandardSpracheAusgewaehlt)
      {
        this.fldBase.Select();
      }

      if (this.fldCrossSelling.Selected && !this.mArtikelVM.StandardSpracheAusgewaehlt)
      {
        this.fldEigenschaften.Select();
      }
    }

    /// <summary>
    /// A click on the form while the categories tab is showing runs that tab's refresh again.
    /// That refresh reloads the categories and updates the take-over label each time.
    /// Clicks on the tab's grids and buttons are left out: the refresh clears the selections they
    /// work with.
    /// </summary>
    private void Form_ClickAfter(SAPbouiCOM.SBOItemEventArg pVal)
    {
      // The four items whose clicks must not trigger the refresh; their UIDs are read on each
      // click.
      string[] lKategorieItems = { this.grdKategorieBaum.Item.UniqueID, this.grdKategorieZuordnung.Item.UniqueID, this.btnKategorieZuordnen.Item.UniqueID, this.btnKategorieZuordnungLoeschen.Item.UniqueID };
      if (this.fldKategorien.Selected && !lKategorieItems.Contains(pVal.ItemUID))
      {
        // Called directly with null arguments, which that handler does not read. Once the tab is
        // bound it reaches no await, so the refresh finishes before this call returns.
        this.fldKategorien_ClickAfter(null, null);
      }
    }
  }
}
