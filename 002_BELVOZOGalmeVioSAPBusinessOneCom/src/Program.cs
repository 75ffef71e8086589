/*
 * Starts the add-on: it registers a last-resort exception logger, connects to the Business One
 * client, initialises the shared environment, runs startup and enters the UI framework's run loop.
 * Any exception caught in Main or reaching the app domain is logged as fatal and ends the
 * application.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using SAPbouiCOM;
using SAPbouiCOM.Framework;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite
{
    /// <summary>
    /// Stellt den Einstiegspunkt für die ComSuite dar
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] pArgs)
        {
            SAPbouiCOM.Framework.Application oApp = null;

            try
            {
                // The handler is attached before connecting, so failures from here on are logged
                // even when they escape the try block.
                System.AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                // Verbindung mit SBO aufbauen
                if (pArgs.Length < 1)
                {
                    // With no argument the framework's default constructor is used; otherwise the
                    // first argument is passed to it.
                    oApp = new SAPbouiCOM.Framework.Application();
                }
                else
                {
                    oApp = new SAPbouiCOM.Framework.Application(pArgs[0]);
                }

                // The environment gets the SBO application object before Startup, and Run comes
                // last because it keeps Main in the framework loop until the add-on stops.
                BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.Initialisieren(SAPbouiCOM.Framework.Application.SBO_Application);
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.StartUpShutDown.Startup();
                oApp.Run();
            }
            catch (Exception oEx)
            {
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.Log.Fatal(oEx, "Unbehandelter Fehler in der ComSuite. Add-On wird beendet: {0}", oEx.StackTrace);
                System.Windows.Forms.Application.Exit();
            }
        }

        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Objects that are not exceptions are not logged, but the application exits in either
            // case.
            if (e.ExceptionObject != null && e.ExceptionObject is Exception)
            {
                Exception ex = e.ExceptionObject as Exception;
                BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.Log.Fatal(ex, "Unbehandelter Fehler in der ComSuite. Add-On wird beendet: {0}", ex.StackTrace);
            }
            System.Windows.Forms.Application.Exit();
        }

    }
}
