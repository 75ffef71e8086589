/*
 * Shows a support-ticket form in the SAP Business One client and binds its controls to a ticket
 * view model. The constructor fills the view model with licence key, add-on, OS and database
 * version before any binding happens. OnInitializeComponent looks up each form item by its ID and
 * then applies fonts, picture and combo display settings. BindControlsAsync connects combos, text
 * fields, buttons and the attachment grid to named view-model properties and commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using System.Windows.Forms;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM.Framework;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.ViewModel.Ticket;
using SAPbouiCOM;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket
{
    /// <summary>
    /// Darstellung des Tickets
    /// </summary>
    [FormAttribute("BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket", "View/Alt/NcTicketView.b1f")]
    public class NcTicketView : NcUserFormBase
    {
        private NcTicketVM mTicketVM;

        public NcTicketView(NcTicketVM pTicketVM)
        {
            // The environment values are written once per view, so they are already in the view
            // model when the controls are bound.
            mTicketVM = pTicketVM;

            mTicketVM.LicenseKey = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.GetLicenseKey();
            mTicketVM.ComSuiteVersion = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.AddOneVersion;
            mTicketVM.OsVersion = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.OsVersion();
            mTicketVM.CurrentDbVersion = ComSuite.General.NcEnvironment.GetCurrentDbVersion().ToString();
        }

        public async override Task BindControlsAsync()
        {
            // For each combo the valid values are bound before the selected value, so the list
            // entries exist when the value is applied.
            this.BindFormCloseEventAsync(mTicketVM);

            this.BindComboBoxValidValues(ComboBox0, mTicketVM, "TicketKategorien");
            await this.BindComboBoxValueAsync(ComboBox0, mTicketVM, "SelectedTicketKategorie");

            await this.BindEditTextValueAsync(EditText1, mTicketVM, "Betreff");

            await this.BindEditTextValueAsync(EditText2, mTicketVM, "Nachricht");

            this.BindComboBoxValidValues(ComboBox1, mTicketVM, "Anreden");
            await this.BindComboBoxValueAsync(ComboBox1, mTicketVM, "Anrede");

            await this.BindEditTextValueAsync(EditText3, mTicketVM, "Vorname");

            await this.BindEditTextValueAsync(EditText4, mTicketVM, "Nachname");

            await this.BindEditTextValueAsync(EditText5, mTicketVM, "Telefon");

            await this.BindEditTextValueAsync(EditText6, mTicketVM, "EMail");

            // Button1 triggers the send command and Button0 the cancel command, while BtnAdd and
            // BtnRemove act on the attachment list.
            this.BindButtonCommand(Button1, mTicketVM, "SendCmd");
            this.BindButtonCommand(Button0, mTicketVM, "CancelCmd");

            this.BindButtonCommand(BtnAdd, mTicketVM, "AddAttachmentCmd");
            this.BindButtonCommand(BtnRemove, mTicketVM, "RemoveAttachmentCmd");

            NcTicketAttachment row = new NcTicketAttachment();
            List<NcGridBaseColumn> columns = new List<NcGridBaseColumn>();
            // The grid gets one column showing each attachment's Name property under the header
            // "Anhang-Name", alphanumeric with a length of 254.
            NcGridEditTextColumn tempCol = new NcGridEditTextColumn("Name", "Anhang-Name", BoFieldsType.ft_AlphaNumeric, 254);
            columns.Add(tempCol);
            await this.BindGridValuesAsync(GrdAnhang, mTicketVM, "TicketAttachments", columns);


            // The selected-row binding is set after the grid values are bound, so it refers to a
            // grid already filled with the attachments.
            this.BindGridSelectedRow(GrdAnhang, mTicketVM, "SelectedAttachment");
        }

        private SAPbouiCOM.StaticText StaticText0;
        private SAPbouiCOM.ComboBox ComboBox0;
        private SAPbouiCOM.PictureBox PictureBox0;
        private SAPbouiCOM.EditText EditText0;
        private SAPbouiCOM.StaticText StaticText1;
        private SAPbouiCOM.EditText EditText1;
        private SAPbouiCOM.StaticText StaticText2;
        private SAPbouiCOM.EditText EditText2;
        private SAPbouiCOM.StaticText StaticText3;
        private SAPbouiCOM.ComboBox ComboBox1;
        private SAPbouiCOM.StaticText StaticText4;
        private SAPbouiCOM.EditText EditText3;
        private SAPbouiCOM.StaticText StaticText5;
        private SAPbouiCOM.EditText EditText4;
        private SAPbouiCOM.StaticText StaticText6;
        private SAPbouiCOM.EditText EditText5;
        private SAPbouiCOM.StaticText StaticText7;
        private SAPbouiCOM.EditText EditText6;
        private SAPbouiCOM.StaticText StaticText8;
        private SAPbouiCOM.Button Button0;
        private SAPbouiCOM.Button Button1;
        private Grid GrdAnhang;
        private SAPbouiCOM.StaticText StaticText9;
        private SAPbouiCOM.Button BtnAdd;
        private SAPbouiCOM.Button BtnRemove;

        /// <summary>
        /// Item IDs must match the form definition named in the FormAttribute, and Button0 uses ID
        /// "2" instead of the Item_ pattern; OnCustomInitialize runs last because it needs these
        /// fields assigned.
        /// </summary>
        public override void OnInitializeComponent()
        {
            this.StaticText0 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_0").Specific));
            this.ComboBox0 = ((SAPbouiCOM.ComboBox)(this.GetItem("Item_1").Specific));
            this.PictureBox0 = ((SAPbouiCOM.PictureBox)(this.GetItem("Item_2").Specific));
            this.EditText0 = ((SAPbouiCOM.EditText)(this.GetItem("Item_3").Specific));
            this.StaticText1 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_4").Specific));
            this.EditText1 = ((SAPbouiCOM.EditText)(this.GetItem("Item_5").Specific));
            this.StaticText2 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_6").Specific));
            this.EditText2 = ((SAPbouiCOM.EditText)(this.GetItem("Item_7").Specific));
            this.StaticText3 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_8").Specific));
            this.ComboBox1 = ((SAPbouiCOM.ComboBox)(this.GetItem("Item_9").Specific));
            this.StaticText4 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_10").Specific));
            this.EditText3 = ((SAPbouiCOM.EditText)(this.GetItem("Item_11").Specific));
            this.StaticText5 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_12").Specific));
            this.EditText4 = ((SAPbouiCOM.EditText)(this.GetItem("Item_13").Specific));
            this.StaticText6 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_14").Specific));
            this.EditText5 = ((SAPbouiCOM.EditText)(this.GetItem("Item_15").Specific));
            this.StaticText7 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_16").Specific));
            this.EditText6 = ((SAPbouiCOM.EditText)(this.GetItem("Item_17").Specific));
            this.StaticText8 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_18").Specific));
            this.Button0 = ((SAPbouiCOM.Button)(this.GetItem("2").Specific));
            this.Button1 = ((SAPbouiCOM.Button)(this.GetItem("Item_20").Specific));
            this.GrdAnhang = ((Grid)(this.GetItem("Item_19").Specific));
            this.StaticText9 = ((SAPbouiCOM.StaticText)(this.GetItem("Item_21").Specific));
            this.BtnAdd = ((SAPbouiCOM.Button)(this.GetItem("Item_22").Specific));
            this.BtnRemove = ((SAPbouiCOM.Button)(this.GetItem("Item_23").Specific));
            OnCustomInitialize();

        }

        public override void OnInitializeFormEvents()
        {
        }

        private void OnCustomInitialize()
        {
            // The intro text field is shown bold at size 12 with a fixed explanation, and the
            // image is loaded from a Resources folder beside the executable.
            this.EditText0.Item.FontSize = 12;
            this.EditText0.Item.TextStyle = (int)BoTextStyle.ts_BOLD;
            this.EditText0.Value = "Durch unser Ticketsystem haben Sie die Möglichkeit uns eine Nachricht zukommen zu lassen. Damit können Sie z.B. Anfragen an unseren Vertrieb stellen, fehlende Rechnungen aus unserer Buchhaltung anfordern oder Fehler in der GalmeVio ComSuite melden. Bitte versuchen Sie Ihr Anliegen so genau wie möglich zu beschrieben, nur so ist eine zeitnahe Bearbeitung möglich.";
            this.PictureBox0.Picture = Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources", "Ticket_72x72.png");

            // With DisplayDesc and value-description expansion, both combos show the descriptions
            // of their valid values rather than the raw values.
            this.ComboBox0.Item.DisplayDesc = true;
            this.ComboBox0.ExpandType = BoExpandType.et_ValueDescription;

            this.ComboBox1.Item.DisplayDesc = true;
            this.ComboBox1.ExpandType = BoExpandType.et_ValueDescription;
        }
    }
}
