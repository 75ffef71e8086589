/*
 * Lists the saved migration configurations from the database and, once one is chosen, reads its
 * stored rows and applies them to the step view models held in the shared store. LoadData must run
 * first: it creates LoadCmd and AbortCmd and fills Configurations. Load sends each row to one
 * setter per UDataType. Each setter looks up the step item named by the row's UProperty and
 * applies its UValue, skipping rows whose item is not found. After applying the rows, the view
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    class NcMigrationLoaderVM : NcBaseVM
    {
        #region Konstruktoren

        /// <summary>
        /// The store is kept so the setters can write loaded values into its Migration1VM to
        /// Migration5VM instances.
        /// </summary>
        public NcMigrationLoaderVM(NcMigrationVMStore pVMStore) : base(null)
        {
            mVMStore = pVMStore;
        }
        #endregion

        #region Variablen
        NcDoNCMIGRATION mSelectedConfiguration;
        /// <summary>
        /// LoadConfigs refills this same instance with ReplaceRange instead of assigning a new
        /// collection.
        /// </summary>
        NcObservableCollection<NcDoNCMIGRATION> mConfigurations = new NcObservableCollection<NcDoNCMIGRATION>();
        NcMigrationVMStore mVMStore;
        #endregion

        #region Properties
        public NcObservableCollection<NcDoNCMIGRATION> Configurations
        {
            get
            {
                return mConfigurations;
            }
            set
            {
                SetField<NcObservableCollection<NcDoNCMIGRATION>>(ref mConfigurations, value);
            }
        }

        public NcDoNCMIGRATION SelectedConfiguration
        {
            get
            {
                return mSelectedConfiguration;
            }
            set
            {
                // Raising OnCanExecuteChanged makes the view re-query LoadCanExecute, so Load
                // becomes available once a configuration is chosen. LoadCmd is null until LoadData
                // has run, so setting a selection before then throws a NullReferenceException
                // here.
                SetField<NcDoNCMIGRATION>(ref mSelectedConfiguration, value);
                (this.LoadCmd as NcCommand).OnCanExecuteChanged();
            }
        }
        #endregion

        #region Commands

        public ICommand AbortCmd
        {
            get;
            protected set;
        }

        public ICommand LoadCmd
        {
            get;
            protected set;
        }
        #endregion

        #region public Methoden
        /// <summary>
        /// Call this before the view uses the commands. Calling it again creates new command
        /// instances and reloads the list.
        /// </summary>
        public void LoadData()
        {
            AddCommands();
            LoadConfigs();
        }
        #endregion

        #region private Methoden

        private void LoadConfigs()
        {
            NcDbNCMIGRATION tmpNcDbNCMIGRATION = new NcDbNCMIGRATION(new NcBusinessOneInterfaceItemModel());
            // Select returns every migration header; ReplaceRange then swaps the collection's
            // contents for this result.
            IList<NcDoNCMIGRATION> tmpMigrations = tmpNcDbNCMIGRATION.Select();
            mConfigurations.ReplaceRange(tmpMigrations);
        }
        /// <summary>
        /// Commands initialisieren
        /// </summary>
        private void AddCommands()
        {
            this.LoadCmd = new NcCommand(Load, LoadCanExecute);
            this.AbortCmd = new NcCommand(Abort, AbortCanExecute);
        }

        /// <summary>
        /// Closes the view. Load also calls this after applying a configuration.
        /// </summary>
        private void Abort(object pParameter)
        {
            this.CloseView();
        }
        private bool AbortCanExecute(object pParameter)
        {
            return true;
        }



        private void Load(object pParameter)
        {
            // Through the command, LoadCanExecute ensures SelectedConfiguration is not null here.
            // A direct call with no selection would throw.
            LoadConfigFromDatabase(this.SelectedConfiguration.Code);
            Abort(null);
        }
        private void LoadConfigFromDatabase(string pCode)
        {
            NcDbNCMIGRATIONCONFIG tmpNcDbNCMIGRATIONCONFIG = new NcDbNCMIGRATIONCONFIG(new NcBusinessOneInterfaceItemModel());
            // All rows stored under the configuration code are fetched at once and split by exact,
            // case-sensitive UDataType text. Rows with any other type are ignored. Filters are
            // applied before mappings and flags.
            IList<NcDoNCMIGRATIONCONFIG> tmpMigrationsConfigs = tmpNcDbNCMIGRATIONCONFIG.GetByCode(pCode);

            this.SetItemPropertyFilter(tmpMigrationsConfigs.Where(t => t.UDataType == "ItemPropertyFilter").ToList());
            this.SetItemGroupFilter(tmpMigrationsConfigs.Where(t => t.UDataType == "ItemGroupFilter").ToList());
            this.SetFieldMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "FieldMapping").ToList());
            this.SetPriceMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "PriceMapping").ToList());
            this.SetPropertyMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "PropertyMapping").ToList());
            this.SetImageMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "ImageMapping").ToList());
            this.SetDocumentMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "DocumentMapping").ToList());
            this.SetPlatformMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "PlatformMapping").ToList());
            this.SetLanguageMapping(tmpMigrationsConfigs.Where(t => t.UDataType == "LanguageMapping").ToList());
            this.SetInsert(tmpMigrationsConfigs.Where(t => t.UDataType == "Insert").ToList());
            this.SetUpdate(tmpMigrationsConfigs.Where(t => t.UDataType == "Update").ToList());
            this.SetNewImport(tmpMigrationsConfigs.Where(t => t.UDataType == "NewImport").ToList());
        }

        /// <summary>
        /// NewImport, Update and Insert follow the same rule. Every matching row overwrites the
        /// flag, so the last row wins. With no rows, the flag keeps its current value. A text value
        /// other than "true" or "false" (any case) makes Convert.ToBoolean throw a FormatException.
        /// </summary>
        private void SetNewImport(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                this.mVMStore.Migration5VM.NewImport = Convert.ToBoolean(tmpDo.UValue);
            }
        }

        private void SetUpdate(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                this.mVMStore.Migration5VM.Update = Convert.ToBoolean(tmpDo.UValue);
            }
        }

        private void SetInsert(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                this.mVMStore.Migration5VM.Insert = Convert.ToBoolean(tmpDo.UValue);
            }
        }

        private void SetLanguageMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // UProperty is parsed with Convert.ToInt32 inside the predicate, once for each
                // language checked. Non-numeric text therefore throws a FormatException whenever
                // Languages is not empty. Example: UProperty "3" selects or deselects the language
                // whose SysLangCode is 3.
                var tmpLanguage = this.mVMStore.Migration5VM.Languages.FirstOrDefault(t => t.SysLangCode == Convert.ToInt32(tmpDo.UProperty));
                if(tmpLanguage != null)
                {
                    tmpLanguage.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        private void SetPlatformMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // Platforms are matched by plain string equality of Code and UProperty. Unknown
                // codes are skipped.
                var tmpPlatform = this.mVMStore.Migration5VM.Platforms.FirstOrDefault(t => t.Code == tmpDo.UProperty);
                if (tmpPlatform != null)
                {
                    tmpPlatform.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        private void SetImageMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // Image and document user fields are matched by FieldName. UValue only sets
                // whether the field is selected.
                var tmpField = this.mVMStore.Migration4VM.ImageUserFields.FirstOrDefault(t => t.FieldName == tmpDo.UProperty);
                if (tmpField != null)
                {
                    tmpField.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        private void SetDocumentMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                var tmpField = this.mVMStore.Migration4VM.DocumentUserFields.FirstOrDefault(t => t.FieldName == tmpDo.UProperty);
                if (tmpField != null)
                {
                    tmpField.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        /// <summary>
        /// UProperty names the property code and UValue the database column. Field is assigned only
        /// when both lookups succeed; otherwise the property keeps its current Field.
        /// </summary>
        private void SetPropertyMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                var tmpEigenschaft = this.mVMStore.Migration3VM.Eigenschaften.FirstOrDefault(t => t.Code == tmpDo.UProperty);
                if (tmpEigenschaft != null)
                {
                    var tmpField = this.mVMStore.Migration3VM.Fields.FirstOrDefault(t => t.DatabaseColumnName == tmpDo.UValue);
                    if (tmpField != null)
                    {
                        tmpEigenschaft.Field = tmpField;
                    }
                }
            }
        }

        private void SetPriceMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // Both UProperty and UValue are parsed as integers. Example: UProperty "2" and
                // UValue "5" assign the price list with ID 5 to the customer group with ID 2.
                // UValue is parsed only once the group is found and Preislisten has entries.
                var tmpKundengruppe = this.mVMStore.Migration3VM.Kundengruppen.FirstOrDefault(t => t.ID == Convert.ToInt32(tmpDo.UProperty));
                if (tmpKundengruppe != null)
                {
                    var tmpPricelist = this.mVMStore.Migration3VM.Preislisten.FirstOrDefault(t => t.ID == Convert.ToInt32(tmpDo.UValue));
                    if (tmpPricelist != null)
                    {
                        tmpKundengruppe.Preisliste = tmpPricelist;
                    }
                }
            }
        }

        private void SetFieldMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach(NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // UProperty is compared with the display name ColumnShowName, not a database name.
                // UValue must equal the DatabaseColumnName of an entry in SboStandardFields.
                var tmpFieldMapping = this.mVMStore.Migration2VM.FieldMappings.FirstOrDefault(t => t.ColumnShowName == tmpDo.UProperty);
                if (tmpFieldMapping != null)
                {
                    var tmpSboField = this.mVMStore.Migration2VM.SboStandardFields.FirstOrDefault(t => t.DatabaseColumnName == tmpDo.UValue);
                    if (tmpSboField != null)
                    {
                        tmpFieldMapping.SboField = tmpSboField;
                    }
                }
            }
        }
        private void SetItemGroupFilter(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // GroupCode is an integer, so UProperty must parse as one whenever ItemGroups has
                // entries.
                var tmpItemGroup = this.mVMStore.Migration1VM.ItemGroups.FirstOrDefault(t => t.GroupCode == Convert.ToInt32(tmpDo.UProperty));
                if (tmpItemGroup != null)
                {
                    tmpItemGroup.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        private void SetItemPropertyFilter(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (NcDoNCMIGRATIONCONFIG tmpDo in list)
            {
                // QueryGroups are matched by ColumnName against UProperty.
                var tmpItemProperty = this.mVMStore.Migration1VM.QueryGroups.FirstOrDefault(t => t.ColumnName == tmpDo.UProperty);
                if (tmpItemProperty != null)
                {
                    tmpItemProperty.IsSelected = Convert.ToBoolean(tmpDo.UValue);
                }
            }
        }

        /// <summary>
        /// Load is enabled only while a configuration is selected.
        /// </summary>
        private bool LoadCanExecute(object pParameter)
        {
            if(this.SelectedConfiguration != null)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
