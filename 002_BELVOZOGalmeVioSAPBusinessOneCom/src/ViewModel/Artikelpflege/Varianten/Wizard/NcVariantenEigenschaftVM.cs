/*
 * Models one variant property for the wizard, with the values loaded for it from the static data
 * and matched by property code. Each value object keeps a reference to its owner. A change to a
 * value's Checked flag calls EigenschaftswertAktualisieren, which refreshes WerteText and then
 * tells the wizard. SearchWert narrows the visible Werte to values whose text contains the search
 * filter. It always refills Werte from mAlleWerte, which is never changed after the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard
{
    public class NcVariantenEigenschaftVM : NcBaseVM
    {
        /// <summary>
        /// Source of Name and of the PropertyCode used to pick this property's values.
        /// </summary>
        private NcEigenschaftVM mEigenschaftVM;
        private NcVariantenWizardVM mVariantenWizardVM;

        /// <summary>
        /// Eigenschaft des Wizards mit den Werten der Eigenschaft aus den statischen Daten;
        /// (null, null) gibt eine leere Eigenschaft (für die Spaltennamen der View).
        /// </summary>
        public NcVariantenEigenschaftVM(NcEigenschaftVM pEigenschaftVM, NcVariantenWizardVM pVariantenWizardVM)
            : base(null)
        {
            mEigenschaftVM = pEigenschaftVM;
            mVariantenWizardVM = pVariantenWizardVM;
            // mAlleWerte is the unfiltered source; SearchWert always refills mWerte from it, so
            // clearing the filter brings back every value.
            mAlleWerte = new NcObservableCollection<NcVariantenEigenschaftsWertVM>();
            if (pEigenschaftVM != null && pVariantenWizardVM != null)
            {
                // Each value gets this instance as owner so that its Checked setter can report
                // back through EigenschaftswertAktualisieren.
                mAlleWerte.AddRange(pVariantenWizardVM.ArtikelpflegeVM.StatischeDaten.EigenschaftsWerte
                                        .Where(w => w.UPropertyCode == pEigenschaftVM.PropertyCode)
                                        .Select(w => new NcVariantenEigenschaftsWertVM(w, this)));
            }
            mWerte = new NcObservableCollection<NcVariantenEigenschaftsWertVM>(mAlleWerte);
            SearchWertCommand = new NcCommand(SearchWert, SearchWertCanExcute);
        }

        public string Name
        {
            get
            {
                return mEigenschaftVM.PropertyName;
            }
        }

        public string WerteText
        {
            get
            {
                string tmpWertText = string.Empty;

                // Only the visible Werte are read, so checked values hidden by the current filter
                // are left out. For example, checked "Rot" and "Blau" give "Rot, Blau", and
                // nothing checked gives an empty string.
                List<NcVariantenEigenschaftsWertVM> tmpGewaehlteWerte = Werte.Where(w => w.Checked).ToList();
                if (tmpGewaehlteWerte != null && tmpGewaehlteWerte.Count > 0)
                {
                    tmpWertText = string.Join(", ", tmpGewaehlteWerte.Select(w => w.Wert));
                }

                return tmpWertText;
            }
        }
        private NcObservableCollection<NcVariantenEigenschaftsWertVM> mWerte;

        public NcObservableCollection<NcVariantenEigenschaftsWertVM> Werte
        {
            get { return mWerte; }
            set { SetField(ref mWerte, value, updating: true, propertyNames: "Werte"); }
        }

        /// <summary>
        /// Runs from every value's Checked setter: WerteText is raised first, then the wizard is
        /// notified of the changed selection.
        /// </summary>
        internal void EigenschaftswertAktualisieren()
        {
            OnPropertyChanged("WerteText");
            
            mVariantenWizardVM.EigenschaftswertAktualisieren();
        }

        public NcEigenschaftVM EigenschaftenVM
        {
            get { return mEigenschaftVM; }
        }

        private string mSuchFilter;
        public string SuchFilter
        {
            get
            {
                return mSuchFilter;
            }
            set
            {
                SetField(ref mSuchFilter, value, updating: true, propertyNames: "SuchFilter");
            }
        }

        private NcObservableCollection<NcVariantenEigenschaftsWertVM> mAlleWerte;
        public ICommand SearchWertCommand { get; protected set; }

        /// <summary>
        /// Updating stays true for the whole replacement and is reset in finally, also on the early
        /// return for an empty filter.
        /// </summary>
        public void SearchWert(object pParameter)
        {
            Updating = true;
            try
            {
                if (string.IsNullOrEmpty(SuchFilter))
                {
                    mWerte.ReplaceRange(mAlleWerte);
                    return;
                }

                // The match is case-insensitive and by substring. For example, filter "bl" keeps
                // "Blau" and "Dunkelblau".
                List<NcVariantenEigenschaftsWertVM> tmpGefilterteWerte = mAlleWerte.Where(w => w.Wert.ToLower().Contains(SuchFilter.ToLower())).ToList();
                mWerte.ReplaceRange(tmpGefilterteWerte);
            }
            catch (Exception)
            {
            }
            finally
            {
                Updating = false;
            }
        }

        /// <summary>
        /// The search command can always run.
        /// </summary>
        public bool SearchWertCanExcute(object parameter)
        {
            return true;
        }
    }

    /// <summary>
    /// Wraps one property value record: Wert is its Title and Kuerzel its ShortName.
    /// </summary>
    public class NcVariantenEigenschaftsWertVM : NcBaseVM
    {
        private NcVariantenEigenschaftVM mVariantenEigenschaftVM;
        public NcVariantenEigenschaftsWertVM(NcDoNCPROPERTYVALUE pDoPropertyValue, NcVariantenEigenschaftVM pVariantenEigenschaftVM)
            : base(null)
        {
            mDoPropertyValue = pDoPropertyValue;
            mVariantenEigenschaftVM = pVariantenEigenschaftVM;
        }
        public string Wert
        {
            get
            {
                return mDoPropertyValue.Title;
            }
        }
        public string Kuerzel
        {
            get
            {
                return mDoPropertyValue.ShortName;
            }
        }
        public bool Checked
        {
            get { return mChecked; }
            set
            {
                SetField(ref mChecked, value, updating: true, propertyNames: "Checked");
                
                // The owner is notified after SetField every time the setter runs, so WerteText
                // and the wizard follow each toggle.
                mVariantenEigenschaftVM.EigenschaftswertAktualisieren();
            }
        }
        private NcDoNCPROPERTYVALUE mDoPropertyValue;

        public NcDoNCPROPERTYVALUE DoPropertyValue
        {
            get { return mDoPropertyValue; }
        }
        private bool mChecked;        
    }
}
