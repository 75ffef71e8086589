/*
 * Key/value settings in "@NCCOMMONSETTINGS", with the key kept in Code. Saving deletes any row
 * with that key and then inserts a new one. If the table has a U_Value column, the value goes
 * there through the base Insert; otherwise it is stored in Name. Reading prefers U_Value and falls
 * back to Name, so both layouts read back.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using System;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db
{
    public class NcDbNCCOMMONSETTINGS: NcDbNCCOMMONSETTINGSBase
    {
        public NcDbNCCOMMONSETTINGS(Framework.Common.Interface.NiSQLAnbieter pSQLInterface) : base(pSQLInterface)
        {

        }

        internal void SaveSetting(string pKey, String pValue)
        {
            // Deleting first means the insert never meets an existing row with the same Code. The
            // thread then sleeps 100 ms before checking the table's columns.
            DeleteSetting(pKey);
            System.Threading.Thread.Sleep(100);
            // The row is read only to learn whether the table has a U_Value column.
            SQLInterface.SQLAnweisung = string.Format("SELECT TOP 1 * FROM \"@NCCOMMONSETTINGS\"");
            System.Data.DataTable mTable = SQLInterface.SQLAbfrageAusfuehren();

            if (mTable != null && mTable.Columns.Contains("U_Value"))
            {
                NcDoNCCOMMONSETTINGS mSetting = new NcDoNCCOMMONSETTINGS();
                mSetting.Code = pKey;
                mSetting.Name = pKey;
                mSetting.UValue = pValue;
                Insert(mSetting);
            }
            else
            {
                // Without U_Value the key fills Code and the value fills Name.
                SQLInterface.SQLAnweisung = "INSERT INTO \"@NCCOMMONSETTINGS\" (\"Code\", \"Name\") VALUES (@Key, @Value)";

                SQLInterface.ParameterHinzufuegen("@Key", pKey);
                SQLInterface.ParameterHinzufuegen("@Value", pValue);
                SQLInterface.SQLBefehlAusfuehren();
            }

        }

        internal void DeleteSetting(string pKey)
        {
            SQLInterface.SQLAnweisung = "DELETE FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = @Key";
            SQLInterface.ParameterHinzufuegen("@Key", pKey);
            SQLInterface.SQLBefehlAusfuehren();
        }


        internal String GetSettingsValue(string pKey)
        {
            SQLInterface.SQLAnweisung = "SELECT * FROM \"@NCCOMMONSETTINGS\" WHERE \"Code\" = @Key";
            SQLInterface.ParameterHinzufuegen("@Key", pKey);

            System.Data.DataTable mTable = SQLInterface.SQLAbfrageAusfuehren();

            if (mTable != null && mTable.Rows.Count > 0)
            {
                // A database NULL is DBNull, not null, so a NULL U_Value returns "" and does not
                // fall back to Name.
                if (mTable.Columns.Contains("U_Value") && mTable.Rows[0]["U_Value"] != null)
                {
                    return mTable.Rows[0]["U_Value"].ToString();
                }

                if (mTable.Columns.Contains("Name") && mTable.Rows[0]["Name"] != null)
                {
                    return mTable.Rows[0]["Name"].ToString();
                }
            }

            // Returned when no row has this key, or when the row has neither column.
            return null;
        }
    }

}
