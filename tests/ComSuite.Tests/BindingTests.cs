/*
 * Tests the item maintenance form end to end. They send text commands through Client.Execute and
 * check both what the form shows (AddOnFixture.Shown, grid rows, button state) and the database
 * rows behind it. Each test opens the form with Open and ends in a finally that calls CloseAll, so
 * a failed assert leaves no form open for the next test in the shared "AddOn" collection.
 */
using System.Globalization;
using System.Threading;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>
    /// The binding rules the jobs rest on, through the item maintenance form: values converted
    /// between controls and view models both ways, command enablement, grid row selection.
    /// Item codes start with "BI".
    /// </summary>
    [Collection("AddOn")]
    public class BindingTests
    {
        /// <summary>
        /// The four commands run in this order: the client's item form for the code, its
        /// right-click menu, "answer 1", and then the add-on's menu entry that opens the
        /// maintenance form.
        /// </summary>
        private static void Open(string pItemCode)
        {
            Client.Execute("openitem " + pItemCode);
            Client.Execute("rightclick");
            Client.Execute("answer 1");
            Client.Execute("menu NCITEMECOM");
        }

        private static void CloseAll()
        {
            // Closes the active form until none is left or the active form has type "150". Only
            // this first loop checks for "Aktualisieren". The second loop then closes whatever
            // remains, including the "150" form.
            while (AddOnFixture.ActiveForm != null && AddOnFixture.ActiveForm.TypeEx != "150")
            {
                // Unsaved changes are discarded when the form asks.
                if (AddOnFixture.Shown("1") == "Aktualisieren") Client.Execute("answer 2");
                Client.Execute("close");
            }
            while (AddOnFixture.ActiveForm != null) Client.Execute("close");
        }

        [Fact]
        public void NumbersAndFlagsAreConvertedBothWaysWhateverTheCulture()
        {
            CultureInfo tmpCulture = Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so reading "2.5" with a point shows
            // that the conversion does not follow the thread culture. The old culture is restored
            // in the finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            AddOnFixture.AddItem("BI001", "Binding");
            try
            {
                Open("BI001");
                Assert.Equal("Y", AddOnFixture.Shown("PlAktiv"));
                Client.Execute("set UoMFaktor 2.5");
                Client.Execute("set PlAktiv N");
                Client.Execute("click 1");

                // Control to view model: "2.5" with a point is 2.5, "N" is false.
                Assert.Equal("2.500000", AddOnFixture.Value("SELECT CAST(\"U_UnitOfMeasFactor\" AS CHAR) FROM \"@NCITEM\" WHERE \"Code\" = 'BI001'"));
                Assert.Equal("N", AddOnFixture.Value("SELECT \"U_Active\" FROM \"@NCITEMPLATFORM\" WHERE \"U_ItemCode\" = 'BI001' AND \"U_PlatformCode\" = '1'"));
                CloseAll();

                // View model to control after reopening.
                Open("BI001");
                // After reopening, the stored 2.500000 is shown as "2.5" again, still under de-DE.
                Assert.Equal("2.5", AddOnFixture.Shown("UoMFaktor"));
                Assert.Equal("N", AddOnFixture.Shown("PlAktiv"));
            }
            finally
            {
                CloseAll();
                Thread.CurrentThread.CurrentCulture = tmpCulture;
            }
        }

        [Fact]
        public void ACommandEnablesItsButtonAndAGridClickSelectsTheRowsObject()
        {
            // INSERT IGNORE lets this row meet the same insert in DataTakeoverTests without error,
            // whichever runs first.
            AddOnFixture.Sql("INSERT IGNORE INTO \"OCRG\" (\"GroupCode\", \"GroupName\", \"GroupType\", \"Locked\", \"PriceList\") VALUES (100, 'Endkunden', 'C', 'N', 1)");
            AddOnFixture.AddItem("BI002", "Binding");
            try
            {
                Open("BI002");
                Client.Execute("click fldPreise");
                // No row is selected yet, so the delete button starts disabled.
                Assert.False(AddOnFixture.ActiveForm.Items.Item("PreisDel").Enabled);

                Client.Execute("click PreisAdd");
                Client.Execute("click PreisAdd");
                var tmpGrid = (SAPbouiCOM.Grid)AddOnFixture.ActiveForm.Items.Item("grdPreise").Specific;
                // Each PreisAdd click adds one price row, so two clicks give two rows.
                Assert.Equal(2, tmpGrid.Rows.Count);

                // Index 1 is the second of the two rows. Selecting it marks it in the grid and
                // enables PreisDel.
                Client.Execute("select grdPreise 1");
                Assert.True(tmpGrid.Rows.IsSelected(1));
                Assert.True(AddOnFixture.ActiveForm.Items.Item("PreisDel").Enabled);

                // The command removes the selected row's object, and the selection is cleared.
                Client.Execute("click PreisDel");
                Assert.Equal(1, tmpGrid.Rows.Count);
                Assert.False(AddOnFixture.ActiveForm.Items.Item("PreisDel").Enabled);
            }
            finally
            {
                CloseAll();
            }
        }
    }
}
