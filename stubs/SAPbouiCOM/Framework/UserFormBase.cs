// Stand-in for the ERP client's UI API framework: a user form built from its form definition
// (.b1f beside the exe, named by FormAttribute) with the form events the add-on subscribes.
//
// Form definition: <form title="..."> with <item uid="..." type="EditText|StaticText|Button|
// CheckBox|ComboBox|Folder|Grid|PictureBox|LinkedButton" caption="..." pane="n"/>; a folder's pane
// is the pane it shows, any other item's pane is the pane it is shown on (none: every pane).
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace SAPbouiCOM.Framework
{
    [AttributeUsage(AttributeTargets.Class)]
    public class FormAttribute : Attribute
    {
        public FormAttribute(string pFormType, string pResource)
        {
            FormType = pFormType;
            Resource = pResource;
        }

        public string FormType { get; private set; }
        public string Resource { get; private set; }
    }

    public abstract class FormBase
    {
        public delegate void ResizeAfterHandler(SBOItemEventArg pVal);
        public delegate void VisibleAfterHandler(SBOItemEventArg pVal);
        public delegate void CloseAfterHandler(SBOItemEventArg pVal);
        public delegate void CloseBeforeHandler(SBOItemEventArg pVal, out bool BubbleEvent);
        public delegate void ClickAfterHandler(SBOItemEventArg pVal);
        public delegate void ClickBeforeHandler(SBOItemEventArg pVal, out bool BubbleEvent);
        public delegate void KeyDownBeforeHandler(SBOItemEventArg pVal, out bool BubbleEvent);

        public event ResizeAfterHandler ResizeAfter;
        public event VisibleAfterHandler VisibleAfter;
        public event CloseAfterHandler CloseAfter;
        public event CloseBeforeHandler CloseBefore;
        public event ClickAfterHandler ClickAfter;
        public event ClickBeforeHandler ClickBefore;
        public event KeyDownBeforeHandler KeyDownBefore;

        public Form UIAPIRawForm { get; protected set; }

        public virtual void OnInitializeComponent() { }

        public virtual void OnInitializeFormEvents() { }

        protected virtual void OnFormCloseAfter(SBOItemEventArg pVal)
        {
            if (CloseAfter != null) CloseAfter(pVal);
        }

        public Item GetItem(string pUID)
        {
            return UIAPIRawForm.Items.Item(pUID);
        }

        public void Show()
        {
            UIAPIRawForm.Visible = true;
        }

        /// <summary>Routes the client's form events to the subscribed handlers.</summary>
        internal bool OnFormEvent(BoEventTypes pType, bool pBefore)
        {
            var tmpArg = new SBOItemEventArg { FormUID = UIAPIRawForm.UniqueID, EventType = pType, BeforeAction = pBefore, Row = -1 };
            bool tmpBubble = true;
            switch (pType)
            {
                case BoEventTypes.et_FORM_CLOSE:
                    if (pBefore)
                    {
                        if (CloseBefore != null)
                            foreach (CloseBeforeHandler tmpHandler in CloseBefore.GetInvocationList())
                            {
                                bool tmpResult = true;
                                SAPbouiCOM.Application.Instance.Guard(() => tmpHandler(tmpArg, out tmpResult));
                                tmpBubble &= tmpResult;
                            }
                    }
                    else
                    {
                        SAPbouiCOM.Application.Instance.Guard(() => OnFormCloseAfter(tmpArg));
                    }
                    break;
                case BoEventTypes.et_FORM_VISIBLE:
                    if (VisibleAfter != null) SAPbouiCOM.Application.Instance.Guard(() => VisibleAfter(tmpArg));
                    break;
                case BoEventTypes.et_FORM_RESIZE:
                    if (ResizeAfter != null) SAPbouiCOM.Application.Instance.Guard(() => ResizeAfter(tmpArg));
                    break;
            }
            return tmpBubble;
        }

        /// <summary>Form-level item events: every item event of the form is also raised here.</summary>
        internal bool OnItemEvent(SBOItemEventArg pVal)
        {
            bool tmpBubble = true;
            if (pVal.EventType == BoEventTypes.et_CLICK)
            {
                if (pVal.BeforeAction && ClickBefore != null)
                    foreach (ClickBeforeHandler tmpHandler in ClickBefore.GetInvocationList())
                    {
                        bool tmpResult = true;
                        SAPbouiCOM.Application.Instance.Guard(() => tmpHandler(pVal, out tmpResult));
                        tmpBubble &= tmpResult;
                    }
                if (!pVal.BeforeAction && ClickAfter != null) SAPbouiCOM.Application.Instance.Guard(() => ClickAfter(pVal));
            }
            if (pVal.EventType == BoEventTypes.et_KEY_DOWN && pVal.BeforeAction && KeyDownBefore != null)
                foreach (KeyDownBeforeHandler tmpHandler in KeyDownBefore.GetInvocationList())
                {
                    bool tmpResult = true;
                    SAPbouiCOM.Application.Instance.Guard(() => tmpHandler(pVal, out tmpResult));
                    tmpBubble &= tmpResult;
                }
            return tmpBubble;
        }
    }

    public abstract class UserFormBase : FormBase
    {
        protected UserFormBase()
        {
            var tmpAttribute = (FormAttribute)GetType().GetCustomAttributes(typeof(FormAttribute), true).FirstOrDefault();
            if (tmpAttribute == null)
            {
                throw new InvalidOperationException("FormAttribute fehlt: " + GetType().FullName);
            }
            UIAPIRawForm = SAPbouiCOM.Application.Instance.AddForm(tmpAttribute.FormType);
            LoadDefinition(tmpAttribute.Resource);
            UIAPIRawForm.FormEventHandler = OnFormEvent;
            UIAPIRawForm.ItemEventHandler = OnItemEvent;
            OnInitializeComponent();
            OnInitializeFormEvents();
        }

        /// <summary>
        /// The client's real form definitions also hold each item's position, size and data
        /// binding; this stub reads only the form title and each item's uid, type, caption and
        /// pane, so nothing else in a definition has any effect here.
        /// </summary>
        private void LoadDefinition(string pResource)
        {
            string tmpPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, pResource.Replace('\\', '/'));
            var tmpXml = new XmlDocument();
            tmpXml.Load(tmpPath);
            XmlElement tmpRoot = tmpXml.DocumentElement;
            UIAPIRawForm.Title = tmpRoot.GetAttribute("title");
            foreach (XmlElement tmpElement in tmpRoot.GetElementsByTagName("item"))
            {
                Item tmpItem = UIAPIRawForm.Items.Add(tmpElement.GetAttribute("uid"), tmpElement.GetAttribute("type"));
                string tmpCaption = tmpElement.GetAttribute("caption");
                int tmpPane;
                int.TryParse(tmpElement.GetAttribute("pane"), out tmpPane);
                object tmpSpecific = tmpItem.Specific;
                if (tmpSpecific is Folder)
                {
                    ((Folder)tmpSpecific).Pane = tmpPane;
                    ((Folder)tmpSpecific).Caption = tmpCaption;
                    continue;
                }
                tmpItem.FromPane = tmpPane;
                tmpItem.ToPane = tmpPane;
                if (tmpSpecific is StaticText) ((StaticText)tmpSpecific).Caption = tmpCaption;
                if (tmpSpecific is Button) ((Button)tmpSpecific).Caption = tmpCaption;
                if (tmpSpecific is CheckBox) ((CheckBox)tmpSpecific).Caption = tmpCaption;
            }
        }
    }
}
