/*
 * Brings the add-on's user-defined tables and fields in the SAP Business One company database up
 * to the schema level the code expects. UpdateRequired compares
 * NcEnvironment.LatestDatabaseVersion with the version reported by
 * NcEnvironment.GetCurrentDbVersion. UpgradeDatabase then runs the numbered steps DbV1 to DbV9 in
 * ascending order. It skips steps at or below the stored version and steps above the latest
 * version. Each step gathers helper output in a string passed by ref, seeds rows where needed, and
 * ends by writing its own number to the "DBVersion" setting through SetDbVersion. The step outputs
 * are shown together in one message box, while exceptions are logged and not rethrown.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Database
{
	using System;
	using System.Collections.Generic;
	using System.Text;
	using SAPbobsCOM;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
	using NcEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
	using SAPbouiCOM;

	/// <summary>
	/// Stateless static class: every step gets its SQL provider as a parameter, except the two
	/// seeding helpers, which each create their own NcBusinessOneInterfaceItemModel.
	/// </summary>
	internal static class NcDatabaseUpgrade
	{
		//---------------------------------------------------------------------
		public static bool UpdateRequired()
		{
			// The comparison is strict, so a stored version equal to or above the latest needs no
			// update. Example: latest 9 and stored 7 returns true; stored 9 returns false.
			if (NcEnvironment.LatestDatabaseVersion > NcEnvironment.GetCurrentDbVersion())
			{
				return true;
			}

			// Reached when the stored version is equal to or higher than the latest version.
			return false;
		}

		//---------------------------------------------------------------------
		public static void UpgradeDatabase()
		{
			// Collects the strings returned by each executed step, one AppendLine per step, for
			// the single message box at the end.
			StringBuilder errMsg = new StringBuilder();
			// SAP UI progress bar with a maximum of 100 and the stoppable flag set. The COM
			// reference is released in the finally block whether or not the upgrade throws.
			SAPbouiCOM.ProgressBar oProgressBar = NcEnvironment.SboApp.StatusBar.CreateProgressBar("ComSuite: Datenbankupdate...", 100, true);
			int latestDbVersion;
			int dbVersion;
			double calc;

			try
			{
				// A single provider instance is shared by every step DbV1 to DbV9 and by the
				// SetDbVersion call that closes each step.
				NiSQLAnbieter SQLAnbieter = new NcBusinessOneInterfaceItemModel();
				oProgressBar.Value = 0;
				oProgressBar.Text = "ComSuite: Datenbankupdate...";

				latestDbVersion = NcEnvironment.LatestDatabaseVersion;				
				dbVersion = 0;
				// The stored version read here decides the first step to run; it is read once, so
				// the version that each step writes does not change which later steps run.
				dbVersion = NcEnvironment.GetCurrentDbVersion();
				// Progress per step as a percentage of the latest version. Example: latest 9 gives
				// 11.11..., so after the ninth step the bar shows (int)(11.11 * 9) = 99 of 100.
				calc = (double)100 / latestDbVersion;

				// The first step needs no latest-version check, because it runs whenever nothing
				// has been recorded yet.
				if (dbVersion < 1)
					errMsg.AppendLine(DbV1(SQLAnbieter));

				// The bar advances after every step position, whether or not that step ran, so
				// skipped steps still move the progress forward.
				oProgressBar.Value = (int)(calc * 1);

				// From here on, step n runs only when latest > n - 1 and stored < n. Example: with
				// stored 3 and latest 6, DbV4, DbV5 and DbV6 run, and DbV7 to DbV9 are skipped.
				if (latestDbVersion > 1 && dbVersion < 2)
					errMsg.AppendLine(DbV2(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 2);

				// Same pattern for step 3: it runs only if the latest version is at least 3 and
				// the stored version is 2 or lower.
				if (latestDbVersion > 2 && dbVersion < 3)
					errMsg.AppendLine(DbV3(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 3);

				if (latestDbVersion > 3 && dbVersion < 4)
					errMsg.AppendLine(DbV4(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 4);

				if (latestDbVersion > 4 && dbVersion < 5)
					errMsg.AppendLine(DbV5(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 5);

				if (latestDbVersion > 5 && dbVersion < 6)
					errMsg.AppendLine(DbV6(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 6);

				if (latestDbVersion > 6 && dbVersion < 7)
					errMsg.AppendLine(DbV7(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 7);

				// Step 8 depends on the NCITEMTRAN Keywords column that DbV1 created as
				// alphanumeric, so running it out of order would find nothing to convert.
				if (latestDbVersion > 7 && dbVersion < 8)
					errMsg.AppendLine(DbV8(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 8);

				if (latestDbVersion > 8 && dbVersion < 9)
					errMsg.AppendLine(DbV9(SQLAnbieter));

				oProgressBar.Value = (int)(calc * 9);

				// Trim is needed because AppendLine adds a line break even when a step returned an
				// empty string. Only real text from a step opens the message box.
				if (errMsg.ToString().Trim().Length > 0)
					NcEnvironment.MessageBox(errMsg.ToString(), NeMessageBoxType.Standard);									

				// Stop is reached only on the success path. On an exception the bar is not stopped
				// here, but the finally block still releases it.
				oProgressBar.Stop();
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the caller gets no failure signal. Steps
				// that finished before the exception have already written their version number.
				NcEnvironment.Log.Error(ex, "Fehler beim Datenbankupdate: {0}", ex.ToString());
			}
			finally
			{
				// Releases the progress bar COM object through the helper, which takes the
				// variable by ref.
				NcDIAPIHelper.ComObjektFreigeben(ref oProgressBar);
			}
		}

		//---------------------------------------------------------------------
		private static string DbV9(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Adds a numeric Order column of length 10 to NCPROPERTYVALUE. Any messages from the
			// helper are appended to sqlResult for the caller's message box.
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUE", "Order", "Order", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");

			// The version is written regardless of what the helper put into sqlResult; that text
			// is only returned for display and is never checked.
			SetDbVersion("9", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV8(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Converts the NCITEMTRAN Keywords column, which DbV1 created as alphanumeric with
			// length 254, into a memo column. Unlike the AddField calls, this conversion needs the
			// SQL provider.
			NcDBHelper.ConvertAlphanumericColumnToMemoColumn("NCITEMTRAN", "Keywords", pSQLAnbieter, ref sqlResult);

			SetDbVersion("8", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV7(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Removes the Method and MessageCode columns from NCLOG. Both were added by DbV2, so
			// this step relies on that step having run before.
			NcDBHelper.RemoveField(ref sqlResult, "NCLOG", "Method");
			NcDBHelper.RemoveField(ref sqlResult, "NCLOG", "MessageCode");

			SetDbVersion("7", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV6(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;

			// Adds a memo column Value with length 16000 to NCCOMMONSETTINGS. The rows below are
			// then updated so that their value lands in this new column.
			NcDBHelper.AddField(ref sqlResult, "NCCOMMONSETTINGS", "Value", "Value", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");

			// Blocks the thread for three seconds between adding the column and reading and
			// updating rows through it.
			System.Threading.Thread.Sleep(3000);

			//< arrange Values
			NcDbNCCOMMONSETTINGS commSetting = new NcDbNCCOMMONSETTINGS(pSQLAnbieter);
			// Reads all settings rows through the same provider that the field addition and
			// SetDbVersion use.
			IList<NcDoNCCOMMONSETTINGS> commSettingList = commSetting.Select();
			// When Select returns null, the loop is skipped and only the column addition and the
			// version write happen.
			if (commSettingList != null)
			{
				foreach (NcDoNCCOMMONSETTINGS commSettingObj in commSettingList)
				{
					// The order matters: Name is copied into UValue before it is overwritten with
					// Code. Example: a row with Code "DBVersion" and Name "5" becomes UValue "5"
					// and Name "DBVersion".
					commSettingObj.UValue = commSettingObj.Name;
					commSettingObj.Name = commSettingObj.Code;
					// Each row is written back on its own, so a failure part-way leaves earlier
					// rows moved and later rows unchanged. The exception then reaches
					// UpgradeDatabase's catch, and version 6 is not recorded.
					commSetting.Update(commSettingObj);
				}
			}
			// >

			SetDbVersion("6", pSQLAnbieter);
			// Returns only the helper text from the field addition; the row updates add nothing to
			// it.
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV5(NiSQLAnbieter pSQLAnbieter)
		{
			// Valid values with their descriptions for the one-character ListType field added
			// below. "B" is also passed as that field's default value.
			Dictionary<string, string> ListTypes = new Dictionary<string, string>();
			ListTypes.Add("B", "Blacklist");
			ListTypes.Add("W", "Whitelist");

			string sqlResult = string.Empty;
			// Creates the table before adding its fields, because the fields refer to the table by
			// name. ItemPlatformCode is 50 characters long, the same length used for that field in
			// the DbV1 tables.
			NcDBHelper.AddTable("NCITEMBPGRPLIST", "NCITEMBPGRPLIST", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddField(ref sqlResult, "NCITEMBPGRPLIST", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMBPGRPLIST", "CustomerGroupCode", "CustomerGroupCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			// The only field in this file that passes a valid-values dictionary and a non-empty
			// default; all other AddField calls pass null and "".
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "ListType", "ListType", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, ListTypes, 1, false, "B");

			SetDbVersion("5", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV4(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// NCLOG Message and StackTrace were created by DbV2 as alphanumeric with length 254.
			// They are removed here so that they can be added again as memo columns with the same
			// names.
			NcDBHelper.RemoveField(ref sqlResult, "NCLOG", "Message");
			NcDBHelper.RemoveField(ref sqlResult, "NCLOG", "StackTrace");
			// Blocks for one second between removing the two columns and adding them again under
			// the same names.
			System.Threading.Thread.Sleep(1000);
			// The removals must come before these additions because the names are reused.
			// Reversing the order would add fields whose names already exist.
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "Message", "Message", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "StackTrace", "StackTrace", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 254, false, "");

			SetDbVersion("4", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV3(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Adds a two-character ActiveSource column to NCITEMPLATFORM, the same type and length
			// as the other *Source columns created in DbV1.
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "ActiveSource", "ActiveSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");

			SetDbVersion("3", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static string DbV2(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Creates the NCLOG table before its fields. DbV4 and DbV7 later change or remove
			// several of these fields.
			NcDBHelper.AddTable("NCLOG", "NCLOG", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "Date", "Date", BoFieldTypes.db_Date, BoFldSubTypes.st_None, null, 254, false, "");
			// Date and Time are both date-typed fields; the Time field differs only by the st_Time
			// subtype.
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "Time", "Time", BoFieldTypes.db_Date, BoFldSubTypes.st_Time, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "MessageCode", "MessageCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "Message", "Message", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "UserName", "UserName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "StackTrace", "StackTrace", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "LogLevel", "LogLevel", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLOG", "Method", "Method", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			// Adds the numeric Type field to NCPLATFORM. It must exist before the seeding call
			// below, because that call sets UType on the inserted platform.
			NcDBHelper.AddField(ref sqlResult, "NCPLATFORM", "Type", "Type", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");

			// Seeding runs on its own provider instance and logs its own errors, so a failed
			// insert does not stop DbV2 from recording version 2.
			StandardPlattformAnlegen();

			SetDbVersion("2", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		public static string DbV1(NiSQLAnbieter pSQLAnbieter)
		{
			string sqlResult = string.Empty;
			// Every AddTable call comes before any AddField, so every field below finds its table
			// already created. The first argument is the table name the fields refer to.
			NcDBHelper.AddTable("NCPLATFORM", "NCPLATFORM", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMPLATFORM", "NCITEMPLATFORM", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMTRAN", "NCITEMTRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMPRICE", "NCITEMPRICE", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMIMAGE", "NCITEMIMAGE", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMDOCUMENT", "NCITEMDOCUMENT", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMCATEGORY", "NCITEMCATEGORY", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMPROPERTY", "NCITEMPROPERTY", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMCROSS", "NCITEMCROSS", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCMANUFACTURER", "NCMANUFACTURER", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCSALESUNIT", "NCSALESUNIT", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCPROPERTY", "NCPROPERTY", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCPROPERTYVALUE", "NCPROPERTYVALUE", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCCATEGORY", "NCCATEGORY", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEMPROPERTYVALUE", "NCITEMPROPERTYVALUE", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCITEM", "NCITEM", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCLANGUAGE", "NCLANGUAGE", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCMANUFACTURERTRAN", "NCMANUFACTURERTRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCSALESUNITTRAN", "NCSALESUNITTRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCPROPERTYTRAN", "NCPROPERTYTRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCPROPERTYVALUETRAN", "NCPROPERTYVALUETRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCCATEGORYTRAN", "NCCATEGORYTRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCMIGRATION", "NCMIGRATION", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCMIGRATIONCONFIG", "NCMIGRATIONCONFIG", BoUTBTableType.bott_NoObject, ref sqlResult);
			// Here the first argument, NCSBOITEMINITCONFIG, differs from the second. The AddField
			// calls for this table further down use the first one.
			NcDBHelper.AddTable("NCSBOITEMINITCONFIG", "NCITEMINITCONFIG", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCUNITOFMEASUREMENT", "NCUNITOFMEASUREMENT", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCUNITOFMEASURETRAN", "NCUNITOFMEASURETRAN", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCUNITOFMEASUREVAL", "NCUNITOFMEASUREVAL", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCCOMMONSETTINGS", "NCCOMMONSETTINGS", BoUTBTableType.bott_NoObject, ref sqlResult);
			NcDBHelper.AddTable("NCTABLECODES", "NCTABLECODES", BoUTBTableType.bott_NoObject, ref sqlResult);
			// Code columns that point at an item-platform row use length 50, while platform,
			// category and other code columns use 30. Changing one side without the other can cut
			// off stored codes.
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "ItemCode", "ItemCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "PlatformCode", "PlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "EAN", "EAN", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "EANSource", "EANSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "Active", "Active", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 1, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "PricesSource", "PricesSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "CrossSellingSource", "CrossSellingSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "PropertiesSource", "PropertiesSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "ImagesSource", "ImagesSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPLATFORM", "DocumentsSource", "DocumentsSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			// Memo fields are created with length 16000, while alphanumeric text fields stay at
			// 254 or less.
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "Description", "Description", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "ShortDescription", "ShortDescription", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "MetaTitle", "MetaTitle", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "MetaDescription", "MetaDescription", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
			// Keywords starts out as an alphanumeric column with length 254. DbV8 later converts
			// it to a memo column.
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "Keywords", "Keywords", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "DescriptionSource", "DescriptionSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "ShortDescSource", "ShortDescSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "MetaTitleSource", "MetaTitleSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "MetaDescSource", "MetaDescSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "KeyWordsSource", "KeyWordsSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMTRAN", "TitleSource", "TitleSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "CustomerGroupCode", "CustomerGroupCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "QuantityFrom", "QuantityFrom", BoFieldTypes.db_Float, BoFldSubTypes.st_Quantity, null, 18, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "PriceFromDate", "PriceFromDate", BoFieldTypes.db_Date, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "PriceToDate", "PriceToDate", BoFieldTypes.db_Date, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "Price", "Price", BoFieldTypes.db_Float, BoFldSubTypes.st_Price, null, 18, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPRICE", "OldPrice", "OldPrice", BoFieldTypes.db_Float, BoFldSubTypes.st_Price, null, 18, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMIMAGE", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMIMAGE", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMIMAGE", "FileName", "FileName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMIMAGE", "Description", "Description", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			// NCITEMIMAGE gets an Order column here; DbV9 later adds a column of the same name and
			// shape to NCPROPERTYVALUE.
			NcDBHelper.AddField(ref sqlResult, "NCITEMIMAGE", "Order", "Order", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMDOCUMENT", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMDOCUMENT", "FileName", "FileName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMDOCUMENT", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMDOCUMENT", "Description", "Description", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMCATEGORY", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMCATEGORY", "CategoryCode", "CategoryCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTY", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTY", "PropertyCode", "PropertyCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTY", "PropertyValueCode", "PropertyValueCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTY", "VarRelevant", "VarRelevant", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 1, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMCROSS", "ItemPlatformCode", "ItemPlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMCROSS", "CrossItemCode", "CrossItemCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMCROSS", "CrossType", "CrossType", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 1, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTY", "ValueType", "ValueType", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 1, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUE", "PropertyCode", "PropertyCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORY", "ParentCode", "ParentCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORY", "PlatformCode", "PlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTYVALUE", "ItemPropertyCode", "ItemPropertyCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTYVALUE", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTYVALUE", "TextValue", "TextValue", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTYVALUE", "IntValue", "IntValue", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEMPROPERTYVALUE", "DoubleValue", "DoubleValue", BoFieldTypes.db_Float, BoFldSubTypes.st_Price, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "MasterItemCode", "MasterItemCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "ManufacturerCode", "ManufacturerCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "UnitOfMeasValCode", "UnitOfMeasValCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "UnitOfMeasFactor", "UnitOfMeasureFactor", BoFieldTypes.db_Float, BoFldSubTypes.st_Percentage, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "SalesUnitCode", "SalesUnitCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "CreateDate", "CreateDate", BoFieldTypes.db_Date, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "UpdateDate", "UpdateDate", BoFieldTypes.db_Date, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCITEM", "UnitsSource", "UnitsSource", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLANGUAGE", "PlatformCode", "PlatformCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLANGUAGE", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCLANGUAGE", "Default", "Default", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMANUFACTURERTRAN", "ManufacturerCode", "ManufacturerCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMANUFACTURERTRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMANUFACTURERTRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSALESUNITTRAN", "SalesUnitCode", "SalesUnitCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSALESUNITTRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSALESUNITTRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSALESUNITTRAN", "ShortName", "ShortName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYTRAN", "PropertyCode", "PropertyCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYTRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYTRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUETRAN", "PropertyValueCode", "PropertyValueCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUETRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUETRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCPROPERTYVALUETRAN", "ValueShortName", "ValueShortName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "CategoryCode", "CategoryCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "Description", "Description", BoFieldTypes.db_Memo, BoFldSubTypes.st_None, null, 16000, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "MetaTitle", "MetaTitle", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "MetaDescription", "MetaDescription", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "Keywords", "Keywords", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCCATEGORYTRAN", "Image", "Image", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMIGRATIONCONFIG", "MigrationCode", "MigrationCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 50, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMIGRATIONCONFIG", "DataType", "DataType", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMIGRATIONCONFIG", "Property", "Property", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCMIGRATIONCONFIG", "Value", "Value", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			// NCTABLECODES holds a NextNum counter column. NcTableCodeGenerator.NewCode, used when
			// seeding the language row, runs against tables created in this step.
			NcDBHelper.AddField(ref sqlResult, "NCTABLECODES", "NextNum", "NextNum", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSBOITEMINITCONFIG", "InitType", "InitType", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSBOITEMINITCONFIG", "Property", "Property", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 100, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSBOITEMINITCONFIG", "Value", "Value", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 254, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCSBOITEMINITCONFIG", "Copy", "Copy", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 2, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASURETRAN", "UnitOfMeasureCode", "UnitOfMeasureCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASURETRAN", "SysLangCode", "SysLangCode", BoFieldTypes.db_Numeric, BoFldSubTypes.st_None, null, 10, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASURETRAN", "Title", "Title", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASURETRAN", "ShortName", "ShortName", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASUREVAL", "UnitOfMeasureCode", "UnitOfMeasureCode", BoFieldTypes.db_Alpha, BoFldSubTypes.st_None, null, 30, false, "");
			NcDBHelper.AddField(ref sqlResult, "NCUNITOFMEASUREVAL", "Value", "Value", BoFieldTypes.db_Float, BoFldSubTypes.st_Percentage, null, 10, false, "");

			// Default settings are written only after every table, including NCCOMMONSETTINGS,
			// exists. They are also written before SetDbVersion stores version 1 in that same
			// table.
			CommonSettingsAnlegen();

			// The version is written even if helper calls above reported problems in sqlResult;
			// that text only reaches the user through the message box.
			SetDbVersion("1", pSQLAnbieter);
			return sqlResult;
		}

		//---------------------------------------------------------------------
		private static void SetDbVersion(string pVersion, NiSQLAnbieter pSQLAnbieter)
		{
			// Creates a new settings accessor on the given provider for each call, and stores the
			// version as a string under the key "DBVersion".
			NcDbNCCOMMONSETTINGS commSetting = new NcDbNCCOMMONSETTINGS(pSQLAnbieter);
			commSetting.SaveSetting("DBVersion", pVersion);
		}

		//---------------------------------------------------------------------
		private static void CommonSettingsAnlegen()
		{
			// Errors here are logged and swallowed, so DbV1 still goes on to record version 1 even
			// if the defaults could not be written.
			try
			{
				// Uses its own provider instance rather than the one passed to DbV1.
				NcDbNCCOMMONSETTINGS commSetting = new NcDbNCCOMMONSETTINGS(new NcBusinessOneInterfaceItemModel());
				//< Lizenzschlüssel
				string result = commSetting.GetSettingsValue("LicenseKey");
				// A default is written only when the setting is missing or empty, so a value that
				// is already stored is kept.
				if (string.IsNullOrEmpty(result))
				{
					commSetting.SaveSetting("LicenseKey", "unregistriert");
				}
				// >
				//< Brutto-Preispflege
				result = commSetting.GetSettingsValue("BruttoPreisPflege");
				// Same rule as for LicenseKey: "N" is written only when BruttoPreisPflege has no
				// value yet.
				if (string.IsNullOrEmpty(result))
				{
					commSetting.SaveSetting("BruttoPreisPflege", "N");
				}
				// >
			}
			catch (Exception ex)
			{
				// The exception is logged with its full text. Nothing is rethrown, so
				// UpgradeDatabase gets no error from this method.
				NcEnvironment.Log.Error(ex, "Fehler beim Anlegen der allgemeinen Einstellungen: {0}", ex.ToString());
			}
		}

		//---------------------------------------------------------------------
		private static void StandardPlattformAnlegen()
		{
			// Both inserts share one try block, so if the platform insert throws, the language row
			// is not inserted either.
			try
			{
				// Creates its own provider instead of using the one that DbV2 received.
				NiSQLAnbieter SQLAnbieter = new NcBusinessOneInterfaceItemModel();

				//< StandardPlattform anlegen
				NcDbNCPLATFORM platform = new NcDbNCPLATFORM(SQLAnbieter);
				NcDoNCPLATFORM platformObj = new NcDoNCPLATFORM();
				// The platform uses the fixed code "1". The language row below points to it
				// through UPlatformCode "1", so the two values must stay the same.
				platformObj.Code = "1";
				platformObj.Name = "- Standard -";
				// Writing UType works only because DbV2 added the NCPLATFORM Type field just
				// before calling this method.
				platformObj.UType = 1;
				platform.Insert(platformObj);
				// >

				//< Sprache anlegen - 1
				NcDbNCLANGUAGE language = new NcDbNCLANGUAGE(SQLAnbieter);
				NcDoNCLANGUAGE languageObj = new NcDoNCLANGUAGE();
				// The language code comes from NcTableCodeGenerator for NCLANGUAGE and is used as
				// both Code and Name.
				string code = NcTableCodeGenerator.NewCode("NCLANGUAGE");
				languageObj.Code = code;
				languageObj.Name = code;
				languageObj.UPlatformCode = "1";
				languageObj.USysLangCode = 9;
				language.Insert(languageObj);
				// >
			}
			catch (Exception ex)
			{
				// Errors are logged and swallowed, so DbV2 still records version 2 even if neither
				// seed row was written.
				NcEnvironment.Log.Error(ex, "Fehler beim Anlegen der Standard-Plattform: {0}", ex.ToString());
			}
		}
	}
}
