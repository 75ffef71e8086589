/*
 * Tests the info screen and support tickets against a python ticket service that the class fixture
 * starts and that stores each received ticket as a folder holding ticket.json and the zips sent
 * with it. The tests drive the client through Client.Execute, either with text commands (answer,
 * set, file, click, select) or with actions, then check the printed output, the items of the
 * active form and the tickets stored on disk. Two tests point the service settings at ports where
 * nothing listens, so the test constructor points them back at the running service before every
 * test. All tests share the add-on started by AddOnFixture, so they close the forms they open.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using TicketType = GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;
using Client = SAPbouiCOM.Framework.Application;
using ComSuiteEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment;
using FrameworkEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace ComSuite.Tests
{
    /// <summary>
    /// Runs the stand-in ticket service for the ticket tests and points both ticket service
    /// settings at it; the settings are restored at the end.
    /// </summary>
    public class TicketServiceFixture : IDisposable
    {
        private readonly Process mService;
        /// <summary>
        /// Field initialisers run before the constructor body, so the values from before the
        /// fixture are captured; Dispose writes them back, and a variable that was unset (null)
        /// gets removed again.
        /// </summary>
        private readonly string mOldService1 = Environment.GetEnvironmentVariable(NcRechteverwaltung.TicketServiceVariable1);
        private readonly string mOldService2 = Environment.GetEnvironmentVariable(NcRechteverwaltung.TicketServiceVariable2);

        /// <summary>The folder the service stores its tickets in.</summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "cs-tickets-" + Guid.NewGuid().ToString("N"));

        /// <summary>Address of the running service (path of the first service).</summary>
        public string Service1 { get; }

        /// <summary>Address of the running service (path of the second service).</summary>
        public string Service2 { get; }

        public TicketServiceFixture()
        {
            // Chosen free just before the service binds it; the service gets the port and the
            // ticket folder as arguments.
            int tmpPort = FreePort();
            mService = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(AddOnFixture.RepositoryRoot, "stubs", "TicketService", "ticket_service.py") + "\" " + tmpPort + " \"" + Folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // The first line says the service listens; the rest is read away.
            mService.StandardOutput.ReadLine();
            // Not awaited: reading the rest of the output in the background keeps the redirected
            // pipe from filling up, which would stall the service when it writes.
            mService.StandardOutput.ReadToEndAsync();
            // Both addresses point at the same process and port and differ only in the path; the
            // service writes the path it was called on into ticket.json, which the fallback test
            // checks.
            Service1 = "http://127.0.0.1:" + tmpPort + "/srv1/ticketservice/client/soap/v1";
            Service2 = "http://127.0.0.1:" + tmpPort + "/srv2/ticketservice/client/soap/v1";
            UseServices(Service1, Service2);
        }

        /// <summary>Points the two ticket service settings at the given addresses.</summary>
        public void UseServices(string pService1, string pService2)
        {
            Environment.SetEnvironmentVariable(NcRechteverwaltung.TicketServiceVariable1, pService1);
            Environment.SetEnvironmentVariable(NcRechteverwaltung.TicketServiceVariable2, pService2);
        }

        /// <summary>A port on this machine where nothing listens.</summary>
        public static int FreePort()
        {
            // Port 0 lets the system pick a free port; after Stop nothing listens there, so a
            // connection to it is refused, which the tests use as a service that is down.
            var tmpListener = new TcpListener(IPAddress.Loopback, 0);
            tmpListener.Start();
            int tmpPort = ((IPEndPoint)tmpListener.LocalEndpoint).Port;
            tmpListener.Stop();
            return tmpPort;
        }

        /// <summary>The ids of the stored tickets.</summary>
        public List<string> TicketIds()
        {
            // Each ticket is a subfolder named by its id; sorting by name gives lists that compare
            // equal with Assert.Equal whatever order the file system returns.
            return Directory.GetDirectories(Folder).Select(Path.GetFileName).OrderBy(d => d).ToList();
        }

        /// <summary>The stored ticket.json of a ticket.</summary>
        public string Ticket(string pId)
        {
            return File.ReadAllText(Path.Combine(Folder, pId, "ticket.json"));
        }

        /// <summary>Entry names and contents of a zip the service stored with a ticket.</summary>
        public Dictionary<string, string> Zip(string pId, string pName)
        {
            var tmpEntries = new Dictionary<string, string>();
            // Each entry is read fully as text and keyed by its entry name; a later entry of the
            // same name would overwrite an earlier one.
            using (var tmpZip = new ZipFile(Path.Combine(Folder, pId, pName)))
            {
                foreach (ZipEntry tmpEntry in tmpZip)
                {
                    using (var tmpReader = new StreamReader(tmpZip.GetInputStream(tmpEntry)))
                    {
                        tmpEntries[tmpEntry.Name] = tmpReader.ReadToEnd();
                    }
                }
            }
            return tmpEntries;
        }

        public void Dispose()
        {
            // The settings are restored first, then the service is stopped and its folder deleted
            // with all stored tickets.
            UseServices(mOldService1, mOldService2);
            if (!mService.HasExited) mService.Kill();
            if (Directory.Exists(Folder)) Directory.Delete(Folder, true);
        }
    }

    /// <summary>
    /// The info screen (licensed menu NcInfo, raised directly) and support tickets from message
    /// boxes of type OkTicket and from the info screen, sent to the stand-in ticket service.
    /// </summary>
    [Collection("AddOn")]
    public class InfoTicketTests : IClassFixture<TicketServiceFixture>
    {
        private readonly TicketServiceFixture mService;

        public InfoTicketTests(AddOnFixture pFixture, TicketServiceFixture pService)
        {
            mService = pService;
            // xUnit makes a new test class instance for every test while keeping one shared
            // fixture, so this reset runs before each test and undoes addresses a previous test
            // set.
            mService.UseServices(mService.Service1, mService.Service2);
        }

        /// <summary>Shows an error box and answers it with button 2 "Ticket erstellen".</summary>
        private static string TicketFromErrorBox(string pText)
        {
            // The answer is given before the box is raised, so when the box shows, button 2 is
            // taken as the user's choice; the returned text is what the box printed, including its
            // button list.
            Client.Execute("answer 2");
            return Client.Execute(() => FrameworkEnvironment.MessageBox(pText, NeMessageBoxType.OkTicket));
        }

        /// <summary>Fills the required fields of the open ticket form as the user does.</summary>
        private static void FillRequiredFields(string pBetreff, string pTelefon)
        {
            // Item_15, the phone number, is filled last, so the first test can check the send
            // button right after an invalid number and then again after a valid one.
            Client.Execute("set Item_1 Fehler");
            Client.Execute("set Item_5 " + pBetreff);
            Client.Execute("set Item_9 Frau");
            Client.Execute("set Item_11 Erika");
            Client.Execute("set Item_13 Mustermann");
            Client.Execute("set Item_17 erika@example.org");
            Client.Execute("set Item_15 " + pTelefon);
        }

        private static string NewFile(string pContent)
        {
            // A GUID in the name keeps files unique across tests; the caller deletes the file at
            // the end.
            string tmpPath = Path.Combine(Path.GetTempPath(), "fehlerbild-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(tmpPath, pContent);
            return tmpPath;
        }

        [Fact]
        public void TicketFromAnErrorBoxReachesTheServiceWithAttachmentAndLogs()
        {
            string tmpFile = NewFile("Bildschirmfoto des Fehlers");
            Assert.Contains("1=Ok  2=Ticket erstellen", TicketFromErrorBox("Speichern fehlgeschlagen"));
            SAPbouiCOM.Form tmpForm = AddOnFixture.ActiveForm;
            // The error text of the box is carried into Item_7 of the ticket form, below a line
            // "Meldung:".
            Assert.Contains("Meldung:" + Environment.NewLine + "Speichern fehlgeschlagen", AddOnFixture.Shown("Item_7"));

            // An invalid phone number is refused: the send button stays inactive until a valid one.
            FillRequiredFields("Bild wird nicht gespeichert", "+49 30 123");
            Assert.False(tmpForm.Items.Item("Item_20").Enabled);
            Client.Execute("set Item_15 0301234567");
            Assert.True(tmpForm.Items.Item("Item_20").Enabled);

            // "file" supplies the path that clicking Item_22 then takes as an attachment; the
            // third test shows the same pair of commands adding one grid row.
            Client.Execute("file " + tmpFile);
            Client.Execute("click Item_22");
            string tmpSent = Client.Execute("click Item_20");

            // The confirmation names the ticket id, "T" followed by digits, which is also the
            // folder name the service stored it under.
            Match tmpId = Regex.Match(tmpSent, "Ihr Anliegen wird unter der TicketID: (T\\d+) in unserem System bearbeitet.");
            Assert.True(tmpId.Success, tmpSent);
            Assert.False(AddOnFixture.IsOpen(tmpForm));
            string tmpTicket = mService.Ticket(tmpId.Groups[1].Value);
            Assert.Contains("\"subject\": \"Bild wird nicht gespeichert\"", tmpTicket);
            Assert.Contains("\"ticketType\": \"ComSuiteFehler\"", tmpTicket);
            Assert.Contains("\"licenseNo\": \"" + ComSuiteEnvironment.GetLicenseKey() + "\"", tmpTicket);
            Assert.Contains("\"TelNumber\": \"0301234567\"", tmpTicket);
            // The escaped "\\n" in the C# literal matches the JSON escape for the line break
            // between "Meldung:" and the error text in ticket.json.
            Assert.Contains("Meldung:\\nSpeichern fehlgeschlagen", tmpTicket);
            Assert.Contains("ComSuite Version: " + FrameworkEnvironment.AddOneVersion, tmpTicket);
            Dictionary<string, string> tmpKundenDateien = mService.Zip(tmpId.Groups[1].Value, "KundenDateien.zip");
            // The attachment is stored under its file name alone, with its content unchanged, and
            // Assert.Single checks that the customer zip holds nothing else.
            Assert.Equal("Bildschirmfoto des Fehlers", tmpKundenDateien[Path.GetFileName(tmpFile)]);
            Assert.Single(tmpKundenDateien);
            // At least one entry of the log zip must start with "framework_".
            Assert.Contains(mService.Zip(tmpId.Groups[1].Value, "LogDateien.zip").Keys, n => n.StartsWith("framework_"));
            File.Delete(tmpFile);
        }

        [Fact]
        public void InfoScreenShowsVersionKeyAndSystemIdAndOpensATicket()
        {
            // The license status is static and shared by all tests, so it is saved here and
            // restored in the finally block even when an assert fails.
            NcLicenseStatus tmpOldStatus = ComSuiteEnvironment.LicenseStatus;
            ComSuiteEnvironment.LicenseStatus = new NcLicenseStatus { CustomerData = new NcLicenseCustomerData { crm_id = "K-4711", company = "Muster GmbH" } };
            try
            {
                Client.Execute(() =>
                {
                    // Only the before event of the NcInfo menu is raised, and the bubble flag the
                    // handler returns is not checked.
                    var tmpEvent = new SAPbouiCOM.MenuEvent { MenuUID = "NcInfo", BeforeAction = true };
                    bool tmpBubble;
                    BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung.NcMenue.SboApp_MenuEvent(ref tmpEvent, out tmpBubble);
                });
                SAPbouiCOM.Form tmpInfo = AddOnFixture.ActiveForm;
                // TypeEx of the info screen is the full class name of its view.
                Assert.Equal("BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Info.NcComSuiteInfo", tmpInfo.TypeEx);
                Assert.Equal("GalmeVio ComSuite " + FrameworkEnvironment.AddOneVersion, AddOnFixture.Shown("Item_2"));
                Assert.Equal(ComSuiteEnvironment.GetLicenseKey(), AddOnFixture.Shown("Item_4"));
                Assert.Equal(Client.SBO_Application.Company.SystemId, AddOnFixture.Shown("Item_6"));
                Assert.Equal("K-4711", AddOnFixture.Shown("Item_8"));
                Assert.Equal("Diese Software ist lizenziert für Muster GmbH.", AddOnFixture.Shown("Item_20"));
                // The footer image shows on HANA systems only.
                Assert.False(tmpInfo.Items.Item("Item_14").Visible);
                // The web client gets the product page handed over.
                Assert.Contains("[An Browser gesendet] http://www.produktseite.example", Client.Execute("click Item_19"));

                // "Ticket erstellen" opens the ticket form at once, without a message box.
                string tmpTicket = Client.Execute("click Item_22");
                // No "[Meldung]" in the output means no message box came up before the ticket
                // form.
                Assert.DoesNotContain("[Meldung]", tmpTicket);
                SAPbouiCOM.Form tmpTicketForm = AddOnFixture.ActiveForm;
                Assert.Equal("BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket", tmpTicketForm.TypeEx);
                // Opened from the info screen there is no error message, so Item_7 stays empty,
                // unlike the first test, where it holds the error text.
                Assert.Equal(string.Empty, AddOnFixture.Shown("Item_7"));
                // Item "2" closes the ticket form without sending, as the next assert checks.
                Client.Execute("click 2");
                Assert.False(AddOnFixture.IsOpen(tmpTicketForm));

                // Item_21 closes the info screen, which is still open under the closed ticket
                // form.
                Client.Execute("click Item_21");
                Assert.False(AddOnFixture.IsOpen(tmpInfo));
            }
            finally
            {
                ComSuiteEnvironment.LicenseStatus = tmpOldStatus;
            }
        }

        [Fact]
        public void AttachmentsAreTakenOnceByNameAndCanBeRemoved()
        {
            string tmpFile = NewFile("Anhang");
            Client.Execute(() => FrameworkEnvironment.MessageBox(string.Empty, NeMessageBoxType.OkTicket));
            SAPbouiCOM.Form tmpForm = AddOnFixture.ActiveForm;
            // Item_19 of the ticket form is the attachment grid; its row count is the number of
            // attachments taken.
            var tmpGrid = (SAPbouiCOM.Grid)tmpForm.Items.Item("Item_19").Specific;

            Client.Execute("file " + tmpFile);
            Client.Execute("click Item_22");
            Client.Execute("file " + tmpFile);
            // The same path a second time is refused with message code -9000 and adds no row.
            Assert.Contains("[-9000] Anhang bereits vorhanden.", Client.Execute("click Item_22"));
            // A path that is no file adds nothing.
            Client.Execute("file " + tmpFile + ".fehlt");
            Client.Execute("click Item_22");
            // Of the three attempts only the first added a row.
            Assert.Equal(1, tmpGrid.Rows.Count);

            // Row 0 is selected first because Item_23 removes the selected attachment, which
            // leaves the grid empty.
            Client.Execute("select Item_19 0");
            Client.Execute("click Item_23");
            Assert.Equal(0, tmpGrid.Rows.Count);
            Client.Execute("click 2");
            File.Delete(tmpFile);
        }

        [Fact]
        public void SecondServiceTakesTheTicketAndHearsOfTheFirstOneBeingDown()
        {
            // A free port with the first service's path stands for that service being down, while
            // the second setting still points at the running service.
            string tmpDown = "http://127.0.0.1:" + TicketServiceFixture.FreePort() + "/srv1/ticketservice/client/soap/v1";
            mService.UseServices(tmpDown, mService.Service2);
            var tmpContext = new NcTicketContext
            {
                TicketKategorie = TicketType.ComSuiteBeratung,
                Betreff = "Ausweichdienst",
                Nachricht = "Frage",
                AnfragenderAnrede = "Herr",
                AnfragenderVorname = "Max",
                AnfragenderNachname = "Muster",
                AnfragenderTelNummer = "0301234",
                AnfragenderEmail = "max@example.org"
            };
            // Loads the web-service client beforehand, so the send below starts without delay.
            NcRechteverwaltung.ClientWebServiceErstellen(tmpDown);

            // The first service is the first one in odd seconds; a send that slipped into an even
            // second reaches the second service directly and is tried again.
            List<string> tmpNew = new List<string>();
            string tmpId = null;
            string tmpOutput = null;
            // At most five tries; a try succeeds when exactly two new tickets appear, the ticket
            // itself and the notice that the first service is down.
            for (int i = 0; i < 5 && tmpNew.Count != 2; i++)
            {
                while (DateTime.Now.Second % 2 == 0 || DateTime.Now.Millisecond > 300) Thread.Sleep(20);
                List<string> tmpBefore = mService.TicketIds();
                // The lambda stores the id TicketErstellen returns in tmpId, while Execute returns
                // the printed text.
                tmpOutput = Client.Execute(() => tmpId = new NcTicketModel().TicketErstellen(tmpContext, "KEY-AUSWEICH", new List<NcTicketAttachment>()));
                // New tickets are found as ids stored after the send that were not there before
                // it.
                tmpNew = mService.TicketIds().Except(tmpBefore).ToList();
            }

            // If all five tries failed, the count is not 2 and the test fails here.
            Assert.Equal(2, tmpNew.Count);
            Assert.DoesNotContain("[Meldung]", tmpOutput);
            Assert.Contains("\"subject\": \"Ausweichdienst\"", mService.Ticket(tmpId));
            // The ticket arrived through the second service's path.
            Assert.Contains("\"path\": \"/srv2/ticketservice/client/soap/v1\"", mService.Ticket(tmpId));
            // The new ticket that is not the sent one is the outage notice.
            string tmpOutage = mService.Ticket(tmpNew.Single(n => n != tmpId));
            // Uri.Authority is host and port of the address that was down, which the notice names
            // in its subject.
            Assert.Contains("\"subject\": \"!!! Achtung - Webservice '" + new Uri(tmpDown).Authority + "' nicht erreichbar !!!\"", tmpOutage);
            // The notice carries the license number handed to TicketErstellen.
            Assert.Contains("Lizenznummer: KEY-AUSWEICH", tmpOutage);
        }

        [Fact]
        public void TicketFormStaysOpenWithTheErrorWhenNoServiceAnswers()
        {
            string tmpDown = "http://127.0.0.1:" + TicketServiceFixture.FreePort() + "/ticketservice/client/soap/v1";
            TicketFromErrorBox("Verbindung unterbrochen");
            SAPbouiCOM.Form tmpForm = AddOnFixture.ActiveForm;
            FillRequiredFields("Keine Verbindung", "0301234567");
            // The settings are switched only after the form is filled, so only the send meets
            // services that do not answer.
            mService.UseServices(tmpDown, tmpDown);
            List<string> tmpBefore = mService.TicketIds();

            // A failed send shows an error message instead of closing the form.
            Assert.Contains("[Meldung] Fehler beim Senden des Tickets:", Client.Execute("click Item_20"));
            Assert.True(AddOnFixture.IsOpen(tmpForm));
            // Comparing the sorted id lists shows that no ticket was stored.
            Assert.Equal(tmpBefore, mService.TicketIds());
            // Closes the form left open by the failed send.
            Client.Execute("click 2");
        }
    }
}
