/*
 * Backs one step of a sequence of views: it reads price-list groups from OCRG, price lists from
 * OPLN, German property titles and the columns of table OITM into bindable lists. The user can
 * attach one price list to each group and one OITM column to each property. LoadData must run
 * first, because it builds the commands that every selection setter casts and notifies, and it
 * fills each list only while that list is empty. The shown field list is filtered against an
 * unfiltered master copy. Next and Previous open the views "Schritt4" and "Schritt2" with the
 * shared store and then close this view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    // ReSharper disable once InconsistentNaming
    class NcMigration3VM : NcBaseVM
    {
        /// <summary>
        /// Groups read from OCRG; each entry holds its assigned price list in its Preisliste
        /// property, which the price-list commands set or clear.
        /// </summary>
        private NcObservableCollection<NcKundengruppeVM> mKundengruppen = new NcObservableCollection<NcKundengruppeVM>();
        private NcObservableCollection<NcPreislisteVM> mPreislisten = new NcObservableCollection<NcPreislisteVM>();
        private NcObservableCollection<NcEigenschaftVM> mEigenschaften = new NcObservableCollection<NcEigenschaftVM>();
        /// <summary>
        /// Field list bound to the view; after FilterCmd runs it holds either all of mFieldsStatic
        /// or the subset matching Searchbox.
        /// </summary>
        private NcObservableCollection<NcSboStandardFieldsVM> mFields = new NcObservableCollection<NcSboStandardFieldsVM>();
        private NcKundengruppeVM mSelectedKundengruppe;
        private NcPreislisteVM mSelectedPreisliste;
        private NcEigenschaftVM mSelectedEigenschaft;
        private NcSboStandardFieldsVM mSelectedField;

        /// <summary>
        /// Store handed to the neighbouring step views when navigating.
        /// </summary>
        private NcMigrationVMStore mVMStore;
        /// <summary>
        /// Sorted master copy of the OITM columns filled by LoadFields; FilterTable always rebuilds
        /// Fields from this list, so a narrow search followed by a wider one brings entries back.
        /// </summary>
        private NcObservableCollection<NcSboStandardFieldsVM> mFieldsStatic = new NcObservableCollection<NcSboStandardFieldsVM>();
        private string mSearchbox = string.Empty;

        public string Searchbox
        {
            get { return this.mSearchbox; }
            set
            {
                // Typing only stores the text; Fields changes only when FilterCmd executes. The
                // casts below need the commands created in AddCommands, so this setter, like the
                // other selection setters, must not be used before LoadData.
                SetField(ref this.mSearchbox, value);
                ((NcCommand)FilterCmd).OnCanExecuteChanged();
                ((NcCommand)FieldRemoveCmd).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcKundengruppeVM> Kundengruppen
        {
            get { return this.mKundengruppen; }
            set { SetField(ref this.mKundengruppen, value); }
        }

        public NcKundengruppeVM SelectedKundengruppe
        {
            get { return this.mSelectedKundengruppe; }
            // Refreshes Add, which needs both a group and a price list, and Remove, which needs a
            // group that already has a price list.
            set { SetField(ref this.mSelectedKundengruppe, value);
                ((NcCommand)PreislisteAddCmd).OnCanExecuteChanged();
                ((NcCommand)PreislisteRemoveCmd).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcPreislisteVM> Preislisten
        {
            get { return this.mPreislisten; }
            set { SetField(ref this.mPreislisten, value); }
        }

        public NcPreislisteVM SelectedPreisliste
        {
            get { return this.mSelectedPreisliste; }
            // Refreshes Add, which also needs a group, and AddAll, which needs only a price list.
            set { SetField(ref this.mSelectedPreisliste, value);
                ((NcCommand)PreislisteAddCmd).OnCanExecuteChanged();
                ((NcCommand)PreislisteAddAllCmd).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcEigenschaftVM> Eigenschaften
        {
            get { return this.mEigenschaften; }
            set { SetField(ref this.mEigenschaften, value); }
        }

        public NcEigenschaftVM SelectedEigenschaft
        {
            get { return this.mSelectedEigenschaft; }
            // FieldRemove depends on the selected property having a column, so it is refreshed
            // here and when the search text changes.
            set { SetField(ref this.mSelectedEigenschaft, value);
                ((NcCommand)FieldAddCmd).OnCanExecuteChanged();
                ((NcCommand)FieldRemoveCmd).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcSboStandardFieldsVM> Fields
        {
            get { return this.mFields; }
            set { SetField(ref this.mFields, value); }
        }

        public NcSboStandardFieldsVM SelectedField
        {
            get { return this.mSelectedField; }
            // Only FieldAddCmd depends on the selected column.
            set { SetField(ref this.mSelectedField, value);
                ((NcCommand)FieldAddCmd).OnCanExecuteChanged();
            }
        }

        public System.Windows.Input.ICommand NextCmd { get; protected set; }
        public System.Windows.Input.ICommand PreviousCmd { get; protected set; }

        public System.Windows.Input.ICommand PreislisteAddCmd { get; protected set; }
        public System.Windows.Input.ICommand PreislisteRemoveCmd { get; protected set; }

        public System.Windows.Input.ICommand FieldAddCmd { get; protected set; }
        public System.Windows.Input.ICommand FieldRemoveCmd { get; protected set; }
        public System.Windows.Input.ICommand PreislisteAddAllCmd { get; protected set; }
        public System.Windows.Input.ICommand FilterCmd { get; protected set; }
        public System.Windows.Input.ICommand CancelCmd { get; protected set; }

        public NcMigration3VM(NcMigrationVMStore pVMStore)
        {
            this.mVMStore = pVMStore;
        }

        /// <summary>
        /// Creates new command objects on every call, then loads each list only if it is still
        /// empty. A repeated call keeps entries already loaded and the assignments made on them,
        /// while a list that came back empty is queried again.
        /// </summary>
        public void LoadData()
        {
            this.AddCommands();

            if (this.mKundengruppen.Count == 0)
            {
                this.LoadKundengruppen();
            }

            if (this.mPreislisten.Count == 0)
            {
                this.LoadPreislisten();
            }

            if (this.mEigenschaften.Count == 0)
            {
                this.LoadEigenschaften();
            }

            if (this.mFields.Count == 0)
            {
                this.LoadFields();
            }
        }

        private void AddCommands()
        {
            NextCmd = new NcCommand(this.Next, this.NextCanExecute);
            PreviousCmd = new NcCommand(this.Previous, this.PreviousCanExecute);

            PreislisteAddCmd = new NcCommand(this.PreislisteAdd, this.PreislisteAddCanExecute);
            PreislisteRemoveCmd= new NcCommand(this.PreislisteRemove, this.PreislisteRemoveCanExecute);

            FieldAddCmd = new NcCommand(this.FieldAdd, this.FieldAddCanExecute);
            FieldRemoveCmd = new NcCommand(this.FieldRemove, this.FieldRemoveCanExecute);

            PreislisteAddAllCmd = new NcCommand(this.PreislisteAddAll, this.PreislisteAddAllCanExecute);
            FilterCmd = new NcCommand(this.FilterTable, this.FilterTableCanExecute);
            CancelCmd = new NcCommand(this.Cancel, this.CancelCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            this.CloseView();
        }

        private bool FilterTableCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Updating is held true around the swap of the whole Fields content.
        /// </summary>
        private void FilterTable(object pParameter)
        {
            this.Updating = true;

            // A null or empty search restores the full sorted master list.
            if (string.IsNullOrEmpty(this.Searchbox))
            {
                this.Fields.ReplaceRange(this.mFieldsStatic);
            }
            else
            {
                // Case-insensitive substring match, because both sides are lowered: a search of
                // "code" or "CODE" keeps every show name that contains "Code" in any casing.
                var tmpList = this.mFieldsStatic.Where(t => t.ColumnShowName.ToLower().Contains(this.Searchbox.ToLower())).ToList();

                this.Fields.ReplaceRange(tmpList);
            }
            
            this.Updating = false;
        }

        private void PreislisteAddAll(object pParameter)
        {
            // On Yes, the selected price list is written into every group, replacing any earlier
            // assignment; on No, nothing changes.
            var tmpResult = NcEnvironment.MessageBox("Wollen Sie die gewählte Preisliste auf alle Kundengruppen übernehmen?", NeMessageBoxType.YesNo);

            if (tmpResult == NeMessageBoxReturnValue.Yes)
            {
                this.Updating = true;
                foreach (NcKundengruppeVM tmpKndVM in this.Kundengruppen)
                {
                    tmpKndVM.Preisliste = this.SelectedPreisliste;
                }
                this.Updating = false;
            }
        }

        private bool PreislisteAddAllCanExecute(object pParameter)
        {
            if (this.SelectedPreisliste != null)
            {
                return true;
            }
            return false;
        }

        private bool FieldRemoveCanExecute(object pParameter)
        {
            if (this.SelectedEigenschaft != null && this.SelectedEigenschaft.Field != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clears the column assigned to the selected property; the command is enabled only when a
        /// column is assigned.
        /// </summary>
        private void FieldRemove(object pParameter)
        {
            this.SelectedEigenschaft.Field = null;
        }

        private bool FieldAddCanExecute(object pParameter)
        {
            if (this.SelectedField != null && this.SelectedEigenschaft != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the selected property's column; nothing here stops one column from being
        /// assigned to several properties.
        /// </summary>
        private void FieldAdd(object pParameter)
        {
            this.SelectedEigenschaft.Field = this.SelectedField;
        }

        private bool PreislisteRemoveCanExecute(object pParameter)
        {
            if (this.SelectedKundengruppe != null && this.SelectedKundengruppe.Preisliste != null)
            {
                return true;
            }
            return false;
        }

        private void PreislisteRemove(object pParameter)
        {
            this.SelectedKundengruppe.Preisliste = null;
        }

        private bool PreislisteAddCanExecute(object pParameter)
        {
            if (this.SelectedPreisliste != null && this.SelectedKundengruppe != null)
            {
                return true;
            }
            return false;
        }

        private void PreislisteAdd(object pParameter)
        {
            // Replaces any price list already assigned to the selected group.
            this.SelectedKundengruppe.Preisliste = this.SelectedPreisliste;
        }

        private void LoadFields()
        {
            // Reads the column names of OITM with an empty second argument, whereas the user-field
            // lists in the step after this one pass "U_".
            NcDbColumnReader tmpDb = new NcDbColumnReader(new NcBusinessOneInterfaceItemModel());
            var tmpColumns = tmpDb.GetColumnNames("OITM", string.Empty);

            var tmpFields = new List<NcSboStandardFieldsVM>();
            foreach (var tmpColumn in tmpColumns)
            {
                tmpFields.Add(new NcSboStandardFieldsVM(tmpColumn.ColumnName));
            }
            // The same sorted list fills both the shown list and the master copy, so an empty
            // search restores this order.
            tmpFields = tmpFields.OrderBy(t => t.ColumnShowName).ToList();
            this.mFields.ReplaceRange(tmpFields);
            this.mFieldsStatic.ReplaceRange(tmpFields);
        }

        private void LoadEigenschaften()
        {
            // Any exception while reading or building the list is swallowed, which leaves
            // Eigenschaften unchanged, usually empty, so the next LoadData tries again.
            try
            {
                NcDbNCPROPERTYTRAN tmpDbTrans = new NcDbNCPROPERTYTRAN(new NcBusinessOneInterfaceItemModel());
                // Property titles are requested in German only.
                var tmpEigenschaften = tmpDbTrans.SelectSingleLanguage(BoSuppLangs.ln_German);

                var tmpProperties = new List<NcEigenschaftVM>();
                foreach (var tmpEigenschaft in tmpEigenschaften)
                {
                    tmpProperties.Add(new NcEigenschaftVM(tmpEigenschaft.UPropertyCode, tmpEigenschaft.UTitle));
                }

                // Sorted by the title passed as the second constructor argument.
                tmpProperties = tmpProperties.OrderBy(t => t.Name).ToList();

                this.mEigenschaften.ReplaceRange(tmpProperties);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Reads every OPLN row, casts ListNum to int and sorts by Name; unlike LoadEigenschaften,
        /// errors here reach the caller of LoadData.
        /// </summary>
        private void LoadPreislisten()
        {

            // ReSharper disable once InconsistentNaming
            NcDbOPLN tmpDB = new NcDbOPLN(new NcBusinessOneInterfaceItemModel());
            // ReSharper disable once InconsistentNaming
            var tmpOPLNs = tmpDB.Select();

            var tmpPreislisten = new List<NcPreislisteVM>();
            foreach (var tmpPreisliste in tmpOPLNs)
            {
                tmpPreislisten.Add(new NcPreislisteVM((int)tmpPreisliste.ListNum, tmpPreisliste.ListName));
            }

            tmpPreislisten = tmpPreislisten.OrderBy(t => t.Name).ToList();
            this.mPreislisten.ReplaceRange(tmpPreislisten);
        }

        /// <summary>
        /// Reads every OCRG row, casts GroupCode to int and sorts by GroupName before filling
        /// Kundengruppen; errors reach the caller.
        /// </summary>
        private void LoadKundengruppen()
        {
            
            // ReSharper disable once InconsistentNaming
            NcDbOCRG tmpDB = new NcDbOCRG(new NcBusinessOneInterfaceItemModel());
            // ReSharper disable once InconsistentNaming
            var tmpOCRGs = tmpDB.Select();

            var tmpKundengruppen = new List<NcKundengruppeVM>();
            foreach (var tmpGruppe in tmpOCRGs)
            {
                tmpKundengruppen.Add(new NcKundengruppeVM((int)tmpGruppe.GroupCode, tmpGruppe.GroupName));
            }

            tmpKundengruppen = tmpKundengruppen.OrderBy(t => t.GroupName).ToList();
            this.mKundengruppen.ReplaceRange(tmpKundengruppen);
        }

        private bool PreviousCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Opens the view "Schritt2" with the shared store and awaits that call before closing this
        /// view; as an async void handler it has no caller that observes exceptions.
        /// </summary>
        private async void Previous(object pParameter)
        {
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this.mVMStore, "Schritt2");
            this.CloseView();
        }

        private bool NextCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Same order as Previous, but it opens "Schritt4".
        /// </summary>
        private async void Next(object pParameter)
        {
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this.mVMStore, "Schritt4");
            this.CloseView();
        }
    }
}
