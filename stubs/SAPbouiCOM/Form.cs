// Stand-in for the ERP client's UI API: a form with its items and data sources. Values live in
// user data sources and data tables; a bound item shows the value of its data source.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SAPbouiCOM
{
    /// <summary>Arguments of an item event, as the client hands them to the add-on.</summary>
    public class SBOItemEventArg
    {
        public string FormUID { get; internal set; }
        public string ItemUID { get; internal set; }
        public string ColUID { get; internal set; }
        public int Row { get; internal set; }
        public bool BeforeAction { get; internal set; }
        public int CharPressed { get; internal set; }
        public BoEventTypes EventType { get; internal set; }
        public BoModifiersEnum Modifiers { get; internal set; }
    }

    public class Form
    {
        private bool mVisible;

        internal Form(string pUID, string pTypeEx)
        {
            UniqueID = pUID;
            TypeEx = pTypeEx;
            Items = new Items(this);
            DataSources = new DataSources(this);
            Width = 600;
            Height = 400;
            PaneLevel = 1;
        }

        public string UniqueID { get; private set; }
        public string TypeEx { get; private set; }
        public string Title { get; set; }
        public Items Items { get; private set; }
        public DataSources DataSources { get; private set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int PaneLevel { get; set; }

        public bool Visible
        {
            get { return mVisible; }
            set
            {
                if (value && !mVisible)
                {
                    mVisible = true;
                    Application.Instance.Activate(this);
                    RaiseFormEvent(BoEventTypes.et_FORM_VISIBLE, false);
                    RaiseFormEvent(BoEventTypes.et_FORM_RESIZE, false);
                }
                mVisible = value;
            }
        }

        /// <summary>Raised by the client for form events; the user form base routes them on.</summary>
        internal Func<BoEventTypes, bool, bool> FormEventHandler { get; set; }

        /// <summary>Raised for every item event of this form (form-level item events).</summary>
        internal Func<SBOItemEventArg, bool> ItemEventHandler { get; set; }

        internal bool RaiseFormEvent(BoEventTypes pType, bool pBefore)
        {
            return FormEventHandler == null || FormEventHandler(pType, pBefore);
        }

        /// <summary>
        /// Does nothing in this stub, so neither Freeze(true) nor Freeze(false) has any effect. In
        /// the real client, Freeze(true) holds back repainting of the form until Freeze(false) is
        /// called.
        /// </summary>
        public void Freeze(bool pFreeze) { }

        public void Select() { Application.Instance.Activate(this); }

        /// <summary>Closes the form: CloseBefore may cancel it, CloseAfter follows.</summary>
        public void Close()
        {
            if (!RaiseFormEvent(BoEventTypes.et_FORM_CLOSE, true))
            {
                return;
            }
            mVisible = false;
            Application.Instance.RemoveForm(this);
            RaiseFormEvent(BoEventTypes.et_FORM_CLOSE, false);
        }
    }

    public class Items
    {
        private readonly Form mForm;
        private readonly List<Item> mItems = new List<Item>();

        internal Items(Form pForm) { mForm = pForm; }

        public int Count { get { return mItems.Count; } }

        internal IEnumerable<Item> All { get { return mItems; } }

        public Item Item(object pIndex)
        {
            Item tmpItem = pIndex is string ? mItems.FirstOrDefault(i => i.UniqueID == (string)pIndex) : mItems[Convert.ToInt32(pIndex)];
            if (tmpItem == null)
            {
                // An unknown unique ID throws an ArgumentException here, whereas the real UI API
                // reports a missing item with a COM exception. A numeric index past the end fails
                // in the list lookup before this check and throws ArgumentOutOfRangeException.
                throw new ArgumentException("Das Element existiert nicht: " + pIndex);
            }
            return tmpItem;
        }

        internal Item Add(string pUID, string pType)
        {
            var tmpItem = new Item(mForm, pUID, pType);
            mItems.Add(tmpItem);
            return tmpItem;
        }
    }

    public class Item
    {
        internal Item(Form pForm, string pUID, string pType)
        {
            Form = pForm;
            UniqueID = pUID;
            Enabled = true;
            Visible = true;
            Description = string.Empty;
            Width = 80;
            Height = 15;
            Specific = ItemSpecific.Create(pType, this);
        }

        internal Form Form { get; private set; }
        public string UniqueID { get; private set; }
        public object Specific { get; private set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public string Description { get; set; }
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public int FromPane { get; set; }
        public int ToPane { get; set; }
        public int TextStyle { get; set; }
        public int FontSize { get; set; }
        public int ForeColor { get; set; }
        public bool DisplayDesc { get; set; }

        /// <summary>Shown at the form's current pane (panes 0 are shown on every pane).</summary>
        internal bool OnPane
        {
            get { return FromPane == 0 || (Form.PaneLevel >= FromPane && Form.PaneLevel <= ToPane); }
        }

        /// <summary>
        /// The click type is ignored here. Every call, even with ct_Double, acts as a single click
        /// with no row, column or modifier. The real Item.Click performs the kind of click it is
        /// given.
        /// </summary>
        public void Click(BoCellClickType pClickType = BoCellClickType.ct_Regular)
        {
            ((ItemSpecific)Specific).UserClick(-1, null, BoModifiersEnum.mt_None);
        }
    }

    public class DataSources
    {
        internal DataSources(Form pForm)
        {
            UserDataSources = new UserDataSources();
            DataTables = new DataTables();
        }

        public UserDataSources UserDataSources { get; private set; }
        public DataTables DataTables { get; private set; }
    }

    public class UserDataSources
    {
        private readonly List<UserDataSource> mSources = new List<UserDataSource>();

        public UserDataSource Add(string pUID, BoDataType pType, int pLength = 0)
        {
            if (mSources.Any(s => s.UID == pUID))
            {
                throw new InvalidOperationException("Datenquelle existiert bereits: " + pUID);
            }
            var tmpSource = new UserDataSource(pUID, pType, pLength);
            mSources.Add(tmpSource);
            return tmpSource;
        }

        internal UserDataSource Find(string pUID)
        {
            return mSources.FirstOrDefault(s => s.UID == pUID);
        }
    }

    public class UserDataSource
    {
        private string mValue = string.Empty;

        internal UserDataSource(string pUID, BoDataType pType, int pLength)
        {
            UID = pUID;
            DataType = pType;
            Length = pLength;
        }

        public string UID { get; private set; }
        public BoDataType DataType { get; private set; }
        public int Length { get; private set; }

        public string ValueEx
        {
            get { return mValue; }
            set { mValue = value ?? string.Empty; }
        }

        public string Value
        {
            get { return mValue; }
            set { mValue = value ?? string.Empty; }
        }
    }

    /// <summary>Binding of an item to a user data source (table name empty) by its alias.</summary>
    public class DataBind
    {
        private readonly Item mItem;

        internal DataBind(Item pItem) { mItem = pItem; }

        public bool DataBound { get; private set; }
        public string TableName { get; private set; }
        public string Alias { get; private set; }

        public void SetBound(bool pBound, string pTableName = "", string pAlias = "")
        {
            DataBound = pBound;
            TableName = pTableName;
            Alias = pAlias;
        }

        internal UserDataSource Source
        {
            get { return DataBound ? mItem.Form.DataSources.UserDataSources.Find(Alias) : null; }
        }
    }

    public class DataTables
    {
        private readonly List<DataTable> mTables = new List<DataTable>();

        public DataTable Add(string pUID)
        {
            if (mTables.Any(t => t.UniqueID == pUID))
            {
                throw new InvalidOperationException("Tabelle existiert bereits: " + pUID);
            }
            var tmpTable = new DataTable(pUID);
            mTables.Add(tmpTable);
            return tmpTable;
        }
    }

    /// <summary>A form's table of values, shown by a grid.</summary>
    public class DataTable
    {
        internal readonly List<DataColumn> ColumnList = new List<DataColumn>();
        internal readonly List<object[]> RowList = new List<object[]>();

        internal DataTable(string pUID)
        {
            UniqueID = pUID;
            Columns = new DataColumns(this);
            Rows = new DataRows(this);
        }

        public string UniqueID { get; private set; }
        public DataColumns Columns { get; private set; }
        public DataRows Rows { get; private set; }

        /// <summary>Removes all columns and rows.</summary>
        public void Clear()
        {
            ColumnList.Clear();
            RowList.Clear();
        }

        internal int ColumnIndex(object pColumn)
        {
            int tmpIndex = pColumn is string ? ColumnList.FindIndex(c => c.Name == (string)pColumn) : Convert.ToInt32(pColumn);
            if (tmpIndex < 0 || tmpIndex >= ColumnList.Count)
            {
                throw new ArgumentException("Spalte existiert nicht: " + pColumn);
            }
            return tmpIndex;
        }

        public object GetValue(object pColumn, int pRow)
        {
            return RowList[pRow][ColumnIndex(pColumn)];
        }

        public void SetValue(object pColumn, int pRow, object pValue)
        {
            int tmpIndex = ColumnIndex(pColumn);
            RowList[pRow][tmpIndex] = ColumnList[tmpIndex].Convert(pValue);
        }
    }

    public class DataColumns
    {
        private readonly DataTable mTable;

        internal DataColumns(DataTable pTable) { mTable = pTable; }

        public int Count { get { return mTable.ColumnList.Count; } }

        /// <summary>
        /// The size argument is ignored, so text columns keep no length limit. In the real
        /// DataColumns.Add, it sets the column's maximum size.
        /// </summary>
        public DataColumn Add(string pName, BoFieldsType pType, int pSize = 0)
        {
            var tmpColumn = new DataColumn(pName, pType);
            mTable.ColumnList.Add(tmpColumn);
            for (int i = 0; i < mTable.RowList.Count; i++)
            {
                var tmpRow = mTable.RowList[i];
                Array.Resize(ref tmpRow, mTable.ColumnList.Count);
                tmpRow[tmpRow.Length - 1] = tmpColumn.Convert(null);
                mTable.RowList[i] = tmpRow;
            }
            return tmpColumn;
        }

        public DataColumn Item(object pIndex)
        {
            return mTable.ColumnList[mTable.ColumnIndex(pIndex)];
        }
    }

    public class DataColumn
    {
        internal DataColumn(string pName, BoFieldsType pType)
        {
            Name = pName;
            Type = pType;
        }

        public string Name { get; private set; }
        public BoFieldsType Type { get; private set; }

        /// <summary>Numbers are held as numbers, everything else as text.</summary>
        internal object Convert(object pValue)
        {
            switch (Type)
            {
                case BoFieldsType.ft_Integer:
                case BoFieldsType.ft_ShortNumber:
                    return pValue == null || pValue.ToString() == string.Empty ? 0 : System.Convert.ToInt32(pValue, CultureInfo.InvariantCulture);
                case BoFieldsType.ft_Float:
                case BoFieldsType.ft_Price:
                case BoFieldsType.ft_Quantity:
                case BoFieldsType.ft_Percent:
                case BoFieldsType.ft_Rate:
                case BoFieldsType.ft_Sum:
                case BoFieldsType.ft_Measure:
                    return pValue == null || pValue.ToString() == string.Empty ? 0d : System.Convert.ToDouble(pValue, CultureInfo.InvariantCulture);
                case BoFieldsType.ft_Date:
                    return pValue;
                default:
                    return pValue == null ? string.Empty : System.Convert.ToString(pValue, CultureInfo.InvariantCulture);
            }
        }
    }

    public class DataRows
    {
        private readonly DataTable mTable;

        internal DataRows(DataTable pTable) { mTable = pTable; }

        public int Count { get { return mTable.RowList.Count; } }

        public void Add(int pCount = 1)
        {
            for (int i = 0; i < pCount; i++)
            {
                mTable.RowList.Add(mTable.ColumnList.Select(c => c.Convert(null)).ToArray());
            }
        }
    }

    public class ChooseFromList
    {
        public string UniqueID { get; internal set; }
    }
}
