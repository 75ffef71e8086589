/*
 * Second wizard step, which chooses the properties to be filled in for every item gathered in step
 * 1. The available properties are loaded once in the constructor, in German and sorted by UTitle.
 * Adding a property to EigenschaftenZuordnung gives each NcVarianteFinalVM in the shared store an
 * NcItemPropertyValueVM for it, and removing one strips that value again, matched by Code. Next
 * stays disabled until at least one property is assigned; it then loads the property values of
 * every variant and opens step 3 on the same store.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren
{
    public class NcVariantenZusammenfuehrenSchritt2VM : NcBaseVM
    {
        /// <summary>
        /// Store shared with step 1 and step 3; its mVarianten list receives the property value
        /// slots chosen here.
        /// </summary>
        private NcVariantenZusammenfuehrenStoreVM mVM = null;

        private NcObservableCollection<NcDoNCPROPERTYTRAN> mEigenschaften = new NcObservableCollection<NcDoNCPROPERTYTRAN>();
        private NcObservableCollection<NcDoNCPROPERTYTRAN> mEigenschaftenZuordnung = new NcObservableCollection<NcDoNCPROPERTYTRAN>();

        private NcDoNCPROPERTYTRAN mSelectedEigenschaft = null;
        private NcDoNCPROPERTYTRAN mSelectedEigenschaftZuordnung = null;

        public NcObservableCollection<NcDoNCPROPERTYTRAN> EigenschaftenZuordnung
        {
            get { return mEigenschaftenZuordnung; }
            set { SetField(ref mEigenschaftenZuordnung, value); }
        }

        /// <summary>
        /// Each change re-evaluates RemoveCmd, so removal is possible only while an assigned
        /// property is selected.
        /// </summary>
        public NcDoNCPROPERTYTRAN SelectedEigenschaftZuordnung
        {
            get { return mSelectedEigenschaftZuordnung; }
            set
            {
                SetField(ref mSelectedEigenschaftZuordnung, value);

                (RemoveCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcDoNCPROPERTYTRAN> Eigenschaften
        {
            get { return mEigenschaften; }
            set { SetField(ref mEigenschaften, value); }
        }

        /// <summary>
        /// Each change re-evaluates AddCmd, so adding is possible only while an available property
        /// is selected.
        /// </summary>
        public NcDoNCPROPERTYTRAN SelectedEigenschaft
        {
            get { return mSelectedEigenschaft; }
            set
            {
                SetField(ref mSelectedEigenschaft, value);

                (AddCmd as NcCommand).OnCanExecuteChanged();
            }
        }


        public ICommand AddCmd { get; protected set; }

        public ICommand RemoveCmd { get; protected set; }

        public ICommand NextCmd { get; protected set; }

        public ICommand PreviousCmd { get; protected set; }

        public ICommand CancelCmd { get; protected set; }

        /// <summary>
        /// The constructor calls LoadData itself, so the commands and the property list exist
        /// before any binding happens.
        /// </summary>
        public NcVariantenZusammenfuehrenSchritt2VM(NcVariantenZusammenfuehrenStoreVM pVM)
        {
            mVM = pVM;

            LoadData();
        }

        private void LoadData()
        {
            AddCommands();

            LoadProperties();
        }

        #region Commands

        private void AddCommands()
        {
            AddCmd = new NcCommand(Add, AddCanExecute);
            RemoveCmd = new NcCommand(Remove, RemoveCanExecute);

            NextCmd = new NcCommand(Next, NextCanExecute);
            PreviousCmd = new NcCommand(Previous);
            CancelCmd = new NcCommand(Cancel);
        }

        private void Cancel(object pParameter)
        {
            CloseView();
        }

        /// <summary>
        /// Awaits the view service creating and showing the step-1 view with the same store, and
        /// closes this view only afterwards.
        /// </summary>
        private async void Previous(object pParameter)
        {
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVM, "Schritt1", false);

            CloseView();
        }

        private bool NextCanExecute(object pParameter)
        {
            // For example, after one property is added Count is 1 and Next is enabled; removing
            // that property returns Count to 0 and disables it again.
            if (EigenschaftenZuordnung.Count == 0)
            {
                return false;
            }

            return true;
        }

        private void Next(object pParameter)
        {
            // A single model instance is shared by the value loading of every variant.
            var appModel = new NcBusinessOneInterfaceItemModel();

            foreach (NcVarianteFinalVM tmpVarianteFinal in mVM.mVarianten)
            {
                tmpVarianteFinal.LoadPropertyValues(appModel);
            }

            NcVariantenZusammenfuehrenSchritt3 neuSchritt3 = new NcVariantenZusammenfuehrenSchritt3(mVM);
            // As in step 1, binding completes synchronously before the step-3 view is shown and
            // this view is closed.
            neuSchritt3.BindControlsAsync().Wait();
            neuSchritt3.Show();
            CloseView();
        }

        private bool RemoveCanExecute(object pParameter)
        {
            if (SelectedEigenschaftZuordnung == null)
            {
                return false;
            }

            return true;
        }

        private void Remove(object pParameter)
        {
            Updating = true;

            EigenschaftenZuordnung.Remove(SelectedEigenschaftZuordnung);

            foreach (NcVarianteFinalVM tmpVariante in mVM.mVarianten)
            {
                // Each variant drops its value for the removed property, found by Code; variants
                // without such a value are left as they are.
                NcItemPropertyValueVM tmpItemProperty = tmpVariante.ItemProperties.FirstOrDefault(t => t.Property.Code == SelectedEigenschaftZuordnung.Code);
                if (tmpItemProperty != null)
                {
                    tmpVariante.RemoveItemProperty(tmpItemProperty);
                }
            }

            (NextCmd as NcCommand).OnCanExecuteChanged();

            Updating = false;
        }

        private bool AddCanExecute(object pParameter)
        {
            if (SelectedEigenschaft == null)
            {
                return false;
            }

            return true;
        }

        private void Add(object pParameter)
        {
            // Properties are matched by Code; a duplicate only triggers a status bar message and
            // changes nothing.
            if (EigenschaftenZuordnung.Where(t => t.Code == SelectedEigenschaft.Code).ToList().Count > 0)
            {
                NcEnvironment.SboApp.SetStatusBarMessage("[-9000] - Die gewählte Eigenschaft wurde bereits zugeordnet!", SAPbouiCOM.BoMessageTime.bmt_Short, true);
                return;
            }

            Updating = true;

            EigenschaftenZuordnung.Add(SelectedEigenschaft);

            foreach (NcVarianteFinalVM tmpVariante in mVM.mVarianten)
            {
                // Each variant gets its own new NcItemPropertyValueVM, so values are not shared
                // between items.
                tmpVariante.AddItemProperty(new NcItemPropertyValueVM(SelectedEigenschaft));
            }

            (NextCmd as NcCommand).OnCanExecuteChanged();

            Updating = false;
        }

        #endregion

        #region Methods

        private void LoadProperties()
        {
            NcDbNCPROPERTYTRAN tmpDbEigenschaften = new NcDbNCPROPERTYTRAN(new NcBusinessOneInterfaceItemModel());

            // Only the German-language property texts are requested.
            IList<NcDoNCPROPERTYTRAN> tmpEigenschaften = tmpDbEigenschaften.SelectSingleLanguage(SAPbobsCOM.BoSuppLangs.ln_German);

            // Sorting by UTitle fixes the order in which the available properties appear.
            tmpEigenschaften = tmpEigenschaften.OrderBy(p => p.UTitle).ToList();

            // The sorted results replace the contents of the existing collection that the view is
            // bound to.
            mEigenschaften.ReplaceRange(tmpEigenschaften);
        }

        #endregion
    }
}
