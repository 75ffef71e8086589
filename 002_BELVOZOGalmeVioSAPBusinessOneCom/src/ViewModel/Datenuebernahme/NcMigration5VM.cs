/*
 * Runs the last page of the migration setup. Here platforms and languages are picked, and the
 * configured migration is checked, saved as a profile and run. LoadData fills the platform list,
 * builds the language list from the platform selection and creates the commands. Platform entries
 * raise LoadLanguagesEvent, which rebuilds the languages. TestMigrate, SaveConfig and Migrate each
 * rebuild mMigrationsDaten from the shared NcMigrationVMStore through NcMigrationChecker, so each
 * works on the store's current state. Migrate starts NcMigrationExecute only after TestMigrate has
 * set PlausiPassed to true.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    /// <summary>
    /// Keeps only selections and flags itself; the migration definition lives in mVMStore, so
    /// ConfigName and every save or check read whatever the store holds at that moment.
    /// </summary>
    internal class NcMigration5VM : NcBaseVM
    {
        /// <summary>
        /// Shared with the other steps: Previous hands this same store to the step-4 view, and
        /// SaveConfig reads Migration4VM from it.
        /// </summary>
        private NcMigrationVMStore mVMStore;

        private NcObservableCollection<NcPlatformSelectionVM> mPlatforms = new NcObservableCollection<NcPlatformSelectionVM>();
        private bool mAddNew;
        private bool mUpdateExisting;
        private bool mNewImport;
        private NcPlatformSelectionVM mSelectedPlatform;
        private NcObservableCollection<NcLanguageSelectionVM> mLanguages = new NcObservableCollection<NcLanguageSelectionVM>();

        private NcLanguageSelectionVM mSelectedLanguage;

        /// <summary>
        /// Rebuilt by every TestMigrate and SaveConfig call from the store's current state; Migrate
        /// uses the copy that TestMigrate built just before.
        /// </summary>
        private NcMigrationDatenFinal mMigrationsDaten;

        private bool mPlausiPassed;

        /// <summary>
        /// Null until Migrate first runs; afterwards it keeps the last run's logger, so a later
        /// TestCmd also writes its success line into it.
        /// </summary>
        private NcMigrationLoggerVM mMigrationLogger;

        public bool PlausiPassed
        {
            get
            {
                return mPlausiPassed;
            }
            set
            {
                // The setter dereferences MigrateCmd, so PlausiPassed may only be set after
                // LoadData has created the commands.
                SetField(ref mPlausiPassed, value);

                (this.MigrateCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcLanguageSelectionVM> Languages
        {
            get
            {
                return mLanguages;
            }
            set
            {
                SetField(ref mLanguages, value);
            }
        }
        public NcLanguageSelectionVM SelectedLanguage
        {
            get
            {
                return mSelectedLanguage;
            }
            set
            {
                SetField(ref mSelectedLanguage, value);

            }
        }

        public NcObservableCollection<NcPlatformSelectionVM> Platforms
        {
            get
            {
                return mPlatforms;
            }
            set
            {
                SetField(ref mPlatforms, value);

                // Replacing the whole collection rebuilds the language list from the selected
                // platforms of the new collection.
                LoadLanguages();
            }
        }

        public NcPlatformSelectionVM SelectedPlatform
        {
            get
            {
                return mSelectedPlatform;
            }
            set
            {
                SetField(ref mSelectedPlatform, value);
            }
        }

        #region


        public bool Insert
        {
            get
            {
                return mAddNew;
            }
            set
            {
                SetField(ref mAddNew, value);
            }
        }

        public bool Update
        {
            get
            {
                return mUpdateExisting;
            }
            set
            {
                SetField(ref mUpdateExisting, value);
            }
        }

        public bool NewImport
        {
            get
            {
                return mNewImport;
            }
            set
            {
                SetField(ref mNewImport, value);
            }
        }

        public string ConfigName
        {
            get
            {
                return mVMStore.Migration.Name;
            }
            set
            {
                // The name is written into the stored migration rather than a local field; raising
                // CanExecuteChanged lets the save command follow the text as it changes.
                SetProperty(mVMStore.Migration, x => x.Name, value);
                (this.SaveConfigCmd as NcCommand).OnCanExecuteChanged();
            }
        }


        #endregion

        public ICommand MigrateCmd
        {
            get;
            protected set;
        }

        public ICommand PreviousCmd
        {
            get;
            protected set;
        }

        public ICommand SaveConfigCmd
        {
            get;
            protected set;
        }

        public ICommand CancelCmd
        {
            get;
            protected set;
        }

        public ICommand TestCmd
        {
            get;
            protected set;
        }

        /// <summary>
        /// Passes no view state to the base; all commands stay null until LoadData runs.
        /// </summary>
        public NcMigration5VM(NcMigrationVMStore pVMStore) : base((NcViewState)null)
        {
            mVMStore = pVMStore;
        }

        public void LoadData()
        {
            // Platforms come first because LoadLanguages reads their selection; with none selected
            // yet, the languages start as the full static language list. Commands are created
            // last.
            LoadPlatforms();
            LoadLanguages();

            this.AddCommands();
        }

        private void AddCommands()
        {
            this.PreviousCmd = new NcCommand(Previous);
            // Save is enabled only while ConfigName is non-empty; Migrate is always enabled
            // because its check happens inside Migrate itself.
            this.SaveConfigCmd = new NcCommand(SaveConfig, SaveConfigCanExecute);
            this.MigrateCmd = new NcCommand(Migrate, MigrateCanExecute);
            this.CancelCmd = new NcCommand(Cancel, CancelCanExecute);
            this.TestCmd = new NcCommand(TestMigrate);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            // Closes the page without saving and without asking.
            this.CloseView();
        }

        private bool MigrateCanExecute(object pParameter)
        {
            return true;
        }

        private async void Migrate(object pParameter)
        {
            // Both questions must be answered Yes; any other answer returns before anything is
            // checked or written.
            if (NcEnvironment.MessageBox("Wollen Sie die Migration wirklich starten?", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
                return;

            if (NcEnvironment.MessageBox("Haben Sie Backups durchgeführt?" + Environment.NewLine + "Wenn nein, dann wird die Migration nicht gestartet!", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
                return;

            try
            {
                // A new logger per run, so TestMigrate's success line and the migration's entries
                // go into the log that is shown afterwards.
                this.mMigrationLogger = new NcMigrationLoggerVM();

                // Reset first so that a pass left over from an earlier TestCmd cannot let this run
                // start; only a pass from the check just below counts.
                this.PlausiPassed = false;
                TestMigrate("");
                // Returning here also skips CloseView, so the page stays open; TestMigrate has
                // already shown its message.
                if (!this.PlausiPassed)
                    return;

                // Works on the data collection TestMigrate built a moment ago.
                var tmpMigration = new NcMigrationExecute(mMigrationsDaten);

                // Only the Failed status is treated as failure here; every other status leads to
                // the log view.
                var tmpStatus = tmpMigration.Migrate(this.mMigrationLogger);

                // On status Failed the method returns before CloseView, so the page stays open and
                // the user can retry or change settings.
                if (tmpStatus == NeMigrationStatus.Failed)
                {
                    NcEnvironment.MessageBox("Migration fehlgeschlagen!", NeMessageBoxType.Standard);
                    return;
                }

                // The log view opens only after a run without Failed status; the page then closes
                // below.
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this.mMigrationLogger, null, false);
            }
            catch (Exception ex)
            {
                // After an exception the message is shown and execution falls through to
                // CloseView, so unlike the Failed status the page closes.
                NcEnvironment.MessageBox("Fehler bei der Migration der Daten: " + ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace, NeMessageBoxType.Standard);
            }

            this.CloseView();
        }

        private void LoadLanguages()
        {
            try
            {
                // Updating stays true while the list is rebuilt and is reset in finally, even when
                // the catch below swallows an exception.
                this.Updating = true;

                var tmpStatisch = new NcStatischeDatenVM();

                var tmpLanguages = new List<NcLanguageSelectionVM>();

                // The selection decides the source: with at least one platform selected only those
                // platforms' languages are used, otherwise every language in the static data.
                var tmpSelectedPlatforms = this.Platforms.Where(t => t.IsSelected == true).ToList();

                if (tmpSelectedPlatforms.Count > 0)
                {
                    foreach (var tmpPlatform in tmpSelectedPlatforms)
                    {
                        // One NcStatischeDatenVM is reused for all platforms; pointing Plattform
                        // at the matching entry and calling PlattformSprachenLaden refreshes
                        // PlattformSprachen for that platform.
                        tmpStatisch.Plattform = tmpStatisch.Plattformen.FirstOrDefault(t => t.Code == tmpPlatform.Code);

                        tmpStatisch.PlattformSprachenLaden();

                        foreach (var tmpLang in tmpStatisch.PlattformSprachen)
                        {
                            // Deduplicates by SysLangCode across platforms: if platform A offers
                            // codes 3 and 8 and B offers 8 and 9, the list holds 3, 8 and 9, with
                            // the entry for 8 taken from A.
                            if (tmpLanguages.FirstOrDefault(t => t.SysLangCode == (int)tmpLang.SysLangCode) == null)
                            {
                                // Every entry is created unselected, so a rebuild drops any
                                // language selection made before it.
                                tmpLanguages.Add(new NcLanguageSelectionVM((int)tmpLang.SysLangCode, tmpLang.Name, false));
                            }
                        }

                    }

                    this.mLanguages.ReplaceRange(tmpLanguages);

                }
                else
                {
                    foreach (var tmpLang in tmpStatisch.Sprachen)
                    {
                        tmpLanguages.Add(new NcLanguageSelectionVM((int)tmpLang.SysLangCode, tmpLang.Name, false));
                    }
                }

                // Both branches end here, with the list sorted by Name.
                this.mLanguages.ReplaceRange(tmpLanguages.OrderBy(t => t.Name).ToList());
            }
            catch (Exception)
            {

            }
            finally
            {
                this.Updating = false;
            }
        }

        private void LoadPlatforms()
        {
            // Builds one unselected entry per static platform, sorted by Name; it fills mPlatforms
            // directly, so the Platforms setter and its LoadLanguages call do not run.
            var tmpStatisch = new NcStatischeDatenVM();

            var tmpPlatforms = new List<NcPlatformSelectionVM>();

            foreach (var tmpPlat in tmpStatisch.Plattformen)
            {
                var tmpPlatformSelection = new NcPlatformSelectionVM(tmpPlat.Code, tmpPlat.Name, false);

                // Each entry's LoadLanguagesEvent triggers a language rebuild, which keeps the
                // language list tied to the platform selection.
                tmpPlatformSelection.LoadLanguagesEvent += VM_LoadLanguagesEvent;

                tmpPlatforms.Add(tmpPlatformSelection);
            }

            this.mPlatforms.ReplaceRange(tmpPlatforms.OrderBy(t => t.Name).ToList());
        }

        private void VM_LoadLanguagesEvent(object sender, EventArgs e)
        {
            this.LoadLanguages();
        }

        /// <summary>
        /// Backs TestCmd and is also called by Migrate. Builds the data collection and runs the
        /// plausibility check. It sets PlausiPassed only on status OK; on any other status it shows
        /// the checker's text and leaves PlausiPassed as it was.
        /// </summary>
        private void TestMigrate(object pParameter)
        {
            try
            {
                var tmpChecker = new NcMigrationChecker(this.mVMStore);

                // Kept in the field because Migrate reads this collection after the method
                // returns.
                mMigrationsDaten = tmpChecker.DatenSammlungErstellen();

                string tmpPlausiString = String.Empty;

                tmpChecker.CheckPlausi(out tmpPlausiString);

                if (tmpChecker.CheckStatus != MigrationCheckStatus.OK)
                {
                    NcEnvironment.MessageBox(tmpPlausiString, NeMessageBoxType.Standard);
                    return;
                }

                this.PlausiPassed = true;

                // The logger exists only once Migrate has run.
                if (this.mMigrationLogger != null)
                    this.mMigrationLogger.Info("Plausibilität wurde erfolgreich überprüft!", String.Empty);

                NcEnvironment.SboApp.SetStatusBarMessage("Plausibilität wurde erfolgreich überprüft!");
            }
            catch (Exception ex)
            {
                // An exception shows its message and stack trace and leaves PlausiPassed
                // unchanged, which makes Migrate stop.
                NcEnvironment.MessageBox(String.Format("{0}{1}{1}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace), NeMessageBoxType.OkTicket);
            }
        }

        private bool SaveConfigCanExecute(object pParameter)
        {
            // A null or empty name disables the save command.
            if (String.IsNullOrEmpty(ConfigName))
                return false;

            return true;
        }

        /// <summary>
        /// Saves the migration header first, deletes the old config rows for this migration code,
        /// then inserts one row per setting. UDataType names the category, UProperty the key and
        /// UValue the value. The first checked insert that returns an empty result cancels the
        /// transaction, shows an error and stops. TransaktionBestaetigen runs only after all
        /// checked inserts succeeded.
        /// </summary>
        private void SaveConfig(object pParameter)
        {

            NcEnvironment.SboApp.SetStatusBarMessage("Profil wird gespeichert...");

            var tmpInterface = new NcBusinessOneInterfaceItemModel();

            var tmpChecker = new NcMigrationChecker(this.mVMStore);

            // Rebuilt without a plausibility check, so a profile can be saved even when TestCmd
            // would report problems.
            mMigrationsDaten = tmpChecker.DatenSammlungErstellen();

            var tmpMigrationDB = new NcDbNCMIGRATION(tmpInterface);

            tmpMigrationDB.Save(mVMStore.Migration);


            var tmpMigrationConfigDb = new NcDbNCMIGRATIONCONFIG(tmpInterface);

            // Deleting first keeps rows from piling up when the same profile is saved again.
            tmpMigrationConfigDb.DeleteByMigrationCode(mVMStore.Migration.Code);

            foreach (var tmpGrp in mMigrationsDaten.ItemPropertyFilter)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "ItemPropertyFilter";
                tmpMigrationConfig.UProperty = tmpGrp.ColumnName;
                // Filter rows only record membership: the key carries the information, and each
                // value is the true flag.
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(true);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpGrp in mMigrationsDaten.ItemGroupFilter)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "ItemGroupFilter";
                tmpMigrationConfig.UProperty = tmpGrp.GroupCode.ToString();
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(true);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpField in mMigrationsDaten.FieldMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "FieldMapping";
                tmpMigrationConfig.UProperty = tmpField.ColumnShowName;
                // Maps the shown column name to the database column of the chosen field.
                tmpMigrationConfig.UValue = tmpField.SboField.DatabaseColumnName;

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpKundengruppe in mMigrationsDaten.PriceMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "PriceMapping";
                // Maps a customer group to a price list by their IDs: group ID 5 with price list
                // ID 2 gives UProperty "5" and UValue "2".
                tmpMigrationConfig.UProperty = tmpKundengruppe.ID.ToString();
                tmpMigrationConfig.UValue = tmpKundengruppe.Preisliste.ID.ToString();


                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpProp in mMigrationsDaten.PropertyMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "PropertyMapping";
                tmpMigrationConfig.UProperty = tmpProp.Code;
                tmpMigrationConfig.UValue = tmpProp.Field.DatabaseColumnName;


                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            // This row has no UProperty. Unlike the others, any exception here is ignored, so
            // saving continues with the image rows.
            try
            {
                NcDoNCMIGRATIONCONFIG tmpFehlendeBilderConfig = new NcDoNCMIGRATIONCONFIG();
                tmpFehlendeBilderConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpFehlendeBilderConfig.UDataType = "FehlendeBilder";
                // The value is the FehlendeBilder flag of the data collection.
                tmpFehlendeBilderConfig.UValue = NcDBCastHelper.BoolToDBString(mMigrationsDaten.FehlendeBilder);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpFehlendeBilderConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }
            catch (Exception)
            {
            }

            // Image settings come from the step-4 view model in the store, not from
            // mMigrationsDaten. Each field writes two rows: its selection flag and its Position.
            foreach (var tmpImage in this.mVMStore.Migration4VM.ImageUserFields)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "ImageMapping";
                tmpMigrationConfig.UProperty = tmpImage.FieldName;
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(tmpImage.IsSelected);

                var tmpInserted = tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig);


                NcDoNCMIGRATIONCONFIG tmpMigrationConfigPosition = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfigPosition.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfigPosition.UDataType = "ImageOrder";
                tmpMigrationConfigPosition.UProperty = tmpImage.FieldName;
                tmpMigrationConfigPosition.UValue = tmpImage.Position.ToString();

                var tmpInserted2 = tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfigPosition);

                // Both inserts run before this check, so a failure in the first still attempts the
                // second before the transaction is cancelled.
                if (String.IsNullOrEmpty(tmpInserted) || String.IsNullOrEmpty(tmpInserted2))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);

                    return;
                }
            }

            foreach (var tmpField in mMigrationsDaten.DocumentMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "DocumentMapping";
                tmpMigrationConfig.UProperty = tmpField.FieldName;
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(true);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpPlatform in mMigrationsDaten.PlatformMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "PlatformMapping";
                tmpMigrationConfig.UProperty = tmpPlatform.Code;
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(true);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }

            foreach (var tmpLanguage in mMigrationsDaten.LanguageMapping)
            {
                NcDoNCMIGRATIONCONFIG tmpMigrationConfig = new NcDoNCMIGRATIONCONFIG();

                tmpMigrationConfig.UMigrationCode = mVMStore.Migration.Code;
                tmpMigrationConfig.UDataType = "LanguageMapping";
                // Languages are keyed by their numeric SysLangCode written as text.
                tmpMigrationConfig.UProperty = tmpLanguage.SysLangCode.ToString();
                tmpMigrationConfig.UValue = NcDBCastHelper.BoolToDBString(true);

                if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpMigrationConfig)))
                {
                    tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                    NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                    return;
                }
            }


            var tmpInsertConfig = new NcDoNCMIGRATIONCONFIG();

            tmpInsertConfig.UMigrationCode = mVMStore.Migration.Code;
            tmpInsertConfig.UDataType = "Insert";
            tmpInsertConfig.UProperty = "Insert";
            // The Insert and Update rows take their values from mMigrationsDaten as built by the
            // checker, and use the category name as their key as well.
            tmpInsertConfig.UValue = NcDBCastHelper.BoolToDBString(mMigrationsDaten.Insert);

            if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpInsertConfig)))
            {
                tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                return;
            }

            {
            var tmpUpdateConfig = new NcDoNCMIGRATIONCONFIG();

            tmpUpdateConfig.UMigrationCode = mVMStore.Migration.Code;
            tmpUpdateConfig.UDataType = "Update";
            tmpUpdateConfig.UProperty = "Update";
            tmpUpdateConfig.UValue = NcDBCastHelper.BoolToDBString(mMigrationsDaten.Update);

            if (String.IsNullOrEmpty(tmpMigrationConfigDb.InsertSingleLine(tmpUpdateConfig)))
            {
                tmpMigrationConfigDb.SQLInterface.TransaktionAbbrechen();

                NcEnvironment.MessageBox("Profil konnte nicht gespeichert werden.", NeMessageBoxType.Standard);
                return;
            }
            }


            // Reached only when every checked insert succeeded; this commits all rows written
            // above.
            tmpMigrationConfigDb.SQLInterface.TransaktionBestaetigen();

            NcEnvironment.MessageBox("Profil wurde erfolgreich gespeichert!", NeMessageBoxType.Standard);
        }

        private async void Previous(object pParameter)
        {
            // Opens step 4 with the same store, so its edits carry over, and closes this page once
            // that view has been shown.
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVMStore, "Schritt4", false);
            this.CloseView();
        }
    }
}
