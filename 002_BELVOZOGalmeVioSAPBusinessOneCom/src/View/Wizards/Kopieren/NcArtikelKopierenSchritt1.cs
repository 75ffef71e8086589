/*
 * Builds the first step of a two-step wizard, in which the user picks a source platform and sets a
 * row of boolean flags, from AktivUebernehmen through DokumenteUebernehmen. The form does not
 * create its view model; it takes the step-one part of a store object passed to the constructor,
 * so another step built from the same store sees the same choices. Each checkbox is two-way bound
 * to one flag, three of them also get their enabled state from a matching property, and every
 * button forwards to a view model command. Controls are looked up first, then the header is
 * styled, then the bindings attach to those controls.
 */
using SAPbouiCOM.Framework;
using System;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren.NcArtikelKopierenSchritt1", "View/Wizards/Kopieren/NcArtikelKopierenSchritt1.b1f")]
    class NcArtikelKopierenSchritt1 : Framework.General.View.NcUserFormBase
    {
        #region Designer-Code
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Button btnNext;
        private SAPbouiCOM.Button btnPrevious;
        private SAPbouiCOM.Button btnCancel;
        private SAPbouiCOM.StaticText stxSchritt;
        private SAPbouiCOM.Button btnAuswahl;
        private SAPbouiCOM.Button btnAuswahlAufheben;
        #endregion
        #region ViewModel
        /// <summary>
        /// Stays null until the constructor runs, and afterwards refers to the same object the
        /// store holds.
        /// </summary>
        NcArtikelKopieren1VM mVM;

        /// <summary>
        /// Reads mSchritt1VM from the shared store, so pVM must not be null; a null store throws a
        /// NullReferenceException before the form is usable.
        /// </summary>
        public NcArtikelKopierenSchritt1(NcArtikelKopierenStoreVM pVM)
        {
            mVM = pVM.mSchritt1VM;
        }
        #endregion
        #region Binden der Controls
        /// <summary>
        /// Every binding here uses a control field assigned in OnInitializeComponent, so this
        /// method must run after that method.
        /// </summary>
        public override async Task BindControlsAsync()
        {
            #region Formularbezogen-Controls
            BindFormCloseEventAsync(mVM);
            // While Updating is true the form is frozen, so a batch of view model changes is drawn
            // once rather than control by control.
            await BindFormFreezeValueAsync(mVM, nameof(NcArtikelKopieren1VM.Updating));

            BindButtonCommand(btnNext, mVM, nameof(NcArtikelKopieren1VM.NextCmd));
            BindButtonCommand(btnPrevious, mVM, nameof(NcArtikelKopieren1VM.PreviousCmd));
            BindButtonCommand(btnCancel, mVM, nameof(NcArtikelKopieren1VM.CancelCmd));
            BindButtonCommand(btnAuswahl, mVM, nameof(NcArtikelKopieren1VM.AuswahlCmd));
            BindButtonCommand(btnAuswahlAufheben, mVM, nameof(NcArtikelKopieren1VM.AuswahlAufhebenCmd));
            #endregion

            new ViewModel.Wizards.Varianten.Zusammenfuehren.NcVarianteFinalVM(null);

            await BindCheckBoxValueAsync(cbAktiv, mVM, nameof(NcArtikelKopieren1VM.AktivUebernehmen));
            await BindCheckBoxValueAsync(cbWebBezeichnung, mVM, nameof(NcArtikelKopieren1VM.WebBezeichnungUebernehmen));
            await BindCheckBoxValueAsync(cbHersteller, mVM, nameof(NcArtikelKopieren1VM.HerstellerUebernehmen));
            // Hersteller, Verkaufseinheit and Kategorien also take their enabled state from the
            // matching ...Erlaubt property, so the view model can grey out these flags on its own.
            await BindControlEnabledAsync(cbHersteller.Item, mVM, nameof(NcArtikelKopieren1VM.HerstellerUebernehmenErlaubt));
            await BindCheckBoxValueAsync(cbMengeneinheit, mVM, nameof(NcArtikelKopieren1VM.MengeneinheitUebernehmen));
            await BindCheckBoxValueAsync(cbVerkaufseinheit, mVM, nameof(NcArtikelKopieren1VM.VerkaufseinheitUebernehmen));
            await BindControlEnabledAsync(cbVerkaufseinheit.Item, mVM, nameof(NcArtikelKopieren1VM.VerkaufseinheitUebernehmenErlaubt));
            await BindCheckBoxValueAsync(cbLangbeschreibung, mVM, nameof(NcArtikelKopieren1VM.LangbeschreibungUebernehmen));
            await BindCheckBoxValueAsync(cbKurzbeschreibung, mVM, nameof(NcArtikelKopieren1VM.KurzbeschreibungUebernehmen));
            await BindCheckBoxValueAsync(cbMetadaten, mVM, nameof(NcArtikelKopieren1VM.MetadatenUebernehmen));
            await BindCheckBoxValueAsync(cbPreise, mVM, nameof(NcArtikelKopieren1VM.PreiseUebernehmen));
            await BindCheckBoxValueAsync(cbBilder, mVM, nameof(NcArtikelKopieren1VM.BilderUebernehmen));
            await BindCheckBoxValueAsync(cbKategorien, mVM, nameof(NcArtikelKopieren1VM.KategorienUebernehmen));
            await BindControlEnabledAsync(cbKategorien.Item, mVM, nameof(NcArtikelKopieren1VM.KategorienUebernehmenErlaubt));
            await BindCheckBoxValueAsync(cbEigenschaften, mVM, nameof(NcArtikelKopieren1VM.EigenschaftenUebernehmen));
            await BindCheckBoxValueAsync(cbCrossSellingProdukte, mVM, nameof(NcArtikelKopieren1VM.CrossSellingProdukteUebernehmen));
            await BindCheckBoxValueAsync(cbDokumente, mVM, nameof(NcArtikelKopieren1VM.DokumenteUebernehmen));
            // The combobox entries come from Plattformen and are bound before the selected value
            // SelektierteQuellPlattform.
            BindComboBoxValidValues(cbxPlattform, mVM, nameof(NcArtikelKopieren1VM.Plattformen), true);
            await BindComboBoxValueAsync(cbxPlattform, mVM, nameof(NcArtikelKopieren1VM.SelektierteQuellPlattform));
        }
        #endregion
        #region Controls
        /// <summary>
        /// Each designer item is fetched by its ID and cast to its control type, and a wrong ID or
        /// type throws here. OnCustomInitialize is called last because it uses pbxHeader and
        /// stxSchritt.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.btnNext = ((SAPbouiCOM.Button)(this.GetItem("Item_8").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_9").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_10").Specific));
            this.stxSchritt = ((SAPbouiCOM.StaticText)(this.GetItem("Item_11").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_15").Specific));
            this.cbxPlattform = ((SAPbouiCOM.ComboBox)(this.GetItem("Item_16").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_17").Specific));
            this.cbWebBezeichnung = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_18").Specific));
            this.cbHersteller = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_19").Specific));
            this.cbMengeneinheit = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_20").Specific));
            this.cbVerkaufseinheit = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_21").Specific));
            this.cbLangbeschreibung = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_22").Specific));
            this.cbKurzbeschreibung = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_23").Specific));
            this.cbMetadaten = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_24").Specific));
            this.cbPreise = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_25").Specific));
            this.cbBilder = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_26").Specific));
            this.cbKategorien = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_27").Specific));
            this.cbEigenschaften = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_28").Specific));
            this.cbCrossSellingProdukte = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_29").Specific));
            this.cbDokumente = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_30").Specific));
            this.cbAktiv = ((SAPbouiCOM.CheckBox)(this.GetItem("Item_31").Specific));
            this.btnAuswahl = ((SAPbouiCOM.Button)(this.GetItem("Item_1").Specific));
            this.btnAuswahlAufheben = ((SAPbouiCOM.Button)(this.GetItem("Item_2").Specific));
            OnCustomInitialize();
        }

        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.ComboBox cbxPlattform;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.CheckBox cbAktiv;
        private SAPbouiCOM.CheckBox cbWebBezeichnung;
        private SAPbouiCOM.CheckBox cbHersteller;
        private SAPbouiCOM.CheckBox cbMengeneinheit;
        private SAPbouiCOM.CheckBox cbVerkaufseinheit;
        private SAPbouiCOM.CheckBox cbLangbeschreibung;
        private SAPbouiCOM.CheckBox cbKurzbeschreibung;
        private SAPbouiCOM.CheckBox cbMetadaten;
        private SAPbouiCOM.CheckBox cbPreise;
        private SAPbouiCOM.CheckBox cbBilder;
        private SAPbouiCOM.CheckBox cbKategorien;
        private SAPbouiCOM.CheckBox cbEigenschaften;
        private SAPbouiCOM.CheckBox cbCrossSellingProdukte;
        SAPbouiCOM.CheckBox cbDokumente;

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // The image path is built at runtime from the application's startup folder, so the
            // file has to be present in a Resources subfolder next to the executable.
            pbxHeader.Picture = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "VarWizKopieren1.jpg");

            // The step caption is set to 11 point and bold in code, after the control has been
            // fetched.
            stxSchritt.Item.FontSize = 11;
            stxSchritt.Item.TextStyle = (int)SAPbouiCOM.BoTextStyle.ts_BOLD;
        }
        #endregion
    }
}
