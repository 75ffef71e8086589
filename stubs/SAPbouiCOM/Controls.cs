// Stand-in for the ERP client's UI API: the item types of a form and their events. The client
// raises the events when the user acts on an item (see Framework.Application.Run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SAPbouiCOM
{
    public delegate void _IItemEvents_AfterEventHandler(object sboObject, SBOItemEventArg pVal);
    public delegate void _IItemEvents_BeforeEventHandler(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent);
    public delegate void _IEditTextEvents_KeyDownBeforeEventHandler(object sboObject, SBOItemEventArg pVal, out bool BubbleEvent);

    /// <summary>Base of the item types: the item it belongs to and the item events.</summary>
    public abstract class ItemSpecific
    {
        private readonly Dictionary<string, List<Delegate>> mHandlers = new Dictionary<string, List<Delegate>>();

        public Item Item { get; private set; }

        /// <summary>
        /// Only these nine item types can be created; any other type, such as a matrix, throws
        /// here, although the UI API supports more.
        /// </summary>
        internal static object Create(string pType, Item pItem)
        {
            ItemSpecific tmpSpecific;
            switch (pType)
            {
                case "EditText": tmpSpecific = new EditText(); break;
                case "StaticText": tmpSpecific = new StaticText(); break;
                case "Button": tmpSpecific = new Button(); break;
                case "CheckBox": tmpSpecific = new CheckBox(); break;
                case "ComboBox": tmpSpecific = new ComboBox(); break;
                case "Folder": tmpSpecific = new Folder(); break;
                case "Grid": tmpSpecific = new Grid(); break;
                case "PictureBox": tmpSpecific = new PictureBox(); break;
                case "LinkedButton": tmpSpecific = new LinkedButton(); break;
                default: throw new ArgumentException("Unbekannter Elementtyp: " + pType);
            }
            tmpSpecific.Item = pItem;
            tmpSpecific.DataBind = new DataBind(pItem);
            return tmpSpecific;
        }

        public DataBind DataBind { get; private set; }

        private void AddHandler(string pName, Delegate pHandler)
        {
            if (!mHandlers.ContainsKey(pName)) mHandlers[pName] = new List<Delegate>();
            mHandlers[pName].Add(pHandler);
        }

        private void RemoveHandler(string pName, Delegate pHandler)
        {
            if (mHandlers.ContainsKey(pName)) mHandlers[pName].Remove(pHandler);
        }

        public event _IItemEvents_BeforeEventHandler ClickBefore { add { AddHandler("Click", value); } remove { RemoveHandler("Click", value); } }
        public event _IItemEvents_AfterEventHandler ClickAfter { add { AddHandler("ClickAfter", value); } remove { RemoveHandler("ClickAfter", value); } }
        public event _IItemEvents_AfterEventHandler PressedAfter { add { AddHandler("PressedAfter", value); } remove { RemoveHandler("PressedAfter", value); } }
        public event _IItemEvents_BeforeEventHandler DoubleClickBefore { add { AddHandler("DoubleClick", value); } remove { RemoveHandler("DoubleClick", value); } }
        public event _IEditTextEvents_KeyDownBeforeEventHandler KeyDownBefore { add { AddHandler("KeyDown", value); } remove { RemoveHandler("KeyDown", value); } }
        public event _IItemEvents_AfterEventHandler KeyDownAfter { add { AddHandler("KeyDownAfter", value); } remove { RemoveHandler("KeyDownAfter", value); } }
        public event _IItemEvents_AfterEventHandler ValidateAfter { add { AddHandler("ValidateAfter", value); } remove { RemoveHandler("ValidateAfter", value); } }
        public event _IItemEvents_AfterEventHandler ComboSelectAfter { add { AddHandler("ComboSelectAfter", value); } remove { RemoveHandler("ComboSelectAfter", value); } }

        /// <summary>Raises the before and after event of one kind; false when a before handler stopped it.</summary>
        internal bool Raise(BoEventTypes pType, string pName, int pRow = -1, string pColUID = null, int pChar = 0, BoModifiersEnum pModifiers = BoModifiersEnum.mt_None, Action pAction = null)
        {
            var tmpArg = new SBOItemEventArg { FormUID = Item.Form.UniqueID, ItemUID = Item.UniqueID, ColUID = pColUID ?? string.Empty, Row = pRow, CharPressed = pChar, Modifiers = pModifiers, EventType = pType, BeforeAction = true };
            bool tmpBubble = Item.Form.ItemEventHandler == null || Item.Form.ItemEventHandler(tmpArg);
            List<Delegate> tmpList;
            if (tmpBubble && mHandlers.TryGetValue(pName, out tmpList))
            {
                foreach (Delegate tmpHandler in tmpList.ToArray())
                {
                    bool tmpResult = true;
                    object[] tmpArgs = { this, tmpArg, tmpResult };
                    Application.Instance.Guard(() => tmpHandler.DynamicInvoke(tmpArgs));
                    tmpBubble &= (bool)tmpArgs[2];
                }
            }
            if (!tmpBubble)
            {
                return false;
            }
            if (pAction != null)
            {
                pAction();
            }
            tmpArg.BeforeAction = false;
            if (mHandlers.TryGetValue(pName + "After", out tmpList))
            {
                foreach (Delegate tmpHandler in tmpList.ToArray())
                {
                    Application.Instance.Guard(() => tmpHandler.DynamicInvoke(this, tmpArg));
                }
            }
            if (Item.Form.ItemEventHandler != null)
            {
                Item.Form.ItemEventHandler(tmpArg);
            }
            return true;
        }

        /// <summary>A click of the user: click, then press for the pressable types.</summary>
        internal virtual void UserClick(int pRow, string pColUID, BoModifiersEnum pModifiers)
        {
            if (!Item.Enabled)
            {
                Application.Instance.Print("(" + Item.UniqueID + " ist nicht aktiv)");
                return;
            }
            if (Raise(BoEventTypes.et_CLICK, "Click", pRow, pColUID, 0, pModifiers))
            {
                Raise(BoEventTypes.et_ITEM_PRESSED, "Pressed", pRow, pColUID, 0, pModifiers, Pressed);
            }
        }

        /// <summary>What a press does to the item itself.</summary>
        protected virtual void Pressed() { }

        /// <summary>The value the user enters; each type takes it its own way.</summary>
        internal virtual void UserSet(string pValue, int pRow, string pColUID)
        {
            throw new InvalidOperationException(Item.UniqueID + " nimmt keine Eingabe an.");
        }

        internal abstract string Show();

        /// <summary>The value of the bound user data source, or the item's own value.</summary>
        protected string BoundValue(string pOwn)
        {
            UserDataSource tmpSource = DataBind.Source;
            return tmpSource != null ? tmpSource.ValueEx : pOwn;
        }

        protected bool SetBoundValue(string pValue)
        {
            UserDataSource tmpSource = DataBind.Source;
            if (tmpSource == null) return false;
            tmpSource.ValueEx = pValue;
            return true;
        }
    }

    public class EditText : ItemSpecific
    {
        private string mValue = string.Empty;

        public string Value
        {
            get { return BoundValue(mValue); }
            set { if (!SetBoundValue(value ?? string.Empty)) mValue = value ?? string.Empty; }
        }

        /// <summary>
        /// In this stub, String is the same as Value; in the UI API, String is the displayed,
        /// formatted text and Value the raw value, and the two can differ for dates and numbers.
        /// </summary>
        public string String
        {
            get { return Value; }
            set { Value = value; }
        }

        public bool Active { get; set; }
        public bool IsPassword { get; set; }

        internal override void UserSet(string pValue, int pRow, string pColUID)
        {
            if (!Item.Enabled)
            {
                Application.Instance.Print("(" + Item.UniqueID + " ist nicht aktiv)");
                return;
            }
            Value = pValue;
            // One value entry raises a single key-down event, carrying only the last character (8
            // when the value is empty), and raises it after the value is already set, so a before
            // handler cannot block the input. The client raises one event per keystroke before the
            // character lands.
            int tmpChar = string.IsNullOrEmpty(pValue) ? 8 : pValue[pValue.Length - 1];
            Raise(BoEventTypes.et_KEY_DOWN, "KeyDown", -1, null, tmpChar);
            Raise(BoEventTypes.et_VALIDATE, "Validate");
            Raise(BoEventTypes.et_LOST_FOCUS, "LostFocus");
        }

        /// <summary>The Enter key in the field.</summary>
        internal void UserEnter()
        {
            Raise(BoEventTypes.et_KEY_DOWN, "KeyDown", -1, null, 13);
        }

        internal override string Show() { return IsPassword ? new string('*', Value.Length) : Value; }
    }

    public class StaticText : ItemSpecific
    {
        public string Caption { get; set; }

        internal override string Show() { return Caption; }
    }

    public class Button : ItemSpecific
    {
        public string Caption { get; set; }

        internal override string Show() { return "[" + Caption + "]"; }
    }

    public class LinkedButton : ItemSpecific
    {
        public string LinkedObjectType { get; set; }

        internal override string Show() { return "->"; }
    }

    public class PictureBox : ItemSpecific
    {
        private string mPicture = string.Empty;

        public string Picture
        {
            get { return BoundValue(mPicture); }
            set { if (!SetBoundValue(value ?? string.Empty)) mPicture = value ?? string.Empty; }
        }

        internal override string Show() { return "<Bild " + Picture + ">"; }
    }

    public class CheckBox : ItemSpecific
    {
        private string mValue = "N";

        public CheckBox()
        {
            ValOn = "Y";
            ValOff = "N";
        }

        public string Caption { get; set; }
        public string ValOn { get; set; }
        public string ValOff { get; set; }

        public bool Checked
        {
            get { return BoundValue(mValue) == ValOn; }
            set
            {
                string tmpValue = value ? ValOn : ValOff;
                if (!SetBoundValue(tmpValue)) mValue = tmpValue;
            }
        }

        protected override void Pressed() { Checked = !Checked; }

        /// <summary>Sets the box to Y or N by clicking it when it differs.</summary>
        internal override void UserSet(string pValue, int pRow, string pColUID)
        {
            bool tmpWanted = pValue == ValOn || pValue.Equals("Y", StringComparison.OrdinalIgnoreCase) || pValue == "1" || pValue.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (tmpWanted != Checked)
            {
                UserClick(-1, null, BoModifiersEnum.mt_None);
            }
        }

        internal override string Show() { return (Checked ? "[x] " : "[ ] ") + Caption; }
    }

    public class ValidValue
    {
        internal ValidValue(string pValue, string pDescription)
        {
            Value = pValue;
            Description = pDescription;
        }

        public string Value { get; private set; }
        public string Description { get; private set; }
    }

    public class ValidValues
    {
        internal readonly List<ValidValue> List = new List<ValidValue>();

        public int Count { get { return List.Count; } }

        public void Add(string pValue, string pDescription)
        {
            if (List.Any(v => v.Value == pValue))
            {
                throw new InvalidOperationException("Wert existiert bereits: " + pValue);
            }
            List.Add(new ValidValue(pValue, pDescription));
        }

        public ValidValue Item(object pIndex)
        {
            return pIndex is string ? List.First(v => v.Value == (string)pIndex) : List[Convert.ToInt32(pIndex)];
        }

        public void Remove(object pIndex, BoSearchKey pSearchKey = BoSearchKey.psk_ByValue)
        {
            List.Remove(Find(pIndex, pSearchKey));
        }

        internal ValidValue Find(object pIndex, BoSearchKey pSearchKey)
        {
            switch (pSearchKey)
            {
                case BoSearchKey.psk_Index: return List[Convert.ToInt32(pIndex)];
                case BoSearchKey.psk_ByDescription: return List.First(v => v.Description == Convert.ToString(pIndex));
                default: return List.First(v => v.Value == Convert.ToString(pIndex));
            }
        }
    }

    public class ComboBox : ItemSpecific
    {
        private string mValue = string.Empty;

        public ComboBox() { ValidValues = new ValidValues(); }

        public ValidValues ValidValues { get; private set; }
        public BoExpandType ExpandType { get; set; }
        public bool Active { get; set; }

        public string Value
        {
            get { return BoundValue(mValue); }
            private set { if (!SetBoundValue(value)) mValue = value; }
        }

        public ValidValue Selected
        {
            get { return ValidValues.List.FirstOrDefault(v => v.Value == Value); }
        }

        public void Select(object pIndex, BoSearchKey pSearchKey = BoSearchKey.psk_ByValue)
        {
            Value = ValidValues.Find(pIndex, pSearchKey).Value;
        }

        /// <summary>The user picks an entry by its value or its description.</summary>
        internal override void UserSet(string pValue, int pRow, string pColUID)
        {
            ValidValue tmpEntry = ValidValues.List.FirstOrDefault(v => v.Value == pValue) ?? ValidValues.List.FirstOrDefault(v => v.Description == pValue);
            if (tmpEntry == null)
            {
                Application.Instance.Print("(kein Eintrag " + pValue + " in " + Item.UniqueID + ")");
                return;
            }
            if (!Item.Enabled)
            {
                Application.Instance.Print("(" + Item.UniqueID + " ist nicht aktiv)");
                return;
            }
            Raise(BoEventTypes.et_COMBO_SELECT, "ComboSelect", -1, null, 0, BoModifiersEnum.mt_None, () => Value = tmpEntry.Value);
        }

        internal override string Show()
        {
            return Text(Selected) + " {" + string.Join(", ", ValidValues.List.Select(Text)) + "}";
        }

        /// <summary>An entry as value and description, once when both are the same.</summary>
        private string Text(ValidValue pEntry)
        {
            if (pEntry == null) return Value;
            return pEntry.Value == pEntry.Description || string.IsNullOrWhiteSpace(pEntry.Description) ? pEntry.Value : pEntry.Value + "=" + pEntry.Description;
        }
    }

    public class Folder : ItemSpecific
    {
        public string Caption { get; set; }
        public bool Selected { get; private set; }

        /// <summary>The pane shown while this folder is selected.</summary>
        internal int Pane { get; set; }

        public void Select()
        {
            foreach (Item tmpOther in Item.Form.Items.All.Where(i => i.Specific is Folder))
            {
                ((Folder)tmpOther.Specific).Selected = false;
            }
            Selected = true;
            Item.Form.PaneLevel = Pane;
        }

        protected override void Pressed() { Select(); }

        internal override string Show() { return (Selected ? "<" : "(") + Caption + (Selected ? ">" : ")"); }
    }
}
