/*
 * Lets the user create, rename, translate, delete and mark as default the manufacturers, writing
 * straight to the manufacturer and manufacturer-translation tables. The selected manufacturer
 * fills the edit field HerstellerName. The five commands call the save, delete and default
 * methods, and their CanExecute checks depend on the selection and on the language held in the
 * parent's shared StatischeDatenVM. Every write ends by reloading the shared manufacturer data
 * with HerstellerLaden(true) and clearing the selection, which also empties the edit field. From
 * an empty selection, saving is only enabled in the standard language or when no language is
 * chosen; other languages only add or change translations of existing manufacturers.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Imazen.WebP;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcHerstellerEinstellungenVM : NcBaseVM
    {
        /// <summary>
        /// Parent settings view model, used only to reach the shared StatischeDatenVM.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;

        private NcDoNCMANUFACTURER mSelektierterHersteller;
        public NcDoNCMANUFACTURER SelektierterHersteller
        {
            get { return mSelektierterHersteller; }
            set 
            { 
                // After the field changes, the edit name is refilled from the manufacturer's Title
                // (or emptied for null). The commands whose CanExecute reads the selection are
                // then told to re-query; Neu and Abbrechen are left alone because their checks do
                // not look at it.
                base.SetField(ref mSelektierterHersteller, value, true);
                if (mSelektierterHersteller != null) 
                {
                    HerstellerName = mSelektierterHersteller.Title;
                }
                else
                {
                    HerstellerName = string.Empty;
                }
                (HerstellerSpeichernCommand as NcCommand).OnCanExecuteChanged();
                (HerstellerLoeschenCommand as NcCommand).OnCanExecuteChanged();
                (HerstellerStandardCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        private string mHerstellerName = string.Empty;
        public string HerstellerName
        {
            get { return mHerstellerName; }
            set { base.SetField(ref mHerstellerName, value, true);}
        }

        public ICommand HerstellerSpeichernCommand { get; protected set; }
        public ICommand HerstellerAbbrechenCommand { get; protected set; }
        public ICommand HerstellerNeuCommand { get; protected set; }
        public ICommand HerstellerLoeschenCommand { get; protected set; }
        public ICommand HerstellerStandardCommand { get; protected set; }

        public NcHerstellerEinstellungenVM(NcEinstellungenVM pEinstellungenVM)
        {
            mEinstellungenVM = pEinstellungenVM; 
            // The subscription needs StatischeDatenVM to exist already, which the parent ensures
            // by building it before its children.
            mEinstellungenVM.StatischeDatenVM.PropertyChanged += StatischeDatenVM_PropertyChanged;

            // The commands are created here because the selection setter and the language handler
            // cast them and call OnCanExecuteChanged, which would throw on null commands.
            CommandsErstellen();
        }

        private void StatischeDatenVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a language change matters. All five commands are re-evaluated and the selection
            // is cleared, so no text from the previous language stays in the edit field.
            if (e == null || e.PropertyName != "Sprache") { return; }
            (HerstellerSpeichernCommand as NcCommand).OnCanExecuteChanged();
            (HerstellerAbbrechenCommand as NcCommand).OnCanExecuteChanged();
            (HerstellerNeuCommand as NcCommand).OnCanExecuteChanged();
            (HerstellerLoeschenCommand as NcCommand).OnCanExecuteChanged();
            (HerstellerStandardCommand as NcCommand).OnCanExecuteChanged();
            SelektierterHersteller = null;
        }

        internal void HerstellerSpeichern()
        {
            if (mEinstellungenVM.StatischeDatenVM.Sprache == null)
            {
                base.ShowNotification("Es wurde keine Sprache ausgewählt!");
                return;
            }
            if (string.IsNullOrEmpty(HerstellerName))
            {
                base.ShowNotification("Der Name des Herstellers muss gefüllt sein!");
                return;
            }

            // Rejects a name that another manufacturer already uses. An entry counts when its
            // title equals HerstellerName exactly and it belongs to a different manufacturer code,
            // or when no stored manufacturer is selected. Example: renaming code M1 to "Acme" is
            // refused if M2 has a translation titled "Acme", but allowed if only M1 has one.
            NcDoNCMANUFACTURERTRAN gleicheUebersetzung = mEinstellungenVM.StatischeDatenVM.HerstellerUebersetzungen.FirstOrDefault(e => (SelektierterHersteller == null || string.IsNullOrEmpty(SelektierterHersteller.Code) || e.UManufacturerCode != SelektierterHersteller.Code) && e.UTitle == HerstellerName);
            if (gleicheUebersetzung != null)
            {
                base.ShowNotification("Ein Hersteller mit dem gleichen Namen existiert bereits!");
                return;
            }

            NcBusinessOneInterfaceItemModel model = new NcBusinessOneInterfaceItemModel();
            var herstellerDB = new NcDbNCMANUFACTURER(model);
            var herstellerUebersetzungDB = new NcDbNCMANUFACTURERTRAN(model);

            var artikelHersteller = SelektierterHersteller;
            // No selection, or a selection without a Code, means a new manufacturer row is
            // inserted first. Its generated code is also used as its Name, so the translation
            // below has a code to point at.
            if(artikelHersteller == null || string.IsNullOrEmpty(artikelHersteller.Code))
            {
                artikelHersteller = new NcDoNCMANUFACTURER(); //zwingend neue klasse, ansonsten wir der artikel auf den immernoch aktiven global variable geändert!!!
                artikelHersteller.Code = NcTableCodeGenerator.NewCode("NCMANUFACTURER");
                artikelHersteller.Name = artikelHersteller.Code;
                herstellerDB.Insert(artikelHersteller);
            }

            var uebersetzung = artikelHersteller.Uebersetzung;
            
            // In the standard language the standard translation is edited; otherwise the
            // translation for the current language is used.
            if (mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                uebersetzung = artikelHersteller.StandardUebersetzung;
            }
            // A translation with a Code already exists in the table, so only its title is updated.
            // Otherwise a row is inserted carrying the manufacturer code and the language's
            // SysLangCode converted to an integer.
            if (uebersetzung != null && !string.IsNullOrEmpty(uebersetzung.Code))
            {
                uebersetzung.UTitle = HerstellerName;
                herstellerUebersetzungDB.Update(uebersetzung);
            }
            else
            {
                if (uebersetzung == null)
                {
                    uebersetzung = new NcDoNCMANUFACTURERTRAN();
                }
                // The translation code is drawn under its own key, as NcDbNCMANUFACTURERTRAN does.
                uebersetzung.Code = NcTableCodeGenerator.NewCode("NCMANUFACTURERTRAN");
                uebersetzung.Name = uebersetzung.Code;
                uebersetzung.UManufacturerCode = artikelHersteller.Code;
                uebersetzung.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
                uebersetzung.UTitle = HerstellerName;
                herstellerUebersetzungDB.Insert(uebersetzung);
            }

            // Reloading before clearing the selection lets the lists show the stored state;
            // clearing then empties the edit field and refreshes the commands.
            mEinstellungenVM.StatischeDatenVM.HerstellerLaden(true);
            SelektierterHersteller = null;
        }

        internal void HerstellerLoeschen()
        {
            if (SelektierterHersteller == null) { return; }

            NiSQLAnbieter sql = new NcBusinessOneInterfaceItemModel();

            // In the standard language the whole manufacturer is removed; in any other language
            // only that language's translation is deleted and the manufacturer stays.
            if (mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                NcDbNCITEM itemDB = new NcDbNCITEM(sql);
                var anz = itemDB.AnzahlHerstellerVerwendet(SelektierterHersteller.Code);
                // Deletion is refused while items still reference the manufacturer code. For
                // example, a count of 3 shows the message with 3 and changes nothing.
                if (anz > 0)
                {
                    base.ShowNotification(string.Format("Der Hersteller wird noch {0}-mal in Artikeln verwendet. Entfernen Sie erst den Hersteller aus den Artikeln um diese löschen zu können.", anz));
                    return;
                }
                NcDbNCMANUFACTURERTRAN herstellerUebersetzungenDB = new NcDbNCMANUFACTURERTRAN(sql);
                // All translations are deleted before the manufacturer row, so none remain
                // pointing at a removed code.
                herstellerUebersetzungenDB.DeleteAllFromManufacturer(SelektierterHersteller);
                NcDbNCMANUFACTURER herstellerDB = new NcDbNCMANUFACTURER(sql);
                herstellerDB.Delete(SelektierterHersteller);
            }
            else if (SelektierterHersteller.Uebersetzung != null)
            {
                NcDbNCMANUFACTURERTRAN herstellerUebersetzungenDB = new NcDbNCMANUFACTURERTRAN(sql);
                herstellerUebersetzungenDB.Delete(SelektierterHersteller.Uebersetzung);
            }

            mEinstellungenVM.StatischeDatenVM.HerstellerLaden(true);
            SelektierterHersteller = null;
        }

        internal void HerstellerStandardSetzen()
        {
            if (SelektierterHersteller == null) { return; }
            NcBusinessOneInterfaceItemModel sql = new NcBusinessOneInterfaceItemModel();
            NcDbNCCOMMONSETTINGS settingsDB = new NcDbNCCOMMONSETTINGS(sql);
            // Works as a toggle on the single setting DefaultManufacturerCode. If the setting is
            // empty, the selected code is stored; otherwise it is deleted and stored again only if
            // it held a different code. Example: with the setting at M1, selecting M1 leaves no
            // default, while selecting M2 makes M2 the default.
            var settings = settingsDB.GetSettingsValue("DefaultManufacturerCode");
            if (string.IsNullOrEmpty(settings))
            {
                settingsDB.SaveSetting("DefaultManufacturerCode", SelektierterHersteller.Code);
            }
            else
            {
                settingsDB.DeleteSetting("DefaultManufacturerCode");
                if (settings != SelektierterHersteller.Code)
                {
                    settingsDB.SaveSetting("DefaultManufacturerCode", SelektierterHersteller.Code);
                }
            }
            mEinstellungenVM.StatischeDatenVM.HerstellerLaden(true);
            SelektierterHersteller = null;
        }
        private void CommandsErstellen()
        {
            HerstellerSpeichernCommand = new NcCommand((parameter) =>
            {
                this.HerstellerSpeichern();
            }, (pParameter) =>
            {
                // With nothing selected, saving is blocked only when a non-standard language is
                // chosen, because saving without a selection creates a new manufacturer. With no
                // language chosen the command stays enabled, and HerstellerSpeichern shows the
                // notice.
                if (SelektierterHersteller == null && mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; }
                return true;
            }
            );
            
            HerstellerNeuCommand = new NcCommand((parameter) =>
            {
                SelektierterHersteller = null;
            }, (pParameter) =>
            {
                // Starting a new manufacturer is only offered when the language is the standard
                // one or none is chosen.
                if (mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; }
                return true;
            }
            );

            HerstellerAbbrechenCommand = new NcCommand((parameter) =>
            {
                // No CanExecute predicate is passed for cancelling; it only clears the selection.
                SelektierterHersteller = null;
            });

            HerstellerLoeschenCommand = new NcCommand((parameter) =>
            {
                this.HerstellerLoeschen();
            }, (pParameter) =>
            {
                if (SelektierterHersteller == null) { return false; }
                return true;
            }
            );

            HerstellerStandardCommand = new NcCommand((parameter) =>
            {
                this.HerstellerStandardSetzen();
            }, (pParameter) =>
            {
                if (SelektierterHersteller == null) { return false; }
                return true;
            }
            );
            
        }
    }
}
