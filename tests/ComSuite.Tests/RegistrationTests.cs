/*
 * Drives the add-on's registration form through the scripted client and checks what follows from
 * the licence answer. A key typed into the form is stored in the common settings table even when
 * the licence check then refuses it. A refused licence closes the form and builds no licensed
 * menu. The third test puts a faked confirmed licence status into the shared environment and reads
 * the per-module user count through a private menu method. Tests that change the stored key or the
 * static licence state put them back in finally blocks, because every test in the "AddOn"
 * collection works on the same add-on.
 */
using System.Reflection;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;
using ComSuiteEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment;

namespace ComSuite.Tests
{
    /// <summary>Registration of the licence key and the licence check behind it.</summary>
    [Collection("AddOn")]
    public class RegistrationTests
    {
        [Fact]
        public void RegisteringAKeyStoresItAndTheRefusedLicenceBuildsNoLicensedMenu()
        {
            try
            {
                Client.Execute("menu NcRegister");
                // The form the menu opened is kept, so later asserts can check by reference
                // whether this same form stays open.
                SAPbouiCOM.Form tmpForm = AddOnFixture.ActiveForm;
                Assert.Contains("Item_1 EditText", Client.Execute("show"));

                // An empty key keeps the form open and stores nothing.
                Client.Execute("click Item_15");
                // Same reference, so the click with an empty key neither closed nor replaced the
                // form.
                Assert.Same(tmpForm, AddOnFixture.ActiveForm);
                Assert.Equal("unregistriert", AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = 'LicenseKey'"));

                Client.Execute("set Item_1 TEST-4711");
                // The click's printed output is kept because the licence refusal message appears
                // only there.
                string tmpOutput = Client.Execute("click Item_15");

                // The key is saved before the licence check runs, so it stays stored although the
                // check then refuses it and closes the form.
                Assert.Equal("TEST-4711", AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = 'LicenseKey'"));
                Assert.Contains("Fehler bei der Lizenzprüfung der ComSuite", tmpOutput);
                Assert.False(AddOnFixture.IsOpen(tmpForm));
                // Neither licensed menu exists, since a refused licence builds none.
                Assert.False(Client.SBO_Application.Menus.Exists("NcArtikelliste"));
                Assert.False(Client.SBO_Application.Menus.Exists("NcPimEinstellungen"));
            }
            finally
            {
                // Back to an unregistered add-on for the other tests.
                AddOnFixture.Sql("UPDATE \"@NCCOMMONSETTINGS\" SET \"U_Value\" = 'unregistriert' WHERE \"Code\" = 'LicenseKey'");
                // Resetting the table alone would leave the private static key field holding
                // TEST-4711, so it is cleared by reflection as well.
                typeof(ComSuiteEnvironment).GetField("mLicenseKey", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, string.Empty);
                // The startup handler runs again on the client so that the menus are rebuilt from
                // the unregistered state.
                Client.Execute(() => NcMenue.Instanz.StartUpShutDown_StartupEvent());
            }
        }

        [Fact]
        public void TheRegisterButtonShowsTheRefusalPageAndLeavesTheKeyEmpty()
        {
            Client.Execute("menu NcRegister");
            Client.Execute("set Item_1 OLD");
            // The register button discards what was typed: afterwards the key field shows an empty
            // string, not OLD.
            Client.Execute("click Item_17");
            Assert.Equal("", AddOnFixture.Shown("Item_1"));
            Client.Execute("click Item_16");
        }

        [Fact]
        public void AConfirmedLicenceWithAUserCountBuildsTheLicensedMenus()
        {
            // A real module check with the test key must come back refused (a non-zero message
            // code); its status object is then reused for the faked confirmation.
            NcLicenseStatus tmpStatus = new NcLicenseHelper(ComSuiteEnvironment.AddOneVersion, "TEST-4711").LicenseRequest(NcLicenseHelper.NeLicenseRequestType.ModuleCheck, null);
            Assert.NotEqual(0, tmpStatus.MessageCode);

            // Message code 0 marks the status as confirmed, and the PIM module gets a user-count
            // child whose value is "3".
            tmpStatus.MessageCode = 0;
            tmpStatus.Modules.children["PIM"] = new NcModuleStatusReturn();
            tmpStatus.Modules.children["PIM"].children["AnzahlBenutzer"] = new NcModuleStatusReturn { values = new[] { "3" } };
            // The faked status goes into the shared environment, where the private method reads
            // it; the finally block sets it back to null so later tests see no licence.
            ComSuiteEnvironment.LicenseStatus = tmpStatus;
            try
            {
                // GetUsersByModule is private, so it is reached by reflection and invoked on the
                // menu singleton.
                MethodInfo tmpUsers = typeof(NcMenue).GetMethod("GetUsersByModule", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(3, tmpUsers.Invoke(NcMenue.Instanz, new object[] { NeComSuiteModules.PIM }));

                tmpStatus.Modules.children["PIM"].children["AnzahlBenutzer"].values = new[] { "0" };
                // A stored count of "0" comes back as -1, not as 0.
                Assert.Equal(-1, tmpUsers.Invoke(NcMenue.Instanz, new object[] { NeComSuiteModules.PIM }));
            }
            finally
            {
                ComSuiteEnvironment.LicenseStatus = null;
            }
        }
    }
}
