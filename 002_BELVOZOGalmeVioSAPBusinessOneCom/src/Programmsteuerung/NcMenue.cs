/*
 * Manages the add-on's entries in the SAP Business One client menus according to the license
 * state, and routes the client's menu, right-click and application events. Initialisieren hooks
 * the framework's startup and shutdown events. On startup, a missing or "unregistriert" license
 * key leads to only a registration menu. Otherwise the license is checked, and the PIM menus are
 * built only when that module reports licensed users. SboApp_MenuEvent dispatches menu UIDs to
 * views, and redirects four fixed UIDs to a migration path through MigrateWithShortcuts and
 * CheckKey. The right-click handler shows a context entry only on forms of type "150".
 */
using Imazen.WebP;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Info;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Registrierung;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelliste;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Programmsteuerung.Lizenz;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Programmsteuerung
{
	public class NcMenue
	{
		#region

		#region Felder

		/// <summary>
		/// Holds the single instance, created lazily by Instanz on first access.
		/// </summary>
		private static NcMenue mInstanz = null;

		/// <summary>
		/// Menu UIDs that trigger the shortcut migration. A UID's position in this list (0 to 3) is
		/// the index passed to StartMigrationWithShortcuts, so reordering the list changes which
		/// migration each UID starts.
		/// </summary>
		private static List<string> mkeyShortcuts = new List<string>() { "6113", "6114", "6115", "6116" };

		#endregion Felder

		#region Eigenschaften

		public static NcMenue Instanz => mInstanz = mInstanz == null ? new NcMenue() : mInstanz;

		#endregion Eigenschaften

		#region Konstruktoren

		private NcMenue()
		{
			//Konstuktor ist hier nicht relevant.
		}

		#endregion Konstruktoren

		#region Methoden

		/// <summary>
		/// Runs when the framework raises its startup event. Any exception is logged instead of
		/// thrown, so a failed start leaves the menus in whatever state they had reached.
		/// </summary>
		internal void StartUpShutDown_StartupEvent()
		{
			try
			{
				// Unregistered path: old entries are removed and only the registration menu is
				// built. Events are still registered so that the "NcRegister" entry works, and the
				// method returns before any license check.
				if (string.IsNullOrEmpty(NcEnvironment.GetLicenseKey()) || NcEnvironment.GetLicenseKey() == "unregistriert")
				{
					NcEnvironment.MustRegister = true;
					HauptmenueEintraegeEntfernen();
					RegisterMenuErstellen();
					AnwendungsEventsRegistrieren();
					Framework.General.NcEnvironment.MessageBox("Bitte registrieren Sie Ihre Lizenz im Menüpunkt:\nAdministration -> Definition -> GalmeVio ComSuite.", NeMessageBoxType.Standard);
					return;
				}

				NcEnvironment.MustRegister = false;
				NcEnvironment.CheckLicense();

				DateTime tmpValidDate = NcEnvironment.LicenseStatus.ValidToDate;

				// The application exits only when the license date lies before the server time and
				// its year is 2016 or later. An expired date with an earlier year falls through
				// and the add-on keeps starting.
				if (NcEnvironment.LicenseStatus.ValidToDate < NcEnvironment.GetServerTime())
				{
					if (NcEnvironment.LicenseStatus.ValidToDate.Year >= 2016)
					{
						System.Windows.Forms.Application.Exit();
						return;
					}
				}

				// Clears any entries left from an earlier start, so the PIM menus below are built
				// fresh.
				HauptmenueEintraegeEntfernen();
                

				// GetUsersByModule returns -1 both when the module is missing and on errors, so
				// the PIM menus appear only when a positive user count was read.
				if (GetUsersByModule(NeComSuiteModules.PIM) > 0)
					HauptmenueEintraegePIMErstellen();

				AnwendungsEventsRegistrieren();
			}
			catch (Exception ex)
			{
				Framework.General.NcEnvironment.Log.Error("Fehler beim Starten des Add-Ons: {0}", ex.ToString());
			}
		}
		/// <summary>
		/// Finds the module's entry by enum name in the license modules, then reads its
		/// "AnzahlBenutzer" child and parses the first value. For example, a value of "5" returns
		/// 5, while "0", a missing entry or no values return -1. A value that cannot be parsed
		/// shows a message box and also returns -1.
		/// </summary>
		private int GetUsersByModule(NeComSuiteModules pModule)
		{
			try
			{

				if (NcEnvironment.LicenseStatus.Modules.children.Count > 0)
				{
					NcModuleStatusReturn tmpCompanySettings;
					NcEnvironment.LicenseStatus.Modules.children.TryGetValue(pModule.ToString(), out tmpCompanySettings);

					if (tmpCompanySettings != null)
					{
						NcModuleStatusReturn tmpUserCount;
						tmpCompanySettings.children.TryGetValue("AnzahlBenutzer", out tmpUserCount);
						if (tmpUserCount != null)
							if (tmpUserCount.values.Length > 0)
								if (Convert.ToInt32(tmpCompanySettings.children["AnzahlBenutzer"].values[0]) > 0)
									return Convert.ToInt32(tmpCompanySettings.children["AnzahlBenutzer"].values[0]);
					}
				}
			}
			catch
			{
				Framework.General.NcEnvironment.MessageBox(string.Format("Fehler beim Auslesen der lizenzierten Benutzer für Modul {0}", pModule.ToString()), NeMessageBoxType.OkTicket);
			}

			// Reached for every case without a positive count, including after an exception.
			return -1;
		}

		/// <summary>
		/// Meldet die Menü-, Rechtsklick- und Anwendungsereignisse des Clients an; ein zweiter Aufruf
		/// meldet sie nicht doppelt an.
		/// </summary>
		private void AnwendungsEventsRegistrieren()
		{
			SAPbouiCOM.Application tmpApplication = Framework.General.NcEnvironment.SboApp;
			tmpApplication.MenuEvent -= SboApp_MenuEvent;
			tmpApplication.MenuEvent += SboApp_MenuEvent;
			tmpApplication.RightClickEvent -= SboApp_RightClickEvent;
			tmpApplication.RightClickEvent += SboApp_RightClickEvent;
			tmpApplication.AppEvent -= SBO_Application_AppEvent;
			tmpApplication.AppEvent += SBO_Application_AppEvent;
		}

		/// <summary>
		/// Subscribed by Initialisieren; removes all add-on menu entries when the framework shuts
		/// down.
		/// </summary>
		private void StartUpShutDown_ShutdownEvent()
		{
			HauptmenueEintraegeEntfernen();
		}

		/// <summary>
		/// Call once, before startup is raised. These handlers are added without first removing
		/// earlier subscriptions, unlike in AnwendungsEventsRegistrieren.
		/// </summary>
		public void Initialisieren()
		{
			Framework.General.NcEnvironment.StartUpShutDown.StartupEvent += StartUpShutDown_StartupEvent;
			Framework.General.NcEnvironment.StartUpShutDown.ShutdownEvent += StartUpShutDown_ShutdownEvent;
		}

		/// <summary>
		/// Builds the parent popup "NcDefinition" under client menu "43525" and the "NcRegister"
		/// entry under it. The popup must be added first, because the entry is attached to it by
		/// UID.
		/// </summary>
		public void RegisterMenuErstellen()
		{

            HauptmenueEintragHinzufuegen(BoMenuType.mt_POPUP, -1, $"GalmeVio ComSuite", UID: "NcDefinition", Parent: "43525");
			HauptmenueEintragHinzufuegen(BoMenuType.mt_STRING, -1, "Registrieren", UID: "NcRegister", Parent: "NcDefinition");


		}

		/// <summary>
		/// Builds the full PIM menu tree. "NcDefinition" is also created by RegisterMenuErstellen;
		/// since existing UIDs are skipped, whichever call runs first determines its properties.
		/// </summary>
		public void HauptmenueEintraegePIMErstellen()
		{
			// Parents come before children: each later entry looks up its parent by UID.
			HauptmenueEintragHinzufuegen(BoMenuType.mt_POPUP, -1, $"GalmeVio ComSuite", UID: "NcDefinition", Parent: "43525");

			HauptmenueEintragHinzufuegen(BoMenuType.mt_POPUP, -1, $"E-Commerce PIM", UID: "NcPimDefinition", Parent: "NcDefinition");


			HauptmenueEintragHinzufuegen(BoMenuType.mt_STRING, -1, "Einstellungen", UID: "NcPimEinstellungen", Parent: "NcPimDefinition");

			HauptmenueEintragHinzufuegen(BoMenuType.mt_STRING, -1, "Info zu GalmeVio ComSuite", UID: "NcInfo", Parent: "43564");

			HauptmenueEintragHinzufuegen(BoMenuType.mt_STRING, -1, "ComSuite - E-Commerce PIM Artikelliste", UID: "NcArtikelliste", Parent: "3072");

		}

		/// <summary>
		/// Each removal checks Exists first, so this can run before any entry was created, as the
		/// startup path does.
		/// </summary>
		public void HauptmenueEintraegeEntfernen()
		{
			HauptmenueEintragEntfernen("NcDefinition");
			HauptmenueEintragEntfernen("NcPimDefinition");
			HauptmenueEintragEntfernen("NcPimEinstellungen");
			HauptmenueEintragEntfernen("NcRegister");
			HauptmenueEintragEntfernen("NcInfo");
			HauptmenueEintragEntfernen("NcArtikelliste");
		}

		/// <summary>
		/// Adds one menu entry under Parent unless an entry with the same UID already exists, which
		/// makes repeated startup runs idempotent. Any exception, such as from an unknown Parent
		/// UID, is logged with the caption and not rethrown.
		/// </summary>
		private static void HauptmenueEintragHinzufuegen(BoMenuType boMenuType, int Position, string pCaption, string UID, string Parent)
		{
			if (Framework.General.NcEnvironment.SboApp.Menus.Exists(UID)) return;

			MenuCreationParams boMenuParams = (MenuCreationParams)Framework.General.NcEnvironment.SboApp.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);
			try
			{
				boMenuParams.Type = boMenuType;
				boMenuParams.Position = Position;
				boMenuParams.String = pCaption;
				boMenuParams.UniqueID = UID;
				// The icon path is built from the application's startup folder, so the image file
				// must sit in its "Resources" subfolder.
				boMenuParams.Image = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "Resources\\Icon_ComSuite_20x20_grau.png");

				Framework.General.NcEnvironment.SboApp.Menus.Item(Parent).SubMenus.AddEx(boMenuParams);
			}
			catch (Exception ex)
			{
				Framework.General.NcEnvironment.Log.Error(ex, "Hauptmenü \"{0}\" konnte nicht hinzugefügt werden: {1}", pCaption, ex.Message);
			}
		}

		private static void HauptmenueEintragEntfernen(string pMenuUID)
		{
			if (Framework.General.NcEnvironment.SboApp.Menus.Exists(pMenuUID))
			{
				Framework.General.NcEnvironment.SboApp.Menus.RemoveEx(pMenuUID);
			}
		}

		//*********************************************************************************
		//   Event Filter Layer. 
		//
		//   The application events will be filtered and distributed in this function.
		//********************************************************************************/

		public static void SBO_Application_AppEvent(BoAppEventTypes EventType)
		{
			// Shutdown, company change and server termination all lead to the same framework
			// shutdown; other application events are ignored.
			switch (EventType)
			{
				case BoAppEventTypes.aet_ShutDown:
				case BoAppEventTypes.aet_CompanyChanged:
				case BoAppEventTypes.aet_ServerTerminition:
					Framework.General.NcEnvironment.StartUpShutDown.Shutdown();
					break;
			}
		}

		/// <summary>
		/// Menüereignisbehandlung
		/// </summary>
		/// <param name="pVal"></param>
		/// <param name="BubbleEvent"></param>
		public static void SboApp_MenuEvent(ref MenuEvent pVal, out bool BubbleEvent)
		{
			// Always true, so the client continues its own handling of every menu event, including
			// those handled here.
			BubbleEvent = true;
			string tmpMenuID = pVal.MenuUID;
			// Shortcut UIDs are mapped to "Migrate" so that one switch case handles all four. The
			// original UID is still passed on to find the shortcut index.
			if (!string.IsNullOrEmpty(mkeyShortcuts.FirstOrDefault(s => s == tmpMenuID)))
				tmpMenuID = "Migrate";

			try
			{
				// Only the before-action phase is handled; after-action events for the same click
				// do nothing here.
				if (!pVal.BeforeAction) return;

				switch (tmpMenuID)
				{
					case "NcRegister":
						NcRegistrationV tmpRegistrationView = new NcRegistrationV();
						tmpRegistrationView.BindControlsAsync().Wait();
						tmpRegistrationView.Show();
						break;

					case "NCITEMECOM":
						// Reads the value of edit-text item "5" on the active form and passes it
						// to the view model. The active form is expected to have that item;
						// otherwise the exception goes to the outer catch and is logged as fatal.
						var tmpArtikelpflege = new NcArtikelpflegeVM(((EditText)Framework.General.NcEnvironment.SboApp.Forms.ActiveForm.Items.Item("5").Specific).Value);

						if (!tmpArtikelpflege.ArtikelInComSuite())
						{
							// If the item is not yet in ComSuite and the user answers anything but
							// Yes, nothing is opened.
							if (Framework.General.NcEnvironment.MessageBox("Der Artikel wurde in der ComSuite noch nicht angelegt. Soll der Artikel jetzt in der ComSuite angelegt werden?", NeMessageBoxType.YesNo) != NeMessageBoxReturnValue.Yes)
								return;
						}

						tmpArtikelpflege.ArtikeldatenLaden(false);
						// Wait blocks the client's event thread until the view has been created
						// and shown.
						Framework.General.NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpArtikelpflege).Wait();
						break;

					case "NcPimEinstellungen":
						try
						{
							// This case and "NcArtikelliste" show errors to the user with message
							// and stack trace. Failures in the other cases reach the outer catch
							// and are only logged.
							Framework.General.NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(new NcEinstellungenVM(NeEinstellungenTabs.Allgemein)).Wait();
						}
						catch (Exception ex)
						{
							Framework.General.NcEnvironment.MessageBox(string.Format("{0}{1}{1}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace), NeMessageBoxType.OkTicket);
						}
						break;

					case "NcArtikelliste":

						try
						{
							NcArtikellisteVM tmpArtikellisteVM = new NcArtikellisteVM();
							Framework.General.NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpArtikellisteVM).Wait();
						}
						catch (Exception ex)
						{
							Framework.General.NcEnvironment.MessageBox(string.Format("{0}{1}{1}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace), NeMessageBoxType.OkTicket);
						}
						break;

					case "NcInfo":
						new NcComSuiteInfo().Show();
						break;
					case "Migrate":
						MigrateWithShortcuts(pVal.MenuUID);
						break;

				}
			}

			catch (Exception ex)
			{
				Framework.General.NcEnvironment.Log.Fatal(ex, "Fehler beim Öffnen der ComSuite: {0}", ex.StackTrace);
			}
		}

		/// <summary>
		/// Starts a migration only for UIDs in mkeyShortcuts; any other UID does nothing. Data must
		/// be loaded before the migration starts. Errors are shown with message and stack trace
		/// rather than thrown.
		/// </summary>
		public static void MigrateWithShortcuts(string pMenuUID)
		{
			int keyShortcutIndex;
			if (CheckKey(pMenuUID,out keyShortcutIndex))
			{
				try {


					NcMigrationLandingPageVM tmpLandingPageVM = new NcMigrationLandingPageVM(null);

					
					tmpLandingPageVM.LoadData();
					tmpLandingPageVM.StartMigrationWithShortcuts(keyShortcutIndex);
				}

				catch (Exception ex)
				{
					Framework.General.NcEnvironment.MessageBox(string.Format("{0}{1}{1}{1}{2}", ex.Message, Environment.NewLine, ex.StackTrace), NeMessageBoxType.OkTicket);
				}
			}
		}

		/// <summary>
		/// Returns true with the UID's list position, so "6115" yields index 2. Otherwise it
		/// returns false with index 0. Because 0 is also a valid index for "6113", callers must
		/// check the return value, not the index.
		/// </summary>
		public static bool CheckKey(string pMenuUID,out int keyShortcutIndex)
		{
			keyShortcutIndex = 0;
			try
			{
				string tmpKeyShortcut = mkeyShortcuts.FirstOrDefault(key => key == pMenuUID);
				if (!string.IsNullOrEmpty(tmpKeyShortcut)) {

					keyShortcutIndex = mkeyShortcuts.FindIndex(key => key == tmpKeyShortcut);
					return true;
				}
			}

			catch (Exception ex)
			{
				Framework.General.NcEnvironment.MessageBox("Shortcut könnte nicht überprüft werden! " + Environment.NewLine + ex.Message,
										 NeMessageBoxType.Standard);
			}
			return false;
		}


		/// <summary>
		/// Shows the "NCITEM" context popup when a right-click on a form of type "150" is in its
		/// before phase, adding it only once. For any other form, or any event not in its before
		/// phase, the popup is removed if present. BubbleEvent stays true throughout.
		/// </summary>
		internal static void SboApp_RightClickEvent(ref ContextMenuInfo eventInfo, out bool BubbleEvent)
		{
			BubbleEvent = true;

			if (Framework.General.NcEnvironment.SboApp.Forms.ActiveForm.TypeEx == "150" && eventInfo.BeforeAction == true)
			{
				if (eventInfo.EventType == BoEventTypes.et_RIGHT_CLICK)
				{
					if (!Framework.General.NcEnvironment.SboApp.Menus.Exists("NCITEM"))
					{
						RechtsklickmenueHinzufuegen("NCITEM", "NCITEMECOM", "ComSuite: E-Commerce PIM", 0);
						return;
					}
				}
			}
			else
			{
				if (Framework.General.NcEnvironment.SboApp.Menus.Exists("NCITEM"))
				{
					RechtsklickmenueEntfernen("NCITEM");
				}
			}
		}

		/// <summary>
		/// Adds a popup under client menu "1280", then reuses the same parameter object, changed to
		/// a string entry, to add subUID inside it. The popup must be added first, because the
		/// second AddEx looks it up by UID. The position set for the popup is kept for the entry.
		/// All exceptions are swallowed without logging.
		/// </summary>
		public static void RechtsklickmenueHinzufuegen(string UID, string subUID, string subname, int pos = 0)
		{
			try
			{
				MenuCreationParams creationPackage = null;
				creationPackage = (MenuCreationParams)Framework.General.NcEnvironment.SboApp.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);

				creationPackage.Type = BoMenuType.mt_POPUP;
				creationPackage.UniqueID = UID;
				creationPackage.Enabled = true;
				creationPackage.Position = pos;
				Framework.General.NcEnvironment.SboApp.Menus.Item("1280").SubMenus.AddEx(creationPackage);
				// Only Type, UniqueID, String and Enabled are reassigned, so the entry inherits
				// every other setting from the popup.
				creationPackage.Type = BoMenuType.mt_STRING;
				creationPackage.UniqueID = subUID;
				creationPackage.String = subname;
				creationPackage.Enabled = true;
				Framework.General.NcEnvironment.SboApp.Menus.Item(UID).SubMenus.AddEx(creationPackage);
			}
			catch
			{

			}
		}

		/// <summary>
		/// Removes the context popup from client menu "1280". Any exception, for example when the
		/// UID is absent, is swallowed silently.
		/// </summary>
		public static void RechtsklickmenueEntfernen(string UID)
		{
			try
			{
				MenuCreationParams creationPackage = null;
				creationPackage = (MenuCreationParams)Framework.General.NcEnvironment.SboApp.CreateObject(BoCreatableObjectType.cot_MenuCreationParams);

				Framework.General.NcEnvironment.SboApp.Menus.Item("1280").SubMenus.RemoveEx(UID);
			}
			catch
			{
			}
		}

		#endregion Methoden

		#endregion
	}


}
