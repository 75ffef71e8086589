/*
 * View model for the second step of a data-migration wizard, where fixed target fields are paired
 * with item columns read from the SAP Business One table OITM, plus an extra "UomCode" entry. The
 * user picks a row in FieldMappings and a column in SboStandardFields; the add and remove commands
 * set or clear that row's SboField. A search box narrows the visible column list, and a separate
 * unfiltered copy lets it be restored. LoadData must run first: it creates the commands, and the
 * property setters call OnCanExecuteChanged on them. Next and Previous open other wizard steps
 * through NcEnvironment.ViewService with the shared mVMStore, then close this view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    internal class NcMigration2VM : NcBaseVM
    {
        #region PropertyChanged Events
        /// <summary>
        /// Text for filtering the column list. The setter only refreshes the enabled state of the
        /// commands; the list is filtered only when FilterCmd runs. The "as NcCommand" casts give
        /// null before AddCommands has run, so setting this before LoadData throws.
        /// </summary>
        public string Searchbox
        {
            get
            {
                return mSearchbox;
            }
            set
            {
                base.SetField(ref mSearchbox, value, true);
                (FilterCmd as NcCommand).OnCanExecuteChanged();
                (RemoveMappingCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Mapping rows bound to the view. The getter loads the fixed list when the backing field
        /// is null; LoadData loads it when the collection is empty.
        /// </summary>
        public NcObservableCollection<NcFieldMappingVM> FieldMappings
        {
            get
            {
                if (mFieldMappings == null)
                {
                    FieldMappingLaden();
                }
                return mFieldMappings;

            }
            set
            {
                base.SetField(ref mFieldMappings, value, true);
            }
        }

        /// <summary>
        /// Mapping row chosen by the user. Both AddMapping and RemoveMapping depend on it, so the
        /// setter refreshes both commands.
        /// </summary>
        public NcFieldMappingVM SelectedFieldMapping
        {
            get
            {
                return mSelectedFieldMapping;
            }
            set
            {
                base.SetField(ref mSelectedFieldMapping, value, true);
                (AddMappingCmd as NcCommand).OnCanExecuteChanged();
                (RemoveMappingCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Column chosen from the SBO list. AddMapping needs it, so the setter refreshes the
        /// commands and, like the other setters, needs LoadData to have run first.
        /// </summary>
        public NcSboStandardFieldsVM SelectedSboStandardField
        {
            get
            {
                return mSelectedSboStandardField;
            }
            set
            {
                base.SetField(ref mSelectedSboStandardField, value, true);
                (AddMappingCmd as NcCommand).OnCanExecuteChanged();
                (RemoveMappingCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Visible column list, which may be filtered by FilterTable. mSboStandardFieldsStatic
        /// always keeps the full sorted list.
        /// </summary>
        public NcObservableCollection<NcSboStandardFieldsVM> SboStandardFields
        {
            get
            {
                if (mSboStandardFields == null)
                {
                    StandardFieldsLaden();
                }
                return mSboStandardFields;

            }
            set
            {
                base.SetField(ref mSboStandardFields, value, true);
            
            }
        }

        #endregion

        #region Public Commands Properties

        /// <summary>
        /// All six commands stay null until AddCommands creates them in LoadData.
        /// </summary>
        public ICommand NextCmd
        {
            get;
            protected set;
        }

        public ICommand PreviousCmd
        {
            get;
            protected set;
        }

        public ICommand AddMappingCmd
        {
            get;
            protected set;
        }
        
        public ICommand RemoveMappingCmd
        {
            get;
            protected set;
        }
        
        public ICommand FilterCmd
        {
            get;
            protected set;
        }
        
        public ICommand CancelCmd
        {
            get;
            protected set;
        }

        #endregion

        #region Private and Protected Fields

        private NcObservableCollection<NcFieldMappingVM> mFieldMappings = new NcObservableCollection<NcFieldMappingVM>();
        private NcObservableCollection<NcSboStandardFieldsVM> mSboStandardFields = new NcObservableCollection<NcSboStandardFieldsVM>();
        /// <summary>
        /// Unfiltered copy of the columns. FilterTable reads from it, so an empty search restores
        /// every column, including "UomCode".
        /// </summary>
        private NcObservableCollection<NcSboStandardFieldsVM> mSboStandardFieldsStatic = new NcObservableCollection<NcSboStandardFieldsVM>();

        /// <summary>
        /// Shared store of the wizard steps. Next and Previous pass it to the view service.
        /// </summary>
        private NcMigrationVMStore mVMStore;

        private NcFieldMappingVM mSelectedFieldMapping;
        private NcSboStandardFieldsVM mSelectedSboStandardField;
        
        private string mSearchbox = string.Empty;

        #endregion
        #region Constructors and Destructor

        /// <summary>
        /// Passes null to the base constructor and only keeps the store. Data and commands come
        /// later from LoadData.
        /// </summary>
        public NcMigration2VM(NcMigrationVMStore pVMStore) : base(null)
        {
            this.mVMStore = pVMStore;
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Loads each collection only when it is empty, so a second call keeps the user's existing
        /// assignments. AddCommands runs on every call and replaces all six command objects.
        /// </summary>
        public void LoadData()
        {
            if (mFieldMappings.Count == 0)
            {
                FieldMappingLaden();
            }

            if (mSboStandardFields.Count == 0)
            {
                StandardFieldsLaden();
            }

            AddCommands();
        }
        #endregion
        #region Private and Protected Methods

        private void AddCommands()
        {
            NextCmd = new NcCommand(Next, NextCanExecute);
            PreviousCmd = new NcCommand(Previous, PreviousCanExecute);
            AddMappingCmd = new NcCommand(AddMapping, AddMappingCanExecute);
            RemoveMappingCmd = new NcCommand(RemoveMapping, RemoveMappingCanExecute);
            FilterCmd = new NcCommand(FilterTable, FilterTableCanExecute);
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

        /// <summary>
        /// Sets Updating around the swap of the visible list. The match is a case-insensitive
        /// substring test on ColumnShowName, done with ToLower on both sides. For example, "code"
        /// keeps "ItemCode" and "UomCode". Matches keep the alphabetical order of the static list.
        /// </summary>
        private void FilterTable(object pParameter)
        {
            base.Updating = true;
            if(string.IsNullOrEmpty(Searchbox))
            {
                SboStandardFields.ReplaceRange(mSboStandardFieldsStatic);
            }
            else
            {
                List<NcSboStandardFieldsVM> tmpList = mSboStandardFieldsStatic.Where(t => t.ColumnShowName.ToLower().Contains(this.Searchbox.ToLower())).ToList();
                SboStandardFields.ReplaceRange(tmpList);
            }
            base.Updating = false;
         
        }

        private bool FilterTableCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Clears the chosen row's assignment. Can-execute requires only a chosen row, whether or
        /// not it has an SboField yet.
        /// </summary>
        private void RemoveMapping(object pParameter)
        {
            SelectedFieldMapping.SboField = null;
        }

        private bool RemoveMappingCanExecute(object pParameter)
        {
            if (SelectedFieldMapping != null)
            {
                return true;
            }
            return false; 
        }

        /// <summary>
        /// Enabled only when both a mapping row and a column are chosen.
        /// </summary>
        private bool AddMappingCanExecute(object pParameter)
        {
            if (SelectedFieldMapping != null && SelectedSboStandardField != null)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Overwrites any earlier assignment on the chosen row. Nothing here stops the same column
        /// from being assigned to several rows.
        /// </summary>
        private void AddMapping(object pParameter)
        {
            SelectedFieldMapping.SboField = SelectedSboStandardField;
        }

        private bool PreviousCanExecute(object pParameter)
        {
            return true;
        }
        /// <summary>
        /// async void, so exceptions from the view service are not returned to the caller. The
        /// step-1 view is shown first and this view is closed afterwards.
        /// </summary>
        private async void Previous(object pParameter)
        {
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVMStore, "Schritt1");
            CloseView();
        }

        private bool NextCanExecute(object pParameter)
        {
            return true;
        }
        
        /// <summary>
        /// Builds and loads a step-3 view model, shows the view registered as "Schritt3" for the
        /// shared store, then closes this view.
        /// </summary>
        private async void Next(object pParameter)
        {
            NcMigration3VM tmpVM = new NcMigration3VM(mVMStore);
            tmpVM.LoadData();
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVMStore, "Schritt3");
            CloseView();
        }

        /// <summary>
        /// Builds the fixed list of target fields. Each entry gives a table name, a U_ column and a
        /// display label. Several entries share the same table and column and differ only by the
        /// number in the label: 7 price blocks of 3 fields, 3 categories at 3 levels each, and 15
        /// variant-property name/value pairs. The list has 78 entries in total.
        /// </summary>
        private void FieldMappingLaden()
        {
            List<NcFieldMappingVM> tmpList = new List<NcFieldMappingVM>();
            
            //Master - Daten
            //Artikelpreise
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "1. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "1. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "1. Artikelpreis: Preis"));

            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "2. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "2. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "2. Artikelpreis: Preis"));

            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "3. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "3. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "3. Artikelpreis: Preis")); 
            
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "4. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "4. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "4. Artikelpreis: Preis"));

            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "5. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "5. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "5. Artikelpreis: Preis"));

            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "6. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "6. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "6. Artikelpreis: Preis"));

            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_CustomerGroupCode", "7. Artikelpreis: Kundengruppe"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_QuantityFrom", "7. Artikelpreis: Ab Menge"));
            tmpList.Add(new NcFieldMappingVM("NcItemPrice", "U_Price", "7. Artikelpreis: Preis"));

            //Artikeltexte
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_Title", "Bezeichnung"));
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_Description", "Beschreibung (Lang)"));
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_ShortDescription", "Beschreibung (Kurz)"));

            //Artikelbeziehungen
            tmpList.Add(new NcFieldMappingVM("NcItemCross", "U_CrossItemCode", "Cross-Selling: Zubehör"));
            tmpList.Add(new NcFieldMappingVM("NcItemCross", "U_CrossItemCode", "Cross-Selling: Ähnlich"));
            tmpList.Add(new NcFieldMappingVM("NcItemCross", "U_CrossItemCode", "Cross-Selling: Ersatzteil"));

            //Artikelstamm
            tmpList.Add(new NcFieldMappingVM("NcItemBase", "U_EAN", "EAN-Code"));
            tmpList.Add(new NcFieldMappingVM("NcItemBase", "U_ManufacturerCode", "Hersteller"));

            //Kategorien
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "1. Kategorie - 1. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "1. Kategorie - 2. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "1. Kategorie - 3. Ebene"));

            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "2. Kategorie - 1. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "2. Kategorie - 2. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "2. Kategorie - 3. Ebene"));

            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "3. Kategorie - 1. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "3. Kategorie - 2. Ebene"));
            tmpList.Add(new NcFieldMappingVM("NcCategoryTran", "U_Title", "3. Kategorie - 3. Ebene"));

            //Keywords
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_Keywords", "Keywords"));

            tmpList.Add(new NcFieldMappingVM("NcItem", "U_MasterItemCode", "Master Artikel-Nr."));

            //Mengeneinheiten
            tmpList.Add(new NcFieldMappingVM("NcUnitOfMeasureTran", "U_Title", "Mengeneinheit"));
            tmpList.Add(new NcFieldMappingVM("NcUnitOfMeasureTran", "U_ShortName", "Mengeneinheit Kürzel"));
            tmpList.Add(new NcFieldMappingVM("NcUnitOfMeasureVal", "U_Value", "Mengeneinheit Faktor"));
            tmpList.Add(new NcFieldMappingVM("NcItem", "U_UnitOfMeasFactor", "Mengeneinheit Menge"));


            
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_MetaTitle", "Meta-Titel"));
            tmpList.Add(new NcFieldMappingVM("NcItemTran", "U_MetaDescription", "Meta-Beschreibung"));

            //Verkaufseinheiten
            tmpList.Add(new NcFieldMappingVM("NcSalesUnitTran", "U_Title", "Verkaufseinheit"));
            tmpList.Add(new NcFieldMappingVM("NcSalesUnitTran", "U_ShortName", "Verkaufseinheit Kürzel"));

            #region Varianten Eigenschaften
            //Varianteigenschaften

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "1. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "1. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "2. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "2. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "3. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "3. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "4. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "4. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "5. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "5. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "6. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "6. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "7. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "7. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "8. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "8. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "9. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "9. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "10. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "10. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "11. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "11. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "12. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "12. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "13. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "13. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "14. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "14. Varianteneigenschaft: Wert"));

            tmpList.Add(new NcFieldMappingVM("NCPROPERTYTRAN", "U_Title", "15. Varianteneigenschaft: Name"));
            tmpList.Add(new NcFieldMappingVM("NCPROPERTYVALUETRAN", "U_Title", "15. Varianteneigenschaft: Wert"));

            #endregion

            // Fills the existing collection instance instead of assigning a new one. This avoids
            // the FieldMappings setter.
            mFieldMappings.ReplaceRange(tmpList);
        }

        /// <summary>
        /// Reads the column names of OITM through NcDbColumnReader, passing an empty second
        /// argument. Each name is wrapped in a view model, "UomCode" is added, the list is sorted,
        /// and both the visible list and the static copy are filled from that same sorted list.
        /// </summary>
        private void StandardFieldsLaden()
        {
            NcDbColumnReader reader = new NcDbColumnReader(new NcBusinessOneInterfaceItemModel());

            IList<NcDoColumnReader> tmpList = reader.GetColumnNames("OITM", string.Empty);

            List<NcSboStandardFieldsVM> tmpListVM = new List<NcSboStandardFieldsVM>();

            foreach (var item in tmpList)
            {
                tmpListVM.Add(new NcSboStandardFieldsVM(item.ColumnName));
            }

            tmpListVM.Add(new NcSboStandardFieldsVM("UomCode"));

            // Sorting happens after "UomCode" is added, so that entry lands in its alphabetical
            // place. With OITM columns "ItemCode" and "VatGroup", for example, the order is
            // ItemCode, UomCode, VatGroup.
            tmpListVM = tmpListVM.OrderBy(t => t.ColumnShowName).ToList();

            mSboStandardFields.ReplaceRange(tmpListVM);
            mSboStandardFieldsStatic.ReplaceRange(tmpListVM);

        }

        #endregion
    }
}
