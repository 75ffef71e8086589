/*
 * Read-only log view for a migration run. A grid lists the view model's LogItems, and one button
 * runs CloseCmd. Controls are fetched in OnInitializeComponent and bound in BindControlsAsync. The
 * form is frozen while the view model's Updating is set.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM.Framework;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme
{
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Datenuebernahme.NcMigrationLog", "View/Datenuebernahme/NcMigrationLogViewer.b1f")]
    internal class NcMigrationLogViewer : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.NcUserFormBase
    {
        private SAPbouiCOM.Grid grdLog;
        private SAPbouiCOM.Button btnClose;

        #region Datenbindungen

        #region Events

        #endregion 
        public async override Task BindControlsAsync()
        {
            BindFormCloseEventAsync(mVM);
            // The freeze follows Updating, so the grid is not redrawn change by change while the
            // log list is refilled.
            await BindFormFreezeValueAsync(mVM, nameof(NcMigrationLoggerVM.Updating));
            new NcMigrationLogEntry(null, null);

            List<NcGridBaseColumn> ColumnList = new List<NcGridBaseColumn>();
            // The columns read DatumString, ItemCode and Message from each log entry. The message
            // column gets 254 as its last argument, against 30 and 50 for the other two.
            NcGridEditTextColumn ColDatum = new NcGridEditTextColumn(nameof(NcMigrationLogEntry.DatumString), "Datum", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 30);
            NcGridEditTextColumn ColItem = new NcGridEditTextColumn(nameof(NcMigrationLogEntry.ItemCode), "Artikel-Nr.", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 50);
            NcGridEditTextColumn ColMessage = new NcGridEditTextColumn(nameof(NcMigrationLogEntry.Message), "Meldung", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254);
            ColumnList.Add(ColDatum);
            ColumnList.Add(ColItem);
            ColumnList.Add(ColMessage);
            await BindGridValuesAsync(grdLog, mVM, nameof(NcMigrationLoggerVM.LogItems), ColumnList);
            BindButtonCommand(btnClose, mVM, nameof(NcMigrationLoggerVM.CloseCmd));


        }

        #endregion

        #region Initialisierungen

        public override void OnInitializeComponent()
        {

            this.grdLog = ((SAPbouiCOM.Grid)(this.GetItem("Item_0").Specific));
            this.btnClose = ((SAPbouiCOM.Button)(this.GetItem("Item_1").Specific));
            OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {

        }

        private void OnCustomInitialize()
        {


        }

        #endregion

        /// <summary>
        /// Set once by the constructor and passed to every binding in BindControlsAsync.
        /// </summary>
        NcMigrationLoggerVM mVM;
        public NcMigrationLogViewer(NcMigrationLoggerVM pVM)
        {
            mVM = pVM;
        }
    }
}
