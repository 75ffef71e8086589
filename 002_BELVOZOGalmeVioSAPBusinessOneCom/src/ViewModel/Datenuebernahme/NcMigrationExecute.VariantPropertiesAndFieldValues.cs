/*
 * Resolves variant-relevant properties of migrated items against cached property, translation and
 * value lists, and creates missing properties, values, translations and master links through the
 * Nc database classes. It also copies or downloads files into a target directory and reads mapped
 * SAP field values from item objects. AddVariantProperty reads the property name and value through
 * GetMappedSAPFieldValueByMappingName, then calls CreatePropertyValueAndTran and
 * AddVariantPropertyToMaster. Each new record is added to its shared cache (AllPropertiesDict,
 * AllPropertyTrans, AllPropertyValues, AllPropertyValueTrans or AllItemPropertiesDict) right after
 * it is saved, if it is not already there, so later calls in the same run find it instead of
 * creating a duplicate. CheckExistAndCopyFile chooses between download and local copy by the path
 * prefix, and it compares local files with FilesAreEqual before copying. The mapping lookups try
 * the standard field first and fall back to the custom field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SAPbobsCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public partial class NcMigrationExecute
    {
        /// <summary>
        /// Returns false only when a new variant-relevant property would have to be linked to a
        /// master that already has variants; a missing name or value, a simulation and every
        /// completed save return true. pDoNCITEMPROPERTY is set only when a new item property row
        /// is created; when an existing row is reused or marked, or on any early return, it stays
        /// null.
        /// </summary>
        private bool AddVariantProperty(string pVariantPropertyMappingName, string pVariantPropertyMappingValue, bool pVariantPropertiesAlreadyExist, IList<NcDoNCITEMPROPERTY> pVariantRelevantItemProperties, NcDoOITM pItem, NcDoNCITEMPLATFORM pItemPlattform,
                                        NcDoNCITEMPLATFORM pMasterItemPlattform, NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter, NcMigrationLoggerVM pMigrationLogger, bool pSimulate, out NcDoNCITEMPROPERTY pDoNCITEMPROPERTY)
        {
            pDoNCITEMPROPERTY = null;
            // Both the property name and its value come from item fields chosen by mapping display
            // name; null means no usable mapping or value.
            string tmpVariantPropertyName = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, pVariantPropertyMappingName);
            string tmpVariantPropertyValue = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, pVariantPropertyMappingValue);

            // Both mapped values must be present; an item lacking either is skipped as success,
            // not logged as an error.
            if (string.IsNullOrWhiteSpace(tmpVariantPropertyName) || string.IsNullOrWhiteSpace(tmpVariantPropertyValue))
                return true;

            // The property is looked up by title without regard to case, among the German
            // translations and those of the standard language. New translations below are saved
            // under the standard language, so they are found here as well.
            var tmpDoPropertyTran = AllPropertyTrans.FirstOrDefault(p => p.UTitle.ToUpper() == tmpVariantPropertyName.ToUpper() && (p.USysLangCode == Convert.ToInt32(BoSuppLangs.ln_German) || p.USysLangCode == Convert.ToInt32(pStatischeDaten.StandardSprache.SysLangCode)));
            var tmpDbNCITEMPROPERTY = new NcDbNCITEMPROPERTY(pSQLAnbieter);
            string tmpPropertyCode = string.Empty;
            string tmpPropertyValueCode = string.Empty;

            // The property is unknown in both languages, so a new property, its standard-language
            // title, a first value and the master link are created in that order, each step
            // reading the Code of the record saved before it.
            if (tmpDoPropertyTran is null)
            {
                // Wenn im Masterartikel bereits Varianten vorhanden sind, dann dürfen keine neuen variantenrelevanten Eigenschaften hinzugefügt werden.
                if (pVariantPropertiesAlreadyExist)
                {
                    pMigrationLogger.Error(pItem.ItemCode, $"Einem bestehenden Masterartikel mit Varianten kann keine weitere variantenrelevante Eigenschaft: ({tmpVariantPropertyName}) hinzugefügt werden!");
                    return false;
                }
                // In simulation nothing is written, so the variant check above is the only effect
                // of this branch.
                if (pSimulate)
                    return true;

                var tmpDbNCPROPERTY = new NcDbNCPROPERTY(pSQLAnbieter);
                var tmpDbNCPROPERTYTRAN = new NcDbNCPROPERTYTRAN(pSQLAnbieter);

                NcDoNCPROPERTY tmpDoNCPROPERTY = new NcDoNCPROPERTY();
                tmpDoNCPROPERTY.UValueType = "C";
                tmpDbNCPROPERTY.Save(tmpDoNCPROPERTY);
                tmpPropertyCode = tmpDoNCPROPERTY.Code;
                // The Code is read after Save; it is cached only when set and not yet present.
                if (tmpDoNCPROPERTY.Code != null && !AllPropertiesDict.ContainsKey(tmpDoNCPROPERTY.Code))
                    AllPropertiesDict.Add(tmpDoNCPROPERTY.Code, tmpDoNCPROPERTY);

                tmpDoPropertyTran = new NcDoNCPROPERTYTRAN();
                tmpDoPropertyTran.UPropertyCode = tmpDoNCPROPERTY.Code;
                tmpDoPropertyTran.USysLangCode = Convert.ToInt32(pStatischeDaten.StandardSprache.SysLangCode);
                tmpDoPropertyTran.UTitle = tmpVariantPropertyName;
                tmpDbNCPROPERTYTRAN.Save(tmpDoPropertyTran);
                if (!AllPropertyTrans.Contains(tmpDoPropertyTran))
                    AllPropertyTrans.Add(tmpDoPropertyTran);

                // The value code taken here becomes the property value of the item row built
                // further down.
                NcDoNCPROPERTYVALUETRAN tmpDoNCPROPERTYVALUETRAN = CreatePropertyValueAndTran(tmpVariantPropertyValue, tmpDoNCPROPERTY.Code, pStatischeDaten, pSQLAnbieter);
                tmpPropertyValueCode = tmpDoNCPROPERTYVALUETRAN.UPropertyValueCode;

                // Variantenrelevante Eigenschaft im Masterartikel hinzufügen.
                AddVariantPropertyToMaster(pVariantRelevantItemProperties, pMasterItemPlattform, tmpDbNCITEMPROPERTY, tmpDoNCPROPERTY.Code);
            }
            else
            {
                // In den Einzelartikeln die Eigenschaft als Variantenrelevant markien. Wenn die VariantenEigenschaften im Masterartikel noch keine Eigenschaft mit dem gleichen Namen hat, diese Eigenschaft auch zum Masterartikel hinzufügen und als Variantenrelevant markieren. Wenn vorhanden prüfen ob im Masterartikel eine Variantenrelevante Eigenschaft zugeordnet ist. Als Eigenschaft kann nun der gleiche Code aus dem anderen Einzelartikel verwendet werden.
                // Wenn im Masterartikel bereits Varianten vorhanden sind, dann dürfen keine neuen variantenrelevanten Eigenschaften hinzugefügt werden.
                if (pVariantRelevantItemProperties.FirstOrDefault(v => v.UPropertyCode == tmpDoPropertyTran.UPropertyCode) is null)
                {
                    // The master lacks this property among its variant-relevant ones; it may be
                    // linked only while the master has no variants yet, and
                    // AddVariantPropertyToMaster extends the caller's list so the next item with
                    // the same property skips this branch.
                    if (pVariantPropertiesAlreadyExist)
                    {
                        pMigrationLogger.Error(pItem.ItemCode, $"Einem bestehenden Masterartikel mit Varianten kann keine weitere variantenrelevante Eigenschaft: ({tmpVariantPropertyName}) hinzugefügt werden!");
                        return false;
                    }
                    if (!pSimulate)
                        AddVariantPropertyToMaster(pVariantRelevantItemProperties, pMasterItemPlattform, tmpDbNCITEMPROPERTY, tmpDoPropertyTran.UPropertyCode);
                }
                // In simulation mode this returns only after the master link was checked, and
                // AddVariantPropertyToMaster above is not called in that case.
                if (pSimulate)
                    return true;

                tmpPropertyCode = tmpDoPropertyTran.UPropertyCode;

                // Value titles are matched without regard to case but only in the standard
                // language, while the property title above also matches German; for example "ab"
                // and "AB" count as the same value here.
                var allPropertyValueTrans = AllPropertyValueTrans.Where(t => t.UTitle?.ToUpper() == tmpVariantPropertyValue.ToUpper() && t.USysLangCode == (int)pStatischeDaten.StandardSprache.SysLangCode).ToList();

                NcDoNCPROPERTYVALUETRAN tmpDoNCPROPERTYVALUETRAN = null;
                if(allPropertyValueTrans.Count > 0)
                {
                    // One title can exist for values of several properties, so the first
                    // translation whose value belongs to this property is taken; a title found
                    // only under another property leads to a new value below.
                    tmpDoNCPROPERTYVALUETRAN = allPropertyValueTrans.FirstOrDefault(t => AllPropertyValues.FirstOrDefault(v => v.Code == t.UPropertyValueCode && v.UPropertyCode == tmpDoPropertyTran.UPropertyCode) != null );
                }
                if( tmpDoNCPROPERTYVALUETRAN is null)
                {
                    NcDoNCPROPERTYVALUETRAN newValueTran = CreatePropertyValueAndTran(tmpVariantPropertyValue, tmpDoPropertyTran.UPropertyCode, pStatischeDaten, pSQLAnbieter);
                    tmpPropertyValueCode = newValueTran.UPropertyValueCode;
                }
                else
                {
                    tmpPropertyValueCode = tmpDoNCPROPERTYVALUETRAN.UPropertyValueCode;
                }
            }

            // The item property must match on platform, property code and value code; the same
            // property with a different value code on this platform is not reused, and a second
            // row is created.
            var tmpDoNCITEMPROPERTY = AllItemPropertiesDict.Where(p => p.Value.UItemPlatformCode == pItemPlattform.Code).Select(v => v.Value).ToList().FirstOrDefault(i => i.UPropertyCode == tmpPropertyCode && i.UPropertyValueCode == tmpPropertyValueCode);

            if (tmpDoNCITEMPROPERTY is null)
            {
                pDoNCITEMPROPERTY = new NcDoNCITEMPROPERTY();
                pDoNCITEMPROPERTY.UItemPlatformCode = pItemPlattform.Code;
                pDoNCITEMPROPERTY.UPropertyCode = tmpPropertyCode;
                pDoNCITEMPROPERTY.UPropertyValueCode = tmpPropertyValueCode;
                pDoNCITEMPROPERTY.UVarRelevant = "Y";
                // Item properties in this file are saved at once, not batched.
                tmpDbNCITEMPROPERTY.Save(pDoNCITEMPROPERTY, pIsBatching: false);
                if (pDoNCITEMPROPERTY.Code != null && !AllItemPropertiesDict.ContainsKey(pDoNCITEMPROPERTY.Code))
                    AllItemPropertiesDict.Add(pDoNCITEMPROPERTY.Code, pDoNCITEMPROPERTY);
            }
            else if (tmpDoNCITEMPROPERTY.UVarRelevant != "Y")
            {
                // An existing row with the same property and value is only marked variant-relevant
                // and saved again; no new row is created, so pDoNCITEMPROPERTY stays null.
                tmpDoNCITEMPROPERTY.UVarRelevant = "Y";
                tmpDbNCITEMPROPERTY.Save(tmpDoNCITEMPROPERTY, pIsBatching: false);
            }
            return true;
        }

        /// <summary>
        /// Links a property to the master platform without a value code and marks it
        /// variant-relevant; the new row is appended to the caller's list, which AddVariantProperty
        /// checks before linking the same property again.
        /// </summary>
        private void AddVariantPropertyToMaster(IList<NcDoNCITEMPROPERTY> pVariantRelevantItemProperties, NcDoNCITEMPLATFORM pMasterItemPlattform, NcDbNCITEMPROPERTY pDbNCITEMPROPERTY, string pPropertyCode)
        {
            NcDoNCITEMPROPERTY newMasterArtikelVariantRelevantItemProperty = new NcDoNCITEMPROPERTY();
            newMasterArtikelVariantRelevantItemProperty.UItemPlatformCode = pMasterItemPlattform.Code;
            newMasterArtikelVariantRelevantItemProperty.UPropertyCode = pPropertyCode;
            newMasterArtikelVariantRelevantItemProperty.UVarRelevant = "Y";
            pDbNCITEMPROPERTY.Save(newMasterArtikelVariantRelevantItemProperty, pIsBatching: false);
            if (newMasterArtikelVariantRelevantItemProperty.Code != null && !AllItemPropertiesDict.ContainsKey(newMasterArtikelVariantRelevantItemProperty.Code))
                AllItemPropertiesDict.Add(newMasterArtikelVariantRelevantItemProperty.Code, newMasterArtikelVariantRelevantItemProperty);
            pVariantRelevantItemProperties.Add(newMasterArtikelVariantRelevantItemProperty);
        }

        /// <summary>
        /// Returns null when the value or property code is blank; otherwise saves a new value under
        /// the property and a standard-language translation whose title and short name are both the
        /// raw text, caching both so the value lookup in AddVariantProperty finds them for the next
        /// item.
        /// </summary>
        private NcDoNCPROPERTYVALUETRAN CreatePropertyValueAndTran(string pPropertyValue, string pPropertyCode, NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            if (string.IsNullOrWhiteSpace(pPropertyValue) || string.IsNullOrWhiteSpace(pPropertyCode))
                return null;

            var tmpDbNCPROPERTYVALUE = new NcDbNCPROPERTYVALUE(pSQLAnbieter);
            var tmpDbNCPROPERTYVALUETRAN = new NcDbNCPROPERTYVALUETRAN(pSQLAnbieter);

            NcDoNCPROPERTYVALUE tmpDoNCPROPERTYVALUE = new NcDoNCPROPERTYVALUE();
            tmpDoNCPROPERTYVALUE.UPropertyCode = pPropertyCode;
            tmpDbNCPROPERTYVALUE.Save(tmpDoNCPROPERTYVALUE);

            if (!AllPropertyValues.Contains(tmpDoNCPROPERTYVALUE))
                AllPropertyValues.Add(tmpDoNCPROPERTYVALUE);

            NcDoNCPROPERTYVALUETRAN tmpDoPropertyValueTran = new NcDoNCPROPERTYVALUETRAN();
            // The value Code read after Save links the translation to the value.
            tmpDoPropertyValueTran.UPropertyValueCode = tmpDoNCPROPERTYVALUE.Code;
            tmpDoPropertyValueTran.UTitle = pPropertyValue;
            tmpDoPropertyValueTran.USysLangCode = Convert.ToInt32(pStatischeDaten.StandardSprache.SysLangCode);
            tmpDoPropertyValueTran.UValueShortName = pPropertyValue;
            tmpDbNCPROPERTYVALUETRAN.Save(tmpDoPropertyValueTran);

            if (!AllPropertyValueTrans.Contains(tmpDoPropertyValueTran))
                AllPropertyValueTrans.Add(tmpDoPropertyValueTran);

            return tmpDoPropertyValueTran;
        }

        /// <summary>
        /// Returns true when the file is available in the destination, whether it was copied,
        /// downloaded or already equal; pFileChanged is true only when bytes were written. Any
        /// exception is logged under the last segment of the destination path and leaves the result
        /// false.
        /// </summary>
        public bool CheckExistAndCopyFile(string pSourceFilePath, string pDestinationPath, NcMigrationLoggerVM pMigrationLogger, out string pFileName, out bool pFileChanged)
        {
            var tmpSourceFileExist = false;
            bool tmpFilesAreEqual = true;
            pFileChanged = false;
            pFileName = "";

            if (string.IsNullOrWhiteSpace(pSourceFilePath))
                return false;

            // Any path starting with "http" in any letter case, including "https", is treated as a
            // URL.
            if (pSourceFilePath.ToLower().StartsWith("http"))
            {
                try
                {
                    var downloadTask = DownloadFileAsync(pDestinationPath, pSourceFilePath);
                    // Wait blocks the calling thread until the download finishes; a failed
                    // download surfaces as an exception caught below.
                    downloadTask.Wait();
                    // Here pFileName gets the full path returned by DownloadFileAsync, whereas the
                    // local branch sets only the file name.
                    pFileName = downloadTask.Result;

                    if (!string.IsNullOrWhiteSpace(pFileName))
                    {
                        tmpSourceFileExist = true;
                        // Downloads are not compared with an existing file, so they always count
                        // as changed.
                        pFileChanged = true;
                    }
                }
                catch (Exception e)
                {
                    pMigrationLogger.Error(Path.GetFileName(pDestinationPath), $"Fehler beim CheckExistAndCopyFile(http). Exception Message: {e.Message}{Environment.NewLine}pSourceFilePath: {pSourceFilePath}{Environment.NewLine}pDestinationPath: {pDestinationPath}");
                }
            }
            else
            {
                // Only the part after the last backslash or directory separator is taken as the
                // file name.
                var tmpSearchImageFileName = pSourceFilePath.Substring(pSourceFilePath.LastIndexOfAny(new[] { '\\', Path.DirectorySeparatorChar }) + 1);
                // For example, a source of "src\img\a.png" is copied to "a.png" inside the
                // destination directory.
                var tmpDestinationFilePath = Path.Combine(pDestinationPath, tmpSearchImageFileName);

                try
                {
                    // A missing source file makes FileInfo.Length or File.Copy throw, so it ends
                    // in the catch below and the method returns false.
                    if (File.Exists(tmpDestinationFilePath))
                    {
                        var fileInfo1 = new FileInfo(pSourceFilePath);
                        var fileInfo2 = new FileInfo(tmpDestinationFilePath);

                        tmpFilesAreEqual = FilesAreEqual(fileInfo1, fileInfo2);
                    }
                    else
                    {
                        tmpFilesAreEqual = false;
                    }
                    // Wenn die Dateien schon existieren, keine weiteren Operationen ausführen. Dafür werden die Length und die Inhalte verglichen.

                    if (!tmpFilesAreEqual)
                    {
                        if (!Directory.Exists(pDestinationPath))
                        {
                            Directory.CreateDirectory(pDestinationPath);
                        }
                        // Overwrite is allowed because a destination file that differs from the
                        // source is meant to be replaced.
                        File.Copy(pSourceFilePath, tmpDestinationFilePath, true);
                        pFileChanged = true;
                    }
                    tmpSourceFileExist = true;
                    pFileName = tmpSearchImageFileName;
                }
                catch(Exception e)
                {
                    pMigrationLogger.Error(Path.GetFileName(pDestinationPath), $"Fehler beim CheckExistAndCopyFile(local). Exception Message: {e.Message}{Environment.NewLine}pSourceFilePath: {pSourceFilePath}{Environment.NewLine}tmpDestinationFilePath: {tmpDestinationFilePath}");
                }
            }
            return tmpSourceFileExist;
        }

        /// <summary>
        /// Cheapest checks come first: different lengths are unequal, and the same path, ignoring
        /// case, is equal without reading any bytes.
        /// </summary>
        private static bool FilesAreEqual(FileInfo first, FileInfo second)
        {
            if (first.Length != second.Length)
            {
                return false;
            }

            if (string.Equals(first.FullName, second.FullName, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            // Rounds up so that a partial last chunk is read too; with a chunk size of 8, for
            // example, a 20-byte file gives ceil(2.5) = 3 reads.
            int iterations = (int)Math.Ceiling((double)first.Length / BYTES_TO_READ);

            using (FileStream fs1 = first.OpenRead())
            using (FileStream fs2 = second.OpenRead())
            {
                byte[] one = new byte[BYTES_TO_READ];
                byte[] two = new byte[BYTES_TO_READ];

                for (int i = 0; i < iterations; i++)
                {
                    fs1.Read(one, 0, BYTES_TO_READ);
                    fs2.Read(two, 0, BYTES_TO_READ);

                    // Each pass compares only the first eight bytes of the two buffers, read as
                    // one Int64.
                    if (BitConverter.ToInt64(one, 0) != BitConverter.ToInt64(two, 0))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Names the local file after the last path segment of the URI;
        /// GetLeftPart(UriPartial.Path) drops the query and fragment, so a URI ending in
        /// "/img/a.jpg?v=2" is written as "a.jpg".
        /// </summary>
        async private Task<string> DownloadFileAsync(string pDirectoryPath, string pUri)
        {
            Uri uri = new Uri(pUri);
            HttpClient httpClient = new HttpClient();
            var path = uri.GetLeftPart(UriPartial.Path);
            var fileExtension = Path.GetExtension(path);
            var fileName = Path.GetFileNameWithoutExtension(path);
            var tmpPath = Path.Combine(pDirectoryPath, fileName + fileExtension);

            // CreateDirectory does nothing when the directory already exists.
            Directory.CreateDirectory(pDirectoryPath);
            // The whole response is held in memory, and WriteAllBytes replaces any file of the
            // same name.
            var fileBytes = await httpClient.GetByteArrayAsync(pUri);
            System.IO.File.WriteAllBytes(tmpPath, fileBytes);
            return tmpPath;
        }

        /// <summary>
        /// Finds the mapping by column name, and also by table name when one is given; returns an
        /// empty string when no mapping or SAP column exists, otherwise the standard field value,
        /// or failing that the custom field value.
        /// </summary>
        private string GetMappedSAPFieldValueByComSuiteFieldName(Type pType, string pComSuiteFieldName, object pItem, string pTableName = null)
        {
            string tmpValue = string.Empty;
            NcFieldMappingVM tmpFieldMapping = null;

            if(string.IsNullOrEmpty(pTableName))
            {
                tmpFieldMapping = mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == pComSuiteFieldName);
                if (tmpFieldMapping == null || tmpFieldMapping.SboField == null || string.IsNullOrEmpty(tmpFieldMapping.SboField.DatabaseColumnName))
                    return tmpValue;
            }
            else
            {
                tmpFieldMapping = mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.TableName == pTableName && t.ColumnName == pComSuiteFieldName);
                if (tmpFieldMapping == null || tmpFieldMapping.SboField == null || string.IsNullOrEmpty(tmpFieldMapping.SboField.DatabaseColumnName))
                    return tmpValue;
            }

            if (GetMappedSAPStandardFieldValue(pType, tmpFieldMapping.SboField.DatabaseColumnName, pItem, ref tmpValue))
            {
                return tmpValue;
            }

            GetMappedSAPCustomFieldValue(pType, tmpFieldMapping.SboField.DatabaseColumnName, pItem, out tmpValue);
            return tmpValue;
        }

        /// <summary>
        /// Reads a field by its SAP name; pValueID is filled only on the custom-field path.
        /// </summary>
        private void GetMappedSAPFieldValueBySAPFieldName(Type pType, string pSAPFieldName, object pItem, out string pValue, out string pValueID)
        {
            pValue = string.Empty;
            pValueID = string.Empty;

            if (string.IsNullOrEmpty(pSAPFieldName))
                return;

            if (GetMappedSAPStandardFieldValue(pType, pSAPFieldName, pItem, ref pValue))
            {
                // Versandart abfangen
                if (pType == typeof(NcDoOITM) && pSAPFieldName == "ShipType" && !string.IsNullOrWhiteSpace(pValue))
                {
                    // The shipping type code is replaced by its name from mVersandarten, compared
                    // as text; an unknown code yields null rather than the code.
                    var tmpValue = pValue;
                    var tmpShp = mVersandarten.FirstOrDefault(i => i.TrnspCode?.ToString() == tmpValue);
                    if (tmpShp is null)
                    {
                        pValue = null;
                        return;
                    }
                    pValue = tmpShp.TrnspName;
                }
                return;
            }

            GetMappedSAPCustomFieldValue(pType, pSAPFieldName, pItem, out pValue, out pValueID);
        }

        /// <summary>
        /// Looks up the mapping by ColumnShowName and, unlike
        /// GetMappedSAPFieldValueByComSuiteFieldName, returns null rather than an empty string when
        /// nothing is found.
        /// </summary>
        private string GetMappedSAPFieldValueByMappingName(Type pType, object pItem, string pMappingName)
        {
            string tmpValue = string.Empty;
            NcFieldMappingVM tmpFieldMapping = null;

            tmpFieldMapping = mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnShowName == pMappingName);
            if (tmpFieldMapping == null || tmpFieldMapping.SboField == null || string.IsNullOrEmpty(tmpFieldMapping.SboField.DatabaseColumnName))
                return null;

            if (GetMappedSAPStandardFieldValue(pType, tmpFieldMapping.SboField.DatabaseColumnName, pItem, ref tmpValue))
            {
                // An item group code is turned into its group name from mArtikelGruppen; an
                // unknown code gives null.
                if (pType == typeof(NcDoOITM) && tmpFieldMapping.SboField.DatabaseColumnName == "ItmsGrpCod" && !string.IsNullOrWhiteSpace(tmpValue))
                {
                    var tmpItmgrp = mArtikelGruppen.FirstOrDefault(i => i.ItmsGrpCod?.ToString() == tmpValue);
                    if (tmpItmgrp is null)
                        return null;
                    return tmpItmgrp.ItmsGrpNam;
                }

                return tmpValue;
            }

            // Reached only when UomCode is not read as a standard field of the item; the inventory
            // unit name is read instead and translated to its code through mMEGruppen, giving null
            // when no group has that name.
            if (pType == typeof(NcDoOITM) && tmpFieldMapping.SboField.DatabaseColumnName == "UomCode" && GetMappedSAPStandardFieldValue(pType, "InvntryUom", pItem, ref tmpValue))
            {
                var tmpUom = mMEGruppen.FirstOrDefault(i => i.UomName?.ToString() == tmpValue);
                if (tmpUom is null)
                    return null;
                return tmpUom.UomCode;
            }

            if (GetMappedSAPCustomFieldValue(pType, tmpFieldMapping.SboField.DatabaseColumnName, pItem, out tmpValue))
            {
                return tmpValue;
            }

            return null;
        }

        /// <summary>
        /// Overload for callers that do not need the value ID; the ID is discarded.
        /// </summary>
        private bool GetMappedSAPCustomFieldValue(Type pType, string pFieldName, object pItem, out string pValue)
        {
            var tmpvalueID = string.Empty;
            return GetMappedSAPCustomFieldValue(pType, pFieldName, pItem, out pValue, out tmpvalueID);
        }
    }
}
