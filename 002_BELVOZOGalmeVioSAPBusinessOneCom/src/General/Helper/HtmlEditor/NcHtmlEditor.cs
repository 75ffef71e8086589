/*
 * Writes an HTML description to a file, opens an external editor on that file, and watches the
 * file so each write is forwarded as HtmlTextOnChanged. The constructor saves the content and
 * starts watching. ShowHtmlEditor launches the editor afterwards, and DisposeLastWatcher ends the
 * watch. Exceptions are logged, not rethrown.
 */
using System;
using System.IO;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper.HtmlEditor
{
    public class NcHtmlEditor
    {
        public FileSystemWatcher mWatcher;
        public event EventHandler HtmlTextOnChanged;

        public String mPfad = "";

        public NcHtmlEditor(String pBeschreibung, String pPfad)
        {
            mPfad = pPfad;
            mWatcher = new FileSystemWatcher();
            SaveContentAndSetWatcher(pBeschreibung, mPfad);
        }
       
        public void ShowHtmlEditor(String pBeschreibung)
        {
            try
            {
                // The path reaches the editor Base64-encoded; a null path is encoded as an empty
                // string.
                NcHtmlEditorHelper.StartHtmlEditor(NcHtmlEditorHelper.Base64Encode(mPfad ?? ""));
            }
            catch (Exception ex) 
            {
                Framework.General.NcEnvironment.Log.Error(ex.Message);
            }
        }
       
        public void SaveContentAndSetWatcher(String pBeschreibung, String pPfad)
        { 
            try
            {
                // Aged directories are removed from the file's parent folder before the new
                // content is written there.
                NcHtmlEditorHelper.Delete30DaysOldDirectories(Path.GetDirectoryName(pPfad));
                NcHtmlEditorHelper.SaveHtmlEditorChanges(pBeschreibung, pPfad);
                WatchHtmlTextFile(pPfad);
            }
            catch (Exception ex) 
            {
                Framework.General.NcEnvironment.Log.Error(ex.Message);
            }
        }

        public void WatchHtmlTextFile(String pFilePfad)
        {
            mWatcher.Path = Path.GetDirectoryName(pFilePfad);
            mWatcher.Filter = Path.GetFileName(pFilePfad);
            mWatcher.NotifyFilter = NotifyFilters.LastWrite;
            // Each call adds another OnChanged subscription to the same watcher.
            mWatcher.Changed += new FileSystemEventHandler(OnChanged);
            mWatcher.EnableRaisingEvents = true;
        }

        private void OnChanged(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Raising is paused while subscribers run, so writes made during handling do not
                // re-enter; finally turns it back on.
                mWatcher.EnableRaisingEvents = false;
                // With no subscriber this throws, and the catch only logs it.
                HtmlTextOnChanged.Invoke(mWatcher, e);
            }
            catch (Exception ex)
            {
                mWatcher.EnableRaisingEvents = true;
                Framework.General.NcEnvironment.Log.Error(ex.Message);
            }
            finally { mWatcher.EnableRaisingEvents = true; }
        }

        public void DisposeLastWatcher()
        {
            // The watcher is disposed only while its filter still names the file at mPfad.
            if (mWatcher != null && mWatcher.Filter == Path.GetFileName(mPfad)) {
                 mWatcher.Dispose();
            }
        }
    }
}
