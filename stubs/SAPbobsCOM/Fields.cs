// Stand-in for the DI API's field collections: the columns of a recordset row and the user fields
// (U_ columns) of a business object, with the field metadata the client keeps in CUFD/UFD1.
using System;
using System.Collections.Generic;

namespace SAPbobsCOM
{
    public class Fields
    {
        private readonly Func<int> mCount;
        private readonly Func<int, Field> mItem;
        private readonly Func<string, int> mIndex;

        internal Fields(Func<int> pCount, Func<int, Field> pItem, Func<string, int> pIndex = null)
        {
            mCount = pCount;
            mItem = pItem;
            mIndex = pIndex;
        }

        public int Count { get { return mCount(); } }

        public Field Item(object pIndex)
        {
            int tmpIndex = -1;
            if (pIndex is string)
            {
                for (int i = 0; i < Count && tmpIndex < 0; i++)
                {
                    if (string.Equals(mItem(i).Name, (string)pIndex, StringComparison.OrdinalIgnoreCase)) tmpIndex = i;
                }
            }
            else
            {
                tmpIndex = Convert.ToInt32(pIndex);
            }
            if (tmpIndex < 0 || tmpIndex >= Count)
            {
                throw new ArgumentException("Feld nicht gefunden: " + pIndex);
            }
            return mItem(tmpIndex);
        }
    }

    public class Field
    {
        private readonly Func<object> mGet;
        private readonly Action<object> mSet;

        internal Field(string pName, Func<object> pGet, Action<object> pSet)
        {
            Name = pName;
            mGet = pGet;
            mSet = pSet;
            ValidValues = new ValidValues(new List<ValidValue>());
        }

        public string Name { get; private set; }
        public string Description { get; internal set; }
        public BoFieldTypes Type { get; internal set; }
        public BoYesNoEnum Mandatory { get; internal set; }
        public string DefaultValue { get; internal set; }
        public ValidValues ValidValues { get; internal set; }

        public object Value
        {
            get { return mGet() ?? string.Empty; }
            set
            {
                if (mSet == null) throw new InvalidOperationException("Das Feld ist schreibgeschützt: " + Name);
                mSet(value);
            }
        }
    }

    public class ValidValues
    {
        private readonly List<ValidValue> mValues;

        internal ValidValues(List<ValidValue> pValues) { mValues = pValues; }

        public int Count { get { return mValues.Count; } }

        public ValidValue Item(object pIndex) { return mValues[Convert.ToInt32(pIndex)]; }
    }

    public class ValidValue
    {
        public string Value { get; internal set; }
        public string Description { get; internal set; }
    }

    public class UserFields
    {
        public Fields Fields { get; internal set; }
    }
}
