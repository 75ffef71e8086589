/*
 * Migrates one item's prices and images for each of its platforms into the custom price and image
 * tables, keeping the in-memory caches AllItemPricesDict and AllItemImages in step with every save
 * and delete. For prices, each customer group in the price mapping gets a base row with quantity
 * 1, taken from the SAP item's price list through the DI API. Up to seven quantity prices are then
 * read from mapped item fields; they replace the stored quantity prices only when the sorted sets
 * differ. For images, records whose files are missing or duplicated can be pruned first. Mapped
 * picture files are then copied into an item-code folder and saved when the set changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        #region prices
        /// <summary>
        /// Runs once per item. All writes go through one table entity, and the shared cache
        /// AllItemPricesDict is both read and updated, so later items see the rows written here.
        /// </summary>
        private void MigrateNcItemPrice(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            // One entity instance serves every Save and DeleteSingle below for all platforms of
            // the item.
            NcDbNCITEMPRICE tmpDbEntityItemPrice = new NcDbNCITEMPRICE(pSQLAnbieter);

            //Kundengruppenabhaengige Preise    
            foreach (NcDoNCITEMPLATFORM tmpItemPlattform in pItemPlattforms)
            {
                // The group base prices saved here are kept apart from the quantity prices below.
                List<NcDoNCITEMPRICE> tmpBasePrices = new List<NcDoNCITEMPRICE>();
                // Each mapping entry pairs a customer group with a price list; every entry yields
                // exactly one base price row per platform.
                foreach (NcKundengruppeVM tmpGroup in mMigrationsdaten.PriceMapping)
                {
                    Int32 tmpGroupCode = tmpGroup.ID;
                    Int32 tmpPriceList = tmpGroup.Preisliste.ID;
                    // Called once per group and platform, so an item on three platforms with four
                    // groups makes twelve DI API lookups.
                    Double tmpPrice = GetItemPrice(pItem, tmpPriceList);

                    // Reusing a cached row keeps its Code, so the existing record is saved again
                    // instead of a second base row being created for the same platform and group.
                    NcDoNCITEMPRICE tmpDoNCITEMPRICE =
                        AllItemPricesDict?.Values.FirstOrDefault(p => p.UItemPlatformCode == tmpItemPlattform.Code && p.UCustomerGroupCode == tmpGroupCode && p.UQuantityFrom <= 1);
                    if (tmpDoNCITEMPRICE == null)
                    {
                        tmpDoNCITEMPRICE = new NcDoNCITEMPRICE();
                        // The Code produced here may be null, which is why it is checked before
                        // the row is cached.
                        tmpDoNCITEMPRICE.InitializeDo(tmpItemPlattform.Code);

                        tmpDoNCITEMPRICE.UCustomerGroupCode = tmpGroupCode;
                        // Dictionary.Add throws on a duplicate key, so the row is cached only when
                        // it has a Code and the key is not yet present.
                        if (tmpDoNCITEMPRICE.Code != null && !AllItemPricesDict.ContainsKey(tmpDoNCITEMPRICE.Code))
                        {
                            AllItemPricesDict.Add(tmpDoNCITEMPRICE.Code, tmpDoNCITEMPRICE);
                        }
                    }
                    // A matched row with a quantity below 1 is normalised to exactly 1 here, and
                    // the price is overwritten on every run even when unchanged.
                    tmpDoNCITEMPRICE.UPrice = tmpPrice;
                    tmpDoNCITEMPRICE.UQuantityFrom = 1;
                    tmpDbEntityItemPrice.Save(tmpDoNCITEMPRICE);
                    // Collected so these rows can be excluded from the stored set that is compared
                    // with the mapped quantity prices.
                    tmpBasePrices.Add(tmpDoNCITEMPRICE);
                }

                //Mengenabhaengige Preise
                List<NcDoNCITEMPRICE> tmpNewPrices = new List<NcDoNCITEMPRICE>();

                // Slots 1 to 7 are read in turn; each returns null when its mapped fields do not
                // give a usable price.
                tmpNewPrices.Add(GetPrice(1, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(2, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(3, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(4, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(5, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(6, pItem, tmpItemPlattform.Code, pStatischeDaten));
                tmpNewPrices.Add(GetPrice(7, pItem, tmpItemPlattform.Code, pStatischeDaten));

                // Dropping null slots means that, for example, slots 1 and 4 filled give a list of
                // two.
                tmpNewPrices = tmpNewPrices.Where(p => p != null).ToList();
                // When no slot is usable, the stored quantity prices are left untouched rather
                // than deleted.
                if (tmpNewPrices.Count > 0)
                {
                    // Sorting by group, then quantity, then price lets both lists be compared
                    // position by position whatever slot each price came from; slot 1 (group 3,
                    // from 10) and slot 2 (group 2, from 5) end up with group 2 first.
                    tmpNewPrices = tmpNewPrices
                        .OrderBy(p => p.UCustomerGroupCode)
                        .ThenBy(p => p.UQuantityFrom)
                        .ThenBy(p => p.UPrice).ToList();

                    // Stored rows are selected by platform code only, so any row for the platform
                    // that is not a base row of this run counts as an old quantity price.
                    IList<NcDoNCITEMPRICE> tmpOldPrices = AllItemPricesDict
                        ?.Where(p => p.Value.UItemPlatformCode == tmpItemPlattform.Code && !tmpBasePrices.Contains(p.Value))
                        .Select(p => p.Value).ToList();

                    // This holds every stored price for the platform except the group base prices
                    // saved above, so only the quantity prices are compared and replaced.
                    tmpOldPrices = tmpOldPrices
                        .OrderBy(p => p.UCustomerGroupCode)
                        .ThenBy(p => p.UQuantityFrom)
                        .ThenBy(p => p.UPrice).ToList();


                    // True means the stored set differs from the mapped set and must be rewritten.
                    bool tmpIsChanged = false;

                    // A different count alone decides the result, e.g. three stored rows against
                    // two mapped prices.
                    if (tmpNewPrices.Count != tmpOldPrices.Count)
                    {
                        tmpIsChanged = true;
                    }
                    else
                    {
                        // The lists are in the same order, so the first pair that differs in
                        // group, quantity or price marks the set as changed.
                        for (int i = 0; i < tmpNewPrices.Count; i++)
                        {
                            NcDoNCITEMPRICE tmpOldPrice = tmpOldPrices[i];
                            NcDoNCITEMPRICE tmpNewPrice = tmpNewPrices[i];
                            // Prices are compared with exact double equality; 9.99 stored and 9.99
                            // parsed again compare equal because both come from the same kind of
                            // parse.
                            if (tmpOldPrice.UCustomerGroupCode == tmpNewPrice.UCustomerGroupCode && tmpOldPrice.UQuantityFrom == tmpNewPrice.UQuantityFrom && tmpOldPrice.UPrice == tmpNewPrice.UPrice)
                            {
                                continue;
                            }
                            else
                            {
                                tmpIsChanged = true;
                                break;
                            }
                        }
                    }
                    //Wenn nicht gleich alle löschen und neu anlegen
                    if (tmpIsChanged)
                    {
                        //delete the stored quantity prices of tmpItemPlattform.Code
                        tmpOldPrices.ToList().ForEach(tmpDbEntityItemPrice.DeleteSingle);

                        // The in-memory cache is cleared of them as well, so it stays in step with
                        // the table after the database delete.
                        tmpOldPrices.ToList().ForEach(p =>
                        AllItemPricesDict.Remove(p.Code));
                        // Each new price is a freshly initialised object, so the rewritten set
                        // gets new rows rather than updating the deleted ones.
                        foreach (NcDoNCITEMPRICE item in tmpNewPrices)
                        {
                            tmpDbEntityItemPrice.Save(item);
                            if (item.Code != null && !AllItemPricesDict.ContainsKey(item.Code))
                            {
                                AllItemPricesDict.Add(item.Code, item);
                            }
                        }

                    }

                }
            }
        }

        /// <summary>
        /// Reads the three mapped field values for one slot, e.g. slot 2 uses "2. Artikelpreis:
        /// Kundengruppe", "2. Artikelpreis: Ab Menge" and "2. Artikelpreis: Preis", and builds an
        /// unsaved price object or returns null.
        /// </summary>
        private NcDoNCITEMPRICE GetPrice(int pPriceNumber, NcDoOITM pItem, string pItemPlatformCode, NcStatischeDatenVM pStatischeDatenVM)
        {
            String tmpCustomerGroupValue = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, pPriceNumber + ". Artikelpreis: Kundengruppe");
            String tmpQuantityValue = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, pPriceNumber + ". Artikelpreis: Ab Menge");
            String tmpPriceValue = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, pPriceNumber + ". Artikelpreis: Preis");
            Double tmpQuantityDoubleValue = 0;
            Double tmpPriceDoubleValue = 0;

            // A null price becomes empty so the Contains check below cannot throw; the empty value
            // is then rejected.
            if (tmpPriceValue == null)
            {
                tmpPriceValue = string.Empty;
            }

            // A missing quantity means the price applies from quantity 1.
            if (String.IsNullOrEmpty(tmpQuantityValue))
            {
                tmpQuantityValue = "1";
            }
            // A comma in either value switches both to German parsing: "12,50" parses as 12.5 with
            // de-DE, and "12.50" as 12.5 with en-GB.
            IFormatProvider tmpCulture = CultureInfo.CreateSpecificCulture("en-GB");
            if (tmpQuantityValue.Contains(',') || tmpPriceValue.Contains(','))
            {
                tmpCulture = CultureInfo.CreateSpecificCulture("de-DE");
            }

            // NumberStyles.Float allows no group separators, so a value like "1.234,50" fails to
            // parse and the slot is skipped; zero or negative quantities and prices are skipped as
            // well.
            if (String.IsNullOrEmpty(tmpCustomerGroupValue) ||
                String.IsNullOrEmpty(tmpPriceValue) ||
                !Double.TryParse(tmpQuantityValue, System.Globalization.NumberStyles.Float, tmpCulture, out tmpQuantityDoubleValue) ||
                !Double.TryParse(tmpPriceValue, System.Globalization.NumberStyles.Float, tmpCulture, out tmpPriceDoubleValue) ||
                tmpQuantityDoubleValue <= 0 ||
                tmpPriceDoubleValue <= 0)
            {
                return null;
            }

            // The group name is matched case-insensitively through ToLower, so "Händler" and
            // "händler" find the same group.
            NcDoOCRG tmpGroup = pStatischeDatenVM.Kundengruppen.FirstOrDefault(k => k.GroupName.ToLower() == tmpCustomerGroupValue.ToLower());

            // An unknown group name drops the slot instead of failing the item.
            if (tmpGroup == null)
            {
                return null;
            }
            // A new object is always returned; whether it replaces stored rows is decided by the
            // comparison in the caller.
            NcDoNCITEMPRICE tmpDoPrice = new NcDoNCITEMPRICE();
            tmpDoPrice.InitializeDo(pItemPlatformCode);
            tmpDoPrice.UCustomerGroupCode = tmpGroup.GroupCode;
            tmpDoPrice.UPrice = tmpPriceDoubleValue;
            tmpDoPrice.UQuantityFrom = tmpQuantityDoubleValue;
            return tmpDoPrice;
        }
        /// <summary>
        /// Returns 0 when the item is not found or when the price list is not on the item. A 0
        /// price is still saved as the base price by the caller. An error of the DI API call is
        /// logged and passed on, so the stored price stays as it is.
        /// </summary>
        private Double GetItemPrice(NcDoOITM pItem, Int32 pPriceList)
        {
            //Artikelpreise
            Double tmpPriceValue = 0;
            // Kept outside the try so the finally block can release it even when GetBusinessObject
            // or GetByKey throws.
            SAPbobsCOM.Items tmpOItmObject = null;
            try
            {
                tmpOItmObject = (SAPbobsCOM.Items)NcEnvironment.CompanyErstellen().GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                // GetByKey returning false leaves the result at 0.
                if (tmpOItmObject.GetByKey(pItem.ItemCode))
                {
                    //Artikelpreis ermitteln
                    for (int i = 0; i < tmpOItmObject.PriceList.Count; i++)
                    {
                        // DI API line collections expose one current line, so each line must be
                        // selected before its PriceList and Price are read.
                        tmpOItmObject.PriceList.SetCurrentLine(i);
                        // The first line with the requested price list number wins.
                        if (tmpOItmObject.PriceList.PriceList == pPriceList)
                        {
                            tmpPriceValue = tmpOItmObject.PriceList.Price;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                NcLogger.Instance.Error("Fehler beim GetItemPrice. Exception Message: " + ex.Message);
                throw;
            }
            finally
            {
                // Runs on success and on error, so the COM object is released and
                // CompanyFreigebeDatumSetzen is called for every lookup.
                NcDIAPIHelper.ComObjektFreigeben(ref tmpOItmObject);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
            return tmpPriceValue;
        }
        #endregion
        #region Image
        /// <summary>
        /// Runs once per item and platform, updating the shared AllItemImages cache so later items
        /// and platforms see the records saved or deleted here.
        /// </summary>
        private void MigrateNcItemImages(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, String pBitmapPath, NiSQLAnbieter pSQLAnbieter, ref NcStatischeDatenVM pStatischeDaten)
        {
            NcDbNCITEMIMAGE tmpDbNCITEMIMAGE = new NcDbNCITEMIMAGE(pSQLAnbieter);

            foreach (NcDoNCITEMPLATFORM tmpItemPlattform in pItemPlattforms)
            {
                List<NcDoNCITEMIMAGE> tmpNewImageList = new List<NcDoNCITEMIMAGE>();
                Boolean tmpImagesChanged = false;

                // Pruning runs only when the FehlendeBilder option is set; otherwise stored
                // records are kept even if their files are gone.
                if (mMigrationsdaten.FehlendeBilder)
                {
                    // Stored images are loaded per platform in the language of the static data.
                    IList<NcDoNCITEMIMAGE> tmpImagesAll = tmpDbNCITEMIMAGE.BilderAbrufen(tmpItemPlattform.Code, pStatischeDaten.Sprache.SysLangCode);
                    String tmpBildpfad = "";
                    foreach (NcDoNCITEMIMAGE tmpDBImage in tmpImagesAll)
                    {
                        // A record is deleted when its file is found neither at its stored path
                        // nor at the locations ExistImage tries.
                        if (ExistImage(pBitmapPath, tmpDBImage.UFileName, pItem.ItemCode, out tmpBildpfad) == false)
                        {
                            tmpDbNCITEMIMAGE.DeleteSingle(tmpDBImage);

                            if (AllItemImages.Contains(tmpDBImage))
                            {
                                AllItemImages.Remove(tmpDBImage);
                            }
                        }
                    }

                    foreach (NcDoNCITEMIMAGE tmpDBImage in tmpImagesAll)
                    {
                        // A record whose file name lacks the item code points at the bitmap root;
                        // when an identical copy also exists in the item-code folder, that record
                        // is removed.
                        if (!(tmpDBImage.UFileName.Contains(pItem.ItemCode)) && ExistDoubleImage(pBitmapPath, Path.GetFileName(tmpDBImage.UFileName), pItem.ItemCode) == true)
                        {

                            tmpDbNCITEMIMAGE.DeleteSingle(tmpDBImage);

                            if (AllItemImages.Contains(tmpDBImage))
                            {
                                AllItemImages.Remove(tmpDBImage);
                            }
                        }
                    }
                }
                //Bildmigration
                foreach (NcUserFieldSelectionVM tmpFieldName in mMigrationsdaten.ImageMapping)
                {
                    // Reset for each mapped field so a value from the previous field cannot leak
                    // into this one.
                    string tmpFileName = string.Empty;
                    //Bild-Pfad ermitteln and ggf. kopieren
                    string tmpBildpfad = string.Empty;

                    string tmpCopyFrom = string.Empty;
                    string tmpCopyTo = String.Empty;

                    // Only the path value is used from here; the copy target returned is replaced
                    // below.
                    GetMappedSAPFieldValueBySAPFieldName(
                     typeof(NcDoOITM), tmpFieldName.FieldName, pItem, out tmpBildpfad, out tmpCopyTo);

                    if (!String.IsNullOrEmpty(tmpBildpfad))
                    {
                        Boolean tmpBildKopiert = false;

                        tmpCopyFrom = tmpBildpfad;

                        // Field values other than "PicturName" fields are treated as relative to
                        // the bitmap path, unless they already contain it; a "PicturName" value
                        // is joined to the bitmap path only when it is relative.
                        if (!tmpFieldName.FieldName.Contains("PicturName"))
                        {
                            // A path that already contains the bitmap path is used as it is.
                            if (!tmpBildpfad.Contains(pBitmapPath))
                            {
                                tmpCopyFrom = Path.Combine(pBitmapPath, tmpBildpfad);
                            }

                        }
                        else if (!Path.IsPathRooted(tmpBildpfad))
                        {
                            // The item's own picture field holds a file name in the bitmap folder.
                            tmpCopyFrom = Path.Combine(pBitmapPath, tmpBildpfad);
                        }
                        // Every picture is copied into a folder named after the item code below
                        // the bitmap path, e.g. bitmap\A100.
                        tmpCopyTo = Path.Combine(pBitmapPath, pItem.ItemCode);
                        //Bild in das Bilderverzeichnis des Mandanten kopieren
                        if (CheckExistAndCopyFile(tmpCopyFrom, tmpCopyTo, pMigrationLogger, out tmpFileName, out tmpBildKopiert))
                        {
                            // The stored name is relative to the bitmap path, e.g. "A100\pic.jpg"
                            // for item A100.
                            tmpFileName = Path.Combine(pItem.ItemCode, tmpFileName);
                            if (tmpBildKopiert)
                            {
                                tmpImagesChanged = true;
                            }
                            //Wennes das Bild nicht gibt gibt es auch nichts zu speichern
                            NcDoNCITEMIMAGE tmpItemImage = AllItemImages.FirstOrDefault(i => i.UItemPlatformCode == tmpItemPlattform.Code && i.UFileName == tmpFileName);
                            if (tmpItemImage != null)
                            {
                                tmpNewImageList.Add(tmpItemImage);
                            }
                            else
                            {
                                tmpImagesChanged = true;
                                // The order is the new image's position counting from 1, so the
                                // third picture in the list gets 3.
                                int tmpOrder = tmpNewImageList.Count;
                                tmpOrder++;
                                tmpItemImage = new NcDoNCITEMIMAGE();
                                tmpItemImage.InitializeDo(tmpItemPlattform.Code);
                                tmpItemImage.UFileName = tmpFileName;
                                tmpItemImage.UItemPlatformCode = tmpItemPlattform.Code;
                                tmpItemImage.UOrder = tmpOrder;
                                tmpNewImageList.Add(tmpItemImage);
                            }

                        }
                    }
                }
                //Wenn Bildanzahl geaendert - Update
                if (AllItemImages.Where(i => i.UItemPlatformCode == tmpItemPlattform.Code).Count() != tmpNewImageList.Count)
                {
                    tmpImagesChanged = true;
                }

                // Nothing is written when every picture already had a record and no file was
                // copied.
                if (tmpImagesChanged)
                {
                    foreach (NcDoNCITEMIMAGE tmpItemImage in tmpNewImageList)
                    {
                        tmpDbNCITEMIMAGE.Save(tmpItemImage);
                        if (!AllItemImages.Contains(tmpItemImage))
                        {
                            AllItemImages.Add(tmpItemImage);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks for an image file, leaving the last path tried in pBildPfad. It tries the name as
        /// given, then bitmap\name; if the name lacks the item code, it also tries
        /// bitmap\ItemCode\name. For item A100, "pic.jpg" is tried as bitmap\pic.jpg and then
        /// bitmap\A100\pic.jpg.
        /// </summary>
        private bool ExistImage(string pBitmapPath, String pName, String pItemCode, out string pBildPfad)
        {
            bool tmpreturn = false;
            pBildPfad = pName;
            if (File.Exists(pBildPfad))
            {
                return true;
            }
            else
            {
                // A name containing the item code is already item-relative, so only bitmap\name is
                // tried for it.
                if (!pBildPfad.Contains(pItemCode))
                {
                    pBildPfad = Path.Combine(pBitmapPath, pName);
                    if (File.Exists(pBildPfad))
                    {
                        tmpreturn = true;
                    }
                    else
                    {
                        // Prüfen, ob Bild im Itemcode-Ordner liegt
                        pBildPfad = Path.Combine(pBitmapPath, Path.Combine(pItemCode, pName));
                        tmpreturn = File.Exists(pBildPfad);
                    }
                    return tmpreturn;
                }
                else
                {
                    pBildPfad = Path.Combine(pBitmapPath, pName);
                    return File.Exists(pBildPfad);
                }
            }
        }
        /// <summary>
        /// Returns true only when the file exists both in the bitmap root and in the item-code
        /// folder and FilesAreEqual reports the two as equal; any missing file gives false.
        /// </summary>
        public static bool ExistDoubleImage(string pBitmapPath, string pBildName, string pItemCode)
        {
            string imagepath1 = "";
            string imagepath2 = "";
            if (File.Exists(Path.Combine(pBitmapPath, pBildName)))
            {
                imagepath1 = Path.Combine(pBitmapPath, pBildName);
            }
            else
            {
                return false;
            }
            if (File.Exists(Path.Combine(pBitmapPath, Path.Combine(pItemCode, pBildName))))
            {
                imagepath2 = Path.Combine(pBitmapPath, Path.Combine(pItemCode, pBildName));
            }
            else
            {
                return false;
            }
            if (String.IsNullOrEmpty(imagepath2)|| String.IsNullOrEmpty(imagepath1))
            {
                return false;
            }
            FileInfo info2 = new FileInfo(imagepath2);
            FileInfo info1 = new FileInfo(imagepath1);
            // The first file passed is the item-folder copy and the second is the root file.
            if (FilesAreEqual(info2, info1))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion

    }
}
