/*
 * Reads and writes the "@NCITEM" user table as NcDoNCITEM objects. Each operation sets the
 * statement text on the one SQL provider given to the constructor, then adds named parameters to
 * it, then runs it, and keeps that order within each call. A SELECT returns a DataTable whose
 * columns carry the "NCITEM.<column>" aliases from ALLE_SPALTEN, and FillDOs turns each row into
 * an object. The Modified and IsFromDB flags track object state: FillDOs sets them from its
 * arguments, Update clears Modified after writing, and Insert sets IsFromDB and clears Modified.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Globalization;
	
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
	
	public class NcDbNCITEMBase : Framework.Interface.Db.NcDb
	{
		/// <summary>
		/// Every statement this class builds uses this provider. Statement text and parameters are
		/// placed on it between the start of a call and its execution.
		/// </summary>
		private NiSQLAnbieter mSQLInterface;
		
		/// <summary>
		/// Joined directly in front of mTABLE_NAME, with no separator, in TABLE_NAME, UPDATE and
		/// INSERT. It is empty by default.
		/// </summary>
		private string mTABLE_NAME_PREFIX="";
		
		private string mTABLE_NAME="@NCITEM";
		
		/// <summary>
		/// TABLE_NAME uses this as the table alias, so the "NCITEM." qualifiers in ALLE_SPALTEN and
		/// in Select(IList&lt;string&gt;) resolve. The TABLE_NAME setter does not change it.
		/// </summary>
		private string mTABLE_NAME_CLEAN="NCITEM";
		
		/// <summary>
		/// Each column is aliased as "NCITEM.&lt;column&gt;", and FillDOs reads rows by exactly
		/// these aliases. A column added here must also be read there, and a result that lacks one
		/// of these aliases makes FillDOs fail at the row indexer.
		/// </summary>
		private static string mALLE_SPALTEN=" NCITEM.\"Code\" AS \"NCITEM.Code\"," +
			" NCITEM.\"Name\" AS \"NCITEM.Name\"," +
			" NCITEM.\"U_MasterItemCode\" AS \"NCITEM.U_MasterItemCode\"," +
			" NCITEM.\"U_ManufacturerCode\" AS \"NCITEM.U_ManufacturerCode\"," +
			" NCITEM.\"U_UnitOfMeasValCode\" AS \"NCITEM.U_UnitOfMeasValCode\"," +
			" NCITEM.\"U_UnitOfMeasFactor\" AS \"NCITEM.U_UnitOfMeasFactor\"," +
			" NCITEM.\"U_SalesUnitCode\" AS \"NCITEM.U_SalesUnitCode\"," +
			" NCITEM.\"U_CreateDate\" AS \"NCITEM.U_CreateDate\"," +
			" NCITEM.\"U_UpdateDate\" AS \"NCITEM.U_UpdateDate\"," +
			" NCITEM.\"U_UnitsSource\" AS \"NCITEM.U_UnitsSource\"";
		
		/// <summary>
		/// Filled on the first read of STANDARD_SELECT_STATEMENT.
		/// </summary>
		private string mSTANDARD_SELECT_STATEMENT=string.Empty;
		
		public NcDbNCITEMBase(NiSQLAnbieter pSQLInterface)
		{
			mSQLInterface = pSQLInterface;
		}
		
		public virtual string TABLE_NAME_PREFIX
		{
			get
			{
				return this.mTABLE_NAME_PREFIX;
			}
			set
			{
				this.mTABLE_NAME_PREFIX = value;
			}
		}
		
		public virtual string TABLE_NAME
		{
			get
			{
				// With the default fields this yields "\"@NCITEM\" AS NCITEM", and a prefix of "X"
				// gives "\"X@NCITEM\" AS NCITEM". The setter replaces only the base name, not the
				// prefix or the alias.
				return string.Format("\"{0}{1}\" AS {2}", this.mTABLE_NAME_PREFIX, this.mTABLE_NAME, this.mTABLE_NAME_CLEAN);
			}
			set
			{
				this.mTABLE_NAME = value;
			}
		}
		
		public static string ALLE_SPALTEN
		{
			get
			{
				return mALLE_SPALTEN;
			}
		}
		
		public virtual string STANDARD_SELECT_STATEMENT
		{
			get
			{
				// The text is built once from TABLE_NAME, so changing TABLE_NAME or
				// TABLE_NAME_PREFIX after the first read leaves the cached text unchanged.
				if (string.IsNullOrEmpty(mSTANDARD_SELECT_STATEMENT))
				{
					this.mSTANDARD_SELECT_STATEMENT = string.Format("SELECT {0} FROM {1}", ALLE_SPALTEN, TABLE_NAME);
				}
				return this.mSTANDARD_SELECT_STATEMENT;
			}
		}
		
		public virtual NiSQLAnbieter SQLInterface
		{
			get
			{
				return mSQLInterface;
			}
		}
		
		/// <summary>
		/// Runs pSQLStatement with the given parameters, added in the dictionary's enumeration
		/// order, and maps the result through FillDOs as unmodified rows from the database. A null
		/// DataTable gives an empty list. Each name in pCustomFields must be a column of the
		/// result, because FillDOs reads it by that name.
		/// </summary>
		public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> Select(string pSQLStatement, Dictionary<string, object> pParameter, IList<string> pCustomFields)
		{
			IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> result = new List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM>();
			this.mSQLInterface.SQLAnweisung = pSQLStatement;
			if (pParameter != null)
			{
				foreach (KeyValuePair<string, object> pair in pParameter)
				{
					this.mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
				}
			}
			DataTable table = this.mSQLInterface.SQLAbfrageAusfuehren();
			if (table == null)
			{
				return result;
			}
			// Mapping...
			return FillDOs(table, true, false, pCustomFields);
		}
		
		public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> FillDOs(DataTable pDataTable, bool pIsFromDB, bool pModified, IList<string> pCustomFields)
		{
			IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> result = new List<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM>();
			if (pDataTable == null)
			{
				return result;
			}
			
			foreach (DataRow row in pDataTable.Rows)
			{
				BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM ncDoNCITEM = new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM();
				// A DBNull value becomes an empty string through ToString. So here and in every
				// check below, both database NULLs and empty strings become null properties.
				if (row["NCITEM.Code"] == null || string.IsNullOrEmpty(row["NCITEM.Code"].ToString()))
				{
					ncDoNCITEM.Code = null;
				}
				else
				{
					ncDoNCITEM.Code = NcCastHelper.ConvertTo<string>(row["NCITEM.Code"], string.Empty);
				}
				if (row["NCITEM.Name"] == null || string.IsNullOrEmpty(row["NCITEM.Name"].ToString()))
				{
					ncDoNCITEM.Name = null;
				}
				else
				{
					ncDoNCITEM.Name = NcCastHelper.ConvertTo<string>(row["NCITEM.Name"], string.Empty);
				}
				if (row["NCITEM.U_MasterItemCode"] == null || string.IsNullOrEmpty(row["NCITEM.U_MasterItemCode"].ToString()))
				{
					ncDoNCITEM.UMasterItemCode = null;
				}
				else
				{
					ncDoNCITEM.UMasterItemCode = NcCastHelper.ConvertTo<string>(row["NCITEM.U_MasterItemCode"], string.Empty);
				}
				if (row["NCITEM.U_ManufacturerCode"] == null || string.IsNullOrEmpty(row["NCITEM.U_ManufacturerCode"].ToString()))
				{
					ncDoNCITEM.UManufacturerCode = null;
				}
				else
				{
					ncDoNCITEM.UManufacturerCode = NcCastHelper.ConvertTo<string>(row["NCITEM.U_ManufacturerCode"], string.Empty);
				}
				if (row["NCITEM.U_UnitOfMeasValCode"] == null || string.IsNullOrEmpty(row["NCITEM.U_UnitOfMeasValCode"].ToString()))
				{
					ncDoNCITEM.UUnitOfMeasValCode = null;
				}
				else
				{
					ncDoNCITEM.UUnitOfMeasValCode = NcCastHelper.ConvertTo<string>(row["NCITEM.U_UnitOfMeasValCode"], string.Empty);
				}
				if (row["NCITEM.U_UnitOfMeasFactor"] == null || string.IsNullOrEmpty(row["NCITEM.U_UnitOfMeasFactor"].ToString()))
				{
					ncDoNCITEM.UUnitOfMeasFactor = null;
				}
				else
				{
					// The factor is parsed with the en-GB number format, so a string value such as
					// "2.5" reads as 2.5. A value that cannot be converted throws.
					ncDoNCITEM.UUnitOfMeasFactor = Convert.ToDouble(row["NCITEM.U_UnitOfMeasFactor"], CultureInfo.GetCultureInfo("en-GB").NumberFormat);
				}
				if (row["NCITEM.U_SalesUnitCode"] == null || string.IsNullOrEmpty(row["NCITEM.U_SalesUnitCode"].ToString()))
				{
					ncDoNCITEM.USalesUnitCode = null;
				}
				else
				{
					ncDoNCITEM.USalesUnitCode = NcCastHelper.ConvertTo<string>(row["NCITEM.U_SalesUnitCode"], string.Empty);
				}
				if (row["NCITEM.U_CreateDate"] == null || string.IsNullOrEmpty(row["NCITEM.U_CreateDate"].ToString()))
				{
					ncDoNCITEM.UCreateDate = null;
				}
				else
				{
					// Dates are parsed from the value's string form by
					// NcDateTimeHelper.ParseExtended, not cast from the column type.
					ncDoNCITEM.UCreateDate = NcDateTimeHelper.ParseExtended(row["NCITEM.U_CreateDate"].ToString());
				}
				if (row["NCITEM.U_UpdateDate"] == null || string.IsNullOrEmpty(row["NCITEM.U_UpdateDate"].ToString()))
				{
					ncDoNCITEM.UUpdateDate = null;
				}
				else
				{
					ncDoNCITEM.UUpdateDate = NcDateTimeHelper.ParseExtended(row["NCITEM.U_UpdateDate"].ToString());
				}
				if (row["NCITEM.U_UnitsSource"] == null || string.IsNullOrEmpty(row["NCITEM.U_UnitsSource"].ToString()))
				{
					ncDoNCITEM.UUnitsSource = null;
				}
				else
				{
					ncDoNCITEM.UUnitsSource = NcCastHelper.ConvertTo<string>(row["NCITEM.U_UnitsSource"], string.Empty);
				}
				if (pCustomFields != null)
				{
					foreach (string customField in pCustomFields)
					{
						// Custom values are stored as read from the row, DBNull included, with no
						// conversion.
						ncDoNCITEM.CustomFields.Add(customField, row[customField]);
					}
				}
				// The caller sets these flags; Select passes true and false, which marks the
				// objects as loaded and unchanged.
				ncDoNCITEM.IsFromDB = pIsFromDB;
				ncDoNCITEM.Modified = pModified;
				result.Add(ncDoNCITEM);
			}
			
			return result;
		}
		
		public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> Select()
		{
			return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
		}
		
		/// <summary>
		/// With custom fields, each name is appended unquoted after the NCITEM alias. For ["U_A",
		/// "U_B"] the text is "SELECT &lt;columns&gt; , NCITEM.U_A , NCITEM.U_B  FROM
		/// &lt;table&gt;". An empty list also takes this path and yields only the standard columns.
		/// A null list falls back to STANDARD_SELECT_STATEMENT.
		/// </summary>
		public virtual IList<BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM> Select(IList<string> pCustomFields)
		{
			if (pCustomFields != null)
			{
				string sql = string.Format("SELECT {0} ", ALLE_SPALTEN);
				foreach (string field in pCustomFields)
				{
					sql = string.Format("{0}, NCITEM.{1} ", sql, field);
				}
				sql = string.Format("{0} FROM {1}", sql, TABLE_NAME);
				return this.Select(sql, null, pCustomFields);
			}
			else
			{
				return this.Select(this.STANDARD_SELECT_STATEMENT, null, null);
			}
		}
		
		public virtual int SelectCount()
		{
			// The alias Anzahl is never read, because the result is taken by position.
			this.mSQLInterface.SQLAnweisung = string.Format("SELECT COUNT(*) AS Anzahl FROM {0} ", TABLE_NAME);
			
			DataTable count = mSQLInterface.SQLAbfrageAusfuehren();
			
			if (count == null)
			{
				return 0;
			}
			
			// Reads the first cell of the first row; a null table gives 0 above.
			return Convert.ToInt32(count.Rows[0][0]);
		}
		
		/// <summary>
		/// Writes only when pDo.Modified is set and otherwise returns pDo untouched. The SET list
		/// holds only the fields judged changed against originValues. pWhereBedingung follows it,
		/// and pParameter supplies the values for that WHERE part.
		/// </summary>
		public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM pDo, string pWhereBedingung, IDictionary<string, object> pParameter)
		{
			if (pDo.Modified)
			{
				// Without OriginalValues every non-null field counts as changed and is written.
				BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM originValues = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM)pDo.OriginalValues ?? new BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM();
				string updateSql = string.Format("UPDATE \"{0}\" SET ", mTABLE_NAME_PREFIX + mTABLE_NAME);
				
				// Code, Name, UMasterItemCode and UUnitsSource are written only when they are
				// non-null and differ, so clearing one of them to null is never written. Code is
				// passed as @NewCode so the WHERE clause can use @Code for the old key.
				if ((pDo.Code != null) && (!pDo.Code.Equals(originValues.Code)))
				{
					updateSql = string.Format("{0} \"Code\"=@NewCode, ", updateSql, pDo.Code);
					mSQLInterface.ParameterHinzufuegen("@NewCode", pDo.Code);
				}
				if ((pDo.Name != null) && (!pDo.Name.Equals(originValues.Name)))
				{
					updateSql = string.Format("{0} \"Name\"=@Name, ", updateSql, pDo.Name);
					mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
				}
				if ((pDo.UMasterItemCode != null) && (!pDo.UMasterItemCode.Equals(originValues.UMasterItemCode)))
				{
					updateSql = string.Format("{0} \"U_MasterItemCode\"=@UMasterItemCode, ", updateSql, pDo.UMasterItemCode);
					mSQLInterface.ParameterHinzufuegen("@UMasterItemCode", pDo.UMasterItemCode);
				}
				// These three fields are compared with != and are written whenever the value
				// differs, including a change to null.
				if (pDo.UManufacturerCode != originValues.UManufacturerCode)
				{
					updateSql = string.Format("{0} \"U_ManufacturerCode\"=@UManufacturerCode, ", updateSql, pDo.UManufacturerCode);
					mSQLInterface.ParameterHinzufuegen("@UManufacturerCode", pDo.UManufacturerCode);
				}
				if (pDo.UUnitOfMeasValCode != originValues.UUnitOfMeasValCode)
				{
					updateSql = string.Format("{0} \"U_UnitOfMeasValCode\"=@UUnitOfMeasValCode, ", updateSql, pDo.UUnitOfMeasValCode);
					mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasValCode", pDo.UUnitOfMeasValCode);
				}
				// The nullable factor and the two dates are written only when they have a value
				// that differs from the original. A change to null is not written.
				if (pDo.UUnitOfMeasFactor.HasValue)
				{
					if (!pDo.UUnitOfMeasFactor.Equals(originValues.UUnitOfMeasFactor))
					{
						updateSql = string.Format("{0} \"U_UnitOfMeasFactor\"=@UUnitOfMeasFactor, ", updateSql, pDo.UUnitOfMeasFactor);
						mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasFactor", pDo.UUnitOfMeasFactor);
					}
				}
				if (pDo.USalesUnitCode != originValues.USalesUnitCode)
				{
					updateSql = string.Format("{0} \"U_SalesUnitCode\"=@USalesUnitCode, ", updateSql, pDo.USalesUnitCode);
					mSQLInterface.ParameterHinzufuegen("@USalesUnitCode", pDo.USalesUnitCode);
				}
				if (pDo.UCreateDate.HasValue)
				{
					if (!pDo.UCreateDate.Equals(originValues.UCreateDate))
					{
						updateSql = string.Format("{0} \"U_CreateDate\"=@UCreateDate, ", updateSql, pDo.UCreateDate);
						mSQLInterface.ParameterHinzufuegen("@UCreateDate", pDo.UCreateDate);
					}
				}
				if (pDo.UUpdateDate.HasValue)
				{
					if (!pDo.UUpdateDate.Equals(originValues.UUpdateDate))
					{
						updateSql = string.Format("{0} \"U_UpdateDate\"=@UUpdateDate, ", updateSql, pDo.UUpdateDate);
						mSQLInterface.ParameterHinzufuegen("@UUpdateDate", pDo.UUpdateDate);
					}
				}
				if ((pDo.UUnitsSource != null) && (!pDo.UUnitsSource.Equals(originValues.UUnitsSource)))
				{
					updateSql = string.Format("{0} \"U_UnitsSource\"=@UUnitsSource, ", updateSql, pDo.UUnitsSource);
					mSQLInterface.ParameterHinzufuegen("@UUnitsSource", pDo.UUnitsSource);
				}
				// Every custom field is written on each update, whether it changed or not. Its key
				// is used unquoted as both the column name and the parameter suffix.
				if (pDo.CustomFields != null)
				{
					foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
					{
						updateSql = string.Format("{0} {1}=@{1}, ", updateSql, pair.Key);

						mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", pair.Key), pair.Value);
					}
				}

				// Removes the trailing ", " after the last SET item. If nothing was added, no
				// statement runs and pDo returns with Modified still true. For example, if only
				// Name changed from "A" to "B", this gives "UPDATE \"@NCITEM\" SET
				// \"Name\"=@Name" followed by the WHERE text.
				if (updateSql.LastIndexOf(", ") > 0)
				{
					updateSql = updateSql.Substring(0, updateSql.LastIndexOf(", "));
				}
				else
				{
					return pDo;
				}
				updateSql = string.Format("{0} {1}", updateSql, pWhereBedingung);
				mSQLInterface.SQLAnweisung = updateSql;

				// WHERE parameters are added after the SET parameters; a name used in both is
				// added twice.
				if (pParameter != null)
				{
					foreach (KeyValuePair<string, object> pair in pParameter)
					{
						this.mSQLInterface.ParameterHinzufuegen(pair.Key, pair.Value);
					}
				}

				mSQLInterface.SQLBefehlAusfuehren(false);
				// Modified is cleared only after execution, and OriginalValues is left as it was.
				pDo.Modified = false;
			}
			return pDo;
		}
		
		public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM Update(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM pDo)
		{
			string where = " WHERE ";
			IDictionary<string, object> whereValues = new Dictionary<string, object>();
			BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM originValues = null;
			if (pDo.OriginalValues == null)
			{
				originValues = pDo;
			}
			else
			{
				originValues = (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM)pDo.OriginalValues;
			}
			where = string.Format("{0} \"Code\"=@Code AND ", where);
			whereValues.Add("@Code", originValues.Code);
			where = where.Substring(0, where.LastIndexOf("AND "));
			return this.Update(pDo, where, whereValues);
		}
		
		/// <summary>
		/// Both the column list and the VALUES list append the custom field keys by enumerating
		/// pDo.CustomFields, so the two lists match as long as the collection does not change
		/// during the call. All ten standard parameters are added, including null values, followed
		/// by one parameter per custom field.
		/// </summary>
		public virtual BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM Insert(BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do.NcDoNCITEM pDo)
		{
			this.mSQLInterface.SQLAnweisung = string.Format("INSERT INTO \"{0}\" (  \"Code\", \"Name\", \"U_MasterItemCode\", \"U_ManufacturerCode\", \"U_UnitOfMeasValCode\", \"U_UnitOfMeasFactor\", \"U_SalesUnitCode\", \"U_CreateDate\", \"U_UpdateDate\", \"U_UnitsSource\" ", mTABLE_NAME_PREFIX + mTABLE_NAME);
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
				{
					this.mSQLInterface.SQLAnweisung = string.Format("{0}, {1}", this.mSQLInterface.SQLAnweisung, pair.Key);
				}
			}
			this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
			this.mSQLInterface.SQLAnweisung = string.Format("{0} {1}", this.mSQLInterface.SQLAnweisung, "Values ( @Code, @Name, @UMasterItemCode, @UManufacturerCode, " +
			"@UUnitOfMeasValCode, @UUnitOfMeasFactor, @USalesUnitCode, @UCreateDate, " +
			"@UUpdateDate, @UUnitsSource");
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
				{
					this.mSQLInterface.SQLAnweisung = string.Format("{0}, @{1}", this.mSQLInterface.SQLAnweisung, pair.Key);
				}
			}
			this.mSQLInterface.SQLAnweisung = string.Format("{0}) ", this.mSQLInterface.SQLAnweisung);
			this.mSQLInterface.ParameterHinzufuegen("@Code", pDo.Code);
			this.mSQLInterface.ParameterHinzufuegen("@Name", pDo.Name);
			this.mSQLInterface.ParameterHinzufuegen("@UMasterItemCode", pDo.UMasterItemCode);
			this.mSQLInterface.ParameterHinzufuegen("@UManufacturerCode", pDo.UManufacturerCode);
			this.mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasValCode", pDo.UUnitOfMeasValCode);
			this.mSQLInterface.ParameterHinzufuegen("@UUnitOfMeasFactor", pDo.UUnitOfMeasFactor);
			this.mSQLInterface.ParameterHinzufuegen("@USalesUnitCode", pDo.USalesUnitCode);
			this.mSQLInterface.ParameterHinzufuegen("@UCreateDate", pDo.UCreateDate);
			this.mSQLInterface.ParameterHinzufuegen("@UUpdateDate", pDo.UUpdateDate);
			this.mSQLInterface.ParameterHinzufuegen("@UUnitsSource", pDo.UUnitsSource);
			if (pDo.CustomFields != null)
			{
				foreach (KeyValuePair<string, object> pair in pDo.CustomFields)
				{
					this.mSQLInterface.ParameterHinzufuegen(string.Format("@{0}", pair.Key), pair.Value);
				}
			}
			this.mSQLInterface.SQLBefehlAusfuehren(false);
			// After execution the object counts as stored and unchanged, so a later Update does
			// nothing until Modified is set again.
			pDo.IsFromDB = true;
			pDo.Modified = false;
			return pDo;
		}
	}
}
