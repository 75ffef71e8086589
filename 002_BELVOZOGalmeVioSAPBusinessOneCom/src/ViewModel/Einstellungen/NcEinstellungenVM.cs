/*
 * Holds the state of a settings screen: the selected tab, one shared static-data view model, and
 * one child view model per settings area. Each child is created with a back-reference to this
 * instance and reaches shared data, such as the current language, through StatischeDatenVM. That
 * object is therefore set up before any child exists. SaveUnsavedData closes out the screen's
 * changes by asking the user whether to store them and then marking the view unchanged.
 */
using System.ComponentModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
    public class NcEinstellungenVM : NcBaseVM
    {
        /// <summary>
        /// Shared by every child view model; either handed in by the caller or created in the
        /// constructor, and only assigned there.
        /// </summary>
        private NcStatischeDatenVM mStatischeDatenVM;
        public NcStatischeDatenVM StatischeDatenVM
        {
            get { return mStatischeDatenVM; }
        }

        /// <summary>
        /// The constructor overwrites this default with its argument.
        /// </summary>
        private NeEinstellungenTabs mSelektierterTab = NeEinstellungenTabs.Allgemein;
        public NeEinstellungenTabs SelektierterTab
        {
            get { return mSelektierterTab; }
            // Goes through SetField so bound views hear about tab switches; the constructor writes
            // the field directly instead.
            set { base.SetField(ref mSelektierterTab, value); }
        }

        private NcAllgemeineEinstellungenVM mAllgemeineEinstellungen;
        public NcAllgemeineEinstellungenVM AllgemeineEinstellungenVM
        {
            get { return mAllgemeineEinstellungen; }
        }

        private NcSalesUnitSettingsVM mSalesUnitSettings;
        public NcSalesUnitSettingsVM SalesUnitSettingsVM
        {
            get { return mSalesUnitSettings; }
        }

        private NcHerstellerEinstellungenVM mHerstellerEinstellungen;
        public NcHerstellerEinstellungenVM HerstellerEinstellungenVM
        {
            get { return mHerstellerEinstellungen; }
        }

        private NcPlattformenEinstellungenVM mPlattformenEinstellungen;
        public NcPlattformenEinstellungenVM PlattformenEinstellungenVM
        {
            get { return mPlattformenEinstellungen; }
        }

        private NcEigenschaftenEinstellungenVM mEigenschaftenEinstellungen;
        public NcEigenschaftenEinstellungenVM EigenschaftenEinstellungenVM
        {
            get { return mEigenschaftenEinstellungen; }
        }

        private NcSprachenEinstellungenVM mSprachenEinstellungen;
        public NcSprachenEinstellungenVM SprachenEinstellungenVM
        {
            get { return mSprachenEinstellungen; }
        }

        private NcKategorienEinstellungenVM mKategorienEinstellungen;
        public NcKategorienEinstellungenVM KategorienEinstellungenVM
        {
            get { return mKategorienEinstellungen; }
        }

		private NcUnitOfMeasurementSettingsVM mUnitOfMeasurementSettingsVM;
		public NcUnitOfMeasurementSettingsVM UnitOfMeasurementSettingsVM
		{
			get { return mUnitOfMeasurementSettingsVM; }
		}

		public NcEinstellungenVM(NeEinstellungenTabs pSelektierterTab, NcStatischeDatenVM pStatischeDatenVM = null) : base()
        {
            mSelektierterTab = pSelektierterTab;
            // A caller can pass an existing instance so several screens share one set of static
            // data; with null, a fresh one is made.
            if (pStatischeDatenVM == null)
            {
                mStatischeDatenVM = new NcStatischeDatenVM();
            }
            else
            {
                mStatischeDatenVM = pStatischeDatenVM;
            }

            // The children are built after StatischeDatenVM is assigned because their constructors
            // read it, for example to subscribe to its PropertyChanged event; reversing the order
            // would hand them a null.
            mAllgemeineEinstellungen = new NcAllgemeineEinstellungenVM(this);

            mSalesUnitSettings = new NcSalesUnitSettingsVM(this);
            mHerstellerEinstellungen = new NcHerstellerEinstellungenVM(this);
            mPlattformenEinstellungen = new NcPlattformenEinstellungenVM(this);
            mEigenschaftenEinstellungen = new NcEigenschaftenEinstellungenVM(this);
            mSprachenEinstellungen = new NcSprachenEinstellungenVM(this);
            mKategorienEinstellungen = new NcKategorienEinstellungenVM(this);
			mUnitOfMeasurementSettingsVM = new NcUnitOfMeasurementSettingsVM(this);
		}

		internal void SaveUnsavedData()
        {
            // With no pending changes nothing is asked; only the categories flag
            // KategorienUebernahmeGeaendert is reset before leaving.
            if (base.ViewState.State == NeViewState.Unchanged)
            {
                this.KategorienEinstellungenVM.KategorienUebernahmeGeaendert = false;
                return;
            }

            // Only the categories view model is written on Yes; on No its changes are left
            // unsaved.
            if (NcEnvironment.MessageBox("Sie haben Daten geändert, wollen Sie diese Daten speichern?", NeMessageBoxType.YesNo) == NeMessageBoxReturnValue.Yes)
            {
               this.KategorienEinstellungenVM.KategorienUebernahmeAktualisieren();
            }
            // Runs for both answers, so afterwards the view reports Unchanged and a second call
            // asks nothing.
            base.ViewState.ChangeViewState(NeViewState.Unchanged);
        }        
    }
}
