/*
 * Converts an item property to another value type from a dialog. The list of offered types is
 * filtered from static settings data, and choosing one enables the convert command. Converting
 * reads all item assignments of the property selected in the parent settings view model. Each
 * German text value becomes a shared selectable value with per-language translations, the item is
 * linked to that value, and the item's free text rows are deleted. The property's own type code is
 * saved afterwards, and the dialog closes on every outcome, including early exits and errors.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    /// <summary>
    /// Reads the selected property, languages and property types from the parent settings view
    /// model; the reference to that parent is set only in the constructor.
    /// </summary>
    public class NcEigenschaftenTypUmwandelnVM : NcBaseVM
    {

        #region Felder

        private NcEigenschaftenEinstellungenVM mEigenschaftenEinstellungenVM;

        /// <summary>
        /// Backing list of offered types. It is filled on the first read of EigenschaftsTypen and
        /// refilled in place afterwards, so bound views keep the same collection instance.
        /// </summary>
        private NcObservableCollection<NcEigenschaftenTyp> mEigenschaftsTypen;

        private NcEigenschaftenTyp mSelektierterEigenschaftsTyp;

        #endregion Felder

        #region Konstruktor

        public NcEigenschaftenTypUmwandelnVM(NcEigenschaftenEinstellungenVM pEigenschaftenEinstellungenVM)
            : base(null)
        {
            this.mEigenschaftenEinstellungenVM = pEigenschaftenEinstellungenVM;
            // Creates the commands during construction. The SelektierterEigenschaftsTyp setter
            // casts UmwandelnCmd, so setting the selection before this ran would fail with a null
            // reference.
            LoadData();
        }

        #endregion Konstruktor

        #region Commands

        public ICommand UmwandelnCmd { get; protected set; }

        public ICommand CancelCmd { get; protected set; }

        #endregion Commands

        #region Eigenschaften

        public NcObservableCollection<NcEigenschaftenTyp> EigenschaftsTypen
        {
            get
            {
                // The first read builds the list from static data; later reads return the same
                // instance.
                if (mEigenschaftsTypen == null)
                {
                    EigenschaftsTypenLaden(true);
                }
                return mEigenschaftsTypen;
            }
            set
            {
                SetField(ref mEigenschaftsTypen, value, true);
            }
        }

        /// <summary>
        /// Das selektierte Eigenschaften type im Tab
        /// </summary>
        public NcEigenschaftenTyp SelektierterEigenschaftsTyp
        {
            get
            {
                return mSelektierterEigenschaftsTyp;
            }
            set
            {
                // Re-evaluates UmwandelnCanExecute, so the convert command is enabled once a type
                // is chosen and disabled again when the selection is cleared to null.
                SetField(ref mSelektierterEigenschaftsTyp, value, true);
                (UmwandelnCmd as NcCommand).OnCanExecuteChanged();
            }
        }

        #endregion Eigenschaften

        #region Methoden

        public void LoadData()
        {
            AddCommands();
        }

        /// <summary>
        /// Adds all commands
        /// </summary>
        private void AddCommands()
        {
            UmwandelnCmd = new NcCommand(Umwandeln, UmwandelnCanExecute);
            CancelCmd = new NcCommand(Cancel, CancelCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Closes the view.
        /// </summary>
        private void Cancel(object pParameter)
        {
            CloseView();
        }

        /// <summary>
        /// Determines whether a property type is selected for the conversion.
        /// </summary>
        /// <param name="pParameter">The parameter.</param>
        /// <returns></returns>
        private bool UmwandelnCanExecute(object pParameter)
        {
            if (SelektierterEigenschaftsTyp == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Converts the selected property to the selected property type.
        /// </summary>
        private void Umwandeln(object pParameter)
        {
            try
            {
                // Returning here still runs the finally block, so the dialog closes after the
                // message.
                if (mEigenschaftenEinstellungenVM.SelektierteEigenschaft == null)
                {
                    NcEnvironment.MessageBox("Umwandlung fehlgeschlagen!" + Environment.NewLine + Environment.NewLine + "Keine Eigenschaften gefunden!", NeMessageBoxType.OkTicket);
                    return;
                }

                // All database helpers below share this one interface model instance.
                NcBusinessOneInterfaceItemModel tmpInterfaceItemModel = new NcBusinessOneInterfaceItemModel();
                NcDbNCITEMPROPERTY tmpDbNCITEMPROPERTY = new NcDbNCITEMPROPERTY(tmpInterfaceItemModel);
                NcDbNCITEMPROPERTYVALUE tmpDbNCITEMPROPERTYVALUE = new NcDbNCITEMPROPERTYVALUE(tmpInterfaceItemModel);

                NcDbNCPROPERTY tmpDbNCPROPERTY = new NcDbNCPROPERTY(tmpInterfaceItemModel);
                NcDbNCPROPERTYVALUE tmpDbNCPROPERTYVALUE = new NcDbNCPROPERTYVALUE(tmpInterfaceItemModel);
                NcDbNCPROPERTYVALUETRAN tmpDbNCPROPERTYVALUETRAN = new NcDbNCPROPERTYVALUETRAN(tmpInterfaceItemModel);



                NcDoNCPROPERTY tmpSelektierteEigenschaft = mEigenschaftenEinstellungenVM.SelektierteEigenschaft;

                // Item assignments of the selected property. If there are none, nothing is
                // converted and the property keeps its old type code.
                var tmpArtikelEigenschaften = tmpDbNCITEMPROPERTY.GetByPropertyCode(mEigenschaftenEinstellungenVM.SelektierteEigenschaft.Code);

                if (tmpArtikelEigenschaften == null || tmpArtikelEigenschaften.Count <= 0)
                {
                    NcEnvironment.MessageBox("Umwandlung abgebrochen!" + Environment.NewLine + Environment.NewLine + "Keine Artikel-Eigenschaften gefunden!", NeMessageBoxType.OkTicket);
                    return;
                }


                // German is the reference language: item texts are read and existing values are
                // matched by their German title only.
                NcSprache tmpDeutscheSprache = mEigenschaftenEinstellungenVM.EinstellungenVM.StatischeDatenVM.Sprachen.FirstOrDefault(s => s.SysLangCode == BoSuppLangs.ln_German);
                if (tmpDeutscheSprache == null)
                {
                    NcEnvironment.MessageBox("Umwandlung fehlgeschlagen!" + Environment.NewLine + Environment.NewLine + "Deutsche Sprache konnte nicht gefunden werden!", NeMessageBoxType.OkTicket);
                    return;
                }
                // Maps each existing selectable value of the property to its translations. Values
                // without any translation are left out, so they can never be matched below.
                Dictionary<NcDoNCPROPERTYVALUE, List<NcDoNCPROPERTYVALUETRAN>> tmpPropertyValuesDict = new Dictionary<NcDoNCPROPERTYVALUE, List<NcDoNCPROPERTYVALUETRAN>>();

                var tmpPropertyValues = tmpDbNCPROPERTYVALUE.GetByPropertyCode(tmpSelektierteEigenschaft.Code);
                if (tmpPropertyValues != null)
                {
                    foreach (var tmpPropertyValue in tmpPropertyValues)
                    {
                        var tmpPropertyValueTrans = tmpDbNCPROPERTYVALUETRAN.GetByPropertyValueCode(tmpPropertyValue.Code);
                        if (tmpPropertyValueTrans != null && tmpPropertyValueTrans.Count > 0)
                        {
                            tmpPropertyValuesDict.Add(tmpPropertyValue, tmpPropertyValueTrans.ToList());
                        }
                    }
                }

                // For each item property...
                foreach (var tmpArtikelEigenschaft in tmpArtikelEigenschaften)
                {
                    // A property whose type code is already exactly c is not converted item by
                    // item; only its type code is saved again after the loop.
                    if (tmpSelektierteEigenschaft.UValueType != "c")
                    {
                        var tmpEigenschaftsValues = tmpDbNCITEMPROPERTYVALUE.GetByPropertyCode(tmpArtikelEigenschaft.Code);

                        if (tmpEigenschaftsValues != null && tmpEigenschaftsValues.Count > 0)
                        {
                            // Items without a German entry are skipped, even if other languages
                            // have text.
                            var tmpEigenschaftsValue = tmpEigenschaftsValues.FirstOrDefault(t => t.USysLangCode == tmpDeutscheSprache.IntSysLangCode);
                            if (tmpEigenschaftsValue != null)
                            {
                                string tmpWert = string.Empty;
                                // Only the s (text) type yields a value. For any other type
                                // tmpWert stays empty and the item is left unchanged.
                                switch (tmpSelektierteEigenschaft.UValueType.ToLower())
                                {
                                    case "s":
                                        tmpWert = tmpEigenschaftsValue.UTextValue;
                                        break;
                                }

                                if (!string.IsNullOrWhiteSpace(tmpWert))
                                {
                                    // The offered list holds only types with code c, so this
                                    // branch runs whenever the selection comes from that list.
                                    if (this.SelektierterEigenschaftsTyp.Kuerzel.ToLower() == "c")
                                    {
                                        NcDoNCPROPERTYVALUE tmpSelektierterPropertyValue = null;
                                        // Linear search for a value whose German translation title
                                        // equals the item's German text, compared
                                        // case-sensitively. For example, item text Rot matches a
                                        // value whose German title is Rot, but not rot.
                                        foreach (var tmpPropertyValue in tmpPropertyValuesDict)
                                        {
                                            if (tmpPropertyValue.Value.FirstOrDefault(v => v.UTitle == tmpWert && v.USysLangCode == tmpDeutscheSprache.IntSysLangCode) != null)
                                            {
                                                tmpSelektierterPropertyValue = tmpPropertyValue.Key;
                                                break;
                                            }
                                        }

                                        // On no match, a new value is created and added to the
                                        // dictionary, so a second item with the same German text
                                        // reuses it instead of creating a duplicate.
                                        if (tmpSelektierterPropertyValue == null)
                                        {


                                            // The new value is stored before its translations so that
                                            // tmpNeuerPropertyValue.Code can be used as their parent key.
                                            NcDoNCPROPERTYVALUE tmpNeuerPropertyValue = new NcDoNCPROPERTYVALUE()
                                            {
                                                UPropertyCode = tmpSelektierteEigenschaft.Code,
                                                UOrder = 0
                                            };
                                            // Saved before its translations so that its Code can
                                            // serve as their parent key.
                                            tmpDbNCPROPERTYVALUE.Save(tmpNeuerPropertyValue);
                                            tmpSelektierterPropertyValue = tmpNeuerPropertyValue;

                                            tmpPropertyValuesDict.Add(tmpNeuerPropertyValue, new List<NcDoNCPROPERTYVALUETRAN>());


                                            // Writes one translation per language of the item,
                                            // each taking that language's own text as title and
                                            // short name. tmpWert is overwritten here and not read
                                            // again for this item.
                                            foreach (var tmpEigenschaftsValueForWert in tmpEigenschaftsValues)
                                            {
                                                switch (tmpSelektierteEigenschaft.UValueType.ToLower())
                                                {
                                                    case "s":
                                                        tmpWert = tmpEigenschaftsValueForWert.UTextValue;
                                                        break;
                                                }
                                                NcDoNCPROPERTYVALUETRAN tmpValueTran = new NcDoNCPROPERTYVALUETRAN()
                                                {
                                                    UPropertyValueCode = tmpNeuerPropertyValue.Code,
                                                    USysLangCode = tmpEigenschaftsValueForWert.USysLangCode,
                                                    UTitle = tmpWert,
                                                    UValueShortName = tmpWert,
                                                };
                                                tmpDbNCPROPERTYVALUETRAN.Save(tmpValueTran);
                                                tmpPropertyValuesDict[tmpNeuerPropertyValue].Add(tmpValueTran);
                                            }
                                        }

                                        // The item now points at the shared value. Its
                                        // per-language text rows are removed only after their
                                        // texts were saved as translations.
                                        tmpArtikelEigenschaft.UPropertyValueCode = tmpSelektierterPropertyValue.Code;
                                        tmpDbNCITEMPROPERTY.Save(tmpArtikelEigenschaft, false);

                                        tmpDbNCITEMPROPERTYVALUE.RemoveAllFromItemProperty(tmpArtikelEigenschaft.Code);
                                    }
                                }
                            }
                        }
                    }
                }

                // Speichern der Eigenschaft...
                tmpSelektierteEigenschaft.UValueType = this.SelektierterEigenschaftsTyp.Kuerzel;
                // Written after all items. An exception inside the loop therefore leaves the old
                // type code in place, while items already processed stay converted.
                tmpDbNCPROPERTY.Save(tmpSelektierteEigenschaft);

                NcEnvironment.MessageBox("Umwandlung erfolgreich!" + Environment.NewLine + Environment.NewLine + "Bitte schließen Sie alle ComSuite-Fenster und öffnen diese anschließend erneut!", NeMessageBoxType.OkTicket);
            }
            catch (Exception ex)
            {
                // Shows the exception message and stack trace; the finally block still closes the
                // dialog.
                NcEnvironment.MessageBox($"Umwandlung fehlgeschlagen!{Environment.NewLine}{Environment.NewLine}{ex.Message}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
            }
            finally
            {
                CloseView();
            }
        }

        #endregion Methoden
        #region EigenschaftsTypenLaden

        /// <summary>
        /// Lädt die Eigenschaften Typen mit dem Kürzel "c"
        /// </summary>
        public void EigenschaftsTypenLaden(Boolean pKomplettNeuLaden)
        {
            Updating = true;
            // Keeps only types whose code is c, compared case-insensitively. Types with a null
            // code fail the null-conditional comparison and are dropped.
            var tmpEigenschaftsTypen = mEigenschaftenEinstellungenVM.EinstellungenVM.StatischeDatenVM.EigenschaftenTypen.Where(e => e.Kuerzel?.ToLower() == "c").ToList();

            if (mEigenschaftsTypen != null)
            {
                // An existing collection is refilled in place, so views bound to that instance see
                // the new items.
                mEigenschaftsTypen.ReplaceRange(tmpEigenschaftsTypen);
            }
            else
            {

                mEigenschaftsTypen = new NcObservableCollection<NcEigenschaftenTyp>(tmpEigenschaftsTypen);
            }

            Updating = false;
        }
        #endregion EigenschaftsTypenLaden
    }
}
