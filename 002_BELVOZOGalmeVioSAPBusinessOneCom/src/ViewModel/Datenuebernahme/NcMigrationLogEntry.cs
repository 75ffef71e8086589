/*
 * Holds one migration log line: an item code, a message, and a timestamp set when the entry is
 * created. DatumString exposes that timestamp as text for binding and parses edits back into
 * Datum.
 */
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcMigrationLogEntry : NcBaseVM
    {
        public DateTime Datum
        {
            get;
            set;
        }

        /// <summary>
        /// Formatting and parsing both use the current culture. Text that cannot be parsed makes
        /// Convert.ToDateTime throw a FormatException.
        /// </summary>
        public String DatumString
        {
            get
            {
                return this.Datum.ToString();
            }
            set
            {
                this.Datum = Convert.ToDateTime(value);
            }
        }

        public String ItemCode
        {
            get;
            set;
        }

        public String Message
        {
            get;
            set;
        }

        public NcMigrationLogEntry(String pItemCode, String pMessage)
            : base(null)
        {
            // The timestamp is local time at construction.
            this.Datum = DateTime.Now;
            this.ItemCode = pItemCode;
            this.Message = pMessage;
        }
    }
}
