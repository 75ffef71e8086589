/*
 * Drives a SAP Business One settings form with eight folder tabs, each backed by its own view
 * model taken from one aggregate NcEinstellungenVM. OnInitializeComponent fetches the controls
 * from the .b1f layout. BindControlsAsync then binds the form-wide freeze flags and the platform
 * and language combos at the top, and initialises only the tab named by SelektierterTab. Every
 * other tab is bound lazily on its first folder click, guarded by one flag per tab. A shared
 * PropertyChanged handler switches save-button captions and enabled states as grid selections
 * change, while the category takeover controls follow a view model event and form clicks.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using SAPbobsCOM;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen
{
    /// <summary>
    /// Links the class to a form type ID and to the .b1f layout whose item IDs
    /// OnInitializeComponent looks up by string; renaming an item in the layout requires the
    /// matching GetItem string to change as well.
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcEinheitenV", "View/Einstellungen/NcEinstellungenV.b1f")]
    internal class NcEinstellungenV : NcUserFormBase
    {
        /// <summary>
        /// One flag per tab, set near the end of that tab's initialisation. While a flag is false,
        /// the next folder click runs the whole binding sequence for that tab. Once it is true, the
        /// initialiser returns at its first line, so a tab's bindings and its PropertyChanged
        /// subscription are normally made once per form instance. If a binding throws before the
        /// flag is set, the flag stays false and the next click starts that tab's sequence again
        /// from the top.
        /// </summary>
        private bool mAllgemeinInitialisiert;
        private bool mSalesUnitsInitialized;
        private bool mHerstellerInitialisiert;
        private bool mPlattformenInitialisiert;
        private bool mEigenschaftenInitialisiert;
        private bool mSprachenInitialisiert;
        private bool mKategorienInitialisiert;
        private bool mUnitsOfMeasurementInitialized;

        /// <summary>
        /// Item wrappers fetched by ID in OnInitializeComponent; they are null until that method
        /// has run, so no binding, caption method or handler may touch them earlier.
        /// </summary>
        private StaticText lbSprache;
        private ComboBox cbxSprache;
        private ComboBox cbxPlattform;
        private StaticText lbPlattform;
        private Button btnSchliessen;
        private Folder fldAllgemein;
        private Button btnAllgemeinVariantenartikelInitialisierung;
        private StaticText lbAllgemeinArtikelInitialisierung;
        private Button btnAllgemeinHauptartikelInitialisierung;
        private StaticText lbAllgemeinMigration;
        private Button btnAllgemeinMigrate;
        private Button btnAllgemeinGenerateMaster;
        private Button btnServiceMode;
        private StaticText lbEinheitenEinheiten;
        private Folder fldSalesUnit;
        private Grid grdSalesUnit;
        private Button btnSaveSalesUnit;
        private Button btnCancelSalesUnit;
        private StaticText lbSalesUnitName;
        private EditText etxtSalesUnitName;
        private StaticText lbSalesUnitShortName;
        private EditText etxtSalesUnitShortName;
        private Button btnNewSalesUnit;
        private Button btnDeleteSalesUnit;
        private Folder fldUnitOfMeasurement;
        private StaticText lbUnitsOfMeasurement;
        private Grid grdUnitsOfMeasurement;
        private Button btnSaveUnitOfMeasurement;
        private Button btnCancelUnitOfMeasurement;
        private StaticText lbUnitOfMeasurementName;
        private EditText etxtUnitOfMeasurementName;
        private StaticText lbUnitOfMeasurementShortName;
        private EditText etxtUnitOfMeasurementShortName;
        private Button btnNewUnitOfMeasurement;
        private Button btnRemoveUnitOfMeasurement;
        private Grid grdUnitOfMeasurementValues;
        private StaticText lbUnitOfMeasurementFactor;
        private EditText etxtUnitOfMeasurementFactor;
        private Button btnSaveUnitOfMeasurementValue;
        private Button btnCancelUnitOfMeasurementValue;
        private Button btnNewUnitOfMeasurementValue;
        private Button btnRemoveUnitOfMeasurementValue;
        private StaticText lbHerstellerHersteller;
        private Folder fldHersteller;
        private Grid grdHersteller;
        private StaticText lbHerstellerName;
        private EditText etxtHerstellerName;
        private Button btnHerstellerSpeichern;
        private Button btnHerstellerAbbrechen;
        private Button btnHerstellerNeu;
        private Button btnHerstellerLoeschen;
        private Button btnHerstellerStandard;
        private StaticText lbPlattformenPlattformen;
        private Folder fldPlattfomen;
        private Grid grdPlattformen;
        private StaticText lbPlattformName;
        private EditText etxtPlattformName;
        private Button btnPlattformSpeichern;
        private Button btnPlattformAbbrechen;
        private Button btnPlattformNeu;
        private Button btnPlattformLoeschen;
        private Folder fldEigenschaften;
        private Grid grdEigenschaften;
        private Grid grdEigenschaftsWerte;
        private Button btnEigenschaftSpeichern;
        private Button btnEigenschaftAbbrechen;
        private StaticText lbEigenschaftenName;
        private EditText etxtEigenschaftenName;
        private StaticText lbEigenschaftenTyp;
        private Button btnEigenschaftNeu;
        private Button btnEigenschaftLoeschen;
        private StaticText lbEigenschaftsWerteName;
        private EditText etxtEigenschaftsWerteName;
        private StaticText lbEigenschaftsWerteKuerzel;
        private EditText etxtEigenschaftsWerteKuerzel;
        private ComboBox cbxEigenschaftenTyp;
        private Button btnEigenschaftsWertSpeichern;
        private Button btnEigenschaftsWertAbbrechen;
        private Button btnEigenschaftsWertNeu;
        private Button btnEigenschaftsWertLoeschen;
        private StaticText lbEigenschaftsWerte;
        private StaticText lbEigenschaftenEigenschaften;
        private Button btnEigenschaftsWertReihenfolgeVeringern;
        private Button btnEigenschaftsWertReihenfolgeErhoehen;
        private StaticText lbSprachenSprachen;
        private Folder fldSprachen;
        private Grid grdSprachen;
        private Button btnSprachenSpeichern;
        private Button btnSprachenAbbrechen;
        private StaticText lbSprachenSprache;
        private Button btnSprachenNeu;
        private Button btnSprachenLoeschen;
        private ComboBox cbxSprachenSprache;
        private Folder fldKategorien;
        private Grid grdKategorien;
        private StaticText lbKategorien;
        private StaticText lbKategorienName;
        private EditText etxtKategorienName;
        private StaticText lbKategorienBeschreibung;
        private EditText etxtKategorienBeschreibung;
        private StaticText lbKategorienMetaTitel;
        private EditText etxtKategorienMetaTitel;
        private StaticText lbKategorienMetaBeschreibung;
        private EditText etxtKategorienMetaBeschreibung;
        private StaticText lbKategorienKeywords;
        private EditText etxtKategorienKeywords;
        private Button btnKategorienSpeichern;
        private Button btnKategorienAbbrechen;
        private Button btnKategorienNeuUntergeordneteEbene;
        private Button btnKategorienLoeschen;
        private Button btnKategorienNeuGleicheEbene;
        private Button btnOk;
        private ComboBox cbxPlatformTyp;
        private Button btnSalesUnitDefault;
        private Button btnAttributeTypeWechseln;
        private CheckBox cbUebernahmeAktivieren;
        private ComboBox cbxUebernahmePlattformen;
        private StaticText stUebernahmePlattform;
        private Button btnKategorienUebernahmeAktualisieren;

        /// <summary>
        /// The constructor fills these from the aggregate. StatischeDatenVM supplies the rows of
        /// several first-level grids, the valid values of most combos and the current platform and
        /// language. Each tab view model holds that tab's selection, edit fields and commands.
        /// </summary>
        public NcEinstellungenVM EinstellungenVM { get; set; }
        public NcAllgemeineEinstellungenVM AllgemeineEinstellungenVM { get; set; }
        public NcSalesUnitSettingsVM SalesUnitSettingsVM { get; set; }
        public NcHerstellerEinstellungenVM HerstellerEinstellungenVM { get; set; }
        public NcPlattformenEinstellungenVM PlattformenEinstellungenVM { get; set; }
        public NcEigenschaftenEinstellungenVM EigenschaftenEinstellungenVM { get; set; }
        public NcSprachenEinstellungenVM SprachenEinstellungenVM { get; set; }
        public NcKategorienEinstellungenVM KategorienEinstellungenVM { get; set; }
        public NcStatischeDatenVM StatischeDatenVM { get; set; }
        public NcUnitOfMeasurementSettingsVM UnitOfMeasurementSettingsVM { get; set; }

        public NcEinstellungenV(NcEinstellungenVM pEinstellungenVM)
        {
            // The sub-view-models are copied out of the aggregate once; the tab bindings and
            // handlers use these copies, while the takeover check and Form_ClickAfter also read
            // the static data through EinstellungenVM.StatischeDatenVM.
            EinstellungenVM = pEinstellungenVM;
            AllgemeineEinstellungenVM = pEinstellungenVM.AllgemeineEinstellungenVM;
            SalesUnitSettingsVM = pEinstellungenVM.SalesUnitSettingsVM;
            HerstellerEinstellungenVM = pEinstellungenVM.HerstellerEinstellungenVM;
            PlattformenEinstellungenVM = pEinstellungenVM.PlattformenEinstellungenVM;
            EigenschaftenEinstellungenVM = pEinstellungenVM.EigenschaftenEinstellungenVM;
            SprachenEinstellungenVM = pEinstellungenVM.SprachenEinstellungenVM;
            KategorienEinstellungenVM = pEinstellungenVM.KategorienEinstellungenVM;
            StatischeDatenVM = pEinstellungenVM.StatischeDatenVM;
            UnitOfMeasurementSettingsVM = pEinstellungenVM.UnitOfMeasurementSettingsVM;

            // Subscribed for the life of the form, so that every raise of the category view
            // model's event re-evaluates the takeover controls. The aggregate must already carry a
            // category view model, because it is dereferenced here.
            KategorienEinstellungenVM.UebernahmeOptionEvent += KategorienEinstellungenVM_UebernahmeOptionEvent;
        }

        /// <summary>
        /// Only forwards to KategorienUebernahemPruefen, which returns at once while the form is
        /// not visible, so the event is harmless before the form is shown.
        /// </summary>
        private void KategorienEinstellungenVM_UebernahmeOptionEvent()
        {
            KategorienUebernahemPruefen();
        }

        #region Initializierung

        #region Allgemein

        /// <summary>
        /// Synchronous, unlike the other tab initialisers, because the general tab binds only
        /// command buttons. There is no grid, edit field or PropertyChanged subscription, and
        /// therefore no caption logic.
        /// </summary>
        private void AllgemeinTabSelektiert()
        {
            if (mAllgemeinInitialisiert) return;

            BindButtonCommand(btnAllgemeinHauptartikelInitialisierung, AllgemeineEinstellungenVM, nameof(NcAllgemeineEinstellungenVM.HauptartikelInitialisierungCommand));
            BindButtonCommand(btnAllgemeinVariantenartikelInitialisierung, AllgemeineEinstellungenVM, nameof(NcAllgemeineEinstellungenVM.VariantenartikelInitialisierungCommand));
            BindButtonCommand(btnAllgemeinMigrate, AllgemeineEinstellungenVM, nameof(NcAllgemeineEinstellungenVM.MigrationWizardCommand));
            BindButtonCommand(btnAllgemeinGenerateMaster, AllgemeineEinstellungenVM, nameof(NcAllgemeineEinstellungenVM.GenerateMasterCommand));
            BindButtonCommand(btnServiceMode, AllgemeineEinstellungenVM, nameof(NcAllgemeineEinstellungenVM.OpenServiceModeCommand));

            mAllgemeinInitialisiert = true;
            // Selecting the folder brings its pane forward, which matters when the tab is opened
            // from BindControlsAsync rather than by a user click on the folder.
            fldAllgemein.Select();
        }

        #endregion

        #region Verkaufseinheiten

        /// <summary>
        /// Rows of the sales unit grid come from the shared StatischeDatenVM.SalesUnits, while the
        /// selected row, the two edit fields and the five command buttons are bound to
        /// SalesUnitSettingsVM.
        /// </summary>
        private async Task SalesUnitTabSelected()
        {
            if (mSalesUnitsInitialized) return;

            new NcDoNCSALESUNIT();

            // Each column pairs a property name of the row type with a German header; nameof keeps
            // the bound name in step if the row type's member is renamed.
            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();
            var columnName = new NcGridEditTextColumn(nameof(NcDoNCSALESUNIT.StandardName), "Name");
            var columnShortName = new NcGridEditTextColumn(nameof(NcDoNCSALESUNIT.StandardShortName), "Kürzel");
            var columnTranslatedName = new NcGridEditTextColumn(nameof(NcDoNCSALESUNIT.TranslatedName), "Name (Übersetzung)");
            var columnTranslatedShortName = new NcGridEditTextColumn(nameof(NcDoNCSALESUNIT.TranslatedShortName), "Kürzel (Übersetzung)");
            // The default flag is the only checkbox column here; the four name columns are text
            // columns.
            var columnDefault = new NcGridCheckBoxColumn(nameof(NcDoNCSALESUNIT.Default), "Standard");
            gridColumns.Add(columnName);
            gridColumns.Add(columnShortName);
            gridColumns.Add(columnTranslatedName);
            gridColumns.Add(columnTranslatedShortName);
            gridColumns.Add(columnDefault);

            // Awaited before the selection binding, so the grid already has its rows when its
            // selected row is tied to the view model.
            await BindGridValuesAsync(grdSalesUnit, StatischeDatenVM, nameof(NcStatischeDatenVM.SalesUnits), gridColumns);
            BindGridSelectedRow(grdSalesUnit, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.SelectedSalesUnit));

            await BindEditTextValueAsync(etxtSalesUnitName, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.SalesUnitName));
            await BindEditTextValueAsync(etxtSalesUnitShortName, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.SalesUnitShortName));

            BindButtonCommand(btnSaveSalesUnit, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.SaveSalesUnitCommand));
            BindButtonCommand(btnNewSalesUnit, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.NewSalesUnitCommand));
            BindButtonCommand(btnCancelSalesUnit, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.CancelSalesUnitCommand));
            BindButtonCommand(btnDeleteSalesUnit, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.DeleteSalesUnitCommand));
            BindButtonCommand(btnSalesUnitDefault, SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.DefaultSalesUnitCommand));

            // Joins the shared handler, which reacts here only to SelectedSalesUnit. The caption
            // is then set once by hand, because no change event has fired yet for the current
            // selection.
            SalesUnitSettingsVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            BeschriftungVerkaufseinheitenOKButtonSetzen();

            mSalesUnitsInitialized = true;
            fldSalesUnit.Select();
        }
        /// <summary>
        /// With no sales unit selected the save button reads 'Hinzufügen' (add); with one selected
        /// it reads 'Aktualisieren' (update). Called once at tab setup and afterwards from the
        /// PropertyChanged handler.
        /// </summary>
        private void BeschriftungVerkaufseinheitenOKButtonSetzen()
        {
            if (SalesUnitSettingsVM.SelectedSalesUnit == null)
            {
                btnSaveSalesUnit.Caption = "Hinzufügen";
                return;
            }

            btnSaveSalesUnit.Caption = "Aktualisieren";
        }
        #endregion

        #region Hersteller

        /// <summary>
        /// Same sequence as the sales unit tab: rows from StatischeDatenVM.Hersteller, then
        /// selection, name field and five commands on HerstellerEinstellungenVM, then the
        /// subscription and the initial caption.
        /// </summary>
        private async Task HerstellerTabSelektiert()
        {
            if (mHerstellerInitialisiert) return;

            new NcDoNCMANUFACTURER();

            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();
            var columnStandardTitle = new NcGridEditTextColumn(nameof(NcDoNCMANUFACTURER.StandardTitle), "Name");
            var columnTitle = new NcGridEditTextColumn(nameof(NcDoNCMANUFACTURER.UebersetzterTitle), "Name (Übersetzung)");
            var columnStandard = new NcGridCheckBoxColumn(nameof(NcDoNCMANUFACTURER.Standard), "Standard");
            gridColumns.Add(columnStandardTitle);
            gridColumns.Add(columnTitle);
            gridColumns.Add(columnStandard);

            // The manufacturer grid shows the standard title, the translated title and the
            // standard flag as a checkbox column.
            await BindGridValuesAsync(grdHersteller, StatischeDatenVM, nameof(NcStatischeDatenVM.Hersteller), gridColumns);
            BindGridSelectedRow(grdHersteller, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.SelektierterHersteller));


            await BindEditTextValueAsync(etxtHerstellerName, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerName));

            BindButtonCommand(btnHerstellerSpeichern, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerSpeichernCommand));
            BindButtonCommand(btnHerstellerNeu, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerNeuCommand));
            BindButtonCommand(btnHerstellerAbbrechen, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerAbbrechenCommand));
            BindButtonCommand(btnHerstellerLoeschen, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerLoeschenCommand));
            BindButtonCommand(btnHerstellerStandard, HerstellerEinstellungenVM, nameof(NcHerstellerEinstellungenVM.HerstellerStandardCommand));

            HerstellerEinstellungenVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            BeschriftungHerstellerOKButtonSetzen();

            mHerstellerInitialisiert = true;
            fldHersteller.Select();
        }

        /// <summary>
        /// Same null rule as the sales unit caption, keyed on SelektierterHersteller.
        /// </summary>
        private void BeschriftungHerstellerOKButtonSetzen()
        {
            if (HerstellerEinstellungenVM.SelektierterHersteller == null)
            {
                btnHerstellerSpeichern.Caption = "Hinzufügen";
                return;
            }

            btnHerstellerSpeichern.Caption = "Aktualisieren";
        }


        #endregion

        #region Plattformen

        /// <summary>
        /// The platform tab is the only one with a single grid column. Its type combo draws its
        /// choices from PlattformenEinstellungenVM.PlatformTypes, not from the static data.
        /// </summary>
        private async Task PlattformenTabSelektiert()
        {
            if (mPlattformenInitialisiert) return;

            new NcDoNCPLATFORM();

            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();
            var columnName = new NcGridEditTextColumn(nameof(NcDoNCPLATFORM.Name), "Name");
            gridColumns.Add(columnName);

            await BindGridValuesAsync(grdPlattformen, StatischeDatenVM, nameof(NcStatischeDatenVM.Plattformen), gridColumns);
            BindGridSelectedRow(grdPlattformen, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.SelektiertePlattform));


            await BindEditTextValueAsync(etxtPlattformName, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlattformName));

            BindButtonCommand(btnPlattformSpeichern, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlattformSpeichernCommand));
            BindButtonCommand(btnPlattformNeu, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlattformNeuCommand));
            BindButtonCommand(btnPlattformAbbrechen, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlattformAbbrechenCommand));
            BindButtonCommand(btnPlattformLoeschen, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlattformLoeschenCommand));
            // Valid values are filled before the selected value is bound, so the value binding has
            // entries to match against. Every combo in this form follows that order.
            BindComboBoxValidValues(cbxPlatformTyp, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.PlatformTypes), false);
            await BindComboBoxValueAsync(cbxPlatformTyp, PlattformenEinstellungenVM, nameof(NcPlattformenEinstellungenVM.SelectedPlatformType));

            PlattformenEinstellungenVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            BeschriftungPlattformenOKButtonSetzen();
            mPlattformenInitialisiert = true;
            fldPlattfomen.Select();
        }

        /// <summary>
        /// Keyed on SelektiertePlattform; like the other caption methods it is called once at setup
        /// and then on each change reported to the shared handler.
        /// </summary>
        private void BeschriftungPlattformenOKButtonSetzen()
        {
            if (PlattformenEinstellungenVM.SelektiertePlattform == null)
            {
                btnPlattformSpeichern.Caption = "Hinzufügen";
                return;
            }

            btnPlattformSpeichern.Caption = "Aktualisieren";
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Initialises two grids on one view model: properties from StatischeDatenVM.Eigenschaften,
        /// and values from EigenschaftenEinstellungenVM.EigenschaftsWerte. Both selections live on
        /// EigenschaftenEinstellungenVM, so one PropertyChanged subscription serves both captions
        /// and the enabled state of the value section.
        /// </summary>
        private async Task EigenschaftenTabSelektiert()
        {
            if (mEigenschaftenInitialisiert) return;

            new NcDoNCPROPERTY();
            new NcDoNCPROPERTYVALUE();

            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();
            var columnStandardTitle = new NcGridEditTextColumn(nameof(NcDoNCPROPERTY.StandardTitle), "Name");
            var columnEigenschaftenTyp = new NcGridEditTextColumn(nameof(NcDoNCPROPERTY.EigenschaftenTyp), "Typ");
            var columnTitle = new NcGridEditTextColumn(nameof(NcDoNCPROPERTY.UebersetzterTitle), "Name (Übersetzung)");
            gridColumns.Add(columnStandardTitle);
            gridColumns.Add(columnEigenschaftenTyp);
            gridColumns.Add(columnTitle);

            await BindGridValuesAsync(grdEigenschaften, StatischeDatenVM, nameof(NcStatischeDatenVM.Eigenschaften), gridColumns);

            BindGridSelectedRow(grdEigenschaften, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.SelektierteEigenschaft));

            await BindEditTextValueAsync(etxtEigenschaftenName, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftenName));
            // The type combo takes its choices from the static data, while its value is the edit
            // property EigenschaftenTyp of the property view model.
            BindComboBoxValidValues(cbxEigenschaftenTyp, StatischeDatenVM, nameof(NcStatischeDatenVM.EigenschaftenTypen), false);
            await BindComboBoxValueAsync(cbxEigenschaftenTyp, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftenTyp));

            BindButtonCommand(btnEigenschaftSpeichern, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftSpeichernCommand));
            BindButtonCommand(btnEigenschaftNeu, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftNeuCommand));
            BindButtonCommand(btnEigenschaftAbbrechen, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftAbbrechenCommand));
            BindButtonCommand(btnEigenschaftLoeschen, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftLoeschenCommand));
            BindButtonCommand(btnAttributeTypeWechseln, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftAttributeTypeWechselnCommand));

            List<NcGridBaseColumn> gridPropertyValueColumns = new List<NcGridBaseColumn>();
            var columnStandardTitleValue = new NcGridEditTextColumn(nameof(NcDoNCPROPERTYVALUE.StandardTitle), "Name");
            var columnStandardShortNameValue = new NcGridEditTextColumn(nameof(NcDoNCPROPERTYVALUE.StandardShortName), "Kuerzel");
            var columnTitleValue = new NcGridEditTextColumn(nameof(NcDoNCPROPERTYVALUE.UebersetzterTitle), "Name (Übersetzung)");
            var columnShortNameValue = new NcGridEditTextColumn(nameof(NcDoNCPROPERTYVALUE.UebersetzterShortName), "Kuerzel (Übersetzung)");
            gridPropertyValueColumns.Add(columnStandardTitleValue);
            gridPropertyValueColumns.Add(columnStandardShortNameValue);
            gridPropertyValueColumns.Add(columnTitleValue);
            gridPropertyValueColumns.Add(columnShortNameValue);

            // Unlike the first grid, the value grid is fed from the property view model rather
            // than from the static data.
            await BindGridValuesAsync(grdEigenschaftsWerte, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWerte), gridPropertyValueColumns);

            BindGridSelectedRow(grdEigenschaftsWerte, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.SelektierterEigenschaftsWert));

            await BindEditTextValueAsync(etxtEigenschaftsWerteName, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertName));
            await BindEditTextValueAsync(etxtEigenschaftsWerteKuerzel, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertKuerzel));

            BindButtonCommand(btnEigenschaftsWertSpeichern, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertSpeichernCommand));
            BindButtonCommand(btnEigenschaftsWertNeu, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertNeuCommand));
            BindButtonCommand(btnEigenschaftsWertAbbrechen, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertAbbrechenCommand));
            BindButtonCommand(btnEigenschaftsWertLoeschen, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertLoeschenCommand));

            // One subscription covers SelektierteEigenschaft and SelektierterEigenschaftsWert; the
            // two order buttons bound next take part in no caption or state logic.
            EigenschaftenEinstellungenVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            BindButtonCommand(btnEigenschaftsWertReihenfolgeVeringern, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertReihenfolgeVeringernCommand));
            BindButtonCommand(btnEigenschaftsWertReihenfolgeErhoehen, EigenschaftenEinstellungenVM, nameof(NcEigenschaftenEinstellungenVM.EigenschaftsWertReihenfolgeErhoehenCommand));

            // All three state methods run once for the initial selection, since no change event
            // has fired yet. StatusEigenschaftenWerteSetzen runs last and decides whether the
            // value section is usable at all.
            BeschriftungEigenschaftenOKButtonSetzen();
            BeschriftungEigenschaftsWertOKButtonSetzen();
            StatusEigenschaftenWerteSetzen();

            mEigenschaftenInitialisiert = true;
            fldEigenschaften.Select();
        }

        /// <summary>
        /// A new property (no selection) may pick its type, so the type combo is enabled. For an
        /// existing property the combo is disabled and the button reads 'Aktualisieren'.
        /// </summary>
        private void BeschriftungEigenschaftenOKButtonSetzen()
        {
            // Clicking the name field moves focus there before the type combo may be disabled; an
            // item holding focus cannot be disabled.
            UIAPIRawForm.Items.Item(etxtEigenschaftenName.Item.UniqueID).Click();
            if (EigenschaftenEinstellungenVM.SelektierteEigenschaft == null)
            {
                btnEigenschaftSpeichern.Caption = "Hinzufügen";
                cbxEigenschaftenTyp.Item.Enabled = true;
                return;
            }

            btnEigenschaftSpeichern.Caption = "Aktualisieren";
            cbxEigenschaftenTyp.Item.Enabled = false;
        }

        /// <summary>
        /// Keyed on the selection in the value grid. It only sets the caption; whether the button
        /// is enabled at all is decided by StatusEigenschaftenWerteSetzen.
        /// </summary>
        private void BeschriftungEigenschaftsWertOKButtonSetzen()
        {
            if (EigenschaftenEinstellungenVM.SelektierterEigenschaftsWert == null)
            {
                btnEigenschaftsWertSpeichern.Caption = "Hinzufügen";
                return;
            }

            btnEigenschaftsWertSpeichern.Caption = "Aktualisieren";
        }

        #endregion

        #region Sprachen

        /// <summary>
        /// The language tab has no free-text field: the combo value SprachenSprache is its only
        /// edit input, with choices from StatischeDatenVM.Sprachen, while the grid lists
        /// StatischeDatenVM.PlattformSprachen.
        /// </summary>
        private async Task SprachenTabSelektiert()
        {
            if (mSprachenInitialisiert) return;

            new NcSprache(BoSuppLangs.ln_German, null, null);

            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();

            var columnName = new NcGridEditTextColumn(nameof(NcSprache.Name), "Sprache");
            var columnKuerzel = new NcGridEditTextColumn(nameof(NcSprache.Kuerzel), "Kuerzel");

            gridColumns.Add(columnName);
            gridColumns.Add(columnKuerzel);

            // Two text columns, language name and Kuerzel, with NcSprache as the row type.
            await BindGridValuesAsync(grdSprachen, StatischeDatenVM, nameof(NcStatischeDatenVM.PlattformSprachen), gridColumns);

            BindGridSelectedRow(grdSprachen, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SelektiertePlattformSprache));

            BindComboBoxValidValues(cbxSprachenSprache, StatischeDatenVM, nameof(NcStatischeDatenVM.Sprachen), false);
            await BindComboBoxValueAsync(cbxSprachenSprache, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SprachenSprache));


            BindButtonCommand(btnSprachenSpeichern, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SpracheSpeichernCommand));
            BindButtonCommand(btnSprachenNeu, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SpracheNeuCommand));
            BindButtonCommand(btnSprachenAbbrechen, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SpracheAbbrechenCommand));
            BindButtonCommand(btnSprachenLoeschen, SprachenEinstellungenVM, nameof(NcSprachenEinstellungenVM.SpracheLoeschenCommand));


            SprachenEinstellungenVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            BeschriftungSprachenOKButtonSetzen();

            mSprachenInitialisiert = true;
            fldSprachen.Select();
        }

        /// <summary>
        /// Clicks the platform label item first, as the property tab does with its name field, then
        /// applies the usual null test to SelektiertePlattformSprache.
        /// </summary>
        private void BeschriftungSprachenOKButtonSetzen()
        {
            UIAPIRawForm.Items.Item(lbPlattform.Item.UniqueID).Click();
            if (SprachenEinstellungenVM.SelektiertePlattformSprache == null)
            {
                btnSprachenSpeichern.Caption = "Hinzufügen";
                return;
            }

            btnSprachenSpeichern.Caption = "Aktualisieren";
        }

        #endregion

        #region Kategorien

        /// <summary>
        /// Unlike the other tabs' first grids, the category list comes from
        /// KategorienEinstellungenVM.Kategorien. The grid shows the short breadcrumb and its
        /// translation, and the takeover controls are bound separately in
        /// KategorienUebernahmeBinden.
        /// </summary>
        private async Task KategorienTabSelektiertAsync()
        {
            if (mKategorienInitialisiert) return;

            new NcKategorieVM(null);


            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();

            var columnBreadCrumbKurz = new NcGridEditTextColumn(nameof(NcKategorieVM.BreadCrumbKurz), "Kategorie");
            var columnBreadCrumbKurzUebersetzt = new NcGridEditTextColumn(nameof(NcKategorieVM.BreadCrumbKurzUebersetzt), "Kategorie (Übersetzung)");

            gridColumns.Add(columnBreadCrumbKurz);
            gridColumns.Add(columnBreadCrumbKurzUebersetzt);

            await BindGridValuesAsync(grdKategorien, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.Kategorien), gridColumns);

            BindGridSelectedRow(grdKategorien, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.SelektierteKategorie));

            // Not awaited, since the method is async void. It runs up to its first await and
            // returns, so the remaining takeover bindings finish while this method continues, and
            // an exception thrown after that await does not reach the try block of the folder
            // click handler.
            KategorienUebernahmeBinden();


            // Five text fields (name, description, meta title, meta description, keywords) are
            // bound to the category view model; these same five are cleared and locked whenever
            // takeover is shown as active.
            await BindEditTextValueAsync(etxtKategorienName, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieName));
            await BindEditTextValueAsync(etxtKategorienBeschreibung, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieBeschreibung));
            await BindEditTextValueAsync(etxtKategorienMetaTitel, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieMetaTitel));
            await BindEditTextValueAsync(etxtKategorienMetaBeschreibung, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieMetaBeschreibung));
            await BindEditTextValueAsync(etxtKategorienKeywords, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieKeywords));

            BindButtonCommand(btnKategorienSpeichern, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieSpeichernCommand));
            BindButtonCommand(btnKategorienNeuGleicheEbene, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieNeuGleicheEbeneCommand));
            BindButtonCommand(btnKategorienNeuUntergeordneteEbene, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieNeuUntergeordneteEbeneCommand));
            BindButtonCommand(btnKategorienLoeschen, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieLoeschenCommand));
            BindButtonCommand(btnKategorienAbbrechen, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorieAbbrechenCommand));

            KategorienEinstellungenVM.PropertyChanged += EinstellungenVM_PropertyChanged;

            mKategorienInitialisiert = true;

            // The takeover data are refreshed only after every text field and command of the tab
            // has been bound.
            KategorienEinstellungenVM.UebernahmeKategorienDatenAktualisieren();

            fldKategorien.Select();
        }

        /// <summary>
        /// Binds the takeover checkbox, then the source platforms as valid values before the
        /// selected source platform, then the refresh command.
        /// </summary>
        private async void KategorienUebernahmeBinden()
        {
            await BindCheckBoxValueAsync(cbUebernahmeAktivieren, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorienUebernahmeAktiv));
            BindComboBoxValidValues(cbxUebernahmePlattformen, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorienUebernahmePlattformen), false);
            await BindComboBoxValueAsync(cbxUebernahmePlattformen, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorienUebernahmePlattform));
            BindButtonCommand(btnKategorienUebernahmeAktualisieren, KategorienEinstellungenVM, nameof(NcKategorienEinstellungenVM.KategorienUebernahmeAktualisierenCommand));
        }

        /// <summary>
        /// Recomputes which takeover controls are usable and whether the category fields are
        /// editable. Nothing happens while the form is invisible; otherwise Show is called on the
        /// form before any item is changed.
        /// </summary>
        private void KategorienUebernahemPruefen()
        {
            if (!UIAPIRawForm.Visible) return;

            Show();

            // Takeover is unavailable in three cases: IstUebernommenVonPlattform answers true for
            // the current platform's code; there are no source platforms; or the current platform
            // is the standard platform. The tests short-circuit left to right, and Plattform must
            // not be null, because its Code is read first.
            if (KategorienEinstellungenVM.IstUebernommenVonPlattform(StatischeDatenVM.Plattform.Code) || KategorienEinstellungenVM.KategorienUebernahmePlattformen.Count <= 0 || EinstellungenVM.StatischeDatenVM.Plattform == EinstellungenVM.StatischeDatenVM.StandardPlattform)
            {
                
                    // Each control is changed only when its state differs, and the combo loses
                    // focus before it is disabled.
                    if (cbUebernahmeAktivieren.Item.Enabled)
                        cbUebernahmeAktivieren.Item.Enabled = false;
                    if (cbxUebernahmePlattformen.Active)
                        cbxUebernahmePlattformen.Active = false;
                    if (cbxUebernahmePlattformen.Item.Enabled)
                        cbxUebernahmePlattformen.Item.Enabled = false;
                
                
            }
            else
            {
                // Otherwise both takeover controls are enabled. The combo's visibility is decided
                // separately below, from the checkbox state.
                if (!cbUebernahmeAktivieren.Item.Enabled)
                    cbUebernahmeAktivieren.Item.Enabled = true;
                if (!cbxUebernahmePlattformen.Item.Enabled)
                    cbxUebernahmePlattformen.Item.Enabled = true;
            }

            // This branch reads the checkbox item itself, not the view model. Checked shows the
            // source platform label and combo, clears the five category text fields and disables
            // them. Unchecked hides the platform controls and enables the fields, leaving their
            // values untouched.
            if (cbUebernahmeAktivieren.Checked)
            {
                stUebernahmePlattform.Item.Visible = true;
                if (cbxUebernahmePlattformen.Active)
                    cbxUebernahmePlattformen.Active = false;
                cbxUebernahmePlattformen.Item.Visible = true;
                cbxUebernahmePlattformen.Item.Visible = true;
                // Values are written to the EditText items directly, and each field loses focus
                // before it is disabled.
                etxtKategorienName.Value = "";
                if (etxtKategorienName.Active)
                    etxtKategorienName.Active = false;
                etxtKategorienName.Item.Enabled = false;
                etxtKategorienBeschreibung.Value = "";
                if (etxtKategorienBeschreibung.Active)
                    etxtKategorienBeschreibung.Active = false;
                etxtKategorienBeschreibung.Item.Enabled = false;
                etxtKategorienMetaTitel.Value = "";
                if (etxtKategorienMetaTitel.Active)
                    etxtKategorienMetaTitel.Active = false;
                etxtKategorienMetaTitel.Item.Enabled = false;
                etxtKategorienMetaBeschreibung.Value = "";
                if (etxtKategorienMetaBeschreibung.Active)
                    etxtKategorienMetaBeschreibung.Active = false;
                etxtKategorienMetaBeschreibung.Item.Enabled = false;
                etxtKategorienKeywords.Value = "";
                if (etxtKategorienKeywords.Active)
                    etxtKategorienKeywords.Active = false;
                etxtKategorienKeywords.Item.Enabled = false;
            }
            else
            {
                stUebernahmePlattform.Item.Visible = false;
                if (cbxUebernahmePlattformen.Active)
                    cbxUebernahmePlattformen.Active = false;
                cbxUebernahmePlattformen.Item.Visible = false;
                if (etxtKategorienName.Active)
                    etxtKategorienName.Active = false;
                etxtKategorienName.Item.Enabled = true;
                if (etxtKategorienBeschreibung.Active)
                    etxtKategorienBeschreibung.Active = false;
                etxtKategorienBeschreibung.Item.Enabled = true;
                if (etxtKategorienMetaTitel.Active)
                    etxtKategorienMetaTitel.Active = false;
                etxtKategorienMetaTitel.Item.Enabled = true;
                if (etxtKategorienMetaBeschreibung.Active)
                    etxtKategorienMetaBeschreibung.Active = false;
                etxtKategorienMetaBeschreibung.Item.Enabled = true;
                if (etxtKategorienKeywords.Active)
                    etxtKategorienKeywords.Active = false;
                etxtKategorienKeywords.Item.Enabled = true;
            }
        }

        #endregion

        #region Maßeinheiten

        /// <summary>
        /// Like the property tab, this tab pairs two grids on one view model: units from
        /// StatischeDatenVM.UnitsOfMeasurement, and values from UnitOfMeasurementSettingsVM. Each
        /// grid has its own selection, edit fields and four command buttons.
        /// </summary>
        private async Task UnitOfMeasurementTabSelected()
        {
            if (mUnitsOfMeasurementInitialized) return;

            new NcDoNCUNITOFMEASUREMENT();
            new NcDoNCUNITOFMEASUREVAL();
            List<NcGridBaseColumn> gridColumns = new List<NcGridBaseColumn>();
            var columnName = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREMENT.StandardName), "Name");
            var columnShortName = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREMENT.StandardShortName), "Kürzel");
            var columnTranslatedName = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREMENT.TranslatedName), "Name (Übersetzung)");
            var columnTranslatedShortName = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREMENT.TranslatedShortName), "Kürzel (Übersetzung)");
            gridColumns.Add(columnName);
            gridColumns.Add(columnShortName);
            gridColumns.Add(columnTranslatedName);
            gridColumns.Add(columnTranslatedShortName);

            // Four text columns: standard and translated name and short name, from
            // NcDoNCUNITOFMEASUREMENT.
            await BindGridValuesAsync(grdUnitsOfMeasurement, StatischeDatenVM, nameof(NcStatischeDatenVM.UnitsOfMeasurement), gridColumns);
            BindGridSelectedRow(grdUnitsOfMeasurement, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.SelectedUnitOfMeasurement));

            await BindEditTextValueAsync(etxtUnitOfMeasurementName, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.UnitOfMeasurementName));
            await BindEditTextValueAsync(etxtUnitOfMeasurementShortName, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.UnitOfMeasurementShortName));

            List<NcGridBaseColumn> gridTableColumns = new List<NcGridBaseColumn>();
            // The only column in this form that is given a field type; ft_Float marks the value
            // column as numeric.
            var columnUnitFactor = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREVAL.UValue), "Wert", BoFieldsType.ft_Float);
            var columnUnitFactorName = new NcGridEditTextColumn(nameof(NcDoNCUNITOFMEASUREVAL.UnitValueName), "Bezeichnung");

            gridTableColumns.Add(columnUnitFactor);
            gridTableColumns.Add(columnUnitFactorName);

            // The value grid is fed from UnitOfMeasurementSettingsVM and its selection goes to
            // SelectedUnitOfMeasurementValue on the same view model.
            await BindGridValuesAsync(grdUnitOfMeasurementValues, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.UnitOfMeasurementValues), gridTableColumns);
            BindGridSelectedRow(grdUnitOfMeasurementValues, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.SelectedUnitOfMeasurementValue));

            await BindEditTextValueAsync(etxtUnitOfMeasurementName, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.UnitOfMeasurementName));
            await BindEditTextValueAsync(etxtUnitOfMeasurementShortName, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.UnitOfMeasurementShortName));
            await BindEditTextValueAsync(etxtUnitOfMeasurementFactor, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.Value));

            BindButtonCommand(btnSaveUnitOfMeasurement, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.SaveUnitOfMeasurementCommand));
            BindButtonCommand(btnNewUnitOfMeasurement, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.NewUnitOfMeasurementCommand));
            BindButtonCommand(btnCancelUnitOfMeasurement, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.CancelUnitOfMeasurementCommand));
            BindButtonCommand(btnRemoveUnitOfMeasurement, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.RemoveUnitOfMeasurementCommand));

            BindButtonCommand(btnSaveUnitOfMeasurementValue, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.SaveUnitOfMeasurementValueCommand));
            BindButtonCommand(btnNewUnitOfMeasurementValue, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.NewUnitOfMeasurementValueCommand));
            BindButtonCommand(btnCancelUnitOfMeasurementValue, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.CancelUnitOfMeasurementValueCommand));
            BindButtonCommand(btnRemoveUnitOfMeasurementValue, UnitOfMeasurementSettingsVM, nameof(NcUnitOfMeasurementSettingsVM.RemoveUnitOfMeasurementValueCommand));

            UnitOfMeasurementSettingsVM.PropertyChanged += EinstellungenVM_PropertyChanged;
            // Only the unit selection drives a caption here. SelectedUnitOfMeasurementValue has no
            // case in the shared handler, so the value save button keeps the caption from the
            // layout.
            BeschriftungMengeneinheitenOKButtonSetzen();
            mUnitsOfMeasurementInitialized = true;
            fldUnitOfMeasurement.Select();
        }
        private void BeschriftungMengeneinheitenOKButtonSetzen()
        {
            if (UnitOfMeasurementSettingsVM.SelectedUnitOfMeasurement == null)
            {
                btnSaveUnitOfMeasurement.Caption = "Hinzufügen";
                return;
            }

            btnSaveUnitOfMeasurement.Caption = "Aktualisieren";
        }
        #endregion

        #region EventHandler

        /// <summary>
        /// Every tab click handler follows one pattern: initialise the tab, which does nothing
        /// after the first time; then set which top combos are enabled; and log any exception with
        /// its stack trace instead of letting it leave the SAP event callback. The combos are set
        /// only after a successful initialisation, so a failure leaves them as they were.
        /// </summary>
        private void fldAllgemein_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                AllgemeinTabSelektiert();
                // Both top combos are locked on the general tab.
                HauptControlsAktivSetzen(false, false);
            }
            catch (Exception ex)
            {
                // The stack trace fills the {0} placeholder; the exception object is passed
                // alongside it.
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der allgemeinen Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        /// <summary>
        /// async void matches the SAP event signature. The await sits inside the try, so exceptions
        /// from the awaited tab initialisation are caught and logged here.
        /// </summary>
        private async void fldSalesUnit_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await SalesUnitTabSelected();
                HauptControlsAktivSetzen(true, true);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Verkaufseinheiten Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldHersteller_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await HerstellerTabSelektiert();
                HauptControlsAktivSetzen(true, true);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Hersteller Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldPlattformen_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await PlattformenTabSelektiert();
                // The platform tab locks both top combos, like the general tab.
                HauptControlsAktivSetzen(false, false);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Plattform Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldEigenschaften_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await EigenschaftenTabSelektiert();
                HauptControlsAktivSetzen(true, true);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Eigenschaften Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldSprachen_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await SprachenTabSelektiert();
                // On the language tab only the platform combo stays enabled; the language combo is
                // locked.
                HauptControlsAktivSetzen(true, false);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Sprach Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldKategorien_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await KategorienTabSelektiertAsync();
                HauptControlsAktivSetzen(true, true);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Kategorie Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        private async void fldUnitOfMeasurement_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            try
            {
                await UnitOfMeasurementTabSelected();
                HauptControlsAktivSetzen(true, true);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Laden der Maßeinheiten Einstellungen: {0}", new object[] { ex.StackTrace });
            }
        }

        /// <summary>
        /// Shared by every subscribed tab view model. The switch matches the property name only,
        /// not the sender, so a name listed here calls its method whichever view model raises it.
        /// Changes from the category view model reach this handler too but match no case.
        /// </summary>
        private void EinstellungenVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or empty name means all properties changed under the INotifyPropertyChanged
            // convention; here it is ignored instead of refreshing every caption.
            if (e == null || string.IsNullOrEmpty(e.PropertyName))
            {
                return;
            }

            switch (e.PropertyName)
            {
                // A new property selection updates both the caption and the enabled state of the
                // value section, because that section is usable only for one property type.
                case nameof(NcEigenschaftenEinstellungenVM.SelektierteEigenschaft):
                    BeschriftungEigenschaftenOKButtonSetzen();
                    StatusEigenschaftenWerteSetzen();
                    break;
                case nameof(NcEigenschaftenEinstellungenVM.SelektierterEigenschaftsWert):
                    BeschriftungEigenschaftsWertOKButtonSetzen();
                    break;
                case nameof(NcHerstellerEinstellungenVM.SelektierterHersteller):
                    BeschriftungHerstellerOKButtonSetzen();
                    break;
                case nameof(NcPlattformenEinstellungenVM.SelektiertePlattform):
                    BeschriftungPlattformenOKButtonSetzen();
                    break;
                case nameof(NcSprachenEinstellungenVM.SelektiertePlattformSprache):
                    BeschriftungSprachenOKButtonSetzen();
                    break;
                case nameof(NcSalesUnitSettingsVM.SelectedSalesUnit):
                    BeschriftungVerkaufseinheitenOKButtonSetzen();
                    break;
                case nameof(NcUnitOfMeasurementSettingsVM.SelectedUnitOfMeasurement):
                    BeschriftungMengeneinheitenOKButtonSetzen();
                    break;
                default:
                    break;
            }
        }

        private void btnSchliessen_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            UIAPIRawForm.Close();
        }

        /// <summary>
        /// Recomputes widths after every resize: the two unit grids and the two property grids each
        /// get half the form width, and the order buttons follow the right edge of the value grid.
        /// </summary>
        private void Form_ResizeAfter(SBOItemEventArg pVal)
        {
            TabellenGroessenAnpassen(grdUnitsOfMeasurement.Item, grdUnitOfMeasurementValues.Item, false, out _, out _);

            TabellenGroessenAnpassen(grdEigenschaften.Item, grdEigenschaftsWerte.Item, false, out _, out _);

            // Example: a value grid at left 478 and 458 wide puts both order buttons at left 943,
            // seven pixels right of the grid.
            btnEigenschaftsWertReihenfolgeErhoehen.Item.Left = grdEigenschaftsWerte.Item.Left + grdEigenschaftsWerte.Item.Width + 7;
            btnEigenschaftsWertReihenfolgeVeringern.Item.Left = grdEigenschaftsWerte.Item.Left + grdEigenschaftsWerte.Item.Width + 7;
        }

        /// <summary>
        /// Returns at once while the checkbox is disabled. The cast below relies on this handler
        /// being attached only to cbUebernahmeAktivieren.
        /// </summary>
        private void cbUebernahmeAktivieren_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            if (!cbUebernahmeAktivieren.Item.Enabled) return;

            // Branches on the checkbox state as seen in the click event. Checked hides the source
            // platform label and combo and enables the five category fields. Unchecked shows them,
            // clears the fields and disables them. Each field loses focus before its enabled state
            // changes.
            if (((CheckBox)sboObject).Checked)
            {
                stUebernahmePlattform.Item.Visible = false;
                if (cbxUebernahmePlattformen.Active)
                    cbxUebernahmePlattformen.Active = false;
                cbxUebernahmePlattformen.Item.Visible = false;
                if (etxtKategorienName.Active)
                    etxtKategorienName.Active = false;
                etxtKategorienName.Item.Enabled = true;
                if (etxtKategorienBeschreibung.Active)
                    etxtKategorienBeschreibung.Active = false;
                etxtKategorienBeschreibung.Item.Enabled = true;
                if (etxtKategorienMetaTitel.Active)
                    etxtKategorienMetaTitel.Active = false;
                etxtKategorienMetaTitel.Item.Enabled = true;
                if (etxtKategorienMetaBeschreibung.Active)
                    etxtKategorienMetaBeschreibung.Active = false;
                etxtKategorienMetaBeschreibung.Item.Enabled = true;
                if (etxtKategorienKeywords.Active)
                    etxtKategorienKeywords.Active = false;
                etxtKategorienKeywords.Item.Enabled = true;

            }
            else
            {
                if (cbxUebernahmePlattformen.Active)
                    cbxUebernahmePlattformen.Active = false;

                cbxUebernahmePlattformen.Item.Visible = true;
                stUebernahmePlattform.Item.Visible = true;
                etxtKategorienName.Value = "";
                if (etxtKategorienName.Active)
                    etxtKategorienName.Active = false;
                etxtKategorienName.Item.Enabled = false;
                etxtKategorienBeschreibung.Value = "";
                if (etxtKategorienBeschreibung.Active)
                    etxtKategorienBeschreibung.Active = false;
                etxtKategorienBeschreibung.Item.Enabled = false;
                etxtKategorienMetaTitel.Value = "";
                if (etxtKategorienMetaTitel.Active)
                    etxtKategorienMetaTitel.Active = false;
                etxtKategorienMetaTitel.Item.Enabled = false;
                etxtKategorienMetaBeschreibung.Value = "";
                if (etxtKategorienMetaBeschreibung.Active)
                    etxtKategorienMetaBeschreibung.Active = false;
                etxtKategorienMetaBeschreibung.Item.Enabled = false;
                etxtKategorienKeywords.Value = "";
                if (etxtKategorienKeywords.Active)
                    etxtKategorienKeywords.Active = false;
                etxtKategorienKeywords.Item.Enabled = false;
            }
        }

        #endregion

        /// <summary>
        /// Runs the form-wide bindings, then initialises the tab preselected on the aggregate view
        /// model.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            // Nine Updating properties, one per view model, are passed to
            // BindFormFreezeValueAsync, so any of them can drive the form's freeze state.
            await BindFormFreezeValueAsync(EinstellungenVM, nameof(NcEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(StatischeDatenVM, nameof(NcStatischeDatenVM.Updating));
            await BindFormFreezeValueAsync(SalesUnitSettingsVM, nameof(NcSalesUnitSettingsVM.Updating));
            await BindFormFreezeValueAsync(HerstellerEinstellungenVM, nameof(HerstellerEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(PlattformenEinstellungenVM, nameof(PlattformenEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(SprachenEinstellungenVM, nameof(SprachenEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(KategorienEinstellungenVM, nameof(KategorienEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(EigenschaftenEinstellungenVM, nameof(EigenschaftenEinstellungenVM.Updating));
            await BindFormFreezeValueAsync(UnitOfMeasurementSettingsVM, nameof(UnitOfMeasurementSettingsVM.Updating));

            // The top combos take their choices from the static data: platforms for cbxPlattform
            // and StandardPlattformSprachen for cbxSprache. Each combo gets its valid values
            // before its selected value is bound.
            BindComboBoxValidValues(cbxPlattform, StatischeDatenVM, nameof(NcStatischeDatenVM.Plattformen), false);
            await BindComboBoxValueAsync(cbxPlattform, StatischeDatenVM, nameof(NcStatischeDatenVM.Plattform));
            BindComboBoxValidValues(cbxSprache, StatischeDatenVM, nameof(NcStatischeDatenVM.StandardPlattformSprachen), false);
            await BindComboBoxValueAsync(cbxSprache, StatischeDatenVM, nameof(NcStatischeDatenVM.Sprache));

            // Only the Allgemein case goes through the click handler, which also locks the top
            // combos. The other cases call the tab initialiser directly and leave the combos as
            // they are. A tab value without a case initialises no tab.
            switch (EinstellungenVM.SelektierterTab)
            {
                case NeEinstellungenTabs.Allgemein:
                    fldAllgemein_ClickAfter(null, null);
                    break;
                case NeEinstellungenTabs.Verkaufseinheiten:
                    await SalesUnitTabSelected();
                    break;
                case NeEinstellungenTabs.Hersteller:
                    await HerstellerTabSelektiert();
                    break;
                case NeEinstellungenTabs.Plattformen:
                    await PlattformenTabSelektiert();
                    break;
                case NeEinstellungenTabs.Eigenschaften:
                    await EigenschaftenTabSelektiert();
                    break;
                case NeEinstellungenTabs.Sprachen:
                    await SprachenTabSelektiert();
                    break;
                case NeEinstellungenTabs.Kategorien:
                    await KategorienTabSelektiertAsync();
                    break;
                case NeEinstellungenTabs.Mengeneinheiten:
                    await UnitOfMeasurementTabSelected();
                    break;
            }
        }

        /// <summary>
        /// Hands pending edits to the aggregate's SaveUnsavedData before the form closes.
        /// BubbleEvent is always set to true, so the close is not vetoed; only an exception from
        /// SaveUnsavedData stops the assignment.
        /// </summary>
        private void Form_CloseBefore(SBOItemEventArg pVal, out bool BubbleEvent)
        {
            EinstellungenVM.SaveUnsavedData();
            BubbleEvent = true;
        }

        /// <summary>
        /// Any click on the form while the categories tab is shown compares the takeover settings
        /// in the view model with the stored static data. Data is reloaded only when one of them
        /// differs. The source platform counts only while takeover is on: without it the static
        /// data hold none, while the view model offers its first candidate.
        /// </summary>
        private void Form_ClickAfter(SBOItemEventArg pVal)
        {
            if (fldKategorien.Selected)
            {
                // Example: static data inactive, view model active with platform A: the flags
                // differ and data reload. Both active, static data on A and view model on B:
                // reload. Both inactive: no reload, whatever platforms either side holds.
                if (EinstellungenVM.StatischeDatenVM.KategorienUebernahmeAktiv != KategorienEinstellungenVM.KategorienUebernahmeAktiv ||
                    (KategorienEinstellungenVM.KategorienUebernahmeAktiv && EinstellungenVM.StatischeDatenVM.KategorienUebernahmeSelektiertePlattform != KategorienEinstellungenVM.KategorienUebernahmePlattform))
                {
                    KategorienEinstellungenVM.UebernahmeKategorienDatenAktualisieren();
                }
            }
        }

        /// <summary>
        /// Looks up the items of NcEinstellungenV.b1f and wires the item events: the eight folders,
        /// the close button and the category takeover checkbox.
        /// </summary>
        public override void OnInitializeComponent()
        {
            lbPlattform = (StaticText)GetItem("lbPlattform").Specific;
            cbxPlattform = (ComboBox)GetItem("cbxPlattform").Specific;
            lbSprache = (StaticText)GetItem("lbSprache").Specific;
            cbxSprache = (ComboBox)GetItem("cbxSprache").Specific;
            fldAllgemein = (Folder)GetItem("fldAllgemein").Specific;
            fldSalesUnit = (Folder)GetItem("fldSalesUnit").Specific;
            fldHersteller = (Folder)GetItem("fldHersteller").Specific;
            fldPlattfomen = (Folder)GetItem("fldPlattfomen").Specific;
            fldEigenschaften = (Folder)GetItem("fldEigenschaften").Specific;
            fldSprachen = (Folder)GetItem("fldSprachen").Specific;
            fldKategorien = (Folder)GetItem("fldKategorien").Specific;
            fldUnitOfMeasurement = (Folder)GetItem("fldUnitOfMeasurement").Specific;
            lbAllgemeinArtikelInitialisierung = (StaticText)GetItem("lbAllgemeinArtikelInitialisierung").Specific;
            btnAllgemeinHauptartikelInitialisierung = (Button)GetItem("btnAllgemeinHauptartikelInitialisierung").Specific;
            btnAllgemeinVariantenartikelInitialisierung = (Button)GetItem("btnAllgemeinVariantenartikelInitialisierung").Specific;
            lbAllgemeinMigration = (StaticText)GetItem("lbAllgemeinMigration").Specific;
            btnAllgemeinMigrate = (Button)GetItem("btnAllgemeinMigrate").Specific;
            btnAllgemeinGenerateMaster = (Button)GetItem("btnAllgemeinGenerateMaster").Specific;
            btnServiceMode = (Button)GetItem("btnServiceMode").Specific;
            lbEinheitenEinheiten = (StaticText)GetItem("lbEinheitenEinheiten").Specific;
            grdSalesUnit = (Grid)GetItem("grdSalesUnit").Specific;
            lbSalesUnitName = (StaticText)GetItem("lbSalesUnitName").Specific;
            etxtSalesUnitName = (EditText)GetItem("etxtSalesUnitName").Specific;
            lbSalesUnitShortName = (StaticText)GetItem("lbSalesUnitShortName").Specific;
            etxtSalesUnitShortName = (EditText)GetItem("etxtSalesUnitShortName").Specific;
            btnSaveSalesUnit = (Button)GetItem("btnSaveSalesUnit").Specific;
            btnCancelSalesUnit = (Button)GetItem("btnCancelSalesUnit").Specific;
            btnNewSalesUnit = (Button)GetItem("btnNewSalesUnit").Specific;
            btnDeleteSalesUnit = (Button)GetItem("btnDeleteSalesUnit").Specific;
            btnSalesUnitDefault = (Button)GetItem("btnSalesUnitDefault").Specific;
            lbHerstellerHersteller = (StaticText)GetItem("lbHerstellerHersteller").Specific;
            grdHersteller = (Grid)GetItem("grdHersteller").Specific;
            lbHerstellerName = (StaticText)GetItem("lbHerstellerName").Specific;
            etxtHerstellerName = (EditText)GetItem("etxtHerstellerName").Specific;
            btnHerstellerSpeichern = (Button)GetItem("btnHerstellerSpeichern").Specific;
            btnHerstellerAbbrechen = (Button)GetItem("btnHerstellerAbbrechen").Specific;
            btnHerstellerNeu = (Button)GetItem("btnHerstellerNeu").Specific;
            btnHerstellerLoeschen = (Button)GetItem("btnHerstellerLoeschen").Specific;
            btnHerstellerStandard = (Button)GetItem("btnHerstellerStandard").Specific;
            lbPlattformenPlattformen = (StaticText)GetItem("lbPlattformenPlattformen").Specific;
            grdPlattformen = (Grid)GetItem("grdPlattformen").Specific;
            lbPlattformName = (StaticText)GetItem("lbPlattformName").Specific;
            etxtPlattformName = (EditText)GetItem("etxtPlattformName").Specific;
            cbxPlatformTyp = (ComboBox)GetItem("cbxPlatformTyp").Specific;
            btnPlattformSpeichern = (Button)GetItem("btnPlattformSpeichern").Specific;
            btnPlattformAbbrechen = (Button)GetItem("btnPlattformAbbrechen").Specific;
            btnPlattformNeu = (Button)GetItem("btnPlattformNeu").Specific;
            btnPlattformLoeschen = (Button)GetItem("btnPlattformLoeschen").Specific;
            lbEigenschaftenEigenschaften = (StaticText)GetItem("lbEigenschaftenEigenschaften").Specific;
            grdEigenschaften = (Grid)GetItem("grdEigenschaften").Specific;
            lbEigenschaftenName = (StaticText)GetItem("lbEigenschaftenName").Specific;
            etxtEigenschaftenName = (EditText)GetItem("etxtEigenschaftenName").Specific;
            lbEigenschaftenTyp = (StaticText)GetItem("lbEigenschaftenTyp").Specific;
            cbxEigenschaftenTyp = (ComboBox)GetItem("cbxEigenschaftenTyp").Specific;
            btnEigenschaftSpeichern = (Button)GetItem("btnEigenschaftSpeichern").Specific;
            btnEigenschaftAbbrechen = (Button)GetItem("btnEigenschaftAbbrechen").Specific;
            btnEigenschaftNeu = (Button)GetItem("btnEigenschaftNeu").Specific;
            btnEigenschaftLoeschen = (Button)GetItem("btnEigenschaftLoeschen").Specific;
            btnAttributeTypeWechseln = (Button)GetItem("btnAttributeTypeWechseln").Specific;
            lbEigenschaftsWerte = (StaticText)GetItem("lbEigenschaftsWerte").Specific;
            grdEigenschaftsWerte = (Grid)GetItem("grdEigenschaftsWerte").Specific;
            btnEigenschaftsWertReihenfolgeVeringern = (Button)GetItem("btnEigenschaftsWertReihenfolgeVeringern").Specific;
            btnEigenschaftsWertReihenfolgeErhoehen = (Button)GetItem("btnEigenschaftsWertReihenfolgeErhoehen").Specific;
            lbEigenschaftsWerteName = (StaticText)GetItem("lbEigenschaftsWerteName").Specific;
            etxtEigenschaftsWerteName = (EditText)GetItem("etxtEigenschaftsWerteName").Specific;
            lbEigenschaftsWerteKuerzel = (StaticText)GetItem("lbEigenschaftsWerteKuerzel").Specific;
            etxtEigenschaftsWerteKuerzel = (EditText)GetItem("etxtEigenschaftsWerteKuerzel").Specific;
            btnEigenschaftsWertSpeichern = (Button)GetItem("btnEigenschaftsWertSpeichern").Specific;
            btnEigenschaftsWertAbbrechen = (Button)GetItem("btnEigenschaftsWertAbbrechen").Specific;
            btnEigenschaftsWertNeu = (Button)GetItem("btnEigenschaftsWertNeu").Specific;
            btnEigenschaftsWertLoeschen = (Button)GetItem("btnEigenschaftsWertLoeschen").Specific;
            lbSprachenSprachen = (StaticText)GetItem("lbSprachenSprachen").Specific;
            grdSprachen = (Grid)GetItem("grdSprachen").Specific;
            lbSprachenSprache = (StaticText)GetItem("lbSprachenSprache").Specific;
            cbxSprachenSprache = (ComboBox)GetItem("cbxSprachenSprache").Specific;
            btnSprachenSpeichern = (Button)GetItem("btnSprachenSpeichern").Specific;
            btnSprachenAbbrechen = (Button)GetItem("btnSprachenAbbrechen").Specific;
            btnSprachenNeu = (Button)GetItem("btnSprachenNeu").Specific;
            btnSprachenLoeschen = (Button)GetItem("btnSprachenLoeschen").Specific;
            cbUebernahmeAktivieren = (CheckBox)GetItem("cbUebernahmeAktivieren").Specific;
            stUebernahmePlattform = (StaticText)GetItem("stUebernahmePlattform").Specific;
            cbxUebernahmePlattformen = (ComboBox)GetItem("cbxUebernahmePlattformen").Specific;
            btnKategorienUebernahmeAktualisieren = (Button)GetItem("btnKategorienUebernahmeAktualisieren").Specific;
            lbKategorien = (StaticText)GetItem("lbKategorien").Specific;
            grdKategorien = (Grid)GetItem("grdKategorien").Specific;
            lbKategorienName = (StaticText)GetItem("lbKategorienName").Specific;
            etxtKategorienName = (EditText)GetItem("etxtKategorienName").Specific;
            lbKategorienBeschreibung = (StaticText)GetItem("lbKategorienBeschreibung").Specific;
            etxtKategorienBeschreibung = (EditText)GetItem("etxtKategorienBeschreibung").Specific;
            lbKategorienMetaTitel = (StaticText)GetItem("lbKategorienMetaTitel").Specific;
            etxtKategorienMetaTitel = (EditText)GetItem("etxtKategorienMetaTitel").Specific;
            lbKategorienMetaBeschreibung = (StaticText)GetItem("lbKategorienMetaBeschreibung").Specific;
            etxtKategorienMetaBeschreibung = (EditText)GetItem("etxtKategorienMetaBeschreibung").Specific;
            lbKategorienKeywords = (StaticText)GetItem("lbKategorienKeywords").Specific;
            etxtKategorienKeywords = (EditText)GetItem("etxtKategorienKeywords").Specific;
            btnKategorienSpeichern = (Button)GetItem("btnKategorienSpeichern").Specific;
            btnKategorienAbbrechen = (Button)GetItem("btnKategorienAbbrechen").Specific;
            btnKategorienNeuGleicheEbene = (Button)GetItem("btnKategorienNeuGleicheEbene").Specific;
            btnKategorienNeuUntergeordneteEbene = (Button)GetItem("btnKategorienNeuUntergeordneteEbene").Specific;
            btnKategorienLoeschen = (Button)GetItem("btnKategorienLoeschen").Specific;
            lbUnitsOfMeasurement = (StaticText)GetItem("lbUnitsOfMeasurement").Specific;
            grdUnitsOfMeasurement = (Grid)GetItem("grdUnitsOfMeasurement").Specific;
            lbUnitOfMeasurementName = (StaticText)GetItem("lbUnitOfMeasurementName").Specific;
            etxtUnitOfMeasurementName = (EditText)GetItem("etxtUnitOfMeasurementName").Specific;
            lbUnitOfMeasurementShortName = (StaticText)GetItem("lbUnitOfMeasurementShortName").Specific;
            etxtUnitOfMeasurementShortName = (EditText)GetItem("etxtUnitOfMeasurementShortName").Specific;
            btnSaveUnitOfMeasurement = (Button)GetItem("btnSaveUnitOfMeasurement").Specific;
            btnCancelUnitOfMeasurement = (Button)GetItem("btnCancelUnitOfMeasurement").Specific;
            btnNewUnitOfMeasurement = (Button)GetItem("btnNewUnitOfMeasurement").Specific;
            btnRemoveUnitOfMeasurement = (Button)GetItem("btnRemoveUnitOfMeasurement").Specific;
            grdUnitOfMeasurementValues = (Grid)GetItem("grdUnitOfMeasurementValues").Specific;
            lbUnitOfMeasurementFactor = (StaticText)GetItem("lbUnitOfMeasurementFactor").Specific;
            etxtUnitOfMeasurementFactor = (EditText)GetItem("etxtUnitOfMeasurementFactor").Specific;
            btnSaveUnitOfMeasurementValue = (Button)GetItem("btnSaveUnitOfMeasurementValue").Specific;
            btnCancelUnitOfMeasurementValue = (Button)GetItem("btnCancelUnitOfMeasurementValue").Specific;
            btnNewUnitOfMeasurementValue = (Button)GetItem("btnNewUnitOfMeasurementValue").Specific;
            btnRemoveUnitOfMeasurementValue = (Button)GetItem("btnRemoveUnitOfMeasurementValue").Specific;
            btnSchliessen = (Button)GetItem("btnSchliessen").Specific;

            fldAllgemein.ClickAfter += fldAllgemein_ClickAfter;
            fldSalesUnit.ClickAfter += fldSalesUnit_ClickAfter;
            fldHersteller.ClickAfter += fldHersteller_ClickAfter;
            fldPlattfomen.ClickAfter += fldPlattformen_ClickAfter;
            fldEigenschaften.ClickAfter += fldEigenschaften_ClickAfter;
            fldSprachen.ClickAfter += fldSprachen_ClickAfter;
            fldKategorien.ClickAfter += fldKategorien_ClickAfter;
            fldUnitOfMeasurement.ClickAfter += fldUnitOfMeasurement_ClickAfter;
            btnSchliessen.ClickAfter += btnSchliessen_ClickAfter;
            cbUebernahmeAktivieren.ClickAfter += cbUebernahmeAktivieren_ClickAfter;

            OnCustomInitialize();
        }

        /// <summary>
        /// Form-level events are wired here. Item events such as folder clicks are wired in
        /// OnInitializeComponent.
        /// </summary>
        public override void OnInitializeFormEvents()
        {
            // Resize, close and click are the three form-level events; the click handler does work
            // only while the category folder is selected.
            ResizeAfter += Form_ResizeAfter;
            CloseBefore += Form_CloseBefore;
            ClickAfter += Form_ClickAfter;
        }


        private void OnCustomInitialize()
        {
        }

        //Hilfsmethoden

        private void TabellenGroessenAnpassen(Item pItem1, Item pItem2, bool pIstTabellenAnzahlVier, out Item pItem1Bearbeitet, out Item pItem2Bearbeitet)
        {
            // Half the form width minus 15, or a quarter when pIstTabellenAnzahlVier is set;
            // integer division truncates. Example: width 1001 gives 500 - 15 = 485 and a grid
            // width of 458. With the first grid at left 10, the second starts at 10 + 458 + 10 =
            // 478. In quarter mode the same form gives 235 and grids 208 wide.
            int tBreite = UIAPIRawForm.Width / 2 - 15;
            if (pIstTabellenAnzahlVier)
            {
                tBreite = UIAPIRawForm.Width / 4 - 15;
            }

            pItem1.Width = tBreite - 27;
            pItem2.Width = tBreite - 27;
            pItem2.Left = pItem1.Width + pItem1.Left + 10;

            // The out values are the same Item objects that were passed in; both callers discard
            // them.
            pItem1Bearbeitet = pItem1;
            pItem2Bearbeitet = pItem2;
        }

        #region Controls

        /// <summary>
        /// Enables the value section only when three checks pass: a property is selected, its type
        /// is set, and the type's Kuerzel is 'C'. They are tested in that order, so the later
        /// checks never read through null. Focus goes to the property name field first, because the
        /// value grid or value fields may hold it and may be disabled next.
        /// </summary>
        private void StatusEigenschaftenWerteSetzen()
        {
            UIAPIRawForm.Items.Item(etxtEigenschaftenName.Item.UniqueID).Click();
            if (EigenschaftenEinstellungenVM.SelektierteEigenschaft == null || 
                EigenschaftenEinstellungenVM.SelektierteEigenschaft.EigenschaftenTyp == null || 
                EigenschaftenEinstellungenVM.SelektierteEigenschaft.EigenschaftenTyp.Kuerzel != "C")
            {
                //Sofern die ausgewählte Eigenschaft nicht vom Typ 'Combobox' ist,
                //dann nicht bearbeitbarmachen
                grdEigenschaftsWerte.Item.Enabled = false;
                etxtEigenschaftsWerteName.Item.Enabled = false;
                etxtEigenschaftsWerteKuerzel.Item.Enabled = false;
                btnEigenschaftsWertSpeichern.Item.Enabled = false;
                btnEigenschaftsWertAbbrechen.Item.Enabled = false;
                btnEigenschaftsWertNeu.Item.Enabled = false;
                btnEigenschaftsWertLoeschen.Item.Enabled = false;
            }
            else
            {
                grdEigenschaftsWerte.Item.Enabled = true;
                etxtEigenschaftsWerteName.Item.Enabled = true;
                etxtEigenschaftsWerteKuerzel.Item.Enabled = true;
                btnEigenschaftsWertSpeichern.Item.Enabled = true;
                btnEigenschaftsWertAbbrechen.Item.Enabled = true;
                // Adding values is possible only in the standard language. With a non-null Sprache
                // that differs from StandardSprache, the new-value button is disabled; a null
                // Sprache counts as standard and enables it. The grid, the edit fields and the
                // save and cancel buttons stay enabled in every language.
                if (StatischeDatenVM.Sprache != null && StatischeDatenVM.Sprache != StatischeDatenVM.StandardSprache)
                {
                    btnEigenschaftsWertNeu.Item.Enabled = false;
                }
                else
                {
                    btnEigenschaftsWertNeu.Item.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Enables the platform and language combos at the top for the tabs whose data depend on
        /// them and locks them for the others.
        /// </summary>
        private void HauptControlsAktivSetzen(bool pPlattform, bool pSprachen)
        {
            // A combo with focus cannot be disabled, so focus is taken off first.
            if (cbxPlattform.Active && !pPlattform)
                cbxPlattform.Active = false;
            // Enabled follows the flag in both directions; only disabling needs the focus check
            // above.
            cbxPlattform.Item.Enabled = pPlattform;
            if (cbxSprache.Active && !pSprachen)
                cbxSprache.Active = false;
            cbxSprache.Item.Enabled = pSprachen;
        }
        #endregion
        #endregion
    }
}
