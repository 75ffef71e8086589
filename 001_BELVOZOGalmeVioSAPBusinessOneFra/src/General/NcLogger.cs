/*
 * Writes add-on log lines to a daily text file, and Error and Fatal entries also to the @NCLOG
 * table. All callers go through the one Instance. Each public method passes its level to
 * Schreiben, which formats the message and appends a timestamped line under a lock. Failures while
 * logging are swallowed.
 */
using System;
using System.Globalization;
using System.IO;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General
{
    /// <summary>
    /// Protokoll des Add-Ons: schreibt jede Meldung in die Tagesdatei framework_JJJJMMTT.log im
    /// Log-Verzeichnis; Fehler gehen zusätzlich in die Tabelle @NCLOG.
    /// </summary>
    public class NcLogger
    {
        /// <summary>
        /// Created on first access to Instance; mLock guards this creation and also every file
        /// append.
        /// </summary>
        private static NcLogger mInstance;
        private static readonly object mLock = new object();
        private readonly string mLogVerzeichnis;

        /// <summary>
        /// The log directory is read once, so later changes in NcEnvironment do not affect this
        /// instance.
        /// </summary>
        private NcLogger()
        {
            mLogVerzeichnis = new NcEnvironment().LogVerzeichnis;
        }

        /// <summary>
        /// Einzige Instanz des Loggers.
        /// </summary>
        public static NcLogger Instance
        {
            get
            {
                lock (mLock)
                {
                    if (mInstance == null)
                    {
                        mInstance = new NcLogger();
                    }
                    return mInstance;
                }
            }
        }

        public void Info(string pMessage, params object[] pArgs)
        {
            Schreiben(NeLogLevel.Info, null, pMessage, pArgs);
        }

        public void Info(Exception pException, string pMessage, params object[] pArgs)
        {
            Schreiben(NeLogLevel.Info, pException, pMessage, pArgs);
        }

        public void Error(string pMessage, params object[] pArgs)
        {
            Schreiben(NeLogLevel.Error, null, pMessage, pArgs);
        }

        public void Error(Exception pException, string pMessage, params object[] pArgs)
        {
            Schreiben(NeLogLevel.Error, pException, pMessage, pArgs);
        }

        public void Fatal(Exception pException, string pMessage, params object[] pArgs)
        {
            Schreiben(NeLogLevel.Fatal, pException, pMessage, pArgs);
        }

        private void Schreiben(NeLogLevel pLogLevel, Exception pException, string pMessage, object[] pArgs)
        {
            // string.Format is only used when arguments are given, so a message without arguments
            // may contain literal braces.
            string tmpMessage = pArgs == null || pArgs.Length == 0 ? pMessage : string.Format(pMessage, pArgs);
            try
            {
                // Line layout: timestamp, level name, message, and, if there is an exception, its
                // full ToString() text on the following lines.
                string tmpZeile = string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd HH:mm:ss} {1} {2}{3}{4}", DateTime.Now, pLogLevel, tmpMessage,
                                                pException == null ? string.Empty : Environment.NewLine, pException == null ? string.Empty : pException.ToString());
                lock (mLock)
                {
                    // The file name is taken from the current date on each write, so a process
                    // running past midnight goes on in the next day's file.
                    File.AppendAllText(Path.Combine(mLogVerzeichnis, string.Format("framework_{0:yyyyMMdd}.log", DateTime.Now)), tmpZeile + Environment.NewLine);
                }
                // The file line is written first, so it remains even when the table insert fails;
                // that failure is swallowed by the catch.
                if (pLogLevel == NeLogLevel.Error || pLogLevel == NeLogLevel.Fatal)
                {
                    new NcDbNCLOG(new NcBusinessOneInterfaceItemModel()).InsertLog(pLogLevel, tmpMessage, pException);
                }
            }
            catch (Exception)
            {
                // Das Protokollieren darf den Ablauf nie unterbrechen.
            }
        }
    }
}
