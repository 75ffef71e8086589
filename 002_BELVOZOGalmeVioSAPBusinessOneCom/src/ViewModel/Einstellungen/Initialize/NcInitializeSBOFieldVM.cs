using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using SAPbobsCOM;
using System.Globalization;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen.Initialize
{
    /// <summary>
    /// One entry of a user field's list of allowed values. It is matched to a field's stored value
    /// by comparing strings.
    /// </summary>
    public class NcInitializeSBOValidValue : NcBaseVM
    {
        public string Value { get; set; }

        public NcInitializeSBOValidValue(string pValue)
            : base(null)
        {
            Value = pValue;
        }
    }

    /// <summary>
    /// One editable item field: a user field or one of the standard item fields. Activ means a
    /// config row exists and will be saved. Copy means the value comes from the source item rather
    /// than from the stored default.
    /// </summary>
    public class NcInitializeSBOFieldVM : NcBaseVM
    {
        #region Felder
        private String mTitle = String.Empty;
        #endregion

        #region Eigenschaften
        public NcDoNCSBOITEMINITCONFIG SBOItemInitConfigDo { get; set; }
        public String Name
        {
            get { return SBOItemInitConfigDo.UProperty; }
            set { SetProperty(SBOItemInitConfigDo, x => x.UProperty, value); }
        }
        /// <summary>
        /// The title reads "Description (Name)", e.g. "Gewicht (U_Weight)". Without a description
        /// it is just the Name.
        /// </summary>
        public String Title
        {
            get 
            {
                if (String.IsNullOrEmpty(mTitle))
                    return Name;

                return String.Format("{0} ({1})", mTitle, Name);
            }
            set
            {
                mTitle = value;
            }
        }
        public BoFieldTypes DataType { get; set; }
        public Boolean Activ { get; set; }
        public Boolean Mandatory { get; set; }
        /// <summary>
        /// UValue is always stored as a string and converted according to DataType. Float and
        /// Numeric use en-GB formatting, so 1.5 is stored as "1.5" whatever the UI culture is.
        /// </summary>
        public Object Value
        {
            get
            {
                IFormatProvider mFrmt = CultureInfo.CreateSpecificCulture("en-GB");

                switch (DataType)
                {
                    case BoFieldTypes.db_Alpha:
                        return SBOItemInitConfigDo.UValue;
                    case BoFieldTypes.db_Date:
                        // A missing date is shown as the current time.
                        if (SBOItemInitConfigDo.UValue == null)
                            return DateTime.Now;

	                    DateTime tmpDateTime = DateTime.Parse(SBOItemInitConfigDo.UValue);
	
	                    // Stored dates before 1970 count as unset and are replaced by the current
	                    // time.
	                    if(tmpDateTime < DateTime.Parse("01.01.1970"))
		                    tmpDateTime = DateTime.Now;

	                    return tmpDateTime;
                    case BoFieldTypes.db_Float:
                        // A missing number reads as 0 for both Float and Numeric.
                        if (SBOItemInitConfigDo.UValue == null)
                            return 0;

                        return Convert.ToDouble(SBOItemInitConfigDo.UValue, mFrmt);
                    case BoFieldTypes.db_Memo:
                        return SBOItemInitConfigDo.UValue;
                    case BoFieldTypes.db_Numeric:
                        if (SBOItemInitConfigDo.UValue == null)
                            return 0;

                        return Convert.ToInt32(SBOItemInitConfigDo.UValue, mFrmt);
                    default:
                        return SBOItemInitConfigDo.UValue;
                }
                
            }
            set
            {
                IFormatProvider mFrmt = CultureInfo.CreateSpecificCulture("en-GB");

                switch (DataType)
                {
                    case BoFieldTypes.db_Alpha:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Date:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Float:
                        // The setter casts by DataType. A Float field needs a boxed Double and a
                        // Numeric field a boxed Int32; any other boxed type throws
                        // InvalidCastException.
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, ((Double)value).ToString(mFrmt));
                        break;
                    case BoFieldTypes.db_Memo:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Numeric:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, ((Int32)value).ToString(mFrmt));
                        break;
                } 
            }
        }
        public Boolean Copy
        {
            get { return NcDBCastHelper.DBStringToBool(SBOItemInitConfigDo.UCopy); }
            set { SetProperty(SBOItemInitConfigDo, x => x.UCopy, NcDBCastHelper.BoolToDBString(value)); }
        }
        public NcObservableCollection<NcInitializeSBOValidValue> ValidValues { get; set; }
        public NcInitializeSBOValidValue ValidValue
        {
            get 
            {
                // Returns null both when no value is set and when the stored value is not in
                // ValidValues.
                if (Value == null)
                    return null;

                return ValidValues.FirstOrDefault(v => v.Value == Value.ToString()); 
            }
            // The setter dereferences the given entry, so it must not be null.
            set { SetProperty(SBOItemInitConfigDo, x => x.UValue, value.Value, false, nameof(Value)); }
        }
        #endregion

        public NcInitializeSBOFieldVM()
            : base(null)
        {
            ValidValues = new NcObservableCollection<NcInitializeSBOValidValue>();
        }
    }

    /// <summary>
    /// Settings dialog for one InitType (Master or Slave). It loads the item user fields, three
    /// standard item fields and the numbering series, and saves the choices. InitializeSBOFields
    /// applies the saved settings to a new item.
    /// </summary>
    public class NcInitializeSBOFieldsVM : NcBaseVM
    {
        #region Felder
        private NiSQLAnbieter mSQLAnbieter;
        private NcObservableCollection<NcInitializeSBOFieldVM> mUDFs = new NcObservableCollection<NcInitializeSBOFieldVM>();
        private NcInitializeSBOFieldVM mSelectedUDF;
        private NcObservableCollection<NcInitializeSBOFieldVM> mSBOFields = new NcObservableCollection<NcInitializeSBOFieldVM>();
        private NcInitializeSBOFieldVM mSelectedSBOField;
        private NcObservableCollection<NcDoNNM1> mItemDocumentNumberingList = new NcObservableCollection<NcDoNNM1>();
        private NcDoNNM1 mItemDocumentNumbering;
        #endregion

        #region Eigenschaften
        public NeInitType InitType { get; set; }
        public NcObservableCollection<NcInitializeSBOFieldVM> UDFs
        {
            get { return mUDFs; }
            set { SetField(ref mUDFs, value); }
        }
        public NcInitializeSBOFieldVM SelectedUDF
        {
            get { return mSelectedUDF; }
            set { SetField(ref mSelectedUDF, value); }
        }
        public NcObservableCollection<NcInitializeSBOFieldVM> SBOFields
        {
            get { return mSBOFields; }
            set { SetField(ref mSBOFields, value); }
        }
        public NcInitializeSBOFieldVM SelectedSBOField
        {
            get { return mSelectedSBOField; }
            set { SetField(ref mSelectedSBOField, value); }
        }
        public NcObservableCollection<NcDoNNM1> ItemDocumentNumberingList
        {
            get { return mItemDocumentNumberingList; }
            set { SetField(ref mItemDocumentNumberingList, value); }
        }
        public NcDoNNM1 ItemDocumentNumbering
        {
            get { return mItemDocumentNumbering; }
            set { SetField(ref mItemDocumentNumbering, value); }
        }
        #endregion

        #region Commands
        public ICommand OKCommand { get; protected set; }
        public ICommand CancelCommand { get; protected set; }
        #endregion

        public NcInitializeSBOFieldsVM(NiSQLAnbieter pSQLAnbieter, NeInitType pInitType)
            : base(null)
        {
            mSQLAnbieter = pSQLAnbieter;
            InitType = pInitType;
            AddCommands();
        }

        /// <summary>
        /// If the item object has no user fields, this returns early. The standard fields and the
        /// numbering series are then not loaded either.
        /// </summary>
        internal void LoadData()
        {
            NcDbNCSBOITEMINITCONFIG mDbSBOItemInitConfig = new NcDbNCSBOITEMINITCONFIG(mSQLAnbieter);
            IList<NcDoNCSBOITEMINITCONFIG> mSBOItemInitConfigDOs = null;
            List<NcInitializeSBOFieldVM> mUDFsList = new List<NcInitializeSBOFieldVM>();
            
            Items mItem = null;
            IList<NcDoNNM1> mItemDocumentNumberingList;
            NcDoNNM1 mItemDocumentNumberingEmpty;
            NcDbNCCOMMONSETTINGS mDbCommonSettings;

            try
            {
                // This item object is only used to read user field metadata. The finally block
                // releases it together with the company handle.
                mItem = (Items)((ICompany)NcEnvironment.CompanyErstellen()).GetBusinessObject(BoObjectTypes.oItems);

                if (mItem.UserFields == null || mItem.UserFields.Fields == null || mItem.UserFields.Fields.Count <= 0)
                    return;

                // The config rows are read once here. CreateSBOFieldVM then matches them to each
                // field by UProperty.
                mSBOItemInitConfigDOs = mDbSBOItemInitConfig.SelectByInitType(InitType);

                #region UDFs
                for (Int32 i = 0; i < mItem.UserFields.Fields.Count; i++)
                {
                    Field mUdf = mItem.UserFields.Fields.Item(i);

                    NcInitializeSBOFieldVM mUDF = CreateSBOFieldVM(mSBOItemInitConfigDOs, mUdf.Name, mUdf.Description, mUdf.Type);
                    // The Mandatory flag is only displayed; SaveData does not use it.
                    if (mUdf.Mandatory == BoYesNoEnum.tYES)
                        mUDF.Mandatory = true;
                    else
                        mUDF.Mandatory = false;

                    if (mUdf.ValidValues != null && mUdf.ValidValues.Count > 0)
                    {
                        for (Int32 j = 0; j < mUdf.ValidValues.Count; j++)
                        {
                            ValidValue mVV = mUdf.ValidValues.Item(j);
                            mUDF.ValidValues.Add(new NcInitializeSBOValidValue(mVV.Value));
                        }
                    }

                    mUDFsList.Add(mUDF);
                }
                #endregion
            }
            finally
            {
                NcDIAPIHelper.ComObjektFreigeben(ref mItem);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }

            // Title starts with the description, so the list sorts by description first and only
            // falls back to the name.
            mUDFsList = mUDFsList.OrderBy(u => u.Title).ToList();

            UDFs.ReplaceRange(mUDFsList);

            #region Felder
            //Artikelgrunddaten
            SBOFields.Add(CreateSBOFieldVM(mSBOItemInitConfigDOs, "BWeight1", "Einkaufsdaten - Gewicht", BoFieldTypes.db_Float));
            SBOFields.Add(CreateSBOFieldVM(mSBOItemInitConfigDOs, "SWeight1", "Verkaufsdaten - Gewicht", BoFieldTypes.db_Float));
            SBOFields.Add(CreateSBOFieldVM(mSBOItemInitConfigDOs, "UserText", "Bemerkungen", BoFieldTypes.db_Memo));
            #endregion

            #region DocumentNumbering
            NcDbNNM1 dbDocumentNumbering = new NcDbNNM1(mSQLAnbieter);
            mItemDocumentNumberingList = dbDocumentNumbering.SelectItemDocumentNumbering();
            mItemDocumentNumberingList = mItemDocumentNumberingList.OrderBy(n => n.SeriesName).ToList();

            // Placeholder entry for manual numbering. It has Series = -1 and is inserted after
            // sorting so it always comes first.
            mItemDocumentNumberingEmpty = new NcDoNNM1();
            mItemDocumentNumberingEmpty.Series = -1;
            mItemDocumentNumberingEmpty.SeriesName = "- Manuelle Vergabe -";
            mItemDocumentNumberingList.Insert(0, mItemDocumentNumberingEmpty);
            
            this.mItemDocumentNumberingList.ReplaceRange(mItemDocumentNumberingList);

            mDbCommonSettings = new NcDbNCCOMMONSETTINGS(mSQLAnbieter);
            // The default "-1" selects the manual-entry placeholder when InitType is neither
            // Master nor Slave. A null or empty stored setting leaves ItemDocumentNumbering null.
            String mItemDocumentNumberingSeries = "-1";
            switch (InitType)
            { 
                case NeInitType.Master:
                     mItemDocumentNumberingSeries = mDbCommonSettings.GetSettingsValue("MasterItemNumberingSeries");
                    break;
                case NeInitType.Slave:
                     mItemDocumentNumberingSeries = mDbCommonSettings.GetSettingsValue("SlaveItemNumberingSeries");
                    break;
                default:
                    break;
            }
            

            if (!String.IsNullOrEmpty(mItemDocumentNumberingSeries))
            {
                // The nullable Series is compared as a string with the stored setting text, e.g.
                // 23 matches "23".
                ItemDocumentNumbering = this.mItemDocumentNumberingList.FirstOrDefault(b => b.Series.HasValue && b.Series.ToString() == mItemDocumentNumberingSeries);
            }
            #endregion
        }
        
        /// <summary>
        /// An existing config row makes the field active. Otherwise a new inactive row is built
        /// with the name and the InitType, and it is only saved if the user activates it.
        /// </summary>
        private NcInitializeSBOFieldVM CreateSBOFieldVM(IList<NcDoNCSBOITEMINITCONFIG> pSBOItemInitConfigDOs, String pName, String pTitle, BoFieldTypes pDataType)
        {
            NcInitializeSBOFieldVM mSBOField = new NcInitializeSBOFieldVM();
            mSBOField.DataType = pDataType;
            mSBOField.Title = pTitle;

            // If several rows share a UProperty, the first one wins.
            NcDoNCSBOITEMINITCONFIG mSBOItemInitConfigDO = pSBOItemInitConfigDOs.FirstOrDefault(c => c.UProperty == pName);
            if (mSBOItemInitConfigDO != null)
            {
                mSBOField.SBOItemInitConfigDo = mSBOItemInitConfigDO;
                mSBOField.Activ = true;
            }
            else
            {
                mSBOField.SBOItemInitConfigDo = new NcDoNCSBOITEMINITCONFIG()
                {
                    UProperty = pName,
                    UInitType = InitType.ToString()
                };
                mSBOField.Activ = false;
            }
            // Name writes into the config row, so it is set once the row exists.
            mSBOField.Name = pName;

            return mSBOField;
        }

        /// <summary>
        /// All rows of this InitType are deleted first and then only the active fields are
        /// inserted. A field that gets deactivated therefore loses its row.
        /// </summary>
        internal void SaveData()
        {
            var mAllFields = UDFs.Concat(SBOFields).ToList();
            NcDbNCSBOITEMINITCONFIG mDbSBOItemInitConfig = new NcDbNCSBOITEMINITCONFIG(mSQLAnbieter);
            mDbSBOItemInitConfig.DeleteByInitType(InitType);

            mAllFields = mAllFields.Where(i => i.Activ).ToList();
            // The stored rows are gone now, so every active field is inserted with a new code.
            mAllFields.ForEach(i => i.SBOItemInitConfigDo.Code = null);
            mDbSBOItemInitConfig.SaveBatch(mAllFields.Select(i => i.SBOItemInitConfigDo).ToList());
                
            

            // The setting is only written when the selected entry has a Series. The manual
            // placeholder (-1) counts and is saved as "-1".
            if (ItemDocumentNumbering != null)
            {
                if (ItemDocumentNumbering.Series.HasValue)
                {
                    NcDbNCCOMMONSETTINGS mDbCommonSettings = new NcDbNCCOMMONSETTINGS(mSQLAnbieter);
                    switch (InitType)
                    { 
                        case NeInitType.Master:
                            mDbCommonSettings.SaveSetting("MasterItemNumberingSeries", ItemDocumentNumbering.Series.ToString());
                            break;
                        case NeInitType.Slave:
                            mDbCommonSettings.SaveSetting("SlaveItemNumberingSeries", ItemDocumentNumbering.Series.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #region Methoden
        private void AddCommands()
        {
            // Settings are saved before the view closes. If SaveData throws, the view stays open.
            OKCommand = new NcCommand(parameter =>
            {
                SaveData();
                CloseView();
            });

            CancelCommand = new NcCommand(parameter =>
            {
                CloseView();
            });
        }
        #endregion

        #region Statische Methoden
        /// <summary>
        /// Loads the settings for pInitType fresh on every call, which opens a company connection,
        /// and writes every active field into pItem. Any field with Copy set needs pCopyFromItem to
        /// be non-null.
        /// </summary>
        public static void InitializeSBOFields(NiSQLAnbieter pSQLAnbieter, NeInitType pInitType, ref Items pItem, Items pCopyFromItem)
        {
            NcInitializeSBOFieldsVM mInitializeSBOFieldsVM = new NcInitializeSBOFieldsVM(pSQLAnbieter, pInitType);
            mInitializeSBOFieldsVM.LoadData();

            var mAllFields = mInitializeSBOFieldsVM.UDFs.Concat(mInitializeSBOFieldsVM.SBOFields).ToList();
            mAllFields = mAllFields.Where(f => f.Activ).ToList();

            foreach (NcInitializeSBOFieldVM mField in mAllFields)
            {
                // A name starting with "u_" in any case is treated as a user field and is read and
                // written through UserFields by that name.
                if (mField.Name.ToLower().StartsWith("u_"))
                {
                    if (mField.Copy)
                        pItem.UserFields.Fields.Item(mField.Name).Value = pCopyFromItem.UserFields.Fields.Item(mField.Name).Value;
                    else
                        pItem.UserFields.Fields.Item(mField.Name).Value = mField.Value;
                }
                else
                {
                    // Only these three standard names are applied. Any other non-"u_" name is
                    // ignored.
                    switch (mField.Name)
                    {
                        case "BWeight1":
                            if (mField.Copy)
                                pItem.PurchaseUnitWeight = pCopyFromItem.PurchaseUnitWeight;
                            else
                                pItem.PurchaseUnitWeight = Convert.ToDouble(mField.Value);
                            break;
                        case "SWeight1":
                            if (mField.Copy)
                                pItem.SalesUnitWeight = pCopyFromItem.SalesUnitWeight;
                            else
                                pItem.SalesUnitWeight = Convert.ToDouble(mField.Value);
                            break;
                        case "UserText":
                            if (mField.Copy)
                                pItem.User_Text = pCopyFromItem.User_Text;
                            else
                            {
                                // A null default leaves the item's existing remark text unchanged.
                                if (mField.Value != null)
                                    pItem.User_Text = mField.Value.ToString();
                            }
                            break;
                        default:
                            break;
                    }
                }
            }            
        }
        #endregion
    }
}
