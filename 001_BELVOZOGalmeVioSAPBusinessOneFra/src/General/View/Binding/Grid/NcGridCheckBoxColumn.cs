/*
 * Grid column storing a bool VM property as one-character text in the DataTable, reading "Y" in
 * any case as true and any other text as false; the VM-to-cell conversion stays with the base
 * class.
 */
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid
{
    public partial class NcGridCheckBoxColumn : NcGridBaseColumn
    {
        public SAPbouiCOM.CheckBoxColumn Column { get; set; }
        /// <summary>
        /// Keeps the SAP CheckBoxColumn in step when Editable changes after Column has been
        /// assigned.
        /// </summary>
        public override bool Editable
        {
            get { return base.Editable; }
            set
            {
                base.Editable = value;
                if (this.Column != null)
                {
                    this.Column.Editable = value;
                }
            }
        }
        bool mEventsBereitsRegistriert = false;


        public NcGridCheckBoxColumn(string pVMPropertyName, string pColumnName, bool pEditable) : base(pVMPropertyName, pColumnName, pEditable)
        { }

        public override void AddDataTableColumn(SAPbouiCOM.DataTable pDataTable)
        {
            // sizeof(bool) is 1, so the column holds a single character.
            pDataTable.Columns.Add(ColumnName, SAPbouiCOM.BoFieldsType.ft_Text, sizeof(bool));
        }

        public override object ConvertGridCellValueToVMValue(object pValue)
        {
            if (pValue.ToString().ToLower() == "y")
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
