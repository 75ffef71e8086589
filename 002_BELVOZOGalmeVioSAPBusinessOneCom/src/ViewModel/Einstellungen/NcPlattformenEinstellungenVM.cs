/*
 * Backs the platform settings screen: the selected platform row is copied into editable name and
 * type fields, and the view's commands save, reset or delete it. Saving first asks the license
 * service how many platforms are allowed and then checks that the name is filled in and unique. It
 * then updates the selected row or inserts a new one; for a new platform it opens a language
 * picker and stores one language row per chosen language. Deleting asks the license service for a
 * delete allowance and posts it back reduced by one before removing the row. Both paths reload the
 * platform list held by the parent settings model and then clear the selection.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcPlattformenEinstellungenVM : NcBaseVM
    {
        #region Member
        /// <summary>
        /// Parent settings model; its StatischeDatenVM holds the loaded platform list that the
        /// uniqueness check reads and that is reloaded after a save or delete.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;
        private string mPlattformenName = String.Empty;
        private NcDoNCPLATFORM mSelektiertePlattform;
        /// <summary>
        /// Kept as the enum value and stored as its Int32 in UType; SelectedPlatformType converts
        /// it to and from the member name for binding. New platforms default to Standard.
        /// </summary>
        private NePlatformType mSelectedPlatformType = NePlatformType.Standard;
        private NcObservableCollection<string> mPlatformTypes;
        #endregion Member

        #region Properties

        /// <summary>
        /// The setter parses by enum member name with Enum.Parse, so a string that is not in
        /// PlatformTypes throws ArgumentException and null throws ArgumentNullException.
        /// </summary>
        public string SelectedPlatformType { get { return mSelectedPlatformType.ToString(); } set { NePlatformType tmpPlatformType = (NePlatformType)Enum.Parse(typeof(NePlatformType), value); SetField(ref mSelectedPlatformType, tmpPlatformType); } }
        /// <summary>
        /// Filled lazily on first read with the enum member names, so the list entries and
        /// SelectedPlatformType use the same spelling.
        /// </summary>
        public NcObservableCollection<string> PlatformTypes { get { if (mPlatformTypes == null) LoadPlatformTypes(); return mPlatformTypes; } set => SetField(ref mPlatformTypes, value); }

        /// <summary>
        /// Copies the chosen row's Name and UType into the edit fields. UType.Value is cast to the
        /// enum, so a row whose UType has no value throws here. Setting null clears only the name
        /// and leaves the type unchanged. Every set re-evaluates whether the delete command may
        /// run.
        /// </summary>
        public NcDoNCPLATFORM SelektiertePlattform { get => mSelektiertePlattform; set { SetField(ref mSelektiertePlattform, value); if (mSelektiertePlattform != null) { PlattformName = mSelektiertePlattform.Name; SelectedPlatformType = ((NePlatformType)mSelektiertePlattform.UType.Value).ToString(); } else PlattformName = String.Empty; (PlattformLoeschenCommand as NcCommand).OnCanExecuteChanged(); } }
        public String PlattformName { get => mPlattformenName; set => SetField(ref mPlattformenName, value); }
        #endregion Properties

        #region Commands
        public ICommand PlattformSpeichernCommand { get; protected set; }
        public ICommand PlattformAbbrechenCommand { get; protected set; }
        public ICommand PlattformNeuCommand { get; protected set; }
        public ICommand PlattformLoeschenCommand { get; protected set; }
        #endregion Commands

        #region Constructors
        /// <summary>
        /// Commands are built in the constructor so they exist before the view binds to them.
        /// </summary>
        public NcPlattformenEinstellungenVM(NcEinstellungenVM pEinstellungenVM) : base()
        {
            mEinstellungenVM = pEinstellungenVM;
            CommandsErstellen();
        }

        #endregion Constructors

        #region Functions
        /// <summary>
        /// Enum.GetValues returns the members sorted by underlying value, so the list follows that
        /// order and not the declaration order.
        /// </summary>
        private void LoadPlatformTypes()
        {
            mPlatformTypes = new NcObservableCollection<string>();
            Array tmpPlatformTypes = Enum.GetValues(typeof(NePlatformType));
            for (int i = 0; i < tmpPlatformTypes.Length; i++)
            {
                mPlatformTypes.Add(tmpPlatformTypes.GetValue(i).ToString());
            }
        }
        /// <summary>
        /// Declared async void, so the save command cannot await it. Order: license check, name
        /// checks, database write, languages for a new platform, reload, clear selection.
        /// </summary>
        internal async void PlattformSpeichern()
        {
            if (!PlatformCanAdd()) return;

            if (String.IsNullOrEmpty(PlattformName))
            {
                ShowNotification("Der Name der Plattform muss gefüllt sein!");
                return;
            }

            // Another platform counts as a duplicate when its name equals PlattformName and it is
            // not the row being edited. With no selection, or a selection without a Code, every
            // existing name counts. Example: while editing code "3" named "Shop", saving "Shop"
            // again passes because row "3" is skipped. The string comparison is case-sensitive.
            if (mEinstellungenVM.StatischeDatenVM.Plattformen.FirstOrDefault(e => (SelektiertePlattform == null || String.IsNullOrEmpty(SelektiertePlattform.Code) || e.Code != SelektiertePlattform.Code) && e.Name == PlattformName) != null)
            {
                ShowNotification("Eine Plattform mit dem gleichen Namen existiert bereits!");
                return;
            }

            NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            NcDbNCPLATFORM tmpNcDbNewPlatform = new NcDbNCPLATFORM(tmpSQLAnbieter);
            NcDoNCPLATFORM tmpNeuePlatform = null;
            // A selected row with a Code is updated in place. Otherwise a new row is inserted, and
            // the object returned by InsertNew is kept so its Code can link the language rows
            // below.
            if (SelektiertePlattform != null && !String.IsNullOrEmpty(SelektiertePlattform.Code))
            {
                SelektiertePlattform.Name = PlattformName;
                SelektiertePlattform.UType = (Int32)mSelectedPlatformType;
                tmpNcDbNewPlatform.Update(SelektiertePlattform);
            }
            else
            {
                NcDoNCPLATFORM tmpNcPlatform = new NcDoNCPLATFORM();
                tmpNcPlatform.Name = PlattformName;
                tmpNcPlatform.UType = Convert.ToInt32(mSelectedPlatformType);
                tmpNeuePlatform = tmpNcDbNewPlatform.InsertNew(tmpNcPlatform);
            }

            //Wenn eine Neue Plattform angelegt wird
            if (SelektiertePlattform == null)
            {
                // The picker opens only after the platform row has been written. If no language is
                // chosen, the method returns with the platform saved, no language rows and no list
                // reload.
                NcSprachauswahlVM tmpSprachauswahlVM = new NcSprachauswahlVM();
                NcSprachauswahlV tmpSprachauswahlV = new NcSprachauswahlV(tmpSprachauswahlVM);
                tmpSprachauswahlV.BindControlsAsync().Wait();
                await tmpSprachauswahlV.ShowFormAsync(true);
                if (tmpSprachauswahlVM.Werte.Where(t => t.IsSelected).Count() == 0)
                {
                    ShowNotification("Es muss mindestens eine Sprache ausgewählt werden!");
                    return;
                }
                List<NcLanguageSelectionVM> tmpGewaehlteSprachen = tmpSprachauswahlVM.Werte.Where(t => t.IsSelected).ToList();

                if (!String.IsNullOrEmpty(tmpNeuePlatform.Code))
                {
                    // Each chosen language becomes one language row that points to the new
                    // platform's Code; its SysLangCode is converted to Int32.
                    foreach (NcLanguageSelectionVM tmpSelektiertePlatformSprache in tmpGewaehlteSprachen)
                    {
                        NcDbNCLANGUAGE tmpNcDbNewLanguage = new NcDbNCLANGUAGE(tmpSQLAnbieter);

                        NcDoNCLANGUAGE tmpNcNewLanguage = new NcDoNCLANGUAGE();
                        tmpNcNewLanguage.UPlatformCode = tmpNeuePlatform.Code;
                        tmpNcNewLanguage.USysLangCode = Convert.ToInt32(tmpSelektiertePlatformSprache.SysLangCode);
                        tmpNcDbNewLanguage.SaveSingle(tmpNcNewLanguage);
                    }
                }
            }
            // Reloads before clearing the selection so the view shows the new or renamed row.
            mEinstellungenVM.StatischeDatenVM.PlattformenLaden();
            SelektiertePlattform = null;
        }

        /// <summary>
        /// Returns true only when the license service's first entry parses as an integer and the
        /// loaded platform count does not exceed it. Example: with an answer of "5", 5 existing
        /// platforms pass and 6 are refused with a message. A null, empty or non-numeric answer
        /// shows the connection message and returns false. The check runs for updates as well as
        /// inserts.
        /// </summary>
        private Boolean PlatformCanAdd()
        {
            NcLicenseHelper tmpHelper = new NcLicenseHelper(NcEnvironment.AddOneVersion, BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.GetLicenseKey());
            string[] tmpResultLicenseService = tmpHelper.SimpleModulRequest(NcLicenseHelper.NeModuleRequestType.GetCount);
            if (tmpResultLicenseService != null &&
                        tmpResultLicenseService.Length > 0)
            {
                Int32 tmpFoundCount;
                if (Int32.TryParse(tmpResultLicenseService[0].ToString(), out tmpFoundCount))
                {
                    NcBusinessOneInterfaceItemModel tmpItemModel = new NcBusinessOneInterfaceItemModel();
                    NcStatischeDatenVM pStatischeDaten = new NcStatischeDatenVM();
                    if (pStatischeDaten.Plattformen.Count > tmpFoundCount)
                    {
                        NcEnvironment.MessageBox("Sie haben bereits alle Inklusiv-Plattformen angelegt.\nUm weitere Plattformen zu bestellen kontaktieren Sie bitte unseren Support.\n+49 (0) 1234 56 78 900", NeMessageBoxType.OkTicket);

                        return false;
                    }

                    return true;
                }
                else
                {
                    NcEnvironment.MessageBox("Keine Verbindung zum Lizenzserver möglich oder Modul nicht freigeschaltet.\nBitte kontaktieren Sie unseren Support.\nTel: +49 (0) 1234 56 78 900\nMail: support@vendor.example", NeMessageBoxType.OkTicket);
                }
            }
            else
            {
                NcEnvironment.MessageBox("Keine Verbindung zum Lizenzserver möglich oder Modul nicht freigeschaltet.\nBitte kontaktieren Sie unseren Support.\nTel: +49 (0) 1234 56 78 900\nMail: support@vendor.example", NeMessageBoxType.OkTicket);
            }

            return false;
        }

        /// <summary>
        /// Nothing happens without a selection. A platform with Code "1" is refused as the standard
        /// platform before the license service is contacted.
        /// </summary>
        internal void PlattformLoeschen()
        {
            if (SelektiertePlattform == null)
                return;

            if (SelektiertePlattform.Code == "1")
            {
                ShowNotification("Die Standardplattform kann nicht gelöscht werden!");
                return;
            }
            NcLicenseHelper tmpHelper = new NcLicenseHelper(NcEnvironment.AddOneVersion, BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.GetLicenseKey());
            string[] tmpResultLicenseService = tmpHelper.SimpleModulRequest(NcLicenseHelper.NeModuleRequestType.DeletePlatform);
            if (tmpResultLicenseService != null &&
                        tmpResultLicenseService.Length > 0)
            {
                Int32 tmpFoundCount;
                if (Int32.TryParse(tmpResultLicenseService[0].ToString(), out tmpFoundCount))
                {
                    // Example: an answer of "3" posts "2" back and the deletion goes ahead. An
                    // answer of "0", a non-numeric answer or no answer shows the message and
                    // returns before the database is touched.
                    if (tmpFoundCount > 0)
                    {
                        tmpResultLicenseService = tmpHelper.PostNewModuleData(NcLicenseHelper.NeModuleRequestType.DeletePlatform, new String[] { (tmpFoundCount - 1).ToString() });
                    }
                    else
                    {
                        NcEnvironment.MessageBox("Plattform kann nicht gelöscht werden.\nBitte lassen Sie dies von unserem Support freischalten.\n+49 (0) 1234 56 78 900", NeMessageBoxType.OkTicket);
                        return;
                    }
                }
                else
                {
                    NcEnvironment.MessageBox("Plattform kann nicht gelöscht werden.\nBitte lassen Sie dies von unserem Support freischalten.\n+49 (0) 1234 56 78 900", NeMessageBoxType.OkTicket);
                    return;
                }
            }
            else
            {
                NcEnvironment.MessageBox("Plattform kann nicht gelöscht werden.\nBitte lassen Sie dies von unserem Support freischalten.\n+49 (0) 1234 56 78 900", NeMessageBoxType.OkTicket);
                return;
            }

            // Delete runs only after the allowance has been posted, and it is followed by the same
            // reload-and-clear sequence that save uses.
            NcBusinessOneInterfaceItemModel tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            NcDbNCPLATFORM tmpNcDbPlatform = new NcDbNCPLATFORM(tmpSQLAnbieter);
            tmpNcDbPlatform.Delete(SelektiertePlattform);
            mEinstellungenVM.StatischeDatenVM.PlattformenLaden();
            SelektiertePlattform = null;
        }

        /// <summary>
        /// Erstellen der Commands
        /// </summary>
        private void CommandsErstellen()
        {
            // Save and Delete wrap the methods above. New and Cancel only clear the selection,
            // which empties the name so the next save inserts a new row.
            PlattformSpeichernCommand = new NcCommand((parameter) =>
            {
                PlattformSpeichern();
            });
            PlattformNeuCommand = new NcCommand((parameter) =>
            {
                SelektiertePlattform = null;
            });
            PlattformAbbrechenCommand = new NcCommand((parameter) =>
            {
                SelektiertePlattform = null;
            });
            // CanExecute matches the null guard in PlattformLoeschen; the selection setter raises
            // OnCanExecuteChanged so the button follows the selection.
            PlattformLoeschenCommand = new NcCommand((parameter) =>
            {
                PlattformLoeschen();
            }, (pParameter) =>
            {
                if (SelektiertePlattform == null) return false;
                return true;
            });
        }
        #endregion Functions
    }
}
