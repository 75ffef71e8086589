/*
 * Holds one item property, as a translation record, together with the value chosen for it. Each
 * value assignment is reported through PropertyValueChanged so that owners can react.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards
{
    public class NcItemPropertyValueVM: NcBaseVM
    {
        private NcDoNCPROPERTYTRAN mProperty;

        public NcDoNCPROPERTYTRAN Property
        {
            get { return mProperty; }
            set { mProperty = value; }
        }

        public string PropertyName
        {
            get 
            {
                // Requires Property to be set; the title is read from and written to the wrapped
                // record itself.
                return mProperty.UTitle;
            }
            set
            {
                mProperty.UTitle = value;
            }
        }

        private NcDoNCPROPERTYVALUE mValue;
        public NcDoNCPROPERTYVALUE Value
        {
            get { return mValue; }
            set 
            { 
                SetField(ref mValue, value);
                // The event fires on every assignment after SetField, even when the same value is
                // set again, and passes null as EventArgs.
                if (PropertyValueChanged != null)
                {
                    PropertyValueChanged(this, null);
                }
            }
        }

        public event PropertyValueChangedEvent PropertyValueChanged;

        public delegate void PropertyValueChangedEvent(object sender, EventArgs e);

        public NcItemPropertyValueVM(NcDoNCPROPERTYTRAN pProperty) : base(null)
        {
            mProperty = pProperty;
        }
    }
}
