/*
 * Drives the add-on's data takeover screens from outside. The tests type commands through
 * Client.Execute, read grids on AddOnFixture.ActiveForm and check the company database with SQL.
 * Master data comes from the constructor, which xUnit runs before every test. Profiles are mostly
 * written straight into @NCMIGRATION and @NCMIGRATIONCONFIG by Profil rather than through the
 * wizard. Grid rows are always found by the value they show (Row, Column, Cell), so no test
 * depends on sort order. Every test ends with CloseForms in a finally, because all tests of the
 * "AddOn" collection share one client and run one after another.
 */
using System;
using System.IO;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;
using FrameworkEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace ComSuite.Tests
{
    /// <summary>
    /// Data takeover: landing page, maintenance password, wizard steps 1–5, save, test, run, log
    /// and the client's shortcut menus.
    /// </summary>
    [Collection("AddOn")]
    public class DataTakeoverTests
    {
        /// <summary>Client data the takeover reads: languages, a price list, a customer group, a property.</summary>
        public DataTakeoverTests()
        {
            // A new instance is built for each test, so these statements run again every time.
            // INSERT IGNORE and ADD COLUMN IF NOT EXISTS turn the repeats into no-ops instead of
            // errors. Language codes 9 (Deutsch) and 3 (Englisch) are the values the
            // LanguageMapping rows later store.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OLNG\" (\"Code\", \"ShortName\", \"Name\", \"SysLang\", \"Locked\") VALUES (9, 'D', 'Deutsch', 9, 'N'), (3, 'E', 'Englisch', 3, 'N')");
            AddOnFixture.Sql("INSERT IGNORE INTO \"OPLN\" (\"ListNum\", \"ListName\", \"Factor\", \"IsGrossPrc\") VALUES (1, 'Basispreisliste', 1, 'N')");
            AddOnFixture.Sql("INSERT IGNORE INTO \"OCRG\" (\"GroupCode\", \"GroupName\", \"GroupType\", \"Locked\", \"PriceList\") VALUES (100, 'Endkunden', 'C', 'N', 1)");
            // U_Farbe is added as a real OITM column and registered in CUFD for both OITM and
            // AITM, so step 3 can find it as a user field.
            AddOnFixture.Sql("ALTER TABLE \"OITM\" ADD COLUMN IF NOT EXISTS \"U_Farbe\" VARCHAR(30)");
            AddOnFixture.Sql("INSERT IGNORE INTO \"CUFD\" (\"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditType\", \"SizeID\", \"EditSize\", \"NotNull\") VALUES ('OITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N'), ('AITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N')");
            // The only valid value, 'R' described as 'Rot', is registered under AITM. The run test
            // sets DTR01's U_Farbe to 'R' and expects 'Rot' to arrive.
            AddOnFixture.Sql("INSERT IGNORE INTO \"UFD1\" (\"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\") VALUES ('AITM', 0, 0, 'R', 'Rot')");
            // Property DTP1 has the language-9 title 'Farbe DT', which is the text step 3 shows
            // and the test selects it by.
            AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTY\" (\"Code\", \"Name\", \"U_ValueType\") VALUES ('DTP1', 'DTP1', 'S')");
            AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTYTRAN\" (\"Code\", \"Name\", \"U_PropertyCode\", \"U_SysLangCode\", \"U_Title\") VALUES ('DTP1T', 'DTP1T', 'DTP1', 9, 'Farbe DT')");
        }

        [Fact]
        public void AWrongMaintenancePasswordIsRefused()
        {
            try
            {
                // The start of the settings' general tab.
                Client.Execute(() => new NcAllgemeineEinstellungenVM(null).MigrationWizardCommand.Execute(null));
                SAPbouiCOM.Form tmpLandingPage = AddOnFixture.ActiveForm;
                Assert.Contains("NcMigrationLandingPage", tmpLandingPage.TypeEx);

                // PasswordOk was never set on this path, unlike in OpenLandingPage, so the
                // new-profile button opens the password form instead of step 1.
                Client.Execute("click Item_2");
                SAPbouiCOM.Form tmpPasswordForm = AddOnFixture.ActiveForm;
                Assert.Contains("NcMigrationPassword", tmpPasswordForm.TypeEx);
                Client.Execute("set Item_1 falsch");
                // Pressing Enter in the field submits the password. Execute returns the client's
                // output, where the refusal message appears.
                string tmpOutput = Client.Execute("enter Item_1");

                Assert.Contains("Das Passwort für den Wartungsmodus ist falsch!", tmpOutput);
                Assert.Same(tmpPasswordForm, AddOnFixture.ActiveForm);
                // The "show" listing masks the field's content, so it reads as asterisks even
                // after a wrong entry.
                Assert.Contains("Item_1 EditText: ******", Client.Execute("show"));

                // Cancelling gives up the new profile: no wizard step opens.
                Client.Execute("click Item_3");
                Assert.False(AddOnFixture.IsOpen(tmpPasswordForm));
                Assert.Same(tmpLandingPage, AddOnFixture.ActiveForm);
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void TheWizardSavesAProfile()
        {
            // Group 900 exists only for this test, so its row in step 1 is unique and the stored
            // filter must read 900|Y.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (900, 'DT Speichern', 'N')");
            try
            {
                OpenLandingPage();
                // OpenLandingPage has set PasswordOk, so Item_2 goes straight to step 1 without
                // the password form.
                Client.Execute("click Item_2");

                // Step 1: only items of one item group.
                Client.Execute("cell Item_5 " + Row("Item_5", "Artikelgruppe", "DT Speichern") + " Auswahl Y");
                Client.Execute("click Item_3");

                // Step 2: the title from the item name, found through the search field.
                Client.Execute("select Item_1 " + Row("Item_1", "Eigenschaft", "Bezeichnung"));
                // Typing into the search field and pressing Enter narrows the field grid Item_9.
                // Row is called after the Enter, so it searches the filtered grid.
                Client.Execute("set Item_11 Artikelbez");
                Client.Execute("enter Item_11");
                Client.Execute("select Item_9 " + Row("Item_9", "Feldname", "Artikelbezeichnung"));
                // Item_5 assigns the field chosen in Item_9 to the property chosen in Item_1,
                // which the Cell check on the Zuordnung column confirms.
                Client.Execute("click Item_5");
                Assert.Equal("Artikelbezeichnung", Cell("Item_1", "Zuordnung", "Eigenschaft", "Bezeichnung"));
                Client.Execute("click Item_3");

                // Step 3: a price list for a customer group and a property from a user field.
                Client.Execute("select Item_1 " + Row("Item_1", "Kundengruppe", "Endkunden"));
                Client.Execute("select Item_5 " + Row("Item_5", "Preisliste", "Basispreisliste"));
                // Item_9 assigns the chosen price list to the chosen customer group. For the
                // property, Item_20 and Item_21 bring U_Farbe into the field grid Item_14, and
                // Item_16 assigns it.
                Client.Execute("click Item_9");
                Client.Execute("select Item_12 " + Row("Item_12", "Eigenschaft", "Farbe DT"));
                Client.Execute("set Item_20 U_Farbe");
                Client.Execute("click Item_21");
                Client.Execute("select Item_14 " + Row("Item_14", "Feld", "U_Farbe"));
                Client.Execute("click Item_16");
                Assert.Equal("Basispreisliste", Cell("Item_1", "Preisliste", "Kundengruppe", "Endkunden"));
                Assert.Equal("U_Farbe", Cell("Item_12", "Feld", "Eigenschaft", "Farbe DT"));
                Client.Execute("click Item_3");

                // Step 4: the item's picture.
                Client.Execute("cell Item_1 " + Row("Item_1", "Feld", "PicturName") + " Auswahl Y");
                Client.Execute("click Item_3");

                // Step 5: platform, language, new items only, and the profile name.
                Client.Execute("cell Item_11 " + Row("Item_11", "Plattform", "- Standard -") + " Auswahl Y");
                Client.Execute("cell Item_13 " + Row("Item_13", "Language", "Deutsch") + " Auswahl Y");
                Client.Execute("set Item_2 Y");
                Client.Execute("set Item_8 DT Gespeichert");
                string tmpOutput = Client.Execute("click Item_9");

                Assert.Contains("Profil wurde erfolgreich gespeichert!", tmpOutput);
                // The profile's code is chosen on save, so the test looks it up by the name typed
                // into Item_8.
                string tmpCode = AddOnFixture.Value("SELECT \"Code\" FROM \"@NCMIGRATION\" WHERE \"Name\" = 'DT Gespeichert'");
                Assert.NotEqual("", tmpCode);
                // Each config row is flattened to "type|property|value" so the expected rows can
                // be matched as plain strings.
                string[] tmpZeilen = AddOnFixture.Sql("SELECT CONCAT(\"U_DataType\", '|', \"U_Property\", '|', \"U_Value\") FROM \"@NCMIGRATIONCONFIG\" WHERE \"U_MigrationCode\" = '" + tmpCode + "'")
                    .Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])).ToArray();
                Assert.Contains("ItemGroupFilter|900|Y", tmpZeilen);
                // The grid showed "Artikelbezeichnung", but the row stores the column name
                // ItemName. Likewise, group 100 and list 1 stand for Endkunden and
                // Basispreisliste, platform 1 for "- Standard -" and language 9 for Deutsch.
                Assert.Contains("FieldMapping|Bezeichnung|ItemName", tmpZeilen);
                Assert.Contains("PriceMapping|100|1", tmpZeilen);
                Assert.Contains("PropertyMapping|DTP1|U_Farbe", tmpZeilen);
                Assert.Contains("ImageMapping|PicturName|Y", tmpZeilen);
                Assert.Contains("PlatformMapping|1|Y", tmpZeilen);
                Assert.Contains("LanguageMapping|9|Y", tmpZeilen);
                // Insert is Y because Item_2 was set. Update was never set and is saved as N.
                Assert.Contains("Insert|Insert|Y", tmpZeilen);
                Assert.Contains("Update|Update|N", tmpZeilen);
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void TheTestRefusesAProfileWithoutPlatform()
        {
            // The two profiles differ only in their PlatformMapping row, so the missing platform
            // is the only thing the first can fail on.
            Profil("DTT1", "DT ohne Plattform", "ItemGroupFilter|910|Y", "LanguageMapping|9|Y", "Insert|Insert|Y");
            Profil("DTT2", "DT vollständig", "ItemGroupFilter|910|Y", "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|Y");
            try
            {
                OpenLandingPage();
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT ohne Plattform"));
                // Item_3 on the landing page checks the selected profile and reports the result in
                // the output.
                string tmpOutput = Client.Execute("click Item_3");
                Assert.Contains("Fehler: Es wurde keine Plattform gewählt.", tmpOutput);
                Assert.DoesNotContain("erfolgreich", tmpOutput);

                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT vollständig"));
                tmpOutput = Client.Execute("click Item_3");
                Assert.Contains("Plausibilität wurde erfolgreich überprüft!", tmpOutput);
                Assert.DoesNotContain("Fehler", tmpOutput);
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void TheRunTakesTheChosenItemsWithTextsPricesImagesAndProperties()
        {
            // The profile filters on group 920. DTR03 sits in 921 to show that items outside the
            // filter are left out.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (920, 'DT Lauf', 'N'), (921, 'DT Nicht', 'N')");
            Artikel("DTR01", "Lauf Jacke", 920);
            Artikel("DTR02", "Lauf Hose", 920);
            Artikel("DTR03", "Lauf Flasche", 921);
            Artikel("DTR04", "Lauf Schuh", 920);
            Artikel("DTR05", "Lauf Mütze", 920);
            // DTR01 carries every mapped source field: long text, picture name and colour value.
            // It also carries a quantity price for customer group "Endkunden" from 5 pieces at 40,
            // through FrgnName, SuppCatNum and BuyUnitMsr.
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"UserText\" = 'Wasserdicht', \"PicturName\" = 'dtr01.jpg', \"U_Farbe\" = 'R', \"FrgnName\" = 'Endkunden', \"SuppCatNum\" = '5', \"BuyUnitMsr\" = '40' WHERE \"ItemCode\" = 'DTR01'");
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"U_Farbe\" = '2.5' WHERE \"ItemCode\" = 'DTR02'");
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"U_Farbe\" = 'Blau; matt' WHERE \"ItemCode\" = 'DTR04'");
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"U_Farbe\" = '3.14159' WHERE \"ItemCode\" = 'DTR05'");
            // This base price of 42.5 on list 1 is what PriceMapping 100|1 takes for customer
            // group 100.
            AddOnFixture.Sql("INSERT INTO \"ITM1\" (\"ItemCode\", \"PriceList\", \"Price\", \"Currency\") VALUES ('DTR01', 1, 42.5, 'EUR')");
            string tmpBitmapPath = BitmapPath();
            // The picture must exist in the company's picture folder for the image mapping to copy
            // it. Only its existence is checked later, not its bytes.
            File.WriteAllBytes(Path.Combine(tmpBitmapPath, "dtr01.jpg"), new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 });
            Profil("DTR", "DT Lauf", "ItemGroupFilter|920|Y", "FieldMapping|Bezeichnung|ItemName", "FieldMapping|Beschreibung (Lang)|UserText",
                "PriceMapping|100|1", "FieldMapping|1. Artikelpreis: Kundengruppe|FrgnName", "FieldMapping|1. Artikelpreis: Ab Menge|SuppCatNum",
                "FieldMapping|1. Artikelpreis: Preis|BuyUnitMsr", "PropertyMapping|DTP1|U_Farbe", "ImageMapping|PicturName|Y", "ImageOrder|PicturName|1",
                "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|Y");
            try
            {
                OpenLandingPage();
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT Lauf"));
                // Item_5 runs the selected profile. Both confirmation questions appear in the
                // output, and the asserts show the run reaches the log form without the test
                // giving any answer.
                string tmpOutput = Client.Execute("click Item_5");

                Assert.Contains("Wollen Sie die Migration wirklich starten?", tmpOutput);
                Assert.Contains("Haben Sie Backups durchgeführt?", tmpOutput);
                Assert.Contains("NcMigrationLog", AddOnFixture.ActiveForm.TypeEx);
                string[] tmpLogArtikel = Column("Item_0", "Artikel-Nr.");
                Assert.Contains("DTR01", tmpLogArtikel);
                Assert.Contains("DTR02", tmpLogArtikel);
                Assert.DoesNotContain("DTR03", tmpLogArtikel);

                // Of the three codes counted, only DTR03 lies outside group 920, so DTR01 and
                // DTR02 give 2.
                Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"Code\" IN ('DTR01', 'DTR02', 'DTR03')"));
                // The code of DTR01's row on platform 1 is the key that its text, price, image and
                // property rows hang on.
                string tmpPlattform = AddOnFixture.Value("SELECT \"Code\" FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = 'DTR01' AND \"U_PlatformCode\" = '1'");
                Assert.Equal("Lauf Jacke|Wasserdicht", AddOnFixture.Value("SELECT CONCAT(\"U_Title\", '|', \"U_Description\") FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND \"U_SysLangCode\" = 9"));
                // The group's base price stays beside its quantity price.
                Assert.Equal("1:42.5,5:40", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(\"U_QuantityFrom\" + 0e0, ':', \"U_Price\" + 0e0) ORDER BY \"U_QuantityFrom\") FROM \"@NCITEMPRICE\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND \"U_CustomerGroupCode\" = 100"));
                // The image is stored in a folder named after the item, relative to the picture
                // folder. Path.Combine builds the expected name with the running system's
                // separator.
                Assert.Equal(Path.Combine("DTR01", "dtr01.jpg"), AddOnFixture.Value("SELECT \"U_FileName\" FROM \"@NCITEMIMAGE\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "'"));
                Assert.True(File.Exists(Path.Combine(tmpBitmapPath, "DTR01", "dtr01.jpg")));
                // A user field value with a valid value is taken by its description.
                Assert.Equal("Rot", AddOnFixture.Value("SELECT v.\"U_TextValue\" FROM \"@NCITEMPROPERTY\" p JOIN \"@NCITEMPROPERTYVALUE\" v ON v.\"U_ItemPropertyCode\" = p.\"Code\" WHERE p.\"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND p.\"U_PropertyCode\" = 'DTP1'"));
                // A number keeps its decimal point and places, a text its semicolon.
                foreach (string tmpArtikelWert in new[] { "DTR02|2.50", "DTR05|3.14159", "DTR04|Blau; matt" })
                {
                    // Each entry splits at '|' into item code and expected text, for example
                    // DTR02's stored '2.5' expected as "2.50". The semicolon in "Blau; matt" is
                    // not a split character, so it stays in the value.
                    Assert.Equal(tmpArtikelWert.Split('|')[1], AddOnFixture.Value("SELECT v.\"U_TextValue\" FROM \"@NCITEMPROPERTY\" p JOIN \"@NCITEMPROPERTYVALUE\" v ON v.\"U_ItemPropertyCode\" = p.\"Code\" JOIN \"@NCITEMPLATFORM\" i ON i.\"Code\" = p.\"U_ItemPlatformCode\" WHERE i.\"U_ItemCode\" = '" + tmpArtikelWert.Split('|')[0] + "' AND p.\"U_PropertyCode\" = 'DTP1'"));
                }
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void AShortcutMenuRunsTheFirstProfile()
        {
            // Group 930 and item DTS01 exist only for this test.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (930, 'DT Kurzwahl', 'N')");
            Artikel("DTS01", "Kurzwahl Jacke", 930);
            // The code "0DT" puts the profile first in the list.
            Profil("0DT", "DT Kurzwahl", "ItemGroupFilter|930|Y", "FieldMapping|Bezeichnung|ItemName", "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|Y");
            try
            {
                // The menu command runs the first profile of the list without opening the landing
                // page. The output names the profile and contains no confirmation question.
                string tmpOutput = Client.Execute("menu 6113");

                Assert.Contains("Sie haben das Profil 1 - DT Kurzwahl zum Migrieren ausgewählt!", tmpOutput);
                Assert.DoesNotContain("Wollen Sie die Migration wirklich starten?", tmpOutput);
                Assert.Contains("NcMigrationLog", AddOnFixture.ActiveForm.TypeEx);
                Assert.Contains("DTS01", Column("Item_0", "Artikel-Nr."));
                // The title comes from ItemName through the profile's FieldMapping row.
                Assert.Equal("Kurzwahl Jacke", AddOnFixture.Value("SELECT t.\"U_Title\" FROM \"@NCITEMTRAN\" t JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = t.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = 'DTS01'"));
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void ExistingItemsAreOnlyUpdatedWhenTheProfileSaysSo()
        {
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (940, 'DT Update', 'N')");
            Artikel("DTU01", "Alter Titel", 940);
            // All three profiles filter on the same group: insert only, update only with an extra
            // sales-unit mapping, and update without a platform so the check fails.
            Profil("DTU1", "DT nur neu", "ItemGroupFilter|940|Y", "FieldMapping|Bezeichnung|ItemName", "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|Y", "Update|Update|N");
            Profil("DTU2", "DT aktualisieren", "ItemGroupFilter|940|Y", "FieldMapping|Bezeichnung|ItemName", "FieldMapping|Verkaufseinheit|SalUnitMsr", "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|N", "Update|Update|Y");
            Profil("DTU3", "DT ohne Plattform", "ItemGroupFilter|940|Y", "FieldMapping|Bezeichnung|ItemName", "LanguageMapping|9|Y", "Update|Update|Y");
            // SalUnitMsr is set before any run, so DTU2 finds "Palette" to map.
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"SalUnitMsr\" = 'Palette' WHERE \"ItemCode\" = 'DTU01'");
            try
            {
                OpenLandingPage();
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT nur neu"));
                // The first run inserts DTU01 with "Alter Titel". Item_1 on the log form leads
                // back, so the next select finds the landing page's Item_1 grid.
                Client.Execute("click Item_5");
                Client.Execute("click Item_1");
                // The title changes in the client only after the insert. A title still reading
                // "Alter Titel" after the next run therefore shows that the insert-only run left
                // the item alone.
                AddOnFixture.Sql("UPDATE \"OITM\" SET \"ItemName\" = 'Neuer Titel' WHERE \"ItemCode\" = 'DTU01'");

                // Insert only: the item exists now and is skipped.
                Client.Execute("click Item_5");
                Assert.Contains("Artikel wurde übersprungen da er bereits vorhanden ist.", Column("Item_0", "Meldung"));
                Assert.Equal("Alter Titel", Titel("DTU01"));
                Client.Execute("click Item_1");

                // A profile that fails its check is not run.
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT ohne Plattform"));
                Assert.Contains("Fehler: Es wurde keine Plattform gewählt.", Client.Execute("click Item_5"));
                Assert.DoesNotContain("NcMigrationLog", AddOnFixture.ActiveForm.TypeEx);

                // Update: the existing item takes the new title; a sales unit that can't be created leaves its own.
                AddOnFixture.Sql("UPDATE \"@NCITEM\" SET \"U_SalesUnitCode\" = 'DTVE' WHERE \"Code\" = 'DTU01'");
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT aktualisieren"));
                Client.Execute("click Item_5");
                Assert.Equal("Neuer Titel", Titel("DTU01"));
                Assert.Equal("DTVE", AddOnFixture.Value("SELECT \"U_SalesUnitCode\" FROM \"@NCITEM\" WHERE \"Code\" = 'DTU01'"));
                // The update run reuses the existing item-platform row, so there is still one row
                // and not a second.
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = 'DTU01'"));
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void WithTwoPlatformsLanguagesFollowTheChoiceAndEachPlatformGetsTextsAndCategories()
        {
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (950, 'DT Zwei', 'N')");
            Artikel("DTZ01", "Zwei Jacke", 950);
            try
            {
                // Platform DTX and its default language 3 (Englisch) are added inside the try, so
                // the finally removes them even after a failure. Otherwise they would widen the
                // language lists other tests expect.
                AddOnFixture.Sql("INSERT INTO \"@NCPLATFORM\" (\"Code\", \"Name\", \"U_Type\") VALUES ('DTX', 'DT Shop', 1)");
                AddOnFixture.Sql("INSERT INTO \"@NCLANGUAGE\" (\"Code\", \"Name\", \"U_PlatformCode\", \"U_SysLangCode\", \"U_Default\") VALUES ('DTXL', 'DTXL', 'DTX', 3, 'Y')");
                // The wizard opens directly at Schritt1 through the view service, skipping the
                // landing page and the password.
                Client.Execute(() => FrameworkEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcMigrationVMStore(null), "Schritt1", false));
                Client.Execute("cell Item_5 " + Row("Item_5", "Artikelgruppe", "DT Zwei") + " Auswahl Y");
                Client.Execute("click Item_3");
                // Each entry is "property|field": the title from the item name, and the first
                // category level from the item group.
                foreach (string tmpZuordnung in new[] { "Bezeichnung|Artikelbezeichnung", "1. Kategorie - 1. Ebene|Artikelgruppe" })
                {
                    Client.Execute("select Item_1 " + Row("Item_1", "Eigenschaft", tmpZuordnung.Split('|')[0]));
                    Client.Execute("select Item_9 " + Row("Item_9", "Feldname", tmpZuordnung.Split('|')[1]));
                    Client.Execute("click Item_5");
                }
                // This click goes from step 2 to step 3, and the next two pass the empty steps 3
                // and 4 to reach step 5.
                Client.Execute("click Item_3");
                Client.Execute("click Item_3");
                Client.Execute("click Item_3");

                // Without a chosen platform every language is offered; then those of the chosen ones.
                Assert.Contains("Englisch", Column("Item_13", "Language"));
                Client.Execute("cell Item_11 " + Row("Item_11", "Plattform", "- Standard -") + " Auswahl Y");
                // Ticking "- Standard -" narrows the offer to its language, Deutsch. Ticking DT
                // Shop as well adds Englisch through DTXL.
                Assert.Equal(new[] { "Deutsch" }, Column("Item_13", "Language"));
                Client.Execute("cell Item_11 " + Row("Item_11", "Plattform", "DT Shop") + " Auswahl Y");
                Assert.Equal(new[] { "Deutsch", "Englisch" }, Column("Item_13", "Language"));

                Client.Execute("cell Item_13 " + Row("Item_13", "Language", "Deutsch") + " Auswahl Y");
                Client.Execute("cell Item_13 " + Row("Item_13", "Language", "Englisch") + " Auswahl Y");
                Client.Execute("set Item_2 Y");
                // Item_14 in step 5 runs the takeover directly.
                Client.Execute("click Item_14");

                Assert.Contains("DTZ01", Column("Item_0", "Artikel-Nr."));
                Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = 'DTZ01'"));
                // The count of 4 is the two platforms times the two ticked languages, each row
                // titled "Zwei Jacke".
                Assert.Equal("4", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMTRAN\" t JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = t.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = 'DTZ01' AND t.\"U_Title\" = 'Zwei Jacke'"));
                Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(DISTINCT c.\"U_ItemPlatformCode\") FROM \"@NCITEMCATEGORY\" c JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = c.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = 'DTZ01'"));
                // The category's title is the item group's name "DT Zwei", the source mapped in
                // step 2.
                Assert.Equal("DT Zwei", AddOnFixture.Value("SELECT DISTINCT t.\"U_Title\" FROM \"@NCITEMCATEGORY\" c JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = c.\"U_ItemPlatformCode\" JOIN \"@NCCATEGORYTRAN\" t ON t.\"U_CategoryCode\" = c.\"U_CategoryCode\" WHERE p.\"U_ItemCode\" = 'DTZ01'"));
            }
            finally
            {
                CloseForms();
                // The language goes first because it refers to the platform through
                // U_PlatformCode.
                AddOnFixture.Sql("DELETE FROM \"@NCLANGUAGE\" WHERE \"Code\" = 'DTXL'");
                AddOnFixture.Sql("DELETE FROM \"@NCPLATFORM\" WHERE \"Code\" = 'DTX'");
            }
        }

        [Fact]
        public void Step5TestsTheChoiceAndRunsOnlyAfterYesToBothQuestions()
        {
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (970, 'DT Schritt5', 'N')");
            Artikel("DTF01", "Schritt Jacke", 970);
            try
            {
                Client.Execute(() => FrameworkEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcMigrationVMStore(null), "Schritt1", false));
                Client.Execute("cell Item_5 " + Row("Item_5", "Artikelgruppe", "DT Schritt5") + " Auswahl Y");
                // Four clicks on Item_3 go from step 1 to step 5, leaving steps 2 to 4 empty.
                for (int i = 0; i < 4; i++)
                {
                    Client.Execute("click Item_3");
                }
                SAPbouiCOM.Form tmpSchritt5 = AddOnFixture.ActiveForm;
                Assert.Contains("UebernahmeSchritt5", tmpSchritt5.TypeEx);

                // Item_4 runs the check. With nothing chosen in step 5, it reports all three
                // missing choices at once.
                string tmpOutput = Client.Execute("click Item_4");
                Assert.Contains("Fehler: Es wurde keine Importmethode gewählt.", tmpOutput);
                Assert.Contains("Fehler: Es wurde keine Plattform gewählt.", tmpOutput);
                Assert.Contains("Fehler: Es wurde keine Sprache gewählt.", tmpOutput);
                // A run without a passed check takes nothing over and keeps the step open.
                Client.Execute("click Item_14");
                Assert.Same(tmpSchritt5, AddOnFixture.ActiveForm);
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"Code\" = 'DTF01'"));

                Client.Execute("cell Item_11 " + Row("Item_11", "Plattform", "- Standard -") + " Auswahl Y");
                Client.Execute("cell Item_13 " + Row("Item_13", "Language", "Deutsch") + " Auswahl Y");
                Client.Execute("set Item_2 Y");
                Assert.Contains("Plausibilität wurde erfolgreich überprüft!", Client.Execute("click Item_4"));

                // No to the backup question: nothing is taken over and the step stays open.
                Client.Execute("answer 1");
                Client.Execute("answer 2");
                Client.Execute("click Item_14");
                Assert.Same(tmpSchritt5, AddOnFixture.ActiveForm);
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"Code\" = 'DTF01'"));

                // This second click has no answers given beforehand, and the asserts show the run
                // goes ahead: the log replaces step 5 and DTF01 appears once in @NCITEM.
                Client.Execute("click Item_14");
                Assert.Contains("NcMigrationLog", AddOnFixture.ActiveForm.TypeEx);
                Assert.False(AddOnFixture.IsOpen(tmpSchritt5));
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"Code\" = 'DTF01'"));
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void EditReopensASavedProfileAndDeleteRemovesIt()
        {
            AddOnFixture.Sql("INSERT IGNORE INTO \"OITB\" (\"ItmsGrpCod\", \"ItmsGrpNam\", \"Locked\") VALUES (960, 'DT Bearbeiten', 'N')");
            Profil("DTE", "DT Bearbeiten", "ItemGroupFilter|960|Y", "FieldMapping|Bezeichnung|ItemName", "PlatformMapping|1|Y", "LanguageMapping|9|Y", "Insert|Insert|Y");
            try
            {
                OpenLandingPage();
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT Bearbeiten"));
                // Item_4 on the landing page opens the selected profile in the wizard, starting at
                // step 1.
                Client.Execute("click Item_4");

                // The wizard shows the saved choice in each step.
                Assert.Equal("Y", Cell("Item_5", "Auswahl", "Artikelgruppe", "DT Bearbeiten"));
                Client.Execute("click Item_3");
                Assert.Equal("Artikelbezeichnung", Cell("Item_1", "Zuordnung", "Eigenschaft", "Bezeichnung"));
                // Three clicks from step 2 reach step 5.
                Client.Execute("click Item_3");
                Client.Execute("click Item_3");
                Client.Execute("click Item_3");
                Assert.Equal("Y", Cell("Item_11", "Auswahl", "Plattform", "- Standard -"));
                Assert.Equal("Y", Cell("Item_13", "Auswahl", "Language", "Deutsch"));
                Assert.Equal("DT Bearbeiten", AddOnFixture.Shown("Item_8"));

                // Saving again keeps the profile under its code.
                Client.Execute("set Item_8 DT Bearbeitet");
                // Item_3 in step 5 is the update option, which the assert below expects as Y in
                // the Update row.
                Client.Execute("set Item_3 Y");
                Client.Execute("click Item_9");
                Assert.Equal("DT Bearbeitet", AddOnFixture.Value("SELECT \"Name\" FROM \"@NCMIGRATION\" WHERE \"Code\" = 'DTE'"));
                Assert.Equal("Y", AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCMIGRATIONCONFIG\" WHERE \"U_MigrationCode\" = 'DTE' AND \"U_DataType\" = 'Update'"));
                CloseForms();

                OpenLandingPage();
                Client.Execute("select Item_1 " + Row("Item_1", "Name", "DT Bearbeitet"));
                // Item_6 asks before deleting. With no answer given by the test, the asserts show
                // the profile and all its config rows are gone and the grid no longer lists it.
                string tmpOutput = Client.Execute("click Item_6");
                Assert.Contains("Wollen Sie das gewählte Profil wirklich löschen?", tmpOutput);
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCMIGRATION\" WHERE \"Code\" = 'DTE'"));
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCMIGRATIONCONFIG\" WHERE \"U_MigrationCode\" = 'DTE'"));
                Assert.DoesNotContain("DT Bearbeitet", Column("Item_1", "Name"));
            }
            finally
            {
                CloseForms();
            }
        }

        /// <summary>
        /// The landing page as the settings open it; the maintenance password counts as entered,
        /// as after a correct entry.
        /// </summary>
        private static void OpenLandingPage()
        {
            Client.Execute(() =>
            {
                // LoadData fills the view model before its view is created. PasswordOk set to true
                // lets Item_2 go straight to step 1, without the password form that
                // AWrongMaintenancePasswordIsRefused passes through.
                var tmpVM = new NcMigrationLandingPageVM(null);
                tmpVM.LoadData();
                tmpVM.PasswordOk = true;
                FrameworkEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
            });
        }

        /// <summary>A saved profile: its rows in @NCMIGRATION and @NCMIGRATIONCONFIG ("type|property|value").</summary>
        private static void Profil(string pCode, string pName, params string[] pZeilen)
        {
            // These are plain INSERTs, so an existing code fails. Values go into the SQL text as
            // they are, so none may contain a single quote.
            AddOnFixture.Sql("INSERT INTO \"@NCMIGRATION\" (\"Code\", \"Name\") VALUES ('" + pCode + "', '" + pName + "')");
            for (int i = 0; i < pZeilen.Length; i++)
            {
                string[] tmpTeile = pZeilen[i].Split('|');
                // Row i gets code pCode-i, for example DTE-0 to DTE-4 for the five rows of the
                // edit test. A row with fewer than two '|' throws at tmpTeile[2].
                AddOnFixture.Sql("INSERT INTO \"@NCMIGRATIONCONFIG\" (\"Code\", \"Name\", \"U_MigrationCode\", \"U_DataType\", \"U_Property\", \"U_Value\") VALUES ('" + pCode + "-" + i + "', '" + pCode + "-" + i + "', '" + pCode + "', '" + tmpTeile[0] + "', '" + tmpTeile[1] + "', '" + tmpTeile[2] + "')");
            }
        }

        /// <summary>An item of the client in an item group.</summary>
        private static void Artikel(string pItemCode, string pItemName, int pGruppe)
        {
            AddOnFixture.AddItem(pItemCode, pItemName);
            // AddItem takes only code and name, so the item group is set by a second statement.
            AddOnFixture.Sql("UPDATE \"OITM\" SET \"ItmsGrpCod\" = " + pGruppe + " WHERE \"ItemCode\" = '" + pItemCode + "'");
        }

        /// <summary>The title of an item on the standard platform in German.</summary>
        private static string Titel(string pItemCode)
        {
            // Platform '1' and language 9 are the values the profiles here store for "- Standard
            // -" and Deutsch.
            return AddOnFixture.Value("SELECT t.\"U_Title\" FROM \"@NCITEMTRAN\" t JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = t.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = '" + pItemCode + "' AND p.\"U_PlatformCode\" = '1' AND t.\"U_SysLangCode\" = 9");
        }

        /// <summary>The company's picture folder.</summary>
        private static string BitmapPath()
        {
            try
            {
                // The finally runs after BitMapPath has been read, and also when a call throws, so
                // CompanyFreigebeDatumSetzen always follows CompanyErstellen.
                return FrameworkEnvironment.CompanyErstellen().BitMapPath;
            }
            finally
            {
                FrameworkEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>The values of a column of a grid on the active form.</summary>
        private static string[] Column(string pGrid, string pColumn)
        {
            SAPbouiCOM.DataTable tmpTable = ((SAPbouiCOM.Grid)AddOnFixture.ActiveForm.Items.Item(pGrid).Specific).DataTable;
            // Values come in row order. Convert.ToString turns a null cell into an empty string.
            return Enumerable.Range(0, tmpTable.Rows.Count).Select(i => Convert.ToString(tmpTable.GetValue(pColumn, i))).ToArray();
        }

        /// <summary>The row of a grid on the active form whose column shows the value.</summary>
        private static int Row(string pGrid, string pColumn, string pValue)
        {
            // IndexOf gives the first matching row, so the first row wins when values repeat. A
            // missing value fails the test with "<value> fehlt in <grid>" instead of returning -1.
            int tmpRow = Array.IndexOf(Column(pGrid, pColumn), pValue);
            Assert.True(tmpRow >= 0, pValue + " fehlt in " + pGrid);
            return tmpRow;
        }

        /// <summary>A cell of a grid on the active form, in the row whose key column shows the key.</summary>
        private static string Cell(string pGrid, string pColumn, string pKeyColumn, string pKey)
        {
            // The key column gives the row index, which then indexes the wanted column of the same
            // grid, for example Cell("Item_1", "Zuordnung", "Eigenschaft", "Bezeichnung").
            return Column(pGrid, pColumn)[Row(pGrid, pKeyColumn, pKey)];
        }

        /// <summary>Closes the data takeover's forms that are still open.</summary>
        private static void CloseForms()
        {
            // The forms are copied into a list first, because closing one changes the client's
            // Forms collection while it is being walked.
            foreach (SAPbouiCOM.Form tmpForm in Enumerable.Range(0, Client.SBO_Application.Forms.Count).Select(i => Client.SBO_Application.Forms.Item(i)).ToList())
            {
                // Only forms whose type contains ".Datenuebernahme." are closed, and other forms
                // stay open.
                if (tmpForm.TypeEx.Contains(".Datenuebernahme."))
                {
                    Client.Execute(() => tmpForm.Close());
                }
            }
        }
    }
}
