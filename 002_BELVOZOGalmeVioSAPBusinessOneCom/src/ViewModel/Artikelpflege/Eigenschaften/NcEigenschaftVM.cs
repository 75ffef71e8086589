/*
 * Builds the editing model for one property of an item in item maintenance. It ties together the
 * property definition from the static data, the item's own property record and, for value types
 * other than "c", a value record for the current language. The constructor finds the definition
 * through the item record or the master record. It copies a missing item record from the master
 * and loads or creates the value record, reading from the database through GetItemPropertyValue.
 * PropertyValue and VariantenAttribut then read and write these records, and
 * EigenschaftUnterschiedlichZumStandard compares them against the master.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbobsCOM;
using System.Linq;
using System.Windows.Forms;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften
{
    public class NcEigenschaftVM : NcBaseVM
    {
        private NcArtikelpflegeVM mArtikelpflegeVM;
        private NcStatischeDatenVM mStatischeDatenVM;

        /// <summary>
        /// The definition stays null when no static entry matches the property code or when both
        /// property records passed in were null.
        /// </summary>
        private NcDoNCPROPERTY mDoProperty;
        private NcDoNCITEMPROPERTY mDoItemProperty;
        /// <summary>
        /// The master records may be null; the item value record is only assigned when the
        /// definition's type abbreviation is not "c".
        /// </summary>
        private NcDoNCITEMPROPERTY mDoMasterItemProperty;
        private NcDoNCITEMPROPERTYVALUE mDoItemPropertyValue;
        private NcDoNCITEMPROPERTYVALUE mDoMasterItemPropertyValue;


        public NcDoNCPROPERTY DoProperty { get { return mDoProperty; } }
        public NcDoNCITEMPROPERTY DoItemProperty { get { return mDoItemProperty; } }
        public NcDoNCITEMPROPERTYVALUE DoItemPropertyValue { get { return mDoItemPropertyValue; } }


        public string PropertyName
        {
            get { return mDoProperty.Title; }
        }

        public string PropertyCode
        {
            get { return mDoProperty.Code; }
        }

        public string PropertyTyp
        {
            get { return mDoProperty.UValueType; }
        }

        public object PropertyValue
        {
            get
            {
                // A variant-relevant property on an item that is not a variant shows an empty
                // string instead of its stored value.
                if (VariantenAttribut && !mArtikelpflegeVM.ArtikelIstVariante) { return ""; }

                // The type code is compared in lower case, and "h" and "s" both map to the text
                // field. An unknown code yields null.
                switch (mDoProperty.UValueType.ToLower())
                {
                    case "h":
                        return DoItemPropertyValue.UTextValue;

                    case "d":
                        return DoItemPropertyValue.UDoubleValue;

                    case "i":
                        return DoItemPropertyValue.UIntValue;

                    case "s":
                        return DoItemPropertyValue.UTextValue;

                    case "c":
                        // Choice values live as a code on the item property record, not in the
                        // value record. They are resolved to the matching static value object, or
                        // null if none matches.
                        return mStatischeDatenVM.EigenschaftsWerte.FirstOrDefault<NcDoNCPROPERTYVALUE>(e => e.Code == mDoItemProperty.UPropertyValueCode);
                }
                return null;
            }

            set
            {
                // A new value is an edit of the item, so the form offers to save it.
                switch (mDoProperty.UValueType.ToLower())
                {
                    // A null value is ignored for every type. A non-null value is cast to the type
                    // matching the code, so for "d" it must be a boxed double.
                    case "h":
                        if (value != null) { SetProperty(mDoItemPropertyValue, x => x.UTextValue, (string)value, true); }
                        break;

                    case "d":
                        if (value != null) { SetProperty(mDoItemPropertyValue, x => x.UDoubleValue, (double?)value, true); }
                        break;

                    case "i":
                        if (value != null) { SetProperty(mDoItemPropertyValue, x => x.UIntValue, (int?)value, true); }
                        break;

                    case "s":
                        if (value != null) { SetProperty(mDoItemPropertyValue, x => x.UTextValue, (string)value, true); }
                        break;

                    case "c":
                        // For a choice, only the Code of the selected value object is stored.
                        if (value != null) { SetProperty(mDoItemProperty, x => x.UPropertyValueCode, (value as NcDoNCPROPERTYVALUE).Code, true); }
                        break;
                }

                // Raised even when nothing was stored (null value or unknown code), so a binding
                // re-reads the current value.
                OnPropertyChanged(nameof(PropertyValue));
            }
        }

        public bool VariantenAttribut
        {
            get { return mDoItemProperty.UVarRelevant == "Y"; }
            set
            {
                // Only choice properties can be variant-relevant. For other types nothing is
                // stored, and the notification makes a bound control fall back to the stored flag.
                if (mDoProperty.UValueType.ToLower() != "c")
                {
                    OnPropertyChanged(nameof(VariantenAttribut));
                    return;
                }

                string lNewValue = value ? "Y" : "N";
                // Stored and notified only on a real change, which avoids marking an unchanged
                // item as edited.
                if (mDoItemProperty.UVarRelevant != lNewValue)
                {
                    SetProperty(mDoItemProperty, x => x.UVarRelevant, lNewValue, true);

                    OnPropertyChanged(nameof(VariantenAttribut));

                    // Sets the base Updating flag only after the variant flag actually changed.
                    Updating = true;
                }
            }
        }

        /// <summary>
        /// Checks run in order. A variant attribute outside the standard platform and language
        /// never counts as different. An item record with its own Code, or no master, always
        /// counts. Otherwise the stored values are compared with the master's.
        /// </summary>
        internal bool EigenschaftUnterschiedlichZumStandard
        {
            get
            {
                if (VariantenAttribut && !mArtikelpflegeVM.StandardPlattformUndSpracheAusgewaehlt)
                {
                    return false;
                }

                if (!string.IsNullOrEmpty(mDoItemProperty.Code)) { return true; }

                if (mDoMasterItemProperty == null) { return true; }

                // This uses the type abbreviation, while PropertyValue switches on UValueType.
                if (mDoProperty.EigenschaftenTyp.Kuerzel.ToLower() == "c")
                {
                    if (mDoItemProperty.UPropertyValueCode != mDoMasterItemProperty.UPropertyValueCode) { return true; }
                }
                else
                {
                    if (mDoMasterItemPropertyValue == null) { return true; }
                    if (mDoItemPropertyValue.UDoubleValue != mDoMasterItemPropertyValue.UDoubleValue) { return true; }
                    if (mDoItemPropertyValue.UIntValue != mDoMasterItemPropertyValue.UIntValue) { return true; }
                    if (mDoItemPropertyValue.UTextValue != mDoMasterItemPropertyValue.UTextValue)
                    {
                        // Differing text counts only if one side is non-empty. With item text null
                        // and master text "", the property is not different.
                        if (!string.IsNullOrEmpty(mDoItemPropertyValue.UTextValue) || !string.IsNullOrEmpty(mDoMasterItemPropertyValue.UTextValue))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }


        /// <summary>
        /// The base receives null when no item maintenance model is given.
        /// </summary>
        public NcEigenschaftVM(
            NcDoNCITEMPROPERTY pDoItemProperty, NcDoNCITEMPROPERTY pDoMasterItemProperty, NcStatischeDatenVM pStatischeDatenVM, NcArtikelpflegeVM pArtikelpflegeVM) : base(pArtikelpflegeVM?.ViewState)
        {
            mDoItemProperty = pDoItemProperty;
            mDoMasterItemProperty = pDoMasterItemProperty;
            mStatischeDatenVM = pStatischeDatenVM;
            mArtikelpflegeVM = pArtikelpflegeVM;

            if (mDoItemProperty != null)
            {
                mDoProperty = mStatischeDatenVM
                    .Eigenschaften
                    .FirstOrDefault<NcDoNCPROPERTY>(e => e.Code == mDoItemProperty.UPropertyCode);
            }
            else if (mDoMasterItemProperty != null)
            {
                mDoProperty = mStatischeDatenVM
                    .Eigenschaften
                    .FirstOrDefault<NcDoNCPROPERTY>(e => e.Code == mDoMasterItemProperty.UPropertyCode);
            }

            // A property known only from the master gets a new item record for the current item
            // platform, copied from the master. It has no Code yet.
            if (mDoItemProperty == null && pDoMasterItemProperty != null)
            {
                if (mDoItemProperty == null)
                {
                    mDoItemProperty = new NcDoNCITEMPROPERTY();
                    mDoItemProperty.UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code;
                    mDoItemProperty.UPropertyCode = mDoMasterItemProperty.UPropertyCode;
                    mDoItemProperty.UPropertyValueCode = mDoMasterItemProperty.UPropertyValueCode;
                    mDoItemProperty.UVarRelevant = mDoMasterItemProperty.UVarRelevant;
                }
            }

            if (mDoProperty != null)
            {
                if (mDoProperty.EigenschaftenTyp.Kuerzel.ToLower() != "c")
                {
                    // For a new record without Code this returns null without a database query.
                    // The lookup uses SysLangCode, while newly created value records are stamped
                    // with IntSysLangCode.
                    mDoItemPropertyValue = GetItemPropertyValue(mDoItemProperty.Code, mStatischeDatenVM.Sprache.SysLangCode);

                    if (mDoMasterItemProperty != null)
                    {
                        mDoMasterItemPropertyValue = GetItemPropertyValue(pDoMasterItemProperty.Code, mStatischeDatenVM.Sprache.SysLangCode);
                        // The master's double, int and text values seed a new item value record
                        // when the item has none in this language.
                        if (mDoItemPropertyValue == null && mDoMasterItemPropertyValue != null)
                        {
                            mDoItemPropertyValue = new NcDoNCITEMPROPERTYVALUE();
                            mDoItemPropertyValue.UItemPropertyCode = mDoItemProperty.Code;
                            mDoItemPropertyValue.USysLangCode = mStatischeDatenVM.Sprache.IntSysLangCode;
                            mDoItemPropertyValue.UDoubleValue = mDoMasterItemPropertyValue.UDoubleValue;
                            mDoItemPropertyValue.UIntValue = mDoMasterItemPropertyValue.UIntValue;
                            mDoItemPropertyValue.UTextValue = mDoMasterItemPropertyValue.UTextValue;
                        }
                    }

                    // Without any stored or master value, the record starts at 0, 0 and null text.
                    if (mDoItemPropertyValue == null)
                    {
                        mDoItemPropertyValue = new NcDoNCITEMPROPERTYVALUE();
                        mDoItemPropertyValue.UItemPropertyCode = mDoItemProperty.Code;
                        mDoItemPropertyValue.USysLangCode = mStatischeDatenVM.Sprache.IntSysLangCode;

                        mDoItemPropertyValue.UDoubleValue = 0.0;
                        mDoItemPropertyValue.UIntValue = 0;
                        mDoItemPropertyValue.UTextValue = null;

                    }
                
                    // Links the value record to the item property record it belongs to.
                    mDoItemPropertyValue.ItemProperty = mDoItemProperty;

                }

            }

        }


        /// <summary>
        /// Returns null for a null or empty code without touching the database. Otherwise it
        /// queries the value record by item property code and language.
        /// </summary>
        private NcDoNCITEMPROPERTYVALUE GetItemPropertyValue(string pItemPropertyCode, BoSuppLangs pSysLangCode)
        {
            if (string.IsNullOrEmpty(pItemPropertyCode)) { return null; }

            var lDbItemPropertyValue = new NcDbNCITEMPROPERTYVALUE(new NcBusinessOneInterfaceItemModel());
            return lDbItemPropertyValue.GetByLanguageCode(pItemPropertyCode, pSysLangCode);
        }
    }

}
