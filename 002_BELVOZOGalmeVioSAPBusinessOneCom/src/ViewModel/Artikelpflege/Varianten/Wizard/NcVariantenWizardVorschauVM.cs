/*
 * Shows the proposed variants and creates the checked ones. Generieren first looks up every
 * selected item number in SAP and stops with a message if any already exists. It then runs a
 * progress bar and creates each item through the DI API, copying fields from the master item. For
 * each item that SAP accepts, it writes the add-on tables: an item row, one platform row per
 * platform with its variant property rows, and one translation row per platform language. Failures
 * are gathered into one message. Afterwards the variant list of the item maintenance is reloaded
 * and the view closes.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using SAPbobsCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard
{
    class NcVariantenWizardVorschauVM : NcBaseVM
    {
        private NcObservableCollection<NcVariantenVorschlagVM> mVarianten;

        public NcObservableCollection<NcVariantenVorschlagVM> Varianten
        {
            get { return mVarianten; }
            set { SetField(ref mVarianten, value, updating: true, propertyNames: "Varianten"); }
        }


        public ICommand GenerierenCmd { get; set; }
        public ICommand CancelCmd { get; set; }
        /// <summary>
        /// Back to the first step, which stays open behind the preview.
        /// </summary>
        public ICommand PreviousCmd { get; set; }
        private NcArtikelpflegeVM mArtikelPflegeVM;
        private NcVariantenWizardVM mVariantenWizardVM;
        /// <summary>
        /// Kept in a field across the generation loop and stopped only after the summary message.
        /// </summary>
        private SAPbouiCOM.ProgressBar mProgressBar;
        /// <summary>
        /// The base view model gets the item maintenance's ViewState.
        /// </summary>
        public NcVariantenWizardVorschauVM(List<NcVariantenVorschlagVM> pVarianten, NcVariantenWizardVM pVariantenWizardVM)
            : base(pVariantenWizardVM.ArtikelpflegeVM.ViewState)
        {
            mArtikelPflegeVM = pVariantenWizardVM.ArtikelpflegeVM;
            mVariantenWizardVM = pVariantenWizardVM;

            mVarianten = new NcObservableCollection<NcVariantenVorschlagVM>(pVarianten);

            GenerierenCmd = new NcCommand(Generieren, GenerierenCanExecute);
            CancelCmd = new NcCommand(Cancel, CancelCanExecute);
            // Bound to the same Cancel handler as CancelCmd; both only close this view.
            PreviousCmd = new NcCommand(Cancel, CancelCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            CloseView();
        }

        private void Generieren(object pParameter)
        {
            List<NcVariantenVorschlagVM> tmpGewählteVarianten = Varianten.Where(t => t.Checked).ToList();

            // An empty selection returns before any DI API object is created.
            if (tmpGewählteVarianten.Count <= 0)
            {
                return;
            }

            List<string> tmpVarianteVorhanden = new List<string>();
            SAPbobsCOM.Items tmpPruefArtikel = null;
            try
            {
                SAPbobsCOM.Company tmpCompany = (SAPbobsCOM.Company)NcEnvironment.CompanyErstellen();
                // One Items object is reused for the GetByKey lookup of each selected number.
                tmpPruefArtikel = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(BoObjectTypes.oItems);

                foreach (NcVariantenVorschlagVM tmpVariante in tmpGewählteVarianten)
                {
                    if (tmpPruefArtikel.GetByKey(tmpVariante.Artikelnummer)) tmpVarianteVorhanden.Add(tmpVariante.Artikelnummer);
                }


            }
            finally
            {
                // Runs even if a lookup throws: it releases the COM object and calls
                // CompanyFreigebeDatumSetzen.
                NcDIAPIHelper.ComObjektFreigeben(ref tmpPruefArtikel);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }

            if (tmpVarianteVorhanden.Count > 0)
            {
                string tmpErrMsg = "Artikel ";
                tmpVarianteVorhanden.ForEach(t => tmpErrMsg += t + ", ");
                // TrimEnd removes every trailing comma and space. For example, existing "A-1" and
                // "A-2" give "Artikel A-1, A-2 bereits vorhanden." followed by the prompt.
                tmpErrMsg = tmpErrMsg.TrimEnd(", ".ToCharArray());
                tmpErrMsg += " bereits vorhanden.\nBitte anpassen.";
                NcEnvironment.MessageBox(tmpErrMsg, NeMessageBoxType.Standard);
                // One existing number stops the whole run, so no item is created.
                return;
            }

            string tmpOut = string.Empty;

            // The maximum is the number of selected rows, and false makes the bar not stoppable by
            // the user.
            mProgressBar = NcEnvironment.SboApp.StatusBar.CreateProgressBar(
                "Generieren ",
                tmpGewählteVarianten.Count,
                false);
            int tmpIndex = 0;
            int tmpMaxRow = tmpGewählteVarianten.Count;


            foreach (NcVariantenVorschlagVM tmpVariante in tmpGewählteVarianten)
            {
                tmpIndex++;
                // For example, the third of five rows shows "Generieren (3 / 5)" with Value 3.
                mProgressBar.Text = string.Format("Generieren ({0} / {1})", tmpIndex, tmpMaxRow);
                mProgressBar.Value = tmpIndex;

                // A failed item only adds a line to tmpOut and the loop goes on; add-on tables are
                // written only for items SAP accepted.
                if (SAPArtikelErstellen(tmpVariante, ref tmpOut))
                {
                    NcTabellenSchreiben(tmpVariante);
                }
            }
            // Blocks the calling thread for two seconds before the summary message and before the
            // bar is stopped.
            System.Threading.Thread.Sleep(2000);

            // The message appears only if at least one item failed.
            if (!string.IsNullOrEmpty(tmpOut))
            {
                NcEnvironment.MessageBox(tmpOut, NeMessageBoxType.Standard);
            }
            mProgressBar.Stop();

            // Updating is true while the variant list is reloaded, so it includes the newly
            // created items.
            mArtikelPflegeVM.Updating = true;
            mArtikelPflegeVM.VariantenArtikelpflegeVM.ArtikelVariantenLaden();
            mArtikelPflegeVM.Updating = false;

            CloseView();
        }

        /// <summary>
        /// Example: with 2 platforms and 3 languages each, this writes 1 item row, 2 platform rows
        /// (each with its property rows) and 6 translation rows.
        /// </summary>
        private void NcTabellenSchreiben(NcVariantenVorschlagVM pVariante)
        {
            //Standard Variante speichern
            NcDbNCITEM tmpNcItem = new NcDbNCITEM(new NcBusinessOneInterfaceItemModel());
            NcDoNCITEM tmpArtikel = new NcDoNCITEM();
            tmpArtikel.InitializeDo(NeDataSource.Keine, null, null);
            // The row links the variant to the master item code of the item being maintained.
            tmpArtikel.UMasterItemCode = mArtikelPflegeVM.ItemCode;
            // Unit-of-measure factor and code are copied only when a value is set; the sales unit
            // becomes null when none is chosen.
            if (mArtikelPflegeVM.BasisdatenArtikelpflegeVM.UnitOfMeasurementValue != null)
            {
                tmpArtikel.UUnitOfMeasFactor = mArtikelPflegeVM.BasisdatenArtikelpflegeVM.UnitOfMeasurementValue.UValue;
                tmpArtikel.UUnitOfMeasValCode = mArtikelPflegeVM.BasisdatenArtikelpflegeVM.UnitOfMeasurementValue.Code;
            }
            tmpArtikel.USalesUnitCode = mArtikelPflegeVM.BasisdatenArtikelpflegeVM.SalesUnit != null ? mArtikelPflegeVM.BasisdatenArtikelpflegeVM.SalesUnit.Code : null;
            // The variant's item number is passed separately to Save as the key for the row.
            tmpNcItem.Save(tmpArtikel, pVariante.Artikelnummer);

            //PlattformAbhängige Daten speichern
            NcStatischeDatenVM tmpStatischeDaten = new NcStatischeDatenVM();
            foreach (NcDoNCPLATFORM tmpPlatform in tmpStatischeDaten.Plattformen)
            {
                // Plattform is set on the static data before PlattformSprachen is read for that
                // platform, and Sprache is set before each translation row.
                tmpStatischeDaten.Plattform = tmpPlatform;

                NcDoNCITEMPLATFORM tmpItemPlatform = PlattformAbhängigeDatenSpeichern(pVariante, tmpPlatform, tmpStatischeDaten);

                foreach (NcSprache tmpSprache in tmpStatischeDaten.PlattformSprachen)
                {
                    tmpStatischeDaten.Sprache = tmpSprache;
                    PlattformUndSprachenAbhängigeDatenSpeichern(pVariante, tmpItemPlatform, tmpPlatform, tmpSprache, tmpStatischeDaten);
                }
            }
        }

        private NcDoNCITEMPLATFORM PlattformAbhängigeDatenSpeichern(NcVariantenVorschlagVM pVariante, NcDoNCPLATFORM pPlatform, NcStatischeDatenVM pStatischeDaten)
        {
            NcBusinessOneInterfaceItemModel tmpBusinessOneInterfaceItemModel = new NcBusinessOneInterfaceItemModel();
            NcDbNCITEMPLATFORM tmpNcItemPlatform = new NcDbNCITEMPLATFORM(tmpBusinessOneInterfaceItemModel);
            NcDoNCITEMPLATFORM tmpItemPlatform = new NcDoNCITEMPLATFORM();


            // Code starts null; the property rows below read tmpItemPlatform.Code only after Save.
            tmpItemPlatform.Code = null;
            tmpItemPlatform.UItemCode = pVariante.Artikelnummer;
            tmpItemPlatform.UPlatformCode = pPlatform.Code;
            tmpItemPlatform.UActive = "Y";
            // Compared with the standard platform object of the same NcStatischeDatenVM instance.
            // The standard platform gets empty source fields. Every other platform gets "SP" in
            // each source field except UPropertiesSource, which stays empty.
            if (pPlatform == pStatischeDaten.StandardPlattform)
            {
                tmpItemPlatform.UActiveSource = "";
                tmpItemPlatform.UEANSource = "";
                tmpItemPlatform.UCrossSellingSource = "";
                tmpItemPlatform.UPricesSource = "";
                tmpItemPlatform.UPropertiesSource = "";
                tmpItemPlatform.UDocumentsSource = "";
                tmpItemPlatform.UImagesSource = "";
            }
            else
            {
                tmpItemPlatform.UActiveSource = "SP";
                tmpItemPlatform.UEANSource = "SP";
                tmpItemPlatform.UCrossSellingSource = "SP";
                tmpItemPlatform.UPricesSource = "SP";
                tmpItemPlatform.UPropertiesSource = String.Empty;
                tmpItemPlatform.UDocumentsSource = "SP";
                tmpItemPlatform.UImagesSource = "SP";
            }
            tmpNcItemPlatform.Save(tmpItemPlatform);

            NcDbNCITEMPROPERTY tmpNcItemProperty = new NcDbNCITEMPROPERTY(tmpBusinessOneInterfaceItemModel);

            List<NcDoNCITEMPROPERTY> tmpItemPropertyListe = new List<NcDoNCITEMPROPERTY>();
            foreach (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften.NcEigenschaftVM tmpEigenschaftVM in mArtikelPflegeVM.EigenschaftenArtikelpflegeVM.ArtikelEigenschaften)
            {
                // Only properties flagged as variant attributes get a row, and only if the variant
                // has a value for that property code.
                if (tmpEigenschaftVM.VariantenAttribut)
                {
                    NcDoNCITEMPROPERTY tmpItemProperty = new NcDoNCITEMPROPERTY();
                    tmpItemProperty.Code = null;
                    tmpItemProperty.UItemPlatformCode = tmpItemPlatform.Code;
                    KeyValuePair<NcDoNCPROPERTY, NcDoNCPROPERTYVALUE> tmpKvp = pVariante.Eigenschaften.FirstOrDefault(v => v.Key.Code == tmpEigenschaftVM.DoItemProperty.UPropertyCode);
                    if (tmpKvp.Key == null) continue;
                    tmpItemProperty.UPropertyCode = tmpKvp.Key.Code;
                    tmpItemProperty.UPropertyValueCode = tmpKvp.Value.Code;
                    tmpItemProperty.UVarRelevant = "Y";
                    tmpItemPropertyListe.Add(tmpItemProperty);
                }
            }
            // All property rows of this platform are saved in one batch. The call is made even
            // when the list is empty.
            tmpNcItemProperty.SaveBatch(tmpItemPropertyListe);

            return tmpItemPlatform;
        }

        private void PlattformUndSprachenAbhängigeDatenSpeichern(NcVariantenVorschlagVM pVariante, NcDoNCITEMPLATFORM pItemPlatform, NcDoNCPLATFORM pPlattform, NcSprache pSprache, NcStatischeDatenVM pStatischeDaten)
        {
            NcDbNCITEMTRAN tmpNcItemTran = new NcDbNCITEMTRAN(new NcBusinessOneInterfaceItemModel());
            NcDoNCITEMTRAN tmpItemTran = new NcDoNCITEMTRAN();

            tmpItemTran.Code = null;
            tmpItemTran.UItemPlatformCode = pItemPlatform.Code;
            // SysLangCode must be numeric text, because Convert.ToInt32 throws a FormatException
            // otherwise.
            tmpItemTran.USysLangCode = Convert.ToInt32(pSprache.SysLangCode);

            // Compared by Code against the item maintenance's static data. Non-standard platforms
            // get "SP" in every text source field, while the standard platform leaves them unset.
            if (pPlattform.Code != mArtikelPflegeVM.StatischeDaten.StandardPlattform.Code)
            {
                tmpItemTran.UDescriptionSource = "SP";
                tmpItemTran.UKeyWordsSource = "SP";
                tmpItemTran.UMetaDescSource = "SP";
                tmpItemTran.UMetaTitleSource = "SP";
                tmpItemTran.UShortDescSource = "SP";
                tmpItemTran.UTitleSource = "SP";
            }

            tmpNcItemTran.Save(tmpItemTran);
        }

        /// <summary>
        /// Creates one variant in SAP and returns whether Add succeeded, appending the error text
        /// to pOutput on failure. The new item is filled from the master item through
        /// InitializeSBOFields. A second read of the master is used to copy user fields.
        /// </summary>
        private bool SAPArtikelErstellen(NcVariantenVorschlagVM pVariante, ref string pOutput)
        {
            SAPbobsCOM.Items tmpMasterItem = null;
            SAPbobsCOM.Items tmpAddItem = null;
            SAPbobsCOM.Items tmpSBOItem = null;

            try
            {
                SAPbobsCOM.Company tmpCompany = (SAPbobsCOM.Company)NcEnvironment.CompanyErstellen();
                NcBusinessOneInterfaceItemModel tmpBusinessOneInterfaceItemModel = new NcBusinessOneInterfaceItemModel();

                tmpMasterItem = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(BoObjectTypes.oItems);
                tmpAddItem = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(BoObjectTypes.oItems);



                tmpMasterItem.GetByKey(mArtikelPflegeVM.ItemCode);
                ViewModel.Einstellungen.Initialize.NcInitializeSBOFieldsVM.InitializeSBOFields(tmpBusinessOneInterfaceItemModel, NeInitType.Slave, ref tmpAddItem, tmpMasterItem);
                

                tmpSBOItem = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(BoObjectTypes.oItems);
                tmpSBOItem.GetByKey(mArtikelPflegeVM.ItemCode);

                if (tmpSBOItem.UserFields != null && tmpSBOItem.UserFields.Fields != null && tmpSBOItem.UserFields.Fields.Count > 0)
                {
                    for (int i = 0; i < tmpSBOItem.UserFields.Fields.Count; i++)
                    {
                        SAPbobsCOM.Field tmpField = tmpSBOItem.UserFields.Fields.Item(i);
                        // Copies only user fields that are mandatory and have no default value. A
                        // field is paired by index and copied only if the names at that index
                        // match.
                        if (tmpField.Mandatory != SAPbobsCOM.BoYesNoEnum.tNO && string.IsNullOrEmpty(tmpField.DefaultValue))
                        {
                            SAPbobsCOM.Field tmpTargetField = tmpAddItem.UserFields.Fields.Item(i);
                            if (tmpTargetField.Name == tmpField.Name)
                                tmpTargetField.Value = tmpField.Value;
                        }
                    }
                }
                
                // Set after the master data is copied, so the variant's number, name and the three
                // item flags override the copied values.
                tmpAddItem.ItemCode = pVariante.Artikelnummer;
                tmpAddItem.ItemName = pVariante.Artikelname;
                tmpAddItem.InventoryItem = SAPbobsCOM.BoYesNoEnum.tYES;
                tmpAddItem.SalesItem = SAPbobsCOM.BoYesNoEnum.tYES;
                tmpAddItem.PurchaseItem = SAPbobsCOM.BoYesNoEnum.tYES;
                // The DI API's Add returns 0 on success. Otherwise a line such as "Artikel X-1
                // konnte nicht erstellt werden. " followed by the error description is appended.
                if (tmpAddItem.Add() == 0)
                {
                    return true;
                }
                else
                {
                    pOutput += string.Format("Artikel {0} konnte nicht erstellt werden. {1}\n", pVariante.Artikelnummer, tmpCompany.GetLastErrorDescription());
                    return false;
                }


            }
            finally
            {
                // Runs on every exit, success or failure: it releases all three Items objects and
                // calls CompanyFreigebeDatumSetzen.
                NcDIAPIHelper.ComObjektFreigeben(ref tmpAddItem);
                NcDIAPIHelper.ComObjektFreigeben(ref tmpMasterItem);
                NcDIAPIHelper.ComObjektFreigeben(ref tmpSBOItem);

                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }



        /// <summary>
        /// Always executable; an empty selection is handled inside Generieren.
        /// </summary>
        private bool GenerierenCanExecute(object pParameter)
        {
            return true;
        }
    }
}
