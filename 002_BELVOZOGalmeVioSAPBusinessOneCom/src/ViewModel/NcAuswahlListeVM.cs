/*
 * Presents a list of values to pick from, with a text search, and passes the choice to a named
 * property of another view model. The constructor copies the values into the shown collection and
 * keeps the non-null ones as the search base. It then reads the target property by reflection to
 * preselect its current value. SearchWert rebuilds the shown collection from that base. The OK
 * command writes the selection back by reflection and closes the view, while the cancel command
 * closes it without writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
    internal class NcAuswahlListeVM : NcBaseVM
    {
        private NcObservableCollection<object> mElemente;

        public NcObservableCollection<object> Elemente
        {
            get { return mElemente; }
            private set { SetField(ref mElemente, value); }
        }

        /// <summary>
        /// Column definitions, kept as the caller passes them; the variant selection maps property
        /// names to column captions, such as "Title" to "Name".
        /// </summary>
        private Dictionary<string, string> mSpalten;

        public Dictionary<string, string> Spalten
        {
            get { return mSpalten; }
        }
        #region Eigenschaften SL

        /// <summary>
        /// Target view model whose property, named by mEigenschaftsName, is read on opening and
        /// written on OK by reflection.
        /// </summary>
        private NcBaseVM mVM;

        public object SelektiertesElement
        {
            get { return mSelektiertesElement; }
            // Raising the can-execute change here lets the OK button follow the selection, since
            // OK is only enabled while an element is selected.
            set { SetField(ref mSelektiertesElement, value); (OkCommand as NcCommand).OnCanExecuteChanged(); }
        }
        #endregion

        public ICommand OkCommand { get; protected set; }

        public ICommand AbbrechenCommand { get; protected set; }

        private string mSuchFilter = string.Empty;
        private string mEigenschaftsName;
        private List<object> mAlleWerte;
        private object mSelektiertesElement;

        public string SuchFilter
        {
            get { return mSuchFilter; }
            set { SetField(ref mSuchFilter, value); }
        }

        public ICommand SearchWertCommand { get; protected set; }

        public NcAuswahlListeVM(List<object> pElemente, Dictionary<string, string> pSpalten, NcBaseVM pVM, string pEigenschaftsName) : base(null)
        {
            mElemente = new NcObservableCollection<object>(pElemente);
            // Keeps the unfiltered set for searching.
            mAlleWerte = mElemente.Where(e => e != null).ToList();
            mSpalten = pSpalten;
            mVM = pVM;
            mEigenschaftsName = pEigenschaftsName;
            OkCommand = new NcCommand(VMEigenschaftSchreiben, CanExecute);
            AbbrechenCommand = new NcCommand(p => { CloseView(); });
            SearchWertCommand = new NcCommand(SearchWert, SearchWertCanExcute);
            // Must run after OkCommand is created, because setting SelektiertesElement calls
            // OnCanExecuteChanged on it.
            VMEigenschaftLesen();
        }

        private bool CanExecute(object pParameter)
        {
            if (SelektiertesElement == null)
            {
                return false;
            }
            return true;
        }


        private void VMEigenschaftLesen()
        {
            if (mVM == null)
            {
                return;
            }
            var pi = mVM.GetType().GetProperty(mEigenschaftsName);
            // The named property must exist on the target's runtime type; its current value
            // becomes the preselected element.
            SelektiertesElement = pi.GetValue(mVM);
        }

        private void VMEigenschaftSchreiben(object pParameter)
        {
            if (SelektiertesElement != null)
            {
                // Nothing is written when no element is selected, but the view still closes.
                mVM.GetType().GetProperty(mEigenschaftsName).SetValue(mVM, mSelektiertesElement);
            }
            CloseView();
        }


        public void SearchWert(object pParameter)
        {
            // Updating stays set while the collection is replaced and is reset in finally even if
            // filtering throws; an exception while filtering is caught before ReplaceRange runs,
            // so the shown list stays unchanged.
            Updating = true;
            try
            {
                if (string.IsNullOrEmpty(SuchFilter))
                {
                    // An empty filter restores every non-null value; entries that were null in the
                    // input list are not shown again after any search.
                    mElemente.ReplaceRange(mAlleWerte);
                }
                else
                {
                    // Case-insensitive substring match on the shown text; for example filter "rot"
                    // matches "Rot" and "Dunkelrot".
                    List<object> suchErgebnisse = mAlleWerte.Where(w => SuchText(w).ToLower().Contains(SuchFilter.ToLower())).ToList();
                    mElemente.ReplaceRange(suchErgebnisse);
                }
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
        /// Text an element is found by: the title of a property value, else what the element shows
        /// (e.g. the name of a customer group).
        /// </summary>
        private static string SuchText(object pElement)
        {
            return (pElement as NcDoNCPROPERTYVALUE)?.Title ?? pElement.ToString() ?? string.Empty;
        }

        public bool SearchWertCanExcute(object parameter)
        {
            // Search is always allowed, so running it with an empty filter is valid and restores
            // the full list.
            return true;
        }


    }
}
