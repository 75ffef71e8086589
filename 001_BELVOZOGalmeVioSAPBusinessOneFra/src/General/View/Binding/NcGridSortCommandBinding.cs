/*
 * Turns clicks on a grid's column headers into a sort command from the view model. The ICommand is
 * read by reflection from the bound property. On ClickBefore, a header click (Row -1 with a column
 * UID) is matched to the NcGridBaseColumn whose ColumnName equals that UID. The command then runs
 * with that column's VMPropertyName. When the command raises CanExecuteChanged, the grid item's
 * Enabled follows CanExecute. Replacing the command in the view model moves the subscription to
 * the new one.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using SAPbouiCOM;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcGridSortCommandBinding : NcControlBinding
    {
        public ICommand Command { get; private set; }
        /// <summary>
        /// Column descriptions supplied by the caller; clicks on headers not listed here are
        /// ignored.
        /// </summary>
        private System.Collections.Generic.List<NcGridBaseColumn> mGridColumns;

        public NcGridSortCommandBinding(NcUserFormBase pForm, SAPbouiCOM.Grid pControl, ViewModel.NcBaseVM pVM, string pVMPropertyName, List<NcGridBaseColumn> pGridColumns)
            : base(pForm, pControl, pControl.Item, pVM, pVMPropertyName)
        {
            this.mGridColumns = pGridColumns;
            this.RegisterCommand();
            pControl.ClickBefore += this.Control_ClickBefore;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            this.UnRegisterCommand();
            ((SAPbouiCOM.Grid)this.Control).ClickBefore -= this.Control_ClickBefore;
        }

        private void Command_CanExecuteChanged(object sender, System.EventArgs e)
        {
            this.SetCanExecute();
        }

        private void Control_ClickBefore(object sboObject, SAPbouiCOM.SBOItemEventArg pVal, out bool BubbleEvent)
        {
            // Set before any early return, so SAP always continues its own click handling; the
            // command runs in addition to it, not instead of it.
            BubbleEvent = true;
            SAPbouiCOM.Grid vControl = (SAPbouiCOM.Grid)this.Control;

            if (!this.Command.CanExecute(vControl.Item.Description))
                return;

            // Row -1 marks the header row, so cell clicks and clicks without a column UID pass
            // through untouched.
            if (pVal.Row != -1 || string.IsNullOrWhiteSpace(pVal.ColUID))
                return;

            this.Execute(pVal);
        }

        private void Execute(SAPbouiCOM.SBOItemEventArg pVal)
        {
            if (this.Command == null)
                return;

            NcGridBaseColumn column = this.mGridColumns.FirstOrDefault(g => g.ColumnName == pVal.ColUID);
            if (column == null)
                return;
            SAPbouiCOM.Grid vControl = (SAPbouiCOM.Grid)this.Control;
            if (!this.Command.CanExecute(vControl.Item.Description))
                return;

            // The parameter is the view-model property name, not the grid column UID, e.g. "Name"
            // for a column whose VMPropertyName is "Name".
            this.Command.Execute(column.VMPropertyName);
        }

        private void SetCanExecute()
        {
            SAPbouiCOM.Grid vControl = (SAPbouiCOM.Grid)this.Control;
            vControl.Item.Enabled = this.Command.CanExecute(vControl.Item.Description);
        }
        
        private void RegisterCommand()
        {
            this.Command = (ICommand)this.VMPropertyInfo.GetValue(this.VM);
            if (this.Command != null)
                this.Command.CanExecuteChanged += this.Command_CanExecuteChanged;
        }
        
        private void UnRegisterCommand()
        {
            if (this.Command != null)
            {
                this.Command.CanExecuteChanged -= this.Command_CanExecuteChanged;
            }
        }
        
        protected override void VMPropertyChanged()
        {
            UnRegisterCommand();
            System.Type vmType = this.VM.GetType();
            this.VMPropertyInfo = vmType.GetProperty(VMPropertyName);
            RegisterCommand();
        }
    }
}
