using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard
{
    /// <summary>
    /// Das ViewModel für den Varianten-Wizard.
    /// </summary>
    public class NcVariantenWizardVM : NcBaseVM
    {
        /// <summary>
        /// Artikelnummer, die hinter variablen Variantenattributen steht.
        /// </summary>
        private string mArtikelnummer = string.Empty;
        /// <summary>
        /// Artikelbezeichnung, die hinter variablen Variantenattributen steht.
        /// </summary>
        private string mArtikelname = string.Empty;
        /// <summary>
        /// Variantenartikelpflege, in denen aktuell die VarianteneigenschaftenVMs ausgewählt werden.
        /// </summary>
        private NcArtikelpflegeVM mArtikelpflegeVM;
        /// <summary>
        /// Die variablen Eigenschaften, die durch den Wizard abgefragt werden.
        /// </summary>
        private NcObservableCollection<NcVariantenEigenschaftVM> mVariantenEigenschaften = new NcObservableCollection<NcVariantenEigenschaftVM>();
        /// <summary>
        /// Wenn eine Eigenschaft ausgewählt wurde, kann die Reihenfolge der auswahl der Eigenschaften geätedrt werdn.
        /// </summary>
        private NcVariantenEigenschaftVM mSelectedVariantenEigenschaft;

        /// <summary>
        /// Vorschau der Varianten generieren.
        /// </summary>
        public System.Windows.Input.ICommand GenerateVariantsCommand { get; protected set; }

        /// <summary>
        /// Varianten-Eigenschaft auf höhere Position in der Reihenfolge bringen.
        /// </summary>
        public System.Windows.Input.ICommand EigenschaftNachObenCommand { get; protected set; }

        /// <summary>
        /// Varianten-Eigenschaft auf tiefere Position in der Reihenfolge bringen.
        /// </summary>
        public System.Windows.Input.ICommand EigenschaftNachUntenCommand { get; protected set; }

        /// <summary>
        /// Getter für die Artikelpflege.
        /// </summary>
        public NcArtikelpflegeVM ArtikelpflegeVM
        {
            get { return mArtikelpflegeVM; }
        }

        /// <summary>
        /// Getter/Setter des Textes aus der Artikelnummer.
        /// </summary>
        public string Artikelnummer
        {
            get { return mArtikelnummer; }
            set
            {
                SetField(ref mArtikelnummer, value, updateRequiredFields: true, propertyName: "Artikelnummer");
            }
        }

        /// <summary>
        /// Getter/Setter des Textes aus der Artikelbezeichnung.
        /// </summary>
        public string Artikelname
        {
            get { return mArtikelname; }
            set
            {
                SetField(ref mArtikelname, value, updateRequiredFields: true, propertyName: "Artikelname");
            }
        }

        /// <summary>
        /// Getter/Setter der VariantenEigenschaften
        /// </summary>
        public NcObservableCollection<NcVariantenEigenschaftVM> VariantenEigenschaften
        {
            get { return mVariantenEigenschaften; }
            set
            {
                SetField(ref mVariantenEigenschaften, value, updateRequiredFields: true, propertyName: "VariantenEigenschaften");
            }
        }

        /// <summary>
        /// Getter/Setter der SelectedVariantenEigenschaft
        /// </summary>
        public NcVariantenEigenschaftVM SelectedVariantenEigenschaft
        {
            get { return mSelectedVariantenEigenschaft; }
            set
            {
                // SetField reports whether the value changed; an unchanged selection skips the
                // refresh.
                if (!SetField(ref mSelectedVariantenEigenschaft, value, updateRequiredFields: true, propertyName: "SelectedVariantenEigenschaft"))
                {
                    return;
                }

                VariantendatenAktualisieren();
            }
        }

        /// <summary>
        /// Konstruktor der Klasse.
        /// </summary>
        /// <param name="pArtikelpflegeVM">Artikelpflege, in denen aktuell die VarianteneigenschaftenVMs ausgewählt werden.</param>
        public NcVariantenWizardVM(NcArtikelpflegeVM pArtikelpflegeVM)
            : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;
            GenerateVariantsCommand = new NcCommand(VariantenGenerieren, VariantenGenerierenCanExecute);
            EigenschaftNachObenCommand = new NcCommand(EigenschaftNachOben, EigenschaftNachObenCommandCanExecute);
            EigenschaftNachUntenCommand = new NcCommand(EigenschaftNachUnten, EigenschaftNachUntenCommandCanExecute);
            // Die Eigenschaften initialisieren
            foreach (NcEigenschaftVM lEigenschaftVM in mArtikelpflegeVM.EigenschaftenArtikelpflegeVM.ArtikelEigenschaften)
            {
                // Only attributes marked as variant attributes take part in the wizard; their
                // initial order follows the item's attribute list.
                if (lEigenschaftVM.VariantenAttribut)
                {
                    VariantenEigenschaften.Add(new NcVariantenEigenschaftVM(lEigenschaftVM, this));
                }
            }

            // Builds the initial placeholder code and name and sets the initial state of the move
            // commands.
            VariantendatenAktualisieren();
        }

        /// <summary>
        /// Ermittelt, ob Eigenschaftsauswahl valide ist.
        /// </summary>
        /// <param name="pParameter">Wird nicht benötigt.</param>
        /// <returns>True, wenn Eigenschaftsauswahl gültig ist, ansonsten False.</returns>
        private bool VariantenGenerierenCanExecute(object pParameter)
        {
            foreach (NcVariantenEigenschaftVM lEigenschaftVM in VariantenEigenschaften)
            {
                // Every attribute needs at least one checked value, otherwise the combination
                // would yield no variants. An empty attribute list passes this check.
                if (lEigenschaftVM.Werte.FirstOrDefault(w => w.Checked) == null)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Ermittelt, ob via CommandButton die selektierte Eigenschaft nach vorne gereicht werden kann.
        /// </summary>
        /// <param name="pParameter">Wird nicht benötigt.</param>
        /// <returns>True, wenn die selektierte Eigenschaft nach vorne gereicht werden kann, ansonsten False.</returns>
        private bool EigenschaftNachObenCommandCanExecute(object pParameter)
        {
            // First() is evaluated only when a selection exists, so an empty list is never reached
            // here.
            if (SelectedVariantenEigenschaft == null
                || SelectedVariantenEigenschaft == VariantenEigenschaften.First())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Ermittelt, ob via CommandButton die selektierte Eigenschaft nach hinten gereicht werden kann.
        /// </summary>
        /// <param name="pParameter">Wird nicht benötigt.</param>
        /// <returns>True, wenn die selektierte Eigenschaft nach hinten gereicht werden kann, ansonsten False.</returns>
        private bool EigenschaftNachUntenCommandCanExecute(object pParameter)
        {
            // As above, Last() runs only with a non-null selection, which implies the list is not
            // empty.
            if (SelectedVariantenEigenschaft == null
                || SelectedVariantenEigenschaft == VariantenEigenschaften.Last())
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Veränderung, um eine Eigenschaft in der Liste nach vorne zu verschieben.
        /// </summary>
        /// <param name="pParameter">Ist nicht relevant.</param>
        private void EigenschaftNachOben(object pParameter)
        {
            // The Updating flag is held for the whole swap and the refresh.
            Updating = true;
            // Swap with the previous neighbour; the CanExecute check guarantees the selection is
            // not first, so the target index is at least 0.
            var lPosition = VariantenEigenschaften.IndexOf(SelectedVariantenEigenschaft);
            var lTargetPosition = lPosition - 1;
            var lMovedItem = VariantenEigenschaften[lTargetPosition];
            // The neighbour is written into the old slot first and the selection into the target,
            // so both items remain in the list exactly once.
            VariantenEigenschaften[lPosition] = lMovedItem;
            VariantenEigenschaften[lTargetPosition] = SelectedVariantenEigenschaft;
            // Called directly because replacing list items does not go through the
            // SelectedVariantenEigenschaft setter, yet the placeholder text and the move buttons
            // depend on the new order.
            VariantendatenAktualisieren();
            Updating = false;
        }

        /// <summary>
        /// Veränderung, um eine Eigenschaft in der Liste nach hinten zu verschieben.
        /// </summary>
        /// <param name="pParameter">Ist nicht relevant.</param>
        private void EigenschaftNachUnten(object pParameter)
        {
            Updating = true;
            // Mirror of the upward move; the CanExecute check ensures the selection is not last,
            // so the target index stays inside the list.
            var lPosition = VariantenEigenschaften.IndexOf(SelectedVariantenEigenschaft);
            var lTargetPosition = lPosition + 1;
            var lMovedItem = VariantenEigenschaften[lTargetPosition];
            VariantenEigenschaften[lPosition] = lMovedItem;
            VariantenEigenschaften[lTargetPosition] = SelectedVariantenEigenschaft;
            VariantendatenAktualisieren();
            Updating = false;
        }

        /// <summary>
        /// Ergänzt Artikelcode/Name um Platzhalter für die variablen Variantenattribute und aktualisiert die Verschiebe-Commands.
        /// </summary>
        private void VariantendatenAktualisieren()
        {
            string lItemCode = mArtikelpflegeVM.ItemCode;
            string lItemName = mArtikelpflegeVM.ItemName;

            foreach (NcVariantenEigenschaftVM lNcVariantenEigenschaftVM in VariantenEigenschaften)
            {
                // Placeholders are appended in list order onto the base item code and name, so the
                // preview matches the segment order later produced by the combination step.
                // Example: code "A1" with attributes Color and Size becomes
                // "A1_[Color-Kürzel]_[Size-Kürzel]".
                lItemCode = string.Format("{0}_[{1}-Kürzel]", lItemCode, lNcVariantenEigenschaftVM.Name);

                lItemName = string.Format("{0} {1}: [{1}-Wert]", lItemName, lNcVariantenEigenschaftVM.Name);
            }

            // Rebuilt from the base item values on every call rather than appended to the previous
            // text, so repeated reorders never stack placeholders.
            Artikelnummer = lItemCode;
            Artikelname = lItemName;
            (EigenschaftNachObenCommand as NcCommand).OnCanExecuteChanged();
            (EigenschaftNachUntenCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Attribute sind vollständig validiert. Man kann Varainten generieren.
        /// </summary>
        /// <param name="pParameter">Nicht verwendet.</param>
        private async void VariantenGenerieren(object pParameter)
        {
            NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Es wird nun die Voransicht der Varianten generiert.", SAPbouiCOM.BoMessageTime.bmt_Medium, false);
            // With no variant attributes nothing is generated, although the status message has
            // already been shown.
            if (VariantenEigenschaften.Count <= 0)
            {
                return;
            }

            // Ermittle alle Varianten.
            List<NcVariantenVorschlagVM> lVarianten = new List<NcVariantenVorschlagVM>();
            Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> lEigenschaften = new Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE>();

            // The list order decides the order of the code and name segments, so the order the
            // user set with the up/down commands carries into every suggested variant.
            KombinationenErmitteln(VariantenEigenschaften.ToList(), 0, mArtikelpflegeVM.ItemCode, mArtikelpflegeVM.ItemName, ref lVarianten, ref lEigenschaften);

            NcVariantenWizardVorschauVM lWizardVorschauVM = new NcVariantenWizardVorschauVM(lVarianten, this);
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(lWizardVorschauVM, null, false);
        }

        /// <summary>
        /// Ermittelt rekursiv, alle möglichen Kombinationen der variablen Variantenattribute.
        /// </summary>
        /// <param name="pVariantenEigenschaften">Die zur Kombination hinzu zu fügenden Variantenarttribute.</param>
        /// <param name="pPosition">Startposition innerhalb des Arrays pVariantenEigenschaften.</param>
        /// <param name="pArtikelnummer">Die Artikelnummer des Artikels.</param>
        /// <param name="pArtikelname">Die Artikelbezeichnung.</param>
        /// <param name="pVarianten">Die Varianten die gefunden werden. Man gibt eine (leere ggf. mit bestehenden Eigenschaften gefüllte) Liste hinein und erhält ein <c>List&lt;NcVariantenVorschlagVM&gt;</c> gefüllt mit den Vorschlägen zurück.</param>
        /// <param name="pEigenschaften">Eigenschaften, die jedem Variantenartikel zugewiesen werden müssen.</param>
        private void KombinationenErmitteln(List<NcVariantenEigenschaftVM> pVariantenEigenschaften, int pPosition, string pArtikelnummer, string pArtikelname,
        ref List<NcVariantenVorschlagVM> pVarianten, ref Dictionary<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> pEigenschaften)
        {
            // Base case: all attributes have been assigned a value. When the list is empty this is
            // reached immediately and yields exactly one variant with the unchanged code and name.
            if (pVariantenEigenschaften.Count == pPosition)
            {
                NcVariantenVorschlagVM lVariante = new NcVariantenVorschlagVM();
                lVariante.Artikelnummer = pArtikelnummer;
                lVariante.Artikelname = pArtikelname;
                // Copy the current assignments, because the shared dictionary keeps changing after
                // this variant is stored.
                foreach (KeyValuePair<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> lKeyValuePair in pEigenschaften)
                {
                    lVariante.Eigenschaften.Add(lKeyValuePair.Key, lKeyValuePair.Value);
                }

                pVarianten.Add(lVariante);
                return;
            }

            NcVariantenEigenschaftVM lNcVariantenEigenschaftVM = pVariantenEigenschaften[pPosition];
            foreach (NcVariantenEigenschaftsWertVM lWert in lNcVariantenEigenschaftVM.Werte)
            {
                // Unchecked values produce no branch; an attribute with no checked value makes the
                // whole combination empty, which is why the generate command requires at least one
                // checked value per attribute.
                if (!lWert.Checked)
                    continue;

                // Recursion depth equals the attribute count: each level appends one checked
                // value's abbreviation and name part, and a variant is emitted only once every
                // attribute has one value. Example: two attributes with 2 and 3 checked values
                // give 2 × 3 = 6 variants.
                string lArtikelnummer = string.Format("{0}_{1}", pArtikelnummer, lWert.Kuerzel);
                string lArtikelname = string.Format("{0} {1}: {2}", pArtikelname, lNcVariantenEigenschaftVM.Name, lWert.Wert);
                // The same dictionary is shared across all branches; the entry for this attribute
                // is overwritten on each iteration, so the leaf copies it into a fresh variant
                // instead of keeping the reference.
                pEigenschaften[lNcVariantenEigenschaftVM.EigenschaftenVM.DoProperty] = lWert.DoPropertyValue;
                KombinationenErmitteln(pVariantenEigenschaften, pPosition + 1, lArtikelnummer, lArtikelname, ref pVarianten, ref pEigenschaften);
            }
        }

        /// <summary>
        /// Evaluiert an der Maske, ob der Button zum weiteren Arbeitsschritt aktiv geschaltet werden ka.
        /// </summary>
        internal void EigenschaftswertAktualisieren()
        {
            (GenerateVariantsCommand as NcCommand).OnCanExecuteChanged();
        }
    }
}
