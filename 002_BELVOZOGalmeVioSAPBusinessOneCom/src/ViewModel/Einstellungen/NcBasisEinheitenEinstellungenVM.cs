/*
 * Backs the base-unit settings tab, where the user picks, creates or deletes a unit of measurement
 * and keeps the factor values attached to it. Selecting a unit fills the name and short-name
 * fields and reloads that unit's values from the value table. Selecting a value copies its stored
 * number into Factor. Eight commands, created once in the constructor, write through the Db
 * classes using the shared SQL provider; after a unit change the shared static-data model reloads
 * its unit list, and after a value change the value list is rebuilt. Setters raise
 * CanExecuteChanged on the affected commands so bound buttons follow the current selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// View-Model für Startseite Einstellungen in Tab Basiseinheiten
    /// </summary>
    public class NcBasisEinheitenEinstellungenVM : NcBaseVM
    {
        #region Attribute

        /// <summary>
        /// SQL-Anbieter
        /// </summary>
        private NiSQLAnbieter mSqlAnbieter;
        /// <summary>
        /// Einstellungen-View-Model
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;
        /// <summary>
        /// Ausgewählte Basiseinheit
        /// </summary>
        private NcDoNCUNITOFMEASUREMENT mSelectedBasisEinheit;
        /// <summary>
        /// Einheitenwerte der Basiseinheit
        /// </summary>
        private NcObservableCollection<NcDoNCUNITOFMEASUREVAL> mBasisEinheitenWerte;
        /// <summary>
        /// Ausgewählter Einheitenwert
        /// </summary>
        private NcDoNCUNITOFMEASUREVAL mSelectedBasisEinheitenWert;
        /// <summary>
        /// Faktor des Einheitenwerts
        /// </summary>
        private double mFactor;
        /// <summary>
        /// Name der Basiseinheit
        /// </summary>
        private string mBasisEinheitName = string.Empty;
        /// <summary>
        /// Kürzel der Basiseinheit
        /// </summary>
        private string mBasisEinheitKuerzel = string.Empty;

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Ausgewählte Basiseinheit
        /// </summary>
        public NcDoNCUNITOFMEASUREMENT SelectedBasisEinheit
        {
            get { return mSelectedBasisEinheit; }
            set
            {
                // The field is stored first because ValuesNeuLaden reads SelectedBasisEinheit and
                // must see the new unit, not the previous one.
                SetField(ref mSelectedBasisEinheit, value);

                ValuesNeuLaden();

                // A null selection leaves the name and short-name fields as they were; UnitNew
                // clears them itself.
                if (value != null)
                {
                    BasisEinheitName = value.Title;
                    BasisEinheitKuerzel = value.ShortName;
                }

                // Any value chosen under the previous unit no longer belongs to the list just
                // reloaded, so the value selection is dropped, which also resets Factor to 0.
                SelectedBasisEinheitenWert = null;

                (UnitOkCmd as NcCommand).OnCanExecuteChanged();
                (UnitCancelCmd as NcCommand).OnCanExecuteChanged();
                (UnitRemoveCmd as NcCommand).OnCanExecuteChanged();
                (UnitValueOkCmd as NcCommand).OnCanExecuteChanged();
                (UnitValueNewCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Einheitenwerte der Basiseinheit
        /// </summary>
        public NcObservableCollection<NcDoNCUNITOFMEASUREVAL> BasisEinheitenWerte
        {
            get
            {
                // Lazy first load: ValuesNeuLaden creates the collection before it reads this
                // getter again, so the getter does not call back into itself.
                if (mBasisEinheitenWerte == null)
                {
                    ValuesNeuLaden();
                }

                return mBasisEinheitenWerte;
            }
            set { SetField(ref mBasisEinheitenWerte, value); }
        }

        /// <summary>
        /// Ausgewählter Einheitenwert
        /// </summary>
        public NcDoNCUNITOFMEASUREVAL SelectedBasisEinheitenWert
        {
            get { return mSelectedBasisEinheitenWert; }
            set
            {
                SetField(ref mSelectedBasisEinheitenWert, value);

                // Factor mirrors the selected value's nullable UValue; a missing selection and a
                // missing number both give 0.
                if (value != null)
                {
                    if (value.UValue.HasValue)
                    {
                        Factor = value.UValue.Value;
                    }
                    else
                    {
                        Factor = 0d;
                    }
                }
                else
                {
                    Factor = 0d;
                }

                (UnitValueOkCmd as NcCommand).OnCanExecuteChanged();
                (UnitValueNewCmd as NcCommand).OnCanExecuteChanged();
                (UnitValueCancelCmd as NcCommand).OnCanExecuteChanged();
                (UnitValueRemoveCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Name der Basiseinheit
        /// </summary>
        public string BasisEinheitName
        {
            get { return mBasisEinheitName; }
            set
            {
                // Re-evaluates the OK button after each edit of the name text.
                SetField(ref mBasisEinheitName, value);
                (UnitOkCmd as NcCommand).OnCanExecuteChanged();
            }

        }
        /// <summary>
        /// Kürzel der Basiseinheit
        /// </summary>
        public string BasisEinheitKuerzel
        {
            get { return mBasisEinheitKuerzel; }
            set
            {
                SetField(ref mBasisEinheitKuerzel, value);
                (UnitOkCmd as NcCommand).OnCanExecuteChanged();
            }
        }
        /// <summary>
        /// Faktor des Einheitenwerts
        /// </summary>
        public double Factor
        {
            get { return mFactor; }
            set
            {
                // Re-evaluates the value OK button whenever the factor changes.
                SetField(ref mFactor, value);
                (UnitValueOkCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Command für Basiseinheit Ok-Button
        /// </summary>
        public ICommand UnitOkCmd { get; internal set; }
        /// <summary>
        /// Command für Basiseinheit Abbrechen-Button
        /// </summary>
        public ICommand UnitCancelCmd { get; internal set; }
        /// <summary>
        /// Command für neue Basiseinheit-Button
        /// </summary>
        public ICommand UnitNewCmd { get; internal set; }
        /// <summary>
        /// Command für Basiseit entfernen-Button
        /// </summary>
        public ICommand UnitRemoveCmd { get; internal set; }
        /// <summary>
        /// Command für Faktorwert Ok-Button
        /// </summary>
        public ICommand UnitValueOkCmd { get; internal set; }
        /// <summary>
        /// Command für Faktorwert Abbrechen-Button
        /// </summary>
        public ICommand UnitValueCancelCmd { get; internal set; }
        /// <summary>
        /// Command für neuen Faktorwert-Button
        /// </summary>
        public ICommand UnitValueNewCmd { get; internal set; }
        /// <summary>
        /// Command für Faktorwert entfernen-Button
        /// </summary>
        public ICommand UnitValueRemoveCmd { get; internal set; }

        #endregion

        #region Ereignishandling

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NcBasisEinheitenEinstellungenVM(NcEinstellungenVM pEinstellungenVM,
                                               NiSQLAnbieter pSQLAnbieter)
            : base(null)
        {
            mSqlAnbieter = pSQLAnbieter;
            mEinstellungenVM = pEinstellungenVM;
            // The platform-change and language-change events share one handler.
            mEinstellungenVM.StatischeDatenVM.PlattformGeandertEvent += new NcStatischeDatenVM.NdPlattformGeandert(StatischeDatenVM_GeandertEvent);
            mEinstellungenVM.StatischeDatenVM.SpracheGeandertEvent += new NcStatischeDatenVM.NdSpracheGeandert(StatischeDatenVM_GeandertEvent);

            // Commands must exist before any setter runs, because setters cast them to NcCommand
            // and call OnCanExecuteChanged.
            CommandsErstellen();
        }

        /// <summary>
        /// Commands zuweisen
        /// </summary>
        private void CommandsErstellen()
        {
            // Each command pairs an action with its CanExecute check; only remove and value-OK
            // depend on the current selection.
            UnitOkCmd = new NcCommand(UnitOk, UnitOkCanExecute);
            UnitCancelCmd = new NcCommand(UnitCancel, UnitCancelCanExecute);
            UnitNewCmd = new NcCommand(UnitNew, UnitNewCanExecute);
            UnitRemoveCmd = new NcCommand(UnitRemove, UnitRemoveCanExecute);
            UnitValueOkCmd = new NcCommand(UnitValueOk, UnitValueOkCanExecute);
            UnitValueCancelCmd = new NcCommand(UnitValueCancel, UnitValueCancelCanExecute);
            UnitValueNewCmd = new NcCommand(UnitValueNew, UnitValueNewCanExecute);
            UnitValueRemoveCmd = new NcCommand(UnitValueRemove, UnitValueRemoveCanExecute);
        }

        /// <summary>
        /// Creates a new unit as two rows: a unit row keyed by a generated code, and a translation
        /// row carrying the title and short name for the current language.
        /// </summary>
        private void UnitOk(object pParameter)
        {
            //prüfen ob alle Felder gefüllt sind
            if (string.IsNullOrEmpty(BasisEinheitName) || string.IsNullOrEmpty(BasisEinheitKuerzel))
            {
                ShowNotification("Name und Kürzel müssen gesetzt sein.");
                return;
            }

            // A match on either field is rejected, using case-sensitive equality. For example,
            // with "Meter"/"m" already present, "Millimeter"/"m" is refused because the short name
            // matches.
            if (mEinstellungenVM.StatischeDatenVM.UnitsOfMeasurement.FirstOrDefault(t => t.Title == BasisEinheitName || t.ShortName == BasisEinheitKuerzel) != null)
            {
                ShowNotification("Einheit ist bereits vorhanden.");
                return;
            }

            // Db objects run the SQL through the provider; the Do objects are the rows being
            // written.
            NcDbNCUNITOFMEASUREMENT lDbUnit = new NcDbNCUNITOFMEASUREMENT(mSqlAnbieter);
            NcDbNCUNITOFMEASURETRAN lDbUnitTran = new NcDbNCUNITOFMEASURETRAN(mSqlAnbieter);
            NcDoNCUNITOFMEASUREMENT lDoUnit = new NcDoNCUNITOFMEASUREMENT();
            NcDoNCUNITOFMEASURETRAN lDoUnitTran = new NcDoNCUNITOFMEASURETRAN();

            // Code and Name of the unit row are both the generated code, and the translation row
            // later points back to it through UUnitOfMeasureCode.
            string lNewCode = NcTableCodeGenerator.NewCode("NCUNITOFMEASUREMENT");
            lDoUnit.Code = lNewCode;
            lDoUnit.Name = lNewCode;

            // A null result from Insert stops here, so no translation row is written for a unit
            // row that was not created.
            if (lDbUnit.Insert(lDoUnit) == null)
            {
                return;
            }

            string lNewCodeTran = NcTableCodeGenerator.NewCode("NCUNITOFMEASURETRAN");
            lDoUnitTran.Code = lNewCodeTran;
            lDoUnitTran.Name = lNewCodeTran;
            lDoUnitTran.UUnitOfMeasureCode = lNewCode;
            // The language code of the current language is converted to an int for the translation
            // row; a value that cannot be converted throws here after the unit row already exists.
            lDoUnitTran.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
            lDoUnitTran.UTitle = BasisEinheitName;
            lDoUnitTran.UShortName = BasisEinheitKuerzel;
            lDbUnitTran.Insert(lDoUnitTran);

            // Reloads the shared unit list so the new unit appears and the duplicate check sees it
            // next time, then clears both selections.
            mEinstellungenVM.StatischeDatenVM.LoadUnitsOfMeasurement(true);
            SelectedBasisEinheitenWert = null;
            SelectedBasisEinheit = null;
            ValuesNeuLaden();
        }

        /// <summary>
        /// Only empties the two input fields; the selected unit and its values stay as they are.
        /// </summary>
        private void UnitCancel(object pParameter)
        {
            //Textbox-Inhalte löschen
            BasisEinheitName = string.Empty;
            BasisEinheitKuerzel = string.Empty;
        }

        /// <summary>
        /// Clearing the selection first matters: the selection setter does not clear the fields on
        /// null, so they are emptied afterwards to start a fresh entry.
        /// </summary>
        private void UnitNew(object pParameter)
        {
            SelectedBasisEinheit = null;
            //Textbox-Inhalte löschen
            BasisEinheitName = string.Empty;
            BasisEinheitKuerzel = string.Empty;
        }

        /// <summary>
        /// Deletes the selected unit after a yes/no confirmation; the command is enabled only while
        /// a unit is selected.
        /// </summary>
        private void UnitRemove(object pParameter)
        {
            NeMessageBoxReturnValue lButtonClickedResult = NcEnvironment.MessageBox("Wollen Sie die gewählte Basiseinheit löschen?", NeMessageBoxType.YesNo);

            if (lButtonClickedResult == NeMessageBoxReturnValue.Yes)
            {
                NcDbNCUNITOFMEASUREVAL lDbUnitVal = new NcDbNCUNITOFMEASUREVAL(mSqlAnbieter);
                NcDbNCUNITOFMEASURETRAN lDbUnitTran = new NcDbNCUNITOFMEASURETRAN(mSqlAnbieter);
                NcDbNCUNITOFMEASUREMENT lDbUnit = new NcDbNCUNITOFMEASUREMENT(mSqlAnbieter);
                // Value rows and translation rows of the unit are deleted before the unit row, so
                // none of them is left pointing at a removed unit code.
                lDbUnitVal.DeleteAllOf(SelectedBasisEinheit);
                lDbUnitTran.DeleteAllOf(SelectedBasisEinheit);
                lDbUnit.Delete(SelectedBasisEinheit);
                // Same refresh sequence as after creating a unit: shared list reloaded, selections
                // cleared, values reloaded.
                mEinstellungenVM.StatischeDatenVM.LoadUnitsOfMeasurement(true);
                SelectedBasisEinheitenWert = null;
                SelectedBasisEinheit = null;
                ValuesNeuLaden();
            }
        }

        /// <summary>
        /// Always inserts a new value row with the current Factor; the selected value is not
        /// updated in place.
        /// </summary>
        private void UnitValueOk(object pParameter)
        {
            NcDbNCUNITOFMEASUREVAL lDbUnitVal = new NcDbNCUNITOFMEASUREVAL(mSqlAnbieter);
            NcDoNCUNITOFMEASUREVAL lDoUnitVal = new NcDoNCUNITOFMEASUREVAL();

            // Value rows also use the generated code for both Code and Name.
            string lNewCode = NcTableCodeGenerator.NewCode("NCUNITOFMEASUREVAL");
            lDoUnitVal.Code = lNewCode;
            lDoUnitVal.Name = lNewCode;
            // The value is attached to the selected unit by its code; this command is enabled
            // only while a unit is selected.
            lDoUnitVal.UUnitOfMeasureCode = mSelectedBasisEinheit.Code;
            lDoUnitVal.UValue = Factor;
            lDbUnitVal.Insert(lDoUnitVal);
            // Rebuilds the list so the inserted value shows up with its display text.
            ValuesNeuLaden();
        }

        private void UnitValueCancel(object pParameter)
        {
            // Resets only the factor input; the selected value stays selected.
            Factor = 0;
        }

        private void UnitValueNew(object pParameter)
        {
            // Dropping the selection already sets Factor to 0 through the setter; the explicit
            // reset keeps the field at 0 either way.
            SelectedBasisEinheitenWert = null;
            Factor = 0;
        }

        /// <summary>
        /// Deletes the selected value after confirmation, then reloads the list of the current
        /// unit.
        /// </summary>
        private void UnitValueRemove(object pParameter)
        {
            NeMessageBoxReturnValue lButtonClickedResult = NcEnvironment.MessageBox("Wollen Sie die gewählte Maßeinheit löschen?", NeMessageBoxType.YesNo);

            if (lButtonClickedResult == NeMessageBoxReturnValue.Yes)
            {
                NcDbNCUNITOFMEASUREVAL lDbUnitVal = new NcDbNCUNITOFMEASUREVAL(mSqlAnbieter);
                lDbUnitVal.Delete(SelectedBasisEinheitenWert);
                ValuesNeuLaden();
            }
        }

        private bool UnitOkCanExecute(object pParameter)
        {
            return true;
        }

        private bool UnitCancelCanExecute(object pParameter)
        {
            return true;
        }

        private bool UnitNewCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Removing needs a selected unit, because UnitRemove passes SelectedBasisEinheit to every
        /// delete call.
        /// </summary>
        private bool UnitRemoveCanExecute(object pParameter)
        {
            if (SelectedBasisEinheit == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adding a value needs a unit, because UnitValueOk reads the selected unit's Code.
        /// </summary>
        private bool UnitValueOkCanExecute(object pParameter)
        {
            return SelectedBasisEinheit != null;
        }

        private bool UnitValueCancelCanExecute(object pParameter)
        {
            return true;
        }

        private bool UnitValueNewCanExecute(object pParameter)
        {
            return false;
        }

        /// <summary>
        /// Removing needs a selected value to pass to Delete.
        /// </summary>
        private bool UnitValueRemoveCanExecute(object pParameter)
        {
            if (SelectedBasisEinheitenWert == null)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Statische Daten-Ereignishandling

        /// <summary>
        /// Handler subscribed in the constructor for both platform and language changes.
        /// </summary>
        private void StatischeDatenVM_GeandertEvent()
        {
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Lädt die Einheitenwerte der ausgewählten Basiseinheit neu
        /// </summary>
        public void ValuesNeuLaden()
        {
            // Updating is set for the duration of the reload and reset on both normal exits below.
            Updating = true;

            // Creates the collection on first use so the BasisEinheitenWerte getter below returns
            // it instead of calling this method again.
            if (mBasisEinheitenWerte == null)
            {
                mBasisEinheitenWerte = new NcObservableCollection<NcDoNCUNITOFMEASUREVAL>();
            }

            // With no unit selected, the method returns early and leaves the collection's current
            // contents in place.
            if (SelectedBasisEinheit == null)
            {
                Updating = false;
                return;
            }

            NcDbNCUNITOFMEASUREVAL lDbUnitsOfMeasurementValue = new NcDbNCUNITOFMEASUREVAL(mSqlAnbieter);
            List<NcDoNCUNITOFMEASUREVAL> lBasisEinheitenWerte = new List<NcDoNCUNITOFMEASUREVAL>();
            // Select loads every value row, and the rows are then filtered in memory by the
            // selected unit's code.
            foreach (NcDoNCUNITOFMEASUREVAL unitVal in lDbUnitsOfMeasurementValue.Select())
            {
                if (unitVal.UUnitOfMeasureCode == SelectedBasisEinheit.Code)
                {
                    // Builds the display text from the number and the unit's short name. For
                    // example, UValue 1000 with short name "m" gives "1000 m", and 2.5 gives "2,5
                    // m" under a German culture, because the double is formatted with the current
                    // culture.
                    unitVal.UnitValueName = unitVal.UValue + " " + SelectedBasisEinheit.ShortName;
                    lBasisEinheitenWerte.Add(unitVal);
                }
            }
            // The bound collection is refilled from the filtered list in one call instead of item
            // by item.
            BasisEinheitenWerte.ReplaceRange(lBasisEinheitenWerte);
            Updating = false;
        }

        #endregion
    }
}
