/*
 * Creates unit-of-measure records and keeps an item's per-platform records and per-language texts
 * in step with mapped SAP item data during a migration run. MigrateNcItemPlatforms returns one
 * platform record per PlatformMapping entry, and MigrateNcItemTrans takes that list and handles
 * one text record per platform and mapped language. Both look up existing records in the shared
 * caches AllItemPlatformsDict and AllItemTransDict and add new records to them, so later items in
 * the same run can find them. Platform and text records are written only when Modified is set. The
 * two unit-of-measure methods always save and then give the caller a new static-data object
 * through ref.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        /// <summary>
        /// Returns null after logging an error against the item code when the title or the short
        /// name is null or empty; nothing is saved in that case. Otherwise it saves an empty
        /// measurement record first and then a translation row that points to it.
        /// </summary>
        private NcDoNCUNITOFMEASURETRAN CreateUnitOfMeasure(string pUnitOfMeasureTitle, string pUnitOfMeasureShortName, NcDoOITM pItem, NcMigrationLoggerVM pMigrationLogger, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            if (string.IsNullOrEmpty(pUnitOfMeasureTitle) || string.IsNullOrEmpty(pUnitOfMeasureShortName))
            {
                pMigrationLogger.Error(pItem.ItemCode, "Um eine neue Mengeneinheit anzulegen, muss sowohl der Name wie auch das Kürzel gesetzt sein!");
                return null;
            }
            NcDbNCUNITOFMEASUREMENT tmpDbNcUnitOfMeasurement = new NcDbNCUNITOFMEASUREMENT(pSQLAnbieter);
            NcDoNCUNITOFMEASUREMENT tmpDoNcUnitOfMeasurement = new NcDoNCUNITOFMEASUREMENT();
            tmpDbNcUnitOfMeasurement.Save(tmpDoNcUnitOfMeasurement);

            // The translation reads tmpDoNcUnitOfMeasurement.Code only after that record has been
            // saved. The measurement must therefore be saved before this point, or the translation
            // gets whatever Code the unsaved object holds.
            NcDbNCUNITOFMEASURETRAN tmpDbNcUnitOfMeasureTran = new NcDbNCUNITOFMEASURETRAN(pSQLAnbieter);
            NcDoNCUNITOFMEASURETRAN tmpDoNcUnitOfMeasureTran = new NcDoNCUNITOFMEASURETRAN();
            tmpDoNcUnitOfMeasureTran.UUnitOfMeasureCode = tmpDoNcUnitOfMeasurement.Code;
            // The translation is always written in the standard language from the static data.
            // SysLangCode is cast to int to fit the USysLangCode field.
            tmpDoNcUnitOfMeasureTran.USysLangCode = (int)pStatischeDaten.StandardSprache.SysLangCode;
            tmpDoNcUnitOfMeasureTran.UTitle = pUnitOfMeasureTitle;
            // Only the short name goes through NcTexthelper.Truncate, with a length of 10. The
            // title is stored unchanged.
            tmpDoNcUnitOfMeasureTran.UShortName = NcTexthelper.Truncate(pUnitOfMeasureShortName, 10);
            tmpDbNcUnitOfMeasureTran.Save(tmpDoNcUnitOfMeasureTran);
            // The caller's variable now refers to a new NcStatischeDatenVM. Any reference the
            // caller kept to the old instance is not updated by this.
            pStatischeDaten = new NcStatischeDatenVM();
            return tmpDoNcUnitOfMeasureTran;
        }

        /// <summary>
        /// Rejects a factor of zero or less by logging an error and returning null. For example,
        /// 0.5 is saved, while 0 and -1 are not. pUnitOfMeasureCode is stored as given, without a
        /// check.
        /// </summary>
        private NcDoNCUNITOFMEASUREVAL CreateUnitOfMeasureVal(double pUnitOfMeasureVal, string pUnitOfMeasureCode, NcDoOITM pItem, NcMigrationLoggerVM pMigrationLogger, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            if (pUnitOfMeasureVal <= 0)
            {
                pMigrationLogger.Error(pItem.ItemCode, "Der Faktor der Mengeneinheit muss größer 0 sein!");
                return null;
            }
            NcDbNCUNITOFMEASUREVAL tmpDbNcUnitOfMeasureVal = new NcDbNCUNITOFMEASUREVAL(pSQLAnbieter);
            NcDoNCUNITOFMEASUREVAL tmpDoNcUnitOfMeasureVal = new NcDoNCUNITOFMEASUREVAL();
            tmpDoNcUnitOfMeasureVal.UUnitOfMeasureCode = pUnitOfMeasureCode;
            tmpDoNcUnitOfMeasureVal.UValue = pUnitOfMeasureVal;
            tmpDbNcUnitOfMeasureVal.Save(tmpDoNcUnitOfMeasureVal);
            pStatischeDaten = new NcStatischeDatenVM();
            return tmpDoNcUnitOfMeasureVal;
        }

        /// <summary>
        /// Builds one entry in the result for each PlatformMapping entry, in mapping order. The
        /// list also holds records that were not saved because nothing changed.
        /// </summary>
        private List<NcDoNCITEMPLATFORM> MigrateNcItemPlatforms(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            NcDbNCITEMPLATFORM tmpDbNcItemPlatform = new NcDbNCITEMPLATFORM(pSQLAnbieter);
            List<NcDoNCITEMPLATFORM> tmpItemPlatforms = new List<NcDoNCITEMPLATFORM>();

            foreach (NcPlatformSelectionVM tmpPlatform in this.mMigrationsdaten.PlatformMapping)
            {
                // Scans every cached value on each pass to match item code and platform code. If
                // several records match, the first one found is used.
                NcDoNCITEMPLATFORM tmpNcItemPlatform = AllItemPlatformsDict.FirstOrDefault(p => p.Value.UItemCode == pItem.ItemCode && p.Value.UPlatformCode == tmpPlatform.Code).Value;
                if (tmpNcItemPlatform == null)
                {
                    // A missing record is created with NeDataSource.Keine, the item code and the
                    // platform code. It is not saved yet.
                    tmpNcItemPlatform = new NcDoNCITEMPLATFORM();
                    if (tmpPlatform.Code != "1")
                    {
                        tmpNcItemPlatform.InitializeDo(NeDataSource.Keine, pItem.ItemCode, tmpPlatform.Code);
                    }
                    else
                        tmpNcItemPlatform.InitializeDo(NeDataSource.Keine, pItem.ItemCode, tmpPlatform.Code);
                }

                // The EAN is copied only when the field mapping has a U_EAN column. An empty
                // mapped EAN never clears an EAN that is already stored.
                if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_EAN") != null)
                {
                    String EAN = GetMappedSAPFieldValueByComSuiteFieldName(typeof(NcDoOITM), "U_EAN", pItem, null);
                    if (!String.IsNullOrEmpty(EAN) && EAN != tmpNcItemPlatform.UEAN)
                    {
                        tmpNcItemPlatform.UEAN = EAN;
                    }
                }

                // Only a changed record is written. For example, an existing platform whose EAN
                // already matches causes no save.
                if (tmpNcItemPlatform.Modified)
                {
                    tmpDbNcItemPlatform.Save(tmpNcItemPlatform);
                }

                // A record with a null Code is still returned but is not cached, so later lookups
                // in this run cannot find it. A Code that is already a key is not added again.
                if (tmpNcItemPlatform.Code != null && !AllItemPlatformsDict.ContainsKey(tmpNcItemPlatform.Code))
                    AllItemPlatformsDict.Add(tmpNcItemPlatform.Code, tmpNcItemPlatform);
                tmpItemPlatforms.Add(tmpNcItemPlatform);
            }
            return tmpItemPlatforms;
        }

        /// <summary>
        /// Works through every pair of platform and language. For example, two platforms and three
        /// mapped languages give six text records to look up or create.
        /// </summary>
        private void MigrateNcItemTrans(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, NiSQLAnbieter pSQLAnbieter)
        {
            NcDbNCITEMTRAN tmpDbNcItemTran = new NcDbNCITEMTRAN(pSQLAnbieter);

            foreach (NcDoNCITEMPLATFORM tmpItemPlatform in pItemPlattforms)
            {
                foreach (NcLanguageSelectionVM tmpLanguage in this.mMigrationsdaten.LanguageMapping)
                {
                    // Matches on the platform record's Code and the language's SysLangCode. This
                    // relies on the platform list from MigrateNcItemPlatforms carrying the codes
                    // used by the cache.
                    NcDoNCITEMTRAN tmpNcItemTran = AllItemTransDict.FirstOrDefault(t => t.Value.UItemPlatformCode == tmpItemPlatform.Code && t.Value.USysLangCode == tmpLanguage.SysLangCode).Value;

                    if (tmpNcItemTran == null)
                    {
                        tmpNcItemTran = new NcDoNCITEMTRAN();
                        if (tmpItemPlatform.UPlatformCode != "1")
                        {
                            tmpNcItemTran.InitializeDo(NeDataSource.Keine, tmpItemPlatform.Code, tmpLanguage.SysLangCode);
                        }
                        else
                            tmpNcItemTran.InitializeDo(NeDataSource.Keine, tmpItemPlatform.Code, tmpLanguage.SysLangCode);
                        // A new text record goes into the cache right after initialization, before
                        // any save. The "New ItemTran" log entry is written only when it is
                        // actually added.
                        if (tmpNcItemTran.Code != null && !AllItemTransDict.ContainsKey(tmpNcItemTran.Code))
                        {
                            AllItemTransDict.Add(tmpNcItemTran.Code, tmpNcItemTran);
                            pMigrationLogger.Info("New ItemTran", pItem.ItemCode);
                        }
                    } else
                    {
                        pMigrationLogger.Info("Existing ItemTran", pItem.ItemCode);
                    }

                    // The variable is reused by every field block below, and each block assigns it
                    // afresh before reading it.
                    string Content = null;

                    // Each text field is synced only when the field mapping has its U_ column. The
                    // value is read through the mapping name shown in the call.
                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_Title") != null)
                    {
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Bezeichnung");
                        if (Content != null)
                        {
                            // A null Content leaves the title untouched. A change happens only
                            // when the old and new values differ and they are not both empty. For
                            // example, old null with new "" is skipped, so the record is not
                            // marked modified, while old "A" with new "" clears the title.
                            if (tmpNcItemTran.UTitle != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UTitle)))
                            {
                                pMigrationLogger.Info($"ItemTran UTitle changed: old value {tmpNcItemTran.UTitle} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UTitle = Content;
                            }
                        }
                    }

                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_Description") != null)
                    {
                        // The long description follows the same null and empty rules as the title.
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Beschreibung (Lang)");
                        if (Content != null)
                        {
                            if (tmpNcItemTran.UDescription != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UDescription)))
                            {
                                pMigrationLogger.Info($"ItemTran UDescription changed: old value {tmpNcItemTran.UDescription} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UDescription = Content;
                            }
                        }
                    }

                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_ShortDescription") != null)
                    {
                        // The short description follows the same null and empty rules as the
                        // title.
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Beschreibung (Kurz)");
                        if (Content != null)
                        {
                            if (tmpNcItemTran.UShortDescription != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UShortDescription)))
                            {
                                pMigrationLogger.Info($"ItemTran UShortDescription changed: old value {tmpNcItemTran.UShortDescription} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UShortDescription = Content;
                            }
                        }
                    }

                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_MetaTitle") != null)
                    {
                        // The meta title follows the same rules, so a null mapped value never
                        // overwrites it.
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Meta-Titel");
                        if (Content != null)
                        {
                            if (tmpNcItemTran.UMetaTitle != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UMetaTitle)))
                            {
                                pMigrationLogger.Info($"ItemTran UMetaTitle changed: old value {tmpNcItemTran.UMetaTitle} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UMetaTitle = Content;
                            }
                        }
                    }

                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_MetaDescription") != null)
                    {
                        // The meta description follows the same rules as the fields above.
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Meta-Beschreibung");
                        if (Content != null)
                        {
                            if (tmpNcItemTran.UMetaDescription != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UMetaDescription)))
                            {
                                pMigrationLogger.Info($"ItemTran UMetaDescription changed: old value {tmpNcItemTran.UMetaDescription} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UMetaDescription = Content;
                            }
                        }
                    }

                    if (this.mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_Keywords") != null)
                    {
                        // The keywords follow the same rules. Each change is logged with its old
                        // and new value against the item code.
                        Content = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Keywords");
                        if (Content != null)
                        {
                            if (tmpNcItemTran.UKeywords != Content && (!string.IsNullOrEmpty(Content) || !string.IsNullOrEmpty(tmpNcItemTran.UKeywords)))
                            {
                                pMigrationLogger.Info($"ItemTran UKeywords changed: old value {tmpNcItemTran.UKeywords} new value {Content}", pItem.ItemCode);
                                tmpNcItemTran.UKeywords = Content;
                            }
                        }
                    }

                    // The record is saved only if some field above changed it. A new record with
                    // no mapped content stays unsaved, even though it is already in
                    // AllItemTransDict.
                    if (tmpNcItemTran.Modified)
                    {
                        tmpDbNcItemTran.Save(tmpNcItemTran);
                    }
                }
            }
        }
    }
}
