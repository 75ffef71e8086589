using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.ComponentModel;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Preise
{
    /// <summary>
    /// View-Model für den Reiter 'Preise' in der Artikelpflege
    /// </summary>
    public class NcPreiseArtikelpflegeVM: NcBaseVM
    {
        #region Class-Variables

        private NcArtikelpflegeVM mArtikelpflegeVM;
        private NcObservableCollection<NcPreisVM> mArtikelpreise;
        private List<NcPreisVM> mGeloeschteArtikelpreise;
        private NcPreisVM mSelectedArtikelpreis;
        private NcObservableCollection<NeDataSource> mPriceDataSources = new NcObservableCollection<NeDataSource>();

        #endregion

        #region Public Properties
        /// <summary>
        /// Referenz auf die Artikelpflege
        /// </summary>
        public NcArtikelpflegeVM ArtikelpflegeVM
        {
            get { return mArtikelpflegeVM; }
        }

        /// <summary>
        /// Liste der Artikelpreise. 
        /// </summary>
        public NcObservableCollection<NcPreisVM> Artikelpreise
        {
            // Prices load lazily on first access.
            get
            {
                if (mArtikelpreise == null)
                {
                    ArtikelpreiseLaden();
                }
                return mArtikelpreise;
            }
            set
            {
                SetField(ref mArtikelpreise, value, true);
            }
        }

        /// <summary>
        /// Aktuell ausgewählter Artikelpreis
        /// </summary>
        public NcPreisVM SelectedArtikelpreis
        {
            get
            {
                return mSelectedArtikelpreis;
            }
            set
            {
                // The delete command depends on the selection, so its CanExecute state is raised
                // again.
                SetField(ref mSelectedArtikelpreis, value);
                (RemovePriceCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Datenquelle der Preise. Nach dem Setzen wird der Inhalt der Seite in Abhängigkeit von der Plattform neu geladen.
        /// </summary>
        public NeDataSource PreiseSource
        {
            set
            {
                // The chosen source is written to the item platform, and the prices are reloaded
                // without rebuilding the source options, because they do not change here.
                SetProperty(mArtikelpflegeVM.ItemPlatform, x => x.UPricesSource, value.DataSourceToDBString());
                ArtikeldatenLaden(false);
            }
            get
            {
                return mArtikelpflegeVM.ItemPlatform.UPricesSource.DBStringToDataSource();
            }
        }

        /// <summary>
        /// Konditionen aus denen beim Setzen des Datenquellen-Index die aktuelle Datenquelle ausgewählt wird
        /// </summary>
        public NcObservableCollection<NeDataSource> PriceDataSources
        {
            get { return mPriceDataSources; }
        }

        /// <summary>
        /// Command für das Hinzufügen einer Kondition
        /// </summary>
        public ICommand AddPriceCommand { get; protected set; }

        /// <summary>
        /// Command für das Löschen einer Kondition
        /// </summary>
        public ICommand RemovePriceCommand { get; protected set; }
        #endregion

        /// <summary>
        /// Konstruktor für die Ansicht
        /// </summary>
        /// <param name="pArtikelpflegeVM">Referenz auf die Artikelpflege, um einige Eigenschaften zu übernehmen und dem ViewState an alle registrieren zu können</param>
        public NcPreiseArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM)
            : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;

            mGeloeschteArtikelpreise = new List<NcPreisVM>();

            CommandsHinzufuegen();

            mArtikelpflegeVM.BasisdatenArtikelpflegeVM.PropertyChanged += BasisdatenArtikelpflegeVM_PropertyChanged;
        }

        /// <summary>
        /// Registrierung an die Basisdaten, um festzustellen, dass sich die Datenquelle der Preise geändert hat
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BasisdatenArtikelpflegeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of the price source in the base data triggers a reload.
            if (e == null || e.PropertyName != "PreiseSource")
                return;

            // Here the source options are rebuilt as well, because the base data may have changed
            // what is selectable.
            ArtikeldatenLaden(true);
        }

        /// <summary>
        /// Opens the customer group picker for the selected price.
        /// </summary>
        internal async Task OpenCustomerGroupSelectionAsync ()
        {
            // Auswahlliste für Matchcodeauswahl
            NcDbOCRG tmpDbKundengruppen = new NcDbOCRG(new NcBusinessOneInterfaceItemModel());
            Dictionary<string, string> tmpDicSpaltenNamen = new Dictionary<string, string>();

            tmpDicSpaltenNamen.Add("GroupName", "Kundengruppe");

            // The selected price is passed as the target, and the choice is written to its
            // property "KundengruppeDo".
            NcAuswahlListeVM tmpAuswahlVM = new NcAuswahlListeVM(tmpDbKundengruppen.Select().Cast<object>().ToList(), tmpDicSpaltenNamen, mSelectedArtikelpreis, "KundengruppeDo");
            NcAuswahlListeV tmpAuswahlliste = new NcAuswahlListeV(tmpAuswahlVM);

            await tmpAuswahlliste.BindControlsAsync();
            // The dialog is modal, so the method finishes only after it closes.
            await tmpAuswahlliste.ShowFormAsync(pWarten: true);

        }

        /// <summary>
        /// Konditionen laden und die Datenquellen-Indexe sowie die Preislistenrabatte mit dem geladenen Wert neu für die View setzen
        /// </summary>
        /// <param name="pLoadDataSourceOptions">Wenn true, dann werden die Datenquellen aktualisiert(true als Standardwert)</param>
        internal void ArtikeldatenLaden(bool pLoadDataSourceOptions = true)
        {
            ArtikelpreiseLaden();

            if (pLoadDataSourceOptions)
            {
                SetDataSourcesForFields();
            }

            (AddPriceCommand as NcCommand).OnCanExecuteChanged();
            (RemovePriceCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Alle Artikelpreise für die Artikelpreislisten laden (Datenquelle beachten)
        /// </summary>
        private void ArtikelpreiseLaden()
        {
            // A reload throws away deletions that were not saved yet, because the rows come back
            // from the database.
            mGeloeschteArtikelpreise.Clear();

            // When static data is missing, nothing is loaded and mArtikelpreise stays as it was,
            // so on the first call Artikelpreise returns null.
            if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen.Count <= 0)
                return;

            // Immer die Konditionen der aktuelle Plattform verwenden (wenn vorhanden), ansonsten der Master-Plattform, ansonsten Standardplattform
            string tmpItemPlatformCode = mArtikelpflegeVM.ItemPlatform.GetPropertyValue(mArtikelpflegeVM.ItemStandardPlatform, mArtikelpflegeVM.MasterItemPlatform, mArtikelpflegeVM.MasterItemStandardPlatform,
                mArtikelpflegeVM.ItemPlatform.UPricesSource.DBStringToDataSource(), 
                mArtikelpflegeVM.ItemStandardPlatform.DBStringToDataSource(p => p.UPricesSource),
                mArtikelpflegeVM.MasterItemPlatform.DBStringToDataSource(p => p.UPricesSource), 
                p => p.Code, "ArtikelpreiseLaden");

            NcDbNCITEMPRICE tmpDB = new NcDbNCITEMPRICE(new NcBusinessOneInterfaceItemModel());

            IList<NcDoNCITEMPRICE> tmpItemPrices = tmpDB.PreiseDesArtikelsAbrufen(tmpItemPlatformCode);
            
            List<NcPreisVM> tmpArtikelPreise = new List<NcPreisVM>();

            foreach(NcDoNCITEMPRICE tmpDo in tmpItemPrices)
            {
                tmpArtikelPreise.Add(new NcPreisVM(tmpDo, this));
            }
            // PreiseSortieren sorts the list again by group, quantity and dates.
            tmpArtikelPreise = tmpArtikelPreise.OrderBy(t => t.Preis).ToList();

            PreiseSortieren(tmpArtikelPreise);
        }

        /// <summary>
        /// Speichern von Artikelpreisen...
        /// </summary>
        internal void ArtikelPreiseSpeichern()
        {
            // Prices are saved only when this platform owns them. With another source, the rows
            // shown belong to the standard or master platform and must not be written under this
            // item platform.
            if (PreiseSource != NeDataSource.Keine)
                return;

            NcDbNCITEMPRICE tmpDB = new NcDbNCITEMPRICE(new NcBusinessOneInterfaceItemModel());
            List<NcDoNCITEMPRICE> tmpItemPrices = new List<NcDoNCITEMPRICE>();

            foreach (NcPreisVM tmpViewModel in Artikelpreise)
            {
                tmpItemPrices.Add(tmpViewModel.PreisDo);
            }

            // All current rows are saved first, then the removed ones are deleted. The removed
            // list is cleared only after every delete has run.
            tmpDB.SaveBatch(mArtikelpflegeVM.ItemPlatform.Code, tmpItemPrices);

            foreach(NcPreisVM tmpLoeschen in mGeloeschteArtikelpreise)
            {
                tmpDB.DeleteSingle(tmpLoeschen.PreisDo);                
            }

            mGeloeschteArtikelpreise.Clear();
        }

        /// <summary>
        /// Durch diesen Aufruf wird die View aktualisiert
        /// </summary>
        private void SetDataSourcesForFields()
        {
            // This platform is always offered. The standard platform is added only when another
            // platform is selected, and the master platform only for variants.
            List<NeDataSource> tmpDataSourcesForFields = new List<NeDataSource>
            {
                NeDataSource.Keine
            };

            if (mArtikelpflegeVM.StandardPlattformAusgewaehlt == false)
                tmpDataSourcesForFields.Add(NeDataSource.Standardplattform);

            if (mArtikelpflegeVM.ArtikelIstVariante == true)
                tmpDataSourcesForFields.Add(NeDataSource.MasterItem);

            PriceDataSources.ReplaceRange(tmpDataSourcesForFields);
            // Raised after the options are replaced, so the selection box picks up the current
            // source again.
            OnPropertyChanged("PreiseSource");
        }

        /// <summary>
        /// Anlegen der Commands
        /// </summary>
        private void CommandsHinzufuegen()
        {
            AddPriceCommand = new NcCommand(parameter =>
            {
                // A call without a parameter adds nothing.
                if (parameter == null)
                    return;

                PreisHinzufuegen();
            }, PreisAddCanExecute);

            RemovePriceCommand = new NcCommand(PreisEntfernen, PreisDeleteCanExecute);
        }

        /// <summary>
        /// <see cref="ICommand.CanExecute(object)"/>, ermittelt, ob der Befehl ausgeführt werden kann.
        /// </summary>
        /// <param name="pParameter">Wird allerdings nicht verwertet</param>
        /// <returns></returns>
        private bool PreisAddCanExecute (object pParameter)
        {
            // Prices can only be edited when this platform is the source.
            if (PreiseSource != NeDataSource.Keine)
                return false;

            return true;
        }

        /// <summary>
        /// <see cref="ICommand.CanExecute(object)"/>, ermittelt, ob der Befehl ausgeführt werden kann.
        /// </summary>
        /// <param name="pParameter">Wird allerdings nicht verwertet</param>
        /// <returns></returns>
        private bool PreisDeleteCanExecute(object pParameter)
        {
            if (SelectedArtikelpreis == null || PreiseSource != NeDataSource.Keine)
                return false;

            return true;
        }

        /// <summary>
        /// Preis entfernen
        /// </summary>
        /// <param name="pParameter">Wird allerdings nicht verwertet</param>
        private void PreisEntfernen (object pParameter)
        {
            if (SelectedArtikelpreis == null)
                return;

            string tmpFehlermeldung = string.Empty;

            // Deleting the base price is refused while its group still has other prices.
            if (PreisLoeschenErlaubt(SelectedArtikelpreis, SelectedArtikelpreis.DatumVon, SelectedArtikelpreis.DatumBis,
                SelectedArtikelpreis.KundengruppeCode, ref tmpFehlermeldung) == false)
            {
                ShowNotification(tmpFehlermeldung);
                return;
            }

            // Updating is set around the list rebuild, and the view state then switches to editing
            // so the change can be saved.
            Updating = true;
            // The removed price is remembered so ArtikelPreiseSpeichern can delete it from the
            // database later.
            mGeloeschteArtikelpreise.Add(SelectedArtikelpreis);

            List<NcPreisVM> tmpArtikelpreise = Artikelpreise.ToList();
            tmpArtikelpreise.Remove(SelectedArtikelpreis);

            PreiseSortieren(tmpArtikelpreise);
            // Clearing the selection also refreshes RemovePriceCommand through the setter.
            SelectedArtikelpreis = null;


            Updating = false;
            ViewState.ChangeViewState(NeViewState.Edit);
        }

        /// <summary>
        /// Einen neuen Preis 'anlegen'
        /// Es wird nur ein ItemPrice als DO erzeugt, dann die Liste neu erstellt, erneut an die DataGrid gebunden
        /// </summary>
        private void PreisHinzufuegen ()
        {
            // These are the same guards as in ArtikelpreiseLaden. Without customer groups no price
            // can be created.
            if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null ||
                mArtikelpflegeVM.StatischeDaten.Kundengruppen == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen.Count <= 0)
                return;

            Updating = true;

            NcDoNCITEMPRICE tmpItemPrice = new NcDoNCITEMPRICE();
            tmpItemPrice.UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code;
            tmpItemPrice.UPrice = 0;
            tmpItemPrice.UOldPrice = 0;

            if (SelectedArtikelpreis != null)
            {
                // The new price takes the group of the selected row. Convert.ToInt32 throws if
                // that code is not numeric.
                tmpItemPrice.UCustomerGroupCode = Convert.ToInt32(SelectedArtikelpreis.KundengruppeCode);
            }
            else
            {
                // With no selection, the first customer group of the static data is used.
                NcDoOCRG tmpKundengruppe = mArtikelpflegeVM.StatischeDaten.Kundengruppen.FirstOrDefault();

                if (tmpKundengruppe != null)
                {
                    tmpItemPrice.UCustomerGroupCode = tmpKundengruppe.GroupCode;
                }
            }
            
            // The group must be set before this call, because the free quantity is counted per
            // group.
            tmpItemPrice.UQuantityFrom = NaechsteFreieStaffelmengeErmitteln(tmpItemPrice.UCustomerGroupCode.ToString());

            // Work on a copy and then replace the contents, so the bound collection instance stays
            // the same.
            List<NcPreisVM> tmpArtikelpreise = Artikelpreise.ToList();
            tmpArtikelpreise.Add(new NcPreisVM(tmpItemPrice, this));

            PreiseSortieren(tmpArtikelpreise);

            Updating = false;
            ViewState.ChangeViewState(NeViewState.Edit);
        }

        /// <summary>
        /// Ermittlung der nächsten freien Staffelmenge in Abhängigkeit von der übergebenen Kundengruppe.
        /// </summary>
        /// <param name="pCustomerGroupCode"></param>
        /// <returns></returns>
        internal double NaechsteFreieStaffelmengeErmitteln (string pCustomerGroupCode)
        {
            // If there is no group or no price in the group, the result is 1, so the first price
            // of a group becomes its base price.
            if (string.IsNullOrEmpty(pCustomerGroupCode) == true)
                return 1;

            List<NcPreisVM> tmpPreise = Artikelpreise.Where(a => a.KundengruppeCode == pCustomerGroupCode).ToList();

            if (tmpPreise == null || tmpPreise.Count <= 0)
                return 1;

            // The next free quantity is one above the highest quantity in the group. With 1, 5 and
            // 10 it gives 11, with 2.5 it gives 3.5, and a maximum of 0 or less gives 1.
            double tmpMaxMenge = tmpPreise.Max(p => p.AbMenge);

            if (tmpMaxMenge <= 0)
                tmpMaxMenge = 1;
            else
                tmpMaxMenge++;

            return tmpMaxMenge;
        }

        /// <summary>
        /// Prüfung, ob eine übergebene Menge für eine übergebene Kundengruppe gültig ist,
        /// 
        /// Es wird bei einer Überschneidung der Zeiträume eine Fehlermeldung zurückgeliefert
        /// 
        /// Preise ohne Datumsbezug und mit einer Menge > 1 können nicht erfasst werden, 
        /// wenn es bereits Konditionen für diese Kundengruppe gibt
        /// 
        /// </summary>
        /// <param name="pArtikelPreisVM">Der Artikelpreis, bei dem die Staffelmenge geändert wird, weil das Binding in der View noch nicht aktualisiert wurde</param>
        /// <param name="pMenge">Die zu prüfende Menge</param>
        /// <param name="pFehlermeldungAnzeigen">Wenn true, dann wird über einen Notificationdialog die Fehlermeldng angezeigt</param>
        /// <returns></returns>
        internal bool StaffelmengeGueltig (NcPreisVM pArtikelPreisVM, double pMenge, bool pFehlermeldungAnzeigen = true)
        {
            if (pArtikelPreisVM == null || string.IsNullOrEmpty(pArtikelPreisVM.KundengruppeCode) == true)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification("Keine Kundengruppe gewählt!");

                return false;
            }

            // Quantity 0 or less is rejected before any overlap check.
            if (pMenge <= 0)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification ("Die Staffelmenge muss größer 0 sein!");

                return false;
            }

            // Only prices of the same group and the same quantity can conflict in time. The price
            // itself is excluded because the grid binding may still hold its old quantity.
            List<NcPreisVM> tmpPreise = Artikelpreise.Where(a => a.KundengruppeCode == pArtikelPreisVM.KundengruppeCode && 
            a != pArtikelPreisVM && a.AbMenge == pMenge).ToList();

            string tmpFehlermeldung = string.Empty;

            if (PruefenObSichZeitraeumeUberschneiden(pArtikelPreisVM.DatumVon, pArtikelPreisVM.DatumBis, tmpPreise, ref tmpFehlermeldung) == true)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification(tmpFehlermeldung);

                return false;
            }

            if (PreiseOhneDatumsbezugGueltig(pArtikelPreisVM, pArtikelPreisVM.DatumVon, pArtikelPreisVM.DatumBis,
                pArtikelPreisVM.KundengruppeCode, pMenge, ref tmpFehlermeldung) == false)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification(tmpFehlermeldung);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Prüfung, ob der angegebene Zeitrum für den angegebenen Artikelpreis und die Staffelmenge gültig ist (keine Überschneidung mit bereits vorhandenen)
        /// 
        /// Preise ohne Datumsbezug und mit einer Menge > 1 können nicht erfasst werden, 
        /// wenn es bereits Konditionen für diese Kundengruppe gibt
        /// 
        /// </summary>
        /// <param name="pArtikelPreisVM">Der Artikelpreis, bei dem die Staffelmenge geändert wird, weil das Binding in der View noch nicht aktualisiert wurde</param>
        /// <param name="pDatumVon">Datum von (null, wenn ohne Bezug)</param>
        /// <param name="pDatumBis">Datum bis (null, wenn ohne Bezug)</param>
        /// <param name="pFehlermeldungAnzeigen">Wenn true, dann wird über einen Notificationdialog die Fehlermeldng angezeigt</param>
        /// <returns></returns>
        internal bool ZeitraumGueltig (NcPreisVM pArtikelPreisVM, DateTime? pDatumVon, DateTime? pDatumBis, bool pFehlermeldungAnzeigen = true)
        {

            // This uses the price's current quantity, while the dates come from the parameters
            // because they are not yet written back to the price.
            List<NcPreisVM> tmpPreise = Artikelpreise.Where(a => a.KundengruppeCode == pArtikelPreisVM.KundengruppeCode &&
                a != pArtikelPreisVM && a.AbMenge == pArtikelPreisVM.AbMenge).ToList();

            string tmpFehlermeldung = string.Empty;

            if (PruefenObSichZeitraeumeUberschneiden(pDatumVon, pDatumBis, tmpPreise, ref tmpFehlermeldung) == true)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification(tmpFehlermeldung);

                return false;
            }

            if (PreiseOhneDatumsbezugGueltig(pArtikelPreisVM, pDatumVon, pDatumBis,
                pArtikelPreisVM.KundengruppeCode, pArtikelPreisVM.AbMenge, ref tmpFehlermeldung) == false)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification(tmpFehlermeldung);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Ermittlung der Auswiurkungen beim Wechsel der Kundengruppe bei einem bereits bestehenden Preis. Die Fehlermeldung wird nur bei pFehlermeldungAnzeigen = true auch angezeigt (nicht für Blattwechsel). 
        /// Nachdem die Rückgabe pAlsBasispreisSetzen = true ist, dann direkt den Dialog anzeigen, denn der ComboBox ist neu gesetzt worden und die Nachfrage kommt sonst nicht.
        /// </summary>
        /// <param name="pArtikelPreisVM">Der Artikelpreis, bei dem die Staffelmenge geändert wird, weil das Binding in der View noch nicht aktualisiert wurde</param>
        /// <param name="pNeueCustomerGroupCode">Die neue Kundengruppe</param>
        /// <param name="pAlteCustomerGroupCode">Die alte Kundengruppe, wird zur Ermittlung, ob der Preis noch anderen Preisen existiert benötigt</param>
        /// <param name="pAlsBasispreisSetzen">Gibt auf true gesetzt den Hinweis, ob der Preis ohne Datumsbezug mit Menge 1 existiert oder bei Preisen mit Datumsbezug es zu einer Schnittmenge kommt</param>
        /// <param name="pFehlermeldungAnzeigen">Wenn true, dann wird über einen Notificationdialog die Fehlermeldng angezeigt</param>
        internal bool KundengruppeWechselnErlaubt(NcPreisVM pArtikelPreisVM, string pNeueCustomerGroupCode, string pAlteCustomerGroupCode, out bool pAlsBasispreisSetzen, bool pFehlermeldungAnzeigen = true)
        {
            pAlsBasispreisSetzen = false;

            string tmpFehlermeldung = string.Empty;

            // The price may only leave its old group if that does not strip the group of its base
            // price. This is the only check that rejects the change.
            if (PreisLoeschenErlaubt(pArtikelPreisVM, pArtikelPreisVM.DatumVon, pArtikelPreisVM.DatumBis,
                pAlteCustomerGroupCode, ref tmpFehlermeldung) == false)
            {
                if (pFehlermeldungAnzeigen)
                    ShowNotification(tmpFehlermeldung);

                return false;
            }

            // Conflicts in the new group never block the change. They only set
            // pAlsBasispreisSetzen, so the caller can ask the user right away.
            List<NcPreisVM> tmpPreise = Artikelpreise.Where(a => a.KundengruppeCode == pNeueCustomerGroupCode &&
                a != pArtikelPreisVM && a.AbMenge == pArtikelPreisVM.AbMenge).ToList();

            string tmpFehlermeldung2 = String.Empty;

            // The message from this check is not shown. Only the flag reaches the caller.
            if (PruefenObSichZeitraeumeUberschneiden(pArtikelPreisVM.DatumVon, pArtikelPreisVM.DatumBis, tmpPreise, ref tmpFehlermeldung2) == true)
            {
                pAlsBasispreisSetzen = true;
            }

            if (PreiseOhneDatumsbezugGueltig(pArtikelPreisVM, pArtikelPreisVM.DatumVon, pArtikelPreisVM.DatumBis,
                pNeueCustomerGroupCode, pArtikelPreisVM.AbMenge, ref tmpFehlermeldung2) == false)
            {
                pAlsBasispreisSetzen = true;
            }

            return true;
        }

        /// <summary>
        /// Prüfung ob die übergebenen Sätze keinen Zeitraum überschneiden
        /// </summary>
        /// <param name="pDatumVon">Datum von (null, wenn ohne Bezug)</param>
        /// <param name="pDatumBis">Datum bis (null, wenn ohne Bezug)</param>
        /// <param name="pPreise">Liste der Artikelpreise, aus denen heraus die zu prüfende Kundengruppenstaffelmenge herausgefiltert wurde</param>
        /// <param name="pFehlermeldung">Fehlermeldung wird zurückgegeben</param>
        /// <returns>Liefert true, wenn es bereits einen bereits vorhandenen Preis mit diesem Zeitraum gibt</returns>
        private bool PruefenObSichZeitraeumeUberschneiden (DateTime? pDatumVon, DateTime? pDatumBis, List<NcPreisVM> pPreise, ref string pFehlermeldung)
        {
            if (pPreise == null || pPreise.Count <= 0)
                return false;

            // The message is set before any result is known. Callers read it only when this method
            // returns true.
            pFehlermeldung = "Preis oder Staffelmenge im gleichen Zeitraum bereits vorhanden!";

            DateTime? tmpDatumVon = DatumErmitteln(pDatumVon);
            DateTime? tmpDatumBis = DatumErmitteln(pDatumBis);

            // Beide Termine ohne Bezug, somit darf es nur einen Artikelpreis geben
            // Es darf nur einen Zeittraum ohne Bezug geben

            if (tmpDatumVon.HasValue == false && tmpDatumBis.HasValue == false)
            {
                if (pPreise.FirstOrDefault(a => DatumErmitteln(a.DatumVon).HasValue == false && DatumErmitteln(a.DatumBis).HasValue == false) != null)
                    return true;

                return false;
            }

            List<NcPreisVM> tmpPreiseMitDatumbezug = pPreise.Where(a => DatumErmitteln(a.DatumVon).HasValue == true || DatumErmitteln(a.DatumBis).HasValue == true).ToList();

            // Open ends are widened to the full DateTime range so the checks below can compare
            // closed intervals. A new price from day 10 with no end becomes day 10 to
            // DateTime.MaxValue.
            if (tmpDatumVon.HasValue == false)
                tmpDatumVon = DateTime.MinValue;

            if (tmpDatumBis.HasValue == false)
                tmpDatumBis = DateTime.MaxValue;


            // Only dated prices are compared here. An undated price only conflicts with another
            // undated one, and that case is handled above.
            foreach (NcPreisVM tmpPreis in tmpPreiseMitDatumbezug)
            {
                DateTime? tmpDatumVonPreis = DatumErmitteln(tmpPreis.DatumVon);
                DateTime? tmpDatumBisPreis = DatumErmitteln(tmpPreis.DatumBis);

                // Bounds are inclusive, so ranges that only touch on one day still count as
                // overlapping. An existing price from day 1 to day 10 conflicts with a new one
                // from day 10 to day 20 through the first check.
                if (tmpDatumVonPreis.HasValue == true && tmpDatumBisPreis.HasValue == true)
                {
                    // Prüfung ob der Zeitraum innerhalb des Zeitraums liegt
                    if (tmpDatumBisPreis >= tmpDatumVon && tmpDatumBisPreis <= tmpDatumBis)
                        return true;

                    if (tmpDatumVonPreis >= tmpDatumVon && tmpDatumVonPreis <= tmpDatumBis)
                        return true;

                    if (tmpDatumVonPreis <= tmpDatumVon && tmpDatumBisPreis >= tmpDatumBis)
                        return true;
                }

                // An existing price with a start and no end runs forever, so it overlaps whenever
                // it starts no later than the new end.
                if (tmpDatumVonPreis.HasValue == true && tmpDatumBisPreis.HasValue == false)
                {
                    if (tmpDatumVonPreis <= tmpDatumBis)
                        return true;
                }

                // An existing price with an end and no start has run since the beginning, so it
                // overlaps whenever it ends no earlier than the new start.
                if (tmpDatumVonPreis.HasValue == false && tmpDatumBisPreis.HasValue == true)
                {
                    if (tmpDatumBisPreis >= tmpDatumVon)
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Prüfung, ob ein Preis ohne Datumsbezug für die Kundengruppe existiert
        /// 
        /// Ein Preis mit einem Datumsbezug kann nur angelegt werden, wenn es eine allgemeinen Preis ohne Datumsbezug für diese Kundengruppe gibt (pAbMenge muss = 1 sein, denn bei
        /// einem Preis mit Menge >1 gilt weiterhin der Preis mit der Menge 1)
        /// </summary>
        /// <param name="pArtikelPreisVM">Der Artikelpreis, bei dem die Staffelmenge geändert wird, weil das Binding in der View noch nicht aktualisiert wurde</param>
        /// <param name="pDatumVon">Datum von (null, wenn ohne Bezug)</param>
        /// <param name="pDatumBis">Datum bis (null, wenn ohne Bezug)</param>
        /// <param name="pCustomerGroupCode">Kundengruppe</param>
        /// <param name="pAbMenge">Menge</param>
        /// <param name="pFehlermeldung">Fehlermeldung wird zurückgegeben</param>
        /// <returns>Liefert true, wenn der Preis gültig ist</returns>
        private bool PreiseOhneDatumsbezugGueltig(NcPreisVM pArtikelPreisVM, DateTime? pDatumVon, DateTime? pDatumBis, string pCustomerGroupCode, double pAbMenge, ref string pFehlermeldung)
        {
            // The undated price with quantity 1 is the base price of a customer group and is
            // always valid by itself. Every other price, whether dated or with a higher quantity,
            // needs a base price in the same group.
            if (pAbMenge == 1 && pDatumVon.HasValue == false && pDatumBis.HasValue == false)
                return true;

            // The price being edited is excluded, so it can never count as its own base price.
            if (Artikelpreise.Where(a => a != pArtikelPreisVM &&
                a.KundengruppeCode == pCustomerGroupCode && DatumErmitteln(a.DatumVon).HasValue == false && DatumErmitteln(a.DatumBis).HasValue == false && a.AbMenge == 1).ToList().Count > 0)
                return true;

            pFehlermeldung = "Es ist kein allgemeiner Preis ohne Datumsbezug für diese Kundengruppe vorhanden!";

            return false;
        }

        /// <summary>
        /// Prüfung, ob ein Preis ohne Datumsbezug für die Kundengruppe existiert und nur einer vorhanden ist
        /// </summary>
        /// <param name="pArtikelPreisVM">Der Artikelpreis, bei dem die Staffelmenge geändert wird, weil das Binding in der View noch nicht aktualisiert wurde</param>
        /// <param name="pDatumVon">Datum von (null, wenn ohne Bezug)</param>
        /// <param name="pDatumBis">Datum bis (null, wenn ohne Bezug)</param>
        /// <param name="pCustomerGroupCode">Kundengruppe</param>
        /// <param name="pFehlermeldung">Fehlermeldung wird zurückgegeben</param>
        /// <returns>Liefert false, wenn nicht gelöscht werden darf</returns>
        internal bool PreisLoeschenErlaubt(NcPreisVM pArtikelPreisVM, DateTime? pDatumVon, DateTime? pDatumBis, string pCustomerGroupCode, ref string pFehlermeldung)
        {
            // The base price (undated, quantity 1) is locked while its group has any other price.
            // Deleting it or moving it to another group would leave those prices without a base.
            if (pDatumVon.HasValue == false && pDatumBis.HasValue == false && pArtikelPreisVM != null && pArtikelPreisVM.AbMenge == 1 &&
                Artikelpreise.Where(a => a != pArtikelPreisVM && a.KundengruppeCode == pCustomerGroupCode).ToList().Count > 0)
            {
                pFehlermeldung = "Preis kann nicht geändert/gelöscht werden, da für diese Kundengruppe weitere Preise existieren!";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ermittlung des Datums. Liegt es nicht nach dem 01.01.2000, dann wird null zurückgeliefert
        /// </summary>
        /// <param name="pDatum"></param>
        /// <returns></returns>
        private DateTime? DatumErmitteln (DateTime? pDatum)
        {
            // Dates on or before this limit count as "no date", so a stored empty or default date
            // is treated the same as an open end in every overlap and base-price check.
            DateTime tmpMinDatum = DateTime.Parse("01.01.2000");

            if (pDatum == null || pDatum <= tmpMinDatum)
                return null;

            return pDatum.Value;
        }

        /// <summary>
        /// Sortierung der Preise
        /// </summary>
        /// <param name="pArtikelPreise"></param>
        private void PreiseSortieren(List<NcPreisVM> pArtikelPreise)
        {
            // The sort is grouped by name for display, then by quantity and period, so a group's
            // base price comes first.
            pArtikelPreise = pArtikelPreise.OrderBy(a => a.KundengruppeName).ThenBy(p => p.AbMenge).
                ThenBy(v => v.DatumVon).ThenBy(b => b.DatumBis).ToList();

            // Later calls replace the contents in place so grid bindings keep working. Only the
            // first load creates the collection.
            if (mArtikelpreise != null)
            {
                mArtikelpreise.ReplaceRange(pArtikelPreise);
            }
            else
            {
                mArtikelpreise = new NcObservableCollection<NcPreisVM>(pArtikelPreise);
                OnPropertyChanged(nameof(Artikelpreise));
            }            

        }
    }
}
