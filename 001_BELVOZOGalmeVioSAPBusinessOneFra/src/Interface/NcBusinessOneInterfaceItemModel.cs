/*
 * Implements the SQL provider interface on top of an SAP Business One DI API company object.
 * Callers set SQLAnweisung, register named parameters, then run a query or a command. Parameters
 * are not sent to the server: ParameterErsetzen writes them into the text as quoted literals, and
 * the parameter dictionary is cleared after each successful run. Query results come back as
 * Recordset XML, which is parsed into a DataTable of string columns. When an error looks like a
 * broken COM connection, the public entry points recreate the company object and retry once; if
 * the retry fails, they log, show a message box and ask the application to exit. Commands can also
 * be queued into one batch string and sent later with a single DoQuery.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Xml;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface
{
    /// <summary>
    /// Keeps one company object for its lifetime and replaces it only in the retry paths. The
    /// transaction and connection members of the interface have empty bodies here.
    /// </summary>
    public class NcBusinessOneInterfaceItemModel: NiSQLAnbieter
    {
        /// <summary>
        /// Reassigned by the retry paths of the execution methods, so every Recordset is fetched
        /// from the current value each time it is needed.
        /// </summary>
        private SAPbobsCOM.Company mCompany;
        private bool mIsBatchingStarted = false;

        public string SQLAnweisung { get { return mSQLAnweisung; } set { mSQLAnweisung = value; } }
        /// <summary>
        /// Statement text with @-style placeholders. Unlike the parameters, it is not cleared after
        /// execution, so it stays set until a caller assigns a new one.
        /// </summary>
        private string mSQLAnweisung = string.Empty;
        /// <summary>
        /// Queued statements, each followed by " ; ". It is emptied only after the batch has been
        /// sent successfully.
        /// </summary>
        private string mSQLStatementBatching = string.Empty;
        /// <summary>
        /// While true, the batching command path only appends statements to the queue instead of
        /// running them.
        /// </summary>
        public bool IsBatchingStarted { get { return mIsBatchingStarted; } set { mIsBatchingStarted = value;} }
        /// <summary>
        /// Maps each parameter name to its value; names are matched literally in the statement
        /// text. Dictionary.Add throws on a duplicate name, so the dictionary must be emptied
        /// between runs, which the execution paths do after success and the error paths do before
        /// rethrowing.
        /// </summary>
        Dictionary<string, object> mParameter = new Dictionary<string, object>();
        /// <summary>
        /// A failure while creating the company is rethrown as a plain Exception whose message
        /// contains the original. The finally step runs whether creation succeeded or failed.
        /// </summary>
        public NcBusinessOneInterfaceItemModel()
        {
            try
            {
                mCompany = NcEnvironment.CompanyErstellen();
            }
            catch (Exception ex)
            {
                throw new Exception($"Fehler beim Company Object Erstellen in NcBusinessOneInterfaceItemModel. Exception Message: {ex}");
            }
            finally
            {
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }
        }

        /// <summary>
        /// Returns the result table, which is an empty DataTable with no columns when there are no
        /// rows. An error whose message contains "com-objekt", or whose stack trace passes through
        /// ICompany.GetBusinessObject, counts as a lost connection: the company is recreated and
        /// the query retried once. Any other error clears the parameters, is logged with the
        /// statement, and is rethrown.
        /// </summary>
        public DataTable SQLAbfrageAusfuehren()
        {
            try
            {
                return ExcuteSQLQuery();
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("com-objekt") || ex.StackTrace.Contains("SAPbobsCOM.ICompany.GetBusinessObject"))
                {
                    string sqlStatement = "";
                    try
                    {
                        mCompany = NcEnvironment.CompanyErstellen();
                        // The retry still has the same parameters, because ExcuteSQLQuery clears
                        // them only after DoQuery and the conversion succeed.
                        var result = ExcuteSQLQuery();

                        if (!string.IsNullOrEmpty(mSQLAnweisung))
                        {
                            sqlStatement = "SQL Abfrage: " + mSQLAnweisung;
                        }

                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("company object war bei SQLAbfrageAusfuehren ungültig, im catch wurde neue erstellt!");
                        return result;

                    }
                    catch (Exception excNew)
                    {
                        try
                        {
                            mParameter.Clear();
                        }
                        catch
                        {
                        }
                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Erste Exception: " + ex.Message + Environment.NewLine
                                                                      + "Exception Stack Trace: " + ex.StackTrace.ToString() + Environment.NewLine
                                                                      +"SQLStatement: "+sqlStatement+Environment.NewLine
                                                                      + "Zweite Exception: " + excNew.Message);
                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("ComSuite wird beendet!");
                        System.Windows.Forms.MessageBox.Show("ComSuite wird beendet und muss neue gestartet werden!", "ComSuite Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Windows.Forms.Application.Exit();
                    }
                    finally
                    {
                        NcEnvironment.CompanyFreigebeDatumSetzen();
                    }

                    // Application.Exit does not stop this thread, so execution reaches this line
                    // and the caller receives null.
                    return null;
                }

                // The failed run skipped its own clear, so the parameters are emptied here to let
                // the next call add the same names again without a duplicate-key error.
                mParameter.Clear();
                NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Exception bei SQLAbfrageAusfuehren:" + Environment.NewLine
                                                                  +"Message: " + ex.Message + Environment.NewLine
                                                                  + "Exception Stack Trace: " + ex.StackTrace.ToString()+Environment.NewLine
                                                                  +"SQLStatement: "+mSQLAnweisung);

                throw;
            }
        }

        /// <summary>
        /// Fetches a new Recordset, runs the statement with parameters substituted, and converts
        /// the XML only when RecordCount is above zero.
        /// </summary>
        private DataTable ExcuteSQLQuery()
        {
            string sqlQuery = string.Empty;
            SAPbobsCOM.Recordset recordSet = null;
            DataTable resultTable = new DataTable();
             
                recordSet = (SAPbobsCOM.Recordset) mCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset); 
                sqlQuery = ParameterErsetzen(mSQLAnweisung);
                recordSet.DoQuery(sqlQuery);

                string xml = recordSet.GetAsXML();

                if (recordSet.RecordCount > 0)
                {
                    resultTable = XMLToDataTable(xml, recordSet);

                }
            
            // The clear and the release are reached only if everything above succeeded. On an
            // exception the parameters stay in place for the caller's retry.
            try
            {
                mParameter.Clear();
            }
            catch (Exception)
            {
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref recordSet);
            }
            return resultTable;
        }
        /// <summary>
        /// Throws ArgumentException if the name is already registered for the pending statement.
        /// </summary>
        public void ParameterHinzufuegen(string pParameterName, object pParameterWert)
        {
            mParameter.Add(pParameterName, pParameterWert);
        }

        /// <summary>
        /// With pIsBatching set, the statement goes through the batching path, which may only queue
        /// it. The same connection-error retry as for queries applies, and the method returns false
        /// after a failed retry. Other errors clear the parameters, are logged and propagate.
        /// </summary>
        public bool SQLBefehlAusfuehren(bool pIsBatching = false)
        {
            try
            {
                if (pIsBatching)
                {
                    return ExcuteSQLCommandBatching();
                }
                return ExcuteSQLCommand();
            }
            catch (Exception ex)
            {
                if (ex.Message.ToLower().Contains("com-objekt") || ex.StackTrace.Contains("SAPbobsCOM.ICompany.GetBusinessObject"))
                {
                    bool result;
                    try
                    {
                        mCompany = NcEnvironment.CompanyErstellen();
                        if (pIsBatching)
                        {
                            result= ExcuteSQLCommandBatching();
                        }
                        else
                        {
                            result= ExcuteSQLCommand();
                        }

                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Company object war ungültig bei SQLBefehlAusfuehren, im catch wurde neue erstellt!");

                        return result;
                    }
                    catch (Exception excNew)
                    {
                        try
                        {
                            mParameter.Clear();
                        }
                        catch
                        {
                        }
                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Exception Bei SQLBefehlAusfuehren:" +
                                                                      "Erste Exception: " + ex.Message + Environment.NewLine
                                                                      + "Exception Stack Trace: " + ex.StackTrace.ToString() + Environment.NewLine
                                                                      + "SQLStatement: " + mSQLAnweisung + Environment.NewLine
                                                                      + "Zweite Exception: " + excNew.Message);
                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("ComSuite wird beendet!");
                        System.Windows.Forms.MessageBox.Show("ComSuite wird beendet und muss neue gestartet werden!", "ComSuite Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                        System.Windows.Forms.Application.Exit();
                    }
                    finally
                    {
                        NcEnvironment.CompanyFreigebeDatumSetzen();
                    }

                    return false;
                }

                mParameter.Clear();
                NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Exception bei SQLBefehlAusfuehren: + $" + Environment.NewLine
                                                              + "Message: " + ex.Message + Environment.NewLine
                                                             + "Exception Stack Trace: " + ex.StackTrace.ToString() + Environment.NewLine
                                                             + "SQLStatement: " + mSQLAnweisung);
                throw;
            }
        }

        /// <summary>
        /// While IsBatchingStarted is true, the substituted statement is appended to the queue and
        /// nothing reaches the server. When batching has stopped and the queue holds statements,
        /// the queue is reordered, sent with one DoQuery and then emptied. With an empty queue, the
        /// current statement runs on its own. The method returns true whenever no exception occurs.
        /// </summary>
        private bool ExcuteSQLCommandBatching(string pSQLAnweisung = "")
        {
            string sqlQuery = pSQLAnweisung;
            SAPbobsCOM.Recordset recordSet = null;
            if (string.IsNullOrEmpty(sqlQuery))
            {
                sqlQuery = ParameterErsetzen(mSQLAnweisung);
            }
             
            if (IsBatchingStarted)
            {
                mSQLStatementBatching += (sqlQuery + " ; ");
            }
            else
            {
                if (!string.IsNullOrEmpty(this.mSQLStatementBatching))
                {
                    recordSet = (SAPbobsCOM.Recordset)mCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                    // Reorders the queue so that all INSERT statements run before all UPDATE
                    // statements in the single round trip.
                    SQLStatementBatchingSortieren(ref mSQLStatementBatching);
                    recordSet.DoQuery(mSQLStatementBatching);

                    // The queue is emptied only after DoQuery returns. If DoQuery throws, the
                    // queue is kept, and the retry in SQLBefehlAusfuehren sends it again.
                    mSQLStatementBatching = "";
                }
                else
                {
                    recordSet = (SAPbobsCOM.Recordset)mCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
                    recordSet.DoQuery(sqlQuery);
                }
            }
            
            try
            {
                mParameter.Clear();
            }
            catch
            {
            }
            finally
            {
                // recordSet is still null when the statement was only queued, so the release
                // helper receives null in that case.
                NcDIAPIHelper.ComObjektFreigeben(ref recordSet);
            }
            return true;
        }

        /// <summary>
        /// A non-empty pSQLAnweisung is run exactly as given, without parameter substitution. Only
        /// an empty argument falls back to SQLAnweisung with the registered parameters replaced.
        /// Failures propagate to the caller.
        /// </summary>
        private bool ExcuteSQLCommand(string pSQLAnweisung = "")
        {
            string sqlQuery = pSQLAnweisung;
            SAPbobsCOM.Recordset recordSet = null;
            if (string.IsNullOrEmpty(sqlQuery))
            {
                sqlQuery = ParameterErsetzen(mSQLAnweisung);
            }
            recordSet = (SAPbobsCOM.Recordset)mCompany.GetBusinessObject(SAPbobsCOM.BoObjectTypes.BoRecordset);
            recordSet.DoQuery(sqlQuery);
            
            try
            {
                mParameter.Clear();
            }
            catch
            {
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref recordSet);
            }
            return true;
        }

        /// <summary>
        /// Rebuilds the batch with all parts containing "insert" first, then those containing
        /// "update", keeping their relative order and ending each with " ; ". The test is a
        /// case-insensitive substring check on the whole text, string literals included, and
        /// "insert" wins when both words appear. Only parts with one of the two words are kept.
        /// Example: "UPDATE T1 SET a=1 ; INSERT INTO T2 VALUES(1) ; " becomes " INSERT INTO T2
        /// VALUES(1)  ; UPDATE T1 SET a=1  ; ".
        /// </summary>
        private void SQLStatementBatchingSortieren(ref string pSQLStatement)
        {
            if (string.IsNullOrEmpty(pSQLStatement))
            {
                return;
            }

            var sqlStatements = SQLStatementsTrennen(pSQLStatement);
            string insertStatements = "";
            string updateStatements = "";

            foreach (var item in sqlStatements)
            {
                if (!string.IsNullOrEmpty(item) && item.ToLower().Contains("insert"))
                {
                    insertStatements += item + " ; ";
                }
                else if(!string.IsNullOrEmpty(item) && item.ToLower().Contains("update"))
                {
                    updateStatements += item + " ; ";
                }
            }

            pSQLStatement = insertStatements + updateStatements;

        }

        /// <summary>
        /// Splits at semicolons outside single-quoted literals by flipping a flag at every quote;
        /// an escaped '' flips it twice and leaves the state unchanged. The text after the last
        /// semicolon is always added, so "a;b;" yields "a", "b" and "". Likewise "x='a;b';y" yields
        /// "x='a;b'" and "y".
        /// </summary>
        private static List<string> SQLStatementsTrennen(string pSQL)
        {
            var result = new List<string>();
            bool inLiteral = false;
            int start = 0;
            for (int i = 0; i < pSQL.Length; i++)
            {
                if (pSQL[i] == '\'')
                {
                    inLiteral = !inLiteral;
                }
                else if (pSQL[i] == ';' && !inLiteral)
                {
                    result.Add(pSQL.Substring(start, i - start));
                    start = i + 1;
                }
            }
            result.Add(pSQL.Substring(start));
            return result;
        }

        /// <summary>
        /// Runs the given text directly, without substituting registered parameters. On a
        /// connection-type error it recreates the company and retries once, and a failed retry
        /// leads to the exit path. Any other error is not rethrown: the method returns false
        /// instead.
        /// </summary>
        public bool SQLBefehlAusfuehren(string pSQLStatement)
        {
            try
            {
                return ExcuteSQLCommand(pSQLStatement);
            }
            catch (Exception ex)
            {
                try
                {
                    // This overload uses the same connection check as the other two entry points.
                    if (ex.Message.ToLower().Contains("com-objekt") || ex.StackTrace.Contains("SAPbobsCOM.ICompany.GetBusinessObject"))
                    {
                        try
                        {
                            mCompany = NcEnvironment.CompanyErstellen();
                        }
                        finally
                        {
                            NcEnvironment.CompanyFreigebeDatumSetzen();
                        }

                        var result = ExcuteSQLCommand(pSQLStatement);
                        NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("company object war ungültig bei SQL-Befehl, im catch wurde neue erstellt!");
                        return result;

                    }
                }
                catch (Exception excNew)
                {
                    try
                    {
                        mParameter.Clear();
                    }
                    catch
                    {
                    }
                    NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("Erste Exception: " + ex.Message + " Zweite Exception: " + excNew.Message);
                    NcMigrationLogger.WriteMigrationCOMObjectErrorsLocal("ComSuite wird beendet!");
                    System.Windows.Forms.MessageBox.Show("ComSuite wird beendet und muss neue gestartet werden!", "ComSuite Fehler", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    System.Windows.Forms.Application.Exit();

                }
            }
            return false;
        }
        /// <summary>
        /// These transaction and connection methods have no body in this provider, so calling them
        /// has no effect.
        /// </summary>
        public void TransaktionStarten()
        {
        }
        public void TransaktionBestaetigen()
        {
        }

        public void TransaktionAbbrechen()
        {
        }

        public void VerbindungOeffnen()
        {
        }

        public void VerbindungBeenden()
        {
        }

        public void VerbindungsdatenSetzen(string pVerbindungsString)
        {
        }
         

        public string ParameterErsetzen(string pSQLStatement)
        {
            //Dieses Provider wird benötigt, damit das Dezimaltrennzeichen immer der Punkt ist.
            IFormatProvider numberFormat = CultureInfo.GetCultureInfo("en-GB").NumberFormat;
            string sqlStatementParameter = pSQLStatement;

            foreach (KeyValuePair<string, object> item in mParameter)
            {
                string parameterName = item.Key;
                string parameterValue = string.Empty;

                // A null value leaves parameterValue empty, so the placeholder becomes '' rather
                // than SQL NULL.
                if (item.Value != null)
                {
                    // The type checks are exact. A boxed int? that has a value arrives as a plain
                    // int, while types such as long or bool fall through to plain ToString().
                    if (item.Value.GetType() == typeof(DateTime))
                    {
                        var dateValue = (DateTime)item.Value;
                        if (dateValue == DateTime.MinValue)
                        {
                            //bei SQL Server ist DateTime.MinValue bzw. 0001-01-01 00:00:00 nicht ok.
                            parameterValue = "0000-00-00 00:00:00";
                        }
                        else
                        {
                            // Written to whole seconds, with no fractional part and no time zone.
                            parameterValue = dateValue.ToString("yyyy-MM-ddTHH:mm:ss");
                        }
                    }
                    else if (item.Value.GetType() == typeof(int)) { parameterValue = ((int)item.Value).ToString(numberFormat); }
                    else if (item.Value.GetType() == typeof(double)) { parameterValue = ((double)item.Value).ToString(numberFormat); }
                    else if (item.Value.GetType() == typeof(float)) { parameterValue = ((float)item.Value).ToString(numberFormat); }
                    else if (item.Value.GetType() == typeof(decimal)) { parameterValue = ((decimal)item.Value).ToString(numberFormat); }
                    else { parameterValue = item.Value.ToString(); }
                }

                //Für den Fall, dass der Parameter ein ' enthält, wird es durch '' ersetzt.
                if (parameterValue != null && parameterValue.Contains("'"))
                {
                    parameterValue = parameterValue.Replace("'", "''");
                }
                

                // Including the following character stops one name from matching a longer name
                // that shares its prefix: "@Table" is not replaced inside "@TableID ", because the
                // character after "@Table" is "I", not a space.
                sqlStatementParameter = sqlStatementParameter.Replace(string.Format("{0} ", parameterName), string.Format("'{0}' ", parameterValue));
                sqlStatementParameter = sqlStatementParameter.Replace(string.Format("{0},", parameterName), string.Format("'{0}',", parameterValue));
                sqlStatementParameter = sqlStatementParameter.Replace(string.Format("{0})", parameterName), string.Format("'{0}')", parameterValue));

                //Für den Fall, dass der Parameter am Ende des SQL-Statements steht, muss "nur" das letzte '@Parameter' durch den Wert ausgetauscht werden
                if (sqlStatementParameter.EndsWith(parameterName))
                {
                    // Only the last occurrence is cut off, and the quoted value is appended after
                    // a space: "... = @AliasID" becomes "... =  'x'".
                    sqlStatementParameter = sqlStatementParameter.Remove(sqlStatementParameter.LastIndexOf(parameterName));
                    sqlStatementParameter = string.Format("{0} '{1}'", sqlStatementParameter, parameterValue);
                }
            }

            return sqlStatementParameter;
        }
        
        /// <summary>
        /// Streams the Recordset XML and builds a table whose columns all hold strings. After the
        /// first row tag, each element name becomes a key and the text node that follows becomes
        /// its value. Each closing row tag copies the collected values into a new DataRow.
        /// </summary>
        private DataTable XMLToDataTable(string pXML, SAPbobsCOM.Recordset pRecordSet)
        {
            // Times the conversion under the key "1" and produces a report once it finishes.
            var watcher = new NcStopwatchService();
            watcher["1"].Start();

            DataTable resultTable = new DataTable();

            using (XmlTextReader xtr = new System.Xml.XmlTextReader(new StringReader(pXML)) { WhitespaceHandling = WhitespaceHandling.Significant })
            {
                int recordCount = 0;
                bool containsDataRow = false;
                bool inRow = false;
                string columnName = string.Empty;
                Dictionary<string, string> rowValues = new Dictionary<string, string>();

                while (xtr.Read())
                {
                    // Start and end tags of row both reach the "row" case. Text nodes have an
                    // empty Name, which is what the "" case catches.
                    switch (xtr.Name)
                    {
                        case "row":
                            if (!containsDataRow)
                            {
                                containsDataRow = true;
                            }

                            if (inRow)
                            {
                                // Columns are created from the keys collected for the first row,
                                // in the order they were first seen.
                                if (recordCount == 0)
                                {
                                    foreach (string item in rowValues.Keys)
                                    {
                                        resultTable.Columns.Add(item);
                                    }
                                }
                                var newRow = resultTable.NewRow();
                                
                                foreach (KeyValuePair<string, string> item in rowValues)
                                {
                                    newRow[item.Key] = item.Value;
                                }

                                resultTable.Rows.Add(newRow);

                                recordCount += 1;
                                rowValues.Clear();
                            }
                            // inRow flips at every row tag, so it is true after an opening tag,
                            // and the closing tag is the one that stores the collected values.
                            inRow = !inRow;
                            break;
                        case "":
                            if (containsDataRow)
                            {
                                rowValues[columnName] = xtr.Value;
                            }
                            break;
                        default:
                            // Elements before the first row tag, such as the outer wrapper
                            // elements, are skipped because containsDataRow is still false.
                            if (containsDataRow)
                            {
                                if (!rowValues.ContainsKey(xtr.Name))
                                {
                                    rowValues.Add(xtr.Name, null);
                                }

                                columnName = xtr.Name;
                            }
                            break;
                    }
                }
            }

            watcher["1"].Stop();
            watcher.ReportErzeugen();

            return resultTable;
        }

        /// <summary>
        /// From now on, SQLBefehlAusfuehren(true) only appends statements to the queue.
        /// </summary>
        public void StartBatching()
        {
            IsBatchingStarted = true;
        }

        /// <summary>
        /// Only clears the flag; the queued batch is sent by the next SQLBefehlAusfuehren(true)
        /// call, not by this method.
        /// </summary>
        public void StopBatching()
        {
            IsBatchingStarted = false;
        }

        /// <summary>
        /// Returns the queue as collected, before the insert/update reordering that is applied when
        /// it is sent.
        /// </summary>
        public string GetSQLStatementBatching()
        {
            return mSQLStatementBatching;
        }
    }
}
