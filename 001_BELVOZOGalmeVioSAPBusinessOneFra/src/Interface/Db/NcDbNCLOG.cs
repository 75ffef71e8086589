using SAPbobsCOM;
using System;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using System.Data.SqlClient;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db
{
    public class NcDbNCLOG : NcDbNCLOGBase
    {
        public NcDbNCLOG(NiSQLAnbieter pSQLInterface)
            : base(pSQLInterface)
        {
        }

        public String GetNewCode()
        {
            // The format pads to nine digits, for example 41 becomes "000000042"; the ".##" part
            // has no effect on integers.
            String lPatternCode = "000000000.##";

            SQLInterface.SQLAnweisung = "select MAX(\"Code\") AS \"Code\" from \"@NCLOG\"";

            DataTable lDataTable = SQLInterface.SQLAbfrageAusfuehren();

            int lMaxCode = 0;
            if ((lDataTable.Rows.Count > 0))
            {
                // A text that does not parse, such as a null maximum on an empty table, leaves 0,
                // so the first code is "000000001".
                Int32.TryParse(lDataTable.Rows[0][0].ToString(), out lMaxCode);
            }
            // Taking MAX plus one without a lock can give two concurrent writers the same code.
            lMaxCode++;

            return lMaxCode.ToString(lPatternCode);
        }

        /// <summary>
        /// Eingefügt am 10.08.2018 als Ersatz für den Aufruf des WCF Connectors / SAPBO Addon zum Log erstellen.
        ///       Das WCF SAPBO Addon muss noch an verschiedenen Stellen eingebunden / verwendet werden. Um keine laufende Lösung zu
        ///       zerstören hier also zunächst die Lösung via direktem Datenbank-Befehl zum Einfügen des Log.
        /// </summary>
        /// <param name="pLogLevel"></param>
        /// <param name="pMessage"></param>
        /// <param name="pEx"></param>
        internal void InsertLog(NeLogLevel pLogLevel, String pMessage, Exception pEx)
        {
            SQLInterface.SQLAnweisung = string.Format("SELECT TOP 1 * FROM \"@NCLOG\"");
            DataTable logTable = SQLInterface.SQLAbfrageAusfuehren();
            // bei jungfräulichen Firmen gab es (bis mind. Patch 07) keine Tabelle NCLOG / @NCLOG - darum erst mal diese NPE abfangen
            if (logTable != null && logTable.Columns.Contains("U_Message"))
            {
                Company lCompany = null;
                try
                {
                    // The company object is needed for the user name; the finally block always
                    // calls CompanyFreigebeDatumSetzen, even when insert fails.
                    lCompany = NcEnvironment.CompanyErstellen();

                    //Einfügen des ausgewählten Datensatzes in die Datenbank mit dem Data Access Layer
                    NcDoNCLOG lDoNcLog = new NcDoNCLOG();

                    lDoNcLog.Code = GetNewCode();
                    lDoNcLog.Name = lDoNcLog.Code;
                    lDoNcLog.UDate = System.DateTime.Now;
                    // The time is stored as an HHmm integer, for example 14:05 becomes 1405;
                    // seconds are dropped.
                    lDoNcLog.UTime = Convert.ToInt32(System.DateTime.Now.ToString("HHmm", CultureInfo.InvariantCulture));
                    lDoNcLog.UMessage = pMessage;
                    lDoNcLog.UUserName = lCompany.UserName;

                    if (pEx != null)
                    {
                        lDoNcLog.UStackTrace = pEx.ToString();
                    }

                    lDoNcLog.ULogLevel = pLogLevel.ToString();

                    Insert(lDoNcLog);
                }
                finally
                {
                    NcEnvironment.CompanyFreigebeDatumSetzen();
                }
            }
        }
    }
}
