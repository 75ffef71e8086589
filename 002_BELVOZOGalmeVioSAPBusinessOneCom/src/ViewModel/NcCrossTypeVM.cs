/*
 * Pairs a value with a description, and the description is the text shown when the object is
 * displayed as a string.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
    public class NcCrossTypeVM: NcBaseVM
    {
        private string mValue = string.Empty;

        public string Value
        {
            get { return mValue; }
            // Plain assignment that bypasses SetField, so changes after construction raise no
            // change notification.
            set { mValue = value; }
        }

        private string mDescription = string.Empty;

        public string Description
        {
            get { return mDescription; }
            set { mDescription = value; }
        }

        public NcCrossTypeVM(string pValue, string pDescription): base(null)
        {
            Value = pValue;
            Description = pDescription;
        }

        public override string ToString()
        {
            // A list that shows this object without a template displays Description rather than
            // Value.
            return Description;
        }
    }
}
