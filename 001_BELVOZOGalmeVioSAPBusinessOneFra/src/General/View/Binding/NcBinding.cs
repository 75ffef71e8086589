using System;
using System.Threading.Tasks;
using SAPbouiCOM;
using SAPbouiCOM.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
  /// <summary>
  ///   Klasse Binding definiert das Binding auf die View
  /// </summary>
  public abstract class NcBinding
    {
        /// <summary>
        /// The owning form; bindings look up their sibling bindings through it.
        /// </summary>
        public NcUserFormBase Form { get; set; }

        public NcBaseVM VM { get; set; }

        /// <summary>
        ///   Konstruktor
        /// </summary>
        /// <param name="pForm"> Form bzw. View </param>
        /// <param name="pVM"> ViewModel </param>
        public NcBinding(NcUserFormBase pForm, NcBaseVM pVM)
        {
            Form      = pForm;
            VM        = pVM;
        }

        /// <summary>
        ///   Virtuelle Methode Binding an Control asynchron (kann überschrieben werden)
        /// </summary>
        public virtual async Task BindControlAsync()
        {
            // Does nothing by default; subclasses that hook controls at bind time override this.
            await Task.FromResult(0);
        }

        /// <summary>
        ///   Virtuelle Methode Binding lösen
        /// </summary>
        public virtual void ReleaseBinding()
        {
        }
    }
}
