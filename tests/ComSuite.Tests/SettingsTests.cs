using System.IO;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung;
using SAPbouiCOM;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    [Collection("AddOn")]
    public class SettingsTests
    {
        private static string OpenSettings()
        {
            return Client.Execute(() =>
            {
                MenuEvent tmpEvent = new MenuEvent { MenuUID = "NcPimEinstellungen", BeforeAction = true };
                bool tmpBubble;
                NcMenue.SboApp_MenuEvent(ref tmpEvent, out tmpBubble);
            });
        }

        [Fact]
        public void Explore()
        {
            string tmpOut = OpenSettings();
            tmpOut += Client.Execute("show");
            foreach (string tmpFolder in new[] { "fldSalesUnit", "fldHersteller", "fldPlattfomen", "fldEigenschaften", "fldSprachen", "fldKategorien", "fldUnitOfMeasurement" })
            {
                tmpOut += Client.Execute("click " + tmpFolder);
                tmpOut += Client.Execute("show");
            }
            File.WriteAllText("/tmp/settings/explore.txt", tmpOut);
        }

        private static string Run(params string[] pLines)
        {
            var tmpOut = new System.Text.StringBuilder();
            foreach (string tmpLine in pLines)
            {
                tmpOut.AppendLine("> " + tmpLine);
                tmpOut.Append(tmpLine == "open" ? OpenSettings() : Client.Execute(tmpLine));
            }
            return tmpOut.ToString();
        }

        [Fact]
        public void Explore2()
        {
            File.WriteAllText("/tmp/settings/explore2.txt", Run(
                "open", "click fldHersteller", "set etxtHerstellerName ACME", "click btnHerstellerSpeichern", "show",
                "select grdHersteller 0", "show", "set etxtHerstellerName ACME Corp", "click btnHerstellerSpeichern",
                "select grdHersteller 0", "click btnHerstellerStandard", "show", "close", "open", "click fldHersteller", "show",
                "select grdHersteller 0", "click btnHerstellerLoeschen", "show", "close"));
        }

        [Fact]
        public void Explore3()
        {
            File.WriteAllText("/tmp/settings/explore3.txt", Run(
                "open", "click fldSalesUnit", "set etxtSalesUnitName Stück", "set etxtSalesUnitShortName St", "click btnSaveSalesUnit",
                "select grdSalesUnit 0", "set etxtSalesUnitName Stueck", "click btnSaveSalesUnit", "select grdSalesUnit 0", "click btnSalesUnitDefault", "show",
                "click fldPlattfomen", "set etxtPlattformName Shop", "click btnPlattformSpeichern", "show",
                "click fldEigenschaften", "set etxtEigenschaftenName Farbe", "set cbxEigenschaftenTyp Combobox", "click btnEigenschaftSpeichern", "show",
                "select grdEigenschaften 0", "set etxtEigenschaftsWerteName Rot", "set etxtEigenschaftsWerteKuerzel R", "click btnEigenschaftsWertSpeichern",
                "set etxtEigenschaftsWerteName Blau", "set etxtEigenschaftsWerteKuerzel B", "click btnEigenschaftsWertSpeichern", "show",
                "select grdEigenschaftsWerte 1", "click btnEigenschaftsWertReihenfolgeVeringern", "show",
                "click fldSprachen", "show",
                "click fldKategorien", "click btnKategorienNeuGleicheEbene", "show", "set etxtKategorienName Schuhe", "click btnKategorienSpeichern",
                "click btnKategorienNeuUntergeordneteEbene", "set etxtKategorienName Sneaker", "click btnKategorienSpeichern", "show",
                "click fldUnitOfMeasurement", "set etxtUnitOfMeasurementName Kilogramm", "set etxtUnitOfMeasurementShortName kg", "click btnSaveUnitOfMeasurement",
                "select grdUnitsOfMeasurement 0", "set etxtUnitOfMeasurementFactor 2.5", "click btnSaveUnitOfMeasurementValue", "show",
                "close"));
        }

        [Fact]
        public void Explore4()
        {
            string tmp = Run(
                "open", "click fldKategorien", "click btnKategorienNeuGleicheEbene", "set etxtKategorienName Schuhe", "click btnKategorienSpeichern", "show",
                "click btnKategorienNeuUntergeordneteEbene", "show", "set etxtKategorienName Sneaker", "click btnKategorienSpeichern", "show", "close");
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT c.\"Code\", c.\"U_ParentCode\", c.\"U_PlatformCode\", t.\"Code\", t.\"U_Title\", t.\"U_SysLangCode\" FROM \"@NCCATEGORY\" c LEFT JOIN \"@NCCATEGORYTRAN\" t ON t.\"U_CategoryCode\" = c.\"Code\"").Rows)
                tmp += string.Join(" | ", r.ItemArray) + "\n";
            File.WriteAllText("/tmp/settings/explore4.txt", tmp);
        }

        [Fact]
        public void Explore5()
        {
            string tmp = Run("open", "click fldKategorien", "click btnKategorienNeuGleicheEbene", "set etxtKategorienName Schuhe", "click btnKategorienSpeichern",
                "click btnKategorienNeuUntergeordneteEbene", "set etxtKategorienName Sneaker", "click btnKategorienSpeichern", "close");
            tmp = "";
            Client.Execute(() => {
                var vm = new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.NcEinstellungenVM(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.NeEinstellungenTabs.Kategorien);
                var k = vm.KategorienEinstellungenVM;
                tmp += "cats " + vm.StatischeDatenVM.Kategorien.Count + " shown " + k.Kategorien.Count + "\n";
                foreach (var c in vm.StatischeDatenVM.Kategorien) tmp += c.Code + " p=" + c.ParentCode + " up=" + (c.UebergeordneteKategorie == null ? "-" : c.UebergeordneteKategorie.Code) + " bc=" + c.BreadCrumb + "\n";
                k.SelektierteKategorie = vm.StatischeDatenVM.Kategorien.First(c => c.Code == "2");
                foreach (var c in k.Kategorien) tmp += "shown " + c.Code + "\n";
            });
            File.WriteAllText("/tmp/settings/explore5.txt", tmp);
        }

        [Fact]
        public void Explore6()
        {
            AddOnFixture.Sql("INSERT IGNORE INTO \"OLNG\" (\"Code\", \"ShortName\", \"Name\", \"SysLang\", \"Locked\") VALUES (3, 'E', 'Englisch', 3, 'N'), (2, 'F', 'Franz', 2, 'N')");
            AddOnFixture.Sql("INSERT INTO \"@NCPLATFORM\" (\"Code\", \"Name\", \"U_Type\") VALUES ('90', 'Shop2', 1)");
            AddOnFixture.Sql("INSERT INTO \"@NCLANGUAGE\" (\"Code\", \"Name\", \"U_PlatformCode\", \"U_SysLangCode\") VALUES ('90', '90', '90', 9)");
            string tmp = Run("open", "click fldSprachen", "show", "set cbxSprachenSprache Englisch", "click btnSprachenSpeichern", "show",
                "set cbxPlattform Shop2", "show", "set cbxSprachenSprache Franz", "click btnSprachenSpeichern", "set cbxSprachenSprache Englisch", "click btnSprachenSpeichern", "show",
                "click fldHersteller", "set cbxPlattform - Standard -", "set etxtHerstellerName Bosch", "click btnHerstellerSpeichern", "set cbxSprache Englisch", "show",
                "select grdHersteller 0", "set etxtHerstellerName Bosch EN", "click btnHerstellerSpeichern", "show", "select grdHersteller 0", "click btnHerstellerLoeschen", "show",
                "set cbxSprache German", "show",
                "click fldKategorien", "set cbxPlattform Shop2", "show", "click cbUebernahmeAktivieren", "show", "click btnKategorienUebernahmeAktualisieren", "show", "close", "forms");
            File.WriteAllText("/tmp/settings/explore6.txt", tmp);
        }

        [Fact]
        public void Explore7()
        {
            AddOnFixture.AddItem("ST-CONV1", "Konvert 1");
            AddOnFixture.AddItem("ST-CONV2", "Konvert 2");
            AddOnFixture.Sql("INSERT INTO \"@NCITEM\" (\"Code\", \"Name\") VALUES ('ST-CONV1', 'ST-CONV1'), ('ST-CONV2', 'ST-CONV2')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPLATFORM\" (\"Code\", \"Name\", \"U_ItemCode\", \"U_PlatformCode\") VALUES ('STC1', 'STC1', 'ST-CONV1', '1'), ('STC2', 'STC2', 'ST-CONV2', '1')");
            string tmp = Run("open", "click fldEigenschaften", "set etxtEigenschaftenName Material", "click btnEigenschaftSpeichern");
            string tmpCode = AddOnFixture.Value("SELECT p.\"Code\" FROM \"@NCPROPERTY\" p JOIN \"@NCPROPERTYTRAN\" t ON t.\"U_PropertyCode\" = p.\"Code\" WHERE t.\"U_Title\" = 'Material'");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\") VALUES ('STP1', 'STP1', 'STC1', '" + tmpCode + "'), ('STP2', 'STP2', 'STC2', '" + tmpCode + "')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTYVALUE\" (\"Code\", \"Name\", \"U_ItemPropertyCode\", \"U_SysLangCode\", \"U_TextValue\") VALUES ('STV1', 'STV1', 'STP1', 9, 'Holz'), ('STV2', 'STV2', 'STP2', 9, 'Holz'), ('STV3', 'STV3', 'STP1', 3, 'Wood')");
            tmp += Run("select grdEigenschaften 0", "show", "click btnAttributeTypeWechseln", "show", "set Item_16 Combobox", "click Item_8", "forms", "close", "open", "click fldEigenschaften", "select grdEigenschaften 0", "show", "close");
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCPROPERTY\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCPROPERTYVALUE\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCPROPERTYVALUETRAN\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCITEMPROPERTY\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCITEMPROPERTYVALUE\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            File.WriteAllText("/tmp/settings/explore7.txt", tmp);
        }

        [Fact]
        public void Explore8()
        {
            AddOnFixture.Sql("ALTER TABLE \"OITM\" ADD COLUMN IF NOT EXISTS \"U_Farbe\" VARCHAR(30)");
            AddOnFixture.Sql("INSERT IGNORE INTO \"CUFD\" (\"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditType\", \"SizeID\", \"EditSize\", \"NotNull\") VALUES ('OITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N'), ('AITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N')");
            string tmp = Run("open", "click btnAllgemeinVariantenartikelInitialisierung", "show", "set Item_1 falsch", "click Item_2", "forms", "close", "forms");
            tmp += Client.Execute(() =>
            {
                var tmpVM = new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize.NcInitializeSBOFieldsVM(new BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.NcBusinessOneInterfaceItemModel(), BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize.NeInitType.Slave);
                tmpVM.LoadData();
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
            });
            tmp += Run("show", "click Item_3", "show", "click Item_2", "show", "cell Item_0 0 Activ Y", "cell Item_0 0 Value Rot", "cell Item_4 2 Activ Y", "cell Item_4 2 Value Hallo", "cell Item_4 0 Activ Y", "cell Item_4 0 Copy Y", "show", "click Item_6", "show", "click Item_5", "forms");
            foreach (System.Data.DataRow r in AddOnFixture.Sql("SELECT * FROM \"@NCSBOITEMINITCONFIG\"").Rows) tmp += string.Join(" | ", r.ItemArray) + "\n";
            File.WriteAllText("/tmp/settings/explore8.txt", tmp);
        }
    }
}
