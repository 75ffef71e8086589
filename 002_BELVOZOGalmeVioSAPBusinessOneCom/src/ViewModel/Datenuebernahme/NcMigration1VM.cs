/*
 * Backs the first step of a data migration wizard. LoadData fills two lists and then creates the
 * Next and Cancel commands. The first list holds the OITM column names that the column reader
 * returns for "QryG". The second holds the item groups read from OITB, sorted by name. Next opens
 * the "Schritt2" view for the shared VM store and then closes this view; Cancel only closes it.
 * Both commands stay null until LoadData has run.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    internal class NcMigration1VM : NcBaseVM
    {
        private NcObservableCollection<NcQryGroupsVM> mQueryGroups = new NcObservableCollection<NcQryGroupsVM>();

        private NcQryGroupsVM mSelectedQueryGroup;

        private NcObservableCollection<NcItemGroupsVM> mItemGroups = new NcObservableCollection<NcItemGroupsVM>();

        private NcItemGroupsVM mSelectedItemGroup;

        /// <summary>
        /// This is the shared store handed to the next wizard step when Next opens it.
        /// </summary>
        private NcMigrationVMStore mVMStore;

        public NcMigration1VM(NcMigrationVMStore pVMStore) : base()
        {
            mVMStore = pVMStore;
        }
        

        public NcItemGroupsVM SelectedItemGroup
        {
            get => mSelectedItemGroup;
            set => SetField(ref mSelectedItemGroup, value);
        }


        public NcObservableCollection<NcItemGroupsVM> ItemGroups
        {
            get 
            {
                if (mItemGroups == null)
                {
                    ItemGroupsLaden();
                } 
                
                return mItemGroups; 
            }

            set => SetField(ref mItemGroups, value);
        }

        public NcQryGroupsVM SelectedQueryGroup
        {
            get 
            {
                if (mQueryGroups == null)
                {
                    QueryGroupsLaden();
                }

                return mSelectedQueryGroup; 
            }

            set => SetField(ref mSelectedQueryGroup, value);
        }

        public NcObservableCollection<NcQryGroupsVM> QueryGroups
        {
            get 
            {
                if (mQueryGroups == null)
                {
                    QueryGroupsLaden();
                }

                return mQueryGroups; 
            }

            set => SetField(ref mQueryGroups, value);
        }

        public ICommand NextCmd { get; protected set; }

        public ICommand CancelCmd { get; protected set; }

        /// <summary>
        /// Each call refills both lists in place and replaces both command objects with new ones.
        /// </summary>
        public void LoadData()
        {
            QueryGroupsLaden();
            ItemGroupsLaden();
            AddCommands();
        }

        private void AddCommands()
        {
            // Both can-execute checks return true, so Next and Cancel are never disabled.
            NextCmd = new NcCommand(Next, NextCanExecute);
            CancelCmd = new NcCommand(Cancel, CancelCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            CloseView();
        }

        private bool NextCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// This is async void because it serves as a command handler. CloseView runs only after the
        /// awaited call for "Schritt2" has completed.
        /// </summary>
        private async void Next(object pParameter)
        {
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVMStore, "Schritt2", false);
            CloseView();
        }

        private void QueryGroupsLaden()
        {
            var lReader = new NcDbColumnReader(new NcBusinessOneInterfaceItemModel());
            var lColumnNamesIter = lReader.GetColumnNames("OITM", "QryG");

            var lColumns = new List<NcQryGroupsVM>();
            // Each column becomes an unselected NcQryGroupsVM that carries only the column name.
            foreach (var lColumnName in lColumnNamesIter)
            {
                var lCol = new NcQryGroupsVM();
                lCol.ColumnName = lColumnName.ColumnName;
                lCol.IsSelected = false;
                lColumns.Add(lCol);
            }

            // ReplaceRange changes the contents of the existing collection, so views bound to
            // QueryGroups keep the same instance.
            mQueryGroups.ReplaceRange(lColumns);

        }

        private void ItemGroupsLaden()
        {
            NcDbOITB lReader = new NcDbOITB(new NcBusinessOneInterfaceItemModel());
            var lOITBs = lReader.Select();

            var lResult = new List<NcItemGroupsVM>();
            foreach (var lOITB in lOITBs)
            {
                // Convert.ToInt32 turns the code into an int, for example "100" into 100. A value
                // it cannot convert throws and ends the load before the list is replaced.
                NcItemGroupsVM lItemGroup = new NcItemGroupsVM() { GroupCode = Convert.ToInt32(lOITB.ItmsGrpCod), GroupName = lOITB.ItmsGrpNam, IsSelected = false };
                lResult.Add(lItemGroup);
            }

            // The default string comparer orders the groups, so "Zubehör" and "Artikel" appear as
            // "Artikel", "Zubehör". The order that OITB returned is discarded.
            lResult = lResult.OrderBy(g => g.GroupName).ToList();

            mItemGroups.ReplaceRange(lResult);
        }
    }
}
