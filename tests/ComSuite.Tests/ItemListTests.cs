/*
 * Tests the add-on's item list through a scripted client. Helpers seed items into the @NC user
 * tables with SQL and open the list by calling the add-on's menu handler directly. The tests then
 * set fields, click items and queue message-box answers, and read the form back as rendered text.
 * Results are checked on that text and by reading or counting rows with SQL. Row codes are the
 * item code plus a fixed suffix letter, so RowsOf finds every seeded row from the item code alone.
 * The Collection attribute puts the class in xUnit's AddOn collection, so its tests run one after
 * another with the other members of that collection.
 */
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>
    /// The item list (licensed menu, raised directly): search, open, copy with the wizard, delete.
    /// Item codes start with "IL".
    /// </summary>
    [Collection("AddOn")]
    public class ItemListTests
    {
        /// <summary>The @NC tables that hang on an item platform entry.</summary>
        private static readonly string[] mPlattformTabellen = { "@NCITEMTRAN", "@NCITEMPRICE", "@NCITEMIMAGE", "@NCITEMCATEGORY", "@NCITEMCROSS", "@NCITEMDOCUMENT", "@NCITEMPROPERTY", "@NCITEMBPGRPLIST" };

        /// <summary>
        /// A client item with its ComSuite item, standard platform entry (Code = item code + "P")
        /// and German text (Code = item code + "T").
        /// </summary>
        private static void AddComSuiteItem(string pCode, string pName, string pEan, string pTitle, string pMaster = "", string pBarCode = "")
        {
            // The client item comes first, and pBarCode goes to it rather than to @NCITEMPLATFORM.
            // This gives the second EAN the search test relies on. Every argument is pasted
            // between single quotes into the SQL text, so none may contain one.
            AddOnFixture.AddItem(pCode, pName, pBarCode);
            // With the default empty pMaster the item is a master; any other code makes it a
            // variant of that master, which the variant and delete tests rely on.
            AddOnFixture.Sql("INSERT INTO \"@NCITEM\" (\"Code\", \"Name\", \"U_MasterItemCode\") VALUES ('" + pCode + "', '" + pCode + "', '" + pMaster + "')");
            // The platform entry is active and uses platform code '1'. Its Code, the item code
            // plus P, is the key that every platform table row refers to.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPLATFORM\" (\"Code\", \"Name\", \"U_ItemCode\", \"U_PlatformCode\", \"U_EAN\", \"U_Active\") VALUES ('" + pCode + "P', '" + pCode + "P', '" + pCode + "', '1', '" + pEan + "', 'Y')");
            // The text row hangs on the platform entry, not the item, with language code 9. Its
            // description is "Text " plus the code, e.g. "Text ILC-Q", which the copy test expects
            // on both targets.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMTRAN\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_Title\", \"U_Description\") VALUES ('" + pCode + "T', '" + pCode + "T', '" + pCode + "P', 9, '" + pTitle + "', 'Text " + pCode + "')");
        }

        /// <summary>One row in every other @NC table of the item (price, image, category, ...).</summary>
        private static void AddItemData(string pCode)
        {
            // Every row added here points at the platform entry pCode + "P", so AddComSuiteItem
            // must already have seeded the same code.
            string tmpPlattform = pCode + "P";
            // Each row code ends in its own letter (R, B, K, C, D, E, W, S), so codes stay unique
            // per table for any item code.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPRICE\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_QuantityFrom\", \"U_Price\") VALUES ('" + pCode + "R', '" + pCode + "R', '" + tmpPlattform + "', 1, 9.5)");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMIMAGE\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_FileName\") VALUES ('" + pCode + "B', '" + pCode + "B', '" + tmpPlattform + "', 0, '" + pCode + "/bild.png')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMCATEGORY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CategoryCode\") VALUES ('" + pCode + "K', '" + pCode + "K', '" + tmpPlattform + "', 'ILKAT')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMCROSS\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CrossItemCode\") VALUES ('" + pCode + "C', '" + pCode + "C', '" + tmpPlattform + "', 'ILCROSS')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMDOCUMENT\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_FileName\") VALUES ('" + pCode + "D', '" + pCode + "D', '" + tmpPlattform + "', 0, 'datenblatt.pdf')");
            // This property is not variant relevant ('N'). The property copy test gives its target
            // a variant-relevant row with the same property code to see which one survives.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\", \"U_VarRelevant\") VALUES ('" + pCode + "E', '" + pCode + "E', '" + tmpPlattform + "', 'ILFARBE', 'N')");
            // The value hangs on the property row pCode + "E", not on the platform entry, which is
            // why RowsOf counts @NCITEMPROPERTYVALUE on its own.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTYVALUE\" (\"Code\", \"Name\", \"U_ItemPropertyCode\", \"U_SysLangCode\", \"U_TextValue\") VALUES ('" + pCode + "W', '" + pCode + "W', '" + pCode + "E', 9, 'blau')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMBPGRPLIST\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_CustomerGroupCode\") VALUES ('" + pCode + "S', '" + pCode + "S', '" + tmpPlattform + "', '1')");
        }

        /// <summary>All @NC rows of an item made by AddComSuiteItem and AddItemData.</summary>
        private static int RowsOf(string pCode)
        {
            // Adds the item row, the platform entries found by item code and the property value.
            // For an item seeded by both helpers this gives 1 + 1 + 1, plus one row in each of the
            // eight platform tables, 11 in all. AddComSuiteItem alone gives 1 + 1 + 0 + 1 text row
            // = 3.
            int tmpAnzahl = int.Parse(AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"Code\" = '" + pCode + "'"))
                + int.Parse(AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = '" + pCode + "'"))
                + int.Parse(AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPROPERTYVALUE\" WHERE \"U_ItemPropertyCode\" = '" + pCode + "E'"));
            // Only the platform entry coded pCode + "P" is looked at, so rows hanging on a
            // platform entry with any other code are not counted.
            foreach (string tmpTabelle in mPlattformTabellen)
            {
                tmpAnzahl += int.Parse(AddOnFixture.Value("SELECT COUNT(*) FROM \"" + tmpTabelle + "\" WHERE \"U_ItemPlatformCode\" = '" + pCode + "P'"));
            }
            // A fully deleted item yields 0, which the delete tests use to show that no row is
            // left behind.
            return tmpAnzahl;
        }

        /// <summary>Opens the item list as its licensed menu entry would.</summary>
        private static void OpenList()
        {
            // Hands a before-action menu event with the licensed menu UID straight to the add-on's
            // menu handler instead of clicking a menu. The bubble flag it returns is not used.
            Client.Execute(() =>
            {
                var tmpEvent = new SAPbouiCOM.MenuEvent { MenuUID = "NcArtikelliste", BeforeAction = true };
                bool tmpBubble;
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung.NcMenue.SboApp_MenuEvent(ref tmpEvent, out tmpBubble);
            });
        }

        /// <summary>Types the search text, presses Search and returns the list form as shown.</summary>
        private static string Search(string pText)
        {
            // Item_1 is the search field and Item_2 the search button. The show command returns
            // the form as text, with grid rows such as "| ILS-100 | Lampe | Lampe |".
            Client.Execute("set Item_1 " + pText);
            Client.Execute("click Item_2");
            return Client.Execute("show");
        }

        [Fact]
        public void SearchListsTheItemsWhoseCodeContainsTheSearchText()
        {
            // Two codes share the prefix ILS-10 and the third does not, so the result must hold
            // exactly the first two.
            AddComSuiteItem("ILS-100", "Lampe", "", "Lampe");
            AddComSuiteItem("ILS-101", "Leuchte", "", "Leuchte");
            AddComSuiteItem("ILT-102", "Schirm", "", "Schirm");
            OpenList();

            // The search text is lower case while the codes are upper case, so this also shows
            // that the match ignores case.
            string tmpListe = Search("ils-10");

            Assert.Contains("| ILS-100 | Lampe | Lampe |", tmpListe);
            Assert.Contains("| ILS-101 | Leuchte | Leuchte |", tmpListe);
            Assert.DoesNotContain("ILT-102", tmpListe);
            Client.Execute("close");
        }

        [Fact]
        public void SearchMatchesNamesTitlesAndBothEans()
        {
            // ILN-1 gets one EAN on its platform entry and another as client bar code. ILN-2's EAN
            // matches neither search text, so it must stay out of the last result.
            AddComSuiteItem("ILN-1", "Sessel Ohrenbacke", "4711000000011", "Lesesessel", "", "4711000000028");
            AddComSuiteItem("ILN-2", "Hocker", "4711000000035", "Fußhocker");
            OpenList();

            // All searches run on the same open list: the name is matched in lower case, then the
            // title in upper case, then the platform EAN.
            Assert.Contains("ILN-1", Search("ohrenbacke"));
            Assert.Contains("ILN-1", Search("LESESESSEL"));
            Assert.Contains("ILN-1", Search("4711000000011"));
            // The last search uses the bar code stored on the client item, not the platform EAN.
            string tmpListe = Search("4711000000028");

            Assert.Contains("ILN-1", tmpListe);
            Assert.DoesNotContain("ILN-2", tmpListe);
            Client.Execute("close");
        }

        [Fact]
        public void WithoutVariantsShownOnlyMasterItemsAreListed()
        {
            AddComSuiteItem("ILV-1", "Regal", "", "Regal");
            AddComSuiteItem("ILV-1-S", "Regal schwarz", "", "Regal schwarz", "ILV-1");
            OpenList();

            // The list starts with variants shown: the variant row carries its master code ILV-1
            // in a later column.
            Assert.Contains("| ILV-1-S | Regal schwarz | Regal schwarz |  |  | ILV-1", Search("ILV-1"));
            // Item_8 unticks the variant checkbox, and the list is read again with show to see the
            // result.
            Client.Execute("click Item_8");
            string tmpListe = Client.Execute("show");

            Assert.Contains("[ ] Varianten anzeigen", tmpListe);
            Assert.Contains("| ILV-1 | Regal |", tmpListe);
            Assert.DoesNotContain("ILV-1-S", tmpListe);
            Client.Execute("close");
        }

        [Fact]
        public void AnEmptySearchTextListsAnyItemsUpToTheResultCount()
        {
            AddComSuiteItem("ILE-1", "Kissen", "", "Kissen");
            AddComSuiteItem("ILE-2", "Decke", "", "Decke");
            AddComSuiteItem("ILE-3", "Laken", "", "Laken");
            OpenList();
            // Item_12 limits the number of result rows to 2 and is set before searching.
            Client.Execute("set Item_12 2");

            // An empty text is not limited to the ILE items, so the assertions check padded row
            // labels rather than codes: label 1 must appear and label 2 must not.
            string tmpListe = Search("");

            Assert.Contains("        1 | ", tmpListe);
            Assert.DoesNotContain("        2 | ", tmpListe);
            Client.Execute("close");
        }

        [Fact]
        public void OpenShowsTheItemMaintenanceOfTheSelectedItem()
        {
            AddComSuiteItem("ILO-1", "Spiegel", "", "Spiegel");
            AddComSuiteItem("ILO-2", "Rahmen", "", "Rahmen");
            OpenList();
            Search("ILO-");

            // Item_7 opens the selected row 0, while the second path opens row 1 by double-click
            // instead.
            Client.Execute("select Item_0 0");
            Client.Execute("click Item_7");
            string tmpPflege = Client.Execute("show");
            // The maintenance form is closed so that the next commands go to the list again.
            Client.Execute("close");
            Client.Execute("select Item_0 1");
            Client.Execute("dblclick Item_0 1");
            string tmpPflegeDoppelklick = Client.Execute("show");
            Client.Execute("close");

            // The maintenance form is rendered with its full type name in brackets and the item
            // code after a colon.
            Assert.Contains("[BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.GUI.Artikelpflege]", tmpPflege);
            Assert.Contains(": ILO-1", tmpPflege);
            Assert.Contains("[BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.GUI.Artikelpflege]", tmpPflegeDoppelklick);
            Assert.Contains(": ILO-2", tmpPflegeDoppelklick);
            // Once both maintenance forms are closed, the list is still the open form.
            Assert.Contains("Artikelliste", Client.Execute("show"));
            Client.Execute("close");
        }

        [Fact]
        public void CopyCopiesTheChosenPartsToTwoTargetItems()
        {
            // ILC-Q carries every kind of row. ILC-Z1 is a ComSuite item with its own title and a
            // price of 3. ILC-Z2 is only a client item without any @NC rows.
            AddComSuiteItem("ILC-Q", "Quelle", "", "Titel der Quelle");
            AddItemData("ILC-Q");
            AddComSuiteItem("ILC-Z1", "Ziel eins", "", "Alter Titel");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPRICE\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_QuantityFrom\", \"U_Price\") VALUES ('ILC-Z1R', 'ILC-Z1R', 'ILC-Z1P', 1, 3)");
            AddOnFixture.AddItem("ILC-Z2", "Ziel zwei");
            OpenList();
            Search("ILC-Q");
            Client.Execute("select Item_0 0");

            // Drives the copy wizard step by step. Items 3 and 4 search targets by ILC-Z, and rows
            // 0 and 1 of Item_14 are both selected; the second uses ctrl so the first stays
            // selected.
            Client.Execute("click Item_120");
            Client.Execute("set Item_16 - Standard -");
            Client.Execute("click Item_25");
            Client.Execute("click Item_8");
            Client.Execute("set Item_3 ILC-Z");
            Client.Execute("click Item_4");
            Client.Execute("select Item_14 0");
            Client.Execute("select Item_14 1 ItemCode ctrl");
            Client.Execute("click Item_1");
            Client.Execute("set Item_13 - Standard -");
            // The answer is queued before the click that raises the confirmation, so that message
            // box gets 1. The click returns the messages shown.
            Client.Execute("answer 1");
            string tmpMeldung = Client.Execute("click Item_8");

            Assert.Contains("Der Kopiervorgang wurde erfolgreich abgeschlossen!", tmpMeldung);
            foreach (string tmpZiel in new[] { "ILC-Z1", "ILC-Z2" })
            {
                // The platform entry is looked up by item code and platform 1 rather than by the P
                // suffix, since ILC-Z2 had none before the copy.
                string tmpPlattform = AddOnFixture.Value("SELECT \"Code\" FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = '" + tmpZiel + "' AND \"U_PlatformCode\" = '1'");
                // Both targets must carry the source's title and description, so ILC-Z1's own
                // title "Alter Titel" is replaced.
                Assert.Equal("Titel der Quelle", AddOnFixture.Value("SELECT \"U_Title\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND \"U_SysLangCode\" = 9"));
                Assert.Equal("Text ILC-Q", AddOnFixture.Value("SELECT \"U_Description\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND \"U_SysLangCode\" = 9"));
                Assert.Equal("ILKAT", AddOnFixture.Value("SELECT \"U_CategoryCode\" FROM \"@NCITEMCATEGORY\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "'"));
                Assert.Equal("ILCROSS", AddOnFixture.Value("SELECT \"U_CrossItemCode\" FROM \"@NCITEMCROSS\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "'"));
                Assert.Equal("datenblatt.pdf", AddOnFixture.Value("SELECT \"U_FileName\" FROM \"@NCITEMDOCUMENT\" WHERE \"U_ItemPlatformCode\" = '" + tmpPlattform + "'"));
                Assert.Equal("blau", AddOnFixture.Value("SELECT V.\"U_TextValue\" FROM \"@NCITEMPROPERTY\" P JOIN \"@NCITEMPROPERTYVALUE\" V ON V.\"U_ItemPropertyCode\" = P.\"Code\" WHERE P.\"U_ItemPlatformCode\" = '" + tmpPlattform + "' AND P.\"U_PropertyCode\" = 'ILFARBE'"));
            }
            // Prices are checked apart: ILC-Z1 keeps exactly its price row of 3, and ILC-Z2 gets
            // no price row at all, so the source price of 9.5 is added to neither.
            Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPRICE\" WHERE \"U_ItemPlatformCode\" = 'ILC-Z1P' AND \"U_Price\" = 3"));
            Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPRICE\" P JOIN \"@NCITEMPLATFORM\" I ON I.\"Code\" = P.\"U_ItemPlatformCode\" WHERE I.\"U_ItemCode\" = 'ILC-Z2'"));
            // The source still has all 11 of its rows after the copy.
            Assert.Equal(11, RowsOf("ILC-Q"));
            Client.Execute("close");
        }

        [Fact]
        public void CopyKeepsTheVariantRelevantPropertyOfTheTargetInsteadOfAddingTheSourceOne()
        {
            AddComSuiteItem("ILP-Q", "Quelle", "", "Quelle");
            AddItemData("ILP-Q");
            AddComSuiteItem("ILP-Z", "Ziel", "", "Ziel");
            // The target gets the same property code ILFARBE as the source, but marked variant
            // relevant ('Y') under its own code ILP-ZE.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\", \"U_VarRelevant\") VALUES ('ILP-ZE', 'ILP-ZE', 'ILP-ZP', 'ILFARBE', 'Y')");
            OpenList();
            Search("ILP-Q");
            Client.Execute("select Item_0 0");

            Client.Execute("click Item_120");
            Client.Execute("set Item_16 - Standard -");
            // Unlike the first copy test, this run selects only target row 0.
            Client.Execute("click Item_8");
            Client.Execute("set Item_3 ILP-Z");
            Client.Execute("click Item_4");
            Client.Execute("select Item_14 0");
            Client.Execute("click Item_1");
            Client.Execute("set Item_13 - Standard -");
            // A source without a German text: the copy keeps the target's texts.
            AddOnFixture.Sql("DELETE FROM \"@NCITEMTRAN\" WHERE \"Code\" = 'ILP-QT'");
            Client.Execute("answer 1");

            Assert.Contains("Der Kopiervorgang wurde erfolgreich abgeschlossen!", Client.Execute("click Item_8"));
            // The target's own title Ziel is left in place.
            Assert.Equal("Ziel", AddOnFixture.Value("SELECT \"U_Title\" FROM \"@NCITEMTRAN\" WHERE \"U_ItemPlatformCode\" = 'ILP-ZP'"));
            // GROUP_CONCAT over the target's properties must give only ILP-ZE with Y. So no second
            // ILFARBE row came from the source, and the target's flag was not changed to N.
            Assert.Equal("ILP-ZE Y", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(\"Code\", ' ', \"U_VarRelevant\")) FROM \"@NCITEMPROPERTY\" WHERE \"U_ItemPlatformCode\" = 'ILP-ZP'"));
            Client.Execute("close");
        }

        [Fact]
        public void DeleteRemovesTheItemAndItsVariantsWithAllTheirRows()
        {
            // Master ILD-1 has variant ILD-1-W, and ILD-2 is a separate master; each of the three
            // has all 11 rows.
            AddComSuiteItem("ILD-1", "Schrank", "", "Schrank");
            AddItemData("ILD-1");
            AddComSuiteItem("ILD-1-W", "Schrank weiß", "", "Schrank weiß", "ILD-1");
            AddItemData("ILD-1-W");
            AddComSuiteItem("ILD-2", "Kommode", "", "Kommode");
            AddItemData("ILD-2");
            OpenList();
            Search("ILD-");
            Client.Execute("select Item_0 0");

            // Answer 1 confirms the deletion, and the click on Item_3 returns both the variant
            // warning and the success message.
            Client.Execute("answer 1");
            string tmpMeldungen = Client.Execute("click Item_3");

            Assert.Contains("Alle zugehörigen Varianten werden ebenfalls gelöscht", tmpMeldungen);
            Assert.Contains("Der Löschvorgang wurde erfolgreich abgeschlossen!", tmpMeldungen);
            // The master and its variant lose every counted row, while ILD-2 keeps all 11.
            Assert.Equal(0, RowsOf("ILD-1"));
            Assert.Equal(0, RowsOf("ILD-1-W"));
            Assert.Equal(11, RowsOf("ILD-2"));
            string tmpListe = Client.Execute("show");
            // The refreshed list no longer holds ILD-1, nor ILD-1-W, whose code contains it.
            Assert.DoesNotContain("ILD-1", tmpListe);
            Assert.Contains("| ILD-2 |", tmpListe);
            Client.Execute("close");
        }

        [Fact]
        public void DeletingAVariantLeavesTheVariantsOfAMasterLookedAtBeforeAlone()
        {
            // Only the variants get full data, so each master counts 3 rows and each variant 11.
            AddComSuiteItem("ILW-1", "Tisch", "", "Tisch");
            AddComSuiteItem("ILW-1-E", "Tisch Eiche", "", "Tisch Eiche", "ILW-1");
            AddItemData("ILW-1-E");
            AddComSuiteItem("ILW-2", "Bank", "", "Bank");
            AddComSuiteItem("ILW-2-E", "Bank Eiche", "", "Bank Eiche", "ILW-2");
            AddItemData("ILW-2-E");
            OpenList();
            Search("ILW-");
            Client.Execute("select Item_0 0");
            // Answer 2 declines deleting ILW-1, which still has its 3 rows at the end.
            Client.Execute("answer 2");
            Client.Execute("click Item_3");

            // With variants shown, row 3 is ILW-2-E, as the assertions below bear out. Deleting it
            // must not also delete the variants gathered for ILW-1 in the declined attempt.
            Client.Execute("select Item_0 3");
            Client.Execute("answer 1");
            string tmpMeldungen = Client.Execute("click Item_3");

            // The variant warning must not appear for this deletion, and ILW-1-E keeps all 11
            // rows.
            Assert.DoesNotContain("Alle zugehörigen Varianten", tmpMeldungen);
            Assert.Equal(0, RowsOf("ILW-2-E"));
            Assert.Equal(11, RowsOf("ILW-1-E"));
            Assert.Equal(3, RowsOf("ILW-1"));
            Assert.Equal(3, RowsOf("ILW-2"));
            Client.Execute("close");
        }
    }
}
