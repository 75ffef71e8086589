/*
 * Value binding that converts between NeDataSource values in the view model and
 * NcDataSourceBindingItem entries in a ComboBox. Each conversion in either direction also
 * recomputes the Enabled state of the dependent items. Keine and unknown values enable them, while
 * Standardplattform and MasterItem disable them. An optional bool property on a second view model,
 * read by reflection, sets the combo box's own Enabled state. When that flag is false, it also
 * forces the dependent items off. A change to that property re-applies the rule using the last
 * data source that was seen.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbouiCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.View.Binding
{
    /// <summary>
    /// Klasse für Value-Binding auf ComboBox für Datenquelle (Standardplattform/Masterdaten)
    /// </summary>
    public class NcDataSourceValueBinding : NcComboBoxValueBinding
    {
        /// <summary>
        /// Filled from params, so it is an empty array when no controls are given; it is null only
        /// if the caller passes null explicitly.
        /// </summary>
        private Item[] mControlsToDisable;
        /// <summary>
        /// Set only by the second constructor. While this or the property name is null or empty,
        /// the enabled-status logic is skipped and counts as enabled.
        /// </summary>
        private NcBaseVM mVMEnabledStatus;
        private string mVMEnabledStatusPropertyName;
        /// <summary>
        /// Last data source passed to EnableDisableControls. An enabled-status change can therefore
        /// re-apply the rule without a new conversion. It starts as Keine.
        /// </summary>
        private NeDataSource mCurrentDataSourceValue = NeDataSource.Keine;

        #region Constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pForm">Form</param>
        /// <param name="pControl">Control (ComboBox)</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Eigenschaft</param>
        /// <param name="pControlsToDisable">Controls, welche bei Datenquelle = Plattform deaktiviert werden sollen</param>
        public NcDataSourceValueBinding(NcUserFormBase pForm, ComboBox pControl, NcBaseVM pVM, string pVMPropertyName, params Item[] pControlsToDisable) :
            base(pForm, pControl, pVM, pVMPropertyName)
        {
            this.mControlsToDisable = pControlsToDisable;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="pForm">Form</param>
        /// <param name="pControl">Control (ComboBox)</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Eigenschaft</param>
        /// <param name="pVMEnabledStatus">ViewModel für den EnabledStatus der DatenquelleComboBox</param>
        /// <param name="pVMEnabledStatusPropertyName">Eigenschaft für den EnabledStatus der DatenquelleComboBox</param>
        /// <param name="pControlsToDisable">Controls, welche bei Datenquelle = Plattform deaktiviert werden sollen</param>
        public NcDataSourceValueBinding(NcUserFormBase pForm, 
                                        ComboBox pControl, 
                                        NcBaseVM pVM, 
                                        string pVMPropertyName,
                                        NcBaseVM pVMEnabledStatus, 
                                        string pVMEnabledStatusPropertyName,
                                        params Item[] pControlsToDisable) :
            base(pForm, pControl, pVM, pVMPropertyName)
        {
            this.mControlsToDisable = pControlsToDisable;
            this.mVMEnabledStatus = pVMEnabledStatus;
            this.mVMEnabledStatusPropertyName = pVMEnabledStatusPropertyName;

            if (pVMEnabledStatus != null)
            {
                // This handler keeps the binding referenced from the view model until
                // ReleaseBinding removes it.
                pVMEnabledStatus.PropertyChanged += this.VMEnabledStatus_PropertyChanged;
            }
        }       
        #endregion

        #region VMEnabledStatus
        private void VMEnabledStatus_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property of the status view model are ignored.
            if (string.IsNullOrEmpty(this.mVMEnabledStatusPropertyName) || e.PropertyName != this.mVMEnabledStatusPropertyName)
            {
                return;
            }

            // Reuses the stored data source, because no ComboBox or view-model value comes with
            // this event.
            this.EnableDisableControls(this.mCurrentDataSourceValue);
        }
        #endregion

        #region VM <-> ComboBox
        /// <summary>
        /// Convert ComboBox-Value => ViewModel-Value
        /// </summary>
        /// <param name="pValue">Combobox-Wert</param>
        /// <returns>ViewModel-Wert</returns>
        protected override object ConvertComboBoxToVMValue(object pValue)
        {
            // Values that are not binding items go to the base conversion and leave the enabled
            // state unchanged.
            if (!(pValue is NcDataSourceBindingItem))
            {
                return base.ConvertComboBoxToVMValue(pValue);
            }

            // The dependent items are updated as the user selects, before the view model receives
            // the new value.
            this.EnableDisableControls((pValue as NcDataSourceBindingItem).DataSource);
           
            return (pValue as NcDataSourceBindingItem).DataSource;
        }

        /// <summary>
        /// Convert ViewModel-Value => ComboBox-Value
        /// </summary>
        /// <param name="pValue">ViewModel-Wert</param>
        /// <returns>ComboBox-Wert (ist in diesem Fall Item)</returns>
        protected override object ConvertVMToComboBoxValue(object pValue)
        {
            // Values that are not NeDataSource go to the base conversion without updating any
            // Enabled state.
            if (!(pValue is NeDataSource))
            {
                return base.ConvertVMToComboBoxValue(pValue);
            }

            var tmpDataSource = (NeDataSource)pValue;

            // Running this on the view model to ComboBox direction as well sets the right enabled
            // state when the value is first bound or set in code.
            this.EnableDisableControls(tmpDataSource);

            // Returns null for an enum value that has no entry in the shared list.
            return NcDataSourceBindingVM.DataSourceBindingItems.FirstOrDefault(d => d.DataSource == tmpDataSource);
        }
        #endregion

        private void EnableDisableControls(NeDataSource pDataSource)
        {
            // Stored before the null check, so the value is remembered even when there are no
            // dependent controls. In that case the combo box's own Enabled state is also not
            // updated by this method.
            mCurrentDataSourceValue = pDataSource;

            if (this.mControlsToDisable == null)
            {
                return;
            }

            bool tmpEnableStatus = true;

            // Own entry (Keine) and unknown values leave the dependent fields editable.
            // Standard platform and master data lock them.
            switch (pDataSource)
            {
                case NeDataSource.Keine:
                    tmpEnableStatus = true;
                    break;

                case NeDataSource.Standardplattform:
                    tmpEnableStatus = false;
                    break;

                case NeDataSource.MasterItem:
                    tmpEnableStatus = false;
                    break;

                default:
                    tmpEnableStatus = true;
                    break;
            }

            // This call also sets the combo box's Enabled state as a side effect. The two rules
            // combine: Keine with the flag false disables the items, and MasterItem with the flag
            // true still disables them.
            if (!SetDataSourceComboBoxEnabledStatus())
            {
                tmpEnableStatus = false;
            }

            foreach (var tmpItem in this.mControlsToDisable)
            {
                // Errors from single items are swallowed so that the remaining items are still
                // updated.
                try
                {
                    tmpItem.Enabled = tmpEnableStatus;
                }
                catch { }
            }
        }

        private bool SetDataSourceComboBoxEnabledStatus()
        {
            if (this.mVMEnabledStatus == null || string.IsNullOrEmpty(this.mVMEnabledStatusPropertyName))
            {
                return true;
            }

            // The named property must exist on the status view model and return bool. It is read
            // again on each call.
            bool tmpStatus = (bool)this.mVMEnabledStatus.GetType().GetProperty(this.mVMEnabledStatusPropertyName).GetValue(this.mVMEnabledStatus);

            try
            {
                (this.Control as ComboBox).Item.Enabled = tmpStatus;
            }
            catch
            {
                // If setting Enabled threw, this looks for another bound, enabled EditText item
                // other than this one. It clicks that item and then tries once more.
                if (this.Form.BindingItems != null && this.Form.BindingItems.Count > 0)
                {
                    NcControlBinding tmpControlBinding = this.Form.BindingItems.FirstOrDefault(c => c is NcControlBinding &&
                                                                                                    (c as NcControlBinding).Control is EditText &&
                                                                                                    (c as NcControlBinding).Item != null &&
                                                                                                    (c as NcControlBinding).Item.UniqueID != this.Item.UniqueID &&
                                                                                                    (c as NcControlBinding).Item.Enabled == true) as NcControlBinding;

                    if (tmpControlBinding != null)
                    {
                        tmpControlBinding.Item.Click(BoCellClickType.ct_Regular);

                        // A failure of the second attempt is ignored.
                        try
                        {
                            (this.Control as ComboBox).Item.Enabled = tmpStatus;
                        }
                        catch { }
                    }
                }
            }

            // The flag is returned even if the combo box's Enabled state could not be set.
            return tmpStatus;
        }

        /// <summary>
        /// Gibt die aktuellen Bindings frei.
        /// Diese Methode wird beim Schließen des Dialogs auch automatisch aufgerufen. Das kann aber mittels autoReleaseBinding = false geändert werden.
        /// </summary>
        /// <remarks>Kann manuell aufgerufen werden um ein Marshal Counter Problem bei den ComboBoxen zu umgehen.</remarks>
        public override void ReleaseBinding()
        {
            // Releases the base binding first, then detaches the status handler added in the
            // constructor.
            base.ReleaseBinding();

            if (this.mVMEnabledStatus != null)
            {
                this.mVMEnabledStatus.PropertyChanged -= this.VMEnabledStatus_PropertyChanged;
            }
        }
    }
}
