/*
 * Holds five values of one record, TrnspCode, TrnspName, DataSource, UserSign and WebSite, plus a
 * dictionary of extra fields. Each setter sets the inherited Modified flag to true and then stores
 * the value, even when it is unchanged.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{

    public class NcDoOSHPBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {

        #region BaseFields

        private int? mTrnspCode;
        private string mTrnspName;
        /// <summary>
        /// Starts as "N" through the initializer, so a new instance holds this value without any
        /// setter having set Modified.
        /// </summary>
        private string mDataSource = "N";
        private int? mUserSign;
        private string mWebSite;

        /// <summary>
        /// TrnspCode = 0 and TrnspCode = null are kept apart: only the first has HasValue true.
        /// </summary>
        public virtual int? TrnspCode
        {
            get { return this.mTrnspCode; }
            set
            {
                this.Modified = true;
                this.mTrnspCode = value;
            }
        }

        public virtual string TrnspName
        {
            get { return this.mTrnspName; }
            set
            {
                this.Modified = true;
                this.mTrnspName = value;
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

        /// <summary>
        /// Stored as any string with no format check, and null is accepted.
        /// </summary>
        public virtual string WebSite
        {
            get { return this.mWebSite; }
            set
            {
                this.Modified = true;
                this.mWebSite = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// Each instance gets its own dictionary; editing entries through the getter leaves
        /// Modified unchanged, and only assigning a replacement dictionary sets it.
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
