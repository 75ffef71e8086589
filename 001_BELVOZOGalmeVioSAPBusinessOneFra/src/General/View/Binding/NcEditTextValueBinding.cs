using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    /// <summary>
    /// Binds an edit text to a view-model property. A key-down handler can push the typed text
    /// before the regular change handler runs.
    /// </summary>
    public class NcEditTextValueBinding : NcValueBinding
    {
        public NcEditTextValueBinding(NcUserFormBase pForm, SAPbouiCOM.EditText pControl, NcBaseVM pVM, string pVMPropertyName) 
                                     : base(pForm, pControl, pControl.DataBind, pVM, pVMPropertyName)
        {
            pControl.KeyDownAfter += NcEditTextValueBinding_KeyDownAfter;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            (Control as SAPbouiCOM.EditText).KeyDownAfter -= NcEditTextValueBinding_KeyDownAfter;
        }

        public async Task BindBaseControlAsync()
        {
            await base.BindControlAsync();
        }

        /// <summary>
        /// Sends the current text as a string straight to the property, without waiting for the
        /// UserDataSource to change.
        /// </summary>
        protected void NcEditTextValueBinding_KeyDownAfter(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Da der Base ControlValueChanged unterhalb erst ausgeführt wird, wird hier manuell der Datasource-Value aktualisiert
            // Teil, der den Datasource-Value aktualisiert, ist der gleiche wie im ControlValueChanged
            ControlValueChangedDirectValue((Control as SAPbouiCOM.EditText).Value);
        }
    }
}
