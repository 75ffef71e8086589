/*
 * Preview step of the variant wizard, bound to a single preview view model given to the
 * constructor. The grid shows its Varianten list with a checkbox column, article number and
 * article name. The generate, cancel and previous buttons are bound as commands, and the form's
 * close event is passed to the same view model, so the form itself handles no clicks.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten.Wizard;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege.Varianten.Wizard
{
    /// <summary>
    /// Form for the preview step of the wizard: lists the generated variant items with a selection
    /// checkbox and binds the generate, cancel and previous buttons to the view model.
    /// </summary>
    [SAPbouiCOM.Framework.FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcVariantenAnsicht",
        "View/Artikelpflege/Varianten/Wizard/NcVariantenWizardVorschau.b1f")]
    class NcVariantenWizardVorschau : NcUserFormBase
    {
        private NcVariantenWizardVorschauVM mVariantenVorschauVM;

        public NcVariantenWizardVorschau(NcVariantenWizardVorschauVM pVariantenVorschauVM)
        {
            mVariantenVorschauVM = pVariantenVorschauVM;
        }

        public override async Task BindControlsAsync()
        {
            // Connects the form's close event to the preview view model.
            base.BindFormCloseEventAsync(mVariantenVorschauVM);

            NcVariantenVorschlagVM lVariantenVorschlag = new NcVariantenVorschlagVM();
            List<NcGridBaseColumn> lColumns = new List<NcGridBaseColumn>();
            NcGridCheckBoxColumn lCheckBoxColumn = new NcGridCheckBoxColumn("Checked", "Auswahl", true);
            // Both text columns take true as their last argument, where the wizard's property grid
            // passes editable: false for its Name column.
            NcGridEditTextColumn lArtNrSpalte = new NcGridEditTextColumn("Artikelnummer", "Artikelnummer", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, true);
            NcGridEditTextColumn lArtNameSpalte = new NcGridEditTextColumn("Artikelname", "Artikelname", SAPbouiCOM.BoFieldsType.ft_AlphaNumeric, 254, true);

            lColumns.Add(lCheckBoxColumn);
            lColumns.Add(lArtNrSpalte);
            lColumns.Add(lArtNameSpalte);

            await BindGridValuesAsync(grdVarianten, mVariantenVorschauVM, nameof(mVariantenVorschauVM.Varianten), lColumns);
            BindButtonCommand(btnGenerierenCmd, mVariantenVorschauVM, nameof(mVariantenVorschauVM.GenerierenCmd));
            BindButtonCommand(btnCancel, mVariantenVorschauVM, nameof(mVariantenVorschauVM.CancelCmd));
            BindButtonCommand(btnPrevious, mVariantenVorschauVM, nameof(mVariantenVorschauVM.PreviousCmd));
        }

        /// <summary>
        /// Item_0 to Item_4 come from the .b1f layout; no button gets a ClickBefore handler here
        /// because all three are bound as commands in BindControlsAsync.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.grdVarianten = ((SAPbouiCOM.Grid)(this.GetItem("Item_0").Specific));
            this.btnGenerierenCmd = ((SAPbouiCOM.Button)(this.GetItem("Item_1").Specific));
            this.pbxHeader = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_2").Specific));
            this.btnCancel = ((SAPbouiCOM.Button)(this.GetItem("Item_3").Specific));
            this.btnPrevious = ((SAPbouiCOM.Button)(this.GetItem("Item_4").Specific));
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // VarWizNew2.jpg from the Resources folder under the startup directory becomes the
            // header image.
            pbxHeader.Picture = System.IO.Path.Combine(Application.StartupPath, "Resources", "VarWizNew2.jpg");
        }

        private SAPbouiCOM.Button btnGenerierenCmd;
        private SAPbouiCOM.PictureBox pbxHeader;
        private SAPbouiCOM.Grid grdVarianten;
        private SAPbouiCOM.Button btnCancel;
		private SAPbouiCOM.Button btnPrevious;
	}
}
