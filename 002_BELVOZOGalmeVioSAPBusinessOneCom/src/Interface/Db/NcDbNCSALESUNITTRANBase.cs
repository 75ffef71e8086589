/*
 * Maps the "@NCSALESUNITTRAN" user table to NcDoNCSALESUNITTRAN objects through one shared
 * NiSQLAnbieter. Reads build a SELECT whose columns are aliased as "NCSALESUNITTRAN.<column>", run
 * it, and hand the DataTable to FillDOs, which reads exactly those aliases. Update turns fields
 * that differ from OriginalValues into a SET list and matches the row by the original Code. Insert
 * writes all six columns plus any custom fields. Both writes clear Modified after executing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db 
{
	public class NcDbNCSALESUNITTRANBase : NcDb
	{
		#region "Datenelemente"
		private NiSQLAnbieter mSQLInterface;
		#endregion

		#region "Konstanten"
		/// <summary>
		/// Prepended to the table name in TABLE_NAME and in the UPDATE and INSERT targets; it is
		/// empty by default.
		/// </summary>
		private string mTABLE_NAME_PREFIX = "";
		private string mTABLE_NAME = "@NCSALESUNITTRAN";
		private string mTABLE_NAME_CLEAN = "NCSALESUNITTRAN";
		private string mSTANDARD_SELECT_STATEMENT = string.Empty;
		#endregion

		#region "Objektinitialisierung"
		public NcDbNCSALESUNITTRANBase(NiSQLAnbieter pSQLInterface) {
			this.mSQLInterface = pSQLInterface;
		}
		#endregion

		#region "Eigenschaften"
		public virtual string TABLE_NAME_PREFIX {
			set { mTABLE_NAME_PREFIX = value; }
			get { return mTABLE_NAME_PREFIX; }
		}

		public virtual string TABLE_NAME {
			set { mTABLE_NAME = value; }
			get {
				return string.Format("\"{0}{1}\" AS {2}", mTABLE_NAME_PREFIX, mTABLE_NAME, mTABLE_NAME_CLEAN);
			}
		}

		/// <summary>
		/// Each quoted alias is the key FillDOs reads from the DataRow, so a column renamed here
		/// must also be renamed there.
		/// </summary>
		private static string mALLE_SPALTEN =
			" NCSALESUNITTRAN.\"Code\" AS \"NCSALESUNITTRAN.Code\", "
			+ "NCSALESUNITTRAN.\"Name\" AS \"NCSALESUNITTRAN.Name\", "
			+ "NCSALESUNITTRAN.\"U_SalesUnitCode\" AS \"NCSALESUNITTRAN.U_SalesUnitCode\", "
			+ "NCSALESUNITTRAN.\"U_SysLangCode\" AS \"NCSALESUNITTRAN.U_SysLangCode\", "
			+ "NCSALESUNITTRAN.\"U_Title\" AS \"NCSALESUNITTRAN.U_Title\", "
			+ "NCSALESUNITTRAN.\"U_ShortName\" AS \"NCSALESUNITTRAN.U_ShortName\"";

		public static string ALLE_SPALTEN {
			get { return mALLE_SPALTEN; }
		}

		/// <summary>
		/// Built on first read and then cached, so changing TABLE_NAME_PREFIX or TABLE_NAME
		/// afterwards no longer changes it.
		/// </summary>
		public virtual string STANDARD_SELECT_STATEMENT {
			get {
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT)) {
					mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}

				return mSTANDARD_SELECT_STATEMENT;
			}
		}

		public virtual NiSQLAnbieter SQLInterface {
			get { return mSQLInterface; }
		}
		#endregion

		#region "Gemeinsame Objektoperationen (CRUDL)"
		/// <summary>
		/// Dictionary entries are added as parameters in enumeration order. A null DataTable yields
		/// an empty list. Mapped rows come back marked as from the database and unmodified.
		/// </summary>
		public virtual IList<NcDoNCSALESUNITTRAN> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields) {
			IList<NcDoNCSALESUNITTRAN> result = new List<NcDoNCSALESUNITTRAN>();

			mSQLInterface.SQLAnweisung = pSQLStatement;

			if (pParameter != null) {
				foreach (KeyValuePair<string, object> kvp in pParameter) {
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}

			var dataTable = mSQLInterface.SQLAbfrageAusfuehren();

			if (dataTable == null) {
				return result;
			}

			result = FillDOs(dataTable, true, false, pCustomFields);

			return result;
		}

		public virtual IList<NcDoNCSALESUNITTRAN> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields) {
			IList<NcDoNCSALESUNITTRAN> result = new List<NcDoNCSALESUNITTRAN>();

			if (pDataTable == null) {
				return result;
			}

			// For every column, null, DBNull (whose ToString is empty) and empty strings all
			// become a null property.
			foreach (DataRow row in pDataTable.Rows) {
				var doelem = new NcDoNCSALESUNITTRAN();
				if (row["NCSALESUNITTRAN.Code"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.Code"].ToString())) {
					doelem.Code = null;
				} else {
					doelem.Code = NcCastHelper.ConvertTo(row["NCSALESUNITTRAN.Code"], String.Empty);
				}
				if (row["NCSALESUNITTRAN.Name"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.Name"].ToString())) {
					doelem.Name = null;
				} else {
					doelem.Name = NcCastHelper.ConvertTo(row["NCSALESUNITTRAN.Name"], String.Empty);
				}
				if (row["NCSALESUNITTRAN.U_SalesUnitCode"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.U_SalesUnitCode"].ToString())) {
					doelem.USalesUnitCode = null;
				} else {
					doelem.USalesUnitCode = NcCastHelper.ConvertTo(row["NCSALESUNITTRAN.U_SalesUnitCode"], String.Empty);
				}
				if (row["NCSALESUNITTRAN.U_SysLangCode"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.U_SysLangCode"].ToString())) {
					doelem.USysLangCode = null;
				} else {
					// The value is parsed as a double with en-GB number format and then passed to
					// Convert.ToInt32, which rounds half to even. For example, "3.0" gives 3 and
					// 2.5 gives 2.
					doelem.USysLangCode = Convert.ToInt32(Convert.ToDouble(row["NCSALESUNITTRAN.U_SysLangCode"], CultureInfo.GetCultureInfo("en-GB").NumberFormat));
				}
				if (row["NCSALESUNITTRAN.U_Title"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.U_Title"].ToString())) {
					doelem.UTitle = null;
				} else {
					doelem.UTitle = NcCastHelper.ConvertTo(row["NCSALESUNITTRAN.U_Title"], String.Empty);
				}
				if (row["NCSALESUNITTRAN.U_ShortName"] == null || String.IsNullOrEmpty(row["NCSALESUNITTRAN.U_ShortName"].ToString())) {
					doelem.UShortName = null;
				} else {
					doelem.UShortName = NcCastHelper.ConvertTo(row["NCSALESUNITTRAN.U_ShortName"], String.Empty);
				}

				if (pCustomFields != null) {
					foreach (var customField in pCustomFields) {
						// Custom values are read by the same name used as the key, so a name
						// absent from the DataTable makes the row indexer throw.
						doelem.CustomFields.Add(customField, row[customField]);
					}
				}

				doelem.IsFromDB = pIsFromDB;
				doelem.Modified = pModified;
				result.Add(doelem);
			}
			return result;
		}

		public virtual IList<NcDoNCSALESUNITTRAN> Select() {
			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// Any non-null list, even an empty one, takes the custom branch. Each name is appended
		/// unquoted after "NCSALESUNITTRAN.", so ["U_X"] adds ", NCSALESUNITTRAN.U_X " before FROM.
		/// </summary>
		public virtual IList<NcDoNCSALESUNITTRAN> Select(IList<string> pCustomFields) {

			if (pCustomFields != null) {

				string customSelectStatement;
				customSelectStatement = string.Format("SELECT {0} ", ALLE_SPALTEN);

				foreach (var customField in pCustomFields) {
					customSelectStatement = string.Format("{0}, NCSALESUNITTRAN.{1} ", customSelectStatement,
						customField);
				}

				customSelectStatement = string.Format("{0} FROM {1}", customSelectStatement, TABLE_NAME);

				return Select(customSelectStatement, null, pCustomFields);
			}

			return Select(STANDARD_SELECT_STATEMENT, null, null);
		}

		/// <summary>
		/// Returns 0 when no table comes back; otherwise it returns the first cell of the first
		/// row, the COUNT result.
		/// </summary>
		public virtual int SelectCount() {
			mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			var dTable = mSQLInterface.SQLAbfrageAusfuehren();

			if (dTable == null) {
				return 0;
			}

			return Convert.ToInt32(dTable.Rows[0][0]);

		}

		/// <summary>
		/// Sets only fields that are not null and differ from OriginalValues, so a property cannot
		/// be cleared to null this way. Without OriginalValues every non-null field counts as
		/// changed and is written.
		/// </summary>
		public virtual NcDoNCSALESUNITTRAN Update(NcDoNCSALESUNITTRAN pDo, string pWhereBedingung, IDictionary<string, object> pParameter) {

			// An unmodified object is returned as is, without adding parameters or running SQL.
			if (!pDo.Modified) {
				return pDo;
			}

			var originalrecord = (NcDoNCSALESUNITTRAN)pDo.OriginalValues ?? new NcDoNCSALESUNITTRAN();

			// Uses the raw prefixed name without the alias that TABLE_NAME adds.
			var updateStatement = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.Code != null
				&& !pDo.Code.Equals(originalrecord.Code)) {
				// A changed Code goes through "@NewCode" so it cannot collide with the "@Code"
				// WHERE parameter. The extra format argument is not referenced, so values reach
				// the database only as parameters.
				updateStatement = string.Format("{0} \"Code\"=@NewCode, ", updateStatement, pDo.Code);
				mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
			}

			if (pDo.Name != null
				&& !pDo.Name.Equals(originalrecord.Name)) {
				updateStatement = string.Format("{0} \"Name\"=@Name, ", updateStatement, pDo.Name);
				mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			}

			if (pDo.USalesUnitCode != null
				&& !pDo.USalesUnitCode.Equals(originalrecord.USalesUnitCode)) {
				updateStatement = string.Format("{0} \"U_SalesUnitCode\"=@USalesUnitCode, ", updateStatement, pDo.USalesUnitCode);
				mSQLInterface.ParameterHinzufuegen("@USalesUnitCode", pDo.USalesUnitCode);
			}

			// A null original value counts as different, so a set USysLangCode is then written.
			if (pDo.USysLangCode != null) {
				if (!pDo.USysLangCode.Equals(originalrecord.USysLangCode)) {
					updateStatement = string.Format("{0} \"U_SysLangCode\"=@USysLangCode, ", updateStatement, pDo.USysLangCode);
					mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
				}
			}

			if (pDo.UTitle != null
				&& !pDo.UTitle.Equals(originalrecord.UTitle)) {
				updateStatement = string.Format("{0} \"U_Title\"=@UTitle, ", updateStatement, pDo.UTitle);
				mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			}

			if (pDo.UShortName != null
				&& !pDo.UShortName.Equals(originalrecord.UShortName)) {
				updateStatement = string.Format("{0} \"U_ShortName\"=@UShortName, ", updateStatement, pDo.UShortName);
				mSQLInterface.ParameterHinzufuegen("@UShortName", pDo.UShortName);
			}

			if (pDo.CustomFields != null) {
				foreach (var customField in pDo.CustomFields) {
					// Every custom field is written on each update, changed or not, with its key
					// used unquoted as both column and parameter name.
					updateStatement = string.Format("{0} {1}=@{1}, ", updateStatement, customField.Key, customField.Key);
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
				}
			}

			// Every SET entry ends with ", ", so its absence means no field was appended; Modified
			// then stays true.
			if (updateStatement.LastIndexOf(", ") <= 0) {
				// wenn in der where Query alle Eigenschaften (Felder) zu einem
				// Objekt/Datensatz abgefragt werden, sind alle Felder gleich und es kann
				// keine Aktualisierung durchgeführt werden. Das haben wir bei den Do-Objekten
				// und deren Ableitungen des Prozessing sichergestellt. Das hier ist ein Fallback
				// für den vermutlich nie auftritt
				return pDo;
			}

			// Cuts the trailing separator, for example "SET  \"Name\"=@Name, " becomes "SET
			// \"Name\"=@Name", and the WHERE text is appended after it.
			updateStatement = updateStatement.Substring(0, updateStatement.LastIndexOf(", "));

			updateStatement = string.Format("{0} {1}", updateStatement, pWhereBedingung);

			mSQLInterface.SQLAnweisung = updateStatement;

			// WHERE parameters are added after the SET parameters; the overload below adds "@Code"
			// with the original Code, while a changed Code is set through "@NewCode".
			if (pParameter != null) {
				foreach (var kvp in pParameter) {
					mSQLInterface.ParameterHinzufuegen(kvp.Key, kvp.Value);
				}
			}

			mSQLInterface.SQLBefehlAusfuehren(false);

			// Cleared only after the command ran; if execution throws, Modified stays true.
			pDo.Modified = false;
			return pDo;
		}

		public virtual NcDoNCSALESUNITTRAN Update(NcDoNCSALESUNITTRAN pDo) {

			var whereCondition = " WHERE ";

			IDictionary<string, object> whereParameters = new Dictionary<string, object>();

			NcDoNCSALESUNITTRAN originalrecord = null;

			if (pDo.OriginalValues == null) {
				originalrecord = pDo;
			} else {
				originalrecord = (NcDoNCSALESUNITTRAN)pDo.OriginalValues;
			}

			whereCondition = string.Format("{0} \"Code\"=@Code AND ", whereCondition);
			whereParameters.Add("@Code", originalrecord.Code);
			// Cuts the "AND " suffix again, leaving " WHERE  \"Code\"=@Code " for the single key
			// column.
			whereCondition = whereCondition.Substring(0, whereCondition.LastIndexOf("AND "));

			return Update(pDo, whereCondition, whereParameters);

		}

		public virtual NcDoNCSALESUNITTRAN Insert(NcDoNCSALESUNITTRAN pDo) {

			mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", "
				+ "\"U_SalesUnitCode\", \"U_SysLangCode\", \"U_Title\", \"U_ShortName\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);

			if (pDo.CustomFields != null) {
				foreach (var customField in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", mSQLInterface.SQLAnweisung, customField.Key);
				}
			}

			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			mSQLInterface.SQLAnweisung = string.Format("{0} {1}", mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, "
				+ "@USalesUnitCode, @USysLangCode, @UTitle, @UShortName");

			if (pDo.CustomFields != null) {
				foreach (var customField in pDo.CustomFields) {
					mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", mSQLInterface.SQLAnweisung, customField.Key);
				}
			}

			mSQLInterface.SQLAnweisung = string.Format("{0}) ", mSQLInterface.SQLAnweisung);

			mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			mSQLInterface.ParameterHinzufuegen("@USalesUnitCode", pDo.USalesUnitCode);
			mSQLInterface.ParameterHinzufuegen("@USysLangCode", pDo.USysLangCode);
			mSQLInterface.ParameterHinzufuegen("@UTitle", pDo.UTitle);
			mSQLInterface.ParameterHinzufuegen("@UShortName", pDo.UShortName);

			if (pDo.CustomFields != null) {
				foreach (var customField in pDo.CustomFields) {
					mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", customField.Key), customField.Value);
				}
			}

			mSQLInterface.SQLBefehlAusfuehren(false);

			// After the insert the object is flagged the same way as a freshly selected one.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}

		#endregion

	}
}
