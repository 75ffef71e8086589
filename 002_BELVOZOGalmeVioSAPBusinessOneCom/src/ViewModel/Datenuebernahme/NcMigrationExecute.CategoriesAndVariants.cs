/*
 * Moves per-item data from the SAP item master into ComSuite structures during migration:
 * cross-selling entries, category trees and variant properties. MigrateNcCategories builds up to
 * three category paths, each from three mapped level fields, and hands them per platform to
 * CreateCategories. CreateCategories finds or creates each level in NCCATEGORY/NCCATEGORYTRAN,
 * links the item platform to the deepest level and deletes links no longer supplied.
 * MigrateVariants resolves the master item and the standard platform "1", runs the variant
 * property mapping once simulated and once for real, then stores the master item code on the
 * variant. AllItemsDict, AllItemCategoriesDict, AllItemPlatformsDict and AllItemPropertiesDict are
 * read as lookups, and CreateCategories keeps AllItemCategoriesDict in step with its deletes and
 * saves.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        /// <summary>
        /// Turns a semicolon-separated list of item codes into cross-selling entries appended to
        /// pCrossSellingProducts; nothing is written to the database here. Codes are trimmed after
        /// splitting, and a code is skipped when AllItemsDict is null or has no item for it.
        /// Entries are de-duplicated only by UCrossItemCode. With "A;B;A" and both codes known, A
        /// and B are each added once. A code already in the list under another cross type keeps its
        /// existing entry and type.
        /// </summary>
        private void GetCrossSellingProducts(string pItemCodes, string pCrossSellingType, string pItemPlattformCode, ref List<NcDoNCITEMCROSS> pCrossSellingProducts, NiSQLAnbieter pSQLAnbieter)
        {
            // Null, empty or whitespace-only input adds nothing and leaves the list unchanged.
            if (string.IsNullOrWhiteSpace(pItemCodes))
            {
                return;
            }

            foreach (string lItemCode in pItemCodes.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries).ToList().Select(s => s.Trim()).ToList())
            {
                NcDoNCITEM lCrossItem = null;
                // The null-conditional call leaves lCrossItem null when the dictionary itself is
                // null, so every code is then skipped.
                this.AllItemsDict?.TryGetValue(lItemCode, out lCrossItem);
                if (lCrossItem == null)
                {
                    continue;
                }

                NcDoNCITEMCROSS lCrossSellingProduct = pCrossSellingProducts.FirstOrDefault(c => c.UCrossItemCode == lItemCode);

                if (lCrossSellingProduct == null)
                {
                    lCrossSellingProduct = new NcDoNCITEMCROSS();
                    lCrossSellingProduct.UCrossItemCode = lItemCode;
                    lCrossSellingProduct.UCrossType = pCrossSellingType;
                    lCrossSellingProduct.UItemPlatformCode = pItemPlattformCode;
                    pCrossSellingProducts.Add(lCrossSellingProduct);
                }
            }
        }

        /// <summary>
        /// Builds the item's category paths from mapped SAP fields and passes them to
        /// CreateCategories once per mapped platform. Category migration is off unless a field
        /// mapping exists for NcCategoryTran.U_Title. Any exception is logged against the item and
        /// stops the remaining platforms. This includes the one First throws when a PlatformMapping
        /// entry has no matching item platform in pItemPlattforms.
        /// </summary>
        private void MigrateNcCategories(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            try
            {
                if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.TableName == "NcCategoryTran" && t.ColumnName == "U_Title") == null)
                {
                    // Kategorien migrieren ist nicht gewünscht
                    return;
                }

                foreach (NcPlatformSelectionVM lPlatform in this.mMigrationsdaten.PlatformMapping)
                {
                    // The values read below are fetched with arguments that do not involve
                    // lPlatform, so the same paths are built for each platform.
                    List<NcKategorie> lNewValues = new List<NcKategorie>(); // Liste aller von SAP neu kommenden Kategorien

                    // Up to three independent category paths are read, from the mapping names "1.
                    // Kategorie" to "3. Kategorie".
                    for (int i = 1; i <= 3; i++)
                    {
                        NcKategorie tmpKategorie = new NcKategorie();
                        string lKategorieValue = string.Empty;

                        string lKat1 = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, $"{i}. Kategorie - 1. Ebene");
                        string lKat2 = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, $"{i}. Kategorie - 2. Ebene");
                        string lKat3 = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, $"{i}. Kategorie - 3. Ebene");

                        // A lower level is used only when every level above it is filled. With
                        // level 1 empty the whole path is dropped, and with level 2 empty a filled
                        // level 3 is ignored. Example: "Schuhe", " Herren", "" gives "Schuhe->
                        // Herren".
                        if (!string.IsNullOrEmpty(lKat1))
                        {
                            lKategorieValue = lKat1;
                            if (!string.IsNullOrEmpty(lKat2))
                            {
                                lKategorieValue += "->" + lKat2;
                                if (!string.IsNullOrEmpty(lKat3))
                                {
                                    lKategorieValue += "->" + lKat3;
                                }
                            }
                        }

                        if (!string.IsNullOrEmpty(lKategorieValue))
                        {
                            // Splitting on "->" also breaks up a single field value that itself
                            // contains "->". Empty segments are dropped, and trimming turns
                            // "Schuhe-> Herren" into the levels "Schuhe" and "Herren". A
                            // single-level value goes into Ebenen as read, without trimming.
                            if (lKategorieValue.Contains("->"))
                            {
                                tmpKategorie.Ebenen = lKategorieValue.Split(new string[] { "->" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                                tmpKategorie.Ebenen = tmpKategorie.Ebenen.Select(s => s.Trim()).ToList();
                                lNewValues.Add(tmpKategorie);
                            }
                            else
                            {
                                tmpKategorie.Ebenen.Add(lKategorieValue);
                                lNewValues.Add(tmpKategorie);
                            }
                        }
                    }

                    // Alte Kategorien holen für den Artikel
                    CreateCategories(pItem.ItemCode, lNewValues, pItemPlattforms.First(p => p.UPlatformCode == lPlatform.Code), pMigrationLogger, ref pStatischeDaten, pSQLAnbieter);
                }
            }
            catch (Exception ex)
            {
                pMigrationLogger.Error(pItem.ItemCode, "Fehler beim MigrateNcCategories. Exception Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Resolves each category path level by level against the static category list and inserts
        /// missing NCCATEGORY and NCCATEGORYTRAN records. It then makes the item platform's
        /// NCITEMCATEGORY links match the deepest level of each path. Links that are not reused are
        /// deleted from the database and from AllItemCategoriesDict, while reused and new links are
        /// saved and registered there. Exceptions are logged against the item code, and records
        /// saved before the exception are not rolled back by this method.
        /// </summary>
        private void CreateCategories(string pItemCode, List<NcKategorie> pCategories, NcDoNCITEMPLATFORM pItemPlatform, NcMigrationLoggerVM pMigrationLogger, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            try
            {
                // Returning here, before any delete, keeps the old links when no paths are
                // supplied.
                if (pCategories == null || pCategories.Count <= 0)
                {
                    return;
                }

                NcDbNCITEMCATEGORY lDbNcItemCategory = new NcDbNCITEMCATEGORY(pSQLAnbieter);

                NcDoNCITEMCATEGORY lNcItemCategory = null;

                // Existing links are matched by the item platform's Code, not its platform code.
                // Reused links are taken from this list itself, so Except below leaves them out of
                // the deletion.
                List<NcDoNCITEMCATEGORY> lCurrentItemCategories = this.AllItemCategoriesDict.Where(c => c.Value.UItemPlatformCode == pItemPlatform.Code).Select(c => c.Value).ToList();
                List<NcDoNCITEMCATEGORY> lNewCategories = new List<NcDoNCITEMCATEGORY>();

                foreach (NcKategorie lKategorie in pCategories)
                {
                    /*
                     * Erster Schritt:
                     * Alle NCCATEGORIES über die gegebenen Ebenen des Artikels herausfinden/anlegen
                     * Alle Categories deren UCatCode mit allen alten NCITEMCATEGORYEN verglichen wird. Wenn es in den alten NCITEMCATEGORYEN einen Eintrag dazu gibt, 
                     * wird der Eintrag nicht gelöscht sondern in die Liste der neuen Value eingetragen
                     */

                    // Bearbeite NCCategories: (NCCategory)
                    //  U_Platform = # zugehörige Platform for item #
                    //  U_Parentcode = for level 1 "" for level else: code of upper level
                    //  Code = Auto-generated
                    string tmpParentCode = null;
                    NcKategorieVM lStaticKategorie = new NcKategorieVM();

                    // Es wird über die vorhandenen Ebenen iteriert. Beispiel: Ebene 1, 2 und 3 dann wird es dreimal iteriert (ein mal für jede Ebene)
                    foreach (string tmpEbene in lKategorie.Ebenen)
                    {
                        pMigrationLogger.Info($"Es wird nach der Kategory mit dem Namen: \"{tmpEbene}\" und dem ParentCode \"{tmpParentCode}\" gesucht.", pItemCode);
                        pMigrationLogger.Info($"Die Liste StatischeDaten.Kategorien hat \"{pStatischeDaten.Kategorien.Count}\" Kategorien", pItemCode);
                        // Zuerst werden die NCCATEGORYEN von der geladenen statischen Daten geholt, also von der Klasse "NcStatischeDatenVM" und nicht aus der DB
                        lStaticKategorie = pStatischeDaten.Kategorien.FirstOrDefault(c => c.Name == tmpEbene && c.ParentCode == tmpParentCode);
                        if (lStaticKategorie == null)
                        {
                            // Eine NCCategory anlegen
                            NcDbNCCATEGORY lDbCategory = new NcDbNCCATEGORY(pSQLAnbieter);
                            NcDoNCCATEGORY lNcCategory = new NcDoNCCATEGORY();
                            lNcCategory.UPlatformCode = pItemPlatform.UPlatformCode;
                            lNcCategory.UParentCode = tmpParentCode;
                            // lNcCategory.Code is read right after SaveSingle, both as the
                            // translation's category code and as the next parent code. This relies
                            // on SaveSingle filling in the generated Code.
                            lDbCategory.SaveSingle(lNcCategory);

                            // Eine NCCATEGORYTRAN anlegen
                            NcDbNCCATEGORYTRAN lDbCategoryTran = new NcDbNCCATEGORYTRAN(pSQLAnbieter);
                            NcDoNCCATEGORYTRAN lNCCategoryTran = new NcDoNCCATEGORYTRAN();
                            lNCCategoryTran.UCategoryCode = lNcCategory.Code;
                            lNCCategoryTran.UTitle = tmpEbene;
                            // The title is stored only in the standard language of the static
                            // data.
                            lNCCategoryTran.USysLangCode = (int)(pStatischeDaten.StandardSprache).SysLangCode;
                            lDbCategoryTran.SaveSingle(lNCCategoryTran);
                            pMigrationLogger.Info($"Es hat keine Kategory gefunden, deswegen wurde die Kategory mit dem Title: \"{tmpEbene}\" und UCategoryCode \"{lNCCategoryTran.UCategoryCode}\" erstellt und in der DB gespeichert", pItemCode);
                            // Die statischen Daten neu holen, da eine neue Kategorie eingefügt wurde.
                            pStatischeDaten = new NcStatischeDatenVM();
                            tmpParentCode = lNcCategory.Code;
                        }
                        else
                        {
                            tmpParentCode = lStaticKategorie.Code;
                        }

                        // Prüfe ob die NCITEMCATEGORY schon vorhanden ist
                        lNcItemCategory = lCurrentItemCategories.FirstOrDefault(c => c.UCategoryCode == tmpParentCode);
                        if (lNcItemCategory == null)
                        {
                            lNcItemCategory = new NcDoNCITEMCATEGORY();
                            lNcItemCategory.UItemPlatformCode = pItemPlatform.Code;
                            lNcItemCategory.UCategoryCode = tmpParentCode;
                        }
                    }
                    // Only the link for the last level of the path is kept. Links found or built
                    // for higher levels are overwritten in the inner loop and not saved. Example:
                    // for "Schuhe->Herren" the item is linked to "Herren" only, and an old link to
                    // "Schuhe" is deleted below.
                    lNewCategories.Add(lNcItemCategory);
                    pMigrationLogger.Info($"Die Liste tmpNewCategories hat \"{lNewCategories.Count}\" Item Kategorien", pItemCode);
                }

                // Lösche alle Item Categories die es nicht mehr gibt
                foreach (NcDoNCITEMCATEGORY lNcItemCategoryDelete in lCurrentItemCategories.Except(lNewCategories))
                {
                    lDbNcItemCategory.Delete(lNcItemCategoryDelete);
                    this.AllItemCategoriesDict.Remove(lNcItemCategoryDelete.Code);
                }

                // Speicher alle neuen ITem Kategories
                foreach (NcDoNCITEMCATEGORY lNewItemCategory in lNewCategories)
                {
                    lDbNcItemCategory.Save(lNewItemCategory);
                    // New links are added to the dictionary under the Code they have after Save,
                    // and a Code already present is not added twice.
                    if (!this.AllItemCategoriesDict.ContainsKey(lNewItemCategory.Code))
                    {
                        this.AllItemCategoriesDict.Add(lNewItemCategory.Code, lNewItemCategory);
                    }
                }
            }
            catch (Exception ex)
            {
                pMigrationLogger.Error(pItemCode, "Fehler beim CreateCategories. Exception Message: " + ex.Message);
            }
        }

        /// <summary>
        /// Links a variant item to its master item. It returns without change unless the mapped
        /// U_MasterItemCode is non-blank and the item exists in AllItemsDict. It needs both the
        /// master's item platform with platform code "1" and the variant's own platform "1", and
        /// logs an error and stops if either is missing. The variant-relevant properties already on
        /// the master platform are handed to AddAllVariantProperties, and UMasterItemCode is
        /// written only after both passes succeed.
        /// </summary>
        private void MigrateVariants(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            string lMasterItemCode = GetMappedSAPFieldValueByComSuiteFieldName(typeof(NcDoOITM), "U_MasterItemCode", pItem, "NcItem");
            if (string.IsNullOrWhiteSpace(lMasterItemCode))
            {
                // Dieser Artikel ist kein Variantenartikel, daher brauche ich hier nix mehr machen
                return;
            }

            NcDoNCITEM tmpNcDoNcitem = null;
            // The item must already be in AllItemsDict, because the master code is written onto
            // that cached object.
            this.AllItemsDict.TryGetValue(pItem.ItemCode, out tmpNcDoNcitem);
            if (tmpNcDoNcitem == null)
            {
                return;
            }

            // Lade die Master-Plattform, die wir für die Varianten-Eigenschaften brauchen (sofern diese noch nicht für die Varianten angelegt wurden)
            NcDoNCITEMPLATFORM tmpNcDoNCMASTERITEMPLATFORM = this.AllItemPlatformsDict.FirstOrDefault(p => p.Value.UItemCode == lMasterItemCode && p.Value.UPlatformCode == "1").Value;
            if (tmpNcDoNCMASTERITEMPLATFORM == null)
            {
                pMigrationLogger.Error(pItem.ItemCode, "Master-Artikel \"" + lMasterItemCode + "\" oder die zugehörige Standard-Plattform nicht gefunden!");
                return;
            }

            // Lade die Standard-Plattform, an der die NCITEMPROPERTIES zu den Variantenartikeln hängen kommen.
            NcDoNCITEMPLATFORM tmpNcItemPlatform = pItemPlattforms.FirstOrDefault(p => p.UPlatformCode == "1");

            if (tmpNcItemPlatform == null)
            {
                pMigrationLogger.Error(pItem.ItemCode, "Keine Standard-ItemPlattform für den Artikel \"" + pItem.ItemCode + "\" gefunden!");
                return;
            }

            // Only properties on the master's standard platform flagged UVarRelevant "Y" count. A
            // non-empty list sets tmpVariantPropertiesAlreadyExist, and the list itself is passed
            // to each property mapping.
            List<NcDoNCITEMPROPERTY> allVariantRelevantItemProps = this.AllItemPropertiesDict.Where(p => p.Value.UItemPlatformCode == tmpNcDoNCMASTERITEMPLATFORM.Code && p.Value.UVarRelevant == "Y").Select(v => v.Value).ToList();
            bool tmpVariantPropertiesAlreadyExist = false;
            if (allVariantRelevantItemProps != null && allVariantRelevantItemProps.Count > 0)
            {
                tmpVariantPropertiesAlreadyExist = true;
            }

            // Migriere Variant
            if (!AddAllVariantProperties(tmpVariantPropertiesAlreadyExist, allVariantRelevantItemProps, pItem, tmpNcItemPlatform, tmpNcDoNCMASTERITEMPLATFORM, pStatischeDaten, pSQLAnbieter, pMigrationLogger, true)) return;
            if (!AddAllVariantProperties(tmpVariantPropertiesAlreadyExist, allVariantRelevantItemProps, pItem, tmpNcItemPlatform, tmpNcDoNCMASTERITEMPLATFORM, pStatischeDaten, pSQLAnbieter, pMigrationLogger, false)) return;

            // Alle neuen Varianteneigenschaften wurde angelegt, jetzt muss das Master-Item Code im Varianten-Artikel noch gesetzt werden.
            if (tmpNcDoNcitem.UMasterItemCode != lMasterItemCode)
            {
                tmpNcDoNcitem.UMasterItemCode = lMasterItemCode;
                NcDbNCITEM lItemDb = new NcDbNCITEM(pSQLAnbieter);
                lItemDb.Update(tmpNcDoNcitem);
            }
        }

        /// <summary>
        /// Runs AddVariantProperty for each of the fifteen numbered name/value mapping pairs,
        /// passing the simulate flag through. At the first pair where AddVariantProperty returns
        /// false it returns false, so later pairs are not processed in that pass. It returns true
        /// only when all fifteen succeed. The property returned through the out parameter is
        /// overwritten by each call and not used.
        /// </summary>
        private bool AddAllVariantProperties(bool pVariantPropertiesAlreadyExist, IList<NcDoNCITEMPROPERTY> pVariantRelevantItemProperties, NcDoOITM pItem, NcDoNCITEMPLATFORM pItemPlattform, NcDoNCITEMPLATFORM pMasterItemPlattform, NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter, NcMigrationLoggerVM pMigrationLogger, bool pSimulate)
        {
            NcDoNCITEMPROPERTY tmpItemProperty = null;

            // Each key is the mapping name of a property's name field and each value the mapping
            // name of its value field, for positions 1 to 15.
            Dictionary<string, string> lVariantPropertyMappingNames = new Dictionary<string, string>()
            {
                { "1. Varianteneigenschaft: Name", "1. Varianteneigenschaft: Wert" }, { "2. Varianteneigenschaft: Name", "2. Varianteneigenschaft: Wert" }, { "3. Varianteneigenschaft: Name", "3. Varianteneigenschaft: Wert" }, { "4. Varianteneigenschaft: Name", "4. Varianteneigenschaft: Wert" }, { "5. Varianteneigenschaft: Name", "5. Varianteneigenschaft: Wert" },
                                                                           { "6. Varianteneigenschaft: Name", "6. Varianteneigenschaft: Wert" }, { "7. Varianteneigenschaft: Name", "7. Varianteneigenschaft: Wert" }, { "8. Varianteneigenschaft: Name", "8. Varianteneigenschaft: Wert" }, { "9. Varianteneigenschaft: Name", "9. Varianteneigenschaft: Wert" }, { "10. Varianteneigenschaft: Name", "10. Varianteneigenschaft: Wert" },
                { "11. Varianteneigenschaft: Name", "11. Varianteneigenschaft: Wert"},{"12. Varianteneigenschaft: Name", "12. Varianteneigenschaft: Wert" }, {"13. Varianteneigenschaft: Name", "13. Varianteneigenschaft: Wert" }, {"14. Varianteneigenschaft: Name", "14. Varianteneigenschaft: Wert" }, {"15. Varianteneigenschaft: Name", "15. Varianteneigenschaft: Wert" }
            };
            foreach (KeyValuePair<string, string> field in lVariantPropertyMappingNames)
            {
                if (!AddVariantProperty(field.Key, field.Value, pVariantPropertiesAlreadyExist, pVariantRelevantItemProperties, pItem, pItemPlattform, pMasterItemPlattform, pStatischeDaten, pSQLAnbieter, pMigrationLogger, pSimulate, out tmpItemProperty))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
