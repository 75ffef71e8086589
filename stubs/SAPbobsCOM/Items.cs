// Stand-in for the DI API's item master object over the client's OITM table (prices in ITM1,
// user fields in the U_ columns described by CUFD/UFD1).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using MySqlConnector;

namespace SAPbobsCOM
{
    public class Items
    {
        private readonly Company mCompany;
        private readonly Dictionary<string, object> mValues = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly List<string> mUserFieldNames = new List<string>();
        private readonly List<Field> mUserFields = new List<Field>();
        private bool mLoaded;

        internal Items(Company pCompany)
        {
            mCompany = pCompany;
            foreach (string tmpColumn in Columns()) mValues[tmpColumn] = null;
            mUserFieldNames.AddRange(mValues.Keys.Where(k => k.StartsWith("U_", StringComparison.OrdinalIgnoreCase)));
            LoadUserFieldMetadata();
            UserFields = new UserFields { Fields = new Fields(() => mUserFields.Count, i => mUserFields[i]) };
            PriceList = new ItemsPrices(this);
            Series = -1;
            InventoryItem = BoYesNoEnum.tYES;
            SalesItem = BoYesNoEnum.tYES;
            PurchaseItem = BoYesNoEnum.tYES;
        }

        public string ItemCode { get { return Text("ItemCode"); } set { mValues["ItemCode"] = value; } }
        public string ItemName { get { return Text("ItemName"); } set { mValues["ItemName"] = value; } }
        public string BarCode { get { return Text("CodeBars"); } set { mValues["CodeBars"] = value; } }
        public string User_Text { get { return Text("UserText"); } set { mValues["UserText"] = value; } }
        public double PurchaseUnitWeight { get { return Convert.ToDouble(mValues["BWeight1"] ?? 0d); } set { mValues["BWeight1"] = value; } }
        public double SalesUnitWeight { get { return Convert.ToDouble(mValues["SWeight1"] ?? 0d); } set { mValues["SWeight1"] = value; } }
        public BoYesNoEnum InventoryItem { get { return YesNo("InvntItem"); } set { mValues["InvntItem"] = value == BoYesNoEnum.tYES ? "Y" : "N"; } }
        public BoYesNoEnum SalesItem { get { return YesNo("SellItem"); } set { mValues["SellItem"] = value == BoYesNoEnum.tYES ? "Y" : "N"; } }
        public BoYesNoEnum PurchaseItem { get { return YesNo("PrchseItem"); } set { mValues["PrchseItem"] = value == BoYesNoEnum.tYES ? "Y" : "N"; } }

        /// <summary>Numbering series (NNM1) that gives the code on Add; -1: the code is set by hand.</summary>
        public int Series { get; set; }

        public UserFields UserFields { get; private set; }
        public ItemsPrices PriceList { get; private set; }

        internal List<KeyValuePair<int, double>> Prices = new List<KeyValuePair<int, double>>();

        private string Text(string pColumn) { return mValues[pColumn] == null ? string.Empty : Convert.ToString(mValues[pColumn], CultureInfo.InvariantCulture); }

        private BoYesNoEnum YesNo(string pColumn) { return Text(pColumn) == "N" ? BoYesNoEnum.tNO : BoYesNoEnum.tYES; }

        private List<string> Columns()
        {
            var tmpColumns = new List<string>();
            lock (mCompany)
            {
                using (var tmpCommand = mCompany.Command("SELECT * FROM \"OITM\" WHERE 1 = 0"))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    for (int i = 0; i < tmpReader.FieldCount; i++) tmpColumns.Add(tmpReader.GetName(i));
                }
            }
            return tmpColumns;
        }

