/*
 * Pairs one source column, given by table name and column name, with the standard-field view model
 * it is mapped to. The pair is exposed as bindable properties. ColumnShowName is read-only and
 * falls back to the column name when no display name was given.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Datenuebernahme
{
    public class NcFieldMappingVM : NcBaseVM
    {
        #region Felder
        private NcSboStandardFieldsVM mSboField;
        private String mTableName = String.Empty;
        private String mColumnName = String.Empty;
        private String mColumnShowName = String.Empty;
        #endregion

        /// <summary>
        /// Leaves all three strings empty and SboField null, for callers that fill the properties
        /// afterwards.
        /// </summary>
        public NcFieldMappingVM() 
            : base(null)
        {
        }

        public NcFieldMappingVM(String pTableName, String pColumnName, String pColumnShowName)
            : base(null)
        {
            mTableName = pTableName;
            mColumnName = pColumnName;
            mColumnShowName = pColumnShowName;
        }

        #region Eigenschaften
        public String TableName 
        {
            get { return mTableName; }
            set { SetField(ref mTableName, value); }
        }
        public String ColumnName 
        {
            get { return mColumnName; }
            set { SetField(ref mColumnName, value); }
        }
        /// <summary>
        /// Only the three-argument constructor can set the display name. Example: constructed with
        /// column "ItemCode" and an empty or null display name, this returns "ItemCode".
        /// </summary>
        public String ColumnShowName
        {
            get 
            {
                if(String.IsNullOrEmpty(mColumnShowName))
                    return this.mColumnName;
                return mColumnShowName; 
            }
        }
        public NcSboStandardFieldsVM SboField 
        {
            get { return mSboField; }
            set { SetField(ref mSboField, value); }
        }
        #endregion
    }
}
