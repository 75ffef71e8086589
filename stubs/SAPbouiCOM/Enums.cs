// Stand-in for the ERP client's UI API: the enumerations the add-on uses.
namespace SAPbouiCOM
{
    public enum BoAppEventTypes { aet_ShutDown = 1, aet_CompanyChanged = 2, aet_LanguageChanged = 3, aet_ServerTerminition = 4 }

    public enum BoCellClickType { ct_Regular = 0, ct_Double = 1 }

    public enum BoClientType { ct_Desktop = 0, ct_Browser = 1 }

    public enum BoCreatableObjectType { cot_MenuCreationParams = 0 }

    public enum BoDataType { dt_SHORT_TEXT, dt_LONG_TEXT, dt_SHORT_NUMBER, dt_LONG_NUMBER, dt_DATE, dt_PRICE, dt_QUANTITY, dt_PERCENT, dt_RATE, dt_MEASURE, dt_SUM }

    public enum BoEventTypes { et_ITEM_PRESSED = 1, et_KEY_DOWN = 2, et_GOT_FOCUS = 3, et_LOST_FOCUS = 4, et_COMBO_SELECT = 5, et_CLICK = 6, et_DOUBLE_CLICK = 7, et_VALIDATE = 10, et_FORM_CLOSE = 17, et_FORM_RESIZE = 20, et_FORM_VISIBLE = 21, et_MENU_CLICK = 32, et_RIGHT_CLICK = 34 }

    public enum BoExpandType { et_DescriptionOnly = 0, et_ValueOnly = 1, et_ValueDescription = 2 }

    public enum BoFieldsType { ft_AlphaNumeric, ft_Text, ft_Integer, ft_ShortNumber, ft_Float, ft_Date, ft_Price, ft_Quantity, ft_Percent, ft_Rate, ft_Sum, ft_Measure }

    public enum BoMenuType { mt_STRING = 1, mt_POPUP = 2, mt_SEPERATOR = 3 }

    public enum BoMessageTime { bmt_Short = 0, bmt_Medium = 1, bmt_Long = 2 }

    public enum BoModifiersEnum { mt_None = 0, mt_SHIFT = 1, mt_CTRL = 2, mt_ALT = 4 }

    public enum BoSearchKey { psk_Index = 0, psk_ByValue = 1, psk_ByDescription = 2 }

    public enum BoTextStyle { ts_PLAIN = 0, ts_BOLD = 1, ts_ITALIC = 2, ts_UNDERLINE = 4 }


    public enum BoGridColumnType { gct_EditText = 16, gct_ComboBox = 113, gct_CheckBox = 121, gct_Picture = 117 }

    public enum BoGridSelectionMode { ms_None = 0, ms_Single = 1, ms_Auto = 2 }
}
