/*
 * Backs the step between the views "Schritt3" and "Schritt5". It reads the OITM columns selected
 * by the "U_" argument into two lists: an image list with an extra "PicturName" entry first, and a
 * document list. The user can reorder each list. Order lives in each entry's Position: a move
 * swaps positions with the entry holding the target number and rebuilds the collection sorted by
 * Position. LoadData must run before the selection setters, since it creates the commands they
 * notify, and it loads each list only while that list is empty, so a reordering survives a
 * repeated call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    // ReSharper disable once InconsistentNaming
    class NcMigration4VM : NcBaseVM
    {
        /// <summary>
        /// Image field order; at load time positions run from 1 to Count, with "PicturName" at 1.
        /// </summary>
        private NcObservableCollection<NcUserFieldSelectionVM> mImageUserFields = new NcObservableCollection<NcUserFieldSelectionVM>();
        private NcUserFieldSelectionVM mSelectedImageUserField;
        /// <summary>
        /// Document field order; positions start at 2, so no entry holds 1.
        /// </summary>
        private NcObservableCollection<NcUserFieldSelectionVM> mDocumentUserFields = new NcObservableCollection<NcUserFieldSelectionVM>();
        private NcUserFieldSelectionVM mSelectedDocumentUserField;

        private NcMigrationVMStore mVMStore;
        private bool mFehlendeFotos;

        public NcObservableCollection<NcUserFieldSelectionVM> ImageUserFields
        {
            get { return this.mImageUserFields; }
            set { SetField(ref this.mImageUserFields, value); }
        }

        public NcUserFieldSelectionVM SelectedImageUserField
        {
            get { return this.mSelectedImageUserField; }
            // Both move commands share one can-execute check that tests only for a selection, so
            // moves past either end stay enabled and are rejected inside the move.
            set { SetField(ref this.mSelectedImageUserField, value);
                ((NcCommand) ImageFieldUpCmd).OnCanExecuteChanged();
                ((NcCommand) ImageFieldDownCmd).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcUserFieldSelectionVM> DocumentUserFields
        {
            get { return this.mDocumentUserFields; }
            set { SetField(ref this.mDocumentUserFields, value); }
        }

        public NcUserFieldSelectionVM SelectedDocumentUserField
        {
            get { return this.mSelectedDocumentUserField; }
            set { SetField(ref this.mSelectedDocumentUserField, value);
                ((NcCommand) DocumentFieldUpCmd).OnCanExecuteChanged();
                ((NcCommand) DocumentFieldDownCmd).OnCanExecuteChanged();
            }
        }

        public bool FehlendeBilder
        {
            get { return this.mFehlendeFotos; }
            set { SetField(ref this.mFehlendeFotos, value); }
        }

        public System.Windows.Input.ICommand NextCmd { get; protected set; }
        public System.Windows.Input.ICommand PreviousCmd { get; protected set; }
        public System.Windows.Input.ICommand CancelCmd { get; protected set; }

        public System.Windows.Input.ICommand ImageFieldUpCmd { get; protected set; }
        public System.Windows.Input.ICommand ImageFieldDownCmd { get; protected set; }

        public System.Windows.Input.ICommand DocumentFieldUpCmd { get; protected set; }
        public System.Windows.Input.ICommand DocumentFieldDownCmd { get; protected set; }

        public NcMigration4VM(NcMigrationVMStore pVMStore)
        {
            this.mVMStore = pVMStore;
        }

        /// <summary>
        /// Rebuilds the commands on every call but loads a list only when it is empty.
        /// </summary>
        public void LoadData()
        {
            this.AddCommands();

            if (this.mImageUserFields.Count == 0)
            {
                this.LoadImageUserFields();
            }

            if (this.mDocumentUserFields.Count == 0)
            {
                this.LoadDocumentUserFields();
            }
        }

        private void AddCommands()
        {
            NextCmd = new NcCommand(this.Next, this.NextCanExecute);
            PreviousCmd = new NcCommand(this.Previous, this.PreviousCanExecute);
            CancelCmd = new NcCommand(this.Cancel, this.CancelCanExecute);

            ImageFieldUpCmd = new NcCommand(this.ImageFieldUp, this.ImageFieldMoveCanExecute);
            ImageFieldDownCmd = new NcCommand(this.ImageFieldDown, this.ImageFieldMoveCanExecute);

            DocumentFieldUpCmd = new NcCommand(this.DocumentFieldUp, this.DocumentFieldMoveCanExecute);
            DocumentFieldDownCmd = new NcCommand(this.DocumentFieldDown, this.DocumentFieldMoveCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            this.CloseView();
        }

        /// <summary>
        /// Moves the selected image field one place down. With five entries at positions 1 to 5,
        /// the entry at 5 gives 6 &gt; 5 and returns; the entry at 3 swaps with the entry at 4.
        /// </summary>
        private void ImageFieldDown(object pParameter)
        {
            int tmpOldPos = this.SelectedImageUserField.Position;
            int tmpNewPos = tmpOldPos + 1;

            if (tmpNewPos > this.ImageUserFields.Count)
            {
                return;
            }
            // Returns without change when no entry holds the target position.
            NcUserFieldSelectionVM tmpOtherVM = this.ImageUserFields.FirstOrDefault(t => t.Position == tmpNewPos);

            if (tmpOtherVM == null)
            {
                return;
            }

            // Both positions are swapped before sorting, so the positions stay unique and the sort
            // places both entries correctly.
            this.Updating = true;
            tmpOtherVM.Position = tmpOldPos;
            this.SelectedImageUserField.Position = tmpNewPos;
            this.SortImageUserFields();
            this.Updating = false;
        }

        private void ImageFieldUp(object pParameter)
        {
            // Moves the selected image field one place up: position 1 gives 0 and returns, while
            // position 3 swaps with the entry at 2.
            int tmpOldPos = this.SelectedImageUserField.Position;
            int tmpNewPos = tmpOldPos - 1;

            if (tmpNewPos <= 0)
            {
                return;
            }
            NcUserFieldSelectionVM tmpOtherVM = this.ImageUserFields.FirstOrDefault(t => t.Position == tmpNewPos);

            if (tmpOtherVM == null)
            {
                return;
            }

            this.Updating = true;
            tmpOtherVM.Position = tmpOldPos;
            this.SelectedImageUserField.Position = tmpNewPos;
            this.SortImageUserFields();
            this.Updating = false;
        }

        private bool ImageFieldMoveCanExecute(object pParameter)
        {
            if (this.SelectedImageUserField != null)
            {
                return true;
            }
            return false;
        }

        private void DocumentFieldUp(object pParameter)
        {
            this.DocumentFieldVerschieben(-1);
        }

        private void DocumentFieldDown(object pParameter)
        {
            this.DocumentFieldVerschieben(1);
        }

        /// <summary>
        /// Swaps the selected document field with the field pSchritt positions away and resorts the
        /// list; nothing changes when no field holds that position.
        /// </summary>
        private void DocumentFieldVerschieben(int pSchritt)
        {
            // Only the lookup catches out-of-range moves here. With positions 2 to 4, moving up
            // from 2 finds no entry at 1, and moving down from 4 finds none at 5.
            int tmpOldPos = this.SelectedDocumentUserField.Position;
            int tmpNewPos = tmpOldPos + pSchritt;
            NcUserFieldSelectionVM tmpOtherVM = this.DocumentUserFields.FirstOrDefault(t => t.Position == tmpNewPos);

            if (tmpOtherVM == null)
            {
                return;
            }

            this.Updating = true;
            tmpOtherVM.Position = tmpOldPos;
            this.SelectedDocumentUserField.Position = tmpNewPos;
            // ToList snapshots the items before the collection is replaced with them in Position
            // order.
            this.DocumentUserFields.ReplaceRange(this.DocumentUserFields.ToList().OrderBy(t => t.Position));
            this.Updating = false;
        }

        private bool DocumentFieldMoveCanExecute(object pParameter)
        {
            return this.SelectedDocumentUserField != null;
        }

        private void LoadImageUserFields()
        {
            NcDbColumnReader tmpDb = new NcDbColumnReader(new NcBusinessOneInterfaceItemModel());
            var tmpColumns = tmpDb.GetColumnNames("OITM", "U_");

            var tmpFields = new List<NcUserFieldSelectionVM>();

            int tmpPos = 1;
            // "PicturName" takes position 1 ahead of the user columns, which follow from 2 in the
            // order the reader returns them.
            tmpFields.Insert(0, new NcUserFieldSelectionVM(tmpPos, "PicturName", false));
            tmpPos++;

            foreach (var tmpColumn in tmpColumns)
            {
                tmpFields.Add(new NcUserFieldSelectionVM(tmpPos, tmpColumn.ColumnName, false));
                tmpPos++;
            }
            // Positions already ascend in insertion order, so this stable sort keeps the list as
            // built.
            tmpFields = tmpFields.OrderBy(t => t.Position).ToList();
            this.mImageUserFields.ReplaceRange(tmpFields);
        }

        private void SortImageUserFields()
        {
            this.ImageUserFields.ReplaceRange(this.ImageUserFields.ToList().OrderBy(t => t.Position));
        }

        private void LoadDocumentUserFields()
        {
            NcDbColumnReader tmpDb = new NcDbColumnReader(new NcBusinessOneInterfaceItemModel());
            var tmpColumns = tmpDb.GetColumnNames("OITM", "U_");

            var tmpFields = new List<NcUserFieldSelectionVM>();

            int tmpPos = 1;

            // The counter advances without adding an entry, so three columns get positions 2, 3
            // and 4.
            tmpPos++;

            foreach (var tmpColumn in tmpColumns)
            {
                tmpFields.Add(new NcUserFieldSelectionVM(tmpPos, tmpColumn.ColumnName, false));
                tmpPos++;
            }
            // Not sorted, since the positions already ascend in the reader's order.
            this.mDocumentUserFields.ReplaceRange(tmpFields);
        }

        private bool PreviousCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Opens the view "Schritt3" with the shared store and awaits that call before closing this
        /// view.
        /// </summary>
        private async void Previous(object pParameter)
        {
            UebernahmeSchritt3 tmpSchritt3 = new UebernahmeSchritt3(this.mVMStore);
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this.mVMStore, "Schritt3");
            this.CloseView();
        }

        private bool NextCanExecute(object pParameter)
        {
            return true;
        }

        private async void Next(object pParameter)
        {
            // Opens "Schritt5" and waits for that call before closing this view.
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this.mVMStore, "Schritt5");
            this.CloseView();
        }
    }
}
