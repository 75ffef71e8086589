/*
 * Settings view model whose five commands each open a dialog or wizard through
 * NcEnvironment.ViewService. The two initialization commands and the service-mode command first
 * show an NcWartungsmodusVM dialog and continue only if its WartungsmodusAktiv flag is set once
 * the awaited call returns. Initialization then opens NcInitializeSBOFieldsVM with
 * NeInitType.Master or NeInitType.Slave. The service mode walks a fixed table list and asks, per
 * table, whether to clear it. Errors from the dialog-opening commands are shown in a message box
 * with message and stack trace, while service-mode errors are only logged.
 */
using Microsoft.Win32;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen
{
	public class NcAllgemeineEinstellungenVM : NcBaseVM
	{
		/// <summary>
		/// Parent settings view model handed in by the constructor; the base class receives null
		/// instead.
		/// </summary>
		private NcEinstellungenVM mEinstellungenVM;

		public ICommand HauptartikelInitialisierungCommand { get; protected set; }

		public ICommand VariantenartikelInitialisierungCommand { get; protected set; }

		public ICommand MigrationWizardCommand { get; protected set; }

		public ICommand GenerateMasterCommand { get; protected set; }

		public ICommand OpenServiceModeCommand { get; protected set; }

		public NcAllgemeineEinstellungenVM(NcEinstellungenVM pEinstellungenVM)
			: base(null)
		{
			mEinstellungenVM = pEinstellungenVM;

			// Runs in the constructor so every command property is set before a view binds to it.
			AddCommands();
		}

		#region Events

		/// <summary>
		/// The flag is read only after the awaited dialog call returns; if it is false nothing else
		/// happens and no message is shown.
		/// </summary>
		private async Task HauptartikelInitialisierungStarten()
		{
			NcWartungsmodusVM tmpWartungsmodusVM = new NcWartungsmodusVM();
			tmpWartungsmodusVM.LoadData();
			await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpWartungsmodusVM, null, true);

			if (tmpWartungsmodusVM.WartungsmodusAktiv)
			{
				NcInitializeSBOFieldsVM tmpVM = new NcInitializeSBOFieldsVM(new NcBusinessOneInterfaceItemModel(), NeInitType.Master);
				tmpVM.LoadData();
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
			}
        }

		/// <summary>
		/// Same gate and sequence as the master initialization, differing only in NeInitType.Slave.
		/// </summary>
		private async Task VariantenartikelInitialisierungStarten()
		{
			NcWartungsmodusVM tmpWartungsmodusVM = new NcWartungsmodusVM();
			tmpWartungsmodusVM.LoadData();
			await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpWartungsmodusVM, null, true);

			if (tmpWartungsmodusVM.WartungsmodusAktiv)
			{
                NcInitializeSBOFieldsVM tmpVM = new NcInitializeSBOFieldsVM(new NcBusinessOneInterfaceItemModel(), NeInitType.Slave);
				tmpVM.LoadData();
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
            }
        }

		private void AddCommands()
		{
			// The lambda wraps the awaited task in try/catch so a failure in either dialog reaches
			// the user as a message box instead of escaping the command.
			HauptartikelInitialisierungCommand = new NcCommand(async parameter =>
			{
				try
				{
					await HauptartikelInitialisierungStarten();
				}
				catch (Exception ex)
				{
					NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
				}
			});
			VariantenartikelInitialisierungCommand = new NcCommand(async parameter =>
			{
				try
				{
					await VariantenartikelInitialisierungStarten();
				}
				catch (Exception ex)
				{
					NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
				}
			});
			MigrationWizardCommand = new NcCommand(OpenMigrationWizard);
			GenerateMasterCommand = new NcCommand(OpenMasterGenerator);
			OpenServiceModeCommand = new NcCommand(OpenServiceMode);
		}

		/// <summary>
		/// Only the first step's view model (mSchritt1VM) loads data before the wizard is shown.
		/// </summary>
		private async void OpenMasterGenerator(object pParameter)
		{
			try
			{
				NcVariantenZusammenfuehrenStoreVM tmpVM = new NcVariantenZusammenfuehrenStoreVM();
				tmpVM.mSchritt1VM.LoadData();
				await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
			}
			catch (Exception ex)
			{
				NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
			}
		}

		private async void OpenMigrationWizard(object pParameter)
		{
			try
			{
                // The landing page is built with a null argument and loads its data before it is
                // displayed.
                NcMigrationLandingPageVM tmpVM = new NcMigrationLandingPageVM(null);
                tmpVM.LoadData();
                await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, false);
            }
			catch (Exception ex)
			{
				NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
			}
		}

		private async void OpenServiceMode(object pParameter)
		{
			try
			{
				// A false result ends the command silently, without clearing any table.
				if (!await CheckServiceModePassword())
				{
					return;
				}

				// List order is prompt order: Cancel stops all remaining tables, No skips just the
				// current one. Example: answering Yes, No, Cancel to the first three prompts
				// clears only NCITEMBPGRPLIST and leaves every later table untouched.
				List<string> tmpListTables = new List<string>();
				tmpListTables.Add("NCITEMBPGRPLIST");
				tmpListTables.Add("NCLOG");
				tmpListTables.Add("NCPLATFORM");
				tmpListTables.Add("NCITEMPLATFORM");
				tmpListTables.Add("NCITEMTRAN");
				tmpListTables.Add("NCITEMPRICE");
				tmpListTables.Add("NCITEMDOCUMENT");
				tmpListTables.Add("NCITEMCATEGORY");
				tmpListTables.Add("NCCATEGORY");
				tmpListTables.Add("NCCATEGORYTRAN");
				tmpListTables.Add("NCITEMPROPERTY");
				tmpListTables.Add("NCITEMCROSS");
				tmpListTables.Add("NCMANUFACTURER");
				tmpListTables.Add("NCSALESUNIT");
				tmpListTables.Add("NCPROPERTY");
				tmpListTables.Add("NCPROPERTYVALUE");
				tmpListTables.Add("NCITEMPROPERTYVALUE");
				tmpListTables.Add("NCITEM");
				tmpListTables.Add("NCLANGUAGE");
				tmpListTables.Add("NCMANUFACTURERTRAN");
				tmpListTables.Add("NCSALESUNITTRAN");
				tmpListTables.Add("NCPROPERTYTRAN");
				tmpListTables.Add("NCPROPERTYVALUETRAN");
				tmpListTables.Add("NCMIGRATION");
				tmpListTables.Add("NCMIGRATIONCONFIG");
                tmpListTables.Add("NCSBOITEMINITCONFIG");
                tmpListTables.Add("NCUNITOFMEASUREMENT");
                tmpListTables.Add("NCUNITOFMEASURETRAN");
                tmpListTables.Add("NCUNITOFMEASUREVAL");
                tmpListTables.Add("NCCOMMONSETTINGS");
				tmpListTables.Add("NCTABLECODES");

				// One provider instance is reused for every clear in the loop.
				NiSQLAnbieter tmpNiSQLAnbieter = new NcBusinessOneInterfaceItemModel();
				foreach (string tmpTableItem in tmpListTables)
				{
					NeMessageBoxReturnValue tmpPurgeReturnValue = NcEnvironment.MessageBox($"Wollen Sie wirklich die Tabelle {tmpTableItem} leeren?", NeMessageBoxType.YesNoCancel);
					if (tmpPurgeReturnValue == NeMessageBoxReturnValue.Cancel)
					{
						break;
					}

					if (tmpPurgeReturnValue == NeMessageBoxReturnValue.Yes)
					{
						// Each table is cleared as soon as it is confirmed, so tables cleared
						// earlier stay cleared when the user later cancels or a later clear
						// throws; a throw ends the loop and goes to the catch below.
						NcDBHelper.ClearTable(tmpTableItem, tmpNiSQLAnbieter);
					}
				}
			}
			catch (Exception e)
			{
				// Unlike the other commands, this path writes only to the log and shows no message
				// box, so the user sees nothing when a clear fails.
				NcEnvironment.Log.Error(e, "Fehler beim öffnen des Wartungsmodus: {0}", e.ToString());
			}
		}

		/// <summary>
		/// Shows the NcWartungsmodusVM dialog and reports its WartungsmodusAktiv flag as read after
		/// the awaited call; the two initialization methods repeat these steps inline.
		/// </summary>
		private async Task<bool> CheckServiceModePassword()
		{
			NcWartungsmodusVM tmpVM = new NcWartungsmodusVM();
			tmpVM.LoadData();
			await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM, null, true);

			return tmpVM.WartungsmodusAktiv;
		}

		#endregion
	}
}
