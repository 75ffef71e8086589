/*
 * Holds a code, a name and an assigned standard-field view model as bindable properties. The
 * setters go through SetField from NcBaseVM. The constructor writes code and name straight into
 * the backing fields instead.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using System;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcEigenschaftVM : NcBaseVM
    {
        #region Felder
        private NcSboStandardFieldsVM mUserField;
        private String mCode = String.Empty;
        private String mName = String.Empty;
        #endregion

        /// <summary>
        /// Passes null to the base constructor. Field stays null until a caller assigns it.
        /// </summary>
        public NcEigenschaftVM(String pCode, String pName)
            : base(null)
        {
            mCode = pCode;
            mName = pName;
        }

        #region Eigenschaften
        public String Code
        {
            get { return mCode; }
            set { SetField(ref mCode, value); }
        }
        public String Name
        {
            get { return mName; }
            set { SetField(ref mName, value); }
        }
        public NcSboStandardFieldsVM Field
        {
            get { return mUserField; }
            set { SetField(ref mUserField, value); }
        }
        #endregion
    }
}
