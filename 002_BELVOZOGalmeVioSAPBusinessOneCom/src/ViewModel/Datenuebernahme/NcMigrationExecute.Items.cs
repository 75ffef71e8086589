/*
 * Migrates the filtered SAP items into the Nc item tables. The constructor loads the filtered item
 * list from the migration data and the user-defined fields of table AITM. Migrate reads the
 * company bitmap and attachment paths, loads item groups, unit groups and shipping types into
 * fields, and then calls MigrateItem for each item while a progress form counts along. MigrateItem
 * applies the Insert and Update flags, then runs a fixed chain of steps for the item, timing each
 * one with the shared stopwatch service. A single NcStatischeDatenVM is passed by ref through the
 * whole chain, and the Create helpers replace it after they insert new master records.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    /// <summary>
    /// View Model class for the item migration.
    /// </summary>
    public partial class NcMigrationExecute
    {
        #region Construction

        /// <summary>
        /// Constructs a NcMigrationExecute object.
        /// </summary>
        public NcMigrationExecute(NcMigrationDatenFinal pMigrationsdaten)
        {
            // The status bar message appears before the item query runs, because loading the
            // filtered items below can take a while.
            NcEnvironment.SboApp.SetStatusBarMessage("Migration wird vorbereitet!", SAPbouiCOM.BoMessageTime.bmt_Short, false);
            // The stopwatch service lives for the whole run. MigrateItem indexes it with string
            // keys made of a step name and the item code.
            mStopwatchService = new NcStopwatchService();
            // A null value is accepted here; Migrate checks for it later and returns Failed before
            // it touches mItems.
            mMigrationsdaten = pMigrationsdaten; 

            try
            {
                // This data source only reads the filtered item list below, using the item model
                // as its SQL provider.
                NcDbOITM tmpOITMData = new NcDbOITM(new NcBusinessOneInterfaceItemModel());

                // If no migration data is given, mItems is not assigned here.
                if(mMigrationsdaten != null)
                {
                    //ItemProperties kommen vom tool nachgeladen
                    mItems = tmpOITMData.GetFilteredItems(mMigrationsdaten.ItemPropertyFilter, mMigrationsdaten.ItemGroupFilter, mMigrationsdaten.FieldMapping);
                }

                // The UDF list of table AITM is loaded only if the field has no value yet.
                if(mItemUDFFields == null)
                {
                    mItemUDFFields = NcDBHelper.GetUDFListForTable("AITM");
                }
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception goes into the new exception, with
                // a German prefix.
                throw new Exception("Fehler beim Migration Excute Object Erstellen. Exception Message: "+ex.Message);
            }

            // mIsBatching is set to true for every server type except HANA. On HANA it keeps
            // whatever value it already had.
            if(NcEnvironment.DbServerType != SAPbobsCOM.BoDataServerTypes.dst_HANADB)
            {
                mIsBatching = true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Artikel uebernehmen aus der OITM Tabelle (gefilterte Artikel)
        /// </summary>
        public NeMigrationStatus Migrate(NcMigrationLoggerVM pMigrationLogger)
        {
            // Both paths are read once per run and passed down: the bitmap path to the image step
            // and the attachment path to the document step.
            string tmpStandardBitmapPath, tmpStandardAttachmentPath;

            #region Attachment und Zeichnungspfad laden

            try
            {
                // CompanyErstellen is paired with CompanyFreigebeDatumSetzen in the finally block,
                // so the company object is released even if reading a path throws.
                Company tmpCompany = NcEnvironment.CompanyErstellen();
                tmpStandardBitmapPath = tmpCompany.BitMapPath;
                tmpStandardAttachmentPath = tmpCompany.AttachMentPath;
            }
            catch (Exception ex)
            {
                throw new Exception("Fehler beim Migrate. Exception Message: " + ex.Message);
            }
            finally
            {
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }


            #endregion


            // Any exception that is not caught per item ends here: the user sees a message box and
            // the run returns Failed.
            try
            {
                //Sql Objekt Initialisieren
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                // The provider is kept in mSQLAnbieter and is also passed explicitly to every
                // step.
                mSQLAnbieter = tmpSQLAnbieter;

                // This check comes after the company paths are read. Without migration data there
                // is no item list to walk.
                if (mMigrationsdaten == null)
                {
                    return NeMigrationStatus.Failed;
                }

                // The counter starts at 1, so the log shows "Artikel 1/N" for the first item.
                int tmpZaehler = 1;
                DateTime tmpStart = DateTime.Now;
                DateTime tmpEnd = DateTime.Now;

                // Item groups, unit groups and shipping types are read once per run into fields
                // before the loop, not once per item.
                NcDbOITB tmpOITBDatasource = new NcDbOITB(tmpSQLAnbieter);
                mArtikelGruppen = tmpOITBDatasource.Select();

                NcDbOUOM tmpOUOMDatasource = new NcDbOUOM(tmpSQLAnbieter);
                mMEGruppen = tmpOUOMDatasource.Select();

                NcDbOSHP tmpOSHPDatasource = new NcDbOSHP(tmpSQLAnbieter);
                mVersandarten = tmpOSHPDatasource.Select();

                



                // The progress form is sized to the total item count, so ZaehlerStandSetzen can
                // show the position, e.g. 3 of 10.
                NcMigrationZaehlerStand tmpProgressBar = new NcMigrationZaehlerStand(mItems.Count);

                // One static data object is shared by all items. Because it is passed by ref, a
                // replacement made by a Create helper for one item carries over to every later
                // item.
                NcStatischeDatenVM tmpStatischeDaten = new NcStatischeDatenVM();

                foreach (NcDoOITM itItem in mItems)
                {
                    try
                    {
                        // Zähler für Fortschritt    
                        if(!tmpProgressBar.UIAPIRawForm.Visible)
                        {
                            // The form is shown from inside the loop and shown again whenever it
                            // is not visible.
                            tmpProgressBar.Show();
                        }
                        
                        // The counter is set before the item is processed, so the display shows
                        // the item that is in progress.
                        tmpProgressBar.ZaehlerStandSetzen(tmpZaehler);
                        pMigrationLogger.Info($"Artikel {tmpZaehler}/{mItems.Count}");

                        MigrateItem(pMigrationLogger, itItem, tmpStandardBitmapPath, tmpStandardAttachmentPath, tmpSQLAnbieter, ref tmpStatischeDaten);


                    }
                    catch (Exception ex)
                    {
                        // An item that fails is logged under its item code, and the loop moves on
                        // to the next item.
                        pMigrationLogger.Error(itItem.ItemCode, "Fehler beim Migrieren des Artikels: " + ex.Message + " --- " + ex.StackTrace);
                    }

                    // The counter goes up after success and after failure alike, so the count
                    // stays equal to the item's position in mItems.
                    tmpZaehler = tmpZaehler + 1;
                }

                NcEnvironment.SboApp.SetStatusBarMessage("Migration beendet! Migration Bericht wird vorbereitet ...", SAPbouiCOM.BoMessageTime.bmt_Long, false);
                pMigrationLogger.Info("Migration beendet");

                // Close the zähler
                tmpProgressBar.UIAPIRawForm.Close();
                // The run is marked Successful even if single items logged errors. Per-item
                // failures show up only in the migration log.
                mStatus = NeMigrationStatus.Successful;

                return mStatus;
            }
            catch (Exception ex)
            {
                // Only exceptions raised outside the per-item handling reach this point, for
                // example while loading the lookup tables.
                NcEnvironment.MessageBox("Migration Excute Fehler: " + ex.Message, NeMessageBoxType.OkTicket);

                return NeMigrationStatus.Failed;
            }
        }
        

        /// <summary>
        /// Einzelnen Artikel nach GalmeVio NcItem migrieren
        /// </summary>
        /// <param name="pMigrationLogger">MigrationLogger</param>
        /// <param name="pItem">Artikel</param>
        /// <param name="pBitmapPath">Zeichnungspfad</param>
        /// <param name="pAttachmentPath">Anlagenpfad</param>
        private void MigrateItem(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, string pBitmapPath, string pAttachmentPath, NiSQLAnbieter pSQLAnbieter, ref NcStatischeDatenVM pStatischeDaten)
        {
            // Every step below runs in this order for the item. The platform list returned by the
            // platform step is handed to all later steps.
            try
            {
                #region Stopwatch Start 

                // The overall timer uses the key "Migration_" plus the item code. Each step uses
                // its own prefix with the same item code.
                mStopwatchService["Migration_" + pItem.ItemCode].Start();
                
                #endregion

                bool tmpItemVorhanden = false;
                NcDoNCITEM tmpVorhandenesDoNCITEM = null;

                //Vorhandenes NcItem lesen
                tmpItemVorhanden = ArtikelVorhanden(pItem, pSQLAnbieter, out tmpVorhandenesDoNCITEM);

                // An item that already exists is skipped unless Update is set. The return leaves
                // the method before the overall timer is stopped and before the final log line at
                // the end.
                if (tmpItemVorhanden && !mMigrationsdaten.Update)
                {
                    pMigrationLogger.Info("Artikel wurde übersprungen da er bereits vorhanden ist.", pItem.ItemCode);
                    return;
                }

                // An item that does not exist yet is skipped unless Insert is set, with the same
                // early return as above.
                if (!tmpItemVorhanden && !mMigrationsdaten.Insert)
                {
                    pMigrationLogger.Info("Artikel wurde übersprungen da er noch nicht vorhanden ist.", pItem.ItemCode);
                    return;
                }

                #region Stopwatch Start

                // Each step follows the same pattern: start the timer under the step key, run the
                // step, stop the timer, and log the elapsed milliseconds as a migration step.
                mStopwatchService["MigrateNcItem_" + pItem.ItemCode].Start();
                
                #endregion
                //NcItem pflegen
                MigrateNcItem(pMigrationLogger, pItem, tmpVorhandenesDoNCITEM, ref pStatischeDaten, pSQLAnbieter, mStopwatchService);

                #region Stopwatch End

                // The item record must be saved before the platform step runs; MigrateNcItem adds
                // the saved item to AllItemsDict.
                mStopwatchService["MigrateNcItem_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate Item", pItem.ItemCode, mStopwatchService["MigrateNcItem_" + pItem.ItemCode].ElapsedMilliseconds);
                // The platforms are migrated next. The returned list of NcDoNCITEMPLATFORM is the
                // input for the translation, price, image, document, property, cross, category and
                // variant steps.
                mStopwatchService["MigrateNcItemPlatforms_" + pItem.ItemCode].Start();
                
                #endregion

                //NcItemPlatform pflegen
                List<NcDoNCITEMPLATFORM> tmpNcItemPlatforms = MigrateNcItemPlatforms(pMigrationLogger, pItem, ref pStatischeDaten, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemPlatforms_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemPlatforms", pItem.ItemCode, mStopwatchService["MigrateNcItemPlatforms_" + pItem.ItemCode].ElapsedMilliseconds);

                // The translation step does not receive the static data; it only needs the item
                // and its platforms.
                mStopwatchService["MigrateNcItemTrans_" + pItem.ItemCode].Start();
                
                #endregion

                //NcItemTrans Pflegen                
                MigrateNcItemTrans(pMigrationLogger, pItem, tmpNcItemPlatforms, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemTrans_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemTrans", pItem.ItemCode, mStopwatchService["MigrateNcItemTrans_" + pItem.ItemCode].ElapsedMilliseconds);

                // The price step gets the static data by ref and may therefore replace it.
                mStopwatchService["MigrateNcItemPrice_" + pItem.ItemCode].Start();
                
                #endregion

                //NcItemPrice anlegen
                MigrateNcItemPrice(pMigrationLogger, pItem, tmpNcItemPlatforms, ref pStatischeDaten, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemPrice_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemPrice", pItem.ItemCode, mStopwatchService["MigrateNcItemPrice_" + pItem.ItemCode].ElapsedMilliseconds);

                mStopwatchService["MigrateNcItemImages_" + pItem.ItemCode].Start();
                
                #endregion

                // The image step gets the company bitmap path read in Migrate.
                MigrateNcItemImages(pMigrationLogger, pItem, tmpNcItemPlatforms, pBitmapPath, pSQLAnbieter, ref pStatischeDaten);

                #region Stopwatch End
                mStopwatchService["MigrateNcItemImages_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemImages", pItem.ItemCode, mStopwatchService["MigrateNcItemImages_" + pItem.ItemCode].ElapsedMilliseconds);
                mStopwatchService["MigrateNcItemDocuments_" + pItem.ItemCode].Start();
                
                #endregion

                // The document step gets the company attachment path read in Migrate.
                MigrateNcItemDocuments(pMigrationLogger, pItem, tmpNcItemPlatforms, pAttachmentPath, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemDocuments_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemDocuments", pItem.ItemCode, mStopwatchService["MigrateNcItemDocuments_" + pItem.ItemCode].ElapsedMilliseconds);
                // The property step also receives the stopwatch service, so its own timings share
                // keys with this method.
                mStopwatchService["MigrateNcProperties_" + pItem.ItemCode].Start();
                
                #endregion
                //Eigenschaften übernehmen
                MigrateNcProperties(pMigrationLogger, pItem, tmpNcItemPlatforms, pSQLAnbieter, mStopwatchService);

                #region Stopwatch End

                mStopwatchService["MigrateNcProperties_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate Properties", pItem.ItemCode, mStopwatchService["MigrateNcProperties_" + pItem.ItemCode].ElapsedMilliseconds);
                mStopwatchService["MigrateNcItemCross_" + pItem.ItemCode].Start();
                
                #endregion

                // Cross references are migrated after the properties and use the same platform
                // list.
                MigrateNcItemCross(pMigrationLogger, pItem, tmpNcItemPlatforms, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemCross_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemCross", pItem.ItemCode, mStopwatchService["MigrateNcItemCross_" + pItem.ItemCode].ElapsedMilliseconds);
                mStopwatchService["MigrateNcCategories_" + pItem.ItemCode].Start();
                
                #endregion

                // The category step gets the static data by ref, like the item, platform and price
                // steps.
                MigrateNcCategories(pMigrationLogger, pItem, tmpNcItemPlatforms, ref pStatischeDaten, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcCategories_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate Categories", pItem.ItemCode, mStopwatchService["MigrateNcCategories_" + pItem.ItemCode].ElapsedMilliseconds);
                mStopwatchService["MigrateNcItemVariants_" + pItem.ItemCode].Start();
                
                #endregion

                // Variants come last; a failure here still leaves all earlier steps saved.
                MigrateVariants(pMigrationLogger, pItem, tmpNcItemPlatforms, ref pStatischeDaten, pSQLAnbieter);

                #region Stopwatch End

                mStopwatchService["MigrateNcItemVariants_" + pItem.ItemCode].Stop();
                pMigrationLogger.MigrationStep("Migrate ItemVariants", pItem.ItemCode, mStopwatchService["MigrateNcItemVariants_" + pItem.ItemCode].ElapsedMilliseconds);
                
                #endregion
            }
            catch (Exception ex)
            {
                // An exception in any step skips the remaining steps for this item. Execution then
                // continues with the overall timing below.
                pMigrationLogger.Error(pItem.ItemCode, "Fehler beim Migrieren des Artikels: " + ex.Message + " --- " + ex.StackTrace);
            }

            #region Stopwatch End

            // This code runs after a normal finish and after a caught error, but not after the
            // skip returns above.
            mStopwatchService["Migration_" + pItem.ItemCode].Stop();
            long tmpMigTime = mStopwatchService["Migration_" + pItem.ItemCode].ElapsedMilliseconds;

            // This line is also logged after an error entry from the catch above, so the log has
            // both entries for that item.
            pMigrationLogger.Info($"Erfolgreich verarbeitet. Ausführungszeit für den ganzen Prozess ist: {tmpMigTime} ms. {Environment.NewLine}", pItem.ItemCode);
            #endregion
        }

        /// <summary>
        /// Fills the Nc item record from the SAP item: it reuses the existing record or creates a
        /// new one, sets the manufacturer, sales unit, unit of measure value and unit factor from
        /// the field mappings, saves the record only if something changed, and adds it to
        /// AllItemsDict.
        /// </summary>
        private void MigrateNcItem(NcMigrationLoggerVM pMigrationLogger, NcDoOITM pItem, NcDoNCITEM pVorhandenesDoNCITEM, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter, NcStopwatchService pStopwatchService)
        {
            // When a record exists, only the fields set below change, and all other stored values
            // stay as they are.
            NcDoNCITEM tmpDONCITEM = pVorhandenesDoNCITEM;

            //NcItem neu anlegen falls es noch nicht vorhanden ist
            if (tmpDONCITEM == null) 
            {
                tmpDONCITEM = new NcDoNCITEM();
                // A new record starts with the standard manufacturer and the default sales unit
                // from the static data. The mapping steps below can overwrite both.
                tmpDONCITEM.InitializeDo(NeDataSource.Keine, pStatischeDaten.StandardHersteller, pStatischeDaten.DefaultSalesUnit);
            }

            //Set NcItem.U_ManufacturerCode 
            //first get ManufacturerCode from Value Mapping
            NcFieldMappingVM tmpManufacturerCodeMapping = mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.ColumnName == "U_ManufacturerCode");
            

            //Übernahme eines evtl. vorgemappten Hersteller anhand der Datenbank Tabellenzuordnung(Standard Business Mapping)
            if(tmpManufacturerCodeMapping != null)
            {
                //wenn Hersteller als blosses Datenbankfeld gemappt wurde
                if(tmpManufacturerCodeMapping.SboField.DatabaseColumnName == "FirmCode")
                {
                    // The mapping points straight at FirmCode, so the SAP manufacturer number is
                    // turned into an Nc manufacturer code through GetManufacturerCode.
                    tmpDONCITEM.UManufacturerCode = GetManufacturerCode(pItem.FirmCode.Value, ref pStatischeDaten, pSQLAnbieter);
                }     
                //wenn anderes Feld nach Datenbankfeld gemappt wurde
                //zb wenn aus dem item ein U_Manufacturer ausgelesen wird, in dem der Herstellename enthalten ist
                else
                {
                    // Any other source field is read as a manufacturer title and matched by name
                    // instead of by number.
                    string tmpManufacturerTitle = GetMappedSAPFieldValueByComSuiteFieldName(typeof(NcDoOITM), "U_ManufacturerCode", pItem, null);
                    if(!string.IsNullOrEmpty(tmpManufacturerTitle))
                    {
                        // The match ignores case through ToLower, so "ACME" matches an existing
                        // title "acme". An empty value leaves UManufacturerCode unchanged.
                        NcDoNCMANUFACTURER tmpDoManufacturer = pStatischeDaten.Hersteller.FirstOrDefault(h => h.Title.ToLower() == tmpManufacturerTitle.ToLower());
                        if(tmpDoManufacturer != null)
                        {
                            tmpDONCITEM.UManufacturerCode = tmpDoManufacturer.Code;
                        }
                        else
                        {
                            //falls es noch nicht angelegt wurde, lege an samt Bezeichung für unterstützte Sprache:
                            tmpDONCITEM.UManufacturerCode = CreateManufacturer(tmpManufacturerTitle, ref pStatischeDaten, pSQLAnbieter);
                        }
                    }

                }
            }

            //Übernahme der Verkaufseinheit, anhand der Feldzuordnung(Mapping) in der Migration Wizard Detail Seite
            //hierbei muessen sowohl UninOfMeasurementTitle wie auch UnitOfMeasurementName in die Fieldmappings migriert worden sein
            //Wenn die Verkaufseinheit noch nicht vorhanden ist, BEIDE Felder gefuellt werden, damit die Verkaufseinheit angelegt werden kann.
            if (mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.TableName == "NcSalesUnitTran" && (t.ColumnName == "U_Title" || t.ColumnName == "U_ShortName")) != null)
            {
                //wie lautet der mapping name des verkaufseinheit?
                string tmpSalesUnitTitle = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Verkaufseinheit");
                // Values are looked up by the mapping names "Verkaufseinheit" and "Verkaufseinheit
                // Kürzel", not by column name.
                string tmpSalesUnitShortName = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Verkaufseinheit Kürzel");

                // One of the two values is enough for a lookup. Creating a new unit needs both,
                // which CreateSalesUnit checks.
                if(!string.IsNullOrEmpty(tmpSalesUnitTitle) || !string.IsNullOrEmpty(tmpSalesUnitShortName))
                {
                    // A translation matches if either its title or its short name equals the given
                    // value, ignoring case. The first match wins.
                    NcDoNCSALESUNITTRAN tmpDoSalesUnitTran = pStatischeDaten.SalesUnitTranslations.FirstOrDefault(s => (!string.IsNullOrEmpty(tmpSalesUnitTitle) && s.UTitle.ToLower() == tmpSalesUnitTitle.ToLower()) || (!string.IsNullOrEmpty(tmpSalesUnitShortName) && s.UShortName.ToLower() == tmpSalesUnitShortName.ToLower()));

                    //wenn der Verkaufseinheitsname noch nicht angelegt wurde, dann anlegen samt Übersetzungen
                    if(tmpDoSalesUnitTran != null)
                    {
                        // The item is linked through the sales unit code of the matched
                        // translation, not through the translation's own code.
                        tmpDONCITEM.USalesUnitCode = tmpDoSalesUnitTran.USalesUnitCode;
                    }
                    else
                    {
                        // If creation returns null because a value is missing, ?? keeps the item's
                        // current sales unit code: the default for a new item, or the stored value
                        // for an existing one.
                        tmpDONCITEM.USalesUnitCode = CreateSalesUnit(tmpSalesUnitTitle, tmpSalesUnitShortName, pItem, pMigrationLogger, ref pStatischeDaten, pSQLAnbieter) ?? tmpDONCITEM.USalesUnitCode;
                    }
                }
            }

            //Übernahme der Mengeneinheit anhand der Feldzuordnung (Mapping) in der Migrations Wizard Detail Seite
            //hierbei muessen sowohl UnitOfMeasureTitle wie auch UnitOfMeasureName in die Fieldmappings migriert worden sein
            //Wenn die Mengeneinheit noch nicht in der Datenbank vorhanden ist, muessen BEIDE Felder gefuellt sein, um
            //die Mengeneinheit anlegen zu koennen
            if (mMigrationsdaten.FieldMapping.FirstOrDefault(t => t.TableName == "NcUnitOfMeasureTran" && (t.ColumnName == "U_Title" || t.ColumnName == "U_ShortName")) != null)
            {
                //wie lautet der mapping name der mengeneinheit?
                string tmpUnitOfMeasurementTitle = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Mengeneinheit");
                // The same two-value lookup as for the sales unit, here using the mapping names
                // "Mengeneinheit" and "Mengeneinheit Kürzel".
                string tmpUnitOfMeasurementName = GetMappedSAPFieldValueByMappingName(typeof(NcDoOITM), pItem, "Mengeneinheit Kürzel");

                if(!string.IsNullOrEmpty(tmpUnitOfMeasurementTitle) || !string.IsNullOrEmpty(tmpUnitOfMeasurementName))
                {
                    double tmpUnitOfMeasurementDoubleValue;
                    // Matches by title or short name, ignoring case, the same way as the sales
                    // unit lookup.
                    NcDoNCUNITOFMEASURETRAN tmpDoUnitOfMeasureTran = pStatischeDaten.UnitOfMeasurementTranslations.FirstOrDefault(s => (!string.IsNullOrEmpty(tmpUnitOfMeasurementTitle) && s.UTitle.ToLower() == tmpUnitOfMeasurementTitle.ToLower()) || (!string.IsNullOrEmpty(tmpUnitOfMeasurementName) && s.UShortName.ToLower() == tmpUnitOfMeasurementName.ToLower()));
                    // wird die Mengeneinheit noch nicht in der Datenbank gefunden, Mengeneinheit mit Übersetzungen sowie BaseQuantity selbst anlegen
                    if(tmpDoUnitOfMeasureTran == null)
                    {
                        // The result can still be null after this call. The block below is then
                        // skipped, and the item keeps its unit value code and factor.
                        tmpDoUnitOfMeasureTran = CreateUnitOfMeasure(tmpUnitOfMeasurementTitle, tmpUnitOfMeasurementName, pItem, pMigrationLogger, ref pStatischeDaten, pSQLAnbieter);
                    }

                    //Wert der Mengeneinheit (also zb 500 g = 0,5 Kg)
                    if(tmpDoUnitOfMeasureTran != null)
                    {
                        // The numeric value comes from the mapping of U_Value in table
                        // NcUnitOfMeasureVal.
                        string tmpUnitOfMeasurementValue = GetMappedSAPFieldValueByComSuiteFieldName(typeof(NcDoOITM), "U_Value", pItem, "NcUnitOfMeasureVal");
                        tmpUnitOfMeasurementDoubleValue = 0;
                        // en-GB is the default format. Any comma switches to de-DE, so "0,5" and
                        // "0.5" both give 0.5, while "1.000,5" gives 1000.5.
                        IFormatProvider tmpFormatProvider = CultureInfo.CreateSpecificCulture("en-GB");

                        if (!string.IsNullOrEmpty(tmpUnitOfMeasurementValue) && tmpUnitOfMeasurementValue.Contains(','))
                        {
                            tmpFormatProvider = CultureInfo.CreateSpecificCulture("de-DE");
                        }

                        // NumberStyles.Float allows a sign, a decimal point, an exponent and
                        // surrounding white space, but no thousands separators. "1.5e2" parses to
                        // 150, and "1,000.5" fails under de-DE.
                        if (tmpDoUnitOfMeasureTran != null && !string.IsNullOrEmpty(tmpUnitOfMeasurementValue) && double.TryParse(tmpUnitOfMeasurementValue, NumberStyles.Float, tmpFormatProvider, out tmpUnitOfMeasurementDoubleValue))
                        {
                            // An existing value row is reused only if both the unit code and the
                            // double value match exactly.
                            NcDoNCUNITOFMEASUREVAL tmpDoUnitOfMeasurementVal = pStatischeDaten.UnitOfMeasurementValues.FirstOrDefault(s => s.UUnitOfMeasureCode == tmpDoUnitOfMeasureTran.UUnitOfMeasureCode && s.UValue == tmpUnitOfMeasurementDoubleValue);
                            //Mengeneinheitwert noch nicht in NcUnitOfMeasureVal gefunden, dann anlegen
                            if(tmpDoUnitOfMeasurementVal == null)
                            {
                                tmpDoUnitOfMeasurementVal = CreateUnitOfMeasureVal(tmpUnitOfMeasurementDoubleValue, tmpDoUnitOfMeasureTran.UUnitOfMeasureCode, pItem, pMigrationLogger, ref pStatischeDaten, pSQLAnbieter);
                            }

                            // The item links to the code of the value row, which is found or newly
                            // created.
                            tmpDONCITEM.UUnitOfMeasValCode = tmpDoUnitOfMeasurementVal.Code;

                            //unitoffactor

                            double tmpUnitOfMeasurementFactorValue = 0;

                            // The factor is read from the NcItem mapping of U_UnitOfMeasFactor,
                            // with the same comma rule for choosing the format.
                            string tmpUnitOfMeasurementFactor = GetMappedSAPFieldValueByComSuiteFieldName(typeof(NcDoOITM), "U_UnitOfMeasFactor", pItem, "NcItem");
                            tmpFormatProvider = CultureInfo.CreateSpecificCulture("en-GB");

                            if (!string.IsNullOrEmpty(tmpUnitOfMeasurementFactor) && tmpUnitOfMeasurementFactor.Contains(','))
                            {
                                tmpFormatProvider = CultureInfo.CreateSpecificCulture("de-DE");
                            }
                            
                            // A missing value makes TryParse return false, and a negative result
                            // is rejected; in both cases UUnitOfMeasFactor is left unchanged. Zero
                            // is accepted.
                            if (double.TryParse(tmpUnitOfMeasurementFactor, NumberStyles.Float, tmpFormatProvider, out tmpUnitOfMeasurementFactorValue) && tmpUnitOfMeasurementFactorValue >= 0)
                            {
                                tmpDONCITEM.UUnitOfMeasFactor = tmpUnitOfMeasurementFactorValue;
                            }
                        }
                    }
                }
                
            }

            NcDbNCITEM tmpDBNCITEM = new NcDbNCITEM(pSQLAnbieter);

            // Only a record flagged as modified is written, so an existing item with no mapped
            // changes causes no database write.
            if (tmpDONCITEM.Modified)
            {
                // The SAP item code is passed along with the record when it is saved.
                tmpDBNCITEM.Save(tmpDONCITEM, pItem.ItemCode);
            }

            // The dictionary is keyed by the Nc item code. A record without a code is left out,
            // and an item already in the dictionary is not added again.
            if(tmpDONCITEM.Code != null && !AllItemsDict.ContainsKey(tmpDONCITEM.Code))
            {
                AllItemsDict.Add(tmpDONCITEM.Code, tmpDONCITEM);
            }
        }

        /// <summary>
        /// Überprüfen ob der Hersteller in der Datenbank schon vorhanden ist
        /// </summary>
        /// <param name="pFirmCode">Hersteller Code aus SAP</param>
        /// <param name="pStatischeDaten">Statische Daten für weitere Funktionen</param>
        /// <returns>Hersteller Code aus der Datenbank</returns>
        private string GetManufacturerCode(int pFirmCode, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            //Herstellername zur HerstellerNr ermitteln
            NcDoOMRC tmpHersteller = null;
            // The dictionary is keyed by the firm number as a string, so firm 5 is looked up under
            // "5".
            AllManufacturesDict.TryGetValue(pFirmCode.ToString(), out tmpHersteller);
            //wenn es keinen Hersteller mit diesem Namen gibt, Null zurückgeben
            if(tmpHersteller == null || string.IsNullOrEmpty(tmpHersteller.FirmName))
            {
                // A null result sets the item's UManufacturerCode to null in MigrateNcItem.
                return null;
            }

            // An existing Nc manufacturer is matched by its title against the SAP firm name,
            // ignoring case.
            NcDoNCMANUFACTURER tmpDoManufacturer = pStatischeDaten.Hersteller.FirstOrDefault(t => t.Title.ToLower() == tmpHersteller.FirmName.ToLower());

            if(tmpDoManufacturer != null)
            {
                return tmpDoManufacturer.Code;
            }

            // No title matched, so the firm name becomes a new manufacturer.
            return CreateManufacturer(tmpHersteller.FirmName, ref pStatischeDaten, pSQLAnbieter);
        }

        /// <summary>
        /// Inserts a manufacturer record and then a title translation in the standard language.
        /// Returns the code assigned by the save, or that empty or null value if none was assigned.
        /// </summary>
        private string CreateManufacturer(string pManufacturerTitle, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            NcDbNCMANUFACTURER tmpDBManufacturer = new NcDbNCMANUFACTURER(pSQLAnbieter);
            NcDoNCMANUFACTURER tmpNCMANUFACTURER = new NcDoNCMANUFACTURER();
            // The code is read after Save, which means the save sets it on the object; the
            // translation depends on that code.
            tmpDBManufacturer.Save(tmpNCMANUFACTURER);

            // Without a code, neither the translation nor a replaced static data object is
            // created.
            if (!string.IsNullOrEmpty(tmpNCMANUFACTURER.Code))
            {
                NcDbNCMANUFACTURERTRAN tmpDbManufacturerTran = new NcDbNCMANUFACTURERTRAN(pSQLAnbieter);
                NcDoNCMANUFACTURERTRAN tmpDoManufacturerTran = new NcDoNCMANUFACTURERTRAN();
                tmpDoManufacturerTran.UManufacturerCode = tmpNCMANUFACTURER.Code;
                // Only the standard language gets a title; no other language translations are
                // written here.
                tmpDoManufacturerTran.USysLangCode = (int)pStatischeDaten.StandardSprache.SysLangCode;
                tmpDoManufacturerTran.UTitle = pManufacturerTitle;
                tmpDbManufacturerTran.Save(tmpDoManufacturerTran);

                // The new instance goes back to the caller through ref and is passed on to later
                // steps and items.
                pStatischeDaten = new NcStatischeDatenVM();
            }

            return tmpNCMANUFACTURER.Code;
        }

        private string CreateSalesUnit(string pSalesUnitTitle, string pSalesUnitShortName, NcDoOITM pItem, NcMigrationLoggerVM pMigrationLogger, ref NcStatischeDatenVM pStatischeDaten, NiSQLAnbieter pSQLAnbieter)
        {
            // A new sales unit needs both the title and the short name. The caller can pass only
            // one of them, because it accepts either value being set. In that case an error is
            // logged, null is returned, and the item keeps its USalesUnitCode.
            if (string.IsNullOrEmpty(pSalesUnitTitle) || string.IsNullOrEmpty(pSalesUnitShortName))
            {
                pMigrationLogger.Error(pItem.ItemCode, "Um eine neue Verkaufseinheit anzulegen, muss sowohl der Name wie auch das Kürzel gesetzt sein!");
                return null;
            }

            // The sales unit is saved first, so its code can be used as the link for the
            // translation below.
            NcDbNCSALESUNIT tmpDbSalesUnit = new NcDbNCSALESUNIT(pSQLAnbieter);
            NcDoNCSALESUNIT tmpDoSalesUnit = new NcDoNCSALESUNIT();
            tmpDbSalesUnit.Save(tmpDoSalesUnit);

            NcDbNCSALESUNITTRAN tmpDbSalesUnitTran = new NcDbNCSALESUNITTRAN(pSQLAnbieter);
            NcDoNCSALESUNITTRAN tmpDoSalesUnitTran = new NcDoNCSALESUNITTRAN();
            tmpDoSalesUnitTran.USalesUnitCode = tmpDoSalesUnit.Code;
            tmpDoSalesUnitTran.USysLangCode = (int)pStatischeDaten.StandardSprache.SysLangCode;
            tmpDoSalesUnitTran.UTitle = pSalesUnitTitle;
            // The short name is cut to 10 characters, so "Kilogrammpackung" becomes "Kilogrammp".
            // The title is stored at full length.
            tmpDoSalesUnitTran.UShortName = NcTexthelper.Truncate(pSalesUnitShortName, 10);
            tmpDbSalesUnitTran.Save(tmpDoSalesUnitTran);

            // As in CreateManufacturer, the caller gets a new static data instance through ref.
            pStatischeDaten = new NcStatischeDatenVM();

            // This is the sales unit code, not the translation code, and it is what MigrateNcItem
            // stores in USalesUnitCode.
            return tmpDoSalesUnit.Code;
        }
        #endregion 
    }
}
