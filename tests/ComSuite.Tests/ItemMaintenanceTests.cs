/*
 * Tests for the item maintenance form. They drive the client through text commands sent with
 * Client.Execute and check both what the form shows and the rows written to the add-on's user
 * tables. Each test instance records how many forms were open when it started, and Dispose closes
 * forms until that count is reached again, so a failed test leaves no form behind. Tests normally
 * call Open or NewItem first and then SaveAndReopen, which saves, closes and loads the item again,
 * so their asserts read stored data rather than form state. Tests that insert extra master rows
 * remove them in finally blocks, after calling Dispose first.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>
    /// Item maintenance, opened from the client's item form (right click, NCITEMECOM): basic data
    /// per platform and language, and the folders prices, images, documents, cross-selling,
    /// properties, categories and item lock. Item codes start with "IM".
    /// </summary>
    [Collection("AddOn")]
    public class ItemMaintenanceTests : IDisposable
    {
        /// <summary>
        /// TypeEx of the item maintenance form. Dispose, NewItem and SaveAndReopen compare the
        /// active form against it to tell whether that form is the one in front.
        /// </summary>
        private const string FormType = "BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.GUI.Artikelpflege";

        /// <summary>A 4 x 2 WebP image (lossy, blue).</summary>
        private const string WebPBild = "UklGRjoAAABXRUJQVlA4IC4AAACQAQCdASoEAAIAAUAmJaACdLoAA5gA/vtV4/+lwf/S4P/pcH/pcH8bss4bpAAA";

        /// <summary>
        /// Number of client forms open once the constructor has run. xUnit builds a new instance
        /// for each test, so this baseline belongs to one test.
        /// </summary>
        private readonly int mFormulare;

        /// <summary>
        /// Runs before every test, so its setup must be repeatable.
        /// </summary>
        public ItemMaintenanceTests()
        {
            // The company's customer groups (as in the demo data); prices and images need some.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OCRG\" (\"GroupCode\", \"GroupName\", \"GroupType\", \"Locked\", \"PriceList\") VALUES (100, 'Endkunden', 'C', 'N', 1), (101, 'Händler', 'C', 'N', 2)");
            // The count is taken after the SQL and before any client command, so every form a test
            // opens lies above it.
            mFormulare = Client.SBO_Application.Forms.Count;
        }

        /// <summary>Closes what the test left open, without saving.</summary>
        public void Dispose()
        {
            // Each pass closes the form in front, one at a time, until the baseline is reached.
            while (Client.SBO_Application.Forms.Count > mFormulare)
            {
                SAPbouiCOM.Form tmpForm = AddOnFixture.ActiveForm;
                // If the maintenance form has unsaved changes (button 1 reads "Aktualisieren"),
                // closing it asks whether to save. The test queues the answer before the command
                // that raises the question, and answer 2 discards the changes
                // (CancelWithUnsavedChangesAsksWhetherToSave relies on the same answer).
                if (tmpForm.TypeEx == FormType && AddOnFixture.Shown("1") == "Aktualisieren")
                {
                    Client.Execute("answer 2");
                }
                Client.Execute("close");
                // A form that is still open after "close" would keep the count above the baseline
                // forever, so the loop stops instead of spinning.
                if (AddOnFixture.IsOpen(tmpForm))
                {
                    break;
                }
            }
        }

        /// <summary>Opens the item maintenance from the client's item form; pAnswer answers "create?".</summary>
        private static string Open(string pItemCode, int? pAnswer = null)
        {
            // The client's item form is opened first and right-clicked so that the NCITEMECOM menu
            // entry becomes available. The outputs of all the commands are joined, so callers can
            // search them for messages such as "noch nicht angelegt".
            string tmpOut = Client.Execute("openitem " + pItemCode) + Client.Execute("rightclick");
            // The "create?" question only comes up for items the add-on doesn't have yet, so
            // callers pass an answer only then. It is queued before the menu command that asks it.
            // Answer 1 creates the item; answer 2 leaves the client form in front (see
            // AnsweringNoToCreateOpensNothing).
            if (pAnswer.HasValue)
            {
                Client.Execute("answer " + pAnswer.Value);
            }
            return tmpOut + Client.Execute("menu NCITEMECOM");
        }

        /// <summary>A client item, opened and created in the add-on.</summary>
        private static void NewItem(string pItemCode, string pName)
        {
            // The item is created in the client first and then in the add-on by answering 1, so
            // later steps always start from a new add-on item.
            AddOnFixture.AddItem(pItemCode, pName);
            Open(pItemCode, 1);
            // Stops the test here if the maintenance form didn't open, instead of sending later
            // commands to the client's item form.
            Assert.Equal(FormType, AddOnFixture.ActiveForm.TypeEx);
        }

        /// <summary>OK with nothing changed closes the form; then the item is opened again.</summary>
        private static void SaveAndReopen(string pItemCode)
        {
            // The first click saves any pending changes. Afterwards the button reads "OK", and the
            // second click, with nothing changed, closes the form.
            Client.Execute("click 1");
            Assert.Equal("OK", AddOnFixture.Shown("1"));
            Client.Execute("click 1");
            Assert.NotEqual(FormType, AddOnFixture.ActiveForm.TypeEx);
            // No answer is needed here, because the item already exists in the add-on after the
            // first save.
            Open(pItemCode);
        }

        /// <summary>Code of the item's entry on a platform.</summary>
        private static string ItemPlatform(string pItemCode, string pPlatformCode = "1")
        {
            // @NCITEMPLATFORM holds one row per item and platform. Its Code is the key that the
            // price, image, text and other child tables use in U_ItemPlatformCode. Platform "1" is
            // the standard platform.
            return AddOnFixture.Value("SELECT \"Code\" FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = '" + pItemCode + "' AND \"U_PlatformCode\" = '" + pPlatformCode + "'");
        }

        /// <summary>The language of the standard platform (set up by the database upgrade).</summary>
        private static string StandardLanguage()
        {
            // Sorting by length first and then by Code makes the shortest code win. For example,
            // '2' comes before '10', whereas plain string order would put '10' first. Tests use
            // the result as U_SysLangCode so that the texts they insert show in the form's default
            // language.
            return AddOnFixture.Value("SELECT \"U_SysLangCode\" FROM \"@NCLANGUAGE\" WHERE \"U_PlatformCode\" = '1' ORDER BY LENGTH(\"Code\"), \"Code\" LIMIT 1");
        }

        private static SAPbouiCOM.DataTable Table(string pGrid)
        {
            // Throws if the item isn't a grid, because the cast fails.
            return ((SAPbouiCOM.Grid)AddOnFixture.ActiveForm.Items.Item(pGrid).Specific).DataTable;
        }

        /// <summary>The grid row whose column shows the value (-1: none).</summary>
        private static int Row(string pGrid, string pColumn, string pValue)
        {
            SAPbouiCOM.DataTable tmpTable = Table(pGrid);
            // Linear scan that returns the first matching row. Values are compared as
            // invariant-culture strings, so numbers must be passed in invariant form.
            for (int i = 0; i < tmpTable.Rows.Count; i++)
            {
                if (Convert.ToString(tmpTable.GetValue(pColumn, i), CultureInfo.InvariantCulture) == pValue)
                {
                    return i;
                }
            }
            return -1;
        }

        private static string Cell(string pGrid, string pColumn, int pRow)
        {
            // Invariant conversion keeps a decimal point whatever the machine culture is. For
            // example, a price shows as "19.99", while the database value reads "19.990000".
            return Convert.ToString(Table(pGrid).GetValue(pColumn, pRow), CultureInfo.InvariantCulture);
        }

        private static bool Enabled(string pItem)
        {
            return AddOnFixture.ActiveForm.Items.Item(pItem).Enabled;
        }

        /// <summary>The entries of a combo box, by index.</summary>
        private static string Entry(string pItem, int pIndex)
        {
            // Index 0 is the first entry in the list. The language test treats it as the standard
            // language and index 1 as the added one.
            return ((SAPbouiCOM.ComboBox)AddOnFixture.ActiveForm.Items.Item(pItem).Specific).ValidValues.Item(pIndex).Value;
        }

        private static string BitMapPath
        {
            // A new Company object is built from the fixture's connection on every read. Images
            // are expected under this path in a folder named after the item code.
            get { return new SAPbobsCOM.Company(AddOnFixture.Connection).BitMapPath; }
        }

        private static string TempFile(string pName, byte[] pContent)
        {
            // All files go into one "im-tests" folder under the temp path. CreateDirectory does
            // nothing if the folder exists, and WriteAllBytes overwrites, so reruns reuse the same
            // names.
            string tmpPath = Path.Combine(Path.GetTempPath(), "im-tests", pName);
            Directory.CreateDirectory(Path.GetDirectoryName(tmpPath));
            File.WriteAllBytes(tmpPath, pContent);
            return tmpPath;
        }

        #region Basisdaten

        [Fact]
        public void OpenEditSaveAndReopenShowsTheBasicData()
        {
            // The third argument is the client EAN, which the form shows as ItemEAN.
            AddOnFixture.AddItem("IM01", "Wanderjacke IM", "4000000000011");

            // Answer 1 creates the add-on item; the joined output carries the "not yet created"
            // notice.
            Assert.Contains("noch nicht angelegt", Open("IM01", 1));
            Assert.Equal("IM01", AddOnFixture.Shown("ItemCode"));
            Assert.Equal("Wanderjacke IM", AddOnFixture.Shown("ItemName"));
            Assert.Equal("4000000000011", AddOnFixture.Shown("ItemEAN"));
            // An item without a master item is shown as "Master" (compare "Slave" for the variant
            // further down).
            Assert.Equal("Master", AddOnFixture.Shown("ArtTyp"));

            Client.Execute("set WebBez Jacke im Web");
            Client.Execute("set WebEan 4000000000099");
            // Any edit switches button 1 to "Aktualisieren", which is what SaveAndReopen's first
            // click then saves.
            Assert.Equal("Aktualisieren", AddOnFixture.Shown("1"));
            SaveAndReopen("IM01");

            string tmpPlattform = ItemPlatform("IM01");
            // Value returns the first column of the first row. The @NCITEM row is keyed by the
            // item code itself.
            Assert.Equal("IM01", AddOnFixture.Value("SELECT \"Code\" FROM \"@NCITEM\" WHERE \"Code\" = 'IM01'"));
            // The web EAN is stored on the platform row, while the title goes to the translation
            // row of that platform entry.
            Assert.Equal("4000000000099", AddOnFixture.Value("SELECT \"U_EAN\" FROM \"@NCITEMPLATFORM\" WHERE \"Code\" = '" + tmpPlattform + "'"));
            Assert.Equal("Jacke im Web", AddOnFixture.Value("SELECT \"U_Title\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "'"));
            // These checks run after reopening, so they prove the form loads the stored values.
            Assert.Equal("Jacke im Web", AddOnFixture.Shown("WebBez"));
            Assert.Equal("4000000000099", AddOnFixture.Shown("WebEan"));
        }

        [Fact]
        public void AnsweringNoToCreateOpensNothing()
        {
            AddOnFixture.AddItem("IM02", "Hose IM");

            // Answer 2 declines the creation.
            Open("IM02", 2);

            // The client's item form, with TypeEx "150", stays in front, and no @NCITEM row
            // exists; Value yields "" when the query finds no row.
            Assert.Equal("150", AddOnFixture.ActiveForm.TypeEx);
            Assert.Equal("", AddOnFixture.Value("SELECT \"Code\" FROM \"@NCITEM\" WHERE \"Code\" = 'IM02'"));
        }

        [Fact]
        public void ASwitchedLanguageShowsItsOwnTextsAndOffersToSaveChangesFirst()
        {
            // A second language on platform 1, with system language 3, gives the Sprache combo a
            // second entry. The finally block removes it again.
            AddOnFixture.Sql("INSERT INTO \"@NCLANGUAGE\" (\"Code\", \"Name\", \"U_PlatformCode\", \"U_SysLangCode\") VALUES ('IML3', 'IML3', '1', 3)");
            try
            {
                NewItem("IM03", "Jacke IM");
                string tmpStandard = Entry("Sprache", 0);
                string tmpZweite = Entry("Sprache", 1);
                Client.Execute("set WebBez Jacke");
                // Saves the standard-language title, so the switch below starts with no unsaved
                // changes.
                Client.Execute("click 1");

                Client.Execute("set Sprache " + tmpZweite);
                // The new language has its own, empty, text, and the standard title is not carried
                // over.
                Assert.Equal("", AddOnFixture.Shown("WebBez"));
                Client.Execute("set WebBez Jacket");
                // Answer 1 is queued before the switch back. It answers the unsaved-data question
                // with "save", so "Jacket" is stored under language 3.
                Client.Execute("answer 1");
                Assert.Contains("Sie haben Daten geändert", Client.Execute("set Sprache " + tmpStandard));
                Assert.Equal("Jacke", AddOnFixture.Shown("WebBez"));

                Client.Execute("set Sprache " + tmpZweite);
                Assert.Equal("Jacket", AddOnFixture.Shown("WebBez"));
                Assert.Equal("Jacket", AddOnFixture.Value("SELECT \"U_Title\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM03") + "' AND \"U_SysLangCode\" = 3"));
            }
            finally
            {
                // Closes the forms before the language row is deleted. When xUnit calls Dispose
                // again later, the count is already at the baseline and the loop does nothing.
                Dispose();
                AddOnFixture.Sql("DELETE FROM \"@NCLANGUAGE\" WHERE \"Code\" = 'IML3'");
            }
        }

        [Fact]
        public void CancelWithUnsavedChangesAsksWhetherToSave()
        {
            NewItem("IM04", "Mütze IM");
            Client.Execute("set MetaTitle Verworfen");
            Client.Execute("answer 2");
            Assert.Contains("Sie haben Daten geändert", Client.Execute("click 2"));
            Assert.NotEqual(FormType, AddOnFixture.ActiveForm.TypeEx);

            Open("IM04");
            Assert.Equal("", AddOnFixture.Shown("MetaTitle"));
            Client.Execute("set MetaTitle Gespeichert");
            Client.Execute("answer 1");
            Client.Execute("click 2");

            Assert.NotEqual(FormType, AddOnFixture.ActiveForm.TypeEx);
            Assert.Equal("Gespeichert", AddOnFixture.Value("SELECT \"U_MetaTitle\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM04") + "'"));
        }

        [Fact]
        public void SourcesAreOwnOnTheStandardPlatformStandardOnOthersAndTheMasterForVariants()
        {
            // A second platform, with U_Type 2. Its language uses the standard platform's system
            // language, so texts can be taken over between the two platforms.
            AddOnFixture.Sql("INSERT INTO \"@NCPLATFORM\" (\"Code\", \"Name\", \"U_Type\") VALUES ('IMP', 'IM-Shop', 2)");
            AddOnFixture.Sql("INSERT INTO \"@NCLANGUAGE\" (\"Code\", \"Name\", \"U_PlatformCode\", \"U_SysLangCode\") VALUES ('IMLP', 'IMLP', 'IMP', " + StandardLanguage() + ")");
            try
            {
                NewItem("IM05", "Shirt IM");
                // "---" is the source entry for own data, which is the case for the master on the
                // standard platform.
                Assert.Equal("---", AddOnFixture.Shown("WebBezQ"));
                Client.Execute("set WebBez Master-Titel");
                Client.Execute("click 1");
                // The master is on the shop too (taking the standard platform's texts).
                Client.Execute("set Plattform IM-Shop");
                Client.Execute("click 1");

                // A variant can take its texts from the master item ("MI").
                AddOnFixture.AddItem("IM05-V", "Shirt IM rot");
                // Linking the variant by U_MasterItemCode directly in @NCITEM makes the item
                // already exist, so Open is called without an answer.
                AddOnFixture.Sql("INSERT INTO \"@NCITEM\" (\"Code\", \"Name\", \"U_MasterItemCode\") VALUES ('IM05-V', 'IM05-V', 'IM05')");
                Open("IM05-V");
                Assert.Equal("Slave", AddOnFixture.Shown("ArtTyp"));
                // Choosing the master as the source copies the master's title into the field and
                // locks it, and the save stores "MI" as U_TitleSource.
                Client.Execute("set WebBezQ Master-Artikel");
                Assert.Equal("Master-Titel", AddOnFixture.Shown("WebBez"));
                Assert.False(Enabled("WebBez"));
                Client.Execute("click 1");
                Assert.Equal("MI", AddOnFixture.Value("SELECT \"U_TitleSource\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM05-V") + "'"));

                // Another platform takes everything from the standard platform ("SP").
                Client.Execute("set Plattform IM-Shop");
                // Checked right after the switch and without another click: the variant's shop
                // entry already exists, with source "SP" for the EAN.
                Assert.Equal("SP", AddOnFixture.Value("SELECT \"U_EANSource\" FROM \"@NCITEMPLATFORM\" WHERE \"Code\" = '" + ItemPlatform("IM05-V", "IMP") + "'"));
                Assert.Equal("Standardplattform", AddOnFixture.Shown("WebBezQ"));
                Assert.Equal("Master-Titel", AddOnFixture.Shown("WebBez"));
                Assert.False(Enabled("WebBez"));

                // Own data ("") makes the text editable and saves it for this platform.
                Client.Execute("set WebBezQ ---");
                Assert.True(Enabled("WebBez"));
                Client.Execute("set WebBez Shop-Titel");
                Client.Execute("click 1");
                // The '|' separator shows that U_TitleSource is stored empty. "Shop-Titel|" means
                // a title with no source.
                Assert.Equal("Shop-Titel|", AddOnFixture.Value("SELECT CONCAT(\"U_Title\", '|', \"U_TitleSource\") FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM05-V", "IMP") + "'"));
            }
            finally
            {
                // The language row refers to the platform code, so it is deleted before the
                // platform row.
                Dispose();
                AddOnFixture.Sql("DELETE FROM \"@NCLANGUAGE\" WHERE \"Code\" = 'IMLP'");
                AddOnFixture.Sql("DELETE FROM \"@NCPLATFORM\" WHERE \"Code\" = 'IMP'");
            }
        }

        [Fact]
        public void TheHtmlEditorChangesTheShortDescription()
        {
            // The old value is kept so the finally block can restore it for later tests.
            string tmpEditor = Environment.GetEnvironmentVariable("COMSUITE_HTML_EDITOR");
            // Points the form at the stub editor in the repository. The next variable holds the
            // text this test expects to end up in the field.
            Environment.SetEnvironmentVariable("COMSUITE_HTML_EDITOR", Path.Combine(AddOnFixture.RepositoryRoot, "stubs", "HtmlEditor", "html-editor"));
            Environment.SetEnvironmentVariable("HTML_EDITOR_TEXT", "<p>IM-Kurz</p>");
            try
            {
                NewItem("IM06", "Schal IM");
                Client.Execute("set BeschrK Alt");
                Client.Execute("click HtmlKurz");
                // The editor's result arrives after the click returns, so the test polls up to 100
                // times at 100 ms, about ten seconds, and stops early once the text shows. The
                // asserts below run either way.
                for (int i = 0; i < 100 && !AddOnFixture.Shown("BeschrK").Contains("<p>IM-Kurz</p>"); i++)
                {
                    Thread.Sleep(100);
                }

                // The old text "Alt" is still at the start, so the editor text is added to the
                // field rather than replacing it.
                Assert.StartsWith("Alt", AddOnFixture.Shown("BeschrK"));
                Assert.Contains("<p>IM-Kurz</p>", AddOnFixture.Shown("BeschrK"));
                Client.Execute("click 1");
                Assert.Contains("<p>IM-Kurz</p>", AddOnFixture.Value("SELECT \"U_ShortDescription\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM06") + "'"));
            }
            finally
            {
                Environment.SetEnvironmentVariable("COMSUITE_HTML_EDITOR", tmpEditor);
                // Setting a variable to null removes it from the process environment.
                Environment.SetEnvironmentVariable("HTML_EDITOR_TEXT", null);
            }
        }

        #endregion

        #region Ordner

        [Fact]
        public void PricesAreAddedWithTheCustomerGroupPickerAndSaved()
        {
            NewItem("IM10", "Stiefel IM");
            Client.Execute("click fldPreise");
            // Delete is disabled while there is no price row.
            Assert.False(Enabled("PreisDel"));

            Client.Execute("click PreisAdd");
            // Selecting the customer group cell opens a picker form. In the picker, Item_3 is its
            // grid and Item_4 takes over the chosen row.
            Client.Execute("select grdPreise 0 Kundengruppe");
            Assert.Equal("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcAuswahlListeV", AddOnFixture.ActiveForm.TypeEx);
            // "Händler" is customer group 101 from the constructor's insert.
            Client.Execute("select Item_3 " + Row("Item_3", "Kundengruppe", "Händler"));
            Client.Execute("click Item_4");
            Client.Execute("cell grdPreise 0 Preis 19.99");
            Assert.Equal("Händler", Cell("grdPreise", "Kundengruppe", 0));

            // A second price of the group gets the next quantity; the base price can't go then.
            Client.Execute("click PreisAdd");
            // Clicking PreisAdd again adds a second row for the same group with the next quantity.
            // Row 0, the base price, is then selected and its deletion refused with the message
            // checked below.
            Client.Execute("select grdPreise 0");
            Assert.Contains("für diese Kundengruppe weitere Preise existieren", Client.Execute("click PreisDel"));
            SaveAndReopen("IM10");
            Client.Execute("click fldPreise");

            // The lowest quantity row holds group 101, quantity 1 and the price. Quantities and
            // prices come back with six decimals.
            Assert.Equal("101|1.000000|19.990000", AddOnFixture.Value("SELECT CONCAT(\"U_CustomerGroupCode\", '|', \"U_QuantityFrom\", '|', \"U_Price\") FROM \"@NCITEMPRICE\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM10") + "' ORDER BY \"U_QuantityFrom\" LIMIT 1"));
            Assert.Equal(2, Table("grdPreise").Rows.Count);
            Assert.Equal("19.99", Cell("grdPreise", "Preis", 0));
            // The second row was saved too, with quantity 2.
            Assert.Equal("2", Cell("grdPreise", "AbMenge", 1));
        }

        [Fact]
        public void ImagesAreCopiedToTheItemFolderOrderedAndSaved()
        {
            string tmpPng = TempFile("im11.png", Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAIAAAABCAIAAAB7QOjdAAAADUlEQVR4nGNgaGAAIgADhwEBNuNewQAAAABJRU5ErkJggg=="));
            string tmpGif = TempFile("im11b.gif", Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACwAAAAAAQABAAACAkQBADs="));
            // A four-byte file with a .pdf name, used where the form should refuse a file type.
            string tmpPdf = TempFile("im11.pdf", new byte[] { 37, 80, 68, 70 });
            NewItem("IM11", "Rucksack IM");
            Client.Execute("click fldBilder");
            Assert.False(Enabled("BildDel"));

            // A file is first picked with "file" and then added with BildAdd; the outputs of both
            // commands are joined to find the refusal.
            Assert.Contains("Die Datei hat das falsche Format.", Client.Execute("file " + tmpPdf) + Client.Execute("click BildAdd"));
            Client.Execute("file " + tmpPng);
            Client.Execute("click BildAdd");
            Client.Execute("file " + tmpGif);
            Client.Execute("click BildAdd");
            Client.Execute("file " + tmpPng);
            // The same PNG a second time is refused.
            Assert.Contains("Bild bereits vorhanden", Client.Execute("click BildAdd"));
            // Adding copies the file into the item's folder under BitMapPath.
            Assert.True(File.Exists(Path.Combine(BitMapPath, "IM11", "im11.png")));

            // The gif moves to the front and becomes the main picture.
            Client.Execute("select grdBilder " + Row("grdBilder", "Bild", Path.Combine("IM11", "im11b.gif")));
            Client.Execute("click BildDown");
            Client.Execute("cell grdBilder 0 Beschreibung Vorne");
            SaveAndReopen("IM11");
            Client.Execute("click fldBilder");

            // The row with the lowest U_Order is the first image, and it holds the GIF with its
            // description.
            Assert.Equal(Path.Combine("IM11", "im11b.gif") + "|Vorne", AddOnFixture.Value("SELECT CONCAT(\"U_FileName\", '|', \"U_Description\") FROM \"@NCITEMIMAGE\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM11") + "' ORDER BY \"U_Order\" LIMIT 1"));
            Assert.Equal(Path.Combine("IM11", "im11b.gif"), Cell("grdBilder", "Bild", 0));
            Assert.Equal(Path.Combine("IM11", "im11.png"), Cell("grdBilder", "Bild", 1));
            // "show" lists the form's controls. The main picture shows the first image by its full
            // path.
            Assert.Contains("MainPic PictureBox: <Bild " + Path.Combine(BitMapPath, "IM11", "im11b.gif") + ">", Client.Execute("show"));
        }

        [Fact]
        public void AWebPImageIsPreviewedAsAJpegOfToday()
        {
            // The WebP file is placed in the bitmap folder directly, without the add dialog.
            Directory.CreateDirectory(Path.Combine(BitMapPath, "IM12"));
            File.WriteAllBytes(Path.Combine(BitMapPath, "IM12", "bild.webp"), Convert.FromBase64String(WebPBild));
            NewItem("IM12", "Flasche IM");
            // Saving creates the platform row that the image row inserted next needs as
            // U_ItemPlatformCode.
            Client.Execute("click 1");
            // The relative path uses a forward slash. Reopening afterwards makes the form load
            // this row.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMIMAGE\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_FileName\", \"U_Order\") VALUES ('IM12B', 'IM12B', '" + ItemPlatform("IM12") + "', 0, 'IM12/bild.webp', 1)");
            Open("IM12");
            Client.Execute("click fldBilder");

            Client.Execute("select grdBilder 0");
            string tmpVorschau = string.Empty;
            // Only the preview line is kept; if several lines match, the last one wins.
            foreach (string tmpZeile in Client.Execute("show").Split('\n'))
            {
                if (tmpZeile.Contains("Vorschau PictureBox"))
                {
                    tmpVorschau = tmpZeile;
                }
            }

            // The preview file name is "bild" followed by today's date in year.month.day form.
            Assert.Contains("bild" + DateTime.Now.ToString("yyyy.MM.dd", CultureInfo.InvariantCulture), tmpVorschau);
            // The path starts after "<Bild ", which is six characters. A trailing '>' and a '\r'
            // are trimmed, because splitting on '\n' keeps the '\r' of CRLF line ends.
            string tmpJpeg = tmpVorschau.Substring(tmpVorschau.IndexOf("<Bild ") + 6).TrimEnd('>', '\r');
            Assert.EndsWith(".jpg", tmpJpeg);
            // Loads the preview as an image and checks that it keeps the 4 x 2 size of the WebP.
            // The using block releases the file afterwards.
            using (System.Drawing.Image tmpBild = System.Drawing.Image.FromFile(tmpJpeg))
            {
                Assert.Equal(4, tmpBild.Width);
                Assert.Equal(2, tmpBild.Height);
            }
        }

        [Fact]
        public void DocumentsAreAttachedDescribedOpenedAndSaved()
        {
            string tmpPdf = TempFile("im13.pdf", new byte[] { 37, 80, 68, 70 });
            NewItem("IM13", "Zelt IM");
            Client.Execute("click fldDok");
            // Delete is disabled while there is no document.
            Assert.False(Enabled("DokDel"));

            Client.Execute("file " + tmpPdf);
            Client.Execute("click DokAdd");
            Client.Execute("file " + tmpPdf);
            // The same file a second time is refused.
            Assert.Contains("bereits vorhanden", Client.Execute("click DokAdd"));
            Client.Execute("cell grdDok 0 Beschreibung Aufbauanleitung");
            SaveAndReopen("IM13");
            Client.Execute("click fldDok");

            // The stored file name is relative, the item folder plus the file name, and carries
            // the description.
            Assert.Equal(Path.Combine("IM13", "im13.pdf") + "|Aufbauanleitung", AddOnFixture.Value("SELECT CONCAT(\"U_FileName\", '|', \"U_Description\") FROM \"@NCITEMDOCUMENT\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM13") + "'"));
            Assert.Equal("Aufbauanleitung", Cell("grdDok", "Beschreibung", 0));
            Client.Execute("select grdDok 0");
            // A double click reports the full path under the company's attachment path as sent to
            // the browser.
            Assert.Contains("[An Browser gesendet] " + Path.Combine(new SAPbobsCOM.Company(AddOnFixture.Connection).AttachMentPath, "IM13", "im13.pdf"), Client.Execute("dblclick grdDok 0"));
        }

        [Fact]
        public void CrossSellingItemsAreFoundByEnterAddedOnceWithTheirTypeAndSaved()
        {
            AddOnFixture.AddItem("IM14-Z", "Imprägnierspray IM");
            NewItem("IM14", "Schuh IM");
            Client.Execute("click fldCross");

            Client.Execute("set CrossFilt IM14-Z");
            // Enter in the filter field fills the search grid grdCrossA, where the item must be
            // the first row.
            Client.Execute("enter CrossFilt");
            Assert.Equal(0, Row("grdCrossA", "Artikelnummer", "IM14-Z"));
            Client.Execute("select grdCrossA 0");
            Client.Execute("click CrossAdd");
            // Adding the same item again is refused.
            Assert.Contains("bereits in Cross Selling Liste vorhanden", Client.Execute("click CrossAdd"));
            // The column name contains a space, so it is quoted in the command.
            Client.Execute("cell grdCross 0 \"CrossSelling Typ\" Zubehör");
            SaveAndReopen("IM14");
            Client.Execute("click fldCross");

            // The type chosen as "Zubehör" is stored as "A".
            Assert.Equal("IM14-Z|A", AddOnFixture.Value("SELECT CONCAT(\"U_CrossItemCode\", '|', \"U_CrossType\") FROM \"@NCITEMCROSS\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM14") + "'"));
            Assert.Equal("Zubehör", Cell("grdCross", "CrossSelling Typ", 0));
        }

        [Fact]
        public void PropertyValuesAreChosenOrTypedAndSaved()
        {
            string tmpSprache = StandardLanguage();
            // IMPC has value type 'C' and gets two choice values; IMPS has type 'S' and takes free
            // text. All titles use the standard language so the form shows them.
            AddOnFixture.Sql("INSERT INTO \"@NCPROPERTY\" (\"Code\", \"Name\", \"U_ValueType\") VALUES ('IMPC', 'IMPC', 'C'), ('IMPS', 'IMPS', 'S')");
            AddOnFixture.Sql("INSERT INTO \"@NCPROPERTYTRAN\" (\"Code\", \"Name\", \"U_PropertyCode\", \"U_SysLangCode\", \"U_Title\") VALUES ('IMPC', 'IMPC', 'IMPC', " + tmpSprache + ", 'IM-Farbe'), ('IMPS', 'IMPS', 'IMPS', " + tmpSprache + ", 'IM-Material')");
            AddOnFixture.Sql("INSERT INTO \"@NCPROPERTYVALUE\" (\"Code\", \"Name\", \"U_PropertyCode\", \"U_Order\") VALUES ('IMV1', 'IMV1', 'IMPC', 1), ('IMV2', 'IMV2', 'IMPC', 2)");
            AddOnFixture.Sql("INSERT INTO \"@NCPROPERTYVALUETRAN\" (\"Code\", \"Name\", \"U_PropertyValueCode\", \"U_SysLangCode\", \"U_Title\", \"U_ValueShortName\") VALUES ('IMV1', 'IMV1', 'IMV1', " + tmpSprache + ", 'Rot', 'R'), ('IMV2', 'IMV2', 'IMV2', " + tmpSprache + ", 'Blau', 'B')");
            try
            {
                NewItem("IM15", "Weste IM");
                Client.Execute("click fldEig");
                Client.Execute("set EigNeu IM-Farbe");
                Client.Execute("click EigAdd");
                // Adding the same property twice is refused.
                Assert.Contains("Eigenschaft bereits vorhanden", Client.Execute("click EigAdd"));
                Client.Execute("set EigNeu IM-Material");
                Client.Execute("click EigAdd");

                // A choice property: the selection list, searched.
                Client.Execute("select grdEig " + Row("grdEig", "Eigenschaft", "IM-Farbe") + " Wert");
                Client.Execute("set Item_1 ro");
                Client.Execute("click Item_2");
                Assert.Equal(1, Table("Item_3").Rows.Count);
                Client.Execute("select Item_3 0");
                Client.Execute("click Item_4");
                // A text property: the editor.
                Client.Execute("select grdEig " + Row("grdEig", "Eigenschaft", "IM-Material") + " Wert");
                Client.Execute("set Item_1 Wolle");
                Client.Execute("click Item_2");
                SaveAndReopen("IM15");
                Client.Execute("click fldEig");

                Assert.Equal("Rot", Cell("grdEig", "Wert", Row("grdEig", "Eigenschaft", "IM-Farbe")));
                Assert.Equal("Wolle", Cell("grdEig", "Wert", Row("grdEig", "Eigenschaft", "IM-Material")));
                // A choice value is stored by its value code, IMV1, not by its title.
                Assert.Equal("IMV1", AddOnFixture.Value("SELECT \"U_PropertyValueCode\" FROM \"@NCITEMPROPERTY\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM15") + "' AND \"U_PropertyCode\" = 'IMPC'"));

                // Editing a saved value alone is a change too.
                Client.Execute("select grdEig " + Row("grdEig", "Eigenschaft", "IM-Material") + " Wert");
                Client.Execute("set Item_1 Baumwolle");
                Client.Execute("click Item_2");
                Assert.Equal("Aktualisieren", AddOnFixture.Shown("1"));
                Client.Execute("click 1");
                // A text value is stored in @NCITEMPROPERTYVALUE and linked to the item's property
                // row through U_ItemPropertyCode.
                Assert.Equal("Baumwolle", AddOnFixture.Value("SELECT V.\"U_TextValue\" FROM \"@NCITEMPROPERTYVALUE\" V JOIN \"@NCITEMPROPERTY\" P ON P.\"Code\" = V.\"U_ItemPropertyCode\" WHERE P.\"U_ItemPlatformCode\" = '" + ItemPlatform("IM15") + "' AND P.\"U_PropertyCode\" = 'IMPS'"));
            }
            finally
            {
                Dispose();
                // Translations and values refer to the properties, so they are deleted first.
                AddOnFixture.Sql("DELETE FROM \"@NCPROPERTYVALUETRAN\" WHERE \"Code\" IN ('IMV1', 'IMV2')");
                AddOnFixture.Sql("DELETE FROM \"@NCPROPERTYVALUE\" WHERE \"Code\" IN ('IMV1', 'IMV2')");
                AddOnFixture.Sql("DELETE FROM \"@NCPROPERTYTRAN\" WHERE \"Code\" IN ('IMPC', 'IMPS')");
                AddOnFixture.Sql("DELETE FROM \"@NCPROPERTY\" WHERE \"Code\" IN ('IMPC', 'IMPS')");
            }
        }

        [Fact]
        public void CategoriesAreAssignedOnceRemovedAndSaved()
        {
            string tmpSprache = StandardLanguage();
            // IMK1 is a root category and IMK2 its child, both on the standard platform.
            AddOnFixture.Sql("INSERT INTO \"@NCCATEGORY\" (\"Code\", \"Name\", \"U_ParentCode\", \"U_PlatformCode\") VALUES ('IMK1', 'IMK1', NULL, '1'), ('IMK2', 'IMK2', 'IMK1', '1')");
            AddOnFixture.Sql("INSERT INTO \"@NCCATEGORYTRAN\" (\"Code\", \"Name\", \"U_CategoryCode\", \"U_SysLangCode\", \"U_Title\") VALUES ('IMK1', 'IMK1', 'IMK1', " + tmpSprache + ", 'IM-Bekleidung'), ('IMK2', 'IMK2', 'IMK2', " + tmpSprache + ", 'IM-Jacken')");
            try
            {
                NewItem("IM16", "Parka IM");
                Client.Execute("click fldKat");
                // KatAdd stays disabled until a category is selected.
                Assert.False(Enabled("KatAdd"));

                Client.Execute("select grdKat " + Row("grdKat", "Name", "IM-Bekleidung"));
                Client.Execute("click KatAdd");
                // Assigning the same category again is refused.
                Assert.Contains("Kategorie bereits zugewiesen", Client.Execute("click KatAdd"));
                // Selecting the parent shows its children.
                Client.Execute("select grdKat " + Row("grdKat", "Name", ">  IM-Jacken"));
                Client.Execute("click KatAdd");
                // IMK1 is removed again from the assigned grid, found by its ID column.
                Client.Execute("select grdKatZu " + Row("grdKatZu", "ID", "IMK1"));
                Client.Execute("click KatDel");
                SaveAndReopen("IM16");
                Client.Execute("click fldKat");

                Assert.Equal("IMK2", AddOnFixture.Value("SELECT GROUP_CONCAT(\"U_CategoryCode\") FROM \"@NCITEMCATEGORY\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM16") + "'"));
                Assert.Equal(1, Table("grdKatZu").Rows.Count);
                // The assigned category is shown with its path, parent first.
                Assert.Equal("IM-Bekleidung->IM-Jacken", Cell("grdKatZu", "Kategorie", 0));
            }
            finally
            {
                Dispose();
                AddOnFixture.Sql("DELETE FROM \"@NCCATEGORYTRAN\" WHERE \"Code\" IN ('IMK1', 'IMK2')");
                AddOnFixture.Sql("DELETE FROM \"@NCCATEGORY\" WHERE \"Code\" IN ('IMK1', 'IMK2')");
            }
        }

        [Fact]
        public void TheItemLockSavesListTypeAndTickedCustomerGroups()
        {
            NewItem("IM17", "Handschuh IM");
            Client.Execute("click fldSperre");

            // Changing the list type alone counts as a change and is saved at once.
            Client.Execute("set SperrTyp Whitelist");
            Assert.Equal("Aktualisieren", AddOnFixture.Shown("1"));
            Client.Execute("click 1");
            // Ticking a customer group's Checked cell marks the form as changed as well.
            Client.Execute("cell grdKdGrp " + Row("grdKdGrp", "Kundengruppe", "Händler") + " Checked Y");
            Assert.Equal("Aktualisieren", AddOnFixture.Shown("1"));
            SaveAndReopen("IM17");
            Client.Execute("click fldSperre");

            // "Whitelist" is stored as "W" on the platform row.
            Assert.Equal("W", AddOnFixture.Value("SELECT \"U_ListType\" FROM \"@NCITEMPLATFORM\" WHERE \"Code\" = '" + ItemPlatform("IM17") + "'"));
            // Only the ticked group, 101, has a row.
            Assert.Equal("101", AddOnFixture.Value("SELECT GROUP_CONCAT(\"U_CustomerGroupCode\") FROM \"@NCITEMBPGRPLIST\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM17") + "'"));
            Assert.Equal("Whitelist", AddOnFixture.Shown("SperrTyp"));
            Assert.Equal("Y", Cell("grdKdGrp", "Checked", Row("grdKdGrp", "Kundengruppe", "Händler")));
            Assert.Equal("N", Cell("grdKdGrp", "Checked", Row("grdKdGrp", "Kundengruppe", "Endkunden")));
        }

        [Fact]
        public void ASaveWithoutTheItemLockFolderKeepsTheLock()
        {
            NewItem("IM18", "Schal IM");
            Client.Execute("set Keywords Sommer");
            SaveAndReopen("IM18");
            // A lock row is written to the database behind the open form, whose lock folder was
            // never opened.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMBPGRPLIST\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CustomerGroupCode\") VALUES ('IM18S', 'IM18S', '" + ItemPlatform("IM18") + "', 101)");

            Client.Execute("set Keywords Winter");
            Client.Execute("click 1");

            Assert.Equal("Winter", AddOnFixture.Value("SELECT \"U_Keywords\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM18") + "'"));
            // Saving another change leaves this row in place, so a save without that folder
            // doesn't rewrite the lock.
            Assert.Equal("101", AddOnFixture.Value("SELECT GROUP_CONCAT(\"U_CustomerGroupCode\") FROM \"@NCITEMBPGRPLIST\" WHERE \"U_ItemPlatformCode\" = '" + ItemPlatform("IM18") + "'"));
        }

        #endregion
    }
}
