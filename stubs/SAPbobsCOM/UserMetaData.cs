// Stand-in for the DI API's user-defined tables and fields: they really create and alter the
// "@TABLE" tables and their "U_" columns, and record them in OUTB, CUFD and UFD1 as the client does.
using System;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public class UserTablesMD
    {
        private readonly Company mCompany;

        internal UserTablesMD(Company pCompany) { mCompany = pCompany; }

        public string TableName { get; set; }
        public string TableDescription { get; set; }
        public BoUTBTableType TableType { get; set; }

        public bool GetByKey(string pTableName)
        {
            object tmpDescr = mCompany.Scalar("SELECT \"Descr\" FROM \"OUTB\" WHERE \"TableName\" = @p0", pTableName);
            if (tmpDescr == null)
            {
                return false;
            }
            // Only the name and description are loaded here, so TableType keeps whatever value it
            // had before; the DI API also reads the table type when it finds the table.
            TableName = pTableName;
            TableDescription = Convert.ToString(tmpDescr);
            return true;
        }

        /// <summary>Creates "@TableName" with Code and Name; 0 on success, else the error code.</summary>
        public int Add()
        {
            try
            {
                if (string.IsNullOrEmpty(TableName) || TableName.Length > 19)
                {
                    return mCompany.SetError(-5002, "Ungültiger Tabellenname: " + TableName);
                }
                if (GetByKey(TableName))
                {
                    return mCompany.SetError(-2035, "Die Tabelle existiert bereits: " + TableName);
                }
                mCompany.Execute("CREATE TABLE \"@" + TableName + "\" (\"Code\" VARCHAR(50) NOT NULL, \"Name\" VARCHAR(100), PRIMARY KEY (\"Code\"))");
                mCompany.Execute("INSERT INTO \"OUTB\" (\"TableName\", \"Descr\", \"ObjectType\") VALUES (@p0, @p1, @p2)", TableName, TableDescription, ((int)TableType).ToString());
                return mCompany.SetError(0, string.Empty);
            }
            catch (Exception ex)
            {
                return mCompany.SetError(-1, ex.Message);
            }
        }
    }

    public class UserFieldsMD
    {
        private readonly Company mCompany;

        internal UserFieldsMD(Company pCompany)
        {
            mCompany = pCompany;
            ValidValues = new ValidValuesMD();
            FieldID = -1;
        }

        public string TableName { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public BoFieldTypes Type { get; set; }
        public BoFldSubTypes SubType { get; set; }
        public int EditSize { get; set; }
        public int Size { get; set; }
        public BoYesNoEnum Mandatory { get; set; }
        public string DefaultValue { get; set; }
        public ValidValuesMD ValidValues { get; private set; }
        public int FieldID { get; private set; }

        /// <summary>"@NCX" for a user table, "OITM" for a client table, as the client names them.</summary>
        private string PhysicalTable
        {
            get { return TableName.StartsWith("@") || !IsUserTable(TableName) ? TableName : "@" + TableName; }
        }

        private bool IsUserTable(string pName)
        {
            return mCompany.Scalar("SELECT 1 FROM \"OUTB\" WHERE \"TableName\" = @p0", pName) != null;
        }

        public bool GetByKey(string pTableName, int pFieldID)
        {
            TableName = pTableName;
            object tmpAlias = mCompany.Scalar("SELECT \"AliasID\" FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", PhysicalTable, pFieldID);
            if (tmpAlias == null)
            {
                return false;
            }
            Name = Convert.ToString(tmpAlias);
            FieldID = pFieldID;
            return true;
        }

        /// <summary>Adds the column U_Name with the type, size and default set.</summary>
        public int Add()
        {
            try
            {
                string tmpTable = PhysicalTable;
                if (mCompany.Scalar("SELECT 1 FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"AliasID\" = @p1", tmpTable, Name) != null)
                {
                    return mCompany.SetError(-2035, "Das Feld existiert bereits: " + tmpTable + ".U_" + Name);
                }
                string tmpType;
                string tmpTypeId;
                switch (Type)
                {
                    case BoFieldTypes.db_Memo: tmpType = "LONGTEXT"; tmpTypeId = "M"; break;
                    case BoFieldTypes.db_Numeric: tmpType = "INT"; tmpTypeId = "N"; break;
                    case BoFieldTypes.db_Date: tmpType = SubType == BoFldSubTypes.st_Time ? "INT" : "DATETIME"; tmpTypeId = "D"; break;
                    case BoFieldTypes.db_Float: tmpType = "DECIMAL(21,6)"; tmpTypeId = "B"; break;
                    default: tmpType = "VARCHAR(" + Math.Max(1, EditSize) + ")"; tmpTypeId = "A"; break;
                }
                string tmpDefault = string.IsNullOrEmpty(DefaultValue) || Type == BoFieldTypes.db_Memo ? string.Empty : " DEFAULT '" + DefaultValue.Replace("'", "''") + "'";
                mCompany.Execute("ALTER TABLE \"" + tmpTable + "\" ADD \"U_" + Name + "\" " + tmpType + tmpDefault);
                int tmpFieldId = Convert.ToInt32(mCompany.Scalar("SELECT COALESCE(MAX(\"FieldID\") + 1, 0) FROM \"CUFD\" WHERE \"TableID\" = @p0", tmpTable));
                string tmpSubType = SubType == BoFldSubTypes.st_None ? " " : ((char)(int)SubType).ToString();
                mCompany.Execute("INSERT INTO \"CUFD\" (\"TableID\", \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"EditType\", \"SizeID\", \"EditSize\", \"Dflt\", \"NotNull\") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p6, @p7, @p8)",
                                 tmpTable, tmpFieldId, Name, Description, tmpTypeId, tmpSubType, EditSize, DefaultValue, Mandatory == BoYesNoEnum.tYES ? "Y" : "N");
                for (int i = 0; i < ValidValues.Entries.Count; i++)
                {
                    if (ValidValues.Entries[i].Key == null) continue;
                    mCompany.Execute("INSERT INTO \"UFD1\" (\"TableID\", \"FieldID\", \"IndexID\", \"FldValue\", \"Descr\") VALUES (@p0, @p1, @p2, @p3, @p4)",
                                     tmpTable, tmpFieldId, i, ValidValues.Entries[i].Key, ValidValues.Entries[i].Value);
                }
                FieldID = tmpFieldId;
                return mCompany.SetError(0, string.Empty);
            }
            catch (Exception ex)
            {
                return mCompany.SetError(-1, ex.Message);
            }
        }

        /// <summary>Drops the column of the field read by GetByKey and its metadata.</summary>
        public int Remove()
        {
            try
            {
                string tmpTable = PhysicalTable;
                mCompany.Execute("ALTER TABLE \"" + tmpTable + "\" DROP COLUMN \"U_" + Name + "\"");
                mCompany.Execute("DELETE FROM \"UFD1\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", tmpTable, FieldID);
                mCompany.Execute("DELETE FROM \"CUFD\" WHERE \"TableID\" = @p0 AND \"FieldID\" = @p1", tmpTable, FieldID);
                return mCompany.SetError(0, string.Empty);
            }
            catch (Exception ex)
            {
                return mCompany.SetError(-1, ex.Message);
            }
        }
    }

    public class ValidValuesMD
    {
        internal readonly List<KeyValuePair<string, string>> Entries = new List<KeyValuePair<string, string>>();
        private string mValue;
        private string mDescription;

        public int Count { get { return Entries.Count; } }

        public string Value
        {
            get { return mValue; }
            set { mValue = value; Commit(); }
        }

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; Commit(); }
        }

        /// <summary>Starts a new entry; Value and Description fill it.</summary>
        public void Add()
        {
            mValue = null;
            mDescription = null;
            Entries.Add(new KeyValuePair<string, string>(null, null));
        }

        private void Commit()
        {
            if (Entries.Count == 0)
            {
                Entries.Add(new KeyValuePair<string, string>(null, null));
            }
            Entries[Entries.Count - 1] = new KeyValuePair<string, string>(mValue, mDescription);
        }
    }
}
