// Stand-in for the ERP client's UI API framework: connects to the company database and runs the
// client. The user's actions come from standard input, one a line (see README); what the user
// would see is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace SAPbouiCOM.Framework
{
    public class Application
    {
        public const string DefaultConnection = "Server=127.0.0.1;Database=SBODEMO;User ID=sbo;Password=sbo";

        private static readonly object mPrintLock = new object();
        private static readonly StandInContext mContext = new StandInContext();
        private static StringBuilder mCapture;
        private static TextReader mInput;
        private static string mPendingLine;

        public static SAPbouiCOM.Application SBO_Application { get; private set; }

        public Application() : this(DefaultConnection)
        {
        }

        /// <summary>
        /// In this stub the connection text is a database connection string, and a DI company is
        /// connected here directly. The real framework instead attaches to a running client with
        /// the UI API connection string it is started with.
        /// </summary>
        public Application(string pConnection)
        {
            var tmpCompany = new SAPbobsCOM.Company(pConnection);
            tmpCompany.Connect();
            SBO_Application = new SAPbouiCOM.Application(tmpCompany);
            SynchronizationContext.SetSynchronizationContext(mContext);
        }

        /// <summary>Reads the user's actions until "quit" or the end of input, then shuts down.</summary>
        public void Run()
        {
            mInput = Console.In;
            Print("Bereit. Befehle: menu UID, openitem CODE, rightclick, set ITEM VALUE, cell ITEM ROW COL VALUE, enter ITEM, click ITEM, select ITEM ROW [COL], dblclick ITEM ROW, answer N, file PATH, show, forms, menus, close, quit");
            while (true)
            {
                string tmpLine = mPendingLine ?? mInput.ReadLine();
                mPendingLine = null;
                if (tmpLine == null || tmpLine.Trim() == "quit")
                {
                    break;
                }
                if (tmpLine.Trim().Length == 0 || tmpLine.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                Print("> " + tmpLine.Trim());
                Execute(tmpLine);
            }
            // The shutdown event is raised here once input ends or "quit" is read. In the real
            // client, it comes when the user closes the client.
            Execute(() => SBO_Application.RaiseAppEvent(BoAppEventTypes.aet_ShutDown));
        }

        /// <summary>Runs one user action and waits until the add-on is done with it; returns what was printed.</summary>
        public static string Execute(string pLine)
        {
            return Execute(() => Command(pLine.Trim()));
        }

        /// <summary>Runs an action as the client runs an event, then waits for the add-on's work.</summary>
        public static string Execute(Action pAction)
        {
            var tmpCapture = new StringBuilder();
            SynchronizationContext tmpOld = SynchronizationContext.Current;
            lock (mPrintLock) mCapture = tmpCapture;
            try
            {
                SynchronizationContext.SetSynchronizationContext(mContext);
                SBO_Application.Guard(pAction);
                mContext.WaitIdle();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(tmpOld);
                lock (mPrintLock) mCapture = null;
            }
            return tmpCapture.ToString();
        }

        internal static void Print(string pText)
        {
            lock (mPrintLock)
            {
                Console.WriteLine(pText);
                if (mCapture != null) mCapture.AppendLine(pText);
            }
        }

        /// <summary>
        /// While reading standard input, a message box or a file upload takes its answer from the
        /// next line when that line is "answer N" or "file PATH".
        /// </summary>
        internal static void TakePending(string pPrefix, Action<string> pTake)
        {
            if (mInput == null) return;
            if (mPendingLine == null) mPendingLine = mInput.ReadLine();
            if (mPendingLine != null && mPendingLine.Trim().StartsWith(pPrefix))
            {
                Print("> " + mPendingLine.Trim());
                pTake(mPendingLine.Trim().Substring(pPrefix.Length).Trim());
                mPendingLine = null;
            }
        }

        private static void Command(string pLine)
        {
            string[] tmpWords = pLine.Split(new[] { ' ' }, 2);
            string tmpRest = tmpWords.Length > 1 ? tmpWords[1].Trim() : string.Empty;
            SAPbouiCOM.Application tmpApp = SBO_Application;
            Form tmpForm = tmpApp.Forms.ActiveForm;
            string[] tmpArgs = Tokens(tmpRest);
            switch (tmpWords[0])
            {
                case "menu":
                    tmpApp.ClickMenu(tmpRest);
                    break;
                case "menus":
                    foreach (string tmpRoot in new[] { "43525", "43564", "3072", "1280" })
                        foreach (string tmpMenuLine in tmpApp.Menus.Describe(tmpRoot, "")) Print(tmpMenuLine);
                    break;
                case "openitem":
                    OpenItemForm(tmpRest);
                    break;
                case "rightclick":
                    tmpApp.RightClick();
                    break;
                case "answer":
                    tmpApp.QueueAnswer(int.Parse(tmpRest));
                    break;
                case "file":
                    tmpApp.QueueFile(tmpRest);
                    break;
                case "set":
                    {
                        string[] tmpParts = tmpRest.Split(new[] { ' ' }, 2);
                        Specific(tmpForm, tmpParts[0]).UserSet(tmpParts.Length > 1 ? tmpParts[1] : string.Empty, -1, null);
                        break;
                    }
                case "cell":
                    Specific(tmpForm, tmpArgs[0]).UserSet(tmpArgs.Length > 3 ? string.Join(" ", tmpArgs.Skip(3)) : string.Empty, int.Parse(tmpArgs[1]), tmpArgs[2]);
                    break;
                case "enter":
                    ((EditText)Specific(tmpForm, tmpRest)).UserEnter();
                    break;
                case "click":
                    Specific(tmpForm, tmpRest).UserClick(-1, null, BoModifiersEnum.mt_None);
                    break;
                case "select":
                    Specific(tmpForm, tmpArgs[0]).UserClick(int.Parse(tmpArgs[1]), tmpArgs.Length > 2 ? tmpArgs[2] : null, tmpArgs.Length > 3 && tmpArgs[3] == "ctrl" ? BoModifiersEnum.mt_CTRL : BoModifiersEnum.mt_None);
                    break;
                case "dblclick":
                    ((Grid)Specific(tmpForm, tmpArgs[0])).UserDoubleClick(int.Parse(tmpArgs[1]), tmpArgs.Length > 2 ? tmpArgs[2] : null);
                    break;
                case "show":
                    Show(tmpForm);
                    break;
                case "forms":
                    foreach (Form tmpOpen in tmpApp.Forms.All) Print(tmpOpen.UniqueID + " " + tmpOpen.TypeEx + " " + tmpOpen.Title);
                    break;
                case "close":
                    if (tmpForm != null) tmpForm.Close();
                    break;
                default:
                    Print("(unbekannter Befehl: " + tmpWords[0] + ")");
                    break;
            }
            if (tmpWords[0] != "rightclick" && tmpWords[0] != "answer" && tmpWords[0] != "file")
            {
                tmpApp.ContextMenuVerlassen();
            }
        }

        /// <summary>The words of a command; "a b" in double quotes is one word (grid columns with spaces).</summary>
        private static string[] Tokens(string pText)
        {
            var tmpTokens = new List<string>();
            foreach (System.Text.RegularExpressions.Match tmpMatch in System.Text.RegularExpressions.Regex.Matches(pText, "\"([^\"]*)\"|(\\S+)"))
            {
                tmpTokens.Add(tmpMatch.Groups[1].Success ? tmpMatch.Groups[1].Value : tmpMatch.Groups[2].Value);
            }
            return tmpTokens.ToArray();
        }

        private static ItemSpecific Specific(Form pForm, string pUID)
        {
            if (pForm == null) throw new InvalidOperationException("Kein Formular geöffnet.");
            return (ItemSpecific)pForm.Items.Item(pUID).Specific;
        }

        /// <summary>The client's own item master data form (type 150) with the item code in field 5.</summary>
        private static void OpenItemForm(string pItemCode)
        {
            var tmpCompany = (SAPbobsCOM.Company)SBO_Application.Company.GetDICompany();
            object tmpName = tmpCompany.Scalar("SELECT \"ItemName\" FROM \"OITM\" WHERE \"ItemCode\" = @p0", pItemCode);
            if (tmpName == null)
            {
                Print("(Artikel " + pItemCode + " existiert nicht)");
                return;
            }
            Form tmpForm = SBO_Application.AddForm("150");
            tmpForm.Title = "Artikelstammdaten";
            ((EditText)tmpForm.Items.Add("5", "EditText").Specific).Value = pItemCode;
            ((EditText)tmpForm.Items.Add("7", "EditText").Specific).Value = Convert.ToString(tmpName);
            tmpForm.Visible = true;
        }

        private static void Show(Form pForm)
        {
            if (pForm == null)
            {
                Print("(kein Formular geöffnet)");
                return;
            }
            var tmpText = new StringBuilder();
            tmpText.Append("=== ").Append(pForm.Title).Append(" [").Append(pForm.TypeEx).Append("] Ebene ").Append(pForm.PaneLevel);
            foreach (Item tmpItem in pForm.Items.All.Where(i => i.OnPane && i.Visible))
            {
                string tmpKind = tmpItem.Specific.GetType().Name;
                tmpText.AppendLine().Append("  ").Append(tmpItem.UniqueID).Append(" ").Append(tmpKind).Append(tmpItem.Enabled ? "" : " (inaktiv)").Append(": ");
                string tmpShown = ((ItemSpecific)tmpItem.Specific).Show() ?? string.Empty;
                tmpText.Append(tmpShown.Replace(Environment.NewLine, Environment.NewLine + "    "));
            }
            Print(tmpText.ToString());
        }

        /// <summary>
        /// Runs the add-on's continuations on pool threads and counts them, so the client knows
        /// when the add-on is done with a user action.
        /// </summary>
        private class StandInContext : SynchronizationContext
        {
            private int mPending;
            private long mPosted;

            public override void Post(SendOrPostCallback d, object state)
            {
                Interlocked.Increment(ref mPending);
                Interlocked.Increment(ref mPosted);
                ThreadPool.QueueUserWorkItem(_ =>
                {
                    SetSynchronizationContext(this);
                    try
                    {
                        SBO_Application.Guard(() => d(state));
                    }
                    finally
                    {
                        Interlocked.Decrement(ref mPending);
                    }
                });
            }

            public override void Send(SendOrPostCallback d, object state)
            {
                d(state);
            }

            public override SynchronizationContext CreateCopy()
            {
                return this;
            }

            /// <summary>Waits until no continuation runs or is queued for a settling moment.</summary>
            internal void WaitIdle()
            {
                DateTime tmpEnd = DateTime.Now.AddMinutes(5);
                long tmpSeen = -1;
                while (DateTime.Now < tmpEnd)
                {
                    if (Volatile.Read(ref mPending) == 0)
                    {
                        long tmpPosted = Interlocked.Read(ref mPosted);
                        if (tmpPosted == tmpSeen) return;
                        tmpSeen = tmpPosted;
                        Thread.Sleep(40);
                    }
                    else
                    {
                        Thread.Sleep(5);
                    }
                }
            }
        }
    }
}
