/*
 * Runs the last step of a wizard that puts a list of existing items under one new master item, and
 * the view binds to its properties and commands. Start makes the run strictly in order: it checks
 * the item code, the per-variant status and duplicate property sets, then creates the master in
 * SAP through the DI API and mirrors it into the NC tables, and then links or creates each
 * variant. MasterItemCode is the shared state. ErstelleNeuenMaster replaces it with the code SAP
 * returns, and every later write to a master or variant reads it. The variant collection is the
 * same instance as the one held by the store view model passed in, which Previous hands back to
 * step two.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

using SAPbobsCOM;
using SAPbouiCOM.Framework;

using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

#endregion

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren
{
    public class NcVariantenZusammenfuehrenSchritt3VM : Framework.General.ViewModel.NcBaseVM
    {
        #region Declaration

        /// <summary>
        /// Holds either the code typed by the user or, with automatic numbering, a placeholder text
        /// until ErstelleNeuenMaster overwrites it with the code SAP assigned.
        /// </summary>
        private string mMasterItemCode = String.Empty;
        private string mMasterItemName = String.Empty;
        /// <summary>
        /// Defaults to true, so Start opens the item maintenance for the new master unless the user
        /// clears the flag.
        /// </summary>
        private bool mOpenMaster = true;
        /// <summary>
        /// True when a master item numbering series is configured; it then disables the manual code
        /// check and makes ErstelleNeuenMaster set Series instead of ItemCode.
        /// </summary>
        private bool mAutoItemDocumentNumbering = default(bool);

        /// <summary>
        /// Flag ob der Artikelstamm beim Abschluss des Wizards geöffnet werden soll.
        /// </summary>
        public bool OpenMaster
        {
            get { return mOpenMaster; }
            set { SetField(ref this.mOpenMaster, value, true, "OpenMaster"); }
        }

        /// <summary>
        /// ItemNumber aus der Masterartikelnr
        /// </summary>
        public string MasterItemCode
        {
            get { return mMasterItemCode; }
            set
            {
                SetField(ref this.mMasterItemCode, value, true, "MasterItemCode");
                // The check button depends on a non-empty code; LoadData sets the code before the
                // commands exist.
                (this.ItemCodePruefenCmd as NcCommand)?.OnCanExecuteChanged();
            }
        }

        public bool AutoItemDocumentNumbering
        {
            get
            {
                return mAutoItemDocumentNumbering;
            }
            set
            {
                SetField(ref mAutoItemDocumentNumbering, value, true, "AutoItemDocumentNumbering");
            }
        }

        /// <summary>
        /// ItemNumber aus der Masterartikelname
        /// </summary>
        public string MasterItemName
        {
            get { return mMasterItemName; }
            // Changing the name re-evaluates StartCmd, because StartCanExecute only allows
            // starting with a non-empty name; the null-conditional covers LoadData setting the
            // name before AddCommands has created the command.
            set
            {
                SetField(ref this.mMasterItemName, value, true, "MasterItemName");
                (this.StartCmd as NcCommand)?.OnCanExecuteChanged();
            }
        }

        private NcObservableCollection<NcVarianteFinalVM> mVarianten;
        public NcObservableCollection<NcVarianteFinalVM> Varianten
        {
            get { return mVarianten; }
            set { SetField(ref mVarianten, value, true, "Varianten"); }
        }

        private NcVarianteFinalVM mSelectedVariante;
        public NcVarianteFinalVM SelectedVariante
        {
            get { return mSelectedVariante; }
            set { SetField(ref mSelectedVariante, value, true, "SelectedVariante"); }
        }

        public ICommand ItemCodePruefenCmd { get; protected set; }
        public ICommand PreviousCmd { get; protected set; }
        public ICommand StartCmd { get; protected set; }
        public ICommand CancelCmd { get; protected set; }

        /// <summary>
        /// Store view model shared with the other wizard steps; Previous uses it to rebuild step
        /// two with the same data.
        /// </summary>
        private NcVariantenZusammenfuehrenStoreVM mVM;
        /// <summary>
        /// Counter filled by CheckConstellation and read once in Start; it is reset to zero only on
        /// the path that reports duplicates, which is the only path where it can be non-zero.
        /// </summary>
        private int mDuplicates;
        #endregion

        #region Standard

        public NcVariantenZusammenfuehrenSchritt3VM(NcVariantenZusammenfuehrenStoreVM pVM)
            : base(null)
        {
            // Takes the store's collection reference directly into the field, bypassing the
            // property setter, so this step and the store share one list and no change
            // notification is raised during construction.
            this.mVarianten = pVM.mVarianten;
            this.mVM = pVM;
            LoadData();
        }

        /// <summary>
        /// Prefills the master name and the numbering mode, then creates the commands; the commands
        /// must come last because the property setters above only refresh commands that already
        /// exist.
        /// </summary>
        private void LoadData()
        {
            // get Masterartikelname from first artikel

            if (this.Varianten.Count > 0)
            {
                // The master name defaults to the first variant's name; with an empty list it
                // stays empty and StartCmd remains disabled.
                this.MasterItemName = this.Varianten[0].ItemName;
            }
            // A return value of -1 means no numbering series is configured and the user must type
            // and check a code; any other value is a series that SAP uses to number the new
            // master.
            if (General.NcEnvironment.GetMasterItemDocumentNumberingSeries() != -1)
            {
                MasterItemCode = "Wird automatisch vergeben...";
                AutoItemDocumentNumbering = true;
            }
            else
                AutoItemDocumentNumbering = false;
            AddCommands();
        }

        private void AddCommands()
        {
            this.ItemCodePruefenCmd = new NcCommand(this.ItemCodePruefen, ItemCodePruefenCanExecute);
            this.PreviousCmd = new NcCommand(this.Previous);
            this.StartCmd = new NcCommand(this.Start, this.StartCanExecute);
            this.CancelCmd = new NcCommand(this.Cancel);
        }

        private void Cancel(object pParameter)
        {
            this.CloseView();
        }

        /// <summary>
        /// Only the master name is required here; the item code is validated inside Start itself.
        /// </summary>
        private bool StartCanExecute(object pParameter)
        {
            if (string.IsNullOrEmpty(this.MasterItemName))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Each check returns early after a message, so nothing is written to SAP or NC unless all
        /// checks pass, and the variants are only touched after the master exists under its final
        /// code.
        /// </summary>
        private void Start(object pParameter)
        {
            int aItemDocumentNumberingSeries = General.NcEnvironment.GetMasterItemDocumentNumberingSeries();
            // With manual numbering the typed code is checked against SAP again on every start, so
            // a code taken since the last check stops the run; with a series the check is skipped.
            if (aItemDocumentNumberingSeries == -1 && !ItemCodePruefen())
                return;

            //aWerteOk check
            if (this.Varianten.Count != this.Varianten.Where(t => t.WerteOk.ToUpper() == "OK").ToList().Count)
            {
                NcEnvironment.MessageBox("Varianten enthalten Fehler!", NeMessageBoxType.OkTicket);
                return;
            }

            //aDuplicates check
            CheckConstellation(0);

            if (mDuplicates > 0)
            {
                mDuplicates = 0;
                NcEnvironment.MessageBox("Eigenschaftskonstellation mehrfach vorhanden.\n", NeMessageBoxType.OkTicket);
                return;
            }

            //ErstelleMaster
            if (!ErstelleNeuenMaster(aItemDocumentNumberingSeries))
            {
                NcEnvironment.MessageBox("SAP Masterartikel konnte nicht erstellt werden.\n", NeMessageBoxType.OkTicket);
                return;
            }

            //ErstelleVarianten
            if (!ErstelleVarianten())
            {
                NcEnvironment.MessageBox("Varianten konnten nicht erstellt/zugewiesen werden.\n", NeMessageBoxType.OkTicket);
                return;
            }

            //OpenMasterArticle
            if (this.OpenMaster == true)
            {
                try
                {
                    NcArtikelpflegeVM artikelPflege = new NcArtikelpflegeVM(this.MasterItemCode);
                    artikelPflege.ArtikeldatenLaden(false);
                    // Wait blocks until the maintenance view has been created and shown before the
                    // wizard closes.
                    NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(artikelPflege, null, false).Wait();
                }
                catch (Exception ex)
                {
                    NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
                }
            }

            //close Wizard
            this.CloseView();
        }

        /// <summary>
        /// Recursively takes each variant as the reference and counts every other variant with an
        /// identical property code to value code mapping; variants with the same ItemCode as the
        /// reference are skipped, so a variant is never compared with itself. Each matching pair is
        /// found from both sides: with variants A and B sharing the same set, index 0 counts B and
        /// index 1 counts A, so mDuplicates ends at 2. The recursion depth equals the number of
        /// variants.
        /// </summary>
        private void CheckConstellation(int pIndex = 0)
        {
            var vFirstVarianten = this.Varianten[pIndex];

            Dictionary<string, string> aFirstPropDict = new Dictionary<string, string>();
            foreach (var vProp in vFirstVarianten.ItemProperties)
            {
                // Property codes within one variant must be distinct, because Dictionary.Add
                // throws on a repeated key.
                aFirstPropDict.Add(vProp.Property.Code, vProp.Value.Code);
            }

            foreach (var vVariant in this.Varianten)
            {
                if (vVariant.ItemCode == vFirstVarianten.ItemCode) continue;
                var vDictSecond = new Dictionary<string, string>();
                foreach (var vProp in vVariant.ItemProperties)
                {
                    vDictSecond.Add(vProp.Property.Code, vProp.Value.Code);
                }

                if (DictEquals(aFirstPropDict, vDictSecond))
                {
                    mDuplicates++;
                }
            }

            if (pIndex + 1 < this.Varianten.Count)
                CheckConstellation(pIndex + 1);
        }

        /// <summary>
        /// Compares two mappings regardless of insertion order: equal counts, and every key of a
        /// present in b with the same value. For example, {P1: V1, P2: V2} equals {P2: V2, P1: V1},
        /// but equals neither {P1: V1} (count differs) nor {P1: V1, P2: V3} (value differs).
        /// </summary>
        private bool DictEquals(Dictionary<string, string> a, Dictionary<string, string> b)
        {
            if (a.Count != b.Count)
                return false;

            foreach (KeyValuePair<string, string> kvp in a)
            {
                string value;
                if (!b.TryGetValue(kvp.Key, out value))
                    return false;
                if (!Equals(kvp.Value, value))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// For each variant, creates the NC item row if it is missing or reassigns the existing
        /// one, then adjusts its data sources. A failed insert or update sets the result to false
        /// but the loop continues, so later variants are still processed.
        /// </summary>
        private bool ErstelleVarianten()
        {
            Framework.Common.Interface.NiSQLAnbieter nSQLAnbieter = new Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCITEM dbItem = new NcDbNCITEM(nSQLAnbieter);
            bool retVal = true;

            foreach (var vVariant in this.mVarianten)
            {
                NcDoNCITEM doItemNC = dbItem.GetByCode(vVariant.ItemCode);

                if (doItemNC == null)
                {
                    if (!InsertItem(vVariant))
                        retVal = false;
                }
                else
                {
                    NcDbOITM dbOITM = new NcDbOITM(nSQLAnbieter);
                    //Vorhandene Varianten neu zuordnen nicht erlauben
                    if (dbOITM.SelectVarianten(doItemNC.Code).Count > 0)
                    {
                        return false;
                    }

                    if (!UpdateItem(vVariant, doItemNC))
                        retVal = false;
                }
                // Runs for each variant that got this far, even when its insert or update reported
                // failure.
                SetMasterAsDataSourceForMissingData(vVariant.ItemCode);
            }
            return retVal;
        }
        /// <summary>
        /// Bestehende Variante dem neuen Master zuweisen.
        /// </summary>
        /// <param name="pVM">ItemVM</param>
        /// <param name="pDoItem">DoItem der vorhandenen Artikelvariante</param>
        /// <returns></returns>
        private bool UpdateItem(NcVarianteFinalVM pVM, NcDoNCITEM pDoItem)
        {
            // Properties and platform rows are written first; the master code is only set and
            // saved when that preparation succeeds, and a null result from Update counts as
            // failure.
            if (VariantenVorbereiten(pVM, pDoItem))
            {
                NcDbNCITEM dbItem = new NcDbNCITEM(new NcBusinessOneInterfaceItemModel());
                pDoItem.UMasterItemCode = MasterItemCode;

                //Variante im NC aktualisieren
                if (dbItem.Update(pDoItem) == null)
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Zuweisung Platform1, Merkmal, Masterartikel
        /// Masterartikel muss übergeben werden
        /// </summary>
        /// <param name="pVM">Artikelvariante</param>
        /// <param name="pDoItem">Artikelvariante</param>
        /// <returns></returns>
        private bool VariantenVorbereiten(NcVarianteFinalVM pVM, NcDoNCITEM pDoItem)
        {
            // Refuses a variant already assigned to a different master; an empty master code or
            // one equal to the new master passes. ErstelleNeuenMaster has already set the new code
            // on existing variants, so those pass this check.
            if (!string.IsNullOrEmpty(pDoItem.UMasterItemCode) && pDoItem.UMasterItemCode != MasterItemCode)
                return false;

            //Plattform anhand unseres Kaenals laden
            Framework.Interface.NcBusinessOneInterfaceItemModel erpAdapter = new Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCITEMPLATFORM dbItemPlatform = new NcDbNCITEMPLATFORM(erpAdapter);
            // The platform row with code "1" is the one all property rows hang on, so it is
            // created and saved first if the item has none yet.
            NcDoNCITEMPLATFORM doItemPlatform = dbItemPlatform.GetByPlatform(pDoItem.Code, "1");

            //Column muss neu angelegt werden
            if (doItemPlatform == null)
            {
                doItemPlatform = new NcDoNCITEMPLATFORM();
                doItemPlatform.InitializeDo(NeDataSource.Keine, pDoItem.Code, "1");
                dbItemPlatform.Save(doItemPlatform);
            }

            NcDbNCITEMPROPERTY dbItemProperties = new NcDbNCITEMPROPERTY(erpAdapter);
            IList<NcDoNCITEMPROPERTY> doItemProperties = dbItemProperties.GetByItemPlatformCode(doItemPlatform.Code);

            foreach (NcItemPropertyValueVM tmpPropVM in pVM.ItemProperties)
            {
                // Matches the stored property rows by property code, so an existing row is reused
                // and only its flag and value change, while a missing one is created.
                NcDoNCITEMPROPERTY doItemProp = doItemProperties.FirstOrDefault(t => t.UPropertyCode == tmpPropVM.Property.UPropertyCode);

                //Datensatz existiert noch nicht
                if (doItemProp == null)
                {
                    doItemProp = new NcDoNCITEMPROPERTY();
                    doItemProp.InitializeDo(doItemPlatform.Code, tmpPropVM.Property.UPropertyCode);
                }

                doItemProp.UVarRelevant = "Y";
                doItemProp.UPropertyValueCode = tmpPropVM.Value.Code;

                // Each property row is saved on its own, with batching off, inside the loop.
                dbItemProperties.Save(doItemProp, pIsBatching: false);
            }

            // After the master check, the result is always true; save results are not inspected.
            return true;
        }

        /// <summary>
        /// Anlegen neuer Varianten und zuweisung an Master im Kanal.
        /// </summary>
        /// <param name="pVM"></param>
        /// <returns>false wenn fail sonst true</returns>
        private bool InsertItem(NcVarianteFinalVM pVM)
        {
            Framework.Interface.NcBusinessOneInterfaceItemModel erpAdapter = new Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCITEM dbItem = new NcDbNCITEM(erpAdapter);
            NcDoNCITEM doItemNC = new NcDoNCITEM();

            //Artikelvariante im NC anlegen
            doItemNC.InitializeDo(NeDataSource.Keine, null, null);
            // A blank NC row is saved under the variant's item code first, so VariantenVorbereiten
            // can create the platform and property rows for it; the master code is written
            // afterwards in a separate update.
            dbItem.Save(doItemNC, pVM.ItemCode);

            if (VariantenVorbereiten(pVM, doItemNC))
            {
                //Variante MasterArtikelCode zuweisen
                doItemNC.UMasterItemCode = MasterItemCode;

                //Variante im NC aktualisieren
                if (dbItem.Update(doItemNC) == null)
                    return false;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reloads a variant from NC and, wherever it has no data of its own, sets the matching
        /// source field to NeDataSource.Keine: units, prices, cross-selling and the German texts.
        /// Returns early when the item row or its platform "1" row is missing.
        /// </summary>
        private void SetMasterAsDataSourceForMissingData(string pVariantItemCode)
        {
            //First neue Variante in NC laden und bei fehlenden Feldern Quelle auf Master setzen
            Framework.Common.Interface.NiSQLAnbieter nSQLAnbieter = new Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCITEM dbItem = new NcDbNCITEM(nSQLAnbieter);
            NcDoNCITEM doItem = dbItem.GetByCode(pVariantItemCode);
            if (doItem == null)
                return; //var nicht in Kanal ?
            // Units count as missing only when the sales unit, the unit of measure value and the
            // factor are all empty, with a factor of null or 0 counting as empty; for example, a
            // factor of 12 alone keeps the unit source unchanged.
            if (string.IsNullOrEmpty(doItem.USalesUnitCode) &&
                string.IsNullOrEmpty(doItem.UUnitOfMeasValCode) &&
                (doItem.UUnitOfMeasFactor == null || doItem.UUnitOfMeasFactor == 0))
                doItem.UUnitsSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);
            // The item is written back even when the unit source was left unchanged.
            dbItem.Update(doItem);

            NcDbNCITEMPLATFORM dbItemPlatform = new NcDbNCITEMPLATFORM(nSQLAnbieter);
            NcDoNCITEMPLATFORM doItemPlatform = dbItemPlatform.GetByPlatform(pVariantItemCode, "1");
            if (doItemPlatform == null)
                return;

            NcDbNCITEMPRICE dbItemPrice = new NcDbNCITEMPRICE(nSQLAnbieter);
            // Price and cross-selling sources are set independently, each when no rows exist for
            // the platform, and both are saved in one platform save.
            if (dbItemPrice.GetCountByItemPlatformCode(doItemPlatform.Code) <= 0)
                doItemPlatform.UPricesSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

            NcDbNCITEMCROSS dbItemCross = new NcDbNCITEMCROSS(nSQLAnbieter);
            if (dbItemCross.GetCountByItemPlatformCode(doItemPlatform.Code) <= 0)
                doItemPlatform.UCrossSellingSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

            dbItemPlatform.Save(doItemPlatform);

            NcDbNCITEMTRAN dbItemTran = new NcDbNCITEMTRAN(nSQLAnbieter);
            NcDoNCITEMTRAN doItemTran = dbItemTran.GetByLanguageSysLangCode(doItemPlatform.Code, BoSuppLangs.ln_German);
            // Only an existing German translation row is adjusted; each empty text field gets its
            // own source reset, and a missing row is not created here.
            if (doItemTran != null)
            {
                if (string.IsNullOrEmpty(doItemTran.UDescription))
                    doItemTran.UDescriptionSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

                if (string.IsNullOrEmpty(doItemTran.UKeywords))
                    doItemTran.UKeyWordsSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

                if (string.IsNullOrEmpty(doItemTran.UMetaDescription))
                    doItemTran.UMetaDescSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

                if (string.IsNullOrEmpty(doItemTran.UMetaTitle))
                    doItemTran.UMetaTitleSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

                if (string.IsNullOrEmpty(doItemTran.UShortDescription))
                    doItemTran.UShortDescSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);

                if (string.IsNullOrEmpty(doItemTran.UTitle))
                    doItemTran.UTitleSource = General.Helper.NcDBCastHelper.DataSourceToDBString(NeDataSource.Keine);
                dbItemTran.Save(doItemTran);
            }
        }
        #endregion

        #region  Master

        /// <summary>
        /// Anlegen eines neuen Masterartikels in Branchmem und NC Kanal
        /// </summary>
        /// <returns></returns>
        private bool ErstelleNeuenMaster(int pItemDocumentNumberingSeries)
        {
            #region Nach SAP

            Items oItem = null;
            Items oItemEmptyStandard = null;

            try
            {
                var aCompany = Framework.General.NcEnvironment.CompanyErstellen();

                oItem = (Items)aCompany.GetBusinessObject(BoObjectTypes.oItems);
                oItemEmptyStandard = (Items)aCompany.GetBusinessObject(BoObjectTypes.oItems);

                // Prüfung ItemCode noch vorhanden
                if (oItemEmptyStandard.GetByKey(this.mVarianten[0].ItemCode) == false)
                    return false;

                // Without a series the typed code is used as the key; with a series SAP assigns
                // the code, which is why GetNewObjectCode is read after Add.
                if (pItemDocumentNumberingSeries == -1)
                {
                    oItem.ItemCode = MasterItemCode;
                }
                else
                {
                    oItem.Series = pItemDocumentNumberingSeries;
                }

                oItem.ItemName = MasterItemName;
                // The master is created as neither an inventory, a sales nor a purchase item.
                oItem.InventoryItem = BoYesNoEnum.tNO;
                oItem.SalesItem = BoYesNoEnum.tNO;
                oItem.PurchaseItem = BoYesNoEnum.tNO;

                NcInitializeSBOFieldsVM.InitializeSBOFields(new NcBusinessOneInterfaceItemModel(),
                    NeInitType.Master, ref oItem, oItemEmptyStandard);

                // Add returns a non-zero value on failure; the early return still runs the finally
                // block.
                if (oItem.Add() != 0)
                    return false;

                //Artikelnr. des neuen Masteartikels holen
                string aNewItemCodeReturn = String.Empty;
                aCompany.GetNewObjectCode(out aNewItemCodeReturn);
                if (String.IsNullOrEmpty(aNewItemCodeReturn))
                    return false;

                // From here on MasterItemCode holds the code SAP assigned, which replaces the
                // placeholder text when numbering is automatic.
                this.MasterItemCode = aNewItemCodeReturn;
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref oItem);
                NcDIAPIHelper.ComObjektFreigeben(ref oItemEmptyStandard);
                Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
            }

            #endregion

            #region Nach NC

            Framework.Common.Interface.NiSQLAnbieter nSQLAnbieter = new Framework.Interface.NcBusinessOneInterfaceItemModel();
            NcDbNCITEM dbItem = new NcDbNCITEM(nSQLAnbieter);
            NcDoNCITEM doItem = dbItem.GetByCode(MasterItemCode);
            NcDoNCITEM doItemEmptyStandard = null;

            // A new NC master row starts from the static default manufacturer and sales unit; the
            // standard item found below may override both.
            if (doItem == null)
            {
                var vStatischeDaten = new NcStatischeDatenVM();
                doItem = new NcDoNCITEM();
                doItem.InitializeDo(NeDataSource.Keine, vStatischeDaten.StandardHersteller, vStatischeDaten.DefaultSalesUnit);

                //Artikel anhand Suchmuster suchen (Gesucht wird nach Variantennummer ohne Eigenschaften zu betrachten (Attribut infoDisregardProperties

                IList<NcDoNCITEM> aDBItemStandard = dbItem.AnhandSuchmusterSuchen(
                    this.mVarianten[0].ItemCode, 1, true);

                if (aDBItemStandard != null && aDBItemStandard.Count > 0)
                {
                    // Only the first hit of the search on the first variant's code is used as the
                    // source of copied data.
                    doItemEmptyStandard = aDBItemStandard.First();
                }
                if (doItemEmptyStandard != null)
                {
                    // Manufacturer and sales unit are copied only when set, so the defaults
                    // survive nulls, while the unit factor and unit value code are copied as they
                    // are, nulls included.
                    if (doItemEmptyStandard.UManufacturerCode != null)
                        doItem.UManufacturerCode = doItemEmptyStandard.UManufacturerCode;
                    if (doItemEmptyStandard.USalesUnitCode != null)
                        doItem.USalesUnitCode = doItemEmptyStandard.USalesUnitCode;

                    doItem.UUnitOfMeasFactor = doItemEmptyStandard.UUnitOfMeasFactor;
                    doItem.UUnitOfMeasValCode = doItemEmptyStandard.UUnitOfMeasValCode;
                }
            }

            //Artikel speichern
            dbItem.Save(doItem, MasterItemCode);

            NcDbNCITEMPLATFORM dbItemPlatform = new NcDbNCITEMPLATFORM(nSQLAnbieter);
            NcDoNCITEMPLATFORM doItemPlatform = dbItemPlatform.GetByPlatform(doItem.Code, "1");

            //Column für Platform1 neu anlegen 
            if (doItemPlatform == null)
            {
                doItemPlatform = new NcDoNCITEMPLATFORM();
                doItemPlatform.InitializeDo(NeDataSource.Keine, doItem.Code, "1");
                dbItemPlatform.Save(doItemPlatform);
            }



            NcDbNCITEMTRAN dbItemTran = new NcDbNCITEMTRAN(nSQLAnbieter);
            NcDoNCITEMTRAN doItemTran = dbItemTran.GetByLanguageSysLangCode(doItemPlatform.Code, BoSuppLangs.ln_German);
            // The German translation is only created when missing; an existing row keeps its texts
            // and is not given the master name as title.
            if (doItemTran == null)
            {
                doItemTran = new NcDoNCITEMTRAN();
                doItemTran.InitializeDo(NeDataSource.Keine, doItemPlatform.Code,
                    Convert.ToInt32(BoSuppLangs.ln_German));
                doItemTran.UTitle = MasterItemName;

                if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemTran != null)
                {
                    doItemTran.UDescription = doItemEmptyStandard.StandardItemTran.UDescription;
                    doItemTran.UShortDescription = doItemEmptyStandard.StandardItemTran.UShortDescription;
                    doItemTran.UKeywords = doItemEmptyStandard.StandardItemTran.UKeywords;
                    doItemTran.UMetaTitle = doItemEmptyStandard.StandardItemTran.UMetaTitle;
                    doItemTran.UMetaDescription = doItemEmptyStandard.StandardItemTran.UMetaDescription;
                }

                dbItemTran.Save(doItemTran);
            }


            NcDbNCITEMPROPERTY dbItemProperties = new NcDbNCITEMPROPERTY(nSQLAnbieter);
            NcDbNCITEMPROPERTYVALUE dbItemPropertyValue = new NcDbNCITEMPROPERTYVALUE(nSQLAnbieter);
            IList<NcDoNCITEMPROPERTY> doItemProperties = dbItemProperties.GetByItemPlatformCode(doItemPlatform.Code);

            //Propertys des ersten Artikels
            foreach (NcItemPropertyValueVM tmpPropVM in mVarianten[0].ItemProperties)
            {
                NcDoNCITEMPROPERTY doItemProp = doItemProperties.FirstOrDefault(t => t.UPropertyCode == tmpPropVM.Property.UPropertyCode);
                //Datensatz existiert noch nicht
                if (doItemProp == null)
                {
                    doItemProp = new NcDoNCITEMPROPERTY();
                    doItemProp.InitializeDo(doItemPlatform.Code, tmpPropVM.Property.UPropertyCode);
                }

                doItemProp.UVarRelevant = "Y";
                dbItemProperties.Save(doItemProp, pIsBatching: false);
            }

            //Eigenschaften/Werte des emptyStandards 
            if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemPlatform != null)
            {
                IList<NcDoNCITEMPROPERTY> doItemPropertiesStandard = dbItemProperties.GetByItemPlatformCodeWithPropertyValue(doItemEmptyStandard.StandardItemPlatform.Code, BoSuppLangs.ln_German);
                if (doItemPropertiesStandard != null && doItemPropertiesStandard.Count > 0)
                {
                    foreach (var vProp in doItemPropertiesStandard)
                    {
                        // A property of the standard item is copied only when GetByPropertyCode
                        // finds a row for its code; each copy is a new property row on the master
                        // platform, and its German value row is added only when the source has a
                        // value with a non-blank code.
                        if (dbItemProperties.GetByPropertyCode(vProp.UPropertyCode) != null)
                        {
                            NcDoNCITEMPROPERTY doItemPropNew = new NcDoNCITEMPROPERTY();
                            doItemPropNew.InitializeDo(doItemPlatform.Code, vProp.UPropertyCode);
                            doItemPropNew.UPropertyValueCode = vProp.UPropertyValueCode;
                            dbItemProperties.Save(doItemPropNew, pIsBatching: false);

                            if (vProp.ItemPropertyValue != null && !String.IsNullOrWhiteSpace(vProp.ItemPropertyValue.Code))
                            {
                                NcDoNCITEMPROPERTYVALUE doItemPropertyValueNew = new NcDoNCITEMPROPERTYVALUE();
                                doItemPropertyValueNew.InitializeDo(doItemPropNew.Code, Convert.ToInt32(
                                    BoSuppLangs.ln_German));
                                doItemPropertyValueNew.UDoubleValue = vProp.ItemPropertyValue.UDoubleValue;
                                doItemPropertyValueNew.UIntValue = vProp.ItemPropertyValue.UIntValue;
                                doItemPropertyValueNew.UTextValue = vProp.ItemPropertyValue.UTextValue;
                                dbItemPropertyValue.Save(doItemPropertyValueNew, pIsBatching: false);
                            }
                        }
                    }
                }
            }

            //Standardimages
            if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemPlatform != null)
            {
                NcDbNCITEMIMAGE dbItemImage = new NcDbNCITEMIMAGE(nSQLAnbieter);
                IList<NcDoNCITEMIMAGE> doItemImages = dbItemImage.BilderAbrufen(doItemEmptyStandard.StandardItemPlatform.Code,
                    BoSuppLangs.ln_German);
                if (doItemImages != null && doItemImages.Count > 0)
                {
                    foreach (var vItem in doItemImages)
                    {
                        NcDoNCITEMIMAGE doItemImageNew = new NcDoNCITEMIMAGE();
                        doItemImageNew.InitializeDo(doItemPlatform.Code);
                        doItemImageNew.UDescription = vItem.UDescription;
                        doItemImageNew.UFileName = vItem.UFileName;
                        doItemImageNew.UOrder = vItem.UOrder;
                        doItemImageNew.USysLangCode = Convert.ToInt32(BoSuppLangs.ln_German);
                        dbItemImage.Save(doItemImageNew);
                    }
                }
            }

            //Artikelkategorien
            if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemPlatform != null)
            {
                NcDbNCITEMCATEGORY dbItemCategory = new NcDbNCITEMCATEGORY(nSQLAnbieter);
                IList<NcDoNCITEMCATEGORY> doItemCategories = dbItemCategory.ZugeordneteArtikelkategorienLaden(doItemEmptyStandard.StandardItemPlatform.Code);

                if (doItemCategories != null && doItemCategories.Count > 0)
                {
                    foreach (var vItem in doItemCategories)
                    {
                        NcDoNCITEMCATEGORY doItemCategoryNew = new NcDoNCITEMCATEGORY();
                        doItemCategoryNew.InitializeDo(doItemPlatform.Code);
                        doItemCategoryNew.UCategoryCode = vItem.UCategoryCode;
                        dbItemCategory.Save(doItemCategoryNew);
                    }
                }
            }

            //Artikeldokumente
            if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemPlatform != null)
            {
                NcDbNCITEMDOCUMENT dbItemDocument = new NcDbNCITEMDOCUMENT(nSQLAnbieter);
                IList<NcDoNCITEMDOCUMENT> doItemDocuments = dbItemDocument.ZugeordneteArtikelDokumenteLaden(doItemEmptyStandard.StandardItemPlatform.Code, BoSuppLangs.ln_German);

                if (doItemDocuments != null && doItemDocuments.Count > 0)
                {
                    foreach (var vItem in doItemDocuments)
                    {
                        NcDoNCITEMDOCUMENT doItemDocumentNew = new NcDoNCITEMDOCUMENT();
                        doItemDocumentNew.InitializeDo(doItemPlatform.Code);
                        doItemDocumentNew.UDescription = vItem.UDescription;
                        doItemDocumentNew.UFileName = vItem.UFileName;
                        doItemDocumentNew.USysLangCode = Convert.ToInt32(BoSuppLangs.ln_German);
                        dbItemDocument.Save(doItemDocumentNew);
                    }
                }
            }

            //Crosselling
            if (doItemEmptyStandard != null && doItemEmptyStandard.StandardItemPlatform != null)
            {
                NcDbNCITEMCROSS dbItemCrossselling = new NcDbNCITEMCROSS(nSQLAnbieter);
                IList<NcDoNCITEMCROSS> doItemCrossselling = dbItemCrossselling.ZugeordneteCrossellingArtikelLaden(doItemEmptyStandard.StandardItemPlatform.Code);

                if (doItemCrossselling != null && doItemCrossselling.Count > 0)
                {
                    foreach (var vItem in doItemCrossselling)
                    {
                        NcDoNCITEMCROSS doItemCrosssellingNew = new NcDoNCITEMCROSS();
                        doItemCrosssellingNew.InitializeDo(doItemPlatform.Code);
                        doItemCrosssellingNew.UCrossItemCode = vItem.UCrossItemCode;
                        doItemCrosssellingNew.UCrossType = vItem.UCrossType;
                        dbItemCrossselling.Save(doItemCrosssellingNew);
                    }
                }
            }


            NcDbNCITEM dbVarItem = new NcDbNCITEM(nSQLAnbieter);
            // Links only the variants already present in NC to the new master; missing ones are
            // created and linked later by InsertItem. The first failed update returns false,
            // leaving later variants unlinked.
            foreach (var vVariant in mVarianten)
            {
                //Variantenartikel im NC holen
                NcDoNCITEM doVarItemNC = dbItem.GetByCode(vVariant.ItemCode);

                if (doVarItemNC != null)
                {
                    doVarItemNC.UMasterItemCode = MasterItemCode;

                    if (dbVarItem.Update(doVarItemNC) == null)
                        return false;
                }
            }
            return true;
            #endregion
        }

        #endregion

        #region Zurück

        /// <summary>
        /// Opens step two with the same store view model, waiting until its controls are bound
        /// before showing it, and only then closes this step.
        /// </summary>
        private void Previous(object pParameter)
        {
            NcVariantenZusammenfuehrenSchritt2 aSchritt2 = new NcVariantenZusammenfuehrenSchritt2(this.mVM);
            aSchritt2.BindControlsAsync().Wait();
            aSchritt2.Show();
            this.CloseView();
            GC.Collect();
        }

        #endregion
        #region Artikelnr prüfen

        /// <summary>
        /// The manual code check is available only when numbering is not automatic and a code has
        /// been entered.
        /// </summary>
        private bool ItemCodePruefenCanExecute(object pParameter)
        {
            if (AutoItemDocumentNumbering)
                return false;
            if (string.IsNullOrEmpty(MasterItemCode))
            {
                return false;
            }
            return true;
        }
        private void ItemCodePruefen(object pParameter)
        {
            ItemCodePruefen();
        }
        /// <summary>
        /// Returns false when SAP already has an item with MasterItemCode and true otherwise,
        /// showing the result in the status bar either way; the command wrapper discards the
        /// result, while Start uses it to stop.
        /// </summary>
        private bool ItemCodePruefen()
        {
            Items oItem = null;
            try
            {
                var aCompany = Framework.General.NcEnvironment.CompanyErstellen();

                oItem = (Items)aCompany.GetBusinessObject(BoObjectTypes.oItems);

                if (oItem.GetByKey(MasterItemCode))
                {
                    Framework.General.NcEnvironment.SboApp.SetStatusBarMessage("Artikelnr. ist bereits vergeben.", SAPbouiCOM.BoMessageTime.bmt_Short, true);
                    return false;
                }
                Framework.General.NcEnvironment.SboApp.SetStatusBarMessage("Artikelnr. ist noch verfügbar.", SAPbouiCOM.BoMessageTime.bmt_Short, false);

                (this.StartCmd as NcCommand).OnCanExecuteChanged();
                return true;
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref oItem);
                Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }
        #endregion

        /// <summary>
        /// Finds the variant by item code and opens the property value selection for its
        /// ItemProperties and name, waiting until the view is bound before showing it.
        /// </summary>
        internal void OpenPropertyMapping(string pItemCode)
        {
            var vVariant = this.mVarianten.FirstOrDefault(t => t.ItemCode == pItemCode);
            var vPropAssignment = new NcPropertyValueSelection(vVariant.ItemProperties,vVariant.ItemName);
            vPropAssignment.BindControlsAsync().Wait();
            vPropAssignment.Show();
        }
    }
}
