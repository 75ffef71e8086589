/*
 * Backs the ticket form, where the user picks a category and salutation, fills in subject, message
 * and contact fields, attaches files and sends. Most text properties read and write straight
 * through one NcTicketContext, and each setter re-evaluates SendCmd so the send button follows the
 * required fields. Attachments live in TicketAttachments: adding filters by file name and a count
 * cap, and removing rebuilds the list sorted by name. Sending maps the category text to a
 * TicketType, appends a system information block to the message, passes context, license key and
 * attachments to NcTicketModel, and shows the returned ticket ID.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Dokumentation.Ticket;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using GalmeVio.SAP.BusinessOne.Framework.NcWebSvc;
using GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using TicketType = GalmeVio.SAP.BusinessOne.Framework.NcWebSvc.TicketType;
using SAPbouiCOM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.ViewModel.Ticket
{
    public class NcTicketVM : NcBaseVM
    {
        private NcTicketContext mTicketContext;
        /// <summary>
        /// These display strings are the exact cases Send switches on; an entry without a matching
        /// case leaves TicketKategorie unchanged.
        /// </summary>
        private NcObservableCollection<string> mTicketKategorien = new NcObservableCollection<string>() { "Beratung", "Fehler", "Buchhaltung", "Lizenz" };
        private NcObservableCollection<string> mAnreden = new NcObservableCollection<string>() { "Herr", "Frau" };
        /// <summary>
        /// Receives each attachment removed through RemoveAnhang; the entry leaves
        /// TicketAttachments but is kept here.
        /// </summary>
        private List<NcTicketAttachment> mGeloeschteAnhaenge;
        private NcTicketAttachment mSelectedAttachment;
        /// <summary>
        /// Passed unchanged to NcTicketModel.TicketErstellen in Send; it stays empty until a caller
        /// sets LicenseKey.
        /// </summary>
        private string mLicenseKey = string.Empty;
        private string mSelectedTicketKategorie;
        /// <summary>
        /// These version strings are read only by Send, which writes them into the system
        /// information block at the end of the message.
        /// </summary>
        private string mComSuiteVersion = string.Empty;
        private string mOsVersion = string.Empty;
        private string mCurrentDbVersion = string.Empty;

        /// <summary>
        /// ComSuite Version für Ticket
        /// </summary>
        public string ComSuiteVersion
        {
            get => mComSuiteVersion;
            set => mComSuiteVersion = value;
        }
        /// <summary>
        /// OS Version für Ticket
        /// </summary>
        public string OsVersion
        {
            get => mOsVersion;
            set => mOsVersion = value;
        }
        /// <summary>
        /// Aktuelle ComSuite Datenbankversion
        /// </summary>
        public string CurrentDbVersion
        {
            get => mCurrentDbVersion;
            set => mCurrentDbVersion = value;
        }
    public NcTicketAttachment SelectedAttachment
    {
      get => this.mSelectedAttachment;
      set
      {
        // After storing the selection, the remove command is told to re-query whether it can run.
        this.SetField<NcTicketAttachment>(ref this.mSelectedAttachment, value, false, nameof (SelectedAttachment));
        (this.RemoveAttachmentCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public NcObservableCollection<NcTicketAttachment> TicketAttachments
    {
      get;
      set;
    } = new NcObservableCollection<NcTicketAttachment>();
    public NcObservableCollection<string> TicketKategorien
    {
      get => this.mTicketKategorien;
      set
      {
        this.SetField<NcObservableCollection<string>>(ref this.mTicketKategorien, value, true, nameof (TicketKategorien));
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public NcObservableCollection<string> Anreden
    {
      get => this.mAnreden;
      set
      {
        this.SetField<NcObservableCollection<string>>(ref this.mAnreden, value, true, nameof (Anreden));
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    /// <summary>
    /// The chosen text must be one of TicketKategorien for Send to map it to a TicketType.
    /// </summary>
    public string SelectedTicketKategorie
    {
      get => this.mSelectedTicketKategorie;
      set
      {
        this.SetField<string>(ref this.mSelectedTicketKategorie, value, true, nameof (SelectedTicketKategorie));
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Betreff
    {
      // Reads from the shared context, so mTicketContext must exist before any of these properties
      // is touched; the constructor creates it first.
      get => this.mTicketContext.Betreff;
      set
      {
        // Writes into mTicketContext through the base helper under the name Betreff, then SendCmd
        // re-checks the required fields.
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.Betreff, value, true, "Betreff");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Nachricht
    {
      get => this.mTicketContext.Nachricht;
      set
      {
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.Nachricht, value, true, "Nachricht");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Vorname
    {
      get => this.mTicketContext.AnfragenderVorname;
      set
      {
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.AnfragenderVorname, value, true, "Vorname");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Nachname
    {
      get => this.mTicketContext.AnfragenderNachname;
      set
      {
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.AnfragenderNachname, value, true, "Nachname");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Telefon
    {
      get => this.mTicketContext.AnfragenderTelNummer;
      set
      {
        // Only values long.TryParse accepts are stored: 07111234 is kept, while 0711 1234 or
        // 0711-1234 fails, is logged as an error and leaves the previous number in place, so
        // SendCanExecute stays false if no valid number was ever entered.
        long result = 0;
        if (!long.TryParse(value, out result))
        {
          NcEnvironment.Log.Error("Bitte eine richtige Telefonnummer eingeben!");
        }
        else
        {
          this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.AnfragenderTelNummer, value, true, "Telefon");
          (this.SendCmd as NcCommand).OnCanExecuteChanged();
        }
      }
    }
    public string EMail
    {
      get => this.mTicketContext.AnfragenderEmail;
      set
      {
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.AnfragenderEmail, value, true, "EMail");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string Anrede
    {
      get => this.mTicketContext.AnfragenderAnrede;
      set
      {
        this.SetProperty<NcTicketContext, string>(this.mTicketContext, x => x.AnfragenderAnrede, value, true, "Anrede");
        (this.SendCmd as NcCommand).OnCanExecuteChanged();
      }
    }
    public string LicenseKey
    {
      get => this.mLicenseKey;
      set => this.mLicenseKey = value;
    }
    /// <summary>
    /// The setters are internal; SetCommands assigns all four commands in the constructor.
    /// </summary>
    public ICommand SendCmd { get; internal set; }

    public ICommand CancelCmd { get; internal set; }

    public ICommand AddAttachmentCmd { get; internal set; }

    public ICommand RemoveAttachmentCmd { get; internal set; }

    public NcTicketVM(string pNachricht) : base((object) null)
    {
      this.mTicketContext = new NcTicketContext();
      this.mGeloeschteAnhaenge = new List<NcTicketAttachment>();
      // SetCommands must run before the Nachricht setter below, because every text setter calls
      // OnCanExecuteChanged on SendCmd.
      this.SetCommands();
      if (string.IsNullOrEmpty(pNachricht))
        return;
      // For pNachricht "Timeout" the message becomes two line breaks, the line Meldung:, a line
      // break and Timeout, leaving room above it for the user's own text.
      this.Nachricht = string.Format("{0}{0}Meldung:{0}{1}", Environment.NewLine, pNachricht);
    }
    private void SetCommands()
    {
      this.SendCmd = new NcCommand(new Action<object>(this.Send), new Predicate<object>(this.SendCanExecute));
      this.CancelCmd = new NcCommand(parameter => this.Cancel());
      this.AddAttachmentCmd = new NcCommand(parameter =>
      {
        // A null command parameter is ignored, so the add button has to bind a non-null parameter
        // to open the picker.
        if (parameter == null)
          return;
        this.AddAttachment();
      }, new Predicate<object>(this.AddAttachmentCanExcute));
      this.RemoveAttachmentCmd = new NcCommand(new Action<object>(this.RemoveAnhang), new Predicate<object>(this.RemoveAnhangCanExcute));
    }
    private bool AddAttachmentCanExcute(object pParameter) => true;
    /// <summary>
    /// Collects file paths from the browser helper when running in a browser, otherwise from a file
    /// dialog; a browser path that does not exist ends the method at once.
    /// </summary>
    private void AddAttachment()
    {
      List<string> fileFullNames = new List<string>();
      try
      {
        if (NcEnvironment.IsBrowser())
        {
          string fileFromBrowser = NcBrowserAccessHelper.GetFileFromBrowser();
          if (!File.Exists(fileFromBrowser))
            return;
          fileFullNames.Add(fileFromBrowser);
        }
        else
          fileFullNames.AddRange(NcFileHelper.GetFilesFromDialog());
      }
      catch (Exception ex)
      {
      }
      // Errors while picking are swallowed above, so a failed or cancelled pick arrives here with
      // an empty list and returns without touching the view state.
      if (fileFullNames == null || fileFullNames.Count <= 0)
        return;
      try
      {
        this.AddAttachments(fileFullNames);
      }
      catch (Exception ex)
      {
        // Failures while adding are shown to the user; the view still switches to edit below.
        NcEnvironment.MessageBox(string.Format("Fehler beim Hinzufügen des Anhanges: {0}", ex.Message), NeMessageBoxType.Standard);
      }
      this.ViewState.ChangeViewState(NeViewState.Edit);
    }
    private void AddAttachments(List<string> pFiles)
    {
      foreach (string file in pFiles)
      {
        // Checked before each file, so adding stops only once more than ten exist: with ten
        // attachments one more is added, then the loop returns, leaving at most eleven.
        if (TicketAttachments.Count > 10)
          return;
        string tmpFileName = Path.GetFileName(file);
        // Duplicates are detected by file name alone, so a\log.txt after b\log.txt is rejected
        // with a status bar message even though the paths differ.
        if (this.TicketAttachments.FirstOrDefault<NcTicketAttachment>(f => f.Name == tmpFileName) != null)
          NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Anhang bereits vorhanden.");
        else
        {
          NcTicketAttachment tmpAttachment = new NcTicketAttachment();
          tmpAttachment.Name = tmpFileName;
          tmpAttachment.AttachmentPath = file;
          this.TicketAttachments.Add(tmpAttachment);
        }
      }
    }
    private void RemoveAnhang(object pParameter)
    {
      if (this.SelectedAttachment == null)
        return;
      // Keeps the removed attachment in mGeloeschteAnhaenge before it leaves the visible list.
      this.mGeloeschteAnhaenge.Add(this.SelectedAttachment);
      // Works on a copy and then replaces the whole collection, which also re-sorts the remaining
      // attachments by name.
      List<NcTicketAttachment> list = this.TicketAttachments.ToList<NcTicketAttachment>();
      list.Remove(this.SelectedAttachment);
      this.AnhaengeSortieren(list);
      // Clearing the selection runs the SelectedAttachment setter, which refreshes the remove
      // command.
      this.SelectedAttachment = null;
      this.ViewState.ChangeViewState(NeViewState.Edit);
    }
    private bool RemoveAnhangCanExcute(object pParameter) => true;
    private void Cancel() => this.CloseView();
    private bool SendCanExecute(object pParameter)
    {
      // All eight fields must be non-empty; Telefon only becomes non-empty through a numeric
      // entry.
      if (string.IsNullOrEmpty(this.SelectedTicketKategorie) || string.IsNullOrEmpty(this.Betreff) || 
          string.IsNullOrEmpty(this.Nachricht) || string.IsNullOrEmpty(this.Anrede) || 
          (string.IsNullOrEmpty(this.Vorname) || string.IsNullOrEmpty(this.Nachname) || 
           string.IsNullOrEmpty(this.Telefon)) || 
          string.IsNullOrEmpty(this.EMail))
        return false;
      return true;
    }
    private void Send(object pParameter)
    {
      try
      {
        string ticketCreateResult;
        // A category text outside the four cases leaves TicketKategorie at its current value.
        switch (this.SelectedTicketKategorie)
        {
          case "Beratung":
            this.mTicketContext.TicketKategorie = TicketType.ComSuiteBeratung;
            break;
          case "Fehler":
            this.mTicketContext.TicketKategorie = TicketType.ComSuiteFehler;
            break;
          case "Buchhaltung":
            this.mTicketContext.TicketKategorie = TicketType.ComSuiteBuchhaltung;
            break;
          case "Lizenz":
            this.mTicketContext.TicketKategorie = TicketType.ComSuiteLizenzanpassung;
            break;
        }
        // The block is appended straight to the context, bypassing the Nachricht setter and its
        // SendCmd refresh; each call to Send appends it to the message held there.
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + "\n\n----- Systeminformationen -----\n";
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + string.Format("ComSuite Version: {0}", this.ComSuiteVersion);
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + "\n";
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + string.Format("ComSuite Datenbankversion: {0}", this.CurrentDbVersion);
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + "\n";
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + string.Format("SAP Version: {0}", NcEnvironment.SAPVersion);
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + "\n";
        this.mTicketContext.Nachricht = this.mTicketContext.Nachricht + string.Format("Betriebssystem: {0}", this.OsVersion);
        // Passes a snapshot list of the attachments; the returned string is shown as the ticket
        // ID, and the view closes only when this call succeeds.
        ticketCreateResult = new NcTicketModel().TicketErstellen(this.mTicketContext, this.mLicenseKey, this.TicketAttachments.ToList<NcTicketAttachment>());
        NcEnvironment.MessageBox(string.Format("Ihr Anliegen wird unter der TicketID: {0} in unserem System bearbeitet.", ticketCreateResult), NeMessageBoxType.Standard);
        this.CloseView();
      }
      catch (Exception ex)
      {
        // Any failure, including one from TicketErstellen, keeps the view open and shows the full
        // exception text.
        NcEnvironment.MessageBox("Fehler beim Senden des Tickets:\n" + ex.ToString(), NeMessageBoxType.Standard);
      }
    }
    private void AnhaengeSortieren(List<NcTicketAttachment> pAttachments)
    {
      // Updating is raised for the replacement and lowered right after it.
      this.Updating = true;
      // Sorts by Name with the default string comparer, so b.pdf, a.txt becomes a.txt, b.pdf
      // before the collection is replaced.
      pAttachments = pAttachments.OrderBy<NcTicketAttachment, string>(t => t.Name).ToList<NcTicketAttachment>();
      this.TicketAttachments.ReplaceRange(pAttachments);
      this.Updating = false;
    }
  }
}
