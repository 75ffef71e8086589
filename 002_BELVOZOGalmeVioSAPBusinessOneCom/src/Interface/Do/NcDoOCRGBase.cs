/*
 * Holds a group record as an NcDo data object, keyed by a nullable integer GroupCode rather than a
 * string Code. It also carries the group name, type, locked flag, data source, user sign, price
 * list, a discount relation value and a dictionary of user-defined fields. Each setter sets the
 * inherited Modified flag to true before it stores, even for an unchanged value. NcDoOCRG shows
 * the object by GroupName through ToString.
 */
using System;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do
{
    public class NcDoOCRGBase : Framework.Interface.Do.NcDo
    {
        /// <summary>
        /// Null until assigned, so a new group has no code yet.
        /// </summary>
        private int? mGroupCode;
        private string mGroupName;
        /// <summary>
        /// New objects start with "C" here rather than null.
        /// </summary>
        private string mGroupType = "C";
        /// <summary>
        /// Starts as "N" rather than null.
        /// </summary>
        private string mLocked = "N";
        /// <summary>
        /// Unlike the other data objects alongside it, DataSource here starts as "N" rather than
        /// null.
        /// </summary>
        private string mDataSource = "N";
        private int? mUserSign;
        /// <summary>
        /// Null until assigned. No price list number is checked here.
        /// </summary>
        private int? mPriceList;
        /// <summary>
        /// Starts as "L" rather than null. Any string may be assigned later.
        /// </summary>
        private string mDiscRel = "L";
        /// <summary>
        /// Starts empty, not null. Entries changed through the returned reference do not set
        /// Modified.
        /// </summary>
        private Dictionary<string, object> mCustomFields = new Dictionary<string, object>();


        /// <summary>
        /// GroupCode.
        /// </summary>
        public virtual int? GroupCode
        {
            get
            {
                return mGroupCode;
            }
            set
            {
                Modified = true;
                mGroupCode = value;
            }
        }

        /// <summary>
        /// Group Name.
        /// </summary>
        public virtual string GroupName
        {
            get
            {
                return mGroupName;
            }
            set
            {
                Modified = true;
                mGroupName = value;
            }
        }

        /// <summary>
        /// Group Type.
        /// </summary>
        public virtual string GroupType
        {
            get
            {
                return mGroupType;
            }
            set
            {
                Modified = true;
                mGroupType = value;
            }
        }

        /// <summary>
        /// Locked.
        /// </summary>
        public virtual string Locked
        {
            get
            {
                return mLocked;
            }
            set
            {
                Modified = true;
                mLocked = value;
            }
        }

        /// <summary>
        /// DataSource.
        /// </summary>
        public virtual string DataSource
        {
            get
            {
                return mDataSource;
            }
            set
            {
                Modified = true;
                mDataSource = value;
            }
        }

        /// <summary>
        /// User Sign.
        /// </summary>
        public virtual int? UserSign
        {
            get
            {
                return mUserSign;
            }
            set
            {
                Modified = true;
                mUserSign = value;
            }
        }

        /// <summary>
        /// Price List.
        /// </summary>
        public virtual int? PriceList
        {
            get
            {
                return mPriceList;
            }
            set
            {
                Modified = true;
                mPriceList = value;
            }
        }

        /// <summary>
        /// Discount Relation.
        /// </summary>
        public virtual string DiscRel
        {
            get
            {
                return mDiscRel;
            }
            set
            {
                Modified = true;
                mDiscRel = value;
            }
        }


        /// <summary>
        /// UDF Haltung.
        /// </summary>
        public virtual Dictionary<string, object> CustomFields
        {
            get
            {
                return mCustomFields;
            }
            set
            {
                Modified = true;
                mCustomFields = value;
            }
        }
    }
}
