/*
 * Extension methods that connect a SAP Business One ComboBox to two view-model properties. One
 * property supplies the list of selectable data sources and the other holds the selected value.
 * Each overload first sets the combo box to value-description mode. It then registers an
 * NcDataSourceValidValuesBinding on the form, and after that creates an NcDataSourceValueBinding,
 * binds it and registers it too. The second overload also passes an enabled-status view model and
 * property name. The combo box and the controls in pControlsToDisable then follow that flag as
 * well as the selected data source.
 */
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper
{
    /// <summary>
    /// Helper-Class zum Binding
    /// </summary>
    internal static class NcBindingHelper
    {
        /// <summary>
        /// Erstellt und bindet die Combobox Datenquelle
        /// </summary>        
        public static async Task BindDataSourceAsync(this NcUserFormBase pUserForm, ComboBox pControl, NcBaseVM pVMValue, string pVMValuePropertyName, NcBaseVM pVMValidValues, string pVMValidValuesPropertyName, params Item[] pControlsToDisable)
        {
            pControl.ExpandType = BoExpandType.et_ValueDescription;

            // The valid-values binding is created and added to BindingItems before the value
            // binding is created; it is not bound explicitly in this method.
            var tmpValidValuesBinding = new NcDataSourceValidValuesBinding(pUserForm, pControl, pVMValidValues, pVMValidValuesPropertyName);
            pUserForm.BindingItems.Add(tmpValidValuesBinding);

            var tmpValueBinding = new NcDataSourceValueBinding(pUserForm, pControl, pVMValue, pVMValuePropertyName, pControlsToDisable);
            // The value binding is added to BindingItems only after BindControlAsync completes. If
            // that call throws, only the valid-values binding stays registered on the form.
            await tmpValueBinding.BindControlAsync();

            pUserForm.BindingItems.Add(tmpValueBinding);
        }

        /// <summary>
        /// Erstellt und bindet die Combobox Datenquelle
        /// </summary>     
        public static async Task BindDataSourceAsync(this NcUserFormBase pUserForm,
                                              ComboBox pControl,
                                              NcBaseVM pVMValue,
                                              string pVMValuePropertyName,
                                              NcBaseVM pVMValidValues,
                                              string pVMValidValuesPropertyName,
                                              NcBaseVM pVMEnabledStatus,
                                              string pVMEnabledStatusPropertyName,
                                              params Item[] pControlsToDisable)
        {
            pControl.ExpandType = BoExpandType.et_ValueDescription;

            var tmpValidValuesBinding = new NcDataSourceValidValuesBinding(pUserForm, pControl, pVMValidValues, pVMValidValuesPropertyName);
            pUserForm.BindingItems.Add(tmpValidValuesBinding);

            // With a non-null pVMEnabledStatus, this constructor subscribes to its PropertyChanged
            // event, and the binding's ReleaseBinding unsubscribes again.
            var tmpValueBinding = new NcDataSourceValueBinding(pUserForm, pControl, pVMValue, pVMValuePropertyName, pVMEnabledStatus, pVMEnabledStatusPropertyName, pControlsToDisable);
                await tmpValueBinding.BindControlAsync();

            pUserForm.BindingItems.Add(tmpValueBinding);
        }
    }
}
