/*
 * Sends a support ticket through a client web service. The caller's context supplies category,
 * subject, message and inquirer details. Two attachments are built: a zip of the caller's files
 * and a zip of the up to ten newest framework and migration logs, each read back from a temp
 * archive and Base64-encoded. The first service URL from NcRechteverwaltung is tried; if it throws
 * or reports no success, the second is used and also receives an error ticket about the first.
 * Success returns the reply's content; failure shows a message box and returns an empty string.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket
{
    using ICSharpCode.SharpZipLib.Zip;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
    using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
    using global::GalmeVio.SAP.BusinessOne.Framework.NcWebSvc;
    using SAPbouiCOM;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public class NcTicketModel
    {
        /// <summary>
        /// Instance environment created by the constructor; only its LogVerzeichnis is used here,
        /// while the temp folder, database path and SboApp are read statically from NcEnvironment.
        /// </summary>
        NcEnvironment env;
        /// <summary>
        /// Maps a module name to that module's key/value details and is filled by
        /// ModulInfoHinzufuegen.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> mModulInfos = new Dictionary<string, Dictionary<string, string>>();

        public NcTicketModel()
        {
            if (env == null)
            {
                env = new NcEnvironment();
            }
        }

        /// <summary>
        /// Erstelle ein RenviTia-Ticket
        /// </summary>
        public string TicketErstellen(NcTicketContext pContext, string pLicenseKey, List<NcTicketAttachment> pAnhaenge)
        {
            // Needs at least two entries: [0].Value is tried first, [1].Value is the fallback, and
            // [0].Key names the first service in the error notice. Fewer entries make the indexing
            // throw.
            var clientWebservices = NcRechteverwaltung.GetClientWebServiceUrls();

            var clientWebservice = NcRechteverwaltung.ClientWebServiceErstellen(clientWebservices[0].Value);
            AddTicketReturn antwort = null;

            Inquirer inquirer = new Inquirer()
            {
                Salutation = pContext.AnfragenderAnrede,
                FirstName = pContext.AnfragenderVorname,
                LastName = pContext.AnfragenderNachname,
                TelNumber = pContext.AnfragenderTelNummer,
                Email = pContext.AnfragenderEmail
            };

            // Dateianhänge in eine .zip-Datei packen.
            AddTicketAttachment kundenAnhaenge = ZipAttachments(pAnhaenge);

            // Log-Dateien soweit vorhanden als .zip-Datei an das Ticket angehängt.
            AddTicketAttachment logDateiAnhaenge = LogDateiAnhaengeErhalten();

            // Both zip helpers write the same temp Anhang.zip and keep their bytes in memory, so
            // the second overwrite is harmless. The log zip comes first, and the customer zip is
            // added only when one was built; an empty pAnhaenge list sends a single attachment.
            AddTicketAttachment[] ticketAttachment = null;
            if (kundenAnhaenge == null)
            {
                ticketAttachment = new AddTicketAttachment[1] { logDateiAnhaenge };
            }
            else
            {
                ticketAttachment = new AddTicketAttachment[2] { logDateiAnhaenge, kundenAnhaenge };
            }

            // Any exception from the first service is caught here and leaves antwort null, which
            // routes the request into the fallback below.
            try
            {
                antwort = clientWebservice.AddTicket(
              pLicenseKey,
              pContext.TicketKategorie,
              null, // Transaktion
              pContext.Betreff,
              pContext.Nachricht,
              string.Empty, // TicketID
              inquirer,
              ticketAttachment
              );
            }
            catch (Exception)
            {

            }

            // Fallback for when the first service threw, returned nothing or reported failure.
            if (antwort == null || !antwort.Success)
            {
                // Keeps the first service's error text for the notice; it is empty when no
                // response came back.
                var errMsg = antwort != null ? antwort.Error : string.Empty;

                clientWebservice = NcRechteverwaltung.ClientWebServiceErstellen(clientWebservices[1].Value);
                // Uses the same arguments as the first attempt; exceptions from this call and from
                // the notice below are not caught and reach the caller.
                antwort = clientWebservice.AddTicket(
                  pLicenseKey,
                  pContext.TicketKategorie,
                  null, // Transaktion
                  pContext.Betreff,
                  pContext.Nachricht,
                  string.Empty, // TicketID
                  inquirer,
                  ticketAttachment
                  );

                // The notice goes through the second service whether or not the retry succeeded:
                // TicketType.Error, empty license and ticket ID, no inquirer or attachments, with
                // the license number and first error in the body. Its reply is not used.
                string errorSubj = $"!!! Achtung - Webservice '{clientWebservices[0].Key}' nicht erreichbar !!!";
                string errorMessage = $"{errorSubj}\n\nLizenznummer: {pLicenseKey}\n{errMsg}";
                clientWebservice.AddTicket(string.Empty, TicketType.Error, null, errorSubj, errorMessage, string.Empty, null, null);
            }

            if (antwort != null && antwort.Success)
            {
                return antwort.Content;
            }
            else
            {
                // Shows an SAP Business One message box with a single Ok button; the empty return
                // tells the caller no ticket was created.
                NcEnvironment.SboApp.MessageBox("Ticket konnte nicht gesendet werden.\nBitte versuchen Sie es später erneut.", 1, "Ok", "", "");
                return string.Empty;
            }
        }

        /// <summary>
        /// Erzeuge eine Zip-Datei mit den übergebenen Kundendateien.
        /// </summary>
        /// <param name="pTicketAttachments">Kundendateien</param>
        private AddTicketAttachment ZipAttachments(List<NcTicketAttachment> pTicketAttachments)
        {
            AddTicketAttachment addTicketAttachment = null;

            // An empty list returns null without creating a file; a null list throws on Count.
            if (pTicketAttachments.Count > 0)
            {
                // Same path that LogDateiAnhaengeErhalten uses; File.Create below overwrites any
                // earlier archive there.
                var zipAttachmentsPath = $@"{NcEnvironment.TempVerzeichnis}\Anhang.zip";
                FileStream zipAttachmentsFileStream = File.Create(zipAttachmentsPath);

                // 'using' cleans up the zip stream automatically.
                using (ZipOutputStream zipOutputStream = new ZipOutputStream(zipAttachmentsFileStream))
                {
                    zipOutputStream.SetLevel(9); // 0-9, 9 being the highest compression
                    byte[] zipBuffer = new byte[4096];

                    foreach (var ticketAttachment in pTicketAttachments)
                    {
                        // Entries take only the file name, so folders are dropped, and are stamped
                        // with the current time rather than the file's own time.
                        ZipEntry entry = new ZipEntry(Path.GetFileName(ticketAttachment.AttachmentPath));
                        entry.DateTime = DateTime.Now;
                        zipOutputStream.PutNextEntry(entry);

                        // Each file is copied to the temp folder first and read from the copy; the
                        // copy is deleted in finally even if reading fails. The copy gets a name of
                        // its own, so a file from the temp folder is not copied onto itself.
                        var tempFile = Path.Combine(NcEnvironment.TempVerzeichnis, Guid.NewGuid().ToString("N") + "_" + new FileInfo(ticketAttachment.AttachmentPath).Name);
                        try
                        {
                            File.Copy(ticketAttachment.AttachmentPath, tempFile, true);

                            using (FileStream fileStream = File.OpenRead(tempFile))
                            {
                                // Using a fixed size buffer here makes no noticeable difference for output
                                // but keeps a lid on memory usage.
                                int sourceBytes;
                                // Copies in 4096-byte chunks until Read returns 0; for example, a
                                // 10,000-byte file is read as 4096, 4096, 1808, then 0, and
                                // writing 0 bytes adds nothing.
                                do
                                {
                                    sourceBytes = fileStream.Read(zipBuffer, 0, zipBuffer.Length);
                                    zipOutputStream.Write(zipBuffer, 0, sourceBytes);
                                } while (sourceBytes > 0);
                            }
                        }
                        finally
                        {
                            if (File.Exists(tempFile))
                            {
                                File.Delete(tempFile);
                            }
                        }
                    }

                    zipOutputStream.Finish();
                    zipOutputStream.Close();          // Stream and underlying stream are closed
                }

                zipAttachmentsFileStream.Close();

                // The finished archive is read back whole, and Content carries it as Base64 text.
                var attachmentBytes = File.ReadAllBytes(zipAttachmentsPath);

                // Only a non-empty archive becomes an attachment named KundenDateien.zip;
                // otherwise null is returned.
                if (attachmentBytes != null && attachmentBytes.Length != 0)
                {
                    addTicketAttachment = new AddTicketAttachment();
                    addTicketAttachment.Name = "KundenDateien.zip";
                    addTicketAttachment.Content = NcCryptographyHelper.Base64Encode(attachmentBytes);
                }
            }

            return addTicketAttachment;
        }

        /// <summary>
        /// Log-Daten, die dem Ticket beigefügt werde sollen.
        /// </summary>
        private AddTicketAttachment LogDateiAnhaengeErhalten()
        {
            AddTicketAttachment addTicketAttachment = null;

            // Takes top-level files in the log folder whose names start with framework or
            // migration. The prefixes differ, so no path appears twice as a dictionary key below.
            var frameworkLogFiles = Directory.GetFiles(env.LogVerzeichnis, "framework*");
            var migrationLogFiles = Directory.GetFiles(env.LogVerzeichnis, "migration*");

            string[] files = frameworkLogFiles.Concat(migrationLogFiles).ToArray();

            Dictionary<string, DateTime> lastWriteTimes = new Dictionary<string, DateTime>();

            for (int i = 0; i < files.Count(); i++)
            {
                DateTime dateTime = File.GetLastWriteTime(files[i]);
                lastWriteTimes.Add(files[i], dateTime);
            }

            // Newest write time comes first; OrderByDescending is stable, so equal times keep the
            // framework-before-migration order.
            var newestFirst = lastWriteTimes.OrderByDescending(a => a.Value);

            // Same temp path as ZipAttachments; this overwrites that archive after its bytes are
            // already in memory.
            var zipAttachmentsPath = Path.Combine(NcEnvironment.TempVerzeichnis, "Anhang.zip");

            FileStream fsOut = File.Create(zipAttachmentsPath);

            using (ZipOutputStream zipOutputStream = new ZipOutputStream(fsOut))
            {
                zipOutputStream.SetLevel(9); // 0-9, 9 being the highest compression
                byte[] buffer = new byte[4096];

                // Caps the count at 10; with 3 log files, maxFiles is 3.
                var maxFiles = lastWriteTimes.Count < 10 ? lastWriteTimes.Count : 10;
                int count = 0;

                // Takes the newest maxFiles entries; for example, of 14 log files the 10 most
                // recent are zipped and the 4 oldest skipped. With no log files the archive gets
                // no entries but is still written.
                foreach (var file in newestFirst)
                {
                    if (count >= maxFiles)
                    {
                        break;
                    }

                    ZipEntry entry = new ZipEntry(Path.GetFileName(file.Key));
                    entry.DateTime = DateTime.Now;
                    zipOutputStream.PutNextEntry(entry);

                    // Reads from a temp copy named after the source file; finally deletes it even
                    // if reading fails.
                    var tempFile = Path.Combine(NcEnvironment.TempVerzeichnis, new FileInfo(file.Key).Name);
                    try
                    {
                        File.Copy(file.Key, tempFile, true);

                        using (FileStream fileStream = File.OpenRead(tempFile))
                        {
                            // Using a fixed size buffer here makes no noticeable difference for output
                            // but keeps a lid on memory usage.
                            int sourceBytes;
                            do
                            {
                                sourceBytes = fileStream.Read(buffer, 0, buffer.Length);
                                zipOutputStream.Write(buffer, 0, sourceBytes);
                            } while (sourceBytes > 0);
                        }
                    }
                    finally
                    {
                        if (File.Exists(tempFile))
                        {
                            File.Delete(tempFile);
                        }
                    }

                    count++;
                }

                zipOutputStream.Finish();
                zipOutputStream.Close();              // Stream and underlying stream are closed
            }

            fsOut.Close();

            // The archive is read back whole; a non-empty one becomes LogDateien.zip as Base64,
            // otherwise null is returned.
            var fileBytes = File.ReadAllBytes(zipAttachmentsPath);

            if (fileBytes != null && fileBytes.Length != 0)
            {
                addTicketAttachment = new AddTicketAttachment();
                addTicketAttachment.Name = "LogDateien.zip";
                addTicketAttachment.Content = NcCryptographyHelper.Base64Encode(fileBytes);
            }

            return addTicketAttachment;
        }

        /// <summary>
        /// Hänge die aktuelle "AppSettings.sdf" dem Ticket an, abhängig davon, ob ein Mandant gewählt wurde oder nicht.
        /// </summary>
        private AddTicketAttachment AppSettingsAnhaengeErhalten()
        {
            AddTicketAttachment addTicketAttachment = null;
            var appSettingsPath = NcEnvironment.SpeicherortDatenbank;

            if (System.IO.File.Exists(appSettingsPath))
            {
                // Uses the local ReadAllBytes so that a file another handle holds open for writing
                // can still be read.
                var fileBytes = ReadAllBytes(appSettingsPath);

                // ReadAllBytes returns an array or throws, so a zero-byte file yields an
                // attachment with empty Base64 content.
                if (fileBytes != null)
                {
                    addTicketAttachment = new AddTicketAttachment();
                    addTicketAttachment.Name = "AppSettings.sdf";
                    addTicketAttachment.Content = NcCryptographyHelper.Base64Encode(fileBytes);
                }
            }

            return addTicketAttachment;
        }

        /// <summary>
        /// Array mit der vorgegebenen Größe initialisieren
        /// </summary>
        /// <typeparam name="T">Typ des Arrays</typeparam>
        /// <param name="length">Arraylänge</param>
        private T[] InitializeArray<T>(int length) where T : new()
        {
            // Creates length new T instances; 0 gives an empty array and a negative length throws
            // OverflowException.
            T[] array = new T[length];
            for (int i = 0; i < length; ++i)
            {
                array[i] = new T();
            }

            return array;
        }

        private static byte[] ReadAllBytes(string path)
        {
            byte[] bytes;
            using (var file = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                int index = 0;
                long fileLength = file.Length;
                // Length is taken once at open; files over Int32.MaxValue bytes cannot fit in one
                // array and throw IOException.
                if (fileLength > Int32.MaxValue)
                    throw new IOException("File too long");
                int count = (int)fileLength;

                bytes = new byte[count];
                // Read may return fewer bytes than asked, so index and count track progress: for
                // 10,000 bytes, a first read of 4096 leaves index 4096 and count 5904.
                while (count > 0)
                {
                    int n = file.Read(bytes, index, count);
                    // A 0 return before count reaches 0 means the file ended early, for example
                    // because it shrank after Length was read.
                    if (n == 0)
                        throw new InvalidOperationException("End of file reached before expected");
                    index += n;
                    count -= n;
                }
            }

            return bytes;
        }

        internal void ModulInfoHinzufuegen(string pModulName, Dictionary<string, string> pInfos)
        {
            // Dictionary.Add throws ArgumentException when pModulName was already added and
            // ArgumentNullException for a null name.
            mModulInfos.Add(pModulName, pInfos);
        }
    }
}
