/*
 * Holds the migration data object together with the view models of the five migration steps, so
 * each step can reach the shared data and the other steps through this store. The constructor sets
 * or creates the migration object first and then builds the steps in order 1 to 5. Each step
 * receives the store and loads its data immediately. An error stops the remaining creations and is
 * reported in a message box.
 */
using System;
using SAPbobsCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using NcEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    /// <summary>
    /// Hält die Migrationsdaten und die ViewModels der einzelnen Migrationsschritte
    /// </summary>
    class NcMigrationVMStore
    {
        #region Variablen

        private NcDoNCMIGRATION mMigration;
        private NcMigration1VM mMigration1VM;
        private NcMigration2VM mMigration2VM;
        private NcMigration3VM mMigration3VM;
        private NcMigration4VM mMigration4VM;
        private NcMigration5VM mMigration5VM;

        #endregion Variablen

        #region Properties

        public NcDoNCMIGRATION Migration
        {
            get { return mMigration; }
            set { mMigration = value; }
        }

        public NcMigration1VM Migration1VM
        {
            get { return mMigration1VM; }
            set { mMigration1VM = value; }
        }

        public NcMigration2VM Migration2VM
        {
            get { return mMigration2VM; }
            set { mMigration2VM = value; }
        }

        public NcMigration3VM Migration3VM
        {
            get { return mMigration3VM; }
            set { mMigration3VM = value; }
        }

        public NcMigration4VM Migration4VM
        {
            get { return mMigration4VM; }
            set { mMigration4VM = value; }
        }

        public NcMigration5VM Migration5VM
        {
            get { return mMigration5VM; }
            set { mMigration5VM = value; }
        }

        #endregion Properties

        #region Konstruktor

        /// <summary>
        /// Without an argument, a new empty NcDoNCMIGRATION is used. Migration must be set before
        /// CreateVms, because the step view models receive this store during construction.
        /// </summary>
        public NcMigrationVMStore(NcDoNCMIGRATION pMigrationDo = null)
        {
            if (pMigrationDo == null)
            {
                this.Migration = new NcDoNCMIGRATION();
            }
            else
            {
                this.Migration = pMigrationDo;
            }

            CreateVms();
        }

        #endregion Konstruktor

        #region Methoden

        /// <summary>
        /// Steps are created strictly in order, and each LoadData runs before the next step exists.
        /// A step's LoadData therefore sees only the earlier step view models through the store;
        /// later ones are still null.
        /// </summary>
        private void CreateVms()
        {
            try
            {
                // The null checks mean a repeated call builds only the steps that are still
                // missing.
                if (this.mMigration1VM == null)
                {
                    this.mMigration1VM = new NcMigration1VM(this);
                    this.mMigration1VM.LoadData();
                }

                if (this.mMigration2VM == null)
                {
                    this.mMigration2VM = new NcMigration2VM(this);
                    this.mMigration2VM.LoadData();
                }

                if (this.mMigration3VM == null)
                {
                    this.mMigration3VM = new NcMigration3VM(this);
                    this.mMigration3VM.LoadData();
                }

                if (this.mMigration4VM == null)
                {
                    this.mMigration4VM = new NcMigration4VM(this);
                    this.mMigration4VM.LoadData();
                }

                if (this.mMigration5VM == null)
                {
                    this.mMigration5VM = new NcMigration5VM(this);
                    this.mMigration5VM.LoadData();
                }
            }
            catch (System.Exception ex)
            {
                // The message box shows the exception message, three line breaks, then the stack
                // trace. Any step view models after the failing one stay null.
                NcEnvironment.MessageBox(string.Format("{0}{1}{1}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace), NeMessageBoxType.OkTicket);
            }
        }

        #endregion Methoden
    }
}
