/*
 * ComboBox valid-values binding for the NeDataSource enumeration. It turns the view model's list
 * of enum values into NcDataSourceBindingItem entries, whose ToString supplies the display text.
 * The entries are taken from the shared static list in NcDataSourceBindingVM, which
 * NcDataSourceValueBinding also uses. A null list is passed to the base class, and entries that
 * are not NeDataSource values are dropped.
 */
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.View.Binding
{
    /// <summary>
    /// Klasse für ValidValues-Binding auf ComboBox für Datenquellen (Standardplattform/Masterdaten)
    /// </summary>
    public class NcDataSourceValidValuesBinding : NcComboBoxValidValuesBinding
    {
        private Dictionary<string, object> mValidValuesMapping = new Dictionary<string, object>();

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pForm">Form</param>
        /// <param name="pControl">Control (ComboBox)</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Eigenschaft</param>
        public NcDataSourceValidValuesBinding(NcUserFormBase pForm, ComboBox pControl, NcBaseVM pVM, string pVMPropertyName) :
            base(pForm, pControl, pVM, pVMPropertyName, false) { }
        #endregion

        /// <summary>
        /// Convert ViewModel-Value => ComboBox-Value
        /// </summary>
        /// <param name="pValidValues">ViewModel-Wertliste</param>
        /// <returns>Item-Liste für ComboBox</returns>
        protected override System.Collections.IEnumerable ConvertVMToComboBoxValue(System.Collections.IEnumerable pValidValues)
        {
            // A null list gets no special handling here and goes straight to the base conversion.
            if (pValidValues == null)
            {
                return base.ConvertVMToComboBoxValue(pValidValues);
            }

            List<NcDataSourceBindingItem> tmpList = new List<NcDataSourceBindingItem>();

            foreach (var tmpItem in pValidValues)
            {
                // Null entries and entries of any other type are skipped. For example, a list
                // holding MasterItem and the string "SP" yields one item.
                if (tmpItem == null || !(tmpItem is NeDataSource))
                {
                    continue;
                }

                var tmpDataSource = (NeDataSource)tmpItem;

                // The value binding looks up the same static list, so a selected value and its
                // list entry are the same instance. An enum value that has no entry, such as
                // (NeDataSource)99, makes FirstOrDefault add null.
                tmpList.Add(NcDataSourceBindingVM.DataSourceBindingItems.FirstOrDefault(d => d.DataSource == tmpDataSource));
            }

            return tmpList;
        }
    }
}
