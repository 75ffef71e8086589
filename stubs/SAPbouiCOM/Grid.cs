// Stand-in for the ERP client's UI API: the grid, which shows the rows of a data table.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SAPbouiCOM
{
    public class Grid : ItemSpecific
    {
        private DataTable mDataTable;
        internal readonly List<GridColumnImpl> ColumnList = new List<GridColumnImpl>();

        public Grid()
        {
            Columns = new GridColumns(this);
            Rows = new GridRows(this);
            SelectionMode = BoGridSelectionMode.ms_Auto;
        }

        public GridColumns Columns { get; private set; }
        public GridRows Rows { get; private set; }
        public BoGridSelectionMode SelectionMode { get; set; }

        /// <summary>Setting the table makes one edit-text column per table column.</summary>
        public DataTable DataTable
        {
            get { return mDataTable; }
            set
            {
                mDataTable = value;
                var tmpOld = ColumnList.ToList();
                ColumnList.Clear();
                Rows.Selected.Clear();
                if (value == null) return;
                foreach (DataColumn tmpColumn in value.ColumnList)
                {
                    GridColumnImpl tmpExisting = tmpOld.FirstOrDefault(c => c.UniqueID == tmpColumn.Name);
                    ColumnList.Add(tmpExisting ?? new GridColumnImpl(this, tmpColumn.Name));
                }
            }
        }


        /// <summary>The data-table row shown in a grid row (the grid neither sorts nor groups).</summary>
        public int GetDataTableRowIndex(int pRow) { return pRow; }

        internal override void UserClick(int pRow, string pColUID, BoModifiersEnum pModifiers)
        {
            if (!Item.Enabled)
            {
                Application.Instance.Print("(" + Item.UniqueID + " ist nicht aktiv)");
                return;
            }
            Raise(BoEventTypes.et_CLICK, "Click", pRow, pColUID, 0, pModifiers, () =>
            {
                if (pRow >= 0 && SelectionMode != BoGridSelectionMode.ms_None)
                {
                    if (pModifiers == BoModifiersEnum.mt_None) Rows.Selected.Clear();
                    Rows.SelectedRows.Add(pRow);
                }
            });
        }

        /// <summary>A double click: the first click selects the row, then the double-click events.</summary>
        internal void UserDoubleClick(int pRow, string pColUID)
        {
            UserClick(pRow, pColUID, BoModifiersEnum.mt_None);
            Raise(BoEventTypes.et_DOUBLE_CLICK, "DoubleClick", pRow, pColUID);
        }

        /// <summary>The user edits one cell: check boxes are pressed, combo boxes selected, text typed.</summary>
        internal override void UserSet(string pValue, int pRow, string pColUID)
        {
            GridColumnImpl tmpColumn = (GridColumnImpl)Columns.Item(pColUID);
            if (!Item.Enabled || !tmpColumn.Editable)
            {
                Application.Instance.Print("(Spalte " + pColUID + " ist nicht bearbeitbar)");
                return;
            }
            switch (tmpColumn.Type)
            {
                case BoGridColumnType.gct_CheckBox:
                    Raise(BoEventTypes.et_CLICK, "Click", pRow, pColUID);
                    Raise(BoEventTypes.et_ITEM_PRESSED, "Pressed", pRow, pColUID, 0, BoModifiersEnum.mt_None, () => DataTable.SetValue(pColUID, pRow, pValue));
                    break;
                case BoGridColumnType.gct_ComboBox:
                    ValidValue tmpEntry = tmpColumn.ValidValues.List.FirstOrDefault(v => v.Value == pValue) ?? tmpColumn.ValidValues.List.FirstOrDefault(v => v.Description == pValue);
                    if (tmpEntry == null)
                    {
                        Application.Instance.Print("(kein Eintrag " + pValue + " in Spalte " + pColUID + ")");
                        return;
                    }
                    Raise(BoEventTypes.et_COMBO_SELECT, "ComboSelect", pRow, pColUID, 0, BoModifiersEnum.mt_None, () => DataTable.SetValue(pColUID, pRow, tmpEntry.Value));
                    break;
                default:
                    DataTable.SetValue(pColUID, pRow, pValue);
                    Raise(BoEventTypes.et_KEY_DOWN, "KeyDown", pRow, pColUID, string.IsNullOrEmpty(pValue) ? 8 : pValue[pValue.Length - 1]);
                    Raise(BoEventTypes.et_VALIDATE, "Validate", pRow, pColUID);
                    break;
            }
        }

        internal override string Show()
        {
            if (mDataTable == null) return "(keine Daten)";
            var tmpVisible = ColumnList.Where(c => c.Visible).ToList();
            var tmpText = new StringBuilder();
            tmpText.Append("     | ").Append(string.Join(" | ", tmpVisible.Select(c => c.UniqueID + (string.IsNullOrEmpty(c.TitleObject.Caption) || c.TitleObject.Caption == c.UniqueID ? "" : " (" + c.TitleObject.Caption + ")"))));
            for (int i = 0; i < mDataTable.Rows.Count; i++)
            {
                tmpText.AppendLine().Append(Rows.IsSelected(i) ? " >" : "  ").Append(i.ToString().PadLeft(3)).Append(" | ");
                tmpText.Append(string.Join(" | ", tmpVisible.Select(c => Application.Text(mDataTable.GetValue(c.UniqueID, i)))));
            }
            return tmpText.ToString();
        }
    }

    public class GridColumns
    {
        private readonly Grid mGrid;

        internal GridColumns(Grid pGrid) { mGrid = pGrid; }

        public int Count { get { return mGrid.ColumnList.Count; } }

        public GridColumn Item(object pIndex)
        {
            GridColumnImpl tmpColumn = pIndex is string ? mGrid.ColumnList.FirstOrDefault(c => c.UniqueID == (string)pIndex) : mGrid.ColumnList[Convert.ToInt32(pIndex)];
            if (tmpColumn == null) throw new ArgumentException("Spalte existiert nicht: " + pIndex);
            return tmpColumn;
        }
    }

    public class GridColumnTitle
    {
        public string Caption { get; set; }
    }

    public interface GridColumn
    {
        string UniqueID { get; }
        BoGridColumnType Type { get; set; }
        bool Editable { get; set; }
        bool Visible { get; set; }
        int Width { get; set; }
        string Description { get; set; }
        GridColumnTitle TitleObject { get; }
    }

    public interface EditTextColumn : GridColumn
    {
        string LinkedObjectType { get; set; }
    }

    public interface CheckBoxColumn : GridColumn
    {
    }

    public interface ComboBoxColumn : GridColumn
    {
        ValidValues ValidValues { get; }
    }

    internal class GridColumnImpl : EditTextColumn, CheckBoxColumn, ComboBoxColumn
    {
        internal GridColumnImpl(Grid pGrid, string pUID)
        {
            UniqueID = pUID;
            Type = BoGridColumnType.gct_EditText;
            Editable = true;
            Visible = true;
            TitleObject = new GridColumnTitle { Caption = pUID };
            ValidValues = new ValidValues();
        }

        public string UniqueID { get; private set; }
        public BoGridColumnType Type { get; set; }
        public bool Editable { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public string Description { get; set; }
        public GridColumnTitle TitleObject { get; private set; }
        public string LinkedObjectType { get; set; }
        public ValidValues ValidValues { get; private set; }
    }

    public class GridRows
    {
        private readonly Grid mGrid;
        internal readonly List<int> Selected = new List<int>();

        internal GridRows(Grid pGrid)
        {
            mGrid = pGrid;
            SelectedRows = new SelectedRows(this);
        }

        public int Count { get { return mGrid.DataTable == null ? 0 : mGrid.DataTable.Rows.Count; } }

        public SelectedRows SelectedRows { get; private set; }

        public bool IsSelected(int pRow) { return Selected.Contains(pRow); }
    }

    public class SelectedRows
    {
        private readonly GridRows mRows;

        internal SelectedRows(GridRows pRows) { mRows = pRows; }

        public int Count { get { return mRows.Selected.Count; } }

        public void Add(int pRow)
        {
            if (pRow >= 0 && pRow < mRows.Count && !mRows.Selected.Contains(pRow)) mRows.Selected.Add(pRow);
        }

        public void Clear() { mRows.Selected.Clear(); }

        /// <summary>
        /// The client's SelectedRows.Item also takes an order argument, by selection or by row;
        /// this stub takes only the index and returns rows in the order they were selected.
        /// </summary>
        public int Item(object pIndex) { return mRows.Selected[Convert.ToInt32(pIndex)]; }
    }
}
