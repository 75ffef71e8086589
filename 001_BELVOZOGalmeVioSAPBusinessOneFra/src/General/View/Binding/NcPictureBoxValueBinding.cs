/*
 * Binds a picture box to one VM property through the control's DataBind, reusing the
 * UserDataSource handling of NcValueBinding unchanged.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcPictureBoxValueBinding : NcValueBinding
    {
        public NcPictureBoxValueBinding(NcUserFormBase pForm, SAPbouiCOM.PictureBox pControl, NcBaseVM pVM, string pVMPropertyName) 
                                       : base(pForm, pControl, pControl.DataBind, pVM, pVMPropertyName)
        {
        }
    }
}
