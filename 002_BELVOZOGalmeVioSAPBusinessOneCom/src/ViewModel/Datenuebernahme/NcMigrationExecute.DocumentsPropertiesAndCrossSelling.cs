/*
 * Migrates the document, property and cross-selling data of one SAP item (NcDoOITM) into
 * per-platform rows, handling each of the item's platforms in turn. Each method reads mapped SAP
 * field values through GetMappedSAPFieldValueBySAPFieldName or GetMappedSAPFieldValueByMappingName
 * and compares the result with in-memory caches such as AllItemDocuments, AllItemPropertiesDict,
 * AllItemPropertyValuesDict, AllPropertyValues, AllPropertyValueTrans and AllItemCrossDict. It
 * writes to the database only when it finds a difference, then updates those caches so later calls
 * compare against the new state. The mappings come from mMigrationsdaten. MigrateNcProperties
 * wraps its writes in StartBatching and StopBatching and runs the collected SQL at the end, while
 * the other two methods save directly.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        #region Methoden

        /// <summary>
        /// Migriert die Dokumente eines Artikels.
        /// </summary>
        /// <param name="pItem">Datenbankobjekt des Artikels.</param>
        /// <param name="pItemPlattforms">Plattformen des Artikels.</param>
        /// <param name="pSQLAnbieter">Interface zur Datenbankaufgabe.</param>
        private void MigrateNcItemDocuments(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, string pAttachmentPath, NiSQLAnbieter pSQLAnbieter)
        {
            // One database helper serves all platforms of the item.
            NcDbNCITEMDOCUMENT tmpDbItemDocument = new NcDbNCITEMDOCUMENT(pSQLAnbieter);

            foreach (NcDoNCITEMPLATFORM tmpItemPlattform in pItemPlattforms)
            {
                // Collects every document row that should exist for this platform after the
                // migration, covering both reused cached rows and newly created ones.
                List<NcDoNCITEMDOCUMENT> tmpNewItemDocumentsList = new List<NcDoNCITEMDOCUMENT>();
                bool tmpIsChanged = false;

                // Each mapped user field can name at most one file, and fields whose SAP value is
                // empty are skipped.
                foreach (NcUserFieldSelectionVM tmpUF in mMigrationsdaten.DocumentMapping)
                {
                    string tmpFileName = String.Empty;
                    string tmpSapFieldValue = String.Empty;
                    string tmpSapFieldValueID = String.Empty;
                    // Only the field value is used here; the ID output is ignored.
                    GetMappedSAPFieldValueBySAPFieldName(typeof(NcDoOITM), tmpUF.FieldName, pItem, out tmpSapFieldValue, out tmpSapFieldValueID);
                    if (!String.IsNullOrEmpty(tmpSapFieldValue))
                    {
                        bool tmpFileChanged = false;
                        // A file for which CheckExistAndCopyFile returns false is left out of the
                        // new list, which can make the list shorter than the cached set and so
                        // trigger the count check below.
                        if (CheckExistAndCopyFile(tmpSapFieldValue, pAttachmentPath, pMigrationLogger, out tmpFileName, out tmpFileChanged))
                        {
                            // A file that was copied or downloaded anew counts as a change, so the
                            // document list is written again.
                            if (tmpFileChanged)
                            {
                                tmpIsChanged = true;
                            }
                            // An existing row matches only when both the platform code and the
                            // exact file name returned by the copy step are equal.
                            NcDoNCITEMDOCUMENT tmpItemDocument = AllItemDocuments.FirstOrDefault(i => i.UItemPlatformCode == tmpItemPlattform.Code && i.UFileName == tmpFileName);
                            if (tmpItemDocument != null)
                            {
                                // A reused row on its own does not mark the platform as changed.
                                tmpNewItemDocumentsList.Add(tmpItemDocument);
                            }
                            else
                            {
                                // No cached row exists for this file on this platform, so it is a
                                // new document and the platform must be written.
                                tmpIsChanged = true;
                                tmpItemDocument = new NcDoNCITEMDOCUMENT();
                                tmpItemDocument.InitializeDo(tmpItemPlattform.Code);
                                tmpItemDocument.UFileName = tmpFileName;
                                tmpItemDocument.UItemPlatformCode = tmpItemPlattform.Code;
                                tmpNewItemDocumentsList.Add(tmpItemDocument);
                            }
                        }
                    }
                }
                // The count check catches documents that are no longer mapped. For example, if the
                // cache holds 3 rows for this platform and only 2 files resolve now, every
                // remaining file may match, yet the set has still changed.
                if (AllItemDocuments.Where(i => i.UItemPlatformCode == tmpItemPlattform.Code).Count() != tmpNewItemDocumentsList.Count)
                {
                    tmpIsChanged = true;
                }
                if (tmpIsChanged)
                {
                    // When anything changed, every row of the new list is saved, including reused
                    // rows that did not change themselves.
                    foreach (NcDoNCITEMDOCUMENT tmpNewItemDocument in tmpNewItemDocumentsList)
                    {
                        tmpDbItemDocument.Save(tmpNewItemDocument);
                        // New rows go into the shared cache so that later calls find them by
                        // platform code and file name.
                        if (!AllItemDocuments.Contains(tmpNewItemDocument))
                        {
                            AllItemDocuments.Add(tmpNewItemDocument);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Migriert die Eigenschaften eines Artikels.
        /// </summary>
        /// <param name="pItem">Datenbankobjekt des Artikels.</param>
        /// <param name="pItemPlattforms">Plattformen des Artikels.</param>
        /// <param name="pSQLAnbieter">Interface zur Datenbankaufgabe.</param>
        /// <param name="pStopwatchService">Stoppuhr-Dienst</param>
        public void MigrateNcProperties(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, NiSQLAnbieter pSQLAnbieter, NcStopwatchService pStopwatchService = null)
        {
            // From here on, saves and deletes made through pSQLAnbieter collect their statements,
            // and these run together at the end of the method.
            pSQLAnbieter.StartBatching();

            NcDbNCITEMPROPERTY tmpDbItemProperty = new NcDbNCITEMPROPERTY(pSQLAnbieter);
            NcDbNCITEMPROPERTYVALUE tmpDbNCITEMPROPERTYVALUE = new NcDbNCITEMPROPERTYVALUE(pSQLAnbieter);

            foreach (NcDoNCITEMPLATFORM tmpItemPlattform in pItemPlattforms)
            {
                // Builds this platform's subset of the global item-property cache, keyed by the
                // code's string form. Entries without a code are skipped, and for a duplicate key
                // the first entry wins.
                Dictionary<string, NcDoNCITEMPROPERTY> tmpDoNCITEMPROPERTYDict_Plattform = new Dictionary<string, NcDoNCITEMPROPERTY>();
                foreach (KeyValuePair<string, NcDoNCITEMPROPERTY> tmpItemProperty in AllItemPropertiesDict)
                {
                    if (tmpItemProperty.Value.UItemPlatformCode == tmpItemPlattform.Code)
                    {
                        if (tmpItemProperty.Value.Code != null && !tmpDoNCITEMPROPERTYDict_Plattform.ContainsKey(tmpItemProperty.Value.Code.ToString()))
                        {
                            tmpDoNCITEMPROPERTYDict_Plattform.Add(tmpItemProperty.Value.Code.ToString(), tmpItemProperty.Value);
                        }
                    }
                }

                foreach (NcEigenschaftVM tmpEigenschaftenVM in mMigrationsdaten.PropertyMappingDict.Values)
                {
                    // FirstOrDefault on key/value pairs yields a default pair when nothing
                    // matches, so its Value is then null and the property is treated as not yet
                    // existing.
                    NcDoNCITEMPROPERTY tmpDoNCITEMPROPERTY_Plattform_Code = tmpDoNCITEMPROPERTYDict_Plattform.FirstOrDefault(v => v.Value.UPropertyCode == tmpEigenschaftenVM.Code).Value;
                    // An existing item property flagged UVarRelevant "Y" is skipped entirely.
                    // Missing ones, or ones with any other flag or no flag, are migrated.
                    if (tmpDoNCITEMPROPERTY_Plattform_Code == null || tmpDoNCITEMPROPERTY_Plattform_Code.UVarRelevant == null ||
                        tmpDoNCITEMPROPERTY_Plattform_Code.UVarRelevant != "Y")
                    {
                        NcDoNCPROPERTY tmpDoProperty = null;
                        // A mapping whose property code is not in AllPropertiesDict is ignored.
                        AllPropertiesDict.TryGetValue(tmpEigenschaftenVM.Code, out tmpDoProperty);
                        if (tmpDoProperty != null)
                        {
                            string tmpSapFieldValue = String.Empty;
                            string tmpSapFieldValueID = String.Empty;
                            GetMappedSAPFieldValueBySAPFieldName(typeof(NcDoOITM), tmpEigenschaftenVM.Field.DatabaseColumnName, pItem, out tmpSapFieldValue, out tmpSapFieldValueID);

                            bool tmpPropertyValueNotExist = false;

                            // The value counts as absent when it is empty, or when it parses to
                            // zero once commas and dots are removed. For example, "0,00" becomes
                            // "000" and parses to 0, so it is absent. "1.5" becomes "15", so it is
                            // present. "abc" fails to parse, so it also counts as present.
                            double tmpValue = -1;
                            if (String.IsNullOrEmpty(tmpSapFieldValue) || double.TryParse(tmpSapFieldValue.Replace(",", "").Replace(".", ""), out tmpValue) && tmpValue == 0)
                            {
                                tmpPropertyValueNotExist = true;
                            }

                            // This is the current item property of this platform for the master
                            // property, or null if there is none. It decides below whether to
                            // create, update or delete.
                            NcDoNCITEMPROPERTY tmpDoNCITEMPROPERTYExist =
                                tmpDoNCITEMPROPERTYDict_Plattform == null ?
                                null :
                                tmpDoNCITEMPROPERTYDict_Plattform.FirstOrDefault(p => p.Value.UPropertyCode == tmpDoProperty.Code).Value;
                            // A present value creates or updates the item property and its value.
                            // An absent value deletes them.
                            if (!tmpPropertyValueNotExist)
                            {
                                if (tmpDoNCITEMPROPERTYExist == null)
                                {
                                    // A new item property is initialized with the platform code
                                    // and property code. It is saved before any value is linked to
                                    // it.
                                    tmpDoNCITEMPROPERTYExist = new NcDoNCITEMPROPERTY();
                                    tmpDoNCITEMPROPERTYExist.InitializeDo(tmpItemPlattform.Code, tmpDoProperty.Code);
                                    tmpDbItemProperty.Save(tmpDoNCITEMPROPERTYExist, mIsBatching);
                                    // The new item property joins the global cache only when it
                                    // has a code after saving, because the cache is keyed by that
                                    // code.
                                    if (tmpDoNCITEMPROPERTYExist.Code != null && !AllItemPropertiesDict.ContainsKey(tmpDoNCITEMPROPERTYExist.Code.ToString()))
                                    {
                                        AllItemPropertiesDict.Add(tmpDoNCITEMPROPERTYExist.Code.ToString(), tmpDoNCITEMPROPERTYExist);
                                    }
                                }
                                // The work runs once per mapped language. For type "C", the lookup
                                // does not depend on the language, so every pass resolves to the
                                // same value code.
                                foreach (NcLanguageSelectionVM tmpLanguage in mMigrationsdaten.LanguageMapping)
                                {
                                    // Type "C" properties link to a predefined value through a
                                    // value code, rather than storing their own value row.
                                    if (tmpDoProperty.UValueType == "C")
                                    {
                                        // Candidates are German translations whose title equals
                                        // the SAP value regardless of case. Translations with a
                                        // null title drop out through the null-conditional
                                        // operator.
                                        List<NcDoNCPROPERTYVALUETRAN> tmpDoPropertyValueTRANs = AllPropertyValueTrans.Where(t => t.UTitle?.ToUpper() == tmpSapFieldValue.ToUpper() &&
                                        t.USysLangCode == Convert.ToInt32(BoSuppLangs.ln_German)).ToList();
                                        NcDoNCPROPERTYVALUETRAN tmpDoNCPROPERTYVALUETRANSAP = null;
                                        if (tmpDoPropertyValueTRANs.Count > 0)
                                        {
                                            // Sprache Deutsch gilt für alle.
                                            tmpDoNCPROPERTYVALUETRANSAP =
                                            tmpDoPropertyValueTRANs.FirstOrDefault(t => AllPropertyValues.FirstOrDefault(v => v.Code == t.UPropertyValueCode && v.UPropertyCode == tmpEigenschaftenVM.Code) != null);
                                        }
                                        if (tmpDoNCPROPERTYVALUETRANSAP == null)
                                        {
                                            // With no matching value, a new value and its German
                                            // translation are created, and the standard
                                            // translation supplies the value code. The call
                                            // returns null only for a null property, which is
                                            // already excluded here.
                                            tmpDoNCPROPERTYVALUETRANSAP = CreatePropertyValueAndValueTran(tmpDoProperty, tmpSapFieldValue, tmpSapFieldValueID, Convert.ToInt32(BoSuppLangs.ln_German), pSQLAnbieter).StandardUebersetzung;
                                        }

                                        // The code is assigned only when it differs, and the item
                                        // property is written only if it reports Modified.
                                        if (tmpDoNCITEMPROPERTYExist.UPropertyValueCode != tmpDoNCPROPERTYVALUETRANSAP.UPropertyValueCode)
                                        {
                                            tmpDoNCITEMPROPERTYExist.UPropertyValueCode = tmpDoNCPROPERTYVALUETRANSAP.UPropertyValueCode;
                                        }
                                        if (tmpDoNCITEMPROPERTYExist.Modified)
                                        {
                                            tmpDbItemProperty.Save(tmpDoNCITEMPROPERTYExist, mIsBatching);
                                        }
                                    }
                                    else
                                    {
                                        NcDoNCITEMPROPERTYVALUE tmpDoNCITEMPROPERTYVALUE = null;
                                        // The value cache holds one entry per item property code,
                                        // whatever its language.
                                        AllItemPropertyValuesDict.TryGetValue(tmpDoNCITEMPROPERTYExist.Code, out tmpDoNCITEMPROPERTYVALUE);
                                        if (tmpDoNCITEMPROPERTYVALUE == null)
                                        {
                                            tmpDoNCITEMPROPERTYVALUE = new NcDoNCITEMPROPERTYVALUE();
                                            // A new value row is initialized with the item
                                            // property code and the language of the current pass.
                                            tmpDoNCITEMPROPERTYVALUE.InitializeDo(tmpDoNCITEMPROPERTYExist.Code, tmpLanguage.SysLangCode);
                                        }
                                        // Types "S" and "H" store the SAP text, "D" a double and
                                        // "I" an integer. Any other type leaves the value
                                        // unchanged.
                                        switch (tmpDoProperty.UValueType)
                                        {
                                            case "S":
                                                // Immer SAP-Wert in Datenbank übernehmen.
                                                if (tmpDoNCITEMPROPERTYVALUE.UTextValue != tmpSapFieldValue)
                                                {
                                                    tmpDoNCITEMPROPERTYVALUE.UTextValue = tmpSapFieldValue;
                                                }
                                                break;
                                            case "H":
                                                // Immer SAP-Wert in Datenbank übernehmen.
                                                if (tmpDoNCITEMPROPERTYVALUE.UTextValue != tmpSapFieldValue)
                                                {
                                                    tmpDoNCITEMPROPERTYVALUE.UTextValue = tmpSapFieldValue;
                                                }
                                                break;
                                            case "D":
                                                double tmpDoubleValue = 0;
                                                // double.TryParse uses the current culture. On
                                                // failure, the error is logged against the item code
                                                // and the stored value keeps its previous content.
                                                if (double.TryParse(tmpSapFieldValue, out tmpDoubleValue))
                                                {
                                                    // Immer SAP-Wert in Datenbank übernehmen.
                                                    if (tmpDoNCITEMPROPERTYVALUE.UDoubleValue != tmpDoubleValue)
                                                    {
                                                        tmpDoNCITEMPROPERTYVALUE.UDoubleValue = tmpDoubleValue;
                                                    }
                                                }
                                                else
                                                {
                                                    pMigrationLogger.Error(pItem.ItemCode, $"SAP-Feldwert /{tmpSapFieldValue}/ der Eigenschaft mit der ID /{tmpDoProperty.Code}/ konnte nicht in eine Gleitkommazahl konvertiert werden!");
                                                }
                                                break;
                                            case "I":
                                                int tmpIntValue = 0;
                                                // On failure, the error is logged the same way and
                                                // the previous integer value is kept.
                                                if (int.TryParse(tmpSapFieldValue, out tmpIntValue))
                                                {
                                                    // Immer SAP-Wert in Datenbank übernehmen.
                                                    if (tmpDoNCITEMPROPERTYVALUE.UIntValue != tmpIntValue)
                                                    {
                                                        tmpDoNCITEMPROPERTYVALUE.UIntValue = tmpIntValue;
                                                    }
                                                }
                                                else
                                                {
                                                    pMigrationLogger.Error(pItem.ItemCode, $"SAP-Feldwert /{tmpSapFieldValue}/ der Eigenschaft mit der ID /{tmpDoProperty.Code}/ konnte nicht in eine Ganzzahl konvertiert werden!");
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                        // Unchanged values are not written again.
                                        if (tmpDoNCITEMPROPERTYVALUE.Modified)
                                        {
                                            tmpDbNCITEMPROPERTYVALUE.Save(tmpDoNCITEMPROPERTYVALUE, mIsBatching);
                                            // The cache is keyed by the item property code, like
                                            // the lookup above.
                                            if (tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode != null)
                                            {
                                                if (!AllItemPropertyValuesDict.ContainsKey(tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode))
                                                {
                                                    AllItemPropertyValuesDict.Add(tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode, tmpDoNCITEMPROPERTYVALUE);
                                                }
                                                else
                                                {
                                                    // Replacing an existing entry keeps the cache
                                                    // pointing at the object that was just saved.
                                                    AllItemPropertyValuesDict[tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode] = tmpDoNCITEMPROPERTYVALUE;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // An absent SAP value removes the item property together with any
                                // value row.
                                if (tmpDoNCITEMPROPERTYExist != null)
                                {
                                    // Type "C" item properties have no value row, so only the
                                    // other types delete values first.
                                    if (tmpDoProperty.UValueType != "C")
                                    {
                                        foreach (NcLanguageSelectionVM tmpLanguage in mMigrationsdaten.LanguageMapping)
                                        {
                                            NcDoNCITEMPROPERTYVALUE tmpDoNCITEMPROPERTYVALUE = null;
                                            AllItemPropertyValuesDict.TryGetValue(tmpDoNCITEMPROPERTYExist.Code, out tmpDoNCITEMPROPERTYVALUE);
                                            // The cached value is deleted only in the pass whose
                                            // language matches its own. Because the cache holds
                                            // one value per item property, at most one pass
                                            // deletes it.
                                            if (tmpDoNCITEMPROPERTYVALUE != null && tmpDoNCITEMPROPERTYVALUE.USysLangCode != tmpLanguage.SysLangCode)
                                            {
                                                tmpDoNCITEMPROPERTYVALUE = null;
                                            }
                                            if (tmpDoNCITEMPROPERTYVALUE != null)
                                            {
                                                // The value is deleted before its item property, and
                                                // its cache entry is removed so later lookups do not
                                                // find it.
                                                tmpDbNCITEMPROPERTYVALUE.DeleteSingle(tmpDoNCITEMPROPERTYVALUE);
                                                if (tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode != null && AllItemPropertyValuesDict.ContainsKey(tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode))
                                                {
                                                    AllItemPropertyValuesDict.Remove(tmpDoNCITEMPROPERTYVALUE.UItemPropertyCode);
                                                }
                                            }
                                        }
                                    }
                                    if (tmpDoNCITEMPROPERTYExist != null)
                                    {
                                        tmpDbItemProperty.DeleteSingle(tmpDoNCITEMPROPERTYExist);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Batching stops here. The collected statements run only if the batch is not empty.
            pSQLAnbieter.StopBatching();
            if (!String.IsNullOrEmpty(pSQLAnbieter.GetSQLStatementBatching()))
            {
                pSQLAnbieter.SQLBefehlAusfuehren(mIsBatching);
            }
        }

        /// <summary>
        /// Erstellt einen neuen Eigenschaftswert mit seiner Standardübersetzung.
        /// </summary>
        /// <param name="pProperty">Eigenschaft, zu der der Wert angelegt wird.</param>
        /// <param name="pValue">Titel des Werts.</param>
        /// <param name="pSysLangCode">Sprachcode der Standardübersetzung.</param>
        /// <param name="pSQLAnbieter">Interface zur Datenbankaufgabe.</param>
        /// <returns>Der angelegte Eigenschaftswert oder null, wenn keine Eigenschaft übergeben wurde.</returns>
        private NcDoNCPROPERTYVALUE CreatePropertyValueAndValueTran(NcDoNCPROPERTY pProperty, string pValue, string pValueID, int pSysLangCode, NiSQLAnbieter pSQLAnbieter)
        {
            // Without a property there is nothing to attach a value to, so the method returns null
            // and saves nothing.
            if (pProperty == null)
            {
                return null;
            }
            NcDbNCPROPERTYVALUE tmpDbNCPROPERTYVALUE = new NcDbNCPROPERTYVALUE(pSQLAnbieter);
            NcDbNCPROPERTYVALUETRAN tmpDbNCPROPERTYVALUETRAN = new NcDbNCPROPERTYVALUETRAN(pSQLAnbieter);
            // Werte anlegen (NCPROPERTYVALUE)
            NcDoNCPROPERTYVALUE tmpDoNCPROPERTYVALUE = new NcDoNCPROPERTYVALUE();
            // Each new value gets order 1. It is saved before the translation is built, because
            // the translation takes the value's Code.
            tmpDoNCPROPERTYVALUE.UPropertyCode = pProperty.Code;
            tmpDoNCPROPERTYVALUE.UOrder = 1;
            tmpDbNCPROPERTYVALUE.Save(tmpDoNCPROPERTYVALUE);
            // Standardübersetzung anlegen (NCPROPERTYVALUETRAN)
            NcDoNCPROPERTYVALUETRAN tmpDoNCPROPERTYVALUETRAN = new NcDoNCPROPERTYVALUETRAN();
            tmpDoNCPROPERTYVALUETRAN.UPropertyValueCode = tmpDoNCPROPERTYVALUE.Code;
            // The translation is stored under the language passed in. MigrateNcProperties always
            // passes German.
            tmpDoNCPROPERTYVALUETRAN.USysLangCode = pSysLangCode;
            tmpDoNCPROPERTYVALUETRAN.UTitle = pValue;
            if (!string.IsNullOrEmpty(pValue))
            {
                // The short name is the title limited to 50 characters by NcTexthelper.Truncate.
                tmpDoNCPROPERTYVALUETRAN.UValueShortName = NcTexthelper.Truncate(pValue, 50);
            }
            else
            {
                // A null or empty title gives an empty short name instead of calling Truncate.
                tmpDoNCPROPERTYVALUETRAN.UValueShortName = string.Empty;
            }
            tmpDbNCPROPERTYVALUETRAN.Save(tmpDoNCPROPERTYVALUETRAN);

            // The translation is attached to the value so the caller can read its value code from
            // StandardUebersetzung.
            tmpDoNCPROPERTYVALUE.StandardUebersetzung = tmpDoNCPROPERTYVALUETRAN;
            // Both caches receive the new objects, so a later lookup for the same title and
            // property finds them instead of creating a duplicate.
            if (!AllPropertyValues.Contains(tmpDoNCPROPERTYVALUE))
            {
                AllPropertyValues.Add(tmpDoNCPROPERTYVALUE);
            }
            if (!AllPropertyValueTrans.Contains(tmpDoNCPROPERTYVALUETRAN))
            {
                AllPropertyValueTrans.Add(tmpDoNCPROPERTYVALUETRAN);
            }
            return tmpDoNCPROPERTYVALUE;
        }

        /// <summary>
        /// Migriert die Verweise eines Artikels.
        /// </summary>
        /// <param name="pItem">Datenbankobjekt des Artikels.</param>
        /// <param name="pItemPlattforms">Plattformen des Artikels.</param>
        /// <param name="pSQLAnbieter">Interface zur Datenbankaufgabe.</param>
        private void MigrateNcItemCross(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, List<NcDoNCITEMPLATFORM> pItemPlattforms, NiSQLAnbieter pSQLAnbieter)
        {
            // One database helper serves all platforms of the item.
            NcDbNCITEMCROSS tmpDbNCITEMCROSS = new NcDbNCITEMCROSS(pSQLAnbieter);
            foreach (NcDoNCITEMPLATFORM tmpItemPlattform in pItemPlattforms)
            {
                // The three cross-selling fields are found by mapping name and do not depend on
                // the platform, so each platform gets the same source values.
                string tmpSapFieldValue_Cross_Selling_Accessory = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Cross-Selling: Zubehör");
                string tmpSapFieldValue_Cross_Selling_Similar = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Cross-Selling: Ähnlich");
                string tmpSapFieldValue_Cross_Selling_SpareParts = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Cross-Selling: Ersatzteil");

                List<NcDoNCITEMCROSS> tmpNewCrosses = new List<NcDoNCITEMCROSS>();
                // Each call appends to the shared list. "A", "S" and "P" mark accessory, similar
                // and spare-part links.
                GetCrossSellingProducts(tmpSapFieldValue_Cross_Selling_Accessory, "A", tmpItemPlattform.Code, ref tmpNewCrosses, pSQLAnbieter);
                GetCrossSellingProducts(tmpSapFieldValue_Cross_Selling_Similar, "S", tmpItemPlattform.Code, ref tmpNewCrosses, pSQLAnbieter);
                GetCrossSellingProducts(tmpSapFieldValue_Cross_Selling_SpareParts, "P", tmpItemPlattform.Code, ref tmpNewCrosses, pSQLAnbieter);
                // When no cross-selling products resolve, this platform is left as it is.
                if (tmpNewCrosses.Count > 0)
                {
                    // Both lists are sorted by type and then item code so that a positional
                    // comparison can be used. For example, old [A:100, S:200] and new [S:200,
                    // A:100] sort to the same order and count as unchanged.
                    tmpNewCrosses = tmpNewCrosses.OrderBy(p => p.UCrossType).ThenBy(p => p.UCrossItemCode).ToList();
                    IList<NcDoNCITEMCROSS> tmpOldCrosses = AllItemCrossDict.Where(c => c.Value.UItemPlatformCode == tmpItemPlattform.Code).Select(c => c.Value).ToList();
                    tmpOldCrosses = tmpOldCrosses.OrderBy(p => p.UCrossType).ThenBy(p => p.UCrossItemCode).ToList();

                    bool tmpIsChanged = false;
                    // A different count means a change without comparing entries.
                    if (tmpNewCrosses.Count != tmpOldCrosses.Count)
                    {
                        tmpIsChanged = true;
                    }
                    else
                    {
                        // With equal counts, the first pair that differs in item code or type
                        // marks a change and stops the loop.
                        for (int i = 0; i < tmpNewCrosses.Count; i++)
                        {
                            if (tmpOldCrosses[i].UCrossItemCode != tmpNewCrosses[i].UCrossItemCode ||
                                tmpOldCrosses[i].UCrossType != tmpNewCrosses[i].UCrossType)
                            {
                                tmpIsChanged = true;
                                break;
                            }
                        }
                    }
                    if (tmpIsChanged)
                    {
                        // A change replaces the whole set: all rows of the platform are removed,
                        // then the new list is saved as one batch.
                        tmpDbNCITEMCROSS.RemoveAllFromPlatformItem(tmpItemPlattform.Code);
                        tmpDbNCITEMCROSS.SaveBatch(tmpNewCrosses);
                        // The matches are copied with ToList before removal, because removing
                        // entries while enumerating the dictionary's Values would throw.
                        AllItemCrossDict.Values.Where(x => x.UItemPlatformCode == tmpItemPlattform.Code).ToList().ForEach(p =>
                        {
                            AllItemCrossDict.Remove(p.Code.ToString());
                        });
                        foreach (NcDoNCITEMCROSS tmpItemCross in tmpNewCrosses)
                        {
                            // New rows enter the cache only when they have a code, since the cache
                            // is keyed by it.
                            if (tmpItemCross.Code != null && !AllItemCrossDict.ContainsKey(tmpItemCross.Code.ToString()))
                            {
                                AllItemCrossDict.Add(tmpItemCross.Code.ToString(), tmpItemCross);
                            }
                        }
                    }
                }
            }
        }

        #endregion
    }
}
