using System;
using System.Data;
using System.IO;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using MySqlConnector;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;

namespace ComSuite.Tests
{
    /// <summary>
    /// Starts the add-on once per test run as Program.Main does, on a fresh company database of
    /// the data-API stand-in, and drops that database at the end.
    /// </summary>
    public class AddOnFixture : IDisposable
    {
        /// <summary>
        /// Seconds-resolution time plus the process id make the name, so two runs started in the
        /// same second on one machine still get different databases.
        /// </summary>
        public static readonly string Database = "cs_test_" + DateTime.Now.ToString("MMddHHmmss") + "_" + System.Diagnostics.Process.GetCurrentProcess().Id;
        /// <summary>
        /// Sql and the client share this string; Dispose takes the server-level connection from it
        /// by cutting the database name out, so both must keep the form "Database=" plus name.
        /// </summary>
        public static readonly string Connection = "Server=127.0.0.1;Database=" + Database + ";User ID=sbo;Password=sbo";

        /// <summary>What the user saw while the add-on started.</summary>
        public string StartOutput { get; private set; }

        private readonly System.Diagnostics.Process mLicenseServer;

        public AddOnFixture()
        {
            // Next's upper bound is exclusive, so the port lies in 20000 to 29999.
            int tmpPort = new Random().Next(20000, 30000);
            mLicenseServer = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("python3", "\"" + Path.Combine(RepositoryRoot, "stubs", "LicenseServer", "license_server.py") + "\" " + tmpPort) { UseShellExecute = false });
            // Set before the client and the startup below run, so anything that reads this
            // variable during startup finds the port just chosen.
            Environment.SetEnvironmentVariable("COMSUITE_LICENSE_SERVER", "http://127.0.0.1:" + tmpPort + "/");
            // A fixed half-second wait for the script to start listening before the startup calls
            // it.
            System.Threading.Thread.Sleep(500);
            // The new object is not kept; Client.Execute and Client.SBO_Application, used below
            // and in every test, depend on it having been created first.
            new Client(Connection);
            // Execute runs the action in the client and returns the text the client printed
            // meanwhile, which is kept as StartOutput for the tests to inspect.
            StartOutput = Client.Execute(() =>
            {
                // The ComSuite environment gets the client application before the framework's
                // Startup runs.
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.Initialisieren(Client.SBO_Application);
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.StartUpShutDown.Startup();
            });
        }

        /// <summary>An item of the client (OITM) for a test.</summary>
        public static void AddItem(string pItemCode, string pItemName, string pBarCode = "")
        {
            Sql("INSERT INTO \"OITM\" (\"ItemCode\", \"ItemName\", \"CodeBars\", \"InvntItem\", \"SellItem\", \"PrchseItem\") VALUES ('" + pItemCode + "', '" + pItemName + "', '" + pBarCode + "', 'Y', 'Y', 'Y')");
        }

        /// <summary>The form the user sees.</summary>
        public static SAPbouiCOM.Form ActiveForm
        {
            get { return Client.SBO_Application.Forms.ActiveForm; }
        }

        /// <summary>Whether the form is still open in the client.</summary>
        public static bool IsOpen(SAPbouiCOM.Form pForm)
        {
            for (int i = 0; i < Client.SBO_Application.Forms.Count; i++)
            {
                // Forms are compared by reference, so only the very form object handed in counts
                // as open.
                if (Client.SBO_Application.Forms.Item(i) == pForm) return true;
            }
            return false;
        }

        /// <summary>The value an item of the active form shows.</summary>
        public static string Shown(string pItemUID)
        {
            // Checks run from EditText to Button; any other kind of item, such as a grid, ends in
            // an ArgumentException carrying the item UID.
            object tmpSpecific = ActiveForm.Items.Item(pItemUID).Specific;
            if (tmpSpecific is SAPbouiCOM.EditText) return ((SAPbouiCOM.EditText)tmpSpecific).Value;
            if (tmpSpecific is SAPbouiCOM.ComboBox) return ((SAPbouiCOM.ComboBox)tmpSpecific).Value;
            // A check box is reported as "Y" or "N", the same letters the client's tables use for
            // yes and no.
            if (tmpSpecific is SAPbouiCOM.CheckBox) return ((SAPbouiCOM.CheckBox)tmpSpecific).Checked ? "Y" : "N";
            if (tmpSpecific is SAPbouiCOM.StaticText) return ((SAPbouiCOM.StaticText)tmpSpecific).Caption;
            if (tmpSpecific is SAPbouiCOM.Button) return ((SAPbouiCOM.Button)tmpSpecific).Caption;
            throw new ArgumentException(pItemUID);
        }

        /// <summary>Runs SQL on the test company (test data, checks).</summary>
        public static DataTable Sql(string pSql)
        {
            using (var tmpConnection = new MySqlConnection(Connection))
            {
                tmpConnection.Open();
                // Runs on every new connection because the modes are per session: ANSI_QUOTES lets
                // the tests write names in double quotes, as in "OITM", and NO_BACKSLASH_ESCAPES
                // keeps backslashes in literals as they are.
                new MySqlCommand("SET SESSION sql_mode='ANSI_QUOTES,NO_BACKSLASH_ESCAPES'", tmpConnection).ExecuteNonQuery();
                var tmpTable = new DataTable();
                using (var tmpReader = new MySqlCommand(pSql, tmpConnection).ExecuteReader())
                {
                    // Statements that return no rows, such as the INSERT in AddItem, leave the
                    // table empty.
                    tmpTable.Load(tmpReader);
                }
                return tmpTable;
            }
        }

        /// <summary>A single value of a query, as text ("" for none).</summary>
        public static string Value(string pSql)
        {
            DataTable tmpTable = Sql(pSql);
            // Only the first column of the first row is read; a database NULL also comes back as
            // an empty string, since Convert.ToString turns DBNull into "".
            return tmpTable.Rows.Count == 0 ? string.Empty : Convert.ToString(tmpTable.Rows[0][0]);
        }

        /// <summary>The checkout (tests run from tests/ComSuite.Tests/bin/...).</summary>
        public static string RepositoryRoot
        {
            get
            {
                var tmpDir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!File.Exists(Path.Combine(tmpDir.FullName, "ComSuite.sln"))) tmpDir = tmpDir.Parent;
                return tmpDir.FullName;
            }
        }

        public void Dispose()
        {
            if (!mLicenseServer.HasExited) mLicenseServer.Kill();
            // Connects without a database, because the database to drop is the one named in the
            // usual connection string.
            using (var tmpConnection = new MySqlConnection(Connection.Replace("Database=" + Database, "Database=")))
            {
                tmpConnection.Open();
                // Backticks quote the name for MySQL; IF EXISTS keeps the drop from failing when
                // the database is not there.
                new MySqlCommand("DROP DATABASE IF EXISTS `" + Database + "`", tmpConnection).ExecuteNonQuery();
            }
        }
    }

    /// <summary>
    /// xUnit creates one AddOnFixture for all classes marked [Collection("AddOn")] and runs their
    /// tests one after another, so they all share one started add-on.
    /// </summary>
    [CollectionDefinition("AddOn")]
    public class AddOnCollection : ICollectionFixture<AddOnFixture>
    {
    }
}
