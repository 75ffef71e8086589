/*
 * Edits units of measurement and their numeric factors on a settings page. Selecting a unit
 * reloads its factors, copies its title and short name into the edit fields and clears the factor
 * selection. Every such change refreshes the commands' can-execute state. Saving a unit writes a
 * header row plus a translation row for the current platform language, then has the shared static
 * data reload its units and resets the form. Factors are inserted into or deleted from their own
 * table, and ValuesNeuLaden rebuilds the visible list by filtering every factor row on the
 * selected unit's code. Removing a unit deletes its factors and translations before the unit row
 * itself.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcUnitOfMeasurementSettingsVM : BusinessOne.Framework.General.ViewModel.NcBaseVM
    {
        #region Private Properties

        /// <summary>
        /// Parent settings view model; its StatischeDatenVM supplies the current language for new
        /// translations and reloads the unit list after saves and deletes.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;
        /// <summary>
        /// Null means the form is in "new unit" mode; saving a unit is only enabled in that state.
        /// </summary>
        NcDoNCUNITOFMEASUREMENT mSelectedUnitOfMeasurement;
        /// <summary>
        /// Created lazily by ValuesNeuLaden and then kept as the same instance; later reloads
        /// replace its contents rather than the collection.
        /// </summary>
        NcObservableCollection<NcDoNCUNITOFMEASUREVAL> mUnitOfMeasurementValues;
        /// <summary>
        /// Null means a new factor may be entered; saving a factor is only enabled in that state.
        /// </summary>
        NcDoNCUNITOFMEASUREVAL mSelectedUnitOfMeasurementValue;
        string mUnitOfMeasurementName = string.Empty;
        string mUnitOfMeasurementShortName = string.Empty;

        /// <summary>
        /// Factor being edited; saving requires it to be greater than zero.
        /// </summary>
        double mValue;

        #endregion

        #region Public Properties

        public NcDoNCUNITOFMEASUREMENT SelectedUnitOfMeasurement
        {
            get
            {
                return mSelectedUnitOfMeasurement;
            }
            set
            {
                // SetField runs first so that ValuesNeuLaden below already filters on the new
                // selection.
                SetField(ref mSelectedUnitOfMeasurement, value, true, "SelectedUnitOfMeasurement");
                ValuesNeuLaden();
                // When the selection becomes null, the name fields keep their previous text;
                // NewUnitOfMeasurement and SaveUnitOfMeasurement clear them explicitly afterwards.
                if (value != null)
                {
                    UnitOfMeasurementName = value.Title;
                    UnitOfMeasurementShortName = value.ShortName;
                }
                // Going through the property resets Value to 0.0 and refreshes the factor commands
                // as well.
                SelectedUnitOfMeasurementValue = null;
                (SaveUnitOfMeasurementCommand as NcCommand).OnCanExecuteChanged();
                (CancelUnitOfMeasurementCommand as NcCommand).OnCanExecuteChanged();
                (RemoveUnitOfMeasurementCommand as NcCommand).OnCanExecuteChanged();
                (SaveUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
                (NewUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public NcObservableCollection<NcDoNCUNITOFMEASUREVAL> UnitOfMeasurementValues
        {
            get
            {
                // ValuesNeuLaden creates the collection even when no unit is selected, so this
                // getter never returns null.
                if (mUnitOfMeasurementValues == null)
                {
                    ValuesNeuLaden();
                }
                return mUnitOfMeasurementValues;
            }
            set
            {
                SetField(ref mUnitOfMeasurementValues, value, true, "UnitOfMeasurementValues");
            }
        }

        public NcDoNCUNITOFMEASUREVAL SelectedUnitOfMeasurementValue
        {
            get
            {
                return mSelectedUnitOfMeasurementValue;
            }
            set
            {
                // The edit field takes the chosen factor's number; a factor without a value, or no
                // selection at all, gives 0.0.
                SetField(ref mSelectedUnitOfMeasurementValue, value, true, "SelectedUnitOfMeasurementValue");
                if (value != null)
                {
                    if (value.UValue.HasValue)
                    {
                        Value = value.UValue.Value;
                    }
                    else
                    {
                        Value = 0.0;
                    }
                }
                else
                {
                    Value = 0.0;
                }

                (SaveUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
                (NewUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
                (CancelUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
                (RemoveUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
            }
        }


        public string UnitOfMeasurementName
        {
            get
            {
                return mUnitOfMeasurementName;
            }
            set
            {
                // Each edit re-evaluates whether a new unit can be saved, since both names must be
                // non-empty.
                SetField(ref mUnitOfMeasurementName, value, true, "UnitOfMeasurementName");
                (SaveUnitOfMeasurementCommand as NcCommand).OnCanExecuteChanged();
            }
        }


        public string UnitOfMeasurementShortName
        {
            get
            {
                return mUnitOfMeasurementShortName;
            }
            set
            {
                SetField(ref mUnitOfMeasurementShortName, value, true, "UnitOfMeasurementShortName");
                (SaveUnitOfMeasurementCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        public double Value
        {
            get
            {
                return mValue;
            }
            set
            {
                // Re-evaluates factor saving, which needs a value above zero.
                SetField(ref mValue, value, true, "Value");
                (SaveUnitOfMeasurementValueCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// All commands are created in CommandsErstellen; the property setters cast them to
        /// NcCommand, so they must exist before any of those setters runs.
        /// </summary>
        public ICommand SaveUnitOfMeasurementCommand { get; internal set; }
        public ICommand CancelUnitOfMeasurementCommand { get; internal set; }
        public ICommand NewUnitOfMeasurementCommand { get; internal set; }
        public ICommand RemoveUnitOfMeasurementCommand { get; internal set; }
        public ICommand SaveUnitOfMeasurementValueCommand { get; internal set; }
        public ICommand CancelUnitOfMeasurementValueCommand { get; internal set; }
        public ICommand NewUnitOfMeasurementValueCommand { get; internal set; }
        public ICommand RemoveUnitOfMeasurementValueCommand { get; internal set; }
        #endregion

        #region Constructor

        /// <summary>
        /// The constructor creates the commands last, so no setter that refreshes commands may be
        /// called before that point.
        /// </summary>
        public NcUnitOfMeasurementSettingsVM(NcEinstellungenVM pEinstellungenVM)
            : base(null)
        {
            mEinstellungenVM = pEinstellungenVM;

            // Both the platform-change and language-change events go to the same handler.
            mEinstellungenVM.StatischeDatenVM.PlattformGeandertEvent += new NcStatischeDatenVM.NdPlattformGeandert(StatischeDatenVM_GeandertEvent);

            mEinstellungenVM.StatischeDatenVM.SpracheGeandertEvent += new NcStatischeDatenVM.NdSpracheGeandert(StatischeDatenVM_GeandertEvent);

            CommandsErstellen();
        }

        #endregion

        #region Methods

        void CommandsErstellen()
        {
            SaveUnitOfMeasurementCommand = new NcCommand(SaveUnitOfMeasurement, SaveUnitOfMeasurementCanExecute);
            CancelUnitOfMeasurementCommand = new NcCommand(CancelUnitOfMeasurement, CancelUnitOfMeasurementCanExecute);
            NewUnitOfMeasurementCommand = new NcCommand(NewUnitOfMeasurement, NewUnitOfMeasurementCanExecute);
            RemoveUnitOfMeasurementCommand = new NcCommand(RemoveUnitOfMeasurement, RemoveUnitOfMeasurementCanExecute);
            SaveUnitOfMeasurementValueCommand = new NcCommand(SaveUnitOfMeasurementValue, SaveUnitOfMeasurementValueCanExecute);
            CancelUnitOfMeasurementValueCommand = new NcCommand(CancelUnitOfMeasurementValue, CancelUnitOfMeasurementValueCanExecute);
            NewUnitOfMeasurementValueCommand = new NcCommand(NewUnitOfMeasurementValue, NewUnitOfMeasurementValueCanExecute);
            RemoveUnitOfMeasurementValueCommand = new NcCommand(RemoveUnitOfMeasurementValue, RemoveUnitOfMeasurementValueCanExecute);
        }

        /// <summary>
        /// Creates a new unit as a header row whose Code and Name both use one generated code, and
        /// a translation row that carries the title and short name in the current platform
        /// language.
        /// </summary>
        void SaveUnitOfMeasurement(object pParameter)
        {
            BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel lItemModel = new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCUNITOFMEASUREMENT lNCUNITOFMEASUREMENTDB = new NcDbNCUNITOFMEASUREMENT(lItemModel);
            NcDbNCUNITOFMEASURETRAN lNCUNITOFMEASURETRANDB = new NcDbNCUNITOFMEASURETRAN(lItemModel);

            NcDoNCUNITOFMEASUREMENT lNcDoNCUNITOFMEASUREMENT = new NcDoNCUNITOFMEASUREMENT();
            NcDoNCUNITOFMEASURETRAN lNcDoNCUNITOFMEASURETRAN = new NcDoNCUNITOFMEASURETRAN();

            string lCode = Interface.NcTableCodeGenerator.NewCode("NCUNITOFMEASUREMENT");

            lNcDoNCUNITOFMEASUREMENT.Code = lCode;
            lNcDoNCUNITOFMEASUREMENT.Name = lCode;
            // The translation row and the form reset only happen when the header insert returns a
            // non-null result.
            if (lNCUNITOFMEASUREMENTDB.Insert(lNcDoNCUNITOFMEASUREMENT) != null)
            {

                string lTranCode = Interface.NcTableCodeGenerator.NewCode("NCUNITOFMEASURETRAN");

                lNcDoNCUNITOFMEASURETRAN.Code = lTranCode;
                lNcDoNCUNITOFMEASURETRAN.Name = lTranCode;
                // Links the translation to the header through the header's generated code.
                lNcDoNCUNITOFMEASURETRAN.UUnitOfMeasureCode = lCode;
                lNcDoNCUNITOFMEASURETRAN.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
                lNcDoNCUNITOFMEASURETRAN.UTitle = UnitOfMeasurementName;
                lNcDoNCUNITOFMEASURETRAN.UShortName = UnitOfMeasurementShortName;
                lNCUNITOFMEASURETRANDB.Insert(lNcDoNCUNITOFMEASURETRAN);
                // The shared unit list is reloaded so that the new unit appears for selection.
                mEinstellungenVM.StatischeDatenVM.LoadUnitsOfMeasurement(true);
                // The factor selection is cleared before the unit so the factor commands are
                // refreshed. The names are then cleared by hand, because setting the unit to null
                // leaves them unchanged.
                SelectedUnitOfMeasurementValue = null;
                SelectedUnitOfMeasurement = null;
                UnitOfMeasurementName = string.Empty;
                UnitOfMeasurementShortName = string.Empty;
                ValuesNeuLaden();
            }
        }

        /// <summary>
        /// Only reachable while no unit is selected; it empties the entry fields for a new unit.
        /// </summary>
        void CancelUnitOfMeasurement(object pParameter)
        {
            UnitOfMeasurementName = string.Empty;
            UnitOfMeasurementShortName = string.Empty;
        }

        /// <summary>
        /// Switches to "new unit" mode; the names are cleared after the selection, because the
        /// setter would otherwise leave the old unit's names in the fields.
        /// </summary>
        void NewUnitOfMeasurement(object pParameter)
        {
            SelectedUnitOfMeasurement = null;
            UnitOfMeasurementName = string.Empty;
            UnitOfMeasurementShortName = string.Empty;
        }

        /// <summary>
        /// The delete runs only on an explicit Yes; No and Cancel leave everything unchanged.
        /// </summary>
        void RemoveUnitOfMeasurement(object pParameter)
        {
            if (NcEnvironment.MessageBox("Wollen Sie die gewählte Mengeneinheit löschen?", NeMessageBoxType.YesNoCancel) == NeMessageBoxReturnValue.Yes)
            {
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel lItemModel = new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel();
                NcDbNCUNITOFMEASUREVAL lNcDbNCUNITOFMEASUREVAL = new NcDbNCUNITOFMEASUREVAL(lItemModel);
                NcDbNCUNITOFMEASURETRAN lNcDbNCUNITOFMEASURETRAN = new NcDbNCUNITOFMEASURETRAN(lItemModel);
                NcDbNCUNITOFMEASUREMENT lNcDbNCUNITOFMEASUREMENT = new NcDbNCUNITOFMEASUREMENT(lItemModel);

                // Factors and translations referring to the unit are deleted before the unit row
                // itself.
                lNcDbNCUNITOFMEASUREVAL.DeleteAllOf(SelectedUnitOfMeasurement);
                lNcDbNCUNITOFMEASURETRAN.DeleteAllOf(SelectedUnitOfMeasurement);
                lNcDbNCUNITOFMEASUREMENT.Delete(SelectedUnitOfMeasurement);

                // The shared list is reloaded without the deleted unit, and both selections are
                // cleared.
                mEinstellungenVM.StatischeDatenVM.LoadUnitsOfMeasurement(true);
                SelectedUnitOfMeasurementValue = null;
                SelectedUnitOfMeasurement = null;
                ValuesNeuLaden();

            }
        }
        /// <summary>
        /// The can-execute guard guarantees a selected unit and a Value above zero, so
        /// SelectedUnitOfMeasurement.Code is safe to read here.
        /// </summary>
        void SaveUnitOfMeasurementValue(object pParameter)
        {
            NcDbNCUNITOFMEASUREVAL lNcDbNCUNITOFMEASUREVAL = new NcDbNCUNITOFMEASUREVAL(new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());

            NcDoNCUNITOFMEASUREVAL lNcDoNCUNITOFMEASUREVAL = new NcDoNCUNITOFMEASUREVAL();
            string lCode = Interface.NcTableCodeGenerator.NewCode("NCUNITOFMEASUREVAL");

            lNcDoNCUNITOFMEASUREVAL.Code = lCode;
            lNcDoNCUNITOFMEASUREVAL.Name = lCode;
            // The factor belongs to the selected unit through that unit's code.
            lNcDoNCUNITOFMEASUREVAL.UUnitOfMeasureCode = SelectedUnitOfMeasurement.Code;
            lNcDoNCUNITOFMEASUREVAL.UValue = Value;

            lNcDbNCUNITOFMEASUREVAL.Insert(lNcDoNCUNITOFMEASUREVAL);
            // The reload shows the new factor together with its computed display name.
            ValuesNeuLaden();
        }

        void CancelUnitOfMeasurementValue(object pParameter)
        {
            Value = 0.0;
        }

        /// <summary>
        /// Switches to "new factor" mode, which re-enables factor saving once Value is above zero.
        /// </summary>
        void NewUnitOfMeasurementValue(object pParameter)
        {
            SelectedUnitOfMeasurementValue = null;
            Value = 0.0;
        }

        void RemoveUnitOfMeasurementValue(object pParameter)
        {
            // Only an explicit Yes deletes; the finally block below is also skipped otherwise.
            if (NcEnvironment.MessageBox("Wollen Sie den gewählten Faktor löschen?", NeMessageBoxType.YesNoCancel) == NeMessageBoxReturnValue.Yes)
            {
                try
                {
                    NcDbNCUNITOFMEASUREVAL lNcDbNCUNITOFMEASUREVAL = new NcDbNCUNITOFMEASUREVAL(new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());
                    lNcDbNCUNITOFMEASUREVAL.Delete(SelectedUnitOfMeasurementValue);
                    // The deleted factor leaves the list and the selection.
                    SelectedUnitOfMeasurementValue = null;
                    ValuesNeuLaden();
                }
                finally
                {
                    // Runs after a confirmed delete whether or not the delete or the reload threw.
                    NcEnvironment.CompanyFreigebeDatumSetzen();
                }
            }
        }


        /// <summary>
        /// Example: no unit selected, name "Kilogramm", short name "kg" gives true; an empty short
        /// name or any selected unit gives false.
        /// </summary>
        bool SaveUnitOfMeasurementCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurement == null && !string.IsNullOrEmpty(UnitOfMeasurementName) && !string.IsNullOrEmpty(UnitOfMeasurementShortName))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancel only applies while a new unit is being entered.
        /// </summary>
        bool CancelUnitOfMeasurementCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurement == null)
            {
                return true;
            }
            return false;
        }

        bool NewUnitOfMeasurementCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Removal needs a selected unit, which RemoveUnitOfMeasurement passes to every delete
        /// call.
        /// </summary>
        bool RemoveUnitOfMeasurementCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurement == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Example: unit selected, no factor selected, Value 2.5 gives true; Value 0 or a negative
        /// value gives false, as does an existing factor being selected.
        /// </summary>
        bool SaveUnitOfMeasurementValueCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurement != null && SelectedUnitOfMeasurementValue == null && Value > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Cancel only applies while a new factor is being entered.
        /// </summary>
        bool CancelUnitOfMeasurementValueCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurementValue == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// A factor can only be started once a unit is selected, because saving it needs that
        /// unit's code.
        /// </summary>
        bool NewUnitOfMeasurementValueCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurement == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Removal needs a selected factor, which is passed to Delete.
        /// </summary>
        bool RemoveUnitOfMeasurementValueCanExecute(object pParameter)
        {
            if (SelectedUnitOfMeasurementValue == null)
            {
                return false;
            }
            return true;
        }
        #endregion

        #region Events

        /// <summary>
        /// Receives both static-data change events and currently does nothing with them.
        /// </summary>
        void StatischeDatenVM_GeandertEvent()
        {

        }

        #endregion
        #region Public Methods

        /// <summary>
        /// Rebuilds the factor list for the selected unit. It reads every factor row through
        /// Select, keeps those whose unit code matches, and gives each one a display name. Updating
        /// is true for the duration of the reload.
        /// </summary>
        public void ValuesNeuLaden()
        {
            Updating = true;
            // The collection is created on the first call, whether or not a unit is selected.
            if (mUnitOfMeasurementValues == null)
            {
                mUnitOfMeasurementValues = new NcObservableCollection<NcDoNCUNITOFMEASUREVAL>();
            }
            // With no unit selected the list contents are left as they are, and Updating is reset
            // before returning.
            if (SelectedUnitOfMeasurement == null)
            {
                Updating = false;
                return;
            }
            NcDbNCUNITOFMEASUREVAL lNcDbNCUNITOFMEASUREVAL = new NcDbNCUNITOFMEASUREVAL(new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel());


            List<NcDoNCUNITOFMEASUREVAL> lList = new List<NcDoNCUNITOFMEASUREVAL>();

            foreach (NcDoNCUNITOFMEASUREVAL lVal in lNcDbNCUNITOFMEASUREVAL.Select())
            {
                if (lVal.UUnitOfMeasureCode == SelectedUnitOfMeasurement.Code)
                {
                    // Example: UValue 2.5 and short name "kg" give "2.5 kg", with the decimal
                    // separator taken from the current culture; a missing UValue gives " kg".
                    lVal.UnitValueName = lVal.UValue + " " + SelectedUnitOfMeasurement.ShortName;
                    lList.Add(lVal);
                }
            }

            // The existing collection instance is refilled, so bindings to UnitOfMeasurementValues
            // stay attached to it.
            UnitOfMeasurementValues.ReplaceRange(lList);
            Updating = false;
        }

        #endregion
    }
}
