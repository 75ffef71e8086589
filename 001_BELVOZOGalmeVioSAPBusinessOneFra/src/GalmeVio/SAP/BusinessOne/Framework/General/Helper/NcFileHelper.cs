/*
 * Shows a multi-select open-file dialog through NcWindowsFormsHelper.ShowFileDialog and returns
 * the chosen paths as a list. The parameterless overload passes an all-files filter to the other
 * one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace GalmeVio.SAP.BusinessOne.Framework.General.Helper
{
    public static class NcFileHelper
    {
        /// <summary>
        /// Dateiauswahl ohne Filter (alle Dateien).
        /// </summary>
        public static List<string> GetFilesFromDialog()
        {
            return GetFilesFromDialog("Alle Dateien|*.*");
        }

        /// <summary>
        /// pFilter uses the OpenFileDialog syntax of description|pattern pairs; a malformed string
        /// makes the Filter setter throw.
        /// </summary>
        public static List<string> GetFilesFromDialog(string pFilter)
        {
            OpenFileDialog tmpDialog = new OpenFileDialog();
            tmpDialog.Multiselect = true;
            // Only existing files can be picked, so every returned path named an existing file
            // when it was chosen.
            tmpDialog.CheckFileExists = true;
            tmpDialog.Filter = pFilter;
            tmpDialog.InitialDirectory = @"C:\";
            // Cancel or an empty selection gives an empty list, never null.
            if (NcWindowsFormsHelper.ShowFileDialog(tmpDialog) != DialogResult.OK || tmpDialog.FileNames.Length == 0)
            {
                return new List<string>();
            }

            return tmpDialog.FileNames.ToList();
        }
    }
}
