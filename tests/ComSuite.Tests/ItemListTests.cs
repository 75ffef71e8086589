using Xunit;
using Xunit.Abstractions;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    [Collection("AddOn")]
    public class ItemListTests
    {
        private readonly ITestOutputHelper mOut;
        public ItemListTests(AddOnFixture pFixture, ITestOutputHelper pOut) { mOut = pOut; }

        private static void AddComSuiteItem(string pCode, string pName, string pEan, string pTitle, string pMaster = "")
        {
            AddOnFixture.AddItem(pCode, pName);
            AddOnFixture.Sql("INSERT INTO \"@NCITEM\" (\"Code\", \"Name\", \"U_MasterItemCode\") VALUES ('" + pCode + "', '" + pCode + "', '" + pMaster + "')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMPLATFORM\" (\"Code\", \"Name\", \"U_ItemCode\", \"U_PlatformCode\", \"U_EAN\", \"U_Active\") VALUES ('" + pCode + "P', '" + pCode + "P', '" + pCode + "', '1', '" + pEan + "', 'Y')");
            AddOnFixture.Sql("INSERT INTO \"@NCITEMTRAN\" (\"Code\", \"Name\", \"U_ItemPlatformCode\", \"U_SysLangCode\", \"U_Title\") VALUES ('" + pCode + "T', '" + pCode + "T', '" + pCode + "P', 9, '" + pTitle + "')");
        }

        private static string OpenList()
        {
            return Client.Execute(() =>
            {
                var e = new SAPbouiCOM.MenuEvent { MenuUID = "NcArtikelliste", BeforeAction = true };
                bool b;
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung.NcMenue.SboApp_MenuEvent(ref e, out b);
            });
        }

        [Fact]
        public void Explore()
        {
            AddComSuiteItem("ILX1", "Blauer Stuhl", "4001", "Stuhl blau");
            AddComSuiteItem("ILX2", "Roter Tisch", "4002", "Tisch rot");
            AddComSuiteItem("ILX2-V", "Roter Tisch klein", "4003", "Tisch rot klein", "ILX2");
            mOut.WriteLine(OpenList());
            mOut.WriteLine(Client.Execute("show"));
            mOut.WriteLine(Client.Execute("set Item_1 ILX"));
            mOut.WriteLine(Client.Execute("click Item_2"));
            mOut.WriteLine(Client.Execute("show"));
        }
    }
}
