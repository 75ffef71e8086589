using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.HtmlEditor
{
    /// <summary>
    /// File work around the external HTML editor: starts the editor, writes and reads the
    /// description files it edits and removes their directories.
    /// </summary>
    public static class NcHtmlEditorHelper
    {
        /// <summary>
        /// Name of the environment variable that holds the path (or a command name on PATH) of
        /// the external HTML editor program, e.g. stubs/HtmlEditor/html-editor.
        /// </summary>
        public const string HTML_EDITOR_VARIABLE = "COMSUITE_HTML_EDITOR";

        /// <summary>
        /// Directories older than this many days are removed by Delete30DaysOldDirectories.
        /// </summary>
        private const int MAX_ALTER_TAGE = 30;

        /// <summary>
        /// Starts the external HTML editor program named by the environment variable
        /// COMSUITE_HTML_EDITOR, with pDateiArgument (the Base64-encoded file path) as its only
        /// argument. The program gets an already closed standard input, so it cannot take the
        /// client's input, and runs on its own: the call does not wait for it.
        /// </summary>
        /// <exception cref="InvalidOperationException">The environment variable is not set.</exception>
        public static void StartHtmlEditor(string pDateiArgument)
        {
            string tmpProgramm = Environment.GetEnvironmentVariable(HTML_EDITOR_VARIABLE);
            if (string.IsNullOrWhiteSpace(tmpProgramm))
            {
                throw new InvalidOperationException($"Kein HTML-Editor eingestellt: die Umgebungsvariable {HTML_EDITOR_VARIABLE} ist leer.");
            }

            ProcessStartInfo tmpStartInfo = new ProcessStartInfo(tmpProgramm, "\"" + pDateiArgument + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true
            };

            using (Process tmpProzess = Process.Start(tmpStartInfo))
            {
                tmpProzess.StandardInput.Close();
            }
        }

        /// <summary>
        /// Base64 of the UTF-8 bytes of pText.
        /// </summary>
        public static string Base64Encode(string pText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(pText));
        }

        /// <summary>
        /// Deletes the subdirectories of pVerzeichnis last written more than 30 days ago. A missing
        /// or empty pVerzeichnis is ignored.
        /// </summary>
        public static void Delete30DaysOldDirectories(string pVerzeichnis)
        {
            if (string.IsNullOrEmpty(pVerzeichnis) || !Directory.Exists(pVerzeichnis))
            {
                return;
            }

            DateTime tmpGrenze = DateTime.Now.AddDays(-MAX_ALTER_TAGE);
            foreach (DirectoryInfo tmpVerzeichnis in new DirectoryInfo(pVerzeichnis).GetDirectories())
            {
                if (tmpVerzeichnis.LastWriteTime < tmpGrenze)
                {
                    tmpVerzeichnis.Delete(true);
                }
            }
        }

        /// <summary>
        /// Writes pBeschreibung (null as empty text) as UTF-8 to pPfad, creating its directory.
        /// </summary>
        public static void SaveHtmlEditorChanges(string pBeschreibung, string pPfad)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(pPfad));
            File.WriteAllText(pPfad, pBeschreibung ?? string.Empty, new UTF8Encoding(false));
        }

        /// <summary>
        /// Reads the text the editor left in pPfad, while the editor may still hold the file open.
        /// </summary>
        public static string ReadHtmlEditorChanges(string pPfad)
        {
            using (FileStream tmpStream = new FileStream(pPfad, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            using (StreamReader tmpReader = new StreamReader(tmpStream, Encoding.UTF8))
            {
                return tmpReader.ReadToEnd();
            }
        }

        /// <summary>
        /// Deletes the description directory with its files. Missing directories are ignored and
        /// failures only logged, since this runs while a form closes.
        /// </summary>
        public static void DeleteTextFileDirectory(string pVerzeichnis)
        {
            try
            {
                if (!string.IsNullOrEmpty(pVerzeichnis) && Directory.Exists(pVerzeichnis))
                {
                    Directory.Delete(pVerzeichnis, true);
                }
            }
            catch (Exception ex)
            {
                Framework.General.NcEnvironment.Log.Error(ex.Message);
            }
        }
    }
}
