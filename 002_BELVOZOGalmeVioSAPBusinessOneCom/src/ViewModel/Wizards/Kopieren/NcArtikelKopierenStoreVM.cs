/*
 * Copies one source item's shop data onto each target item chosen in the wizard: the item record,
 * one platform record, German texts, prices, images, categories, cross-selling entries, documents
 * and properties, each only if step 1 enables it. The constructor stores the source item code and
 * builds both step view models, which receive this instance. Start runs after the user has made
 * selections: it reads all source data once, then for each target runs the copy methods in a fixed
 * order. The platform record returned for a target supplies the Code that every later copy for
 * that target is keyed to.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren
{
    public class NcArtikelKopierenStoreVM : NcBaseVM
    {
        #region --> Objekte & Collections <--

        /// <summary>
        /// Step 1 supplies the source platform and every Uebernehmen flag that decides which parts
        /// are copied.
        /// </summary>
        public NcArtikelKopieren1VM mSchritt1VM;
        /// <summary>
        /// Step 2 supplies the target platform and the list of target items.
        /// </summary>
        public NcArtikelKopieren2VM mSchritt2VM;
        public NcObservableCollection<NcVarianteFinalVM> mVarianten = new NcObservableCollection<NcVarianteFinalVM>();

        #endregion Objekte & Collections

        #region --> Variablen <--

        /// <summary>
        /// Code of the source item, set by the constructor and read by Start.
        /// </summary>
        public String mZuKopierenderItemCode = String.Empty;

        #endregion Variablen

        #region --> Ctor <--

        public NcArtikelKopierenStoreVM(String pItemCode) : base(null)
        {
            // Assigned before the step view models are built, so it is already set when each
            // receives this and runs LoadData.
            mZuKopierenderItemCode = pItemCode;

            mSchritt1VM = new NcArtikelKopieren1VM(this);
            mSchritt1VM.LoadData();

            mSchritt2VM = new NcArtikelKopieren2VM(this);
            mSchritt2VM.LoadData();
        }

        #endregion Ctor

        #region --> Methoden <--

        /// <summary>
        /// Any exception ends the loop, so targets already handled keep what was saved while the
        /// rest are not touched; the error is shown instead of being thrown to the caller.
        /// </summary>
        internal void Start()
        {
            try
            {
                // All repositories share this one interface model instance.
                NcBusinessOneInterfaceItemModel tmpInterface = new NcBusinessOneInterfaceItemModel();
                NcDbNCITEM tmpDbNcItem = new NcDbNCITEM(tmpInterface);
                NcDbNCITEMPLATFORM tmpDbNcItemPlatform = new NcDbNCITEMPLATFORM(tmpInterface);
                NcDbNCITEMTRAN tmpDbNcItemTran = new NcDbNCITEMTRAN(tmpInterface);
                NcDbNCITEMPRICE tmpDbNcItemPrice = new NcDbNCITEMPRICE(tmpInterface);
                NcDbNCITEMIMAGE tmpDbNcItemImage = new NcDbNCITEMIMAGE(tmpInterface);
                NcDbNCITEMCATEGORY tmpDbNcItemCategory = new NcDbNCITEMCATEGORY(tmpInterface);
                NcDbNCITEMCROSS tmpDbNcItemCrossSelling = new NcDbNCITEMCROSS(tmpInterface);
                NcDbNCITEMDOCUMENT tmpDbNcItemDocument = new NcDbNCITEMDOCUMENT(tmpInterface);
                NcDbNCITEMPROPERTY tmpDbNcItemProperty = new NcDbNCITEMPROPERTY(tmpInterface);
                NcDbNCITEMPROPERTYVALUE tmpDbNcItemPropertyValue = new NcDbNCITEMPROPERTYVALUE(tmpInterface);

                // --> Quell-Artikel laden

                NcDoNCITEM tmpDoNcItemQuell = tmpDbNcItem.GetByCode(mZuKopierenderItemCode);

                // A missing source item stops the run before any target record is written.
                if (tmpDoNcItemQuell == null)
                {
                    throw new Exception("Quellitem konnte nicht gefunden werden!");
                }

                // The source platform row is found by source item code plus the platform picked in
                // step 1; its Code, not the item code, keys every source list loaded below.
                NcDoNCITEMPLATFORM tmpDoNcItemPlatformQuell = tmpDbNcItemPlatform.GetByPlatform(mZuKopierenderItemCode, this.mSchritt1VM.SelektierteQuellPlattform.Code);

                if (tmpDoNcItemPlatformQuell == null)
                {
                    throw new Exception("Quellplattform konnte nicht gefunden werden!");
                }

                // Only the German translation is read; a null result is allowed and handled in
                // ItemTranKopieren.
                NcDoNCITEMTRAN tmpDoNcItemTranQuell = tmpDbNcItemTran.GetByLanguageSysLangCode(tmpDoNcItemPlatformQuell.Code, BoSuppLangs.ln_German);

                // These source lists are loaded once, outside the loop, and the same instances are
                // reused for every target.
                IList<NcDoNCITEMPRICE> tmpQuellItemPrices = tmpDbNcItemPrice.PreiseDesArtikelsAbrufen(tmpDoNcItemPlatformQuell.Code);

                IList<NcDoNCITEMIMAGE> tmpQuellItemImages = tmpDbNcItemImage.BilderAbrufen(tmpDoNcItemPlatformQuell.Code, BoSuppLangs.ln_German);

                IList<NcDoNCITEMCATEGORY> tmpQuellItemCategories = tmpDbNcItemCategory.ZugeordneteArtikelkategorienLaden(tmpDoNcItemPlatformQuell.Code);

                IList<NcDoNCITEMCROSS> tmpQuellItemCrossSellings = tmpDbNcItemCrossSelling.ZugeordneteCrossellingArtikelLaden(tmpDoNcItemPlatformQuell.Code);

                IList<NcDoNCITEMDOCUMENT> tmpQuellItemDocuments = tmpDbNcItemDocument.ZugeordneteArtikelDokumenteLaden(tmpDoNcItemPlatformQuell.Code, BoSuppLangs.ln_German);

                IList<NcDoNCITEMPROPERTY> tmpQuellItemProperties = tmpDbNcItemProperty.GetByItemPlatformCodeWithPropertyValue(tmpDoNcItemPlatformQuell.Code, BoSuppLangs.ln_German);

                // --> Quell-Artikel auf Ziel-Artikel übertragen

                foreach (NcDoOITM tmpNcDoOitm in mSchritt2VM.ZielArtikelListe)
                {
                    // ItemKopieren runs first because its saved item is passed on, and
                    // DBSourceUmwandeln checks that item's UMasterItemCode when converting source
                    // markers.
                    NcDoNCITEM tmpDoNcItemZiel = ItemKopieren(tmpDbNcItem, tmpDoNcItemQuell, tmpNcDoOitm);
                    // Every call after this one uses the returned target platform row's Code as
                    // its key.
                    NcDoNCITEMPLATFORM tmpDoNcItemPlatformZiel = ItemPlattformKopieren(tmpDbNcItemPlatform, tmpDoNcItemPlatformQuell, tmpNcDoOitm, tmpDoNcItemZiel);
                    ItemTranKopieren(tmpDbNcItemTran, tmpDoNcItemPlatformZiel, tmpDoNcItemTranQuell, tmpDoNcItemZiel);
                    ItemPricesKopieren(tmpDbNcItemPrice, tmpDoNcItemPlatformZiel, tmpQuellItemPrices);
                    ItemImagesKopieren(tmpDbNcItemImage, tmpDoNcItemPlatformZiel, tmpQuellItemImages, tmpNcDoOitm);
                    ItemCategoriesKopieren(tmpDbNcItemCategory, tmpDoNcItemPlatformZiel, tmpQuellItemCategories);
                    ItemCrossSellingsKopieren(tmpDbNcItemCrossSelling, tmpDoNcItemPlatformZiel, tmpQuellItemCrossSellings);
                    ItemDocumentsKopieren(tmpDbNcItemDocument, tmpDoNcItemPlatformZiel, tmpQuellItemDocuments);
                    ItemPropertiesKopieren(tmpDbNcItemProperty, tmpDbNcItemPropertyValue, tmpDoNcItemPlatformZiel, tmpQuellItemProperties);
                }

                NcEnvironment.MessageBox("Der Kopiervorgang wurde erfolgreich abgeschlossen!", NeMessageBoxType.Standard);
            }
            catch (Exception ex)
            {
                // Message, two blank lines and the stack trace are shown together in one box.
                NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
            }
        }

        /// <summary>
        /// Loads the target's NCITEM by the target item code, or starts a new one if none exists,
        /// then copies only the fields whose step-1 flag is set. It saves under the target item
        /// code and returns the item for use by the later steps.
        /// </summary>
        private NcDoNCITEM ItemKopieren(NcDbNCITEM pDbItem, NcDoNCITEM pQuellItem, NcDoOITM pZielArtikel)
        {
            NcDoNCITEM tmpDo = pDbItem.GetByCode(pZielArtikel.ItemCode);

            if (tmpDo == null)
            {
                tmpDo = new NcDoNCITEM();
                tmpDo.InitializeDo(NeDataSource.Keine, null, null);
            }

            if (mSchritt1VM.HerstellerUebernehmen)
            {
                tmpDo.UManufacturerCode = pQuellItem.UManufacturerCode;
            }

            if (mSchritt1VM.VerkaufseinheitUebernehmen)
            {
                tmpDo.USalesUnitCode = pQuellItem.USalesUnitCode;
                // UUnitsSource is set here and again under the quantity-unit flag; both compute
                // the same value from the same inputs, so enabling both gives one result.
                tmpDo.UUnitsSource = this.DBSourceUmwandeln(pQuellItem.UUnitsSource, tmpDo);
            }

            if (mSchritt1VM.MengeneinheitUebernehmen)
            {
                tmpDo.UUnitOfMeasFactor = pQuellItem.UUnitOfMeasFactor;
                tmpDo.UUnitOfMeasValCode = pQuellItem.UUnitOfMeasValCode;
                tmpDo.UUnitsSource = this.DBSourceUmwandeln(pQuellItem.UUnitsSource, tmpDo);
            }

            pDbItem.Save(tmpDo, pZielArtikel.ItemCode);

            return tmpDo;
        }

        /// <summary>
        /// Finds or creates the target's row for the step-2 target platform; a new row is
        /// initialised with the target item code and that platform code.
        /// </summary>
        private NcDoNCITEMPLATFORM ItemPlattformKopieren(NcDbNCITEMPLATFORM pDbItemPlatform, NcDoNCITEMPLATFORM pQuellItemPlattform, NcDoOITM pZielArtikel, NcDoNCITEM pZielItem)
        {
            NcDoNCITEMPLATFORM tmpDo = pDbItemPlatform.GetByPlatform(pZielArtikel.ItemCode, this.mSchritt2VM.SelektierteZielPlattform.Code);

            if (tmpDo == null)
            {
                tmpDo = new NcDoNCITEMPLATFORM();
                tmpDo.InitializeDo(NeDataSource.Keine, pZielArtikel.ItemCode, this.mSchritt2VM.SelektierteZielPlattform.Code);
            }

            // UActive and its source marker are copied together so the flag and its origin stay
            // consistent.
            if (mSchritt1VM.AktivUebernehmen)
            {
                tmpDo.UActiveSource = this.DBSourceUmwandeln(pQuellItemPlattform.UActiveSource, pZielItem);
                tmpDo.UActive = pQuellItemPlattform.UActive;
            }

            // For cross-selling, documents, images and prices only the source marker is set here;
            // the entries themselves are copied by the dedicated methods that run later.
            if (mSchritt1VM.CrossSellingProdukteUebernehmen)
            {
                tmpDo.UCrossSellingSource = this.DBSourceUmwandeln(pQuellItemPlattform.UCrossSellingSource, pZielItem);
            }

            if (mSchritt1VM.DokumenteUebernehmen)
            {
                tmpDo.UDocumentsSource = this.DBSourceUmwandeln(pQuellItemPlattform.UDocumentsSource, pZielItem);
            }

            if (mSchritt1VM.BilderUebernehmen)
            {
                tmpDo.UImagesSource = this.DBSourceUmwandeln(pQuellItemPlattform.UImagesSource, pZielItem);
            }

            if (mSchritt1VM.PreiseUebernehmen)
            {
                tmpDo.UPricesSource = this.DBSourceUmwandeln(pQuellItemPlattform.UPricesSource, pZielItem);
            }

            pDbItemPlatform.Save(tmpDo);

            return tmpDo;
        }

        /// <summary>
        /// Copies German texts onto the target platform's German translation row, creating the row
        /// if missing, and saves it even if no text flag is set.
        /// </summary>
        private void ItemTranKopieren(NcDbNCITEMTRAN pDbItemTran, NcDoNCITEMPLATFORM pZielItemPlattform, NcDoNCITEMTRAN pQuellItemTran, NcDoNCITEM pZielItem)
        {
            // A source platform without a German translation has no texts to copy.
            if (pQuellItemTran == null)
            {
                return;
            }

            NcDoNCITEMTRAN tmpDo = pDbItemTran.GetByLanguageSysLangCode(pZielItemPlattform.Code, BoSuppLangs.ln_German);

            if (tmpDo == null)
            {
                tmpDo = new NcDoNCITEMTRAN();
                tmpDo.InitializeDo(NeDataSource.Keine, pZielItemPlattform.Code, (Int32)BoSuppLangs.ln_German);
            }

            // Each text is copied with its matching source marker, converted for the target item.
            if (mSchritt1VM.LangbeschreibungUebernehmen)
            {
                tmpDo.UDescription = pQuellItemTran.UDescription;
                tmpDo.UDescriptionSource = this.DBSourceUmwandeln(pQuellItemTran.UDescriptionSource, pZielItem);
            }

            if (mSchritt1VM.KurzbeschreibungUebernehmen)
            {
                tmpDo.UShortDescription = pQuellItemTran.UShortDescription;
                tmpDo.UShortDescSource = this.DBSourceUmwandeln(pQuellItemTran.UShortDescSource, pZielItem);
            }

            if (mSchritt1VM.WebBezeichnungUebernehmen)
            {
                tmpDo.UTitle = pQuellItemTran.UTitle;
                tmpDo.UTitleSource = this.DBSourceUmwandeln(pQuellItemTran.UTitleSource, pZielItem);
            }

            // The metadata flag covers three pairs at once: meta title, meta description and
            // keywords.
            if (mSchritt1VM.MetadatenUebernehmen)
            {
                tmpDo.UMetaTitle = pQuellItemTran.UMetaTitle;
                tmpDo.UMetaTitleSource = this.DBSourceUmwandeln(pQuellItemTran.UMetaTitleSource, pZielItem);

                tmpDo.UMetaDescription = pQuellItemTran.UMetaDescription;
                tmpDo.UMetaDescSource = this.DBSourceUmwandeln(pQuellItemTran.UMetaDescSource, pZielItem);

                tmpDo.UKeywords = pQuellItemTran.UKeywords;
                tmpDo.UKeyWordsSource = this.DBSourceUmwandeln(pQuellItemTran.UKeyWordsSource, pZielItem);
            }

            pDbItemTran.Save(tmpDo);
        }

        /// <summary>
        /// Replaces the target platform's prices with copies of the source prices when step 1
        /// enables prices.
        /// </summary>
        private void ItemPricesKopieren(NcDbNCITEMPRICE pDbItemPrice, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMPRICE> pQuellItemPrices)
        {
            if (!mSchritt1VM.PreiseUebernehmen)
            {
                return;
            }

            // This runs before the null check, so a null source list still leaves the target with
            // whatever state this call produces.
            pDbItemPrice.RemoveAllFromPlatformItem(pZielItemPlattform.Code);

            if (pQuellItemPrices == null)
            {
                return;
            }

            // Each copy is a new record bound to the target platform Code and then filled from the
            // source record.
            foreach (NcDoNCITEMPRICE tmpQuellItem in pQuellItemPrices)
            {
                NcDoNCITEMPRICE tmpDo = new NcDoNCITEMPRICE();
                tmpDo.InitializeDo(pZielItemPlattform.Code);
                tmpDo.CopyDo(tmpQuellItem);

                pDbItemPrice.Save(tmpDo);
            }
        }

        /// <summary>
        /// Replaces the target's image rows and copies the image files into a folder named after
        /// the target item below the company bitmap path. The early returns above the try happen
        /// before a Company is created, so the finally block runs only once one has been.
        /// </summary>
        private void ItemImagesKopieren(NcDbNCITEMIMAGE pDbItemImage, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMIMAGE> pQuellItemImages, NcDoOITM pZielArtikel)
        {
            if (!mSchritt1VM.BilderUebernehmen)
            {
                return;
            }

            pDbItemImage.RemoveAllFromPlatformItem(pZielItemPlattform.Code);

            if (pQuellItemImages == null)
            {
                return;
            }

            try
            {
                Company tmpCompany = NcEnvironment.CompanyErstellen();

                // The target folder is BitMapPath combined with the target item code and is
                // created if absent.
                String tmpBitMapPath = Path.Combine(tmpCompany.BitMapPath, pZielArtikel.ItemCode);

                if (!Directory.Exists(tmpBitMapPath))
                {
                    Directory.CreateDirectory(tmpBitMapPath);
                }

                foreach (NcDoNCITEMIMAGE tmpQuellItem in pQuellItemImages)
                {
                    NcDoNCITEMIMAGE tmpDoNcItemImage = new NcDoNCITEMIMAGE();
                    tmpDoNcItemImage.InitializeDo(pZielItemPlattform.Code);
                    tmpDoNcItemImage.CopyDo(tmpQuellItem);
                    // Only the file name of the source path is kept, so a source value
                    // "ABC\foto.jpg" for target "XYZ" becomes "XYZ\foto.jpg", stored relative to
                    // the bitmap path.
                    tmpDoNcItemImage.UFileName = Path.Combine(pZielArtikel.ItemCode, Path.GetFileName(tmpQuellItem.UFileName));

                    // The row is saved before the file copy, so it stays saved even if that copy
                    // fails.
                    pDbItemImage.Save(tmpDoNcItemImage);

                    String tmpNewFileName = Path.Combine(tmpCompany.BitMapPath, tmpDoNcItemImage.UFileName);
                    String tmpOldFileName = Path.Combine(tmpCompany.BitMapPath, tmpQuellItem.UFileName);

                    try
                    {
                        // Copies BitMapPath\ABC\foto.jpg to BitMapPath\XYZ\foto.jpg in the example
                        // above, overwriting an existing file; a failed copy is swallowed and the
                        // loop moves to the next image.
                        File.Copy(tmpOldFileName, tmpNewFileName, true);
                    }
                    catch (Exception)
                    {
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                // Errors here are shown but not thrown again, so Start continues with categories,
                // cross-selling, documents and properties for this target.
                NcEnvironment.MessageBox($@"Fehler beim Hinzufügen des Bildes: {ex.Message}", NeMessageBoxType.Standard);
            }
            finally
            {
                // Runs after the return inside the try as well as after a caught error.
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>
        /// Same replace pattern as prices, gated by the categories flag.
        /// </summary>
        private void ItemCategoriesKopieren(NcDbNCITEMCATEGORY pDbItemCategory, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMCATEGORY> pQuellItemCategories)
        {
            if (!mSchritt1VM.KategorienUebernehmen)
            {
                return;
            }

            pDbItemCategory.RemoveAllFromPlatformItem(pZielItemPlattform.Code);

            if (pQuellItemCategories == null)
            {
                return;
            }

            foreach (NcDoNCITEMCATEGORY tmpQuellItem in pQuellItemCategories)
            {
                NcDoNCITEMCATEGORY tmpDo = new NcDoNCITEMCATEGORY();
                tmpDo.InitializeDo(pZielItemPlattform.Code);
                tmpDo.CopyDo(tmpQuellItem);

                pDbItemCategory.Save(tmpDo);
            }
        }

        /// <summary>
        /// Same replace pattern, gated by the same cross-selling flag that ItemPlattformKopieren
        /// uses for the source marker.
        /// </summary>
        private void ItemCrossSellingsKopieren(NcDbNCITEMCROSS pDbItemCross, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMCROSS> pQuellItemCrossSellings)
        {
            if (!mSchritt1VM.CrossSellingProdukteUebernehmen)
            {
                return;
            }

            pDbItemCross.RemoveAllFromPlatformItem(pZielItemPlattform.Code);

            if (pQuellItemCrossSellings == null)
            {
                return;
            }

            foreach (NcDoNCITEMCROSS tmpQuellItem in pQuellItemCrossSellings)
            {
                NcDoNCITEMCROSS tmpDo = new NcDoNCITEMCROSS();
                tmpDo.InitializeDo(pZielItemPlattform.Code);
                tmpDo.CopyDo(tmpQuellItem);

                pDbItemCross.Save(tmpDo);
            }
        }

        /// <summary>
        /// Same replace pattern for documents; the source list holds only the German entries loaded
        /// in Start.
        /// </summary>
        private void ItemDocumentsKopieren(NcDbNCITEMDOCUMENT pDbItemDocuments, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMDOCUMENT> pQuellItemDocuments)
        {
            if (!mSchritt1VM.DokumenteUebernehmen)
            {
                return;
            }

            pDbItemDocuments.RemoveAllFromPlatformItem(pZielItemPlattform.Code);

            if (pQuellItemDocuments == null)
            {
                return;
            }

            foreach (NcDoNCITEMDOCUMENT tmpQuellItem in pQuellItemDocuments)
            {
                NcDoNCITEMDOCUMENT tmpDo = new NcDoNCITEMDOCUMENT();
                tmpDo.InitializeDo(pZielItemPlattform.Code);
                tmpDo.CopyDo(tmpQuellItem);

                pDbItemDocuments.Save(tmpDo);
            }
        }

        /// <summary>
        /// Works in two phases: remove the target's non-variant-relevant properties, then add
        /// source properties the target does not have yet. Variant-relevant properties on either
        /// side are never touched.
        /// </summary>
        private void ItemPropertiesKopieren(NcDbNCITEMPROPERTY pDbItemProperty, NcDbNCITEMPROPERTYVALUE pDbItemPropertyValue, NcDoNCITEMPLATFORM pZielItemPlattform, IList<NcDoNCITEMPROPERTY> pQuellItemProperties)
        {
            if (!mSchritt1VM.EigenschaftenUebernehmen)
            {
                return;
            }

            // --> Eigenschaften löschen
            IList<NcDoNCITEMPROPERTY> tmpAttributeArtikel = pDbItemProperty.GetByItemPlatformCode(pZielItemPlattform.Code);

            if (tmpAttributeArtikel != null)
            {
                foreach (NcDoNCITEMPROPERTY tmpAttribute in tmpAttributeArtikel)
                {
                    // A UVarRelevant of "y" in any case marks a variant-relevant property, which
                    // stays; null is treated as not relevant.
                    if (tmpAttribute.UVarRelevant?.ToLower() == "y")
                    {
                        continue;
                    }

                    // The property's values are removed before the property itself.
                    pDbItemPropertyValue.RemoveAllFromItemProperty(tmpAttribute.Code);

                    pDbItemProperty.DeleteSingle(tmpAttribute);
                }
            }

            // --> Eigenschaften neu anlegen
            if (pQuellItemProperties == null)
            {
                return;
            }

            // The properties the target item platform kept (the variant-relevant ones).
            IList<NcDoNCITEMPROPERTY> tmpZielItemEigenschaften = pDbItemProperty.GetByItemPlatformCode(pZielItemPlattform.Code);

            foreach (NcDoNCITEMPROPERTY tmpQuellItemProperty in pQuellItemProperties)
            {
                if (tmpQuellItemProperty.UVarRelevant == null)
                {
                    // This writes to the shared source object, so the change is still present on
                    // the next target in Start's loop.
                    tmpQuellItemProperty.UVarRelevant = "N";
                }

                if (tmpQuellItemProperty.UVarRelevant?.ToLower() == "y")
                {
                    continue;
                }

                // fällt in diese Kategorie - also bereits vorhanden
                if (tmpZielItemEigenschaften != null && tmpZielItemEigenschaften.Where(x=> x.UPropertyCode == tmpQuellItemProperty.UPropertyCode).FirstOrDefault() != null)
                {
                    continue;
                }

                NcDoNCITEMPROPERTY tmpDo = new NcDoNCITEMPROPERTY();
                tmpDo.InitializeDo(pZielItemPlattform.Code, tmpQuellItemProperty.UPropertyCode);
                tmpDo.CopyDo(tmpQuellItemProperty);

                // tmpDo.Code, read after this Save, becomes the parent key of the value record
                // below.
                pDbItemProperty.Save(tmpDo, false);

                // A value is copied only if the source property has one with a non-empty Code; it
                // is stored as German.
                if (tmpQuellItemProperty.ItemPropertyValue != null && !String.IsNullOrEmpty(tmpQuellItemProperty.ItemPropertyValue.Code))
                {
                    NcDoNCITEMPROPERTYVALUE tmpDoPropertyValue = new NcDoNCITEMPROPERTYVALUE();
                    tmpDoPropertyValue.InitializeDo(tmpDo.Code, (Int32)BoSuppLangs.ln_German);
                    tmpDoPropertyValue.CopyDo(tmpQuellItemProperty.ItemPropertyValue);

                    pDbItemPropertyValue.Save(tmpDoPropertyValue, false);
                }
            }
        }

        /// <summary>
        /// Converts a source marker for use on a target item: the database string is parsed into
        /// NeDataSource and written back out as a string. Only MasterItem can change: if the target
        /// item has no UMasterItemCode, it becomes Keine. Example: a source marker MasterItem on a
        /// target whose UMasterItemCode is blank is written as Keine; Keine and Standardplattform
        /// pass through unchanged.
        /// </summary>
        private String DBSourceUmwandeln(String pQuellDataSource, NcDoNCITEM pDoZielItem)
        {
            NeDataSource tmpQuellDataSource = NcDBCastHelper.DBStringToDataSource(pQuellDataSource);

            switch (tmpQuellDataSource)
            {
                case NeDataSource.Keine:
                case NeDataSource.Standardplattform:
                    break;

                case NeDataSource.MasterItem:

                    if (String.IsNullOrWhiteSpace(pDoZielItem.UMasterItemCode))
                    {
                        tmpQuellDataSource = NeDataSource.Keine;
                    }

                    break;

                default:
                    break;
            }

            return NcDBCastHelper.DataSourceToDBString(tmpQuellDataSource);
        }

        #endregion Methoden
    }
}
