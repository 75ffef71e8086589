// Stand-in for the ERP client's data API (DI API): a plain company object over a MariaDB database
// reached through MySqlConnector. It carries only the members the add-on calls.
using System;
using System.IO;
using MySqlConnector;

namespace SAPbobsCOM
{
    public enum BoObjectTypes { oItems = 4, oUserTables = 153, oUserFields = 152, BoRecordset = 300 }

    public enum BoDataServerTypes { dst_MSSQL2016 = 10, dst_HANADB = 9 }

    public enum BoFieldTypes { db_Alpha = 0, db_Memo = 1, db_Numeric = 2, db_Date = 3, db_Float = 4 }

    public enum BoFldSubTypes { st_None = 0, st_Price = 80, st_Percentage = 37, st_Quantity = 81, st_Time = 84 }

    public enum BoUTBTableType { bott_NoObject = 0 }

    public enum BoYesNoEnum { tNO = 0, tYES = 1 }

    public enum BoSuppLangs { ln_English = 3, ln_German = 9 }

    /// <summary>
    /// The company database. Connect creates the database if it is missing and the client's own
    /// tables from ClientTables.sql; every session takes quoted names and literal strings as the
    /// client's database does.
    /// </summary>
    public interface ICompany
    {
        object GetBusinessObject(BoObjectTypes pType);
    }

    public class Company : ICompany
    {
        private readonly string mConnectionString;
        private MySqlConnection mConnection;
        private string mLastErrorDescription = string.Empty;

        /// <summary>
        /// Unlike the DI API's parameterless Company, whose server, database and user are set as
        /// properties before Connect, this stub takes a MySqlConnector connection string, derives
        /// CompanyDB and UserName from it and creates the bitmap and attachment folders under the
        /// system temp directory.
        /// </summary>
        public Company(string pConnectionString)
        {
            mConnectionString = pConnectionString;
            var tmpBuilder = new MySqlConnectionStringBuilder(pConnectionString);
            CompanyDB = tmpBuilder.Database;
            UserName = tmpBuilder.UserID;
            string tmpRoot = Path.Combine(Path.GetTempPath(), "sbo-" + CompanyDB);
            BitMapPath = Path.Combine(tmpRoot, "Bitmaps") + Path.DirectorySeparatorChar;
            AttachMentPath = Path.Combine(tmpRoot, "Attachments") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(BitMapPath);
            Directory.CreateDirectory(AttachMentPath);
        }

        public bool Connected { get { return mConnection != null; } }
        public string CompanyDB { get; private set; }
        public string UserName { get; private set; }
        public string BitMapPath { get; set; }
        public string AttachMentPath { get; set; }
        /// <summary>
        /// Fixed and read-only in this stub, whereas in the DI API Version reports the version of
        /// the connected server and DbServerType is set before Connect to choose the kind of
        /// database server.
        /// </summary>
        public int Version { get { return 1000190; } }
        public BoDataServerTypes DbServerType { get { return BoDataServerTypes.dst_MSSQL2016; } }

        /// <summary>Code of the object the last Add created.</summary>
        internal string NewObjectCode { get; set; }

        /// <summary>
        /// A server that cannot be reached or a failing ClientTables.sql script throws here, where
        /// the DI API's Connect would return a non-zero code instead.
        /// </summary>
        public int Connect()
        {
            if (mConnection != null)
            {
                return 0;
            }
            var tmpBuilder = new MySqlConnectionStringBuilder(mConnectionString) { Database = string.Empty };
            using (var tmpServer = new MySqlConnection(tmpBuilder.ConnectionString))
            {
                tmpServer.Open();
                new MySqlCommand("CREATE DATABASE IF NOT EXISTS `" + CompanyDB + "`", tmpServer).ExecuteNonQuery();
            }
            // A zero date (what '' becomes in a date column here) is read as DateTime.MinValue: the
            // client's database never hands out a zero date.
            mConnection = new MySqlConnection(new MySqlConnectionStringBuilder(mConnectionString) { ConvertZeroDateTime = true }.ConnectionString);
            mConnection.Open();
            Execute("SET SESSION sql_mode='ANSI_QUOTES,NO_BACKSLASH_ESCAPES'");
            using (var tmpStream = typeof(Company).Assembly.GetManifestResourceStream("SAPbobsCOM.ClientTables.sql"))
            using (var tmpReader = new StreamReader(tmpStream))
            {
                Execute(tmpReader.ReadToEnd());
            }
            return 0;
        }

        public void Disconnect()
        {
            if (mConnection != null)
            {
                mConnection.Dispose();
                mConnection = null;
            }
        }

        /// <summary>
        /// Only these four types are served; any other throws NotSupportedException, while the DI
        /// API hands out business objects for many more types.
        /// </summary>
        public object GetBusinessObject(BoObjectTypes pType)
        {
            switch (pType)
            {
                case BoObjectTypes.BoRecordset: return new Recordset(this);
                case BoObjectTypes.oUserTables: return new UserTablesMD(this);
                case BoObjectTypes.oUserFields: return new UserFieldsMD(this);
                case BoObjectTypes.oItems: return new Items(this);
            }
            throw new NotSupportedException(pType.ToString());
        }

        public string GetLastErrorDescription() { return mLastErrorDescription; }

        public string GetNewObjectCode() { return NewObjectCode; }

        public void GetNewObjectCode(out string pCode) { pCode = NewObjectCode; }

        public CompanyService GetCompanyService() { return new CompanyService(this); }

        public UserTables UserTables { get { return new UserTables(this); } }

        internal int SetError(int pCode, string pDescription)
        {
            mLastErrorDescription = pDescription;
            return pCode;
        }

        internal MySqlCommand Command(string pSql, params object[] pValues)
        {
            if (mConnection == null)
            {
                throw new InvalidOperationException("Die Company ist nicht verbunden.");
            }
            var tmpCommand = new MySqlCommand(pSql, mConnection);
            for (int i = 0; i < pValues.Length; i++)
            {
                tmpCommand.Parameters.AddWithValue("@p" + i, pValues[i] ?? DBNull.Value);
            }
            return tmpCommand;
        }

        internal int Execute(string pSql, params object[] pValues)
        {
            lock (this)
            {
                using (var tmpCommand = Command(pSql, pValues))
                {
                    return tmpCommand.ExecuteNonQuery();
                }
            }
        }

        internal object Scalar(string pSql, params object[] pValues)
        {
            lock (this)
            {
                using (var tmpCommand = Command(pSql, pValues))
                {
                    return tmpCommand.ExecuteScalar();
                }
            }
        }
    }
}
