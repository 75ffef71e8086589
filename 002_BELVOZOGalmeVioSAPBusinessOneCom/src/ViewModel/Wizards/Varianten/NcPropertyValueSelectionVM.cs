/*
 * Lets the user fill in a value for each of a set of item properties. Choosing an entry in
 * SelectedItemProperty opens a selection list of the values that belong to that property, and the
 * list writes the choice into the entry's Value. After each such dialog the view closes itself
 * once every entry has a value. The OK command also closes it.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten
{
    internal class NcPropertyValueSelectionVM : NcBaseVM
    {
        #region eigenschaften SL
        private NcItemPropertyValueVM mSelectedItemProperty;

        public NcItemPropertyValueVM SelectedItemProperty
        {
            get { return mSelectedItemProperty; }
            set 
            { 
                SetField(ref mSelectedItemProperty, value);
                // Clearing the selection with null opens nothing.
                if (value != null)
                {
                    ShowSelectionList();
                }
            }
        }


        #endregion

        private NcObservableCollection<NcItemPropertyValueVM> mItemProperties = new NcObservableCollection<NcItemPropertyValueVM>();
        public NcObservableCollection<NcItemPropertyValueVM> ItemProperties
        {
            get { return mItemProperties; }
            set { SetField(ref mItemProperties, value); }
        }

        #region Commands
        public ICommand OkCmd { get; protected set; }
        #endregion

        public NcPropertyValueSelectionVM(List<NcItemPropertyValueVM> pListe):base(null)
        {
            // The given entries go into the existing collection rather than replacing it, and the
            // command is built afterwards in LoadData.
            mItemProperties.ReplaceRange(pListe);
            LoadData();
        }

        public void LoadData()
        {
            // Commands
            AddCommands();
        }

        #region Commands anbinden
        private void AddCommands()
        {
            OkCmd = new NcCommand(Ok, OkCanExecute);
        }

        private bool OkCanExecute(object pParameter)
        {
            return true;
        }

        private void Ok(object pParameter)
        {
            CloseView();
        }
        #endregion

        #region Events
        internal async void ShowSelectionList()
        {
            if (SelectedItemProperty == null)
            {
                return;
            }
            NcStatischeDatenVM StatData = new NcStatischeDatenVM();
            // Only values whose property code matches the chosen entry's property are offered;
            // they are cast to object because the selection list takes a List<object>.
            List<object> filteredList = StatData.EigenschaftsWerte.Where(e => e.UPropertyCode == SelectedItemProperty.Property.UPropertyCode).Select(e => (object)e).ToList();
            Dictionary<string, string> Spalten = new Dictionary<string, string>();
            Spalten.Add("Title", "Name");
            Spalten.Add("ShortName", "Kürzel");
            // The selection list writes its result by reflection into the "Value" property of the
            // chosen entry, which also raises that entry's PropertyValueChanged.
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcAuswahlListeVM(filteredList, Spalten, SelectedItemProperty, "Value"), null, true);

            // alle felder gefüllt?
            bool allesGefuellt = true;
            // Runs once the awaited call completes; a single entry without a value keeps this view
            // open, while an empty list counts as filled and closes it.
            foreach(NcItemPropertyValueVM ipvm in ItemProperties)
            {
                if (ipvm.Value == null)
                {
                    allesGefuellt = false;
                    break;
                }
            }
            if (allesGefuellt)
            {
                CloseView();
            }
        }
        #endregion
    }

}
