// Stand-in for the DI API's access to the rows of user tables ("@TABLE"): the user table object
// and the general service the add-on uses for them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace SAPbobsCOM
{
    public enum GeneralServiceDataInterfaces { gsGeneralData = 0 }

    public class CompanyService
    {
        private readonly Company mCompany;

        internal CompanyService(Company pCompany) { mCompany = pCompany; }

        /// <summary>
        /// The DI API's GetGeneralService takes the code of a registered user-defined object; this
        /// stub treats the string as a table name and writes straight into "@" plus that name, with
        /// no check that such an object exists.
        /// </summary>
        public GeneralService GetGeneralService(string pTableName) { return new GeneralService(mCompany, pTableName); }
    }

    public class GeneralService
    {
        private readonly Company mCompany;
        private readonly string mTableName;

        internal GeneralService(Company pCompany, string pTableName)
        {
            mCompany = pCompany;
            mTableName = pTableName;
        }

        /// <summary>
        /// The requested interface is ignored and a new GeneralData always comes back, whereas the
        /// DI API hands out the object that matches the enum value.
        /// </summary>
        public object GetDataInterface(GeneralServiceDataInterfaces pInterface) { return new GeneralData(); }

        /// <summary>Inserts the row the general data holds.</summary>
        public void Add(GeneralData pData)
        {
            var tmpColumns = pData.Properties.ToList();
            mCompany.Execute("INSERT INTO \"@" + mTableName + "\" (" + string.Join(", ", tmpColumns.Select(c => "\"" + c.Key + "\"")) + ") VALUES (" +
                             string.Join(", ", tmpColumns.Select((c, i) => "@p" + i)) + ")", tmpColumns.Select(c => c.Value).ToArray());
        }
    }

    public class GeneralData
    {
        internal readonly Dictionary<string, object> Properties = new Dictionary<string, object>();

        public void SetProperty(string pName, object pValue) { Properties[pName] = pValue; }
    }

    public class UserTables
    {
        private readonly Company mCompany;

        internal UserTables(Company pCompany) { mCompany = pCompany; }

        public UserTable Item(object pTableName) { return new UserTable(mCompany, Convert.ToString(pTableName)); }
    }

    /// <summary>One row of a user table: GetByKey reads it by Code, Update writes its user fields.</summary>
    public class UserTable
    {
        private readonly Company mCompany;
        private readonly string mTableName;
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> mNames = new List<string>();

        internal UserTable(Company pCompany, string pTableName)
        {
            mCompany = pCompany;
            mTableName = pTableName;
            UserFields = new UserFields { Fields = new Fields(() => mNames.Count, i => new Field(mNames[i], () => mValues[mNames[i]], v => mValues[mNames[i]] = v)) };
        }

        public string Code { get; set; }
        public UserFields UserFields { get; private set; }

        public bool GetByKey(string pCode)
        {
            lock (mCompany)
            {
                using (var tmpCommand = mCompany.Command("SELECT * FROM \"@" + mTableName + "\" WHERE \"Code\" = @p0", pCode))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    if (!tmpReader.Read()) return false;
                    mNames.Clear();
                    for (int i = 0; i < tmpReader.FieldCount; i++)
                    {
                        string tmpName = tmpReader.GetName(i);
                        mValues[tmpName] = tmpReader.IsDBNull(i) ? null : tmpReader.GetValue(i);
                        if (tmpName.StartsWith("U_", StringComparison.OrdinalIgnoreCase)) mNames.Add(tmpName);
                    }
                }
            }
            Code = pCode;
            return true;
        }

        public int Update()
        {
            var tmpColumns = mNames.ToList();
            mCompany.Execute("UPDATE \"@" + mTableName + "\" SET " + string.Join(", ", tmpColumns.Select((c, i) => "\"" + c + "\" = @p" + i)) + " WHERE \"Code\" = @p" + tmpColumns.Count,
                             tmpColumns.Select(c => mValues[c]).Concat(new object[] { Code }).ToArray());
            // Always reports 0 when it returns at all; the DI API returns a nonzero error code
            // when the update fails.
            return 0;
        }
    }
}
