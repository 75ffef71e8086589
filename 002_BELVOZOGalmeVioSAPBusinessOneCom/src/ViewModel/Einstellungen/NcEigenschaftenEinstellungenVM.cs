/*
 * Backs the settings page for properties and, for properties of type "C", their ordered values,
 * each named per language through translation rows. Data comes from the cached lists and the
 * current and standard language of the parent's StatischeDatenVM. Changes go through the NcDb*
 * table classes on a new NcBusinessOneInterfaceItemModel, and that cache is then reloaded. Setting
 * SelektierteEigenschaft fills the edit fields and rebuilds the value list, and setting
 * SelektierterEigenschaftsWert fills the value fields. Setting either to null readies the form for
 * a new entry. Deleting in the standard language removes the rows; in any other language only that
 * language's translation is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Data;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;


namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// Einstellungen VM für Eigenschaften
    /// </summary>
    public class NcEigenschaftenEinstellungenVM : NcBaseVM
    {
        #region Declarations

        /// <summary>
        /// Parent settings view model. Its StatischeDatenVM supplies the cached properties, values,
        /// translations, type list and the current and standard language that the methods here read
        /// and reload.
        /// </summary>
        private NcEinstellungenVM mEinstellungenVM;
        private NcDoNCPROPERTY mSelektierteEigenschaft;
        private string mEigenschaftenName = string.Empty;
        /// <summary>
        /// Type chosen in the editor. It is written to the database only when a new property is
        /// created, so for an existing property it is only validated and shown.
        /// </summary>
        private NcEigenschaftenTyp mEigenschaftenTyp;
        private string mEigenschaftsWertName = string.Empty;
        private string mEigenschaftsWertKuerzel = string.Empty;
        private NcDoNCPROPERTYVALUE mSelektierterEigenschaftsWert;
        /// <summary>
        /// Values of the selected property shown in the list, sorted by UOrder. The collection is
        /// created lazily and afterwards refilled in place, so views bound to it keep the same
        /// instance.
        /// </summary>
        private NcObservableCollection<NcDoNCPROPERTYVALUE> mEigenschaftsWerte;
        #endregion

        #region Properties + Events

        /// <summary>
        /// Gibt die selektierte Eigenschaft zurück oder setzt diese.
        /// </summary>
        public NcDoNCPROPERTY SelektierteEigenschaft
        {
            get { return mSelektierteEigenschaft; }
            set
            {
                SetField(ref this.mSelektierteEigenschaft, value, true);

                // A selected property fills the name and looks up its type by matching UValueType
                // against Kuerzel. If no entry in EigenschaftenTypen matches, the type becomes
                // null and saving is refused until a type is chosen.
                if(mSelektierteEigenschaft != null)
                {
                    EigenschaftenName = mSelektierteEigenschaft.Title;
                    EigenschaftenTyp = mEinstellungenVM.StatischeDatenVM.EigenschaftenTypen.FirstOrDefault(e => e.Kuerzel == mSelektierteEigenschaft.UValueType);
                }
                else
                {
                    EigenschaftenName = string.Empty;
                    // Clearing the selection keeps the type chosen last, so after saving or
                    // cancelling the type field stays as it was. The "S" entry is picked as a
                    // default only while no type is set yet.
                    if(EigenschaftenTyp == null)
                    {
                        EigenschaftenTyp = mEinstellungenVM.StatischeDatenVM.EigenschaftenTypen.FirstOrDefault(e => e.Kuerzel == "S");
                    }
                }
                // Rebuilds the value list for the new selection. This also resets the selected
                // value: a previously selected value stays selected only if its Code is found
                // again in the new list.
                EigenschaftsWerteLaden();

                (this.EigenschaftSpeichernCommand as NcCommand).OnCanExecuteChanged();
                (this.EigenschaftLoeschenCommand as NcCommand).OnCanExecuteChanged();
                (this.EigenschaftAttributeTypeWechselnCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gibt den selektierten Eigenschaftswert zurück oder setzt diesen.
        /// </summary>
        public NcDoNCPROPERTYVALUE SelektierterEigenschaftsWert
        {
            get { return mSelektierterEigenschaftsWert; }
            set
            {
                SetField(ref this.mSelektierterEigenschaftsWert, value, true);

                // The value fields mirror the selection. Clearing it empties both the name and the
                // short name, so the form can take a new value.
                if(mSelektierterEigenschaftsWert != null)
                {
                    EigenschaftsWertName = mSelektierterEigenschaftsWert.Title;
                    EigenschaftsWertKuerzel = mSelektierterEigenschaftsWert.ShortName;
                }
                else
                {
                    EigenschaftsWertName = string.Empty;
                    EigenschaftsWertKuerzel = string.Empty;
                }

                (this.EigenschaftsWertSpeichernCommand as NcCommand).OnCanExecuteChanged();
                (this.EigenschaftsWertLoeschenCommand as NcCommand).OnCanExecuteChanged();
                (this.EigenschaftsWertReihenfolgeVeringernCommand as NcCommand).OnCanExecuteChanged();
                (this.EigenschaftsWertReihenfolgeErhoehenCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gibt den Eigenschafts-Namen zurück oder setzt diesen.
        /// </summary>
        public string EigenschaftenName { get { return this.mEigenschaftenName; } set { this.SetField(ref this.mEigenschaftenName, value, true); } }

        /// <summary>
        /// Gibt den Eigenschaftstyp zurück oder setzt diesen.
        /// </summary>
        public NcEigenschaftenTyp EigenschaftenTyp { get { return mEigenschaftenTyp; } set { SetField(ref this.mEigenschaftenTyp, value, true); } }

        /// <summary>
        /// Gibt den Eigenschaftswert-Namen zurück oder setzt diesen.
        /// </summary>
        public string EigenschaftsWertName { get { return this.mEigenschaftsWertName; } set { this.SetField(ref this.mEigenschaftsWertName, value, true); } }

        /// <summary>
        /// Gibt den Eigenschaftswert-Kürzel zurück oder setzt diesen.
        /// </summary>
        public string EigenschaftsWertKuerzel  { get { return this.mEigenschaftsWertKuerzel; } set { this.SetField(ref this.mEigenschaftsWertKuerzel, value, true); } }

        /// <summary>
        /// Gibt die aktuell angezeigten Eigenschaftswerte zurück.
        /// </summary>
        public NcObservableCollection<NcDoNCPROPERTYVALUE> EigenschaftsWerte
        {
            // Built on first read. EigenschaftsWerteLaden leaves mEigenschaftsWerte non-null on
            // both of its paths, so this getter does not return null.
            get
            {
                if(mEigenschaftsWerte == null)
                {
                    EigenschaftsWerteLaden();
                }
                return mEigenschaftsWerte;
            }
        }

        /// <summary>
        /// Die Haupt-View-Model
        /// </summary>
        public NcEinstellungenVM EinstellungenVM { get { return mEinstellungenVM; } }

        /// <summary>
        /// Command um die Eigenschaft zu speichern.
        /// </summary>
        public ICommand EigenschaftSpeichernCommand { get; protected set; }

        /// <summary>
        /// Command um den Speicherzustand zu beenden.
        /// </summary>
        public ICommand EigenschaftAbbrechenCommand { get; protected set; }

        /// <summary>
        /// Command um eine neue Eigenschaft anzulegen.
        /// </summary>
        public ICommand EigenschaftNeuCommand { get; protected set; }

        /// <summary>
        /// Command um eine Eigenschaft zu löschen.
        /// </summary>
        public ICommand EigenschaftLoeschenCommand { get; protected set; }

        /// <summary>
        /// Command um die Eigenschaft zwischen einem festen Wert und einem Freitext umzuwandeln.
        /// </summary>
        public ICommand EigenschaftAttributeTypeWechselnCommand { get; protected set; }

        /// <summary>
        /// Command um den Eigenschaftswert zu speichern.
        /// </summary>
        public ICommand EigenschaftsWertSpeichernCommand { get; protected set; }

        /// <summary>
        /// Command um den Speicherzustand vom Eigenschaftswert zu beenden.
        /// </summary>
        public ICommand EigenschaftsWertAbbrechenCommand { get; protected set; }

        /// <summary>
        /// Command um einen neuen Eigenschaftswert anzulegen.
        /// </summary>
        public ICommand EigenschaftsWertNeuCommand { get; protected set; }

        /// <summary>
        /// Command um einen Eigenschaftswert zu löschen.
        /// </summary>
        public ICommand EigenschaftsWertLoeschenCommand { get; protected set; }

        /// <summary>
        /// Command um einen Eigenschaftswert im Verlauf der Liste zurückzusetzen
        /// </summary>
        public ICommand EigenschaftsWertReihenfolgeVeringernCommand { get; protected set; }

        /// <summary>
        /// Command um einen Eigenschaftswert im Verlauf der Liste vorzuführen.
        /// </summary>
        public ICommand EigenschaftsWertReihenfolgeErhoehenCommand { get; protected set; }

        #endregion

        #region c'tor
        /// <summary>
        /// Initialisiert die Klasse NcEigenschaftenEinstellungenVM.
        /// </summary>
        /// <param name="pEinstellungenVM"></param>
        public NcEigenschaftenEinstellungenVM(NcEinstellungenVM pEinstellungenVM) : base(null)
        {
            this.mEinstellungenVM = pEinstellungenVM;

            // The commands must exist before the SelektierteEigenschaft assignment below. Its
            // setter casts each command to NcCommand and calls OnCanExecuteChanged, which would
            // throw on a null command.
            this.CommandsErstellen();
            // Any add or remove reported by the shared value cache rebuilds the displayed list.
            this.mEinstellungenVM.StatischeDatenVM.EigenschaftsWerte.CollectionChangedEvent += EigenschaftsWerte_CollectionChangedEvent;
            // Of the shared data, only a change of the language matters to this view (see the
            // handler below).
            this.mEinstellungenVM.StatischeDatenVM.PropertyChanged += StatischeDatenVM_PropertyChanged;
            // Runs the setter once so a new property starts with the type "S" the combo shows.
            this.SelektierteEigenschaft = null;
        }

        /// <summary>
        /// The added and removed items are not used. The whole list is rebuilt from the cache,
        /// filtered by the selected property's Code.
        /// </summary>
        void EigenschaftsWerte_CollectionChangedEvent(List<NcDoNCPROPERTYVALUE> pAddedItems, List<NcDoNCPROPERTYVALUE> pRemovedItems)
        {
            this.EigenschaftsWerteLaden();
        }

        void StatischeDatenVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored, and a null event argument is treated the same
            // way. Every command depends on the current language, so all of them are refreshed on
            // a language change.
            if(e == null || e.PropertyName != "Sprache")
            {
                return;
            }

            (this.EigenschaftSpeichernCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftAbbrechenCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftNeuCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftLoeschenCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftAttributeTypeWechselnCommand as NcCommand).OnCanExecuteChanged();

            (this.EigenschaftsWertSpeichernCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertAbbrechenCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertNeuCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertLoeschenCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertReihenfolgeVeringernCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertReihenfolgeErhoehenCommand as NcCommand).OnCanExecuteChanged();

            // Names shown and saved depend on the language, so the selection is cleared and the
            // form starts fresh in the new language.
            this.SelektierteEigenschaft = null;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Speichert die Eigenschaft
        /// </summary>
        internal void EigenschaftSpeichern()
        {
            // Checks run in this order: language, name, type, then name clash. Each failure shows
            // a message and writes nothing.
            if(mEinstellungenVM.StatischeDatenVM.Sprache == null)
            {
                ShowNotification("Es wurde keine Sprache ausgewählt!");
                return;
            }

            if(string.IsNullOrEmpty(EigenschaftenName))
            {
                ShowNotification("Der Name der Eigenschaft muss gefüllt sein!");
                return;
            }

            if(EigenschaftenTyp == null)
            {
                ShowNotification("Der Typ der Eigenschaft muss gefüllt sein!");
                return;
            }

            // Any translation in EigenschaftenUebersetzungen whose title equals the entered name
            // blocks saving, unless it belongs to the property being edited. The comparison is
            // exact and case-sensitive. When no saved property is selected, every translation
            // counts: for example, "Farbe" is refused if any translation already has that title.
            if(mEinstellungenVM.StatischeDatenVM.EigenschaftenUebersetzungen.FirstOrDefault(e => (SelektierteEigenschaft == null || string.IsNullOrEmpty(SelektierteEigenschaft.Code) || e.UPropertyCode != SelektierteEigenschaft.Code) && e.UTitle == EigenschaftenName) != null)
            {
                ShowNotification("Eine Eigenschaft mit dem gleichen Namen existiert bereits!");
                return;
            }

            // Both table objects below share this one interface instance.
            NcBusinessOneInterfaceItemModel lBOInterface = new NcBusinessOneInterfaceItemModel();

            NcDbNCPROPERTY lDbProperty = new NcDbNCPROPERTY(lBOInterface);
            NcDbNCPROPERTYTRAN lDbPropertyTran = new NcDbNCPROPERTYTRAN(lBOInterface);

            NcDoNCPROPERTY lEigenschaft = SelektierteEigenschaft;
            // A selection without a Code counts as new, so a property row is created with the
            // editor's type. It is saved before the translation because the translation below is
            // linked to it through lEigenschaft.Code.
            if(lEigenschaft == null || string.IsNullOrEmpty(lEigenschaft.Code))
            {
                lEigenschaft = new NcDoNCPROPERTY();
                lEigenschaft.UValueType = EigenschaftenTyp.Kuerzel;

                lDbProperty.Save(lEigenschaft);
            }

            NcDoNCPROPERTYTRAN lUebersetzung = lEigenschaft.Uebersetzung;
            // In the standard language, the standard translation is edited instead of the one for
            // the current language.
            if(mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                lUebersetzung = lEigenschaft.StandardUebersetzung;
            }

            // A translation that already has a Code exists, so only its title is updated.
            // Otherwise a new row is inserted with a generated Code, which also serves as Name.
            // The new row is linked to the property and to the current language's SysLangCode.
            if(lUebersetzung != null && !string.IsNullOrEmpty(lUebersetzung.Code))
            {
                lUebersetzung.UTitle = EigenschaftenName;
                lDbPropertyTran.Update(lUebersetzung);
            }
            else
            {
                if(lUebersetzung == null)
                {
                    lUebersetzung = new NcDoNCPROPERTYTRAN();
                }

                lUebersetzung.Code = NcTableCodeGenerator.NewCode("NCPROPERTYTRAN");
                lUebersetzung.Name = lUebersetzung.Code;

                lUebersetzung.UPropertyCode = lEigenschaft.Code;
                lUebersetzung.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);
                lUebersetzung.UTitle = EigenschaftenName;

                lDbPropertyTran.Insert(lUebersetzung);
            }

            // The cache is reloaded first. The selection is then cleared, so the form and the list
            // show the saved state.
            mEinstellungenVM.StatischeDatenVM.EigenschaftenLaden(true);
            this.SelektierteEigenschaft = null;
        }

        /// <summary>
        /// Löscht die Eigenschaft
        /// </summary>
        internal void EigenschaftLoeschen()
        {
            // With nothing selected there is nothing to delete; the command's CanExecute also
            // requires a selection.
            if(SelektierteEigenschaft == null)
            {
                return;
            }

            NiSQLAnbieter lBOInterface = new NcBusinessOneInterfaceItemModel();

            // In the standard language the property is removed completely, after two checks: no
            // values may be left and no item may still use it. In any other language only that
            // language's translation is deleted.
            if(mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                List<NcDoNCPROPERTYVALUE> lEigenschaftsWerte = mEinstellungenVM.StatischeDatenVM.EigenschaftsWerte.Where(e => e.UPropertyCode == SelektierteEigenschaft.Code).ToList();
                if(lEigenschaftsWerte != null && lEigenschaftsWerte.Count > 0)
                {
                    ShowNotification("Es ist noch mindestens ein Eigenschaftswert vorhanden. Löschen Sie erst alle Eigenschaftswerte um die Eigenschaft löschen zu können.");
                    return;
                }

                NcDbNCITEMPROPERTY lDbItemProperty = new NcDbNCITEMPROPERTY(lBOInterface);

                IList<NcDoNCITEMPLATFORM> lAnzahlEigenschaftVerwendung = lDbItemProperty.AnzahlEigeschaftVerwendet(SelektierteEigenschaft.Code);
                if(lAnzahlEigenschaftVerwendung.Count > 0)
                {
                    // The message gives the total number of uses and at most ten item codes,
                    // sorted ascending, one per line. For example, with 14 uses it shows "14" and
                    // the first ten codes.
                    List<NcDoNCITEMPLATFORM> lArtikel = lAnzahlEigenschaftVerwendung.OrderBy(i => i.UItemCode).Take(10).ToList(); // Zeigt die ersten 10 Artikel an
                    if(lArtikel != null && lArtikel.Count > 0)
                    {
                        ShowNotification(String.Format("Die Eigenschaft wird noch {0}-mal in Artikeln verwendet. Entfernen Sie erst die Eigenschaft aus den Artikeln, um die Eigenschaft löschen zu können. In folgenden Artikeln (max. 10) wird die Eigenschaft noch verwendet{1}{1}{2}{1}", lAnzahlEigenschaftVerwendung.Count, Environment.NewLine, string.Join(Environment.NewLine, lArtikel.Select(k => k.UItemCode))));
                    }

                    // Any use blocks the deletion, even when no item codes could be listed.
                    return;
                }

                // Translations are deleted before the property row they refer to.
                NcDbNCPROPERTYTRAN lDbPropertyTran = new NcDbNCPROPERTYTRAN(lBOInterface);
                lDbPropertyTran.DeleteAllFromProperty(SelektierteEigenschaft);

                NcDbNCPROPERTY lDbProperty = new NcDbNCPROPERTY(lBOInterface);
                lDbProperty.Delete(SelektierteEigenschaft);
            }
            else
            {
                NcDbNCPROPERTYTRAN lDbPropertyTran = new NcDbNCPROPERTYTRAN(lBOInterface);
                // Only Uebersetzung, the current language's translation, is removed; the property
                // row and its other translations stay.
                lDbPropertyTran.Delete(SelektierteEigenschaft.Uebersetzung);
            }

            mEinstellungenVM.StatischeDatenVM.EigenschaftenLaden(true);
            this.SelektierteEigenschaft = null;
        }

        /// <summary>
        /// Laden der Eigenschaftswerte, basierend auf der Eigenschaft.
        /// </summary>
        public void EigenschaftsWerteLaden()
        {
            // Only properties of type "C" have a value list. For any other type, or with no
            // selection, the list is emptied and the selected value cleared.
            if(SelektierteEigenschaft == null || SelektierteEigenschaft.UValueType != "C")
            {
                this.SelektierterEigenschaftsWert = null;

                if(mEigenschaftsWerte == null)
                {
                    mEigenschaftsWerte = new NcObservableCollection<NcDoNCPROPERTYVALUE>();
                }
                else
                {
                    mEigenschaftsWerte.Clear();
                }

                return;
            }

            // Updating is set while the selection is reset and the list is replaced;
            // EigenschaftsWerteSortieren turns it off again, so the selection is restored with
            // Updating off.
            this.Updating = true;
            // The selected value is remembered by Code, because the list is refilled with objects
            // from the cache and the old reference may no longer be in it.
            string tmpSelektierterPropertyValueCode = null;
            if(this.SelektierterEigenschaftsWert != null)
            {
                tmpSelektierterPropertyValueCode = this.SelektierterEigenschaftsWert.Code;
            }
            // Cleared before the list is refilled. The setter also empties the value fields and
            // refreshes the value commands.
            this.SelektierterEigenschaftsWert = null;
            
            // Values belong to a property through UPropertyCode.
            List<NcDoNCPROPERTYVALUE> tmpEigenschaftsWerte = mEinstellungenVM.StatischeDatenVM.EigenschaftsWerte.Where(e => e.UPropertyCode == SelektierteEigenschaft.Code).ToList();
            // Shown in the order of UOrder, which the up/down buttons change.
            EigenschaftsWerteSortieren(tmpEigenschaftsWerte);

            if(tmpSelektierterPropertyValueCode != null)
            {                
                // If the remembered value is not in the new list, the selection stays null.
                this.SelektierterEigenschaftsWert = mEigenschaftsWerte.FirstOrDefault(p => p.Code == tmpSelektierterPropertyValueCode);
            }

            this.Updating = false;
        }

        #endregion

        #region Eigenschaftswert

        /// <summary>
        /// Speichert den Eigenschaftswert
        /// </summary>
        internal void EigenschaftsWertSpeichern()
        {
            // Checks run in this order: language, saved property, name, short name, then clash.
            // Each failure shows a message and writes nothing.
            if(mEinstellungenVM.StatischeDatenVM.Sprache == null)
            {
                ShowNotification("Es wurde keine Sprache ausgewählt!");
                return;
            }

            if(SelektierteEigenschaft == null || string.IsNullOrEmpty(SelektierteEigenschaft.Code))
            {
                ShowNotification("Es wurde keine Eigenschaft ausgewählt!");
                return;
            }

            if(string.IsNullOrEmpty(EigenschaftsWertName))
            {
                ShowNotification("Der Name des Eigenschaftswert muss gefüllt sein!");
                return;
            }

            if(string.IsNullOrEmpty(EigenschaftsWertKuerzel))
            {
                ShowNotification("Das Kürzel des Eigenschaftswert muss gefüllt sein!");
                return;
            }

            // Codes of all values of the selected property. They limit the clash check below to
            // that property.
            List<string> tmpEigenschaftsWerteCodes = mEinstellungenVM.StatischeDatenVM.EigenschaftsWerte.Where(e => e.UPropertyCode == SelektierteEigenschaft.Code).Select(p => p.Code).ToList();
            // A clash is any translation of another value of the same property whose title equals
            // the entered name or whose short name equals the entered short name. The same name
            // under a different property is allowed, and the value being edited is excluded.
            if(mEinstellungenVM.StatischeDatenVM.EigenschaftsWerteUebersetzungen.FirstOrDefault(e => (SelektierterEigenschaftsWert == null || string.IsNullOrEmpty(SelektierterEigenschaftsWert.Code) || e.UPropertyValueCode != SelektierterEigenschaftsWert.Code) && (e.UTitle == EigenschaftsWertName || e.UValueShortName == EigenschaftsWertKuerzel) && tmpEigenschaftsWerteCodes.Contains(e.UPropertyValueCode)) != null)
            {
                ShowNotification("Ein Eigenschaftswert mit dem gleichen Namen existiert bereits!");    
                return;
            }

            NcBusinessOneInterfaceItemModel lBOInterface = new NcBusinessOneInterfaceItemModel();

            NcDbNCPROPERTYVALUE lDbPropertyValue = new NcDbNCPROPERTYVALUE(lBOInterface);
            NcDbNCPROPERTYVALUETRAN lDbPropertyValueTran = new NcDbNCPROPERTYVALUETRAN(lBOInterface);

            NcDoNCPROPERTYVALUE lEigenschaftswert = SelektierterEigenschaftsWert;
            // A new value gets a generated Code, also used as Name, the selected property's Code,
            // and an order one past the highest order in the displayed list.
            if(lEigenschaftswert == null || string.IsNullOrEmpty(lEigenschaftswert.Code))
            {
                lEigenschaftswert = new NcDoNCPROPERTYVALUE();

                lEigenschaftswert.Code = NcTableCodeGenerator.NewCode("NCPROPERTYVALUE");
                lEigenschaftswert.Name = lEigenschaftswert.Code;

                lEigenschaftswert.UPropertyCode = SelektierteEigenschaft.Code;
                // Max over the nullable orders skips nulls and returns null for an empty list or
                // one where every order is null. Then null + 1 stays null, and the check below
                // starts the value at 1. With orders 1, 2 and 5, the new value gets 6.
                lEigenschaftswert.UOrder = this.EigenschaftsWerte.Max(e => e.UOrder) + 1;

                if(lEigenschaftswert.UOrder == null)
                {
                    lEigenschaftswert.UOrder = 1;
                }

                lDbPropertyValue.Insert(lEigenschaftswert);
            }

            NcDoNCPROPERTYVALUETRAN lUebersetzung = lEigenschaftswert.Uebersetzung;
            // Same language rule as for properties: the standard language edits the standard
            // translation.
            if(mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                lUebersetzung = lEigenschaftswert.StandardUebersetzung;
            }

            // Unlike the property path, one Save call handles both an existing and a new
            // translation. The title, short name, value Code and language code are set in either
            // case.
            if(lUebersetzung == null)
            {
                lUebersetzung = new NcDoNCPROPERTYVALUETRAN();
            }

            lUebersetzung.UTitle = EigenschaftsWertName;
            lUebersetzung.UValueShortName = EigenschaftsWertKuerzel;

            lUebersetzung.UPropertyValueCode = lEigenschaftswert.Code;
            lUebersetzung.USysLangCode = Convert.ToInt32(mEinstellungenVM.StatischeDatenVM.Sprache.SysLangCode);

            lDbPropertyValueTran.Save(lUebersetzung);

            // The cache is reloaded, then the value fields are cleared through the selection.
            mEinstellungenVM.StatischeDatenVM.EigenschaftsWerteLaden(true);
            this.SelektierterEigenschaftsWert = null;
        }

        /// <summary>
        /// Löscht den Eigenschaftswert
        /// </summary>
        internal void EigenschaftsWertLoeschen()
        {
            if(SelektierterEigenschaftsWert == null)
            {
                return;
            }

            NiSQLAnbieter lBoInterface = new NcBusinessOneInterfaceItemModel();

            // In the standard language the value cannot be deleted while items use it. Otherwise
            // all its translations are deleted, then the value row. Unlike property deletion, no
            // item codes are listed. In any other language only that language's translation is
            // removed.
            if(mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)
            {
                NcDbNCITEMPROPERTY lDbItemProperty = new NcDbNCITEMPROPERTY(lBoInterface);
                int lAnzahlVerwendung = lDbItemProperty.AnzahlEigeschaftsWertVerwendet(SelektierterEigenschaftsWert.Code);
                if(lAnzahlVerwendung > 0)
                {
                    ShowNotification(String.Format("Der Eigenschaftswert wird noch {0}-mal in Artikeln verwendet. Entfernen Sie erst den Eigenschaftswert aus den Artikeln um diese löschen zu können.", lAnzahlVerwendung));
                    return;
                }

                NcDbNCPROPERTYVALUETRAN lDbPropertyValueTran = new NcDbNCPROPERTYVALUETRAN(lBoInterface);
                lDbPropertyValueTran.DeleteAllFromPropertyValue(SelektierterEigenschaftsWert);

                NcDbNCPROPERTYVALUE lDbPropertyValue = new NcDbNCPROPERTYVALUE(lBoInterface);
                lDbPropertyValue.Delete(SelektierterEigenschaftsWert);
            }
            else
            {
                NcDbNCPROPERTYVALUETRAN lDbPropertyValueTran = new NcDbNCPROPERTYVALUETRAN(lBoInterface);
                lDbPropertyValueTran.Delete(SelektierterEigenschaftsWert.Uebersetzung);
            }

            mEinstellungenVM.StatischeDatenVM.EigenschaftsWerteLaden(true);
            this.SelektierterEigenschaftsWert = null;
        }

        /// <summary>
        /// Erhöht die Reihenfolge um eins
        /// </summary>
        internal void EigenschaftsWertReihenfolgeErhoehen()
        {
            // Raising the order moves the value one place toward the end of the list, which is
            // sorted ascending by UOrder. The method returns without change for the last entry,
            // for no selection, or for a value not in the list.
            if(this.SelektierterEigenschaftsWert == null || !this.EigenschaftsWerte.Contains(this.SelektierterEigenschaftsWert) || this.SelektierterEigenschaftsWert == this.EigenschaftsWerte.Last())
            {
                return;
            }

            int lIndex = this.EigenschaftsWerte.IndexOf(this.SelektierterEigenschaftsWert);
            if(lIndex < 0)
            {
                return;
            }

            // Rename Order when not set
            if(ReihenfolgeInitialisieren())
            {
                // If all orders were still unset, they have just been numbered 1 to n in list
                // order, and this click ends without moving the value.
                return;
            }

            // The next entry takes the selected value's order, or 0 if it has none, and the
            // selected value gets one more. With selected 2 and next 3, next becomes 2 and
            // selected becomes 3. With selected 2 and next 7, next becomes 2 and selected becomes
            // 3.
            NcDoNCPROPERTYVALUE tmpEigenschaftsWert = this.EigenschaftsWerte[lIndex + 1];
            if(this.SelektierterEigenschaftsWert.UOrder != null)
            {
                tmpEigenschaftsWert.UOrder = this.SelektierterEigenschaftsWert.UOrder;
            }
            else
            {
                tmpEigenschaftsWert.UOrder = 0;
            }

            this.SelektierterEigenschaftsWert.UOrder = tmpEigenschaftsWert.UOrder + 1;
            
            // Both changed rows are saved and the cache is reloaded. The selection is not cleared;
            // if the list is rebuilt, EigenschaftsWerteLaden restores it by Code.
            NcDbNCPROPERTYVALUE tmpDbPropertyValue = new NcDbNCPROPERTYVALUE(new NcBusinessOneInterfaceItemModel());
            tmpDbPropertyValue.Save(this.SelektierterEigenschaftsWert);
            tmpDbPropertyValue.Save(tmpEigenschaftsWert);

            mEinstellungenVM.StatischeDatenVM.EigenschaftsWerteLaden(true);
        }

        /// <summary>
        /// Verringert die Reihenfolge um eins
        /// </summary>
        internal void EigenschaftsWertReihenfolgeVeringern()
        {
            // Lowering the order moves the value one place toward the start of the list. The first
            // entry cannot move.
            if(this.SelektierterEigenschaftsWert == null || !this.EigenschaftsWerte.Contains(this.SelektierterEigenschaftsWert) || this.SelektierterEigenschaftsWert == this.EigenschaftsWerte.First())
            {
                return;
            }

            int lIndex = this.EigenschaftsWerte.IndexOf(this.SelektierterEigenschaftsWert);
            if(lIndex < 0)
            {
                return;
            }

            // Rename Order when not set
            if(ReihenfolgeInitialisieren())
            {
                return;
            }

            // The previous entry takes the selected value's order, or 1 if it has none. The
            // selected value then gets one less, but only when that taken order is at least 1.
            // With selected 3 and previous 2, previous becomes 3 and selected becomes 2. With a
            // selected order of 0, the selected value keeps 0.
            NcDoNCPROPERTYVALUE tmpEigenschaftsWert = this.EigenschaftsWerte[lIndex - 1];
            if(this.SelektierterEigenschaftsWert.UOrder != null)
            {
                tmpEigenschaftsWert.UOrder = this.SelektierterEigenschaftsWert.UOrder;
            }
            else
            {
                tmpEigenschaftsWert.UOrder = 1;
            }

            if(tmpEigenschaftsWert.UOrder >= 1)
            {
                this.SelektierterEigenschaftsWert.UOrder = tmpEigenschaftsWert.UOrder - 1;
            }

            NcDbNCPROPERTYVALUE tmpDbPropertyValue = new NcDbNCPROPERTYVALUE(new NcBusinessOneInterfaceItemModel());
            tmpDbPropertyValue.Save(this.SelektierterEigenschaftsWert);
            tmpDbPropertyValue.Save(tmpEigenschaftsWert);

            mEinstellungenVM.StatischeDatenVM.EigenschaftsWerteLaden(true);
        }

        /// <summary>
        /// Numbers and saves the values, then returns true, only when every value in the list has
        /// no order or order 0. An empty list also returns true. For example, orders null, 0, null
        /// become 1, 2, 3 in displayed order. If any value already has an order, nothing changes
        /// and the caller swaps as usual.
        /// </summary>
        bool ReihenfolgeInitialisieren()
        {
            if(this.EigenschaftsWerte.Where(e => !e.UOrder.HasValue || e.UOrder == 0).Count() == this.EigenschaftsWerte.Count())
            {
                NcDbNCPROPERTYVALUE tmpDbPropertyValue = new NcDbNCPROPERTYVALUE(new NcBusinessOneInterfaceItemModel());

                int tmpCounter = 1;
                foreach(NcDoNCPROPERTYVALUE tmpEigenschaftsWert in this.EigenschaftsWerte)
                {
                    tmpEigenschaftsWert.UOrder = tmpCounter;
                    tmpDbPropertyValue.Save(tmpEigenschaftsWert);
                    tmpCounter++;
                }
                return true;
            }
            return false;
        }

        private void EigenschaftsWerteSortieren(List<NcDoNCPROPERTYVALUE> pEigenschaftsWerte)
        {
            this.Updating = true;

            // OrderBy on nullable orders puts values without an order first and keeps the cache
            // order among equal orders. For example, 3, null, 1 gives null, 1, 3.
            pEigenschaftsWerte = pEigenschaftsWerte.OrderBy(b => b.UOrder).ToList();

            if(this.mEigenschaftsWerte != null)
            {
                // ReplaceRange refills the existing instance instead of assigning a new one.
                this.mEigenschaftsWerte.ReplaceRange(pEigenschaftsWerte);
            }
            else
            {
                this.mEigenschaftsWerte = new NcObservableCollection<NcDoNCPROPERTYVALUE>(pEigenschaftsWerte);
            }

            (this.EigenschaftsWertReihenfolgeVeringernCommand as NcCommand).OnCanExecuteChanged();
            (this.EigenschaftsWertReihenfolgeErhoehenCommand as NcCommand).OnCanExecuteChanged();

            this.Updating = false;
        }
        #endregion

        #region Private Functions
        /// <summary>
        /// Commands erstellen
        /// </summary>
        private void CommandsErstellen()
        {
            // Eigenschaft
            EigenschaftSpeichernCommand = new NcCommand(
                                (parameter) => EigenschaftSpeichern(),
                                (pParameter) => { if(SelektierteEigenschaft == null && mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; } return true; }
                            );

            // New and Cancel only clear the selection, which empties the form. New is disabled
            // when a language other than the standard one is chosen, so properties are started
            // only in the standard language or with no language set. Save is disabled in that case
            // only while nothing is selected, so existing properties can still be given a
            // translation.
            EigenschaftNeuCommand = new NcCommand(
                                (parameter) => { this.SelektierteEigenschaft = null; },
                                (pParameter) => { if(mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; } return true; }
                            );

            EigenschaftAbbrechenCommand = new NcCommand(
                                (parameter) => { this.SelektierteEigenschaft = null; }
                            );

            // Deleting needs only a selected property; inside EigenschaftLoeschen the language
            // decides what is removed.
            EigenschaftLoeschenCommand = new NcCommand(
                                (parameter) => EigenschaftLoeschen(),
                                (pParameter) => { if(SelektierteEigenschaft == null) { return false; } return true; }
                            );

            // Eigenschaftswert
            EigenschaftsWertSpeichernCommand = new NcCommand(
                                (parameter) => EigenschaftsWertSpeichern(),
                                (pParameter) => { if(SelektierteEigenschaft != null && SelektierteEigenschaft.UValueType == "C" && mEinstellungenVM.StatischeDatenVM.Sprache != null && (SelektierterEigenschaftsWert != null || mEinstellungenVM.StatischeDatenVM.Sprache == mEinstellungenVM.StatischeDatenVM.StandardSprache)) { return true; } return false; }
                            );

            // As with properties, new values can be started only in the standard language or with
            // no language set. Saving a value needs a selected property of type "C" and a chosen
            // language. In any other language it also needs an existing selected value to
            // translate.
            EigenschaftsWertNeuCommand = new NcCommand(
                                (parameter) => { this.SelektierterEigenschaftsWert = null; },
                                (pParameter) => { if(mEinstellungenVM.StatischeDatenVM.Sprache != null && mEinstellungenVM.StatischeDatenVM.Sprache != mEinstellungenVM.StatischeDatenVM.StandardSprache) { return false; } return true; }
                            );

            EigenschaftsWertAbbrechenCommand = new NcCommand(
                                (parameter) => { this.SelektierterEigenschaftsWert = null; }
                            );

            // Deleting needs only a selected value; inside EigenschaftsWertLoeschen the language
            // decides what is removed.
            EigenschaftsWertLoeschenCommand = new NcCommand(
                                (parameter) => EigenschaftsWertLoeschen(),
                                (pParameter) => { if(SelektierterEigenschaftsWert == null) { return false; } return true; }
                            );

            // The up and down commands compare the selection with the first and last entry of the
            // displayed list, matching the guards inside the move methods.
            EigenschaftsWertReihenfolgeVeringernCommand = new NcCommand(
                                (parameter) => EigenschaftsWertReihenfolgeVeringern(),
                                (pParameter) => {
                                    if(this.SelektierterEigenschaftsWert == null || this.EigenschaftsWerte.First() == this.SelektierterEigenschaftsWert) 
                                    { return false; } 
                                    return true;
                                }
                            );

            EigenschaftsWertReihenfolgeErhoehenCommand = new NcCommand(
                                (parameter) => EigenschaftsWertReihenfolgeErhoehen(),
                                (pParameter) => {
                                    if(this.SelektierterEigenschaftsWert == null || this.EigenschaftsWerte.Last() == this.SelektierterEigenschaftsWert)
                                    { return false; } 
                                    return true; }
                            );

            // Type conversion is offered only for a selected property whose stored type has the
            // Kuerzel "s", compared after ToLower. It creates a NcEigenschaftenTypUmwandelnVM for
            // this view model and awaits the view service, which builds and shows its view.
            EigenschaftAttributeTypeWechselnCommand = new NcCommand(
                                async (parameter) => 
                                {
                                    NcEigenschaftenTypUmwandelnVM tmpEigenschaftenTypUmwandelnVM = new NcEigenschaftenTypUmwandelnVM(this);
                                    await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpEigenschaftenTypUmwandelnVM, null, true);
                                },
                                (pParameter) => { if(SelektierteEigenschaft == null || SelektierteEigenschaft.EigenschaftenTyp == null || SelektierteEigenschaft.EigenschaftenTyp.Kuerzel?.ToLower() != "s") { return false; } return true; }
                            );
        }
        #endregion
    }
}
