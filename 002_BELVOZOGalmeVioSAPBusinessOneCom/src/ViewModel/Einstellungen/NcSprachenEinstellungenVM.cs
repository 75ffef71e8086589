/*
 * Backs the screen that assigns languages to the platform currently chosen in the parent settings
 * model's static data. A selected platform-language row is mapped to the matching entry of the
 * full language list, which the view edits. Saving inserts a new platform-language row after
 * several checks, and deleting removes a row by language code and platform code. Both reload the
 * platform's languages and clear the selection, which resets the edited language to the first
 * available one.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using System;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcSprachenEinstellungenVM : NcBaseVM
    {
        #region Member
        private NcEinstellungenVM mEinstellungenVM;
        /// <summary>
        /// Row selected in the current platform's language list; null means a new assignment is
        /// being prepared.
        /// </summary>
        private NcSprache mSelektiertePlattformSprache;
        /// <summary>
        /// Entry of the full language list being edited; it is null only when that list is empty.
        /// </summary>
        private NcSprache mSprachenSprache;
        #endregion Member

        #region Properties
        /// <summary>
        /// Looks up the selected row's SysLangCode in StatischeDatenVM.Sprachen. With no selection
        /// or no match it falls back to the first language. Example: selecting a row with
        /// SysLangCode 9 picks the Sprachen entry with code 9 if one exists, otherwise the first
        /// entry.
        /// </summary>
        public NcSprache SelektiertePlattformSprache { get { return mSelektiertePlattformSprache; } set { SetField(ref mSelektiertePlattformSprache, value); if (mSelektiertePlattformSprache != null) SprachenSprache = mEinstellungenVM.StatischeDatenVM.Sprachen.FirstOrDefault(p => p.SysLangCode == mSelektiertePlattformSprache.SysLangCode); else SprachenSprache = null; if (SprachenSprache == null) SprachenSprache = mEinstellungenVM.StatischeDatenVM.Sprachen.FirstOrDefault(); (SpracheLoeschenCommand as NcCommand).OnCanExecuteChanged(); } }
        public NcSprache SprachenSprache { get { return mSprachenSprache; } set => SetField(ref mSprachenSprache, value); }

        #endregion Properties

        #region Commands
        public ICommand SpracheSpeichernCommand { get; protected set; }
        public ICommand SpracheAbbrechenCommand { get; protected set; }
        public ICommand SpracheNeuCommand { get; protected set; }
        public ICommand SpracheLoeschenCommand { get; protected set; }
        #endregion Commands

        #region Constructors
        public NcSprachenEinstellungenVM(NcEinstellungenVM pEinstellungenVM) : base()
        {
            mEinstellungenVM = pEinstellungenVM;
            CommandsErstellen();
            // Runs the setter once so SprachenSprache starts at the first language and Delete
            // starts disabled.
            SelektiertePlattformSprache = null;
        }

        #endregion Constructors

        #region Functions

        /// <summary>
        /// Checks in order: a language is chosen, a platform with a Code is chosen, a non-standard
        /// platform only gets languages the standard platform already has, and the language is not
        /// yet assigned.
        /// </summary>
        internal void SpracheSpeichern()
        {
            if (SprachenSprache == null)
            {
                ShowNotification("Es muss eine Sprache ausgewählts sein!");
                return;
            }

            if (mEinstellungenVM.StatischeDatenVM.Plattform == null || String.IsNullOrEmpty(mEinstellungenVM.StatischeDatenVM.Plattform.Code))
            {
                ShowNotification("Es muss eine Plattform ausgewählt sein!");
                return;
            }

            if (mEinstellungenVM.StatischeDatenVM.Plattform.Code != mEinstellungenVM.StatischeDatenVM.StandardPlattform.Code)
            {
                // Example: adding a language to platform "2" requires that
                // StandardPlattformSprachen contain its SysLangCode; the standard platform itself
                // skips this test.
                bool tmpInStandardPlattformVorhanden = false;
                foreach (var tmpStandardPlattformenSprache in mEinstellungenVM.StatischeDatenVM.StandardPlattformSprachen)
                {
                    if (tmpStandardPlattformenSprache.SysLangCode == SprachenSprache.SysLangCode)
                        tmpInStandardPlattformVorhanden = true;
                }
                if (tmpInStandardPlattformVorhanden == false)
                {
                    ShowNotification("Bitte diese Sprache zuerst in der Standardplattform hinzufügen!");
                    return;
                }
            }
            // The duplicate test uses the loaded PlattformSprachen of the current platform and
            // matches on SysLangCode only.
            if (mEinstellungenVM.StatischeDatenVM.PlattformSprachen.FirstOrDefault(e => e.SysLangCode == SprachenSprache.SysLangCode) != null)
            {
                ShowNotification("Die Kombination der Plattform mit der gewählten Sprache existiert bereits!");
                return;
            }

            NcDbNCLANGUAGE tmpNcDbNewLanguage = new NcDbNCLANGUAGE(new NcBusinessOneInterfaceItemModel());

            // A row is written only when nothing is selected; with a selection the method just
            // reloads and clears.
            if (SelektiertePlattformSprache == null)
            {
                NcDoNCLANGUAGE tmpNcLanguage = new NcDoNCLANGUAGE();
                tmpNcLanguage.UPlatformCode = mEinstellungenVM.StatischeDatenVM.Plattform.Code;
                tmpNcLanguage.USysLangCode = Convert.ToInt32(SprachenSprache.SysLangCode);
                tmpNcDbNewLanguage.SaveSingle(tmpNcLanguage);
            }
            mEinstellungenVM.StatischeDatenVM.PlattformSprachenLaden();

            SelektiertePlattformSprache = null;
        }

        internal void SpracheLoeschen()
        {
            if (SelektiertePlattformSprache == null)
                return;

            NcDbNCLANGUAGE tmpNcDBSpracheLoeschen = new NcDbNCLANGUAGE(new NcBusinessOneInterfaceItemModel());
            // Rows are removed by the selected row's SysLangCode together with the Code of the
            // platform currently chosen in the static data.
            tmpNcDBSpracheLoeschen.Delete(SelektiertePlattformSprache.SysLangCode, mEinstellungenVM.StatischeDatenVM.Plattform.Code);
            mEinstellungenVM.StatischeDatenVM.PlattformSprachenLaden();

            SelektiertePlattformSprache = null;
        }

        /// <summary>
        /// Erstellen der Commands
        /// </summary>
        private void CommandsErstellen()
        {
            // New and Cancel only clear the selection; Delete is enabled only while a row is
            // selected, refreshed by the selection setter.
            SpracheSpeichernCommand = new NcCommand((parameter) =>
            {
                SpracheSpeichern();
            });
            SpracheNeuCommand = new NcCommand((parameter) =>
            {
                SelektiertePlattformSprache = null;
            });
            SpracheAbbrechenCommand = new NcCommand((parameter) =>
            {
                SelektiertePlattformSprache = null;
            });
            SpracheLoeschenCommand = new NcCommand((parameter) =>
            {
                SpracheLoeschen();
            }, (pParameter) =>
            {
                if (SelektiertePlattformSprache == null) return false;
                return true;
            });
        }
        #endregion Functions
    }
}
