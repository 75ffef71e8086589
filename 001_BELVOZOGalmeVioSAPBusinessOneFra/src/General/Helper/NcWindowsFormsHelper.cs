using System;
using System.Threading;
using System.Windows.Forms;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    /// <summary>
    /// Zeigt Windows-Forms-Fenster des Add-Ons auf einem eigenen STA-Thread, da die Ereignisse des
    /// Clients nicht auf einem Thread mit Nachrichtenschleife ankommen.
    /// </summary>
    public static class NcWindowsFormsHelper
    {
        /// <summary>
        /// Erstellt das Fenster und zeigt es nicht modal mit eigener Nachrichtenschleife; gibt es
        /// zurück, sobald es erstellt ist.
        /// </summary>
        public static Form ShowForm(Func<Form> pCreateForm)
        {
            Form tmpForm = null;
            var tmpCreated = new ManualResetEvent(false);
            var tmpThread = new Thread(() =>
            {
                try
                {
                    tmpForm = pCreateForm();
                }
                finally
                {
                    tmpCreated.Set();
                }
                System.Windows.Forms.Application.Run(tmpForm);
            });
            tmpThread.SetApartmentState(ApartmentState.STA);
            tmpThread.IsBackground = true;
            tmpThread.Start();
            tmpCreated.WaitOne();
            return tmpForm;
        }

        /// <summary>
        /// Zeigt einen Dateidialog modal und wartet auf die Auswahl.
        /// </summary>
        public static DialogResult ShowFileDialog(FileDialog pDialog)
        {
            DialogResult tmpResult = DialogResult.Cancel;
            var tmpThread = new Thread(() => tmpResult = pDialog.ShowDialog());
            tmpThread.SetApartmentState(ApartmentState.STA);
            tmpThread.IsBackground = true;
            tmpThread.Start();
            tmpThread.Join();
            return tmpResult;
        }
    }
}
