/*
 * Holds four values of one record, FirmCode, FirmName, DataSource and UserSign, plus a dictionary
 * of extra fields. Every setter sets the inherited Modified flag to true before storing the value,
 * whether or not the value changed.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{

    public class NcDoOMRCBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {

        #region BaseFields

        private int? mFirmCode;
        private string mFirmName;
        /// <summary>
        /// Starts as "N" through the initializer, which does not set Modified.
        /// </summary>
        private string mDataSource = "N";
        private int? mUserSign;

        /// <summary>
        /// Null until assigned; null and 0 stay distinct.
        /// </summary>
        public virtual int? FirmCode
        {
            get { return this.mFirmCode; }
            set
            {
                this.Modified = true;
                this.mFirmCode = value;
            }
        }

        public virtual string FirmName
        {
            get { return this.mFirmName; }
            set
            {
                this.Modified = true;
                this.mFirmName = value;
            }
        }

        public virtual string DataSource
        {
            get { return this.mDataSource; }
            set
            {
                this.Modified = true;
                this.mDataSource = value;
            }
        }

        public virtual int? UserSign
        {
            get { return this.mUserSign; }
            set
            {
                this.Modified = true;
                this.mUserSign = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// Created per instance; adding or removing keys through the getter leaves Modified
        /// unchanged, and only assigning a new dictionary sets it.
        /// </summary>
        private Dictionary<String, Object> mCustomFields = new Dictionary<string, object>();

        public virtual Dictionary<String, Object> CustomFields
        {
            get { return this.mCustomFields; }
            set
            {
                this.Modified = true;
                this.mCustomFields = value;
            }
        }

        #endregion

        #endregion

    }

}
