/*
 * Gathers the choices made in the wizard steps held by the shared store into one
 * NcMigrationDatenFinal and checks it for basic plausibility. DatenSammlungErstellen must run
 * before CheckPlausi, because CheckPlausi reads the collected object. The status is None after
 * collecting. CheckPlausi sets it to Passed and then finishes with Completed or Failed.
 */
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    internal class NcMigrationChecker 
    {
       

        #region Private and Protected Fields

        /// <summary>
        /// Result of the latest DatenSammlungErstellen call. Each call replaces it with a new
        /// object.
        /// </summary>
        private NcMigrationDatenFinal mMigrationsDaten;
        /// <summary>
        /// Holds None after collecting, then Completed or Failed after CheckPlausi.
        /// </summary>
        private MigrationCheckStatus mCheckStatus;
        private NcMigrationVMStore mVMStore;


        #endregion

        #region Constructors and Destructor

        public NcMigrationChecker(NcMigrationVMStore pVMStore)
        {
            mVMStore = pVMStore;
        }

        #endregion

        #region Public Methods

        public MigrationCheckStatus CheckStatus
        {
            get
            {
                return mCheckStatus; 
            }
           
        }

        /// <summary>
        /// Resets the status and builds a new collection object. Each list keeps only the rows the
        /// user actually chose or mapped. Field mappings count only when an SboField was assigned
        /// in step 2, price groups only when they have a price list, and properties only when they
        /// have a field. Insert, Update and FehlendeBilder are copied as they are.
        /// </summary>
        public NcMigrationDatenFinal DatenSammlungErstellen()
        {
            mCheckStatus = MigrationCheckStatus.None;
            mMigrationsDaten = new NcMigrationDatenFinal();

            mMigrationsDaten.ItemPropertyFilter = this.mVMStore.Migration1VM.QueryGroups.Where(t => t.IsSelected == true).ToList();
            mMigrationsDaten.ItemGroupFilter = this.mVMStore.Migration1VM.ItemGroups.Where(t => t.IsSelected == true).ToList();

            //Datenfelder für Datenübernahme zusammenstellen
            mMigrationsDaten.FieldMapping = mVMStore.Migration2VM.FieldMappings.Where(t => t.SboField != null).ToList();

            //Preislisten
            mMigrationsDaten.PriceMapping = mVMStore.Migration3VM.Kundengruppen.Where(t => t.Preisliste != null).ToList();

            //NcProperties
            mMigrationsDaten.PropertyMapping = mVMStore.Migration3VM.Eigenschaften.Where(t => t.Field != null).ToList();

            //Bilder
            mMigrationsDaten.ImageMapping = mVMStore.Migration4VM.ImageUserFields.Where(t => t.IsSelected).ToList();

            //Dokumente
            mMigrationsDaten.DocumentMapping = mVMStore.Migration4VM.DocumentUserFields.Where(t => t.IsSelected).ToList();

            //Sonstiges
            mMigrationsDaten.PlatformMapping = mVMStore.Migration5VM.Platforms.Where(t => t.IsSelected).ToList();

            mMigrationsDaten.LanguageMapping = mVMStore.Migration5VM.Languages.Where(t => t.IsSelected).ToList();

            mMigrationsDaten.Insert = mVMStore.Migration5VM.Insert;
            mMigrationsDaten.Update = mVMStore.Migration5VM.Update;

            mMigrationsDaten.FehlendeBilder = mVMStore.Migration4VM.FehlendeBilder;

            

            return mMigrationsDaten;
        }

        /// <summary>
        /// Runs every check without stopping early. Each failure appends its own line, so the
        /// message lists all problems. For example, with no platform and no language chosen, two
        /// lines are appended and the status is Failed. Passed is promoted to Completed only when
        /// no check failed.
        /// </summary>
        public void CheckPlausi(out string pMessage)
        {
            var tmpModel = new NcBusinessOneInterfaceItemModel();

            mCheckStatus = MigrationCheckStatus.Passed;
            pMessage = "";

            //prüfen ob Insert/Update gewählt ist
            if (mMigrationsDaten.Insert == false && mMigrationsDaten.Update == false)
            {
                mCheckStatus = MigrationCheckStatus.Failed;
                pMessage += "Fehler: Es wurde keine Importmethode gewählt.\n";
            }

            //prüfen ob mindestens 1 Platform gewählt ist
            if (mMigrationsDaten.PlatformMapping.Count == 0)
            {
                mCheckStatus = MigrationCheckStatus.Failed;
                pMessage += "Fehler: Es wurde keine Plattform gewählt.\n";

            }

            //prüfen ob mindestens 1 Sprache gewählt ist
            if (mMigrationsDaten.LanguageMapping.Count == 0)
            {
                mCheckStatus = MigrationCheckStatus.Failed;
                pMessage += "Fehler: Es wurde keine Sprache gewählt.\n";
            }

            if (mCheckStatus != MigrationCheckStatus.Failed)
            {
                mCheckStatus = MigrationCheckStatus.Completed;
            }

        }

        /// <summary>
        /// Looks up each mapped property by Code in a new NcStatischeDatenVM. Every code that is
        /// not found appends an error naming the property, without a line break, and makes the
        /// result false. The loop still visits every mapping, so all missing codes are reported.
        /// </summary>
        private bool CheckProperties(ref string rMessage, IList<NcDoOITM> pItems)
        {
            bool retval = true;

            NcStatischeDatenVM tmpVMStatischeDaten = new NcStatischeDatenVM();

            foreach (var tmpVm in mMigrationsDaten.PropertyMapping)
            {
                var tmpProperty = tmpVMStatischeDaten.Eigenschaften.FirstOrDefault(t => t.Code == tmpVm.Code);

                if (tmpProperty == null)
                {
                    rMessage += string.Format("Fehler: Eigenschaft {0} ist nicht vorhanden!", tmpVm.Name);
                    retval = false;
                }
                else if (tmpProperty.UValueType != "C")
                {
                    continue;
                }
            }

            return retval;
        }

        private bool CheckVaraiantenEingenschaften(ref string rMessage, IList<NcDoOITM> pItems)
        {
            bool retval = true;

            NcStatischeDatenVM tmpVMStatischeDaten = new NcStatischeDatenVM();

            foreach (var tmpVm in mMigrationsDaten.FieldMapping)
            {
            }

            return retval;
        }
        #endregion
    }
}
