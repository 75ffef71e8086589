/*
 * Tests for the add-on's variant features, run against a live client by sending scripted commands
 * through Client.Execute and reading the database through AddOnFixture. The constructor seeds two
 * choice properties, colour with two values and size with three, and records how many forms are
 * open; Dispose closes every form opened after that. Each test first builds its items with the SQL
 * helpers Artikel, Master and Variante, then drives the forms by their item UIDs, and finally
 * checks the add-on tables and the shown output. Tests use distinct item codes because they share
 * one database.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung;
using SAPbouiCOM;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>
    /// Variants: create with the wizard, assign existing items, unassign, open a variant, merge items
    /// under a new master. The items use two choice properties: colour (red, blue) and size (S, M, L).
    /// </summary>
    [Collection("AddOn")]
    public class VariantsTests : IDisposable
    {
        /// <summary>
        /// Number of open forms once the constructor has finished seeding; Dispose closes forms
        /// until the count falls back to it.
        /// </summary>
        private readonly int mFormulare;

        /// <summary>
        /// xUnit builds a new instance for each test, so the seeding runs before every test; INSERT
        /// IGNORE skips rows whose key already exists, so repeated runs do not fail.
        /// </summary>
        public VariantsTests()
        {
            // Each value reads "code:title:short name"; its position in the list becomes its
            // U_Order, for example VAFR is 0 and VAFB is 1.
            Eigenschaft("VAPF", "VA-Farbe", "VAFR:Rot:R", "VAFB:Blau:B");
            Eigenschaft("VAPG", "VA-Größe", "VAGS:Klein:S", "VAGM:Mittel:M", "VAGL:Groß:L");
            // Read after seeding, so only forms that the test opens count as extra.
            mFormulare = Client.SBO_Application.Forms.Count;
        }

        /// <summary>Closes what the test left open, without saving.</summary>
        public void Dispose()
        {
            // Closes the topmost form on each pass until the count from the constructor is reached
            // again.
            while (Client.SBO_Application.Forms.Count > mFormulare)
            {
                Form tmpForm = AddOnFixture.ActiveForm;
                // Sent ahead of "close" so the form is shut without saving, as the summary says.
                Client.Execute("answer 2");
                Client.Execute("close");
                // If the same form is still open after "close", the loop stops here instead of
                // trying the same form again and again.
                if (AddOnFixture.IsOpen(tmpForm))
                {
                    break;
                }
            }
        }

        [Fact]
        public void TheWizardPreviewsSixVariantsAndCreatesThem()
        {
            // The master is created with both properties flagged N, so the test itself must mark
            // them as variant-relevant in the property folder.
            Master("VAM1", "Shirt", "N");
            ArtikelOeffnen("VAM1");
            Client.Execute("click fldEig");
            // Zeile looks up the grid row by the property's title; the cell command then sets the
            // flag in that row.
            Client.Execute("cell grdEig " + Zeile("grdEig", "Eigenschaft", "VA-Farbe") + " Variantenrelevant Y");
            Client.Execute("cell grdEig " + Zeile("grdEig", "Eigenschaft", "VA-Größe") + " Variantenrelevant Y");
            // The caption shows the form is in update mode after the edit, so the following clicks
            // store the change.
            Assert.Equal("Aktualisieren", AddOnFixture.Shown("1"));
            Client.Execute("click 1");
            Client.Execute("click 1");
            // Confirms both flags were saved before the wizard reads them.
            Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPROPERTY\" WHERE \"U_ItemPlatformCode\" = 'VAM1' AND \"U_VarRelevant\" = 'Y'"));
            // Two colours times three sizes give six combinations in the preview.
            string tmpVorschau = WizardBisVorschau("VAM1");

            // The code joins the master code with the value short names in property order, for
            // example VAM1 + R + S gives VAM1_R_S. The description is the master name followed by
            // "title: value" pairs.
            Assert.Contains("VAM1_R_S | Shirt VA-Farbe: Rot VA-Größe: Klein", tmpVorschau);
            Assert.Contains("VAM1_B_L | Shirt VA-Farbe: Blau VA-Größe: Groß", tmpVorschau);
            // Counts the preview lines that contain "VAM1_", which is one line per combination.
            Assert.Equal(6, Zeilen(tmpVorschau, "VAM1_"));
            // Checks all six preview rows; Item_1 then creates the items.
            for (int i = 0; i < 6; i++) Client.Execute("cell Item_0 " + i + " Auswahl Y");
            Client.Execute("click Item_1");

            // The six new codes must exist as inventory items.
            Assert.Equal("6", AddOnFixture.Value("SELECT COUNT(*) FROM \"OITM\" WHERE \"ItemCode\" LIKE 'VAM1_%' AND \"InvntItem\" = 'Y'"));
            Assert.Equal("6", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"U_MasterItemCode\" = 'VAM1'"));
            // Werte returns the sorted variant value codes, so VAM1_B_M holds Blau (VAFB) and
            // Mittel (VAGM).
            Assert.Equal("VAFB,VAGM", Werte("VAM1_B_M"));
            // Exactly one translation row must exist for the new variant's platform row.
            Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMTRAN\" t JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = t.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = 'VAM1_R_S'"));
            Client.Execute("click Item_9");
            // After the wizard closes, the master's variants folder lists all six items.
            Assert.Equal(6, Zeilen(Client.Execute("show"), "VAM1_"));
        }

        [Fact]
        public void AnExistingItemCodeStopsTheWizardBeforeAnythingIsCreated()
        {
            Master("VAM2", "Hose");
            // Pre-creates one of the six codes the wizard will generate.
            AddOnFixture.AddItem("VAM2_B_M", "Schon da");
            WizardBisVorschau("VAM2");
            for (int i = 0; i < 6; i++) Client.Execute("cell Item_0 " + i + " Auswahl Y");

            // The creation click is expected to fail on the existing code.
            string tmpAusgabe = Client.Execute("click Item_1");

            Assert.Contains("Artikel VAM2_B_M bereits vorhanden.", tmpAusgabe);
            // Only the pre-created item exists, and no @NCITEM row points at the master, so the
            // check runs before anything is written.
            Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM \"OITM\" WHERE \"ItemCode\" LIKE 'VAM2_%'"));
            Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"U_MasterItemCode\" = 'VAM2'"));
            // The preview form stays active after the error, so the test leaves it through its own
            // buttons.
            Assert.Contains("Vorschau", AddOnFixture.ActiveForm.Title);
            Client.Execute("click Item_3");
            Client.Execute("click Item_9");
        }

        [Fact]
        public void TheWizardFollowsThePropertyOrderAndFiltersTheValues()
        {
            Master("VAM9", "Kappe");
            ArtikelOeffnen("VAM9");
            Client.Execute("click VarWiz");
            // Moving size above colour changes the code template: size short names now come first.
            Client.Execute("select Item_5 1");
            Client.Execute("click Item_6");
            Assert.Equal("VAM9_[VA-Größe-Kürzel]_[VA-Farbe-Kürzel]", AddOnFixture.Shown("Item_2"));

            // Typing "kl" into the filter and pressing enter leaves one size value in the list,
            // Klein.
            Client.Execute("select Item_5 0 Werte");
            Client.Execute("set Item_1 kl");
            Client.Execute("enter Item_1");
            Assert.Equal(1, ((Grid)AddOnFixture.ActiveForm.Items.Item("Item_3").Specific).Rows.Count);
            Client.Execute("cell Item_3 0 Auswahl Y");
            Client.Execute("click Item_5");
            // With a size chosen but no colour, the preview button stays inactive.
            Assert.Contains("Item_8 Button (inaktiv)", Client.Execute("show"));
            Client.Execute("select Item_5 1 Werte");
            Client.Execute("cell Item_3 0 Auswahl Y");
            Client.Execute("click Item_4");
            // The output of the click is joined with "show" so the assertions below see the whole
            // preview.
            string tmpVorschau = Client.Execute("click Item_8") + Client.Execute("show");

            Assert.Equal(1, Zeilen(tmpVorschau, "VAM9_"));
            // The code and the description both follow the new order, size (S) before colour (R).
            Assert.Contains("VAM9_S_R | Kappe VA-Größe: Klein VA-Farbe: Rot", tmpVorschau);
            Client.Execute("click Item_4");
            Client.Execute("click Item_9");
        }

        [Fact]
        public void TwoExistingItemsAreAssignedWithTheirPropertyValues()
        {
            Master("VAM3", "Jacke");
            AddOnFixture.AddItem("VAZ31", "Jacke rot");
            AddOnFixture.AddItem("VAZ32", "Jacke blau");
            ArtikelOeffnen("VAM3");
            Client.Execute("click VarAdd");
            // The search text VAZ3 matches both pre-created items.
            Client.Execute("set Item_3 VAZ3");
            Client.Execute("enter Item_3");
            Client.Execute("select Item_5 0");
            Client.Execute("click Item_6");
            Client.Execute("select Item_5 1");
            Client.Execute("click Item_6");
            // Moves on to step 2, where each row starts in error because no values are assigned
            // yet.
            Client.Execute("click Item_10");
            Assert.Contains("| VAZ31 | Jacke rot | Fehler", Client.Execute("show"));

            // Assigns Rot/Klein and Blau/Klein; the two rows differ in colour, so they do not
            // conflict.
            WerteZuordnen(0, "Rot", "Klein");
            WerteZuordnen(1, "Blau", "Klein");
            Assert.Contains("| VAZ32 | Jacke blau | OK", Client.Execute("show"));
            // Finishes the wizard and writes the assignments.
            Client.Execute("click Item_5");

            Assert.Equal("VAM3", AddOnFixture.Value("SELECT \"U_MasterItemCode\" FROM \"@NCITEM\" WHERE \"Code\" = 'VAZ31'"));
            // The values are stored as variant-relevant, since Werte reads only rows flagged Y.
            Assert.Equal("VAFR,VAGS", Werte("VAZ31"));
            Assert.Equal("VAFB,VAGS", Werte("VAZ32"));
            // The master's variants grid now lists both assigned items.
            Assert.Equal(2, Zeilen(Client.Execute("show"), "VAZ3"));
        }

        [Fact]
        public void AssigningTwoItemsWithTheSameValuesIsAConflict()
        {
            Master("VAM7", "Mütze");
            AddOnFixture.AddItem("VAZ71", "Mütze 1");
            AddOnFixture.AddItem("VAZ72", "Mütze 2");
            ArtikelOeffnen("VAM7");
            Client.Execute("click VarAdd");
            Client.Execute("set Item_3 VAZ7");
            Client.Execute("click Item_4");
            Client.Execute("select Item_5 0");
            Client.Execute("click Item_6");
            Client.Execute("select Item_5 1");
            Client.Execute("click Item_6");
            Client.Execute("click Item_10");
            WerteZuordnen(0, "Rot", "Groß");
            // Both rows receive the same colour and size, so they stand for the same variant.
            WerteZuordnen(1, "Rot", "Groß");

            // Finishing is refused with a conflict message, and no item is assigned to the master.
            Assert.Contains("Variantenkonflikt", Client.Execute("click Item_5"));
            Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"U_MasterItemCode\" = 'VAM7'"));
            Client.Execute("click Item_6");
        }

        [Fact]
        public void UnassigningAVariantFreesItFromTheMaster()
        {
            Master("VAM4", "Socke");
            Variante("VAM4", "VAZ41", "Socke rot");
            Variante("VAM4", "VAZ42", "Socke blau");
            ArtikelOeffnen("VAM4");
            Assert.Equal(2, Zeilen(Client.Execute("show"), "VAZ4"));

            // Row 0 of the variants grid holds VAZ42, as the assertions below show.
            Client.Execute("select grdVar 0");
            Client.Execute("click VarDel");

            // Unassigning clears the master code and keeps the @NCITEM row, while the other
            // variant stays on the master.
            Assert.Equal("", AddOnFixture.Value("SELECT \"U_MasterItemCode\" FROM \"@NCITEM\" WHERE \"Code\" = 'VAZ42'"));
            Assert.Equal("VAM4", AddOnFixture.Value("SELECT \"U_MasterItemCode\" FROM \"@NCITEM\" WHERE \"Code\" = 'VAZ41'"));
            Assert.Equal(1, Zeilen(Client.Execute("show"), "VAZ4"));
        }

        [Fact]
        public void ADoubleClickOpensTheVariantWhichOffersNoVariantButtons()
        {
            Master("VAM5", "Schal");
            Variante("VAM5", "VAZ51", "Schal rot");
            ArtikelOeffnen("VAM5");

            Client.Execute("select grdVar 0");
            // The row is selected first, then the double-click opens that variant's item form.
            Client.Execute("dblclick grdVar 0");

            Assert.Equal("VAZ51", AddOnFixture.Shown("ItemCode"));
            // The variant's form shows its master's code.
            Assert.Equal("VAM5", AddOnFixture.Shown("MasterCode"));
            Client.Execute("click fldVar");
            string tmpVariante = Client.Execute("show");
            // On a variant the wizard and assign buttons are inactive, so variants cannot get
            // variants of their own.
            Assert.Contains("VarWiz Button (inaktiv)", tmpVariante);
            Assert.Contains("VarAdd Button (inaktiv)", tmpVariante);
        }

        [Fact]
        public void ThreeItemsAreMergedUnderANewMaster()
        {
            // Three items with colour and size values stored as not variant-relevant (N).
            Artikel("VAZ61", "Mantel rot S", "VAFR", "VAGS");
            Artikel("VAZ62", "Mantel rot M", "VAFR", "VAGM");
            Artikel("VAZ63", "Mantel blau S", "VAFB", "VAGS");
            ZusammenfuehrenBisSchritt3("VAZ6");
            // Every found item has values for both chosen properties, so all three rows read OK.
            Assert.Equal(3, Zeilen(Client.Execute("show"), "| OK"));
            Client.Execute("set Item_3 VAM6");
            Client.Execute("set Item_6 Mantel");

            Client.Execute("click Item_11");

            // The new master is created as a non-inventory item with the name typed in.
            Assert.Equal("Mantel|N", AddOnFixture.Value("SELECT CONCAT(\"ItemName\", '|', \"InvntItem\") FROM \"OITM\" WHERE \"ItemCode\" = 'VAM6'"));
            Assert.Equal("3", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"U_MasterItemCode\" = 'VAM6'"));
            // The merge re-flags the variant's property rows as Y; before the merge Werte would
            // return nothing for VAZ62.
            Assert.Equal("VAFR,VAGM", Werte("VAZ62"));
            // The new master carries both properties as variant-relevant.
            Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEMPROPERTY\" ip JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = ip.\"U_ItemPlatformCode\" WHERE p.\"U_ItemCode\" = 'VAM6' AND ip.\"U_VarRelevant\" = 'Y'"));
            // After the merge the form opens on the new master.
            Assert.Equal("VAM6", AddOnFixture.Shown("ItemCode"));
            Client.Execute("click fldVar");
            Assert.Equal(3, Zeilen(Client.Execute("show"), "VAZ6"));
        }

        [Fact]
        public void WithAMasterNumberingSeriesTheMergedMasterTakesItsCodeFromTheSeries()
        {
            // Saves the current setting so the finally block can restore it.
            string tmpSerie = AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = 'MasterItemNumberingSeries'");
            // A numbering series 771 for object code '4' that begins at 500 with the prefix VAS,
            // so the next code is VAS500.
            AddOnFixture.Sql("INSERT INTO \"NNM1\" (\"ObjectCode\", \"Series\", \"SeriesName\", \"InitialNum\", \"NextNumber\", \"LastNum\", \"BeginStr\", \"Locked\") VALUES ('4', 771, 'VA Master', 500, 500, 999, 'VAS', 'N')");
            Einstellung("MasterItemNumberingSeries", "771");
            try
            {
                Artikel("VAZ91", "Gürtel rot", "VAFR", "VAGS");
                Artikel("VAZ92", "Gürtel blau", "VAFB", "VAGS");
                ZusammenfuehrenBisSchritt3("VAZ9");
                // With a series set, the master code field is inactive and shows a placeholder
                // text.
                Assert.Contains("Item_3 EditText (inaktiv): Wird automatisch vergeben...", Client.Execute("show"));
                Client.Execute("set Item_6 Gürtel");

                Client.Execute("click Item_11");

                // The master code is built from BeginStr plus NextNumber: VAS + 500.
                Assert.Equal("Gürtel", AddOnFixture.Value("SELECT \"ItemName\" FROM \"OITM\" WHERE \"ItemCode\" = 'VAS500'"));
                Assert.Equal("VAS500", AddOnFixture.Value("SELECT \"U_MasterItemCode\" FROM \"@NCITEM\" WHERE \"Code\" = 'VAZ92'"));
                Assert.Equal("VAS500", AddOnFixture.Shown("ItemCode"));
            }
            finally
            {
                // Runs even when an assertion fails; an empty saved value makes Einstellung delete
                // the setting again.
                Einstellung("MasterItemNumberingSeries", tmpSerie);
                AddOnFixture.Sql("DELETE FROM \"NNM1\" WHERE \"Series\" = 771");
            }
        }

        [Fact]
        public void AMergeStopsOnATakenCodeAndOnMissingValues()
        {
            Artikel("VAZ81", "Rock rot", "VAFR", "VAGS");
            // No colour is passed, so this item gets no property rows at all.
            Artikel("VAZ82", "Rock ohne Werte");
            // Takes the code that the merge will first try for the master.
            AddOnFixture.AddItem("VAM8", "Vergeben");
            ZusammenfuehrenBisSchritt3("VAZ8");
            Client.Execute("set Item_6 Rock");

            Client.Execute("set Item_3 VAM8");
            // The taken code is rejected before the variant rows are checked.
            Assert.Contains("Artikelnr. ist bereits vergeben.", Client.Execute("click Item_11"));
            Client.Execute("set Item_3 VAM8N");
            // With a free code, the item without values now blocks the merge.
            Assert.Contains("Varianten enthalten Fehler!", Client.Execute("click Item_11"));

            Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"OITM\" WHERE \"ItemCode\" = 'VAM8N'"));
            // Neither error created the master or assigned any item.
            Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM \"@NCITEM\" WHERE \"U_MasterItemCode\" LIKE 'VAM8%'"));
            Client.Execute("click Item_12");
        }

        /// <summary>Opens the item maintenance of an item on its variants folder.</summary>
        private static void ArtikelOeffnen(string pItemCode)
        {
            // Opens the item, then the context menu entry NCITEMECOM opens the add-on's item form,
            // and the last step switches to its variants folder.
            Client.Execute("openitem " + pItemCode);
            Client.Execute("rightclick");
            Client.Execute("menu NCITEMECOM");
            Client.Execute("click fldVar");
        }

        /// <summary>
        /// Runs the wizard on the master up to the preview: all values of both properties checked.
        /// </summary>
        private static string WizardBisVorschau(string pMaster)
        {
            // The row counts below (2 colours, 3 sizes) match the values seeded by the
            // constructor.
            ArtikelOeffnen(pMaster);
            Client.Execute("click VarWiz");
            // Row 0 is the colour property and row 1 the size property, in the default order.
            Client.Execute("select Item_5 0 Werte");
            for (int i = 0; i < 2; i++) Client.Execute("cell Item_3 " + i + " Auswahl Y");
            Client.Execute("click Item_4");
            Client.Execute("select Item_5 1 Werte");
            for (int i = 0; i < 3; i++) Client.Execute("cell Item_3 " + i + " Auswahl Y");
            Client.Execute("click Item_4");
            // Item_8 opens the preview; "show" returns its rows as text.
            Client.Execute("click Item_8");
            return Client.Execute("show");
        }

        /// <summary>Assigns colour and size to a variant row of the assign wizard's step 2.</summary>
        private static void WerteZuordnen(int pZeile, string pFarbe, string pGroesse)
        {
            // Selecting the row's "Werte Ok?" cell opens the value selection for that variant.
            Client.Execute("select Item_3 " + pZeile + " \"Werte Ok?\"");
            Client.Execute("select Item_2 0");
            // Zeile reads the active form, so this lookup runs on the value selection form, by
            // value title in the Name column.
            Client.Execute("select Item_3 " + Zeile("Item_3", "Name", pFarbe));
            // Item_4 confirms the chosen value for the selected property.
            Client.Execute("click Item_4");
            Client.Execute("select Item_2 1");
            Client.Execute("select Item_3 " + Zeile("Item_3", "Name", pGroesse));
            Client.Execute("click Item_4");
        }

        /// <summary>
        /// Starts the merge from the settings' general tab and takes all items found for the
        /// search text with both properties to step 3.
        /// </summary>
        private static void ZusammenfuehrenBisSchritt3(string pSuche)
        {
            // The menu handler is called directly with a BeforeAction event; the lambda is passed
            // to Client.Execute.
            Client.Execute(() =>
            {
                MenuEvent tmpEvent = new MenuEvent { MenuUID = "NcPimEinstellungen", BeforeAction = true };
                bool tmpBubble;
                NcMenue.SboApp_MenuEvent(ref tmpEvent, out tmpBubble);
            });
            // Opens the merge from the general tab of the settings.
            Client.Execute("click btnAllgemeinGenerateMaster");
            Client.Execute("set Item_3 " + pSuche);
            // Searches, then Item_7 takes the found items and Item_11 moves to the property step.
            Client.Execute("click Item_4");
            Client.Execute("click Item_7");
            Client.Execute("click Item_11");
            foreach (string tmpEigenschaft in new[] { "VA-Farbe", "VA-Größe" })
            {
                // Each property row is found by its title and added with Item_3.
                Client.Execute("select Item_1 " + Zeile("Item_1", "Eigenschaft", tmpEigenschaft));
                Client.Execute("click Item_3");
            }
            // Moves on to step 3, where the master code and name are entered.
            Client.Execute("click Item_5");
        }

        /// <summary>The row of the active form's grid whose column shows the text.</summary>
        private static int Zeile(string pGrid, string pSpalte, string pText)
        {
            // Always reads the active form, so the grid must be on the form that is in front.
            DataTable tmpTabelle = ((Grid)AddOnFixture.ActiveForm.Items.Item(pGrid).Specific).DataTable;
            for (int i = 0; i < tmpTabelle.Rows.Count; i++)
            {
                // Returns the first row whose cell text matches exactly; -1 means no row matched.
                if (tmpTabelle.GetValue(pSpalte, i).ToString() == pText) return i;
            }
            return -1;
        }

        /// <summary>The number of shown lines that contain the text.</summary>
        private static int Zeilen(string pAusgabe, string pText)
        {
            int tmpAnzahl = 0;
            // Splits the output into lines; a line that contains the text twice still counts once.
            foreach (string tmpZeile in pAusgabe.Split('\n'))
            {
                if (tmpZeile.Contains(pText)) tmpAnzahl++;
            }
            return tmpAnzahl;
        }

        /// <summary>The variant value codes of an item on the standard platform, sorted.</summary>
        private static string Werte(string pItemCode)
        {
            // GROUP_CONCAT with ORDER BY gives a comma-separated sorted list, for example
            // "VAFB,VAGS". Only platform '1' and rows flagged Y are counted.
            return AddOnFixture.Value("SELECT GROUP_CONCAT(ip.\"U_PropertyValueCode\" ORDER BY ip.\"U_PropertyValueCode\") FROM \"@NCITEMPROPERTY\" ip JOIN \"@NCITEMPLATFORM\" p ON p.\"Code\" = ip.\"U_ItemPlatformCode\" " +
                                      "WHERE p.\"U_ItemCode\" = '" + pItemCode + "' AND p.\"U_PlatformCode\" = '1' AND ip.\"U_VarRelevant\" = 'Y'");
        }

        /// <summary>Sets a setting of the add-on; empty removes it.</summary>
        private static void Einstellung(string pCode, string pWert)
        {
            // Deletes first so the insert never meets an existing code.
            AddOnFixture.Sql("DELETE FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = '" + pCode + "'");
            // An empty value leaves the setting deleted.
            if (pWert != string.Empty)
            {
                AddOnFixture.Sql("INSERT INTO \"@NCCOMMONSETTINGS\" (\"Code\", \"Name\", \"U_Value\") VALUES ('" + pCode + "', '" + pCode + "', '" + pWert + "')");
            }
        }

        /// <summary>A choice property with its values ("code:title:short name"), German texts.</summary>
        private static void Eigenschaft(string pCode, string pTitel, params string[] pWerte)
        {
            // Value type 'C' marks a choice property; language 9 is used for both the property
            // title and the value titles.
            AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTY\" (\"Code\", \"Name\", \"U_ValueType\") VALUES ('" + pCode + "', '" + pCode + "', 'C')");
            AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTYTRAN\" (\"Code\", \"Name\", \"U_PropertyCode\", \"U_SysLangCode\", \"U_Title\") VALUES ('" + pCode + "', '" + pCode + "', '" + pCode + "', 9, '" + pTitel + "')");
            for (int i = 0; i < pWerte.Length; i++)
            {
                // Parts: [0] code (also used as Name), [1] title, [2] short name used in variant
                // codes.
                string[] tmpTeile = pWerte[i].Split(':');
                AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTYVALUE\" (\"Code\", \"Name\", \"U_PropertyCode\", \"U_Order\") VALUES ('" + tmpTeile[0] + "', '" + tmpTeile[0] + "', '" + pCode + "', " + i + ")");
                AddOnFixture.Sql("INSERT IGNORE INTO \"@NCPROPERTYVALUETRAN\" (\"Code\", \"Name\", \"U_PropertyValueCode\", \"U_SysLangCode\", \"U_Title\", \"U_ValueShortName\") VALUES ('" + tmpTeile[0] + "', '" + tmpTeile[0] + "', '" + tmpTeile[0] + "', 9, '" + tmpTeile[1] + "', '" + tmpTeile[2] + "')");
            }
        }

        /// <summary>
        /// An item of the client with its add-on rows on the standard platform and the given
        /// property values (colour, size), not marked as variant properties.
        /// </summary>
        private static void Artikel(string pItemCode, string pItemName, string pFarbe = "", string pGroesse = "")
        {
            AddOnFixture.AddItem(pItemCode, pItemName);
            // An empty master code means the item is not assigned to any master.
            AddOnFixture.Sql("INSERT INTO \"@NCITEM\" (\"Code\", \"Name\", \"U_MasterItemCode\") VALUES ('" + pItemCode + "', '" + pItemCode + "', '')");
            // The platform row's code equals the item code, so property rows refer to the item
            // code.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPLATFORM\" (\"Code\", \"Name\", \"U_ItemCode\", \"U_PlatformCode\", \"U_Active\") VALUES ('" + pItemCode + "', '" + pItemCode + "', '" + pItemCode + "', '1', 'Y')");
            // Without a colour, no property rows are written; a colour with an empty size still
            // writes a size row with an empty value.
            if (pFarbe == string.Empty) return;
            // Property row codes are the item code plus F or G, so each item can hold one colour
            // row and one size row.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\", \"U_PropertyValueCode\", \"U_VarRelevant\") VALUES " +
                             "('" + pItemCode + "F', '" + pItemCode + "F', '" + pItemCode + "', 'VAPF', '" + pFarbe + "', 'N'), ('" + pItemCode + "G', '" + pItemCode + "G', '" + pItemCode + "', 'VAPG', '" + pGroesse + "', 'N')");
        }

        /// <summary>A master item with colour and size marked (Y) or not (N) as its variant properties.</summary>
        private static void Master(string pItemCode, string pItemName, string pVarRelevant = "Y")
        {
            // Created without values, so the two rows below are the master's only property rows.
            Artikel(pItemCode, pItemName);
            // The master's rows carry empty value codes; only the flag marks them as variant
            // properties.
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPROPERTY\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_PropertyCode\", \"U_PropertyValueCode\", \"U_VarRelevant\") VALUES " +
                             "('" + pItemCode + "F', '" + pItemCode + "F', '" + pItemCode + "', 'VAPF', '', '" + pVarRelevant + "'), ('" + pItemCode + "G', '" + pItemCode + "G', '" + pItemCode + "', 'VAPG', '', '" + pVarRelevant + "')");
        }

        /// <summary>An item assigned to the master as its variant.</summary>
        private static void Variante(string pMaster, string pItemCode, string pItemName)
        {
            Artikel(pItemCode, pItemName);
            // Assigning a variant only sets the master code on its @NCITEM row.
            AddOnFixture.Sql("UPDATE \"@NCITEM\" SET \"U_MasterItemCode\" = '" + pMaster + "' WHERE \"Code\" = '" + pItemCode + "'");
        }
    }
}
