using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// Dialog model that lists the platform's standard languages for selection; callers read
    /// IsSelected on Werte after the view closes.
    /// </summary>
    class NcSprachauswahlVM : BusinessOne.Framework.General.ViewModel.NcBaseVM
    {
        private NcObservableCollection<NcLanguageSelectionVM> mElemente = new NcObservableCollection<NcLanguageSelectionVM>();
        public NcObservableCollection<NcLanguageSelectionVM> Werte
        {
            get
            {
                return mElemente;
            }
            private set
            {
                SetField(ref mElemente, value, true, "Werte");
                (OkCommand as NcCommand).OnCanExecuteChanged();
            }
        }
        public ICommand OkCommand { get; protected set; }
        public ICommand AbbrechenCommand { get; protected set; }

        public NcSprachauswahlVM() : base(null)
        {
            LoadLanguages();

            OkCommand = new NcCommand(VMEigenschaftSchreiben, CanExecute);
            // Cancel clears every selection before closing, so the caller sees no language chosen.
            AbbrechenCommand = new NcCommand((parameter) =>
            {
                foreach (NcLanguageSelectionVM lVM in Werte)
                {
                    lVM.IsSelected = false;
                }
                CloseView();
            });
        }

        /// <summary>
        /// Lädt die Plattformsprachen.
        /// </summary>
        private void LoadLanguages()
        {
            // A fresh NcStatischeDatenVM is created here only to read StandardPlattformSprachen.
            NcStatischeDatenVM lStatischeDatenVM = new NcStatischeDatenVM();

            foreach (NcSprache lSprache in lStatischeDatenVM.StandardPlattformSprachen)
            {
                // Every language starts unselected.
                NcLanguageSelectionVM lLanguageSelectionVM = new NcLanguageSelectionVM((int)lSprache.SysLangCode, lSprache.Name, false);
                Werte.Add(lLanguageSelectionVM);
            }
        }

        /// <summary>
        /// Methode für den CommandBinding: kann der Befehl Ausgeführt werden?
        /// </summary>
        /// <param name="pParameter">Item, das als Eingabewert gesendet wird (wird normalerweise auch im Ausführungsfall gesendet)</param>
        /// <returns>Command kann gestartet werden /soll nicht gestartet  werden</returns>
        bool CanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Schließt die Ansicht.
        /// </summary>
        /// <param name="pParameter">Item, das als Eingabewert gesendet wird (wird normalerweise auch im Ausführungsfall gesendet)</param>
        private void VMEigenschaftSchreiben(object pParameter)
        {
            // OK only closes the view; the chosen languages stay as IsSelected flags in Werte.
            CloseView();
        }
    }
}
