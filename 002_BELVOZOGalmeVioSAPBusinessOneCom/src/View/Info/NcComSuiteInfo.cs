/*
 * Info dialog showing the add-on version, license key, system ID, customer number and licensee,
 * with three red, underlined labels that react to clicks and two buttons. OnInitializeComponent
 * looks up the controls, attaches the click handlers and ends with OnCustomInitialize, which fills
 * the values from the framework and ComSuite environments. Those environments and the license
 * status must therefore be loaded before the form opens. One label opens a web page, two open the
 * default mail program, Button0 closes the form and Button1 opens the ticket form through the
 * framework's message box.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Info
{
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
    using SAPbobsCOM;
    using SAPbouiCOM;
    using SAPbouiCOM.Framework;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using NcEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;
    using NcComSuiteEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment;

    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Info.NcComSuiteInfo", "View/Info/NcComSuiteInfo.b1f")]
    class NcComSuiteInfo : NcUserFormBase
    {
        private SAPbouiCOM.PictureBox PictureBox0;
        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.EditText EditText0;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.EditText EditText1;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.EditText EditText2;
        private SAPbouiCOM.StaticText StaticText5;
        private SAPbouiCOM.StaticText StaticText9;
        private SAPbouiCOM.StaticText StaticText10;
        private SAPbouiCOM.StaticText StaticText11;
        private SAPbouiCOM.StaticText StaticText12;
        private SAPbouiCOM.PictureBox PictureBox1;
        private SAPbouiCOM.StaticText StaticText14;
        private SAPbouiCOM.Button Button0;
        private SAPbouiCOM.StaticText StaticText15;
        private SAPbouiCOM.StaticText StaticText16;
        private SAPbouiCOM.StaticText StaticText17;
        private SAPbouiCOM.StaticText StaticText18;
        private SAPbouiCOM.StaticText StaticText19;
        private SAPbouiCOM.Button Button1;

        public NcComSuiteInfo()
        {
        }

        /// <summary>
        /// The item IDs match View/Info/NcComSuiteInfo.b1f; the link labels and buttons get their
        /// click handlers here.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.PictureBox0 = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_0").Specific));
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_1").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_2").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_3").Specific));
            this.EditText0 = ((SAPbouiCOM.EditText)(this.GetItem("Item_4").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_5").Specific));
            this.EditText1 = ((SAPbouiCOM.EditText)(this.GetItem("Item_6").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_7").Specific));
            this.EditText2 = ((SAPbouiCOM.EditText)(this.GetItem("Item_8").Specific));
            this.StaticText5 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_9").Specific));
            this.StaticText9 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_10").Specific));
            this.StaticText10 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_11").Specific));
            this.StaticText11 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_12").Specific));
            this.StaticText12 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_13").Specific));
            this.PictureBox1 = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_14").Specific));
            this.StaticText14 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_15").Specific));
            this.StaticText15 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_16").Specific));
            this.StaticText15.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.StaticText15_ClickBefore);
            this.StaticText16 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_17").Specific));
            this.StaticText16.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.StaticText16_ClickBefore);
            this.StaticText17 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_18").Specific));
            this.StaticText18 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_19").Specific));
            this.StaticText18.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.StaticText18_ClickBefore);
            this.StaticText19 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_20").Specific));
            this.Button0 = ((SAPbouiCOM.Button)(this.GetItem("Item_21").Specific));
            this.Button0.ClickAfter += new SAPbouiCOM._IItemEvents_AfterEventHandler(this.Button0_ClickAfter);
            this.Button1 = ((SAPbouiCOM.Button)(this.GetItem("Item_22").Specific));
            this.Button1.ClickBefore += new SAPbouiCOM._IItemEvents_BeforeEventHandler(this.Button1_ClickBefore);
            this.OnCustomInitialize();
        }

        public override void OnInitializeFormEvents()
        {

        }

        private void OnCustomInitialize()
        {
            // Image paths are built from the add-on's startup folder, so the Resources folder must
            // be next to the executable at run time.
            this.PictureBox0.Picture = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources\Logo_ComSuite_354x118.png");
            this.PictureBox1.Picture = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Resources\InfoFooter.png");
            this.StaticText1.Caption = $@"GalmeVio ComSuite {NcEnvironment.AddOneVersion}";
            this.EditText0.Value = NcComSuiteEnvironment.GetLicenseKey();
            this.EditText1.Value = NcEnvironment.SboApp.Company.SystemId;
            // A null LicenseStatus or CustomerData throws here, so the form fails during
            // initialization.
            this.EditText2.Value = NcComSuiteEnvironment.LicenseStatus.CustomerData.crm_id.ToString();
            this.StaticText19.Caption = string.Format("Diese Software ist lizenziert für {0}.", NcComSuiteEnvironment.LicenseStatus.CustomerData.company);

            // ForeColor takes an ARGB integer; red with underline marks the three labels that have
            // click handlers.
            this.StaticText18.Item.ForeColor = Color.Red.ToArgb();
            this.StaticText18.Item.TextStyle = (int)BoTextStyle.ts_UNDERLINE;
            this.StaticText15.Item.ForeColor = Color.Red.ToArgb();
            this.StaticText15.Item.TextStyle = (int)BoTextStyle.ts_UNDERLINE;
            this.StaticText16.Item.ForeColor = Color.Red.ToArgb();
            this.StaticText16.Item.TextStyle = (int)BoTextStyle.ts_UNDERLINE;
            // The footer picture is shown only when the database server is SAP HANA and is hidden
            // on every other server type.
            if (NcEnvironment.DbServerType != BoDataServerTypes.dst_HANADB)
            {
                this.PictureBox1.Item.Visible = false;
            }
        }

        /// <summary>
        /// Runs after SAP has processed the click and closes the form through the raw UI API form.
        /// </summary>
        private void Button0_ClickAfter(object sboObject, SBOItemEventArg pVal)
        {
            this.UIAPIRawForm.Close();
        }

        /// <summary>
        /// BubbleEvent stays true, so SAP still handles the click after the link action.
        /// </summary>
        private void StaticText18_ClickBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                if (NcEnvironment.SboApp.ClientType == BoClientType.ct_Browser)
                {
                    NcEnvironment.SboApp.SetStatusBarMessage("Öffne URL", BoMessageTime.bmt_Short, true);
                    NcEnvironment.SboApp.SendFileToBrowser("http://www.produktseite.example");
                }
                else
                {
                    var proc = new Process
                    {
                        StartInfo = { FileName = "http://" + this.StaticText18.Caption }
                    };
                    proc.Start();
                }

            }
            catch { }
        }

        /// <summary>
        /// Starting a "mailto:" target with the label caption as the address lets the shell open
        /// the default mail program. A failure, for example when no mail handler is registered, is
        /// swallowed.
        /// </summary>
        private void StaticText15_ClickBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                var proc = new Process
                {
                    StartInfo = { FileName = "mailto:" + this.StaticText15.Caption }
                };
                proc.Start();
            }
            catch { }
        }

        /// <summary>
        /// Works the same as the other mail label, using this label's caption as the address.
        /// </summary>
        private void StaticText16_ClickBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            try
            {
                var proc = new Process
                {
                    StartInfo = { FileName = "mailto:" + this.StaticText16.Caption }
                };
                proc.Start();
            }
            catch { }
        }

        /// <summary>
        /// BubbleEvent is true, so SAP's own click handling still runs alongside the ticket form.
        /// </summary>
        private void Button1_ClickBefore(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent)
        {
            BubbleEvent = true;
            // With an empty text no box is shown: the ticket form opens at once.
            NcEnvironment.MessageBox(string.Empty, NeMessageBoxType.OkTicket);
        }
    }
}
