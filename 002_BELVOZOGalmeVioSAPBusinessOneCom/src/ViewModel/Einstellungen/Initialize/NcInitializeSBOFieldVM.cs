/*
 * Lets a user configure, per NeInitType, which item user fields and three fixed item fields get a
 * preset value or a value copied from another item, and which numbering series entry is stored.
 * LoadData reads the user field definitions from a DI API Items object and matches each one by
 * name against the stored rows of NcDbNCSBOITEMINITCONFIG in CreateSBOFieldVM. It then adds the
 * fixed fields, loads the numbering series and preselects the stored one. SaveData replaces the
 * rows of the init type with the active fields and saves the chosen series. InitializeSBOFields
 * runs LoadData on a fresh instance and writes every active field into a target Items object.
 */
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
    /// One allowed value of a user field. ValidValue on the field view model finds an entry by
    /// comparing this string with the field's converted value.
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
    /// One configurable field. Name, Value and Copy are read from and written to
    /// SBOItemInitConfigDo, which the constructor leaves null, so that object must be assigned
    /// first. Title, DataType, Activ and Mandatory are kept only in memory.
    /// </summary>
    public class NcInitializeSBOFieldVM : NcBaseVM
    {
        #region Felder
        private String mTitle = String.Empty;
        #endregion

        #region Eigenschaften
        /// <summary>
        /// CreateSBOFieldVM always assigns it, either with a stored row or with a new unsaved one.
        /// </summary>
        public NcDoNCSBOITEMINITCONFIG SBOItemInitConfigDo { get; set; }
        /// <summary>
        /// UProperty is the key matched against stored rows. In InitializeSBOFields it is also the
        /// user field name when it starts with "u_".
        /// </summary>
        public String Name
        {
            get { return SBOItemInitConfigDo.UProperty; }
            set { SetProperty(SBOItemInitConfigDo, x => x.UProperty, value); }
        }
        public String Title
        {
            get 
            {
                // Example: title "Bemerkungen" with name "UserText" gives "Bemerkungen
                // (UserText)"; an empty title gives just "UserText". LoadData sorts user fields by
                // this text.
                if (String.IsNullOrEmpty(mTitle))
                    return Name;

                return String.Format("{0} ({1})", mTitle, Name);
            }
            set
            {
                mTitle = value;
            }
        }
        /// <summary>
        /// Chooses the conversion applied by both accessors of Value.
        /// </summary>
        public BoFieldTypes DataType { get; set; }
        /// <summary>
        /// True only when a stored row existed for the name. SaveData and InitializeSBOFields
        /// process active fields only.
        /// </summary>
        public Boolean Activ { get; set; }
        /// <summary>
        /// LoadData sets this from the user field definition; the fixed fields keep false.
        /// </summary>
        public Boolean Mandatory { get; set; }
        /// <summary>
        /// UValue always holds text; this property converts it to and from a typed value according
        /// to DataType.
        /// </summary>
        public Object Value
        {
            get
            {
                // en-GB uses '.' as the decimal separator, so a stored "1.5" reads as 1.5 whatever
                // the current culture is.
                IFormatProvider tmpFormat = CultureInfo.CreateSpecificCulture("en-GB");

                switch (DataType)
                {
                    case BoFieldTypes.db_Alpha:
                        return SBOItemInitConfigDo.UValue;
                    case BoFieldTypes.db_Date:
                        // A missing date yields the current time.
                        if (SBOItemInitConfigDo.UValue == null)
                            return DateTime.Now;

	                    // No format provider is passed here, so the current culture decides how
	                    // the stored text is read.
	                    DateTime tmpDateTime = DateTime.Parse(SBOItemInitConfigDo.UValue);
	
	                    // The threshold is parsed with the current culture too. Any stored date
	                    // earlier than it is replaced with the current time.
	                    if(tmpDateTime < DateTime.Parse("01.01.1970"))
		                    tmpDateTime = DateTime.Now;

	                    return tmpDateTime;
                    case BoFieldTypes.db_Float:
                        if (SBOItemInitConfigDo.UValue == null)
                            return 0;

                        return Convert.ToDouble(SBOItemInitConfigDo.UValue, tmpFormat);
                    case BoFieldTypes.db_Memo:
                        return SBOItemInitConfigDo.UValue;
                    case BoFieldTypes.db_Numeric:
                        if (SBOItemInitConfigDo.UValue == null)
                            return 0;

                        return Convert.ToInt32(SBOItemInitConfigDo.UValue, tmpFormat);
                    // Types without their own case return the raw text.
                    default:
                        return SBOItemInitConfigDo.UValue;
                }
                
            }
            set
            {
                // Uses the same culture as the getter so that written numbers read back unchanged.
                IFormatProvider tmpFormat = CultureInfo.CreateSpecificCulture("en-GB");

                switch (DataType)
                {
                    // A null value throws here and in the other ToString cases. Types without a
                    // case are not written at all.
                    case BoFieldTypes.db_Alpha:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Date:
                        // Written with the current culture, which is what DateTime.Parse in the
                        // getter reads back.
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Float:
                        // The value must be a boxed Double, or the cast throws. Example: 1.5 is
                        // stored as "1.5".
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, ((Double)value).ToString(tmpFormat));
                        break;
                    case BoFieldTypes.db_Memo:
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, value.ToString());
                        break;
                    case BoFieldTypes.db_Numeric:
                        // The value must be a boxed Int32; a boxed Double throws on the unboxing
                        // cast.
                        SetProperty(SBOItemInitConfigDo, x => x.UValue, ((Int32)value).ToString(tmpFormat));
                        break;
                } 
            }
        }
        /// <summary>
        /// When true, InitializeSBOFields takes this field's value from the source item instead of
        /// from Value. It is stored through NcDBCastHelper's string form.
        /// </summary>
        public Boolean Copy
        {
            get { return NcDBCastHelper.DBStringToBool(SBOItemInitConfigDo.UCopy); }
            set { SetProperty(SBOItemInitConfigDo, x => x.UCopy, NcDBCastHelper.BoolToDBString(value)); }
        }
        /// <summary>
        /// Filled by LoadData from the user field's allowed values; it stays empty for the fixed
        /// fields.
        /// </summary>
        public NcObservableCollection<NcInitializeSBOValidValue> ValidValues { get; set; }
        public NcInitializeSBOValidValue ValidValue
        {
            get 
            {
                // Returns the first entry whose text equals the converted value, or null when none
                // matches.
                if (Value == null)
                    return null;

                return ValidValues.FirstOrDefault(v => v.Value == Value.ToString()); 
            }
            // Writes the entry's text straight into UValue and skips the per-type conversion of
            // the Value setter. A null entry throws.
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
    /// Backs the settings dialog for one NeInitType and also serves, through InitializeSBOFields,
    /// as the loader of the same configuration when preset values are applied to an item.
    /// </summary>
    public class NcInitializeSBOFieldsVM : NcBaseVM
    {
        #region Felder
        private NiSQLAnbieter mSQLAnbieter;
        private NcObservableCollection<NcInitializeSBOFieldVM> mUDFs = new NcObservableCollection<NcInitializeSBOFieldVM>();
        private NcInitializeSBOFieldVM mSelectedUDF;
        private NcObservableCollection<NcInitializeSBOFieldVM> mSBOFields = new NcObservableCollection<NcInitializeSBOFieldVM>();
        private NcInitializeSBOFieldVM mSelectedSBOField;
        /// <summary>
        /// After LoadData its first entry is a placeholder with Series -1, followed by the series
        /// sorted by name.
        /// </summary>
        private NcObservableCollection<NcDoNNM1> mItemDocumentNumberingList = new NcObservableCollection<NcDoNNM1>();
        private NcDoNNM1 mItemDocumentNumbering;
        #endregion

        #region Eigenschaften
        /// <summary>
        /// Selects which stored rows are read and deleted, and which settings key holds the
        /// numbering series.
        /// </summary>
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
        /// <summary>
        /// OK saves and then closes the view; Cancel only closes it.
        /// </summary>
        public ICommand OKCommand { get; protected set; }
        public ICommand CancelCommand { get; protected set; }
        #endregion

        /// <summary>
        /// Loads nothing itself; LoadData must run before the collections are used.
        /// </summary>
        public NcInitializeSBOFieldsVM(NiSQLAnbieter pSQLAnbieter, NeInitType pInitType)
            : base(null)
        {
            mSQLAnbieter = pSQLAnbieter;
            InitType = pInitType;
            AddCommands();
        }

        internal void LoadData()
        {
            NcDbNCSBOITEMINITCONFIG tmpDbSBOItemInitConfig = new NcDbNCSBOITEMINITCONFIG(mSQLAnbieter);
            IList<NcDoNCSBOITEMINITCONFIG> tmpSBOItemInitConfigDOs = null;
            List<NcInitializeSBOFieldVM> tmpUDFsList = new List<NcInitializeSBOFieldVM>();
            
            Items tmpItem = null;
            IList<NcDoNNM1> tmpItemDocumentNumberingList;
            NcDoNNM1 tmpItemDocumentNumberingEmpty;
            NcDbNCCOMMONSETTINGS tmpDbCommonSettings;

            try
            {
                // An Items business object is used here only to read the user field definitions it
                // carries.
                tmpItem = (Items)((ICompany)NcEnvironment.CompanyErstellen()).GetBusinessObject(BoObjectTypes.oItems);

                // Without user fields the method returns at this point, after the finally block
                // runs. UDFs, SBOFields and the numbering list then stay unfilled.
                if (tmpItem.UserFields == null || tmpItem.UserFields.Fields == null || tmpItem.UserFields.Fields.Count <= 0)
                    return;

                // Rows of this init type only; CreateSBOFieldVM looks each field up by name among
                // them.
                tmpSBOItemInitConfigDOs = tmpDbSBOItemInitConfig.SelectByInitType(InitType);

                #region UDFs
                // Every user field becomes a view model, active only if a stored row exists for
                // its name.
                for (Int32 i = 0; i < tmpItem.UserFields.Fields.Count; i++)
                {
                    Field tmpUdf = tmpItem.UserFields.Fields.Item(i);

                    NcInitializeSBOFieldVM tmpUdfVM = CreateSBOFieldVM(tmpSBOItemInitConfigDOs, tmpUdf.Name, tmpUdf.Description, tmpUdf.Type);
                    if (tmpUdf.Mandatory == BoYesNoEnum.tYES)
                        tmpUdfVM.Mandatory = true;
                    else
                        tmpUdfVM.Mandatory = false;

                    if (tmpUdf.ValidValues != null && tmpUdf.ValidValues.Count > 0)
                    {
                        for (Int32 j = 0; j < tmpUdf.ValidValues.Count; j++)
                        {
                            ValidValue tmpValidValue = tmpUdf.ValidValues.Item(j);
                            tmpUdfVM.ValidValues.Add(new NcInitializeSBOValidValue(tmpValidValue.Value));
                        }
                    }

                    tmpUDFsList.Add(tmpUdfVM);
                }
                #endregion
            }
            finally
            {
                // Runs on success, on early return and on exception: the COM object is released
                // and CompanyFreigebeDatumSetzen is called.
                NcDIAPIHelper.ComObjektFreigeben(ref tmpItem);
                NcEnvironment.CompanyFreigebeDatumSetzen();
            }

            // Sorted by Title, that is "description (name)" or the name alone.
            tmpUDFsList = tmpUDFsList.OrderBy(u => u.Title).ToList();

            UDFs.ReplaceRange(tmpUDFsList);

            #region Felder
            //Artikelgrunddaten
            SBOFields.Add(CreateSBOFieldVM(tmpSBOItemInitConfigDOs, "BWeight1", "Einkaufsdaten - Gewicht", BoFieldTypes.db_Float));
            // These entries are added, not replaced, so each LoadData call appends them again.
            // Their names must match the cases in InitializeSBOFields.
            SBOFields.Add(CreateSBOFieldVM(tmpSBOItemInitConfigDOs, "SWeight1", "Verkaufsdaten - Gewicht", BoFieldTypes.db_Float));
            SBOFields.Add(CreateSBOFieldVM(tmpSBOItemInitConfigDOs, "UserText", "Bemerkungen", BoFieldTypes.db_Memo));
            #endregion

            #region DocumentNumbering
            NcDbNNM1 dbDocumentNumbering = new NcDbNNM1(mSQLAnbieter);
            tmpItemDocumentNumberingList = dbDocumentNumbering.SelectItemDocumentNumbering();
            // Sorted before the placeholder is inserted, so the placeholder stays first.
            tmpItemDocumentNumberingList = tmpItemDocumentNumberingList.OrderBy(n => n.SeriesName).ToList();

            tmpItemDocumentNumberingEmpty = new NcDoNNM1();
            // Choosing this placeholder and saving stores "-1", because the placeholder's Series
            // has a value.
            tmpItemDocumentNumberingEmpty.Series = -1;
            tmpItemDocumentNumberingEmpty.SeriesName = "- Manuelle Vergabe -";
            tmpItemDocumentNumberingList.Insert(0, tmpItemDocumentNumberingEmpty);
            
            this.mItemDocumentNumberingList.ReplaceRange(tmpItemDocumentNumberingList);

            tmpDbCommonSettings = new NcDbNCCOMMONSETTINGS(mSQLAnbieter);
            // For init types other than Master and Slave, "-1" is kept and so selects the
            // placeholder.
            String tmpItemDocumentNumberingSeries = "-1";
            switch (InitType)
            { 
                case NeInitType.Master:
                     tmpItemDocumentNumberingSeries = tmpDbCommonSettings.GetSettingsValue("MasterItemNumberingSeries");
                    break;
                case NeInitType.Slave:
                     tmpItemDocumentNumberingSeries = tmpDbCommonSettings.GetSettingsValue("SlaveItemNumberingSeries");
                    break;
                default:
                    break;
            }
            

            // An empty or null stored setting leaves ItemDocumentNumbering unset.
            if (!String.IsNullOrEmpty(tmpItemDocumentNumberingSeries))
            {
                // Compares as text. Example: a stored "12" selects the entry with Series 12, and
                // "-1" selects the placeholder.
                ItemDocumentNumbering = this.mItemDocumentNumberingList.FirstOrDefault(b => b.Series.HasValue && b.Series.ToString() == tmpItemDocumentNumberingSeries);
            }
            #endregion
        }
        
        /// <summary>
        /// Reuses the stored row whose UProperty equals the name, marking the field active.
        /// Otherwise it builds a new row for this init type and marks the field inactive. The list
        /// passed in must not be null.
        /// </summary>
        private NcInitializeSBOFieldVM CreateSBOFieldVM(IList<NcDoNCSBOITEMINITCONFIG> pSBOItemInitConfigDOs, String pName, String pTitle, BoFieldTypes pDataType)
        {
            NcInitializeSBOFieldVM tmpSBOField = new NcInitializeSBOFieldVM();
            tmpSBOField.DataType = pDataType;
            tmpSBOField.Title = pTitle;

            NcDoNCSBOITEMINITCONFIG tmpSBOItemInitConfigDO = pSBOItemInitConfigDOs.FirstOrDefault(c => c.UProperty == pName);
            if (tmpSBOItemInitConfigDO != null)
            {
                tmpSBOField.SBOItemInitConfigDo = tmpSBOItemInitConfigDO;
                tmpSBOField.Activ = true;
            }
            else
            {
                tmpSBOField.SBOItemInitConfigDo = new NcDoNCSBOITEMINITCONFIG()
                {
                    UProperty = pName,
                    UInitType = InitType.ToString()
                };
                tmpSBOField.Activ = false;
            }
            // Name writes into the config row, so it is set once the row exists.
            tmpSBOField.Name = pName;

            return tmpSBOField;
        }

        /// <summary>
        /// The table holds exactly the active fields afterwards. Inactive fields are not written,
        /// even if their values were edited.
        /// </summary>
        internal void SaveData()
        {
            var tmpAllFields = UDFs.Concat(SBOFields).ToList();
            NcDbNCSBOITEMINITCONFIG tmpDbSBOItemInitConfig = new NcDbNCSBOITEMINITCONFIG(mSQLAnbieter);
            // All rows of this init type are deleted before the insert, so rows for fields that
            // are no longer active disappear.
            tmpDbSBOItemInitConfig.DeleteByInitType(InitType);

            tmpAllFields = tmpAllFields.Where(i => i.Activ).ToList();
            // The stored rows are gone now, so every active field is inserted with a new code.
            tmpAllFields.ForEach(i => i.SBOItemInitConfigDo.Code = null);
            tmpDbSBOItemInitConfig.SaveBatch(tmpAllFields.Select(i => i.SBOItemInitConfigDo).ToList());
                
            

            // A null selection, or an entry without Series, leaves the stored setting unchanged.
            if (ItemDocumentNumbering != null)
            {
                if (ItemDocumentNumbering.Series.HasValue)
                {
                    NcDbNCCOMMONSETTINGS tmpDbCommonSettings = new NcDbNCCOMMONSETTINGS(mSQLAnbieter);
                    switch (InitType)
                    { 
                        case NeInitType.Master:
                            tmpDbCommonSettings.SaveSetting("MasterItemNumberingSeries", ItemDocumentNumbering.Series.ToString());
                            break;
                        case NeInitType.Slave:
                            tmpDbCommonSettings.SaveSetting("SlaveItemNumberingSeries", ItemDocumentNumbering.Series.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        #region Methoden
        /// <summary>
        /// Both commands call CloseView from NcBaseVM. OK saves first, so a failing save leaves the
        /// view open.
        /// </summary>
        private void AddCommands()
        {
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
        /// Each call loads the configuration afresh and applies the active fields to pItem.
        /// pCopyFromItem is read only for fields with Copy set, so it must be non-null whenever any
        /// active field has Copy.
        /// </summary>
        public static void InitializeSBOFields(NiSQLAnbieter pSQLAnbieter, NeInitType pInitType, ref Items pItem, Items pCopyFromItem)
        {
            NcInitializeSBOFieldsVM tmpInitializeSBOFieldsVM = new NcInitializeSBOFieldsVM(pSQLAnbieter, pInitType);
            tmpInitializeSBOFieldsVM.LoadData();

            var tmpAllFields = tmpInitializeSBOFieldsVM.UDFs.Concat(tmpInitializeSBOFieldsVM.SBOFields).ToList();
            tmpAllFields = tmpAllFields.Where(f => f.Activ).ToList();

            foreach (NcInitializeSBOFieldVM tmpField in tmpAllFields)
            {
                // Names starting with "u_", in any case, are written as user fields. Other names
                // are matched against the three fixed names, and unknown ones are skipped.
                if (tmpField.Name.ToLower().StartsWith("u_"))
                {
                    // Copy takes the field of the same name from the source item; otherwise the
                    // converted preset value is used.
                    if (tmpField.Copy)
                        pItem.UserFields.Fields.Item(tmpField.Name).Value = pCopyFromItem.UserFields.Fields.Item(tmpField.Name).Value;
                    else
                        pItem.UserFields.Fields.Item(tmpField.Name).Value = tmpField.Value;
                }
                else
                {
                    switch (tmpField.Name)
                    {
                        case "BWeight1":
                            if (tmpField.Copy)
                                pItem.PurchaseUnitWeight = pCopyFromItem.PurchaseUnitWeight;
                            else
                                pItem.PurchaseUnitWeight = Convert.ToDouble(tmpField.Value);
                            break;
                        case "SWeight1":
                            if (tmpField.Copy)
                                pItem.SalesUnitWeight = pCopyFromItem.SalesUnitWeight;
                            else
                                pItem.SalesUnitWeight = Convert.ToDouble(tmpField.Value);
                            break;
                        case "UserText":
                            if (tmpField.Copy)
                                pItem.User_Text = pCopyFromItem.User_Text;
                            else
                            {
                                // A null preset leaves the item's existing text unchanged.
                                if (tmpField.Value != null)
                                    pItem.User_Text = tmpField.Value.ToString();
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