        private void LoadUserFieldMetadata()
        {
            var tmpMeta = new Dictionary<string, Field>(StringComparer.OrdinalIgnoreCase);
            foreach (string tmpName in mUserFieldNames)
            {
                string tmpColumn = tmpName;
                var tmpField = new Field(tmpColumn, () => mValues[tmpColumn], v => mValues[tmpColumn] = v) { Description = tmpColumn.Substring(2), Mandatory = BoYesNoEnum.tNO };
                tmpMeta[tmpColumn] = tmpField;
                mUserFields.Add(tmpField);
            }
            lock (mCompany)
            {
                var tmpFieldIds = new Dictionary<int, Field>();
                using (var tmpCommand = mCompany.Command("SELECT \"FieldID\", \"AliasID\", \"Descr\", \"TypeID\", \"Dflt\", \"NotNull\" FROM \"CUFD\" WHERE \"TableID\" = 'OITM'"))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    while (tmpReader.Read())
                    {
                        Field tmpField;
                        if (!tmpMeta.TryGetValue("U_" + tmpReader.GetString(1), out tmpField)) continue;
                        tmpField.Description = tmpReader.IsDBNull(2) ? tmpField.Description : tmpReader.GetString(2);
                        string tmpType = tmpReader.IsDBNull(3) ? "A" : tmpReader.GetString(3);
                        tmpField.Type = tmpType == "M" ? BoFieldTypes.db_Memo : tmpType == "N" ? BoFieldTypes.db_Numeric : tmpType == "D" ? BoFieldTypes.db_Date : tmpType == "B" ? BoFieldTypes.db_Float : BoFieldTypes.db_Alpha;
                        tmpField.DefaultValue = tmpReader.IsDBNull(4) ? string.Empty : tmpReader.GetString(4);
                        tmpField.Mandatory = !tmpReader.IsDBNull(5) && tmpReader.GetString(5) == "Y" ? BoYesNoEnum.tYES : BoYesNoEnum.tNO;
                        tmpFieldIds[tmpReader.GetInt32(0)] = tmpField;
                    }
                }
                var tmpValues = tmpFieldIds.ToDictionary(f => f.Key, f => new List<ValidValue>());
                using (var tmpCommand = mCompany.Command("SELECT \"FieldID\", \"FldValue\", \"Descr\" FROM \"UFD1\" WHERE \"TableID\" = 'OITM' ORDER BY \"FieldID\", \"IndexID\""))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    while (tmpReader.Read())
                    {
                        List<ValidValue> tmpList;
                        if (tmpValues.TryGetValue(tmpReader.GetInt32(0), out tmpList))
                            tmpList.Add(new ValidValue { Value = tmpReader.IsDBNull(1) ? "" : tmpReader.GetString(1), Description = tmpReader.IsDBNull(2) ? "" : tmpReader.GetString(2) });
                    }
                }
                foreach (var tmpEntry in tmpFieldIds) tmpEntry.Value.ValidValues = new ValidValues(tmpValues[tmpEntry.Key]);
            }
        }

        /// <summary>Reads the item with its prices; false when no item has that code.</summary>
        public bool GetByKey(string pItemCode)
        {
            lock (mCompany)
            {
                using (var tmpCommand = mCompany.Command("SELECT * FROM \"OITM\" WHERE \"ItemCode\" = @p0", pItemCode))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    if (!tmpReader.Read()) return false;
                    for (int i = 0; i < tmpReader.FieldCount; i++) mValues[tmpReader.GetName(i)] = tmpReader.IsDBNull(i) ? null : tmpReader.GetValue(i);
                }
                Prices.Clear();
                using (var tmpCommand = mCompany.Command("SELECT \"PriceList\", \"Price\" FROM \"ITM1\" WHERE \"ItemCode\" = @p0 ORDER BY \"PriceList\"", pItemCode))
                using (var tmpReader = tmpCommand.ExecuteReader())
                {
                    while (tmpReader.Read()) Prices.Add(new KeyValuePair<int, double>(tmpReader.GetInt32(0), tmpReader.IsDBNull(1) ? 0d : Convert.ToDouble(tmpReader.GetValue(1))));
                }
            }
            mLoaded = true;
            return true;
        }

        /// <summary>Adds the item (code by hand or from the series); 0 on success, else the error code.</summary>
        public int Add()
        {
            try
            {
                lock (mCompany)
                {
                    if (Series != -1)
                    {
                        object tmpNext = mCompany.Scalar("SELECT \"NextNumber\" FROM \"NNM1\" WHERE \"ObjectCode\" = '4' AND \"Series\" = @p0", Series);
                        if (tmpNext == null) return mCompany.SetError(-5002, "Nummernserie existiert nicht: " + Series);
                        string tmpPrefix = Convert.ToString(mCompany.Scalar("SELECT \"BeginStr\" FROM \"NNM1\" WHERE \"ObjectCode\" = '4' AND \"Series\" = @p0", Series));
                        ItemCode = tmpPrefix + Convert.ToString(tmpNext, CultureInfo.InvariantCulture);
                        mCompany.Execute("UPDATE \"NNM1\" SET \"NextNumber\" = \"NextNumber\" + 1 WHERE \"ObjectCode\" = '4' AND \"Series\" = @p0", Series);
                    }
                    if (string.IsNullOrEmpty(ItemCode)) return mCompany.SetError(-5002, "Artikelnummer fehlt.");
                    if (mCompany.Scalar("SELECT 1 FROM \"OITM\" WHERE \"ItemCode\" = @p0", ItemCode) != null)
                    {
                        return mCompany.SetError(-10, "Artikelnummer existiert bereits: " + ItemCode);
                    }
                    mValues["CreateDate"] = DateTime.Today;
                    var tmpColumns = mValues.Where(v => v.Value != null).ToList();
                    mCompany.Execute("INSERT INTO \"OITM\" (" + string.Join(", ", tmpColumns.Select(c => "\"" + c.Key + "\"")) + ") VALUES (" +
                                     string.Join(", ", tmpColumns.Select((c, i) => "@p" + i)) + ")", tmpColumns.Select(c => c.Value).ToArray());
                    SavePrices();
                    mCompany.NewObjectCode = ItemCode;
                }
                return mCompany.SetError(0, string.Empty);
            }
            catch (MySqlException ex)
            {
                return mCompany.SetError(-1, ex.Message);
            }
        }

        /// <summary>Writes the item read by GetByKey; 0 on success, else the error code.</summary>
        public int Update()
        {
            if (!mLoaded) return mCompany.SetError(-1, "Kein Artikel gelesen.");
            try
            {
                lock (mCompany)
                {
                    mValues["UpdateDate"] = DateTime.Today;
                    var tmpColumns = mValues.Where(v => !string.Equals(v.Key, "ItemCode", StringComparison.OrdinalIgnoreCase)).ToList();
                    var tmpArguments = tmpColumns.Select(c => c.Value).Concat(new object[] { ItemCode }).ToArray();
                    mCompany.Execute("UPDATE \"OITM\" SET " + string.Join(", ", tmpColumns.Select((c, i) => "\"" + c.Key + "\" = @p" + i)) +
                                     " WHERE \"ItemCode\" = @p" + tmpColumns.Count, tmpArguments);
                    SavePrices();
                }
                return mCompany.SetError(0, string.Empty);
            }
            catch (MySqlException ex)
            {
                return mCompany.SetError(-1, ex.Message);
            }
        }

        private void SavePrices()
        {
            mCompany.Execute("DELETE FROM \"ITM1\" WHERE \"ItemCode\" = @p0", ItemCode);
            foreach (var tmpPrice in Prices)
            {
                mCompany.Execute("INSERT INTO \"ITM1\" (\"ItemCode\", \"PriceList\", \"Price\") VALUES (@p0, @p1, @p2)", ItemCode, tmpPrice.Key, tmpPrice.Value);
            }
        }
    }

    /// <summary>The item's prices per price list; SetCurrentLine chooses the line the properties show.</summary>
    public class ItemsPrices
    {
        private readonly Items mItems;
        private int mLine;

        internal ItemsPrices(Items pItems) { mItems = pItems; }

        public int Count { get { return mItems.Prices.Count; } }

        public void SetCurrentLine(int pLine) { mLine = pLine; }

        public int PriceList { get { return mItems.Prices[mLine].Key; } }

        /// <summary>
        /// Read-only in this stub, unlike the DI API, where setting Price changes the price on the
        /// current line.
        /// </summary>
        public double Price { get { return mItems.Prices[mLine].Value; } }
    }
}
