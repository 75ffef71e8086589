/*
 * Checks that starting the add-on against an empty company upgraded the database and offered
 * license registration. The single test reads the database through the fixture's SQL helper, the
 * start output the fixture captured, and the client's menu collection. It ends by confirming that
 * no further upgrade is pending.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Database;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>The start on an empty company: database upgrade, menus, registration.</summary>
    [Collection("AddOn")]
    public class StartTests
    {
        private readonly AddOnFixture mFixture;

        /// <summary>
        /// xUnit passes in the fixture shared by every test in the "AddOn" collection, so these
        /// assertions see the state that start left behind.
        /// </summary>
        public StartTests(AddOnFixture pFixture)
        {
            mFixture = pFixture;
        }

        [Fact]
        public void StartUpgradesAnEmptyCompanyAndOffersTheRegistration()
        {
            Assert.Equal("32", AddOnFixture.Value("SELECT COUNT(*) FROM \"OUTB\" WHERE \"TableName\" LIKE 'NC%'"));
            Assert.Equal("9", AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = 'DBVersion'"));
            Assert.Equal("N", AddOnFixture.Value("SELECT \"U_Value\" FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = 'BruttoPreisPflege'"));
            Assert.Equal("- Standard -", AddOnFixture.Value("SELECT \"Name\" FROM \"@NCPLATFORM\" WHERE \"Code\" = '1'"));
            // Reads the column's data type from information_schema, limited to the current
            // database through DATABASE().
            Assert.Equal("LONGTEXT", AddOnFixture.Value("SELECT UPPER(DATA_TYPE) FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '@NCITEMTRAN' AND COLUMN_NAME = 'U_Keywords'"));
            Assert.Equal("", AddOnFixture.Value("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = '@NCLOG' AND COLUMN_NAME = 'U_Method'"));
            Assert.Contains("Bitte registrieren Sie Ihre Lizenz", mFixture.StartOutput);
            Assert.True(Client.SBO_Application.Menus.Exists("NcRegister"));
            Assert.False(NcDatabaseUpgrade.UpdateRequired());
        }
    }
}
