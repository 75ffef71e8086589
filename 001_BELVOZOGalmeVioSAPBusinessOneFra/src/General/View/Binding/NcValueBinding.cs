using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Threading.Tasks;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    /// <summary>
    /// Binds one control to a view-model property through a form-level UserDataSource that is
    /// created once and then reused.
    /// </summary>
    public class NcValueBinding : NcControlBinding
    {
        public SAPbouiCOM.DataBind DataBind { get; set; }
        public SAPbouiCOM.UserDataSource UserDataSource { get; set; }

        /// <summary>
        /// Boxed object used only as the lock target, one per binding instance.
        /// </summary>
        object mDataSourceCreationLock = 1;

        public NcValueBinding(NcUserFormBase pForm, object pControl, SAPbouiCOM.DataBind pDataBind, NcBaseVM pVM, string pVMPropertyName) 
                             : base(pForm, pControl, null, pVM, pVMPropertyName) 
        { 
            DataBind = pDataBind;
        }

        protected void ControlValueChanged(object sboObject, SAPbouiCOM.SBOItemEventArg pVal)
        {
            // Hauptproblem --> UserDataSources die die Werte enthalten können unterschiedliche Typen haben
            SetVMPropertyValue(UserDataSource.ValueEx);
        }

        protected void ControlValueChangedDirectValue(string pValue)
        {
            SetVMPropertyValue(pValue);
        }

        public override async Task BindControlAsync()
        {
            await BindPropertyToControlAsync();
            SetUserDataSourceValue();
            if (Control is SAPbouiCOM.EditText) ((SAPbouiCOM.EditText)Control).ValidateAfter += ControlValueChanged;
            if (Control is SAPbouiCOM.CheckBox) ((SAPbouiCOM.CheckBox)Control).PressedAfter += ControlValueChanged;
        }

        public override void ReleaseBinding()
        {
            base.ReleaseBinding();
            if (Control is SAPbouiCOM.EditText) ((SAPbouiCOM.EditText)Control).ValidateAfter -= ControlValueChanged;
            if (Control is SAPbouiCOM.CheckBox) ((SAPbouiCOM.CheckBox)Control).PressedAfter -= ControlValueChanged;
        }

        /// <summary>
        /// UserDataSource (einmalig) erzeugen und an diese einen Control binden
        /// Bereits vorhandene Datasource verwenden
        /// </summary>
        private async Task BindPropertyToControlAsync()
        {
            // Wird außerhalb des Threads deklariert(!), da direkt danach mit async gearbeitet wird und evtl.
            // in mehreren Threads mit der tmpMD5HashPropertyName-Variable zugegriffen wird
            string tmpMD5HashPropertyName = string.Empty;
            lock (mDataSourceCreationLock)
            {
                // UniqueID des UserDataSources ermitteln
                // --> Viele Userdatasources sind zu Anfang nicht notwendig und es können nie mehr als 32767 im System vorhanden sein.
                //     Einmal benötigte Controls werden gespeichert und wiederverwendet.
                tmpMD5HashPropertyName = NcBindingHelper.GetHashUID(VMPropertyName);
                // Bereits vorhandene Datasource verwenden
                UserDataSource = Form.GetExistingUserDataSource(tmpMD5HashPropertyName);
                if (UserDataSource == null)
                {
                    // 254 is the default length; GetBoDataType may change it through the ref
                    // argument to suit the property type.
                    int tmpLength = 254;
                    SAPbouiCOM.BoDataType tmpType = GetBoDataType(VMPropertyInfo.PropertyType, ref tmpLength);
                    UserDataSource = Form.UIAPIRawForm.DataSources.UserDataSources.Add(tmpMD5HashPropertyName, tmpType, tmpLength);
                    Form.UserDataSources.Add(UserDataSource);
                }
            }
            // Binding happens outside the lock; the UID is stored in a local variable before the
            // await so the lambda gets the value fixed inside the lock.
            await Task.Run(() => { DataBind.SetBound(true, "", tmpMD5HashPropertyName); });
            
        }

        /// <summary>
        /// Wert des VM-Properties in die UserDataSource übernehmen
        /// </summary>
        protected virtual void SetUserDataSourceValue()
        {
            if (VM == null || VMPropertyInfo == null)
            {
                return;
            }

            // Wert im VM ermitteln, bei Fehler den Standardwert des Typs verwenden
            object tmpVMValue;
            try
            {
                tmpVMValue = VMPropertyInfo.GetValue(VM);
            }
            catch
            {
                // If the getter throws, the type's default value is written instead.
                tmpVMValue = GetDefaultValue(VMPropertyInfo.PropertyType);
            }

            string tmpDataSourceValue = NcBindingHelper.GetBoDataTypeStringValueOfVMProperty(VMPropertyInfo.PropertyType, tmpVMValue);
            try
            {
                // Writes only when the value changed, which avoids needless change events on the
                // control; a null value becomes an empty string.
                if (tmpDataSourceValue != null && UserDataSource.ValueEx != tmpDataSourceValue)
                {
                    UserDataSource.ValueEx = tmpDataSourceValue;
                }
                else if (tmpDataSourceValue == null)
                {
                    UserDataSource.ValueEx = string.Empty;
                }
            }
            catch (Exception)
            {
                // Datasource neu binden und erneut setzen
                BindPropertyToControlAsync();
                if (tmpDataSourceValue != null && UserDataSource.ValueEx != tmpDataSourceValue)
                {
                    UserDataSource.ValueEx = tmpDataSourceValue;
                }
                else if (tmpDataSourceValue == null)
                {
                    UserDataSource.ValueEx = string.Empty;
                }
            }
        }

        protected override void VMPropertyChanged()
        {
            SetUserDataSourceValue();
        }
    }
}
