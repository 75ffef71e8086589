/*
 * Keeps per-user module permissions from the @NCUSERLIZENZ user table in a static in-memory list
 * and writes changes back through the DI API. LadeBerechtigung and HasRight load the list on first
 * use and answer from it afterwards. SchreibeNeueBerechtigung looks up the user and module pair in
 * that list to choose between adding a row, with a code from GetNewCode, and updating the existing
 * row. It writes only to the database, so the list keeps its old rows until LadeBerechtigungen
 * runs again.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Rechteverwaltung
{
    static class NcSboBerechtigungen
    {
        /// <summary>
        /// Null until the first load; after that only LadeBerechtigungen replaces it.
        /// </summary>
        static List<NcUserBerechtigung> mBerechtigungen { get; set; }

        #region Interne funktionen

        /// <summary>
        /// Interne Routine zum Laden der Berechtigungen aus der Datenbank.
        /// </summary>
        internal static void LadeBerechtigungen()
        {
            // The list is replaced before the query runs. If the query or a conversion throws,
            // callers see an empty or partial list instead of null, and the lazy checks elsewhere
            // won't load it again.
            mBerechtigungen = new List<NcUserBerechtigung>();
            Recordset pRecordset = null;
            try
            {
                pRecordset = (Recordset)NcEnvironment.CompanyErstellen().GetBusinessObject(BoObjectTypes.BoRecordset);
                var pQuery = NcDBHelper.HanaParser("SELECT * FROM \"@NCUSERLIZENZ\"");
                pRecordset.DoQuery(pQuery);
                while (!pRecordset.EoF)
                {
                    // A non-numeric user id makes Convert.ToInt32 throw, which ends the load.
                    int pUserId = Convert.ToInt32(pRecordset.Fields.Item("U_UserId").Value.ToString());
                    string pModulId = pRecordset.Fields.Item("U_ModulID").Value.ToString();
                    string pRecht = pRecordset.Fields.Item("U_Recht").Value.ToString();
                    NcUserBerechtigung mNcUserBerechtigung = new NcUserBerechtigung(pUserId,pModulId,pRecht);
                    mBerechtigungen.Add(mNcUserBerechtigung);
                    pRecordset.MoveNext();
                }
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref pRecordset);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        #endregion

        /// <summary>
        /// Ermittelt die Berechtigungen anhand der UserId.
        /// </summary>
        /// <param name="pUserId"></param>
        /// <returns></returns>
        internal static List<NcUserBerechtigung> LadeBerechtigung(int pUserId)
        {
            if(mBerechtigungen == null)
            {
                LadeBerechtigungen();
            }
            // Filtered to the user and sorted by module id; an unknown user gives an empty list.
            return mBerechtigungen.Where(r => r.UserId == pUserId).OrderBy(t => t.Modul).ToList();
        }
        internal static bool HasRight(int pUserId, string pModulId)
        { 
            if (mBerechtigungen == null)
            {
                LadeBerechtigungen();
            }
            // Only the first matching entry counts. Its right must be "Y" to give true, and a
            // missing entry means no right.
            NcUserBerechtigung mBerechtigung = mBerechtigungen.FirstOrDefault(b => b.Modul == pModulId && b.UserId == pUserId);
            if (mBerechtigung == null)
            {
                return false;
            }
            if (mBerechtigung.Recht)
            {
                return true;
            }

            return false;
        }

        internal static void SchreibeNeueBerechtigung(int pUserId, string pModulId, string pRecht)
        {
            try
            {
            var mCompany = NcEnvironment.CompanyErstellen();        
            // The list must already be loaded, because it is read here without the lazy load the
            // other methods do. Whether a match is found decides between update and insert.
            NcUserBerechtigung sTmp = mBerechtigungen.FirstOrDefault(b => b.Modul == pModulId && b.UserId == pUserId);

            var mGeneralService = mCompany.GetCompanyService().GetGeneralService("NCUSERLIZENZ");

            string sCode;

            GeneralData mGeneralData;
            if (sTmp == null)
            {
                // A new row uses the same generated value for Code and Name.
                sCode = GetNewCode();
                mGeneralData = (GeneralData)mGeneralService.GetDataInterface(GeneralServiceDataInterfaces.gsGeneralData);
                mGeneralData.SetProperty("Code", sCode);
                mGeneralData.SetProperty("Name", sCode);
                mGeneralData.SetProperty("U_UserID", pUserId);
                mGeneralData.SetProperty("U_ModulID",pModulId);
                mGeneralData.SetProperty("U_Recht", pRecht);
                mGeneralService.Add(mGeneralData);
            }
            else
            {
                UserTable pUserTable = null;
                Recordset mRecordset = null;
                try
                {
                    pUserTable = mCompany.UserTables.Item("NCUSERLIZENZ");
                    mRecordset = (Recordset)mCompany.GetBusinessObject(BoObjectTypes.BoRecordset);
                    // Single quotes in the module id are doubled for the SQL literal. The row's
                    // Code is then taken from the first column of the result.
                    mRecordset.DoQuery($"SELECT \"Code\" from \"@NCUSERLIZENZ\" WHERE \"U_UserID\" = {pUserId} and \"U_ModulID\" = '{pModulId?.Replace("'", "''")}'");
                    sCode = mRecordset.Fields.Item(0).Value.ToString();
                    // If loading or updating the row fails, the method throws with the DI API's
                    // last error text, and the finally block still releases both objects.
                    if (!pUserTable.GetByKey(sCode))
                    {
                        throw new Exception(mCompany.GetLastErrorDescription());
                    }
                    pUserTable.UserFields.Fields.Item("U_UserID").Value = pUserId;
                    pUserTable.UserFields.Fields.Item("U_ModulID").Value = pModulId;
                    pUserTable.UserFields.Fields.Item("U_Recht").Value = pRecht;
                    if (pUserTable.Update() != 0)
                    {
                        throw new Exception(mCompany.GetLastErrorDescription());
                    }
                }
                finally
                {
                    NcDIAPIHelper.ComObjektFreigeben(ref pUserTable);
                    NcDIAPIHelper.ComObjektFreigeben(ref mRecordset);
                }
            }
            }
            finally
            {
                // Runs after both paths, including ones that throw, to pair with CompanyErstellen
                // above.
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        static string GetNewCode()
        {
            Recordset mRecordset = null;
            try
            {
                mRecordset = (Recordset)NcEnvironment.CompanyErstellen().GetBusinessObject(BoObjectTypes.BoRecordset);
                // Code is text, so MAX compares strings. The nine-digit zero padding below keeps
                // string order equal to numeric order.
                string sSql = "SELECT MAX(\"Code\") from \"@NCUSERLIZENZ\"";
                mRecordset.DoQuery(sSql);
                int sCode = 0;
                if (mRecordset.RecordCount > 0)
                {
                    int.TryParse(mRecordset.Fields.Item(0).Value.ToString(), out sCode);
                }
                sCode++;
                // With a maximum of "000000041" the next code is "000000042". An empty or
                // non-numeric maximum parses as 0 and gives "000000001". The ".##" part never
                // shows for a whole number.
                var sResult = sCode.ToString("000000000.##");
                return sResult;
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref mRecordset);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }
    }
}
