/*
 * Stores one record's code, name, measurement code and numeric value, plus a dictionary of extra
 * fields. Each property setter sets the inherited Modified flag to true before storing the value,
 * even when the new value equals the old one.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    using SAPbobsCOM;
    using System;
    using System.Collections.Generic;

    #region BaseFields

    public class NcDoNCUNITOFMEASUREVALBase : BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface.Do.NcDo
    {
        private string mCode;
        private string mName;
        private string mUUnitOfMeasureCode;
        /// <summary>
        /// Nullable so that an absent value stays distinct from 0.
        /// </summary>
        private Double? mUValue;


        public virtual string Code
        {
            get { return this.mCode; }
            set
            {
                this.Modified = true;
                this.mCode = value;
            }
        }

        public virtual string Name
        {
            get { return this.mName; }
            set
            {
                this.Modified = true;
                this.mName = value;
            }
        }

        public virtual string UUnitOfMeasureCode
        {
            get { return this.mUUnitOfMeasureCode; }
            set
            {
                this.Modified = true;
                this.mUUnitOfMeasureCode = value;
            }
        }

        public virtual Double? UValue
        {
            get { return this.mUValue; }
            set
            {
                this.Modified = true;
                this.mUValue = value;
            }
        }

        #region CustomFields

        /// <summary>
        /// Created per instance by the initializer, which bypasses the setter; adding keys through
        /// the getter also leaves Modified unchanged, and only replacing the whole dictionary sets
        /// it.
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
