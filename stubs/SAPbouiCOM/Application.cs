// Stand-in for the ERP client's UI API: the client object with its menus, forms, status bar and
// message boxes. What the user would see is printed; the user's answers come as commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SAPbouiCOM
{
    public delegate void _IApplicationEvents_MenuEventEventHandler(ref MenuEvent pVal, out bool BubbleEvent);
    public delegate void _IApplicationEvents_RightClickEventEventHandler(ref ContextMenuInfo eventInfo, out bool BubbleEvent);
    public delegate void _IApplicationEvents_AppEventEventHandler(BoAppEventTypes EventType);

    public class Application
    {
        private readonly List<Form> mForms = new List<Form>();
        private readonly Queue<int> mAnswers = new Queue<int>();
        private readonly Queue<string> mFiles = new Queue<string>();
        private int mFormCounter;
        private Action mRightClickAfter;

        internal static Application Instance { get; private set; }

        internal Application(SAPbobsCOM.Company pCompany)
        {
            Instance = this;
            Company = new Company(pCompany);
            Menus = new Menus(this);
            Forms = new Forms(mForms);
            StatusBar = new StatusBar(this);
            Desktop = new Desktop();
            // Fixed to the browser client in this stub; the UI API reports the kind of client that
            // is actually running.
            ClientType = BoClientType.ct_Browser;
        }

        public event _IApplicationEvents_MenuEventEventHandler MenuEvent;
        public event _IApplicationEvents_RightClickEventEventHandler RightClickEvent;
        public event _IApplicationEvents_AppEventEventHandler AppEvent;

        public Menus Menus { get; private set; }
        public Forms Forms { get; private set; }
        public StatusBar StatusBar { get; private set; }
        public Desktop Desktop { get; private set; }
        public Company Company { get; private set; }

        /// <summary>A web-access client: files come and go through GetFileFromBrowser/SendFileToBrowser.</summary>
        public BoClientType ClientType { get; private set; }

        /// <summary>
        /// The requested type is ignored and a MenuCreationParams is returned every time; the UI
        /// API creates the object of the type asked for.
        /// </summary>
        public object CreateObject(BoCreatableObjectType pType)
        {
            return new MenuCreationParams();
        }

        /// <summary>Prints the box and returns the button the user chose (1-based).</summary>
        public int MessageBox(string pText, int pDefaultBtn = 1, string pBtn1Caption = "Ok", string pBtn2Caption = "", string pBtn3Caption = "")
        {
            var tmpButtons = new[] { pBtn1Caption, pBtn2Caption, pBtn3Caption }.Where(b => !string.IsNullOrEmpty(b)).ToList();
            Print("[Meldung] " + pText + Environment.NewLine + "  " + string.Join("  ", tmpButtons.Select((b, i) => (i + 1) + "=" + b)));
            int tmpAnswer = NextAnswer(pDefaultBtn);
            if (tmpAnswer < 1 || tmpAnswer > Math.Max(1, tmpButtons.Count)) tmpAnswer = pDefaultBtn;
            Print("  -> " + tmpAnswer);
            return tmpAnswer;
        }

        public void SetStatusBarMessage(string pText, BoMessageTime pSeconds = BoMessageTime.bmt_Short, bool pIsError = true)
        {
            Print((pIsError ? "[Statusleiste Fehler] " : "[Statusleiste] ") + pText);
        }

        /// <summary>The file the user picked (command "file PATH"), empty when none was given.</summary>
        public string GetFileFromBrowser()
        {
            lock (mFiles)
            {
                if (mFiles.Count == 0) Framework.Application.TakePending("file ", l => mFiles.Enqueue(l));
                string tmpFile = mFiles.Count > 0 ? mFiles.Dequeue() : string.Empty;
                Print("[Datei hochladen] " + (tmpFile == string.Empty ? "(keine)" : tmpFile));
                return tmpFile;
            }
        }

        public void SendFileToBrowser(string pPath)
        {
            Print("[An Browser gesendet] " + pPath);
        }

        internal void QueueAnswer(int pAnswer) { lock (mAnswers) mAnswers.Enqueue(pAnswer); }

        internal void QueueFile(string pPath) { lock (mFiles) mFiles.Enqueue(pPath); }

        private int NextAnswer(int pDefault)
        {
            lock (mAnswers)
            {
                if (mAnswers.Count == 0) Framework.Application.TakePending("answer ", l => mAnswers.Enqueue(int.Parse(l.Trim())));
                return mAnswers.Count > 0 ? mAnswers.Dequeue() : pDefault;
            }
        }

        internal void Print(string pText) { Framework.Application.Print(pText); }

        /// <summary>Runs an add-on handler as the client does: an exception is shown, not thrown.</summary>
        internal void Guard(Action pAction)
        {
            try
            {
                pAction();
            }
            catch (Exception ex)
            {
                Exception tmpInner = ex is System.Reflection.TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Print("[Ausnahme im Add-On] " + tmpInner);
            }
        }

        internal Form AddForm(string pTypeEx)
        {
            var tmpForm = new Form("F_" + (++mFormCounter), pTypeEx);
            lock (mForms) mForms.Add(tmpForm);
            return tmpForm;
        }

        internal void Activate(Form pForm)
        {
            lock (mForms)
            {
                mForms.Remove(pForm);
                mForms.Add(pForm);
            }
        }

        internal void RemoveForm(Form pForm)
        {
            lock (mForms) mForms.Remove(pForm);
        }

        /// <summary>A click on a menu entry: the before event may stop it, then the after event.</summary>
        internal void ClickMenu(string pUID)
        {
            if (!Menus.Exists(pUID))
            {
                Print("(Menüeintrag " + pUID + " existiert nicht)");
                return;
            }
            var tmpEvent = new MenuEvent { MenuUID = pUID, BeforeAction = true };
            if (RaiseMenu(tmpEvent))
            {
                RaiseMenu(new MenuEvent { MenuUID = pUID, BeforeAction = false });
            }
        }

        private bool RaiseMenu(MenuEvent pEvent)
        {
            bool tmpBubble = true;
            if (MenuEvent == null) return true;
            foreach (_IApplicationEvents_MenuEventEventHandler tmpHandler in MenuEvent.GetInvocationList())
            {
                bool tmpResult = true;
                MenuEvent tmpEvent = pEvent;
                Guard(() => tmpHandler(ref tmpEvent, out tmpResult));
                tmpBubble &= tmpResult;
            }
            return tmpBubble;
        }

        /// <summary>
        /// A right click on the active form: the before event, then the context menu is shown; the
        /// after event comes when the user has left the menu (after the next action, see
        /// ContextMenuVerlassen), as in the client.
        /// </summary>
        internal void RightClick()
        {
            Form tmpForm = Forms.ActiveForm;
            if (tmpForm == null || RightClickEvent == null) return;
            // The before handlers' BubbleEvent is not read, so no handler can stop the context
            // menu from being listed; in the client, a false BubbleEvent on the before event
            // suppresses it.
            RaiseRightClick(tmpForm, true);
            Print("Kontextmenü:" + Environment.NewLine + string.Join(Environment.NewLine, Menus.Describe("1280", "").Skip(1)));
            mRightClickAfter = () => RaiseRightClick(tmpForm, false);
        }

        /// <summary>The user's action after a right click is done: the right click's after event.</summary>
        internal void ContextMenuVerlassen()
        {
            Action tmpAfter = mRightClickAfter;
            mRightClickAfter = null;
            if (tmpAfter != null) tmpAfter();
        }

        private void RaiseRightClick(Form pForm, bool pBefore)
        {
            foreach (_IApplicationEvents_RightClickEventEventHandler tmpHandler in RightClickEvent.GetInvocationList())
            {
                bool tmpResult = true;
                var tmpInfo = new ContextMenuInfo { BeforeAction = pBefore, EventType = BoEventTypes.et_RIGHT_CLICK, FormUID = pForm.UniqueID };
                Guard(() => tmpHandler(ref tmpInfo, out tmpResult));
            }
        }

        internal void RaiseAppEvent(BoAppEventTypes pType)
        {
            if (AppEvent != null) Guard(() => AppEvent(pType));
        }

        internal static string Text(object pValue)
        {
            return Convert.ToString(pValue, CultureInfo.InvariantCulture);
        }
    }

    public class Desktop
    {
        /// <summary>
        /// The size is fixed here, whereas the UI API reports the size of the user's actual
        /// desktop.
        /// </summary>
        public int Width { get { return 1920; } }
        public int Height { get { return 1080; } }
    }

    /// <summary>The client's view of the company: its data-API object and the server clock.</summary>
    public class Company
    {
        private readonly SAPbobsCOM.Company mDICompany;

        internal Company(SAPbobsCOM.Company pDICompany) { mDICompany = pDICompany; }

        public object GetDICompany()
        {
            mDICompany.Connect();
            return mDICompany;
        }

        /// <summary>
        /// ServerDate and ServerTime read the clock of the machine running this code, not the
        /// database server's clock that the client reports.
        /// </summary>
        public string ServerDate { get { return DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture); } }
        public string ServerTime { get { return DateTime.Now.ToString("HH:mm", CultureInfo.InvariantCulture); } }
        public string SystemId { get { return Environment.MachineName; } }
        /// <summary>
        /// Returns the database name, as DatabaseName does; the UI API gives the company's name
        /// here, which can differ from its database.
        /// </summary>
        public string Name { get { return mDICompany.CompanyDB; } }
        public string DatabaseName { get { return mDICompany.CompanyDB; } }
        public string UserName { get { return mDICompany.UserName; } }
    }

    public class Forms
    {
        private readonly List<Form> mForms;

        internal Forms(List<Form> pForms) { mForms = pForms; }

        public int Count { get { lock (mForms) return mForms.Count; } }

        public Form ActiveForm
        {
            get { lock (mForms) return mForms.LastOrDefault(); }
        }

        public Form Item(object pIndex)
        {
            lock (mForms) return pIndex is string ? mForms.First(f => f.UniqueID == (string)pIndex) : mForms[Convert.ToInt32(pIndex)];
        }

        internal List<Form> All { get { lock (mForms) return mForms.ToList(); } }
    }

    public class StatusBar
    {
        private readonly Application mApplication;

        internal StatusBar(Application pApplication) { mApplication = pApplication; }

        public ProgressBar CreateProgressBar(string pText, int pMaximum, bool pStoppable)
        {
            mApplication.Print("[Fortschritt] " + pText);
            return new ProgressBar(mApplication, pText, pMaximum);
        }
    }

    public class ProgressBar
    {
        private readonly Application mApplication;
        private int mValue;

        internal ProgressBar(Application pApplication, string pText, int pMaximum)
        {
            mApplication = pApplication;
            Text = pText;
            Maximum = pMaximum;
        }

        public string Text { get; set; }
        public int Maximum { get; set; }

        public int Value
        {
            get { return mValue; }
            set
            {
                mValue = value;
                mApplication.Print("[Fortschritt] " + Text + " " + value + "/" + Maximum);
            }
        }

        public void Stop() { mApplication.Print("[Fortschritt] " + Text + " beendet"); }
    }
}
