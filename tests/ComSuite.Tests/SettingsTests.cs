/*
 * Exercises the PIM settings form end to end through the scripted client. The tests cover each
 * tab's add, rename, default, reorder and delete actions, the conversion of a property's type, the
 * item-field initialisation for variants, and the rules that refuse deletes, platform changes
 * without a licence and languages missing from the standard platform. The helpers open the form
 * through the menu event, run client lines, read grid columns and cells, and read or restore rows
 * of the common settings table. Each test seeds rows with an ST prefix and checks both the grid
 * and the database. A finally block then removes its rows and closes the add-on's forms, so the
 * next test in the collection starts clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbouiCOM;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;
using FwEnv = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace ComSuite.Tests
{
    /// <summary>
    /// The settings (menu NcPimEinstellungen, raised behind the licence): one test a tab, the
    /// property type conversion and the item-field initialisation, then the rules the tabs rest on.
    /// </summary>
    [Collection("AddOn")]
    public class SettingsTests
    {
        /// <summary>
        /// Form type the settings open as; OpenSettings and several tests compare the active form's
        /// TypeEx with it to confirm they are back on the settings.
        /// </summary>
        private const string SettingsType = "BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.NcEinheitenV";

        #region Hilfen

        /// <summary>Opens the settings as the licensed menu does.</summary>
        private static string OpenSettings()
        {
            // The menu event is raised directly on the client with BeforeAction true, so the form
            // opens even though the refused licence leaves the menu item itself unbuilt.
            string tmpOutput = Client.Execute(() =>
            {
                MenuEvent tmpEvent = new MenuEvent { MenuUID = "NcPimEinstellungen", BeforeAction = true };
                bool tmpBubble;
                NcMenue.SboApp_MenuEvent(ref tmpEvent, out tmpBubble);
            });
            // Fails at once if the event opened another form or none.
            Assert.Equal(SettingsType, AddOnFixture.ActiveForm.TypeEx);
            return tmpOutput;
        }

        /// <summary>Runs the user's actions one after the other; returns what was printed.</summary>
        private static string X(params string[] pLines)
        {
            // The output of every line is joined in order, so a message printed by any step can be
            // found with Contains.
            var tmpOutput = new StringBuilder();
            foreach (string tmpLine in pLines)
            {
                tmpOutput.Append(Client.Execute(tmpLine));
            }
            return tmpOutput.ToString();
        }

        private static Grid GridOf(string pGrid)
        {
            return (Grid)AddOnFixture.ActiveForm.Items.Item(pGrid).Specific;
        }

        /// <summary>The row of the active form's grid whose column shows the value; -1 if none.</summary>
        private static int Row(string pGrid, string pColumn, string pValue)
        {
            DataTable tmpTable = GridOf(pGrid).DataTable;
            // Rows are compared through their text form; the first match wins, so with duplicate
            // names the upper row is returned.
            for (int i = 0; i < tmpTable.Rows.Count; i++)
            {
                if (Convert.ToString(tmpTable.GetValue(pColumn, i)) == pValue) return i;
            }
            return -1;
        }

        private static string Cell(string pGrid, string pColumn, int pRow)
        {
            // Unlike Row and Column, the cell is converted with the invariant culture, so a number
            // such as 2.5 reads with a dot on any machine culture.
            return Convert.ToString(GridOf(pGrid).DataTable.GetValue(pColumn, pRow), System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The values of one grid column from top to bottom.</summary>
        private static List<string> Column(string pGrid, string pColumn)
        {
            DataTable tmpTable = GridOf(pGrid).DataTable;
            return Enumerable.Range(0, tmpTable.Rows.Count).Select(i => Convert.ToString(tmpTable.GetValue(pColumn, i))).ToList();
        }

        private static string Select(string pGrid, string pColumn, string pValue)
        {
            int tmpRow = Row(pGrid, pColumn, pValue);
            // Asserting the row exists first gives a readable failure instead of selecting row -1.
            Assert.True(tmpRow >= 0, pValue + " fehlt in " + pGrid);
            // The client selects by row index, so the value is first turned into its current row.
            return Client.Execute("select " + pGrid + " " + tmpRow);
        }

        private static bool Enabled(string pItem)
        {
            return AddOnFixture.ActiveForm.Items.Item(pItem).Enabled;
        }

        /// <summary>Closes every form the test left open (settings and its dialogs).</summary>
        private static void CloseForms()
        {
            Client.Execute(() =>
            {
                // Counting down keeps the remaining indexes valid while forms close; only the
                // add-on's forms, recognised by their type prefix, are closed.
                for (int i = Client.SBO_Application.Forms.Count - 1; i >= 0; i--)
                {
                    Form tmpForm = Client.SBO_Application.Forms.Item(i);
                    if (tmpForm.TypeEx.StartsWith("BELVOZO.")) tmpForm.Close();
                }
            });
        }

        private static string Setting(string pCode)
        {
            // Read before a test changes a setting and handed back to RestoreSetting in the
            // finally block.
            return AddOnFixture.Value("SELECT `U_Value` FROM `@NCCOMMONSETTINGS` WHERE `Code` = '" + pCode + "'");
        }

        /// <summary>Puts a common setting back to the value it had ("" for none).</summary>
        private static void RestoreSetting(string pCode, string pValue)
        {
            // Delete followed by an optional insert covers both cases: a setting that existed gets
            // its old value back, and one that did not exist stays absent because nothing is
            // inserted for an empty value. The code doubles as Name.
            AddOnFixture.Sql("DELETE FROM `@NCCOMMONSETTINGS` WHERE `Code` = '" + pCode + "'");
            if (pValue != string.Empty)
                AddOnFixture.Sql("INSERT INTO `@NCCOMMONSETTINGS` (`Code`, `Name`, `U_Value`) VALUES ('" + pCode + "', '" + pCode + "', '" + pValue + "')");
        }

        /// <summary>The values a combo box offers.</summary>
        private static List<string> Entries(string pCombo)
        {
            // Reads the combo box's valid values, not their descriptions.
            ValidValues tmpValues = ((ComboBox)AddOnFixture.ActiveForm.Items.Item(pCombo).Specific).ValidValues;
            return Enumerable.Range(0, tmpValues.Count).Select(i => tmpValues.Item(i).Value).ToList();
        }

        /// <summary>
        /// A client language (OLNG) for one test. At the end, the platform languages (NCLANGUAGE)
        /// added meanwhile are removed, and the client language if the test added it.
        /// </summary>
        private sealed class TestLanguage : IDisposable
        {
            /// <summary>
            /// System language code of the OLNG row this object guards.
            /// </summary>
            private readonly int mCode;
            /// <summary>
            /// True only when this object inserted the OLNG row, so Dispose never deletes a
            /// language the database already had.
            /// </summary>
            private readonly bool mAdded;
            /// <summary>
            /// Codes of all NCLANGUAGE rows present at construction; Dispose deletes only rows
            /// added after that.
            /// </summary>
            private readonly List<string> mPlatformLanguages;

            public TestLanguage(int pCode, string pName)
            {
                mCode = pCode;
                mAdded = AddOnFixture.Value("SELECT COUNT(*) FROM `OLNG` WHERE `Code` = " + pCode) == "0";
                // The inserted row takes the first letter of the name as short name and the code
                // as its system language.
                if (mAdded)
                    AddOnFixture.Sql("INSERT INTO `OLNG` (`Code`, `ShortName`, `Name`, `SysLang`, `Locked`) VALUES (" + pCode + ", '" + pName.Substring(0, 1) + "', '" + pName + "', " + pCode + ", 'N')");
                // The name is read back from OLNG, so a language that already existed shows under
                // its stored name, which may differ from pName.
                Name = AddOnFixture.Value("SELECT `Name` FROM `OLNG` WHERE `Code` = " + pCode);
                mPlatformLanguages = AddOnFixture.Sql("SELECT `Code` FROM `@NCLANGUAGE`").Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToString(r[0])).ToList();
            }

            /// <summary>The name the settings show for the language.</summary>
            public string Name { get; private set; }

            public void Dispose()
            {
                // Every NCLANGUAGE row whose code is not in the snapshot is deleted, including
                // rows a test inserted by SQL rather than through the form.
                foreach (System.Data.DataRow tmpRow in AddOnFixture.Sql("SELECT `Code` FROM `@NCLANGUAGE`").Rows)
                {
                    if (!mPlatformLanguages.Contains(Convert.ToString(tmpRow[0])))
                        AddOnFixture.Sql("DELETE FROM `@NCLANGUAGE` WHERE `Code` = '" + Convert.ToString(tmpRow[0]) + "'");
                }
                if (mAdded) AddOnFixture.Sql("DELETE FROM `OLNG` WHERE `Code` = " + mCode);
            }
        }

        /// <summary>The name the settings show for the standard language (German).</summary>
        private static string German
        {
            get
            {
                // Code 9 is looked up as the standard language; when OLNG has no name for it, the
                // settings are expected to show "German".
                string tmpName = AddOnFixture.Value("SELECT `Name` FROM `OLNG` WHERE `Code` = 9");
                return tmpName == string.Empty ? "German" : tmpName;
            }
        }

        #endregion

        #region Reiter

        [Fact]
        public void GeneralTabButtonsStartTheTakeoverTheMergeAndTheMaintenanceGate()
        {
            try
            {
                string tmpOutput = OpenSettings() + X("show");
                Assert.Contains("fldAllgemein Folder: <Allgemein>", tmpOutput);
                // On the general tab both the platform combo and the language combo are locked.
                Assert.False(Enabled("cbxPlattform"));
                Assert.False(Enabled("cbxSprache"));

                X("click btnAllgemeinMigrate");
                Assert.EndsWith("NcMigrationLandingPage", AddOnFixture.ActiveForm.TypeEx);
                // Each button opens its own dialog, which is closed before the next button so that
                // the click lands on the settings form.
                X("close", "click btnAllgemeinGenerateMaster");
                Assert.EndsWith("NcVariantenZusammenfuehrenSchritt1", AddOnFixture.ActiveForm.TypeEx);
                X("close");

                // The item-field initialisation opens only behind the maintenance password.
                X("click btnAllgemeinHauptartikelInitialisierung");
                Assert.EndsWith("NcMigrationPassword", AddOnFixture.ActiveForm.TypeEx);
                // A wrong password prints the error and leaves the password dialog open, so it is
                // closed by hand and the settings must be active again.
                Assert.Contains("Das Passwort für den Wartungsmodus ist falsch!", X("set Item_1 falsch", "click Item_2"));
                X("close");
                Assert.Equal(SettingsType, AddOnFixture.ActiveForm.TypeEx);
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void SalesUnitsAreAddedRenamedMadeDefaultAndDeleted()
        {
            // The current default is kept so that the finally block can restore it, since the test
            // makes its own unit the default.
            string tmpDefault = Setting("DefaultSalesUnitCode");
            try
            {
                OpenSettings();
                X("click fldSalesUnit", "set etxtSalesUnitName ST Karton", "set etxtSalesUnitShortName STK", "click btnSaveSalesUnit");
                // The Kürzel column holds the short name saved with the new unit.
                Assert.Equal("STK", Cell("grdSalesUnit", "Kürzel", Row("grdSalesUnit", "Name", "ST Karton")));

                Select("grdSalesUnit", "Name", "ST Karton");
                // Selecting a row switches the save button to update mode (Aktualisieren), so the
                // next save renames the unit rather than adding one.
                Assert.Equal("Aktualisieren", AddOnFixture.Shown("btnSaveSalesUnit"));
                X("set etxtSalesUnitName ST Kiste", "click btnSaveSalesUnit");
                Select("grdSalesUnit", "Name", "ST Kiste");
                // The default is set, then the form is closed, so the reopen below proves the
                // change was stored and not only shown.
                X("click btnSalesUnitDefault", "close");

                OpenSettings();
                X("click fldSalesUnit");
                int tmpRow = Row("grdSalesUnit", "Name", "ST Kiste");
                Assert.Equal("STK", Cell("grdSalesUnit", "Kürzel", tmpRow));
                Assert.Equal("Y", Cell("grdSalesUnit", "Standard", tmpRow));
                // The unit's code is read from its translation row; the default setting must hold
                // that code, not the title.
                string tmpCode = AddOnFixture.Value("SELECT `U_SalesUnitCode` FROM `@NCSALESUNITTRAN` WHERE `U_Title` = 'ST Kiste'");
                Assert.Equal(tmpCode, Setting("DefaultSalesUnitCode"));

                Select("grdSalesUnit", "Name", "ST Kiste");
                X("click btnDeleteSalesUnit");
                Assert.Equal(-1, Row("grdSalesUnit", "Name", "ST Kiste"));
                // Deleting removes both the unit row and its translation rows.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCSALESUNIT` WHERE `Code` = '" + tmpCode + "'"));
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCSALESUNITTRAN` WHERE `U_SalesUnitCode` = '" + tmpCode + "'"));
            }
            finally
            {
                CloseForms();
                RestoreSetting("DefaultSalesUnitCode", tmpDefault);
            }
        }

        [Fact]
        public void ManufacturersAreAddedRenamedMadeDefaultAndDeleted()
        {
            string tmpDefault = Setting("DefaultManufacturerCode");
            try
            {
                OpenSettings();
                X("click fldHersteller");
                // On the manufacturer tab the language combo is enabled, unlike on the general
                // tab.
                Assert.True(Enabled("cbxSprache"));
                X("set etxtHerstellerName ST Acme", "click btnHerstellerSpeichern");
                // The translation's code is drawn from its own counter.
                int tmpTranslation = Convert.ToInt32(AddOnFixture.Value("SELECT `Code` FROM `@NCMANUFACTURERTRAN` WHERE `U_Title` = 'ST Acme'"));
                // The NCMANUFACTURERTRAN counter holds the next free number, one above the code
                // just used; for example, translation code 17 leaves U_NextNum at 18.
                Assert.Equal((tmpTranslation + 1).ToString(), AddOnFixture.Value("SELECT `U_NextNum` FROM `@NCTABLECODES` WHERE `Code` = 'NCMANUFACTURERTRAN'"));
                Select("grdHersteller", "Name", "ST Acme");
                // Selecting a row fills the name field with its title.
                Assert.Equal("ST Acme", AddOnFixture.Shown("etxtHerstellerName"));
                X("set etxtHerstellerName ST Acme Corp", "click btnHerstellerSpeichern");
                // The rename replaces the title, so no row keeps the old name ST Acme.
                Assert.Equal(-1, Row("grdHersteller", "Name", "ST Acme"));
                Select("grdHersteller", "Name", "ST Acme Corp");
                X("click btnHerstellerStandard", "close");

                OpenSettings();
                X("click fldHersteller");
                Assert.Equal("Y", Cell("grdHersteller", "Standard", Row("grdHersteller", "Name", "ST Acme Corp")));
                string tmpCode = AddOnFixture.Value("SELECT `U_ManufacturerCode` FROM `@NCMANUFACTURERTRAN` WHERE `U_Title` = 'ST Acme Corp'");
                // The default setting holds the manufacturer code read from the translation row,
                // not its title.
                Assert.Equal(tmpCode, Setting("DefaultManufacturerCode"));

                Select("grdHersteller", "Name", "ST Acme Corp");
                X("click btnHerstellerLoeschen");
                Assert.Equal(-1, Row("grdHersteller", "Name", "ST Acme Corp"));
                // The manufacturer row itself is gone after the delete.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCMANUFACTURER` WHERE `Code` = '" + tmpCode + "'"));
            }
            finally
            {
                CloseForms();
                RestoreSetting("DefaultManufacturerCode", tmpDefault);
            }
        }

        [Fact]
        public void ANewPlatformsLanguageSelectionOffersTheStandardPlatformsLanguagesBehindTheLicence()
        {
            // Creating a platform asks the licence, which refuses here; the test begins behind it
            // with the language selection the creation opens next.
            var tmpLanguage = new TestLanguage(3, "English");
            // The name as OLNG stores it, which is what the combos and the grid show.
            string tmpEnglish = tmpLanguage.Name;
            try
            {
                OpenSettings();
                // English is first added to the standard platform, because the selection offers
                // only the standard platform's languages.
                X("click fldSprachen", "set cbxSprachenSprache " + tmpEnglish, "click btnSprachenSpeichern", "close");
                // The view model is created outside the client call so that its selected values
                // can still be checked after the dialog closes.
                var tmpAuswahlVM = new NcSprachauswahlVM();
                Client.Execute(() =>
                {
                    var tmpView = new NcSprachauswahlV(tmpAuswahlVM);
                    // Controls are bound before the form is shown, and both tasks are waited on
                    // inside the client call.
                    tmpView.BindControlsAsync().Wait();
                    tmpView.ShowFormAsync(false).Wait();
                });
                Assert.EndsWith("NcSprachauswahlV", AddOnFixture.ActiveForm.TypeEx);
                // German and then English: exactly the standard platform's languages.
                Assert.Equal(new[] { German, tmpEnglish }, Column("Item_0", "Sprache"));
                // Ticks the Auswahl cell of English, then confirms with Item_1.
                X("cell Item_0 " + Row("Item_0", "Sprache", tmpEnglish) + " Auswahl Y", "click Item_1");

                // Only code 3 is selected; German stays unticked.
                Assert.Equal(new[] { 3 }, tmpAuswahlVM.Werte.Where(w => w.IsSelected).Select(w => w.SysLangCode));
                // ActiveForm may be null once the dialog closes, so an empty string is checked in
                // that case.
                Assert.DoesNotContain("NcSprachauswahlV", AddOnFixture.ActiveForm == null ? "" : AddOnFixture.ActiveForm.TypeEx);
            }
            finally
            {
                CloseForms();
                tmpLanguage.Dispose();
            }
        }

        [Fact]
        public void PropertiesAndTheirValuesAreAddedRenamedReorderedAndDeleted()
        {
            try
            {
                OpenSettings();
                X("click fldEigenschaften", "set etxtEigenschaftenName ST Farbe", "set cbxEigenschaftenTyp Combobox", "click btnEigenschaftSpeichern");
                // The Typ column shows the type chosen when the property was saved.
                Assert.Equal("Combobox", Cell("grdEigenschaften", "Typ", Row("grdEigenschaften", "Name", "ST Farbe")));
                Select("grdEigenschaften", "Name", "ST Farbe");
                X("set etxtEigenschaftenName ST Farbton", "click btnEigenschaftSpeichern");
                Select("grdEigenschaften", "Name", "ST Farbton");
                // Once a property is saved, its type combo is locked, and a Combobox property's
                // values grid is enabled.
                Assert.False(Enabled("cbxEigenschaftenTyp"));
                Assert.True(Enabled("grdEigenschaftsWerte"));

                X("set etxtEigenschaftsWerteName ST Rot", "set etxtEigenschaftsWerteKuerzel R", "click btnEigenschaftsWertSpeichern",
                  "set etxtEigenschaftsWerteName ST Blau", "set etxtEigenschaftsWerteKuerzel B", "click btnEigenschaftsWertSpeichern",
                  "set etxtEigenschaftsWerteName ST Gelb", "set etxtEigenschaftsWerteKuerzel G", "click btnEigenschaftsWertSpeichern");
                // New values are appended in the order they were saved.
                Assert.Equal(new[] { "ST Rot", "ST Blau", "ST Gelb" }, Column("grdEigenschaftsWerte", "Name"));

                Select("grdEigenschaftsWerte", "Name", "ST Gelb");
                X("set etxtEigenschaftsWerteName ST Gruen", "set etxtEigenschaftsWerteKuerzel GR", "click btnEigenschaftsWertSpeichern");
                Select("grdEigenschaftsWerte", "Name", "ST Gruen");
                // Renaming Gelb to Gruen keeps its third place; each Veringern click moves it up
                // one row: [Rot, Blau, Gruen] becomes [Rot, Gruen, Blau], then [Gruen, Rot, Blau].
                X("click btnEigenschaftsWertReihenfolgeVeringern");
                Assert.Equal(new[] { "ST Rot", "ST Gruen", "ST Blau" }, Column("grdEigenschaftsWerte", "Name"));
                X("click btnEigenschaftsWertReihenfolgeVeringern");
                Assert.Equal(new[] { "ST Gruen", "ST Rot", "ST Blau" }, Column("grdEigenschaftsWerte", "Name"));
                // At the top row the move-up button is disabled.
                Assert.False(Enabled("btnEigenschaftsWertReihenfolgeVeringern"));
                X("close");

                OpenSettings();
                X("click fldEigenschaften");
                Select("grdEigenschaften", "Name", "ST Farbton");
                Assert.Equal(new[] { "ST Gruen", "ST Rot", "ST Blau" }, Column("grdEigenschaftsWerte", "Name"));
                // The short name GR in the first row shows that the rename also replaced the short
                // name.
                Assert.Equal("GR", Cell("grdEigenschaftsWerte", "Kuerzel", 0));
                foreach (string tmpWert in new[] { "ST Gruen", "ST Rot", "ST Blau" })
                {
                    Select("grdEigenschaftsWerte", "Name", tmpWert);
                    X("click btnEigenschaftsWertLoeschen");
                }
                // All values are deleted one by one before the property, because a property that
                // still has a value is refused (see
                // DeletingIsRefusedWhileItemsOrSubEntriesUseTheEntry).
                Assert.Empty(Column("grdEigenschaftsWerte", "Name"));
                X("click btnEigenschaftLoeschen");
                Assert.Equal(-1, Row("grdEigenschaften", "Name", "ST Farbton"));
                // The LIKE covers both names the property had.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCPROPERTYTRAN` WHERE `U_Title` LIKE 'ST Farb%'"));
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void LanguagesAreAddedToTheStandardPlatformAndRemoved()
        {
            var tmpLanguage = new TestLanguage(3, "English");
            string tmpEnglish = tmpLanguage.Name;
            try
            {
                OpenSettings();
                X("click fldSprachen");
                // On the languages tab the platform combo is enabled and the language combo is
                // locked.
                Assert.True(Enabled("cbxPlattform"));
                Assert.False(Enabled("cbxSprache"));
                // The test expects the standard platform to start with German only.
                Assert.Equal(new[] { German }, Column("grdSprachen", "Sprache"));
                X("set cbxSprachenSprache " + tmpEnglish, "click btnSprachenSpeichern");
                Assert.Equal(new[] { German, tmpEnglish }, Column("grdSprachen", "Sprache"));
                // The added language also becomes an entry of the language combo.
                Assert.Equal(new[] { German, tmpEnglish }, Entries("cbxSprache"));
                X("close");

                OpenSettings();
                X("click fldSprachen");
                Select("grdSprachen", "Sprache", tmpEnglish);
                // Selecting an existing language switches the save button to update; after the
                // delete it shows Hinzufügen again.
                Assert.Equal("Aktualisieren", AddOnFixture.Shown("btnSprachenSpeichern"));
                X("click btnSprachenLoeschen");
                Assert.Equal(new[] { German }, Column("grdSprachen", "Sprache"));
                Assert.Equal("Hinzufügen", AddOnFixture.Shown("btnSprachenSpeichern"));
                // The platform-language row for system language 3 is removed from the database,
                // not just from the grid.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCLANGUAGE` WHERE `U_SysLangCode` = 3"));
            }
            finally
            {
                CloseForms();
                tmpLanguage.Dispose();
            }
        }

        [Fact]
        public void CategoriesAreAddedAsATreeRenamedAndDeleted()
        {
            try
            {
                OpenSettings();
                X("click fldKategorien", "click btnKategorienNeuGleicheEbene");
                // A new category starts with the placeholder name -NEU-.
                Assert.Equal("-NEU-", AddOnFixture.Shown("etxtKategorienName"));
                X("set etxtKategorienName ST Schuhe", "set etxtKategorienBeschreibung Alles für die Füße", "click btnKategorienSpeichern",
                  "click btnKategorienNeuUntergeordneteEbene", "set etxtKategorienName ST Sneaker", "click btnKategorienSpeichern");
                // A subcategory is shown indented with a ">  " prefix below its parent, so its row
                // index is higher.
                Assert.True(Row("grdKategorien", "Kategorie", ">  ST Sneaker") > Row("grdKategorien", "Kategorie", "ST Schuhe"));
                X("close");

                // Reopened, the tree shows the roots; selecting one unfolds its subcategories.
                OpenSettings();
                X("click fldKategorien");
                Assert.Equal(-1, Row("grdKategorien", "Kategorie", ">  ST Sneaker"));
                Select("grdKategorien", "Kategorie", "ST Schuhe");
                // Selecting a root also fills the description field with the text saved for it.
                Assert.Equal("Alles für die Füße", AddOnFixture.Shown("etxtKategorienBeschreibung"));
                Assert.True(Row("grdKategorien", "Kategorie", ">  ST Sneaker") >= 0);

                // A category that still has subcategories is refused with a printed message, and
                // nothing is removed.
                Assert.Contains("besitzt noch Unterkategorien", X("click btnKategorienLoeschen"));
                Select("grdKategorien", "Kategorie", ">  ST Sneaker");
                X("set etxtKategorienName ST Turnschuhe", "click btnKategorienSpeichern");
                // The renamed child keeps its indent prefix.
                Assert.True(Row("grdKategorien", "Kategorie", ">  ST Turnschuhe") >= 0);
                X("click btnKategorienLoeschen");
                // After the child is deleted, the name field shows its parent, and the next delete
                // removes the parent, which now has no children.
                Assert.Equal("ST Schuhe", AddOnFixture.Shown("etxtKategorienName"));
                X("click btnKategorienLoeschen");
                Assert.Equal(-1, Row("grdKategorien", "Kategorie", "ST Schuhe"));
                // No translation of either test category remains.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCCATEGORYTRAN` WHERE `U_Title` LIKE 'ST %'"));
            }
            finally
            {
                CloseForms();
            }
        }

        [Fact]
        public void UnitsOfMeasurementAndTheirFactorsAreAddedAndDeleted()
        {
            try
            {
                OpenSettings();
                X("click fldUnitOfMeasurement");
                // Save starts disabled while the name fields are empty.
                Assert.False(Enabled("btnSaveUnitOfMeasurement"));
                X("set etxtUnitOfMeasurementName ST Kilogramm", "set etxtUnitOfMeasurementShortName skg", "click btnSaveUnitOfMeasurement");
                // The saved names are cleared, so a second click adds no second unit.
                X("click btnSaveUnitOfMeasurement");
                // Exactly one unit was stored despite the two clicks.
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCUNITOFMEASURETRAN` WHERE `U_Title` = 'ST Kilogramm'"));
                Select("grdUnitsOfMeasurement", "Name", "ST Kilogramm");
                // The first factor is saved for the selected unit; New starts a second factor
                // instead of updating the first.
                X("set etxtUnitOfMeasurementFactor 2.5", "click btnSaveUnitOfMeasurementValue",
                  "click btnNewUnitOfMeasurementValue", "set etxtUnitOfMeasurementFactor 10", "click btnSaveUnitOfMeasurementValue");
                // Bezeichnung joins the factor and the short name, so 2.5 and skg give "2.5 skg".
                Assert.Equal(new[] { "2.5 skg", "10 skg" }, Column("grdUnitOfMeasurementValues", "Bezeichnung"));
                X("close");

                OpenSettings();
                X("click fldUnitOfMeasurement");
                Select("grdUnitsOfMeasurement", "Name", "ST Kilogramm");
                Assert.Equal("skg", AddOnFixture.Shown("etxtUnitOfMeasurementShortName"));
                Select("grdUnitOfMeasurementValues", "Bezeichnung", "2.5 skg");
                // The confirmation that the remove raises is answered with button 1; the answer is
                // given before the click.
                X("answer 1", "click btnRemoveUnitOfMeasurementValue");
                Assert.Equal(new[] { "10 skg" }, Column("grdUnitOfMeasurementValues", "Bezeichnung"));
                // With the removed value no longer selected, the remove-value button is disabled
                // again.
                Assert.False(Enabled("btnRemoveUnitOfMeasurementValue"));

                X("answer 1", "click btnRemoveUnitOfMeasurement");
                Assert.Equal(-1, Row("grdUnitsOfMeasurement", "Name", "ST Kilogramm"));
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCUNITOFMEASURETRAN` WHERE `U_Title` = 'ST Kilogramm'"));
                // No factor rows are left without a unit: any value whose unit is gone would
                // appear in the left join with a null unit code.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCUNITOFMEASUREVAL` v LEFT JOIN `@NCUNITOFMEASUREMENT` u ON u.`Code` = v.`U_UnitOfMeasureCode` WHERE u.`Code` IS NULL"));
            }
            finally
            {
                CloseForms();
            }
        }

        #endregion

        #region Umwandlung und Feldinitialisierung

        [Fact]
        public void ATextPropertyIsConvertedIntoAChoicePropertyWithTheItemsTexts()
        {
            try
            {
                // Two items, each on platform 1, receive text values for the new property: the
                // first in languages 9 and 3, the second only in 9.
                AddOnFixture.Sql("INSERT INTO `@NCITEM` (`Code`, `Name`) VALUES ('ST-KONV1', 'ST-KONV1'), ('ST-KONV2', 'ST-KONV2')");
                AddOnFixture.Sql("INSERT INTO `@NCITEMPLATFORM` (`Code`, `Name`, `U_ItemCode`, `U_PlatformCode`) VALUES ('ST-KP1', 'ST-KP1', 'ST-KONV1', '1'), ('ST-KP2', 'ST-KP2', 'ST-KONV2', '1')");
                OpenSettings();
                X("click fldEigenschaften", "set etxtEigenschaftenName ST Material", "click btnEigenschaftSpeichern");
                string tmpCode = AddOnFixture.Value("SELECT `U_PropertyCode` FROM `@NCPROPERTYTRAN` WHERE `U_Title` = 'ST Material'");
                // A property saved without choosing a type is stored with value type S.
                Assert.Equal("S", AddOnFixture.Value("SELECT `U_ValueType` FROM `@NCPROPERTY` WHERE `Code` = '" + tmpCode + "'"));
                AddOnFixture.Sql("INSERT INTO `@NCITEMPROPERTY` (`Code`, `Name`, `U_ItemPlatformCode`, `U_PropertyCode`) VALUES ('ST-KE1', 'ST-KE1', 'ST-KP1', '" + tmpCode + "'), ('ST-KE2', 'ST-KE2', 'ST-KP2', '" + tmpCode + "')");
                AddOnFixture.Sql("INSERT INTO `@NCITEMPROPERTYVALUE` (`Code`, `Name`, `U_ItemPropertyCode`, `U_SysLangCode`, `U_TextValue`) VALUES ('ST-KW1', 'ST-KW1', 'ST-KE1', 9, 'Holz'), ('ST-KW2', 'ST-KW2', 'ST-KE1', 3, 'Wood'), ('ST-KW3', 'ST-KW3', 'ST-KE2', 9, 'Holz')");

                Select("grdEigenschaften", "Name", "ST Material");
                X("click btnAttributeTypeWechseln");
                Assert.EndsWith("NcEigenschaftenTypUmwandeln", AddOnFixture.ActiveForm.TypeEx);
                // The convert button Item_8 stays locked until a target type is chosen.
                Assert.False(Enabled("Item_8"));
                Assert.Contains("Umwandlung erfolgreich!", X("set Item_16 Combobox", "click Item_8"));
                Assert.Equal(SettingsType, AddOnFixture.ActiveForm.TypeEx);

                // Both items share one new value "Holz" with the texts of each language.
                Assert.Equal("C", AddOnFixture.Value("SELECT `U_ValueType` FROM `@NCPROPERTY` WHERE `Code` = '" + tmpCode + "'"));
                // The three item texts become a single property value, because both items carry
                // the same German text Holz.
                string tmpWert = AddOnFixture.Value("SELECT `Code` FROM `@NCPROPERTYVALUE` WHERE `U_PropertyCode` = '" + tmpCode + "'");
                // The value's translations come from the item texts, Wood for language 3 and Holz
                // for language 9.
                Assert.Equal("3:Wood,9:Holz", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(`U_SysLangCode`, ':', `U_Title`) ORDER BY `U_SysLangCode`) FROM `@NCPROPERTYVALUETRAN` WHERE `U_PropertyValueCode` = '" + tmpWert + "'"));
                Assert.Equal(tmpWert + "," + tmpWert, AddOnFixture.Value("SELECT GROUP_CONCAT(`U_PropertyValueCode`) FROM `@NCITEMPROPERTY` WHERE `Code` IN ('ST-KE1', 'ST-KE2')"));
                // The items' old text values are removed once they point to the shared value.
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCITEMPROPERTYVALUE` WHERE `U_ItemPropertyCode` IN ('ST-KE1', 'ST-KE2')"));
                X("close");

                OpenSettings();
                X("click fldEigenschaften");
                Select("grdEigenschaften", "Name", "ST Material");
                Assert.Equal("Combobox", AddOnFixture.Shown("cbxEigenschaftenTyp"));
                Assert.Equal(new[] { "Holz" }, Column("grdEigenschaftsWerte", "Name"));
                // For a property that is already Combobox, the convert button is disabled.
                Assert.False(Enabled("btnAttributeTypeWechseln"));
            }
            finally
            {
                CloseForms();
                // The code is looked up again because the try block may have failed before it was
                // read; the deletes run from the value translations down to the seeded items.
                string tmpCode = AddOnFixture.Value("SELECT `U_PropertyCode` FROM `@NCPROPERTYTRAN` WHERE `U_Title` = 'ST Material'");
                AddOnFixture.Sql("DELETE FROM `@NCPROPERTYVALUETRAN` WHERE `U_PropertyValueCode` IN (SELECT `Code` FROM `@NCPROPERTYVALUE` WHERE `U_PropertyCode` = '" + tmpCode + "')");
                AddOnFixture.Sql("DELETE FROM `@NCPROPERTYVALUE` WHERE `U_PropertyCode` = '" + tmpCode + "'");
                AddOnFixture.Sql("DELETE FROM `@NCPROPERTY` WHERE `Code` = '" + tmpCode + "'");
                AddOnFixture.Sql("DELETE FROM `@NCPROPERTYTRAN` WHERE `U_PropertyCode` = '" + tmpCode + "'");
                AddOnFixture.Sql("DELETE FROM `@NCITEMPROPERTYVALUE` WHERE `U_ItemPropertyCode` IN ('ST-KE1', 'ST-KE2')");
                AddOnFixture.Sql("DELETE FROM `@NCITEMPROPERTY` WHERE `Code` IN ('ST-KE1', 'ST-KE2')");
                AddOnFixture.Sql("DELETE FROM `@NCITEMPLATFORM` WHERE `Code` IN ('ST-KP1', 'ST-KP2')");
                AddOnFixture.Sql("DELETE FROM `@NCITEM` WHERE `Code` IN ('ST-KONV1', 'ST-KONV2')");
            }
        }

        /// <summary>
        /// The dialog the general tab opens for variants once the maintenance password is accepted.
        /// </summary>
        private static void OpenVariantInitialisation()
        {
            Client.Execute(() =>
            {
                // The Slave type selects the variant settings; the data is loaded before the view
                // is created and shown.
                var tmpVM = new NcInitializeSBOFieldsVM(new NcBusinessOneInterfaceItemModel(), NeInitType.Slave);
                tmpVM.LoadData();
                FwEnv.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false).Wait();
            });
            Assert.Equal("Varianten initialisieren", AddOnFixture.ActiveForm.Title);
        }

        [Fact]
        public void TheItemFieldInitialisationIsSavedKeptAndAppliedToANewVariant()
        {
            string tmpSeries = Setting("SlaveItemNumberingSeries");
            // Adds the user field U_Farbe to the item table if it is missing, and registers it in
            // the field definitions for both item tables, so the dialog can list "Farbe
            // (U_Farbe)".
            AddOnFixture.Sql("ALTER TABLE `OITM` ADD COLUMN IF NOT EXISTS `U_Farbe` VARCHAR(30)");
            AddOnFixture.Sql("INSERT IGNORE INTO `CUFD` (`TableID`, `FieldID`, `AliasID`, `Descr`, `TypeID`, `EditType`, `SizeID`, `EditSize`, `NotNull`) VALUES ('OITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N'), ('AITM', 0, 'Farbe', 'Farbe', 'A', ' ', 30, 30, 'N')");
            AddOnFixture.AddItem("ST-MASTER", "ST Master");
            // The master gets weight 4.25 and colour Blau; the trace below shows which of these
            // reach the variant.
            AddOnFixture.Sql("UPDATE `OITM` SET `BWeight1` = 4.25, `U_Farbe` = 'Blau' WHERE `ItemCode` = 'ST-MASTER'");
            try
            {
                OpenVariantInitialisation();
                X("click Item_3");
                int tmpFarbe = Row("Item_0", "Feld", "Farbe (U_Farbe)");
                // The colour field gets the fixed value Rot; in grid Item_4, row 0 is set to copy
                // from the master, row 1 gets 2.5 and row 2 the remark.
                X("cell Item_0 " + tmpFarbe + " Aktiv Y", "select Item_0 " + tmpFarbe + " Wert", "set Item_1 Rot", "click Item_2",
                  "click Item_2",
                  "cell Item_4 0 Aktiv Y", "cell Item_4 0 \"Aus Master übernehmen\" Y",
                  "cell Item_4 1 Aktiv Y", "select Item_4 1 Wert", "set Item_1 2.5", "click Item_2",
                  "cell Item_4 2 Aktiv Y", "select Item_4 2 Wert", "set Item_1 ST Bemerkung", "click Item_2");
                // Cell reads with the invariant culture, so the value reads 2.5 whatever the
                // culture is.
                Assert.Equal("2.5", Cell("Item_4", "Wert", 1));
                X("click Item_5");

                // Reopened, the settings are shown; a second OK keeps them.
                OpenVariantInitialisation();
                X("click Item_2");
                Assert.Equal(new[] { "Y", "Y", "Y" }, Column("Item_4", "Aktiv"));
                Assert.Equal("ST Bemerkung", Cell("Item_4", "Wert", 2));
                X("click Item_5");
                // One stored row per property, ordered byte-wise, showing the value where one is
                // set and otherwise the copy flag: BWeight1 is copied (Y), the others carry fixed
                // values.
                Assert.Equal("BWeight1:Y,SWeight1:2.5,U_Farbe:Rot,UserText:ST Bemerkung", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(`U_Property`, ':', IFNULL(NULLIF(`U_Value`, ''), `U_Copy`)) ORDER BY BINARY `U_Property`) FROM `@NCSBOITEMINITCONFIG` WHERE `U_InitType` = 'Slave'"));

                // What the variants code does for a new variant of the master.
                string tmpErgebnis = null;
                Client.Execute(() =>
                {
                    var tmpCompany = (SAPbobsCOM.ICompany)FwEnv.CompanyErstellen();
                    var tmpMaster = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    tmpMaster.GetByKey("ST-MASTER");
                    var tmpVariante = (SAPbobsCOM.Items)tmpCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.oItems);
                    // A fresh item object for the variant is filled from the master with the saved
                    // Slave settings, as a new variant would be.
                    NcInitializeSBOFieldsVM.InitializeSBOFields(new NcBusinessOneInterfaceItemModel(), NeInitType.Slave, ref tmpVariante, tmpMaster);
                    tmpErgebnis = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}|{1}|{2}|{3}", tmpVariante.PurchaseUnitWeight, tmpVariante.SalesUnitWeight, tmpVariante.User_Text, tmpVariante.UserFields.Fields.Item("U_Farbe").Value);
                });
                // PurchaseUnitWeight 4.25 is copied from the master's BWeight1, SalesUnitWeight
                // 2.5 and the remark are fixed values, and U_Farbe is Rot, not the master's Blau.
                Assert.Equal("4.25|2.5|ST Bemerkung|Rot", tmpErgebnis);
            }
            finally
            {
                CloseForms();
                AddOnFixture.Sql("DELETE FROM `@NCSBOITEMINITCONFIG` WHERE `U_InitType` = 'Slave'");
                RestoreSetting("SlaveItemNumberingSeries", tmpSeries);
                AddOnFixture.Sql("DELETE FROM `OITM` WHERE `ItemCode` = 'ST-MASTER'");
            }
        }

        #endregion

        #region Regeln

        [Fact]
        public void WithoutLicenceNoPlatformIsCreatedOrDeletedAndTheStandardPlatformNever()
        {
            try
            {
                // Platform 801 of type 0 is seeded so that deleting an existing platform can be
                // tried.
                AddOnFixture.Sql("INSERT INTO `@NCPLATFORM` (`Code`, `Name`, `U_Type`) VALUES ('801', 'ST Alt', 0)");
                OpenSettings();
                X("click fldPlattfomen", "set etxtPlattformName ST Neu");
                // Saving a new platform first contacts the licence server; the failure prints a
                // message, creates nothing and leaves the settings open.
                Assert.Contains("Keine Verbindung zum Lizenzserver möglich", X("click btnPlattformSpeichern"));
                Assert.Equal("0", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCPLATFORM` WHERE `Name` = 'ST Neu'"));
                Assert.Equal(SettingsType, AddOnFixture.ActiveForm.TypeEx);

                Select("grdPlattformen", "Name", "ST Alt");
                Assert.Contains("Plattform kann nicht gelöscht werden.", X("click btnPlattformLoeschen"));
                // The refused delete leaves platform 801 in place.
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCPLATFORM` WHERE `Code` = '801'"));

                Select("grdPlattformen", "Name", "- Standard -");
                // The standard platform has its own refusal message.
                Assert.Contains("Die Standardplattform kann nicht gelöscht werden!", X("click btnPlattformLoeschen"));
            }
            finally
            {
                CloseForms();
                AddOnFixture.Sql("DELETE FROM `@NCPLATFORM` WHERE `Code` = '801'");
            }
        }

        [Fact]
        public void DeletingIsRefusedWhileItemsOrSubEntriesUseTheEntry()
        {
            try
            {
                // Every seeded entry is used by item STU-USE on platform 1: the manufacturer and
                // sales unit directly, value W1 and text property E2 through item properties, and
                // category K1 through an item category. The shared STU- prefix lets the finally
                // block clear each table with one LIKE.
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURER` (`Code`, `Name`) VALUES ('STU-H', 'STU-H')");
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURERTRAN` (`Code`, `Name`, `U_ManufacturerCode`, `U_SysLangCode`, `U_Title`) VALUES ('STU-H', 'STU-H', 'STU-H', 9, 'ST Hersteller benutzt')");
                AddOnFixture.Sql("INSERT INTO `@NCSALESUNIT` (`Code`, `Name`) VALUES ('STU-V', 'STU-V')");
                AddOnFixture.Sql("INSERT INTO `@NCSALESUNITTRAN` (`Code`, `Name`, `U_SalesUnitCode`, `U_SysLangCode`, `U_Title`, `U_ShortName`) VALUES ('STU-V', 'STU-V', 'STU-V', 9, 'ST Einheit benutzt', 'STB')");
                AddOnFixture.Sql("INSERT INTO `@NCPROPERTY` (`Code`, `Name`, `U_ValueType`) VALUES ('STU-E1', 'STU-E1', 'C'), ('STU-E2', 'STU-E2', 'S')");
                AddOnFixture.Sql("INSERT INTO `@NCPROPERTYTRAN` (`Code`, `Name`, `U_PropertyCode`, `U_SysLangCode`, `U_Title`) VALUES ('STU-E1', 'STU-E1', 'STU-E1', 9, 'ST Groesse'), ('STU-E2', 'STU-E2', 'STU-E2', 9, 'ST Text benutzt')");
                AddOnFixture.Sql("INSERT INTO `@NCPROPERTYVALUE` (`Code`, `Name`, `U_PropertyCode`, `U_Order`) VALUES ('STU-W1', 'STU-W1', 'STU-E1', 1)");
                AddOnFixture.Sql("INSERT INTO `@NCPROPERTYVALUETRAN` (`Code`, `Name`, `U_PropertyValueCode`, `U_SysLangCode`, `U_Title`, `U_ValueShortName`) VALUES ('STU-W1', 'STU-W1', 'STU-W1', 9, 'ST XL', 'XL')");
                AddOnFixture.Sql("INSERT INTO `@NCCATEGORY` (`Code`, `Name`, `U_PlatformCode`) VALUES ('STU-K1', 'STU-K1', '1')");
                AddOnFixture.Sql("INSERT INTO `@NCCATEGORYTRAN` (`Code`, `Name`, `U_CategoryCode`, `U_SysLangCode`, `U_Title`) VALUES ('STU-K1', 'STU-K1', 'STU-K1', 9, 'ST Kategorie benutzt')");
                AddOnFixture.Sql("INSERT INTO `@NCITEM` (`Code`, `Name`, `U_ManufacturerCode`, `U_SalesUnitCode`) VALUES ('STU-USE', 'STU-USE', 'STU-H', 'STU-V')");
                AddOnFixture.Sql("INSERT INTO `@NCITEMPLATFORM` (`Code`, `Name`, `U_ItemCode`, `U_PlatformCode`) VALUES ('STU-UP', 'STU-UP', 'STU-USE', '1')");
                AddOnFixture.Sql("INSERT INTO `@NCITEMPROPERTY` (`Code`, `Name`, `U_ItemPlatformCode`, `U_PropertyCode`, `U_PropertyValueCode`) VALUES ('STU-UE1', 'STU-UE1', 'STU-UP', 'STU-E1', 'STU-W1'), ('STU-UE2', 'STU-UE2', 'STU-UP', 'STU-E2', '')");
                AddOnFixture.Sql("INSERT INTO `@NCITEMCATEGORY` (`Code`, `Name`, `U_ItemPlatformCode`, `U_CategoryCode`) VALUES ('STU-UK', 'STU-UK', 'STU-UP', 'STU-K1')");

                OpenSettings();
                X("click fldHersteller");
                Select("grdHersteller", "Name", "ST Hersteller benutzt");
                // Each refusal names the number of items that still use the entry.
                Assert.Contains("Der Hersteller wird noch 1-mal in Artikeln verwendet", X("click btnHerstellerLoeschen"));

                X("click fldSalesUnit");
                Select("grdSalesUnit", "Name", "ST Einheit benutzt");
                Assert.Contains("Die Verkaufseinheit wird noch 1-mal in Artikeln verwendet", X("click btnDeleteSalesUnit"));

                X("click fldEigenschaften");
                Select("grdEigenschaften", "Name", "ST Groesse");
                Select("grdEigenschaftsWerte", "Name", "ST XL");
                Assert.Contains("Der Eigenschaftswert wird noch 1-mal in Artikeln verwendet", X("click btnEigenschaftsWertLoeschen"));
                // Property E1 is refused because it still has value W1.
                Assert.Contains("Es ist noch mindestens ein Eigenschaftswert vorhanden", X("click btnEigenschaftLoeschen"));
                Select("grdEigenschaften", "Name", "ST Text benutzt");
                string tmpMeldung = X("click btnEigenschaftLoeschen");
                Assert.Contains("Die Eigenschaft wird noch 1-mal in Artikeln verwendet", tmpMeldung);
                // The refusal for the text property also names the item code that uses it.
                Assert.Contains("STU-USE", tmpMeldung);

                X("click fldKategorien");
                Select("grdKategorien", "Kategorie", "ST Kategorie benutzt");
                Assert.Contains("Die Kategorie wird noch 1-mal in Artikeln verwendet", X("click btnKategorienLoeschen"));

                // After all the refusals, every seeded entry is still in the database.
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCMANUFACTURER` WHERE `Code` = 'STU-H'"));
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCSALESUNIT` WHERE `Code` = 'STU-V'"));
                Assert.Equal("2", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCPROPERTY` WHERE `Code` IN ('STU-E1', 'STU-E2')"));
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCPROPERTYVALUE` WHERE `Code` = 'STU-W1'"));
                Assert.Equal("1", AddOnFixture.Value("SELECT COUNT(*) FROM `@NCCATEGORY` WHERE `Code` = 'STU-K1'"));
            }
            finally
            {
                CloseForms();
                foreach (string tmpTabelle in new[] { "NCMANUFACTURER", "NCMANUFACTURERTRAN", "NCSALESUNIT", "NCSALESUNITTRAN", "NCPROPERTY", "NCPROPERTYTRAN", "NCPROPERTYVALUE", "NCPROPERTYVALUETRAN", "NCCATEGORY", "NCCATEGORYTRAN", "NCITEM", "NCITEMPLATFORM", "NCITEMPROPERTY", "NCITEMCATEGORY" })
                {
                    AddOnFixture.Sql("DELETE FROM `@" + tmpTabelle + "` WHERE `Code` LIKE 'STU-%'");
                }
            }
        }

        [Fact]
        public void TheDefaultButtonSetsReplacesAndClearsTheDefaultManufacturer()
        {
            string tmpDefault = Setting("DefaultManufacturerCode");
            try
            {
                // Clearing the default first lets the three clicks below start from an empty
                // setting.
                RestoreSetting("DefaultManufacturerCode", string.Empty);
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURER` (`Code`, `Name`) VALUES ('ST-HA', 'ST-HA'), ('ST-HB', 'ST-HB')");
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURERTRAN` (`Code`, `Name`, `U_ManufacturerCode`, `U_SysLangCode`, `U_Title`) VALUES ('ST-HA', 'ST-HA', 'ST-HA', 9, 'ST Hersteller A'), ('ST-HB', 'ST-HB', 'ST-HB', 9, 'ST Hersteller B')");
                OpenSettings();
                X("click fldHersteller");
                // With no row selected, the default button is disabled.
                Assert.False(Enabled("btnHerstellerStandard"));

                Select("grdHersteller", "Name", "ST Hersteller A");
                X("click btnHerstellerStandard");
                Assert.Equal("ST-HA", Setting("DefaultManufacturerCode"));

                Select("grdHersteller", "Name", "ST Hersteller B");
                X("click btnHerstellerStandard");
                Assert.Equal("ST-HB", Setting("DefaultManufacturerCode"));
                // Making B the default replaces A, so only one row is marked Y.
                Assert.Equal("N", Cell("grdHersteller", "Standard", Row("grdHersteller", "Name", "ST Hersteller A")));
                Assert.Equal("Y", Cell("grdHersteller", "Standard", Row("grdHersteller", "Name", "ST Hersteller B")));

                Select("grdHersteller", "Name", "ST Hersteller B");
                // Clicking default on the current default clears it: the setting becomes empty and
                // no row is marked Y.
                X("click btnHerstellerStandard");
                Assert.Equal(string.Empty, Setting("DefaultManufacturerCode"));
                Assert.Equal("N", Cell("grdHersteller", "Standard", Row("grdHersteller", "Name", "ST Hersteller B")));
            }
            finally
            {
                CloseForms();
                AddOnFixture.Sql("DELETE FROM `@NCMANUFACTURER` WHERE `Code` IN ('ST-HA', 'ST-HB')");
                AddOnFixture.Sql("DELETE FROM `@NCMANUFACTURERTRAN` WHERE `Code` IN ('ST-HA', 'ST-HB')");
                RestoreSetting("DefaultManufacturerCode", tmpDefault);
            }
        }

        [Fact]
        public void InAnotherLanguageEntriesAreOnlyTranslatedAndTheTranslationDeleted()
        {
            var tmpLanguage = new TestLanguage(3, "English");
            string tmpEnglish = tmpLanguage.Name;
            try
            {
                // English is made a language of platform 1 so that the language combo offers it.
                AddOnFixture.Sql("INSERT INTO `@NCLANGUAGE` (`Code`, `Name`, `U_PlatformCode`, `U_SysLangCode`) VALUES ('ST-L3', 'ST-L3', '1', 3)");
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURER` (`Code`, `Name`) VALUES ('ST-HT', 'ST-HT')");
                AddOnFixture.Sql("INSERT INTO `@NCMANUFACTURERTRAN` (`Code`, `Name`, `U_ManufacturerCode`, `U_SysLangCode`, `U_Title`) VALUES ('ST-HT', 'ST-HT', 'ST-HT', 9, 'ST Werkzeug')");
                OpenSettings();
                X("click fldHersteller", "set cbxSprache " + tmpEnglish);
                // In a language other than German, new entries cannot be created, and save stays
                // locked until an existing entry is selected.
                Assert.False(Enabled("btnHerstellerNeu"));
                Assert.False(Enabled("btnHerstellerSpeichern"));

                Select("grdHersteller", "Name", "ST Werkzeug");
                Assert.True(Enabled("btnHerstellerSpeichern"));
                X("set etxtHerstellerName ST Tools", "click btnHerstellerSpeichern");
                // The translation goes into its own column; the German title stays in Name.
                Assert.Equal("ST Tools", Cell("grdHersteller", "Name (Übersetzung)", Row("grdHersteller", "Name", "ST Werkzeug")));
                // A second translation row is stored for language 3 beside the German one.
                Assert.Equal("3:ST Tools,9:ST Werkzeug", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(`U_SysLangCode`, ':', `U_Title`) ORDER BY `U_SysLangCode`) FROM `@NCMANUFACTURERTRAN` WHERE `U_ManufacturerCode` = 'ST-HT'"));

                Select("grdHersteller", "Name", "ST Werkzeug");
                // Deleting in a translation language removes only that translation; the entry and
                // its German title remain.
                X("click btnHerstellerLoeschen");
                Assert.Equal(string.Empty, Cell("grdHersteller", "Name (Übersetzung)", Row("grdHersteller", "Name", "ST Werkzeug")));
                Assert.Equal("9:ST Werkzeug", AddOnFixture.Value("SELECT GROUP_CONCAT(CONCAT(`U_SysLangCode`, ':', `U_Title`)) FROM `@NCMANUFACTURERTRAN` WHERE `U_ManufacturerCode` = 'ST-HT'"));

                X("set cbxSprache " + German);
                // Back in German, creating new entries is enabled again.
                Assert.True(Enabled("btnHerstellerNeu"));
            }
            finally
            {
                CloseForms();
                AddOnFixture.Sql("DELETE FROM `@NCMANUFACTURER` WHERE `Code` = 'ST-HT'");
                AddOnFixture.Sql("DELETE FROM `@NCMANUFACTURERTRAN` WHERE `U_ManufacturerCode` = 'ST-HT'");
                tmpLanguage.Dispose();
            }
        }

        [Fact]
        public void AnotherPlatformTakesOnlyLanguagesOfTheStandardPlatformAndEachOnce()
        {
            var tmpEnglishLanguage = new TestLanguage(3, "English");
            var tmpFrenchLanguage = new TestLanguage(22, "French");
            string tmpEnglish = tmpEnglishLanguage.Name;
            string tmpFrench = tmpFrenchLanguage.Name;
            try
            {
                AddOnFixture.Sql("INSERT INTO `@NCPLATFORM` (`Code`, `Name`, `U_Type`) VALUES ('802', 'ST Shop', 1)");
                // English belongs to the standard platform 1, French exists in OLNG but in no
                // platform, and platform 802 starts with German.
                AddOnFixture.Sql("INSERT INTO `@NCLANGUAGE` (`Code`, `Name`, `U_PlatformCode`, `U_SysLangCode`) VALUES ('ST-L1', 'ST-L1', '1', 3), ('ST-L2', 'ST-L2', '802', 9)");
                OpenSettings();
                X("click fldSprachen", "set cbxPlattform ST Shop");
                Assert.Equal(new[] { German }, Column("grdSprachen", "Sprache"));

                // French is refused because the standard platform lacks it, and German because
                // platform 802 already has it.
                Assert.Contains("Bitte diese Sprache zuerst in der Standardplattform hinzufügen!", X("set cbxSprachenSprache " + tmpFrench, "click btnSprachenSpeichern"));
                Assert.Contains("existiert bereits", X("set cbxSprachenSprache " + German, "click btnSprachenSpeichern"));
                X("set cbxSprachenSprache " + tmpEnglish, "click btnSprachenSpeichern");
                // The grid order is not checked, so both sides are sorted before they are
                // compared.
                Assert.Equal(new[] { German, tmpEnglish }.OrderBy(n => n), Column("grdSprachen", "Sprache").OrderBy(n => n));
                // Platform 802 now holds exactly languages 3 and 9, each once.
                Assert.Equal("3,9", AddOnFixture.Value("SELECT GROUP_CONCAT(`U_SysLangCode` ORDER BY `U_SysLangCode`) FROM `@NCLANGUAGE` WHERE `U_PlatformCode` = '802'"));
            }
            finally
            {
                CloseForms();
                AddOnFixture.Sql("DELETE FROM `@NCLANGUAGE` WHERE `U_PlatformCode` = '802'");
                AddOnFixture.Sql("DELETE FROM `@NCPLATFORM` WHERE `Code` = '802'");
                tmpFrenchLanguage.Dispose();
                tmpEnglishLanguage.Dispose();
            }
        }

        [Fact]
        public void APlatformTakingOverCategoriesShowsThoseOfTheSourceAndLocksEditing()
        {
            try
            {
                AddOnFixture.Sql("INSERT INTO `@NCPLATFORM` (`Code`, `Name`, `U_Type`) VALUES ('803', 'ST Shop', 1)");
                AddOnFixture.Sql("INSERT INTO `@NCLANGUAGE` (`Code`, `Name`, `U_PlatformCode`, `U_SysLangCode`) VALUES ('ST-L4', 'ST-L4', '803', 9)");
                AddOnFixture.Sql("INSERT INTO `@NCCATEGORY` (`Code`, `Name`, `U_PlatformCode`) VALUES ('ST-KS', 'ST-KS', '1'), ('ST-KE', 'ST-KE', '803')");
                AddOnFixture.Sql("INSERT INTO `@NCCATEGORYTRAN` (`Code`, `Name`, `U_CategoryCode`, `U_SysLangCode`, `U_Title`) VALUES ('ST-KS', 'ST-KS', 'ST-KS', 9, 'ST Standardkategorie'), ('ST-KE', 'ST-KE', 'ST-KE', 9, 'ST Eigene Kategorie')");
                OpenSettings();
                X("click fldKategorien");
                // The standard platform itself cannot take over.
                Assert.False(Enabled("cbUebernahmeAktivieren"));
                X("set cbxPlattform ST Shop");
                // While takeover is off, platform 803 shows only its own category.
                Assert.Equal(new[] { "ST Eigene Kategorie" }, Column("grdKategorien", "Kategorie"));
                Assert.True(Enabled("cbUebernahmeAktivieren"));

                X("click cbUebernahmeAktivieren");
                // Enabling takeover offers the standard platform as the source and locks the name
                // field.
                Assert.Contains("- Standard -", AddOnFixture.Shown("cbxUebernahmePlattformen"));
                Assert.False(Enabled("etxtKategorienName"));
                X("click btnKategorienUebernahmeAktualisieren");
                // The takeover is stored per platform in two common settings keyed by the platform
                // code: the active flag Y and source platform 1.
                Assert.Equal("Y", Setting("CategoryReferenceActiveFor:803"));
                Assert.Equal("1", Setting("CategoryReferencePlatformFor:803"));
                Assert.Contains("ST Standardkategorie", Column("grdKategorien", "Kategorie"));
                // With takeover active, the source's categories replace the platform's own, and
                // creating new ones is locked.
                Assert.DoesNotContain("ST Eigene Kategorie", Column("grdKategorien", "Kategorie"));
                Assert.False(Enabled("btnKategorienNeuGleicheEbene"));
                X("close");

                OpenSettings();
                X("click fldKategorien", "set cbxPlattform ST Shop");
                // The reopened form shows the takeover still active for the platform.
                Assert.Equal("Y", AddOnFixture.Shown("cbUebernahmeAktivieren"));
                Assert.Contains("ST Standardkategorie", Column("grdKategorien", "Kategorie"));
            }
            finally
            {
                CloseForms();
                // Both takeover settings are removed rather than restored, because platform 803
                // exists only for this test.
                foreach (string tmpSchluessel in new[] { "CategoryReferenceActiveFor:803", "CategoryReferencePlatformFor:803" })
                {
                    RestoreSetting(tmpSchluessel, string.Empty);
                }
                AddOnFixture.Sql("DELETE FROM `@NCCATEGORYTRAN` WHERE `Code` IN ('ST-KS', 'ST-KE')");
                AddOnFixture.Sql("DELETE FROM `@NCCATEGORY` WHERE `Code` IN ('ST-KS', 'ST-KE')");
                AddOnFixture.Sql("DELETE FROM `@NCLANGUAGE` WHERE `U_PlatformCode` = '803'");
                AddOnFixture.Sql("DELETE FROM `@NCPLATFORM` WHERE `Code` = '803'");
            }
        }

        #endregion
    }
}
