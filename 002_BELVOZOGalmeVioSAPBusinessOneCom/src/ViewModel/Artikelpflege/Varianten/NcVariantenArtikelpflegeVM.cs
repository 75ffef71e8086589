/*
 * Drives the variants tab of the item maintenance view. It loads the variant items of the parent's
 * current item into a sorted observable list of NcVarianteVM, on first read of Varianten or when
 * the parent calls ArtikeldatenLaden. Three commands are available: opening the variant wizard,
 * adding variants through the assignment wizard, and detaching the selected variant. The wizard
 * that adds variants reloads the list when it completes. All three commands are disabled while the
 * parent item has a master item code or no standard platform and language is selected, and
 * deleting also needs a selected variant.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zuordnen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten
{
    /// <summary>
    /// Diese Klasse stellt das ViewModel für die Registerkarte "Varianten" der Artikelpflege zur Verfügung
    /// </summary>
    public class NcVariantenArtikelpflegeVM : NcBaseVM
    {
        #region Variablen

        private NcArtikelpflegeVM mArtikelpflegeVM;
        private NcObservableCollection<NcVarianteVM> mVarianten;
        private NcVarianteVM mSelectedVariante;

        #endregion Variablen

        #region Properties

        /// <summary>
        /// Gibt das ArtikelpflegeVM zurück, von welchem dieses Objekt aufgerufen wurde.
        /// </summary>
        public NcArtikelpflegeVM ArtikelpflegeVM
        {
            get { return mArtikelpflegeVM; }
        }

        /// <summary>
        /// Alle ausgelieferten Varianten
        /// </summary>
        public NcObservableCollection<NcVarianteVM> Varianten
        {
            // The list is loaded lazily. If ArtikelVariantenLaden returns early because the
            // platform or language is missing, mVarianten stays null and this getter returns null.
            get
            {
                if (mVarianten == null)
                {
                    //Artikelvarianten laden
                    ArtikelVariantenLaden();
                }

                return mVarianten;
            }
            set { SetField(ref mVarianten, value); }
        }

        /// <summary>
        /// Ausgewählte Variante
        /// </summary>
        public NcVarianteVM SelectedVariante
        {
            get { return mSelectedVariante; }
            set
            {
                // Changing the selection re-evaluates the delete command, because
                // VarianteLoeschenCanExecute depends on SelectedVariante.
                SetField(ref mSelectedVariante, value, false);
                (VarianteDeleteCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public System.Windows.Input.ICommand VariantenWizardCommand { get; protected set; }

        public System.Windows.Input.ICommand VarianteAddCommand { get; protected set; }

        public System.Windows.Input.ICommand VarianteDeleteCommand { get; protected set; }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Erstellt ein neues ViewModel für die Registerkarte "Varianten"
        /// </summary>
        /// <param name="pArtikelpflegeVM"></param>
        public NcVariantenArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM) : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;

            CommandsHinzufuegen();
        }

        #endregion Constructor

        #region Methoden

        /// <summary>
        /// After reloading, only the wizard command's CanExecute is refreshed, so its enabled state
        /// follows the newly loaded item's MasterItemCode and platform/language selection.
        /// </summary>
        internal void ArtikeldatenLaden()
        {
            ArtikelVariantenLaden();
            ((VariantenWizardCommand as NcCommand)).OnCanExecuteChanged();
        }

        internal void ArtikelVariantenLaden()
        {
            // Without a platform or language nothing is queried, and an existing list is left
            // unchanged.
            if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null)
                return;

            NcDbOITM tmpOitmAccess = new NcDbOITM(new NcBusinessOneInterfaceItemModel());

            // A null result leads to an empty list, which VariantenSortieren then uses to clear
            // any variants already shown.
            var tmpArtikelVarianten = tmpOitmAccess.SelectVarianten(mArtikelpflegeVM.ItemCode);
            var tmpVarianten = new List<NcVarianteVM>();
            if (tmpArtikelVarianten != null)
            {
                foreach (var tmpOITM in tmpArtikelVarianten)
                {
                    // Rows without an item code are skipped, so they never become a selectable
                    // variant.
                    if (!string.IsNullOrEmpty(tmpOITM.ItemCode))
                    {
                        tmpVarianten.Add(new NcVarianteVM(tmpOITM, this));
                    }
                }
            }

            VariantenSortieren(tmpVarianten);
        }

        /// <summary>
        /// Commands hinzufügen
        /// </summary>
        private void CommandsHinzufuegen()
        {
            VariantenWizardCommand = new NcCommand(OeffneVariantenWizard, VariantenWizardCanExecute);
            VarianteAddCommand = new NcCommand(VariantenHinzufuegen, VariantenHinzufuegenCanExecute);
            VarianteDeleteCommand = new NcCommand(VarianteLoeschen, VarianteLoeschenCanExecute);
        }

        /// <summary>
        /// Adding is blocked for an item that itself has a master item code, and is blocked until
        /// the standard platform and language are chosen.
        /// </summary>
        private bool VariantenHinzufuegenCanExecute(object pParameter)
        {
            if (!string.IsNullOrEmpty(this.mArtikelpflegeVM.MasterItemCode))
            {
                return false;
            }

            if (!this.mArtikelpflegeVM.StandardPlattformUndSpracheAusgewaehlt)
            {
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// The store receives the current item code and only those item attributes flagged as
        /// VariantenAttribut. The view's controls are bound before it is shown.
        /// </summary>
        private async void VariantenHinzufuegen(object pParameter)
        {
            //Für das Hinzufügen der Varianten öffnen wir den Zuordnungswizard
            var tmpVmStore = new NcVariantenZuordnenStoreVM(this.mArtikelpflegeVM.ItemCode, this.mArtikelpflegeVM.EigenschaftenArtikelpflegeVM.ArtikelEigenschaften.Where(t => t.VariantenAttribut).ToList());
            // When the wizard completes, the list is reloaded from the database, which brings in
            // the newly assigned variants.
            tmpVmStore.WizardCompleted += tmpVmStore_WizardCompleted;
            var tmpView = new NcVariantenZuordnenSchritt1(tmpVmStore);
            await tmpView.BindControlsAsync();
            tmpView.Show();
        }

        private bool VarianteLoeschenCanExecute(object pParameter)
        {
            if (!string.IsNullOrEmpty(this.mArtikelpflegeVM.MasterItemCode))
            {
                return false;
            }

            if (!this.mArtikelpflegeVM.StandardPlattformUndSpracheAusgewaehlt)
            {
                return false;
            }

            if (this.SelectedVariante == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Detaching a variant loads its NCITEM record by item number, then clears the master item
        /// code and the units source and saves the record. If no record is found, nothing happens
        /// and the list stays unchanged.
        /// </summary>
        private async void VarianteLoeschen(object pParameter)
        {
            var tmpDbNCITEM = new NcDbNCITEM(new NcBusinessOneInterfaceItemModel());
            var tmpVarianteDo = tmpDbNCITEM.GetByCode(this.SelectedVariante.Artikelnummer);

            if(tmpVarianteDo != null)
            {
                tmpVarianteDo.UMasterItemCode = string.Empty;
                tmpVarianteDo.UUnitsSource = string.Empty;
                tmpDbNCITEM.Update(tmpVarianteDo);

                // The variant is removed from the list only after the update call. The selection
                // then moves to the first remaining variant, or becomes null when none is left;
                // setting it refreshes the delete command.
                Varianten.Remove(this.SelectedVariante);
                if(Varianten.Count <= 0)
                {
                    SelectedVariante = null;
                }
                else
                {
                    SelectedVariante = Varianten.First();
                }

            }
        }

        /// <summary>
        /// Diese Methode wird aufgerufen, wenn der Wizard für VariantenHinzufuegen beendet wurde
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tmpVmStore_WizardCompleted(object sender, EventArgs e)
        {
           // The reload runs through the same path as the initial load, so the sorting and the
           // platform/language guard apply here as well.
           ArtikelVariantenLaden();
        }

        private bool VariantenWizardCanExecute(object pParameter)
        {
            if (!string.IsNullOrEmpty(this.mArtikelpflegeVM.MasterItemCode))
            {
                return false;
            }

            if (!this.mArtikelpflegeVM.StandardPlattformUndSpracheAusgewaehlt)
            {
                return false;
            }

            return true;
        }

        private async void OeffneVariantenWizard(object pParameter)
        {
            var tmpNcVariantenWizardVM = new NcVariantenWizardVM(this.mArtikelpflegeVM);
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpNcVariantenWizardVM);
        }

        /// <summary>
        /// Sortiert die eingelesenen Varianten und übernimmt sie in die Auflistung der Varianten
        /// </summary>
        /// <param name="pArtikelVarianten"></param>
        private void VariantenSortieren(List<NcVarianteVM> pArtikelVarianten)
        {
            // Updating is true while the collection is replaced and false again afterwards.
            Updating = true;

            //Nach Artikelnamen alphabetisch sortieren
            pArtikelVarianten = pArtikelVarianten.OrderBy(t => t.Artikelname).ToList();

            if (mVarianten != null)
            {
                // An existing collection is refilled in place, so views bound to the same instance
                // see the change without a property change.
                mVarianten.ReplaceRange(pArtikelVarianten);
            }
            else
            {
                // The first load creates the collection and raises PropertyChanged for Varianten
                // itself, because the field is written directly rather than through SetField.
                mVarianten = new NcObservableCollection<NcVarianteVM>(pArtikelVarianten);
                OnPropertyChanged(nameof(Varianten));
            }

            Updating = false;

        }

        /// <summary>
        /// Opens the selected variant in its own item maintenance view model, loading its data with
        /// the argument true before display. Without a selection this does nothing.
        /// </summary>
        internal void OpenSelectedVariante()
        {
            if (this.SelectedVariante == null)
            {
                return;
            }

            var tmpArtikelpflegeVM = new NcArtikelpflegeVM(this.SelectedVariante.Artikelnummer);
            tmpArtikelpflegeVM.ArtikeldatenLaden(true);

            // The call blocks on the task until creating and showing the view has completed.
            NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpArtikelpflegeVM).Wait();
        }

        #endregion Methoden
    }
}
