/*
 * Runs the landing page of a multi-step data migration: it lists the stored migration profiles and
 * offers commands to create, edit, delete, check and run them. Loading a profile reads its header
 * record and all its configuration rows. It then builds a fresh NcMigrationVMStore from the header
 * and writes each group of rows, picked by UDataType, into the step view models Migration1VM to
 * Migration5VM. Checking runs NcMigrationChecker over that store and keeps the collected data in
 * mMigrationsDaten, which Migrate then hands to NcMigrationExecute. New, Edit and Delete first
 * require the maintenance-mode check, whose result is cached per instance. A shortcut path selects
 * a profile by index and runs it, with timers that close the prompt and the log window.
 */
using SAPbouiCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Timers;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    internal class NcMigrationLandingPageVM : NcBaseVM
    {
        #region Fields

        /// <summary>
        /// Replaced by a new store on every LoadConfigFromDatabase call, so the store passed to the
        /// constructor only lasts until a profile is loaded or checked.
        /// </summary>
        private NcMigrationVMStore mVMStore;
        private NcDoNCMIGRATION mSelectedConfiguration;
        /// <summary>
        /// Filled by CheckMigration and read by Migrate; it holds the data of the most recently
        /// checked profile.
        /// </summary>
        private NcMigrationDatenFinal mMigrationsDaten;
        private NcObservableCollection<NcDoNCMIGRATION> mConfigurations = new NcObservableCollection<NcDoNCMIGRATION>();
        private bool mPlausiPassed;
        /// <summary>
        /// Cached result of the maintenance-mode prompt; once true, New, Edit and Delete skip the
        /// prompt for the life of this instance.
        /// </summary>
        private bool mPasswordOk = false;
        /// <summary>
        /// Created only for auto-started runs, to close the log window after 30 seconds.
        /// </summary>
        private Timer mLogWindowTimer;
        /// <summary>
        /// Created anew at the start of each Migrate run; while it is null, TestMigration and
        /// LoadConfigFromDatabase write no log entries.
        /// </summary>
        private NcMigrationLoggerVM mMigrationLogger;
        private static NeMessageBoxReturnValue mMessageBoxResult;
        /// <summary>
        /// Static, so it is shared by all instances; each shortcut start overwrites it with a new
        /// timer.
        /// </summary>
        private static Timer mMessageBoxTimer;

        #endregion

        #region Properties

        public bool PasswordOk
        {
            get
            {
                return mPasswordOk;
            }
            set
            {
                this.SetField(ref mPasswordOk, value);
            }
        }

        /// <summary>
        /// True only after a successful plausibility check. The setter casts MigrateCmd, so
        /// LoadData must have created the commands before this property is set.
        /// </summary>
        public bool PlausiPassed
        {
            get
            {
                return mPlausiPassed;
            }
            set
            {
                this.SetField(ref mPlausiPassed, value);
                (this.MigrateCmd as NcCommand).OnCanExecuteChanged();
            }
        }
        public NcObservableCollection<NcDoNCMIGRATION> Configurations
        {
            get
            {
                return mConfigurations;
            }
            set
            {
                this.SetField(ref mConfigurations, value);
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
                this.SetField(ref mSelectedConfiguration, value);
                // Any new selection must be checked again before it counts as passed.
                PlausiPassed = false;
                (this.TestCmd as NcCommand).OnCanExecuteChanged();
                (this.EditCmd as NcCommand).OnCanExecuteChanged();
                (this.DeleteCmd as NcCommand).OnCanExecuteChanged();
            }
        }
        #endregion

        #region Commands
        public ICommand NewCmd { get; protected set; }
        public ICommand TestCmd { get; protected set; }
        public ICommand EditCmd { get; protected set; }
        public ICommand MigrateCmd { get; protected set; }
        public ICommand DeleteCmd { get; protected set; }
        #endregion

        public NcMigrationLandingPageVM(NcMigrationVMStore pVMStore) : base()
        {
            mVMStore = pVMStore;
        }

        #region Methods
        /// <summary>
        /// The commands must exist before SelectedConfiguration or PlausiPassed are set, because
        /// both setters notify them; that is why AddCommands runs first.
        /// </summary>
        public void LoadData()
        {
            AddCommands();
            LoadConfigs();
        }

        private void LoadConfigs()
        {
            // Reads all profile header records; the configuration rows of a profile are only read
            // when that profile is loaded.
            var tmpDbInterface = new NcDbNCMIGRATION(new NcBusinessOneInterfaceItemModel());

            IList<NcDoNCMIGRATION> configs = tmpDbInterface.Select();

            mConfigurations.ReplaceRange(configs);
        }

        private void AddCommands()
        {
            TestCmd = new NcCommand(TestMigration, TestCanExecute);
            NewCmd = new NcCommand(New);
            EditCmd = new NcCommand(Edit, EditCanExecute);
            MigrateCmd = new NcCommand(Migrate, MigrateCanExecute);
            // NewCmd is the only command created without a CanExecute check; the other four depend
            // only on a profile being selected.
            DeleteCmd = new NcCommand(Delete, DeleteCanExecute);
        }

        private async void Delete(object pParameter)
        {
            if (!mPasswordOk)
            {
                // CheckPassword shows the maintenance-mode dialog; a negative result leaves the
                // profile untouched.
                if (await CheckPassword() == false)
                    return;
            }
            if (NcEnvironment.MessageBox("Wollen Sie das gewählte Profil wirklich l\xf6schen?", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
                return;

            // Both database interfaces share one business-object model. The configuration rows are
            // removed before the header record they belong to.
            var bos = new NcBusinessOneInterfaceItemModel();
            var tmpNcDbNCMIGRATIONCONFIG = new NcDbNCMIGRATIONCONFIG(bos);
            tmpNcDbNCMIGRATIONCONFIG.DeleteByMigrationCode(this.SelectedConfiguration.Code);

            var tmpNcDbNCMIGRATION = new NcDbNCMIGRATION(bos);
            tmpNcDbNCMIGRATION.DeleteByCode(this.SelectedConfiguration.Code);

            // Updating is raised only around the reload of the list.
            Updating = true;
            LoadConfigs();
            Updating = false;

        }

        private bool DeleteCanExecute(object pParameter)
        {
            if (this.SelectedConfiguration != null)
                return true;
            else
                return false;
        }

        private async void Migrate(object pParameter)
        {
            bool autostart = false;
            // A bool parameter marks a run started by the shortcut path, which passes true; a
            // command parameter of any other type counts as a manual start.
            if(pParameter is bool value)
            {
                autostart = value;
            }
            // An auto-start skips this confirmation, but the backup question below is still asked
            // in both cases.
            if (autostart == false && NcEnvironment.MessageBox("Wollen Sie die Migration wirklich starten?", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
                return;

            if (NcEnvironment.MessageBox("Haben Sie Backups durchgef\xfchrt?" + Environment.NewLine + "Wenn nein, dann wird die Migration nicht gestartet!", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
                return;
            try
            {
                // Created before the check so that the loading and check steps already write into
                // this run's log.
                mMigrationLogger = new NcMigrationLoggerVM();

                // Reloads the profile and fills mMigrationsDaten, which the execution below
                // consumes. A profile that does not pass the check is not migrated.
                this.TestMigration(pParameter);
                if (!this.PlausiPassed)
                    return;

                var tmpMigrationExecute = new NcMigrationExecute(mMigrationsDaten);
                NeMigrationStatus status = tmpMigrationExecute.Migrate(mMigrationLogger);
                // Any status other than Failed goes on to show the log.
                if (status == NeMigrationStatus.Failed)
                {
                    NcEnvironment.MessageBox("Migration fehlgeschlagen!", NeMessageBoxType.Standard);
                    return;
                }
                if (autostart == true)
                {
                    // Auto-started runs close the log and this page on their own after 30 seconds.
                    SetLogWindowTimer();
                }
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mMigrationLogger, null, true);
            }
            catch (Exception err)
            {
                // Exceptions from the check, the execution or the display of the log all end up
                // here; the message includes the stack trace.
                NcEnvironment.MessageBox($"Fehler bei der Migration der Daten: {err.Message}{Environment.NewLine}{Environment.NewLine}{err.StackTrace}", NeMessageBoxType.Standard);
            }
        }

        /// <summary>
        /// pKeyShortcutIndex is a zero-based position in Configurations, so index 0 runs the first
        /// listed profile. An index outside the list makes ElementAtOrDefault return null, and
        /// nothing happens.
        /// </summary>
        public async void StartMigrationWithShortcuts(int pKeyShortcutIndex)
        {
            try
            {
                NcDoNCMIGRATION tmpConfiguration = Configurations.ElementAtOrDefault(pKeyShortcutIndex);
                if (tmpConfiguration != null)
                {
                    // Selecting resets PlausiPassed, so Migrate checks the profile again.
                    this.SelectedConfiguration = tmpConfiguration;

                    await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(this, null, false);

                    // Armed just before the prompt: if the user does not answer within 5 seconds,
                    // the timer closes the active form.
                    SetTimerToRemoveMessageBox();
                    if (NcEnvironment.MessageBox($"Sie haben das Profil {tmpConfiguration.Num} - {tmpConfiguration.Name} zum Migrieren ausgew\xe4hlt!" + Environment.NewLine + "Sie haben 5 Sekunden, um den Vorgang abzubrechen", NeMessageBoxType.YesNo) == NeMessageBoxReturnValue.No)
                    {
                        // Stopping here keeps the timer from closing some other form later.
                        mMessageBoxTimer.Stop();
                        return;
                    }
                    // Also stopped after a Yes, so the timer does not close the next form.
                    mMessageBoxTimer.Stop();
                    // Passing true skips Migrate's first confirmation. Migrate is async void and
                    // is not awaited here; its own catch handles its errors.
                    this.Migrate(true);
                }
            }
            catch (Exception ex)
            {
                NcEnvironment.MessageBox($"Shortcut nicht g\xfcltig! Fheler: {ex}", NeMessageBoxType.Standard);
            }
        }

        /// <summary>
        /// The timer keeps the default AutoReset of true, so it would fire every 5 seconds until
        /// stopped; both the handler and the prompt path stop it.
        /// </summary>
        private static void SetTimerToRemoveMessageBox()
        {

            mMessageBoxTimer = new Timer();
            mMessageBoxTimer.Interval = 5000d; //in milisec
            mMessageBoxTimer.Elapsed += MessageBoxTimer_Elapsed; ;

            mMessageBoxTimer.Start();
        }

        private static void MessageBoxTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Closes whatever form is active when the interval elapses, not one specific form.
            NcEnvironment.SboApp.Forms.ActiveForm.Close();
            mMessageBoxTimer.Stop();
        }

        private void SetLogWindowTimer()
        {
            mLogWindowTimer = new Timer();
            // 30000 ms gives 30 seconds before the log window and this page close.
            mLogWindowTimer.Interval = 30000d; //in milisec
            mLogWindowTimer.Elapsed += new ElapsedEventHandler(_timer_Elapsed);

            mLogWindowTimer.Start();
        }
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped first so that auto-reset does not repeat the closing every 30 seconds.
            mLogWindowTimer.Stop();
            // Closes the logger created by the same Migrate run, then this landing page.
            mMigrationLogger.Close("");
            this.CloseView();
        }

        private bool MigrateCanExecute(object pParameter)
        {
            if (this.SelectedConfiguration != null)
                return true;
            else
                return false;
        }

        private async void Edit(object pParameter)
        {
            if (!mPasswordOk)
            {
                if (await CheckPassword() == false)
                    return;
            }
            // The profile is loaded into a fresh store, which is then opened at the step named
            // Schritt1; this page closes once that call completes.
            var tmpCode = this.SelectedConfiguration.Code;
            this.LoadConfigFromDatabase(tmpCode);
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(mVMStore, "Schritt1", false);
            this.CloseView();
        }

        private bool EditCanExecute(object pParameter)
        {
            if (this.SelectedConfiguration != null)
                return true;
            else
                return false;
        }

        private async void New(object pParameter)
        {
            if (!mPasswordOk)
            {
                if (await CheckPassword() == false)
                    return;
            }

            try
            {
                // A new profile starts from a store built without a header record.
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcMigrationVMStore(null), "Schritt1", false);
                this.CloseView();
            }
            catch (Exception ex)
            {
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.Standard);
            }
        }

        /// <summary>
        /// Shows the maintenance-mode view and reads its WartungsmodusAktiv flag afterwards. The
        /// flag overwrites the cached mPasswordOk, so a refused check also resets it to false.
        /// </summary>
        private async Task<bool> CheckPassword()
        {
            
            NcWartungsmodusVM tmpVM = new NcWartungsmodusVM();
            tmpVM.LoadData();
            await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, true);
            this.mPasswordOk = tmpVM.WartungsmodusAktiv;
            return this.mPasswordOk;
        }

        /// <summary>
        /// Also the handler of TestCmd. It reloads the selected profile through CheckMigration and
        /// runs the plausibility check. Only on success does it set PlausiPassed; on failure it
        /// shows the checker's result text and leaves PlausiPassed unchanged.
        /// </summary>
        public void TestMigration(object pParameter)
        {
            try
            {
                var tmpCode = this.SelectedConfiguration.Code;

                NcMigrationChecker tmpChecker = this.CheckMigration(tmpCode);
                string tmpResult = string.Empty;
                tmpChecker.CheckPlausi(out tmpResult);
                if (tmpChecker.CheckStatus != MigrationCheckStatus.Succesfull)
                {
                    NcEnvironment.MessageBox(tmpResult, NeMessageBoxType.Standard);
                }
                else
                {
                    this.PlausiPassed = true;
                    // The log entry is written only once a Migrate run has created the logger; the
                    // status bar message is shown in every successful case.
                    mMigrationLogger?.Info("Plausibilit\xe4t wurde erfolgreich überprüft!", "");
                    NcEnvironment.SboApp.SetStatusBarMessage("Plausibilit\xe4t wurde erfolgreich überprüft!", BoMessageTime.bmt_Medium, false);
                }
            }
            catch (Exception ex)
            {
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.Standard);
            }
        }

        /// <summary>
        /// Loads the profile into mVMStore, builds the checker over that store and stores its
        /// collected data in mMigrationsDaten before returning the checker. On an exception it
        /// shows the message and returns null.
        /// </summary>
        public NcMigrationChecker CheckMigration(string pCode)
        {
            try
            {
                this.LoadConfigFromDatabase(pCode);
                NcMigrationChecker tmpCheck = new NcMigrationChecker(mVMStore);
                this.mMigrationsDaten = tmpCheck.DatenSammlungErstellen();

                return tmpCheck;

            }
            catch (Exception ex)
            {
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.Standard);
                return null;
            }
        }

        public void LoadConfigFromDatabase(string pCode)
        {
            var tmpBos = new NcBusinessOneInterfaceItemModel();
            // The current selection takes precedence over pCode: the list is searched by code only
            // when nothing is selected.
            var tmpDo = SelectedConfiguration ?? Configurations.FirstOrDefault((config) => { return config.Code == pCode; });

            this.mVMStore = new NcMigrationVMStore(tmpDo);
            var tmpNcDbNCMIGRATIONCONFIG = new NcDbNCMIGRATIONCONFIG(tmpBos);
            // GetByCode returns the configuration rows of the profile. Each group below is picked
            // by its UDataType, and a type with no rows leaves that part of the new store as it
            // was built.
            var tmpConfig = tmpNcDbNCMIGRATIONCONFIG.GetByCode(pCode);

            this.SetItemPropertyFilter(tmpConfig
                .Where(t => t.UDataType == "ItemPropertyFilter")
                .ToList());
            this.SetItemGroupFilter(tmpConfig
                .Where(t => t.UDataType == "ItemGroupFilter")
                .ToList());
            this.SetFieldMapping(tmpConfig
                .Where(t => t.UDataType == "FieldMapping")
                .ToList());
            this.SetPriceMapping(tmpConfig
                .Where(t => t.UDataType == "PriceMapping")
                .ToList());
            this.SetPropertyMapping(tmpConfig
                .Where(t => t.UDataType == "PropertyMapping")
                .ToList());
            // Image mapping needs both the mapping rows and the ImageOrder rows, which carry each
            // field's position.
            this.SetImageMapping(tmpConfig
                .Where(t => t.UDataType == "ImageMapping")
                .ToList(),tmpConfig
                .Where(t => t.UDataType == "ImageOrder")
                .ToList());
            this.SetFehlendeBilderOption(tmpConfig
                .Where(t => t.UDataType == "FehlendeBilder")
                .ToList());
            this.SetDocumentMapping(tmpConfig
                .Where(t => t.UDataType == "DocumentMapping")
                .ToList());
            this.SetPlatformMapping(tmpConfig
                .Where(t => t.UDataType == "PlatformMapping")
                .ToList());
            this.SetLanguageMapping(tmpConfig
                .Where(t => t.UDataType == "LanguageMapping")
                .ToList());

            // Insert, Update and NewImport are single flags on Migration5VM.
            this.SetInsert(tmpConfig
               .Where(t => t.UDataType == "Insert")
               .ToList());

            this.SetUpdate(tmpConfig
                .Where(t => t.UDataType == "Update")
                .ToList());

            this.SetNewImport(tmpConfig
                .Where(t => t.UDataType == "NewImport")
                .ToList());

            if (mMigrationLogger != null)
            {
                this.mMigrationLogger.Info("Configuration Daten wurden aus der Datenbank geladen!", "");
            }
        }

        /// <summary>
        /// Each row overwrites the flag, so with several rows the last one wins, and with none the
        /// flag keeps the store's value. SetUpdate, SetInsert and SetFehlendeBilderOption follow
        /// the same rule.
        /// </summary>
        private void SetNewImport(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                this.mVMStore.Migration5VM.NewImport =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
            }
        }
        private void SetUpdate(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                this.mVMStore.Migration5VM.Update =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
            }
        }
        private void SetInsert(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                this.mVMStore.Migration5VM.Insert =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
            }
        }
        private void SetLanguageMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // UProperty holds the system language code as text; Convert.ToInt32 throws on
                // non-numeric text, which aborts the whole load and lands in the caller's catch.
                NcLanguageSelectionVM tmpLanguageSelection = this.mVMStore.Migration5VM.Languages.FirstOrDefault((t) => { return t.SysLangCode == Convert.ToInt32(tmpDo.UProperty); });
                if (tmpLanguageSelection != null)
                {
                    tmpLanguageSelection.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
                }
            }
        }
        private void SetPlatformMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // Rows whose code matches no listed platform are ignored.
                NcPlatformSelectionVM tmpPlatform = this.mVMStore.Migration5VM.Platforms.FirstOrDefault((t) => { return t.Code == tmpDo.UProperty; });
                if (tmpPlatform != null)
                {
                    tmpPlatform.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
                }
            }
        }
        private void SetImageMapping(List<NcDoNCMIGRATIONCONFIG> ImageMappingList, List<NcDoNCMIGRATIONCONFIG> ImageOrderList)
        {
            // Collects the matched fields in the order of their mapping rows; fields without a
            // mapping row are not added here.
            var lstSelectedUserFields = new List<NcUserFieldSelectionVM>();
            foreach (var tmpDo in ImageMappingList)
            {
                NcUserFieldSelectionVM tmpUserFieldSelectionVM = this.mVMStore.Migration4VM.ImageUserFields.FirstOrDefault((t) => { return t.FieldName == tmpDo.UProperty; });
                if (tmpUserFieldSelectionVM != null)
                {
                    tmpUserFieldSelectionVM.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);

                    var position = 0;
                    var tmpDoOrder = ImageOrderList.FirstOrDefault((i) => i.UProperty == tmpDo.UProperty);
                    if (tmpDoOrder != null)
                    {
                        // A non-numeric order value yields position 0. Without an ImageOrder row
                        // the field keeps its current position.
                        int.TryParse(tmpDoOrder.UValue, out position);
                        tmpUserFieldSelectionVM.Position = position;
                    }

                    lstSelectedUserFields.Add(tmpUserFieldSelectionVM);
                }
            }
            // Runs only when some, but not all, fields were matched. Example: ImageUserFields A,
            // B, C, D with rows for D and B gives [D, B] with positions 1 and 2; then A gets 3 and
            // C gets 4. In this case the positions read from ImageOrder are replaced.
            if(lstSelectedUserFields.Count < mVMStore.Migration4VM.ImageUserFields.Count && lstSelectedUserFields.Count > 0)
            {
                for(int n=0; n<lstSelectedUserFields.Count; n++)
                {
                    lstSelectedUserFields[n].Position = n+1;
                }
                foreach (NcUserFieldSelectionVM item in mVMStore.Migration4VM.ImageUserFields)
                {
                    if(lstSelectedUserFields.FirstOrDefault(i => i.FieldName == item.FieldName) == null)
                    {
                        item.Position = lstSelectedUserFields.Count + 1;
                        lstSelectedUserFields.Add(item);
                    }
                }
            }
            // When every field was matched, the list keeps the row order and the positions read
            // from ImageOrder; when none matched, an empty list is passed.
            this.mVMStore.Migration4VM.ImageUserFields.ReplaceRange(lstSelectedUserFields);
        }

        private void SetFehlendeBilderOption(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                this.mVMStore.Migration4VM.FehlendeBilder =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
            }
        }

        private void SetDocumentMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // Document fields only get their selection flag; they carry no position.
                NcUserFieldSelectionVM tmpUserFieldSelectionVM = this.mVMStore.Migration4VM.DocumentUserFields.FirstOrDefault((t) => { return t.FieldName == tmpDo.UProperty; });
                if (tmpUserFieldSelectionVM != null)
                {
                    tmpUserFieldSelectionVM.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
                }
            }
        }

        private void SetPropertyMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // A row applies only if both its property code in UProperty and its field column
                // in UValue are found; otherwise it is skipped.
                NcEigenschaftVM tmpEigenschaft = this.mVMStore.Migration3VM.Eigenschaften.FirstOrDefault((t) => { return t.Code == tmpDo.UProperty; });
                if (tmpEigenschaft != null)
                {
                    NcSboStandardFieldsVM tmpSboField = this.mVMStore.Migration3VM.Fields.FirstOrDefault((t) => { return t.DatabaseColumnName == tmpDo.UValue; });
                    if (tmpSboField != null)
                    {
                        tmpEigenschaft.Field = tmpSboField;
                    }
                }
            }
        }
        private void SetPriceMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // UProperty holds the customer group ID and UValue the price list ID, both
                // converted with Convert.ToInt32; a row is applied only when both are found.
                NcKundengruppeVM tmpKundengruppe = this.mVMStore.Migration3VM.Kundengruppen.FirstOrDefault((t) => { return t.ID == Convert.ToInt32(tmpDo.UProperty); });
                if (tmpKundengruppe != null)
                {
                    NcPreislisteVM tmpPreisliste = this.mVMStore.Migration3VM.Preislisten.FirstOrDefault((t) => { return t.ID == Convert.ToInt32(tmpDo.UValue); });
                    if (tmpPreisliste != null)
                    {
                        tmpKundengruppe.Preisliste = tmpPreisliste;
                    }
                }
            }
        }

        private void SetFieldMapping(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // Matches the mapping by its displayed column name and the target field by its
                // database column name; unmatched rows change nothing.
                NcFieldMappingVM tmpFieldMapping =
                    this.mVMStore.Migration2VM.FieldMappings.FirstOrDefault((t) => { return t.ColumnShowName == tmpDo.UProperty; });
                if (tmpFieldMapping != null)
                {
                    NcSboStandardFieldsVM tmpSboField = this.mVMStore.Migration2VM.SboStandardFields.FirstOrDefault((t) => { return t.DatabaseColumnName == tmpDo.UValue; });
                    if (tmpSboField != null)
                    {
                        tmpFieldMapping.SboField = tmpSboField;
                    }
                }
            }
        }
        private void SetItemGroupFilter(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // GroupCode is compared with the numeric value of UProperty; groups without a row
                // keep their selection.
                NcItemGroupsVM tmpItemGroup =
                    this.mVMStore.Migration1VM.ItemGroups.FirstOrDefault((t) => { return t.GroupCode == Convert.ToInt32(tmpDo.UProperty); });
                if (tmpItemGroup != null)
                {
                    tmpItemGroup.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
                }
            }
        }

        private void SetItemPropertyFilter(List<NcDoNCMIGRATIONCONFIG> list)
        {
            foreach (var tmpDo in list)
            {
                // Query groups are matched by column name; unmatched rows are ignored.
                NcQryGroupsVM tmpQryGroup =
                    this.mVMStore.Migration1VM.QueryGroups.FirstOrDefault((t) => { return t.ColumnName == tmpDo.UProperty; });
                if (tmpQryGroup != null)
                {
                    tmpQryGroup.IsSelected =
                        BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.NcDBCastHelper.DBStringToBool(tmpDo.UValue);
                }
            }
        }

        private bool TestCanExecute(object pParameter)
        {
            if (this.SelectedConfiguration != null)
                return true;
            else
                return false;
        }

        #endregion
    }
}
