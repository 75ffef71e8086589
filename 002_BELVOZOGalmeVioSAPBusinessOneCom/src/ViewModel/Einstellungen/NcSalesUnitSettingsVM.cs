/*
 * Maintains sales units, each with a per-language title and short name, by writing to the
 * sales-unit and sales-unit-translation tables. Selecting a unit copies its Title and ShortName
 * into the two edit fields. The commands call SaveSalesUnit, DeleteSalesUnit and
 * SetDefaultSalesUnit, gated by the selection and by the language held in the parent's shared
 * StatischeDatenVM. Each write reloads the shared sales-unit data through LoadSalesUnits(true) and
 * then clears the selection. From an empty selection, units are created only when the standard
 * language or no language is chosen; other languages only add, change or remove their own
 * translation.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcSalesUnitSettingsVM : NcBaseVM
    {
        /// <summary>
        /// Parent settings view model, kept to reach the shared static data such as the current and
        /// the standard language.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;

        private NcDoNCSALESUNIT mSelectedSalesUnit;
        public NcDoNCSALESUNIT SelectedSalesUnit
        {
            get { return mSelectedSalesUnit; }
            set
            {
                // Both edit fields are refilled from the new selection, or emptied for null,
                // before the selection-dependent commands re-query CanExecute. New and Cancel do
                // not depend on the selection and are not notified.
                base.SetField(ref mSelectedSalesUnit, value, true);
                if (mSelectedSalesUnit != null)
                {
                    this.SalesUnitName = mSelectedSalesUnit.Title;
                    this.SalesUnitShortName = mSelectedSalesUnit.ShortName;

                }
                else
                {
                    this.SalesUnitName = string.Empty;
                    this.SalesUnitShortName = string.Empty;
                }
                (this.SaveSalesUnitCommand as NcCommand).OnCanExecuteChanged();
                (this.DeleteSalesUnitCommand as NcCommand).OnCanExecuteChanged();
                (this.DefaultSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        private string mSalesUnitName = string.Empty;
        public string SalesUnitName
        {
            get { return mSalesUnitName; }
            set { base.SetField(ref mSalesUnitName, value, true); }
        }

        private string mSalesUnitShortName = string.Empty;
        public string SalesUnitShortName
        {
            get { return mSalesUnitShortName; }
            set { base.SetField(ref mSalesUnitShortName, value, true); }
        }

        public ICommand SaveSalesUnitCommand { get; protected set; }
        public ICommand CancelSalesUnitCommand { get; protected set; }
        public ICommand NewSalesUnitCommand { get; protected set; }
        public ICommand DeleteSalesUnitCommand { get; protected set; }
        public ICommand DefaultSalesUnitCommand { get; protected set; }

        public NcSalesUnitSettingsVM(NcEinstellungenVM pEinstellungenVM)
        {
            this.mEinstellungenVM = pEinstellungenVM;
            // Subscribing here needs the parent to have assigned StatischeDatenVM before creating
            // this object. CreateCommands must also run in the constructor, because the setter and
            // the handler cast the commands and call them.
            this.mEinstellungenVM.StatischeDatenVM.PropertyChanged += StatischeDatenVM_PropertyChanged;
            this.CreateCommands();
        }

        private void StatischeDatenVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any other property change is ignored. After a language switch every command is
            // re-evaluated and the selection is dropped, so fields typed under the previous
            // language are cleared.
            if (e == null || e.PropertyName != "Sprache") { return; }
            (this.SaveSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            (this.CancelSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            (this.NewSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            (this.DeleteSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            (this.DefaultSalesUnitCommand as NcCommand).OnCanExecuteChanged();
            this.SelectedSalesUnit = null;
        }

        internal void SaveSalesUnit()
        {
            if (this.mEinstellungenVM.StatischeDatenVM.Sprache == null)
            {
                this.ShowNotification("Es wurde keine Sprache ausgewählt!");
                return;
            }
            // Both the name and the short name are required. The language check comes first
            // because the insert path below converts the language's SysLangCode.
            if (string.IsNullOrEmpty(this.SalesUnitName))
            {
                this.ShowNotification("Der Name der Verkaufseinheit muss gefüllt sein!");
                return;
            }
            if (string.IsNullOrEmpty(this.SalesUnitShortName))
            {
                this.ShowNotification("Das Kürzerl der Verkaufseinheit muss gefüllt sein!");
                return;
            }

            // A save is refused when another unit already has a translation with the same title or
            // the same short name; either match is enough. Entries of the selected unit itself are
            // skipped unless no stored unit is selected. Example: unit U1 named "Karton"/"KRT"
            // cannot be saved if U2 has the short name "KRT", even with a different title.
            NcDoNCSALESUNITTRAN sameTranslation = this.mEinstellungenVM.StatischeDatenVM.SalesUnitTranslations.FirstOrDefault(e => (this.SelectedSalesUnit == null || string.IsNullOrEmpty(this.SelectedSalesUnit.Code) || e.USalesUnitCode != this.SelectedSalesUnit.Code) && (e.UTitle == this.SalesUnitName || e.UShortName == this.SalesUnitShortName));
            if (sameTranslation != null)
            {
                this.ShowNotification("Eine Verkaufseinheit mit dem gleichen Namen oder Kürzel existiert bereits!");
                return;
            }

            NcBusinessOneInterfaceItemModel model = new NcBusinessOneInterfaceItemModel();
            var salesUnitDB = new NcDbNCSALESUNIT(model);
            var salesUnitTranslationDB = new NcDbNCSALESUNITTRAN(model);

            var artikelEinheit = this.SelectedSalesUnit;
            // A new unit row is inserted first, with a generated code copied into Name, whenever
            // there is no selection or the selection has no Code yet.
            if (artikelEinheit == null || string.IsNullOrEmpty(artikelEinheit.Code))
            {
                artikelEinheit = new NcDoNCSALESUNIT(); //zwingend neue klasse, ansonsten wir der artikel auf den immernoch aktiven global variable geändert!!!
                artikelEinheit.Code = NcTableCodeGenerator.NewCode("NCSALESUNIT");
                artikelEinheit.Name = artikelEinheit.Code;
                salesUnitDB.Insert(artikelEinheit);
            }

            var translation = artikelEinheit.Translation;

            // When the current language is the standard language, the standard translation is the
            // one edited; otherwise Translation is used.
            if (this.mEinstellungenVM.StatischeDatenVM.Sprache != null && this.mEinstellungenVM.StatischeDatenVM.Sprache == this.mEinstellungenVM.StatischeDatenVM.StandardSprache)
			{
                translation = artikelEinheit.StandardTranslation;
            }
            // An existing translation (one with a Code) only gets its title and short name
            // updated. Otherwise a new row is filled and inserted, linked by USalesUnitCode and
            // the integer language code.
            if (translation != null && !string.IsNullOrEmpty(translation.Code))
            {
                translation.UTitle = this.SalesUnitName;
                translation.UShortName = this.SalesUnitShortName;
                salesUnitTranslationDB.Update(translation);
            }
            else
            {
                if (translation == null)
                {
                    translation = new NcDoNCSALESUNITTRAN();
                }
                translation.Code = NcTableCodeGenerator.NewCode("NCSALESUNITTRAN");
                translation.Name = translation.Code;
                translation.USalesUnitCode = artikelEinheit.Code;
                translation.USysLangCode = Convert.ToInt32(this.mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
                translation.UTitle = this.SalesUnitName;
                translation.UShortName = this.SalesUnitShortName;
                salesUnitTranslationDB.Insert(translation);
            }

            // The reload happens before the selection is cleared, so the bound lists already hold
            // the stored rows when the fields are emptied.
            this.mEinstellungenVM.StatischeDatenVM.LoadSalesUnits(true);
            this.SelectedSalesUnit = null;
        }

        internal void DeleteSalesUnit()
        {
            if (this.SelectedSalesUnit == null) { return; }
           
            NiSQLAnbieter sql = new NcBusinessOneInterfaceItemModel();

            // Comparing the two languages with == decides the scope. If they are equal, the unit
            // and all its translations go; otherwise only the current translation is removed, if
            // there is one.
            if (this.mEinstellungenVM.StatischeDatenVM.Sprache == this.mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                NcDbNCITEM itemDB = new NcDbNCITEM(sql);
                // A unit still used by items is not deleted. With a count of 2, the message names
                // 2 and the tables are untouched.
                var anz = itemDB.SalesUnitUsageCount(this.SelectedSalesUnit.Code);
                if (anz > 0)
                {
                    base.ShowNotification(string.Format("Die Verkaufseinheit wird noch {0}-mal in Artikeln verwendet. Entfernen Sie erst die Verkaufseinheit aus den Artikeln um diese löschen zu können.", anz));
                    return;
                }
                NcDbNCSALESUNITTRAN salesUnitTranslationDB = new NcDbNCSALESUNITTRAN(sql);
                // Translations are removed before the unit row, so none are left referring to a
                // deleted code.
                salesUnitTranslationDB.DeleteAllFromUnit(this.SelectedSalesUnit);
                NcDbNCSALESUNIT salesUnitDB = new NcDbNCSALESUNIT(sql);
                salesUnitDB.Delete(this.SelectedSalesUnit);
            }
            else if (this.SelectedSalesUnit.Translation != null)
            {
                NcDbNCSALESUNITTRAN salesUnitTranslationDB = new NcDbNCSALESUNITTRAN(sql);
                salesUnitTranslationDB.Delete(this.SelectedSalesUnit.Translation);
            }

            this.mEinstellungenVM.StatischeDatenVM.LoadSalesUnits(true);
            this.SelectedSalesUnit = null;
        }

        internal void SetDefaultSalesUnit()
        {
            if (this.SelectedSalesUnit == null) { return; }
            NcBusinessOneInterfaceItemModel sql = new NcBusinessOneInterfaceItemModel();
            NcDbNCCOMMONSETTINGS settingsDB = new NcDbNCCOMMONSETTINGS(sql);
            // The setting DefaultSalesUnitCode is toggled: empty stores the selected code, the
            // same code is cleared, and a different code is replaced. Example: with the setting at
            // "U1", selecting "U1" ends with no default, while selecting "U2" ends with "U2".
            var settings = settingsDB.GetSettingsValue("DefaultSalesUnitCode");
            if (string.IsNullOrEmpty(settings))
            {
                settingsDB.SaveSetting("DefaultSalesUnitCode", this.SelectedSalesUnit.Code);
            }
            else
            {
                settingsDB.DeleteSetting("DefaultSalesUnitCode");
                if (settings != this.SelectedSalesUnit.Code)
                {
                    settingsDB.SaveSetting("DefaultSalesUnitCode", this.SelectedSalesUnit.Code);
                }
            }
            // Reloads and deselects the same way as after saving or deleting.
            this.mEinstellungenVM.StatischeDatenVM.LoadSalesUnits(true);
            this.SelectedSalesUnit = null;
        }

        private void CreateCommands()
        {
            this.SaveSalesUnitCommand = new NcCommand((parameter) =>
            {
                this.SaveSalesUnit();
            },(pParameter) =>
            {
                // With nothing selected, save is blocked only in a non-standard language, because
                // saving without a selection inserts a new unit. With no language chosen it stays
                // enabled, and SaveSalesUnit reports the missing language.
                if (this.SelectedSalesUnit == null && this.mEinstellungenVM.StatischeDatenVM.Sprache != null && this.mEinstellungenVM.StatischeDatenVM.Sprache != this.mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; }
                return true;
            }
            );

            this.NewSalesUnitCommand = new NcCommand((parameter) =>
            {
                this.SelectedSalesUnit = null;
            }, (pParameter) =>
            {
                // New is available only in the standard language or when no language is chosen,
                // matching the save rule above.
                if (this.mEinstellungenVM.StatischeDatenVM.Sprache != null && this.mEinstellungenVM.StatischeDatenVM.Sprache != this.mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; }
                return true;
            }
            );

            this.CancelSalesUnitCommand = new NcCommand((parameter) =>
            {
                // Cancel has no CanExecute predicate and only clears the selection, which also
                // empties both fields.
                this.SelectedSalesUnit = null;
            });

            this.DeleteSalesUnitCommand = new NcCommand((parameter) =>
            {
                this.DeleteSalesUnit();
            }, (pParameter) =>
            {
                // Delete and default both need a selected unit.
                if (this.SelectedSalesUnit == null) { return false; }
                return true;
            }
            );

            this.DefaultSalesUnitCommand = new NcCommand((parameter) =>
            {
                this.SetDefaultSalesUnit();
            }, (pParameter) =>
            {
                if (this.SelectedSalesUnit == null) { return false; }
                return true;
            }
            );
        }
    }
}
