/*
 * First step of an item-copy wizard: it holds bindable flags that choose which parts of an item
 * are copied, plus the platform list and the selected source platform. LoadData must run before
 * the commands are used. It builds the commands and, when the item named in the shared store VM
 * has a master item, clears and locks three of the flags. The select-all and clear-all commands
 * change every unlocked flag. Next is enabled only once a source platform is chosen, and it opens
 * step two with the same store VM. The platform list is read from the database the first time it
 * is requested.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using SAPbobsCOM;

// ReSharper disable once CheckNamespace
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren
{
  public class NcArtikelKopieren1VM : NcBaseVM
  {
    /// <summary>
    /// Shared store VM passed in by the wizard; supplies the code of the item being copied and is
    /// handed on to step two.
    /// </summary>
    private NcArtikelKopierenStoreVM mVM = null;

    /// <summary>
    /// Caption text for the view; it starts empty and nothing in this class assigns it.
    /// </summary>
    private string mAuswahlCaption = "";
    public string AuswalCaption
    {
      get
      {
        return mAuswahlCaption;
      }
      set
      {
        SetField(ref mAuswahlCaption, value);
      }
    }//AuswalCaption

    /// <summary>
    /// Null means the platforms have not been loaded yet; the getter uses that to trigger the first
    /// load.
    /// </summary>
    private NcObservableCollection<NcDoNCPLATFORM> mPlattformen = null;
    public NcObservableCollection<NcDoNCPLATFORM> Plattformen
    {
      get
      {
        // The first read, usually from the view binding, runs a full database query; later reads
        // return the same collection.
        if (mPlattformen == null)
        {
          PlattformenLaden(true);
        }
        return mPlattformen;
      }
      set
      {
        SetField(ref mPlattformen, value);
      }
    } // Plattformen

    private NcDoNCPLATFORM mSelektierteQuellPlattform = null;
    public NcDoNCPLATFORM SelektierteQuellPlattform
    {
      get
      {
        return mSelektierteQuellPlattform;
      }
      set
      {
        // Raising CanExecuteChanged lets the Next button re-check NextCanExecute at once. NextCmd
        // only exists after LoadData, so setting a platform before LoadData fails on the null
        // command.
        SetField(ref mSelektierteQuellPlattform, value);
        (NextCmd as NcCommand).OnCanExecuteChanged();
      }
    }// SelektierteQuellPlattform

    /// <summary>
    /// Every copy flag starts true, so the whole item is copied unless the user unchecks parts.
    /// </summary>
    private bool mAktivUebernehmen = true;
    public bool AktivUebernehmen
    {
      get
      {
        return mAktivUebernehmen;
      }
      set
      {
        SetField(ref mAktivUebernehmen, value);
      }
    }//AktivUebernehmen

    private bool mWebBezeichnungUebernehmen = true;
    public bool WebBezeichnungUebernehmen
    {
      get
      {
        return mWebBezeichnungUebernehmen;
      }
      set
      {
        SetField(ref mWebBezeichnungUebernehmen, value);
      }
    }//WebBezeichnungUebernehmen

    private bool mHerstellerUebernehmen = true;
    public bool HerstellerUebernehmen
    {
      get
      {
        return mHerstellerUebernehmen;
      }
      set
      {
        SetField(ref mHerstellerUebernehmen, value);
      }
    }//HerstellerUebernehmen

    /// <summary>
    /// When false, the matching copy flag is locked: Auswahl and AuswahlAufheben leave
    /// HerstellerUebernehmen untouched.
    /// </summary>
    private bool mHerstellerUebernehmenErlaubt = true;
    public bool HerstellerUebernehmenErlaubt
    {
      get
      {
        return mHerstellerUebernehmenErlaubt;
      }
      set
      {
        SetField(ref mHerstellerUebernehmenErlaubt, value);
      }
    }//HerstellerUebernehmenErlaubt

    private bool mMengeneinheitUebernehmen = true;
    public bool MengeneinheitUebernehmen
    {
      get
      {
        return mMengeneinheitUebernehmen;
      }
      set
      {
        SetField(ref mMengeneinheitUebernehmen, value);
      }
    }//MengeneinheitUebernehmen

    private bool mVerkaufseinheitUebernehmen = true;
    public bool VerkaufseinheitUebernehmen
    {
      get
      {
        return mVerkaufseinheitUebernehmen;
      }
      set
      {
        SetField(ref mVerkaufseinheitUebernehmen, value);
      }
    }//VerkaufseinheitUebernehmen

    /// <summary>
    /// Lock for VerkaufseinheitUebernehmen; cleared by LoadData for items with a master item.
    /// </summary>
    private bool mVerkaufseinheitUebernehmenErlaubt = true;
    public bool VerkaufseinheitUebernehmenErlaubt
    {
      get
      {
        return mVerkaufseinheitUebernehmenErlaubt;
      }
      set
      {
        SetField(ref mVerkaufseinheitUebernehmenErlaubt, value);
      }
    }//VerkaufseinheitUebernehmenErlaubt

    private bool mLangbeschreibungUebernehmen = true;
    public bool LangbeschreibungUebernehmen
    {
      get
      {
        return mLangbeschreibungUebernehmen;
      }
      set
      {
        SetField(ref mLangbeschreibungUebernehmen, value);
      }
    }//LangbeschreibungUebernehmen

    private bool mKurzbeschreibungUebernehmen = true;
    public bool KurzbeschreibungUebernehmen
    {
      get
      {
        return mKurzbeschreibungUebernehmen;
      }
      set
      {
        SetField(ref mKurzbeschreibungUebernehmen, value);
      }
    }//KurzbeschreibungUebernehmen

    private bool mMetadatenUebernehmen = true;
    public bool MetadatenUebernehmen
    {
      get
      {
        return mMetadatenUebernehmen;
      }
      set
      {
        SetField(ref mMetadatenUebernehmen, value);
      }
    }//MetadatenUebernehmen

    private bool mPreiseUebernehmen = true;
    public bool PreiseUebernehmen
    {
      get
      {
        return mPreiseUebernehmen;
      }
      set
      {
        SetField(ref mPreiseUebernehmen, value);
      }
    }//PreiseUebernehmen

    private bool mBilderUebernehmen = true;
    public bool BilderUebernehmen
    {
      get
      {
        return mBilderUebernehmen;
      }
      set
      {
        SetField(ref mBilderUebernehmen, value);
      }
    }//BilderUebernehmen

    private bool mKategorienUebernehmen = true;
    public bool KategorienUebernehmen
    {
      get
      {
        return mKategorienUebernehmen;
      }
      set
      {
        SetField(ref mKategorienUebernehmen, value);
      }
    }//KategorienUebernehmen

    /// <summary>
    /// Lock for KategorienUebernehmen; same rule as the other two permission flags.
    /// </summary>
    private bool mKategorienUebernehmenErlaubt = true;
    public bool KategorienUebernehmenErlaubt
    {
      get
      {
        return mKategorienUebernehmenErlaubt;
      }
      set
      {
        SetField(ref mKategorienUebernehmenErlaubt, value);
      }
    }//KategorienUebernehmenErlaubt

    private bool mEigenschaftenUebernehmen = true;
    public bool EigenschaftenUebernehmen
    {
      get
      {
        return mEigenschaftenUebernehmen;
      }
      set
      {
        SetField(ref mEigenschaftenUebernehmen, value);
      }
    }//EigenschaftenUebernehmen

    private bool mCrossSellingProdukteUebernehmen = true;
    public bool CrossSellingProdukteUebernehmen
    {
      get
      {
        return mCrossSellingProdukteUebernehmen;
      }
      set
      {
        SetField(ref mCrossSellingProdukteUebernehmen, value);
      }
    }//CrossSellingProdukteUebernehmen

    private bool mDokumenteUebernehmen = true;
    public bool DokumenteUebernehmen
    {
      get
      {
        return mDokumenteUebernehmen;
      }
      set
      {
        SetField(ref mDokumenteUebernehmen, value);
      }
    }//DokumenteUebernehmen

    /// <summary>
    /// The commands stay null until LoadData calls AddCommands.
    /// </summary>
    public ICommand NextCmd { get; protected set; } = null;
    public ICommand PreviousCmd { get; protected set; } = null;
    public ICommand CancelCmd { get; protected set; } = null;
    public ICommand AuswahlCmd { get; protected set; } = null;
    public ICommand AuswahlAufhebenCmd { get; protected set; } = null;

    /// <summary>
    /// Only stores the shared store; no data is read until LoadData or the Plattformen getter runs.
    /// </summary>
    public NcArtikelKopieren1VM(NcArtikelKopierenStoreVM pVMStore) : base(null)
    {
      mVM = pVMStore;

    } // Konstruktor

    /// <summary>
    /// Daten laden
    /// </summary>
    public void LoadData()
    {

      // Commands are created before anything else, because the SelektierteQuellPlattform setter
      // relies on NextCmd.
      AddCommands();
      // The item is read through a new interface model; GetByCode looks up the item whose code is
      // stored in the shared store VM.
      NcDbNCITEM lDbItem = new NcDbNCITEM(new NcBusinessOneInterfaceItemModel());

      //Hat der Artikel einen Masterartikel, koennen Hersteller, Verkaufseinheit und Kategorien nicht uebernommen werden
      if (!string.IsNullOrWhiteSpace(lDbItem.GetByCode(mVM.mZuKopierenderItemCode).UMasterItemCode))
      {
        // A non-blank master item code clears both each value and its permission flag. The
        // permission flag then stops Auswahl from switching the value back on. With a master item,
        // manufacturer, sales unit and categories stay false for the whole step.
        HerstellerUebernehmen = false;
        HerstellerUebernehmenErlaubt = false;
        VerkaufseinheitUebernehmen = false;
        VerkaufseinheitUebernehmenErlaubt = false;
        KategorienUebernehmen = false;
        KategorienUebernehmenErlaubt = false;
      }

    }//LoadData

    /// <summary>
    /// Commands hinzufuegen
    /// </summary>
    private void AddCommands()
    {
      // Each command pairs an action with its CanExecute predicate; the view enables a button only
      // while the predicate returns true.
      NextCmd = new NcCommand(Next, NextCanExecute);
      PreviousCmd = new NcCommand(Previous, PreviousCanExecute);
      CancelCmd = new NcCommand(Cancel, CancelCanExecute);
      AuswahlCmd = new NcCommand(Auswahl, AuswahlCanExecute);
      AuswahlAufhebenCmd = new NcCommand(AuswahlAufheben, AuswahlAufhebenCanExcute);

    }//AddCommands

    /// <summary>
    /// Auswahl der Felder ausführen
    /// </summary>
    /// <param name="pParameter"></param>
    private bool AuswahlCanExecute(object pParameter)
    {
      // Select-all is always available, whatever the current flags.
      return true;
    }//AuswahlCanExecute

    /// <summary>
    /// Auswahl der Felder ausschalten
    /// </summary>
    /// <param name="pParameter"></param>
    private bool AuswahlAufhebenCanExcute(object pParameter)
    {
      return true;
    }//AuswahlAufhebenCanExcute

    /// <summary>
    /// Auswahl der Felder aufheben
    /// </summary>
    /// <param name="pParameter"></param>
    private void AuswahlAufheben(object pParameter)
    {
      // Locked flags are skipped; they are already false from LoadData, so the result is the same.
      AktivUebernehmen = false;
      WebBezeichnungUebernehmen = false;
      if (HerstellerUebernehmenErlaubt) { HerstellerUebernehmen = false; }
      MengeneinheitUebernehmen = false;
      if (VerkaufseinheitUebernehmenErlaubt) { VerkaufseinheitUebernehmen = false; }
      LangbeschreibungUebernehmen = false;
      KurzbeschreibungUebernehmen = false;
      MetadatenUebernehmen = false;
      PreiseUebernehmen = false;
      BilderUebernehmen = false;
      if (KategorienUebernehmenErlaubt) { KategorienUebernehmen = false; }
      EigenschaftenUebernehmen = false;
      CrossSellingProdukteUebernehmen = false;
      DokumenteUebernehmen = false;
    }//AuswahlAufheben

    /// <summary>
    /// Alle Felder auswählen
    /// </summary>
    /// <param name="pParameter"></param>
    private void Auswahl(object pParameter)
    {
      // Example: for an item with a master item, this sets 11 of the 14 copy flags to true.
      // Hersteller, Verkaufseinheit and Kategorien stay false.
      AktivUebernehmen = true;
      WebBezeichnungUebernehmen = true;
      if (HerstellerUebernehmenErlaubt) { HerstellerUebernehmen = true; }
      MengeneinheitUebernehmen = true;
      if (VerkaufseinheitUebernehmenErlaubt) { VerkaufseinheitUebernehmen = true; }
      LangbeschreibungUebernehmen = true;
      KurzbeschreibungUebernehmen = true;
      MetadatenUebernehmen = true;
      PreiseUebernehmen = true;
      BilderUebernehmen = true;
      if (KategorienUebernehmenErlaubt) { KategorienUebernehmen = true; }
      EigenschaftenUebernehmen = true;
      CrossSellingProdukteUebernehmen = true;
      DokumenteUebernehmen = true;
    }//Auswahl

    /// <summary>
    /// Möchte der Benutzer abbrechen
    /// </summary>
    /// <param name="pParameter"></param>
    private bool CancelCanExecute(object pParameter)
    {
      // Cancel is always allowed.
      return true;
    } // CancelCanExecute

    /// <summary>
    /// Beenden
    /// </summary>
    /// <param name="pParameter"></param>
    private void Cancel(object pParameter)
    {
      // Closes this step without opening another, which ends the wizard.
      CloseView();
    } // Cancel

    /// <summary>
    /// Im ersten Schritt gibt es keine vorherige View
    /// </summary>
    /// <param name="pParameter"></param>
    private bool PreviousCanExecute(object pParameter)
    {
      // Always false in the first step, so Previous can never run from here.
      return false;
    } // PreviousCanExecute

    /// <summary>
    /// Sprung in die vorherige View
    /// </summary>
    /// <param name="pParameter"></param>
    private void Previous(object pParameter)
    {

    } // Previous

    /// <summary>
    /// Weiter nur mit ausgewählter Quellplattform
    /// </summary>
    /// <param name="pParameter"></param>
    private bool NextCanExecute(object pParameter)
    {
      // A source platform is the only condition for going on; the copy flags may all be false.
      if (SelektierteQuellPlattform == null) { return false; }
      return true;
    } // NextCanExecute

    /// <summary>
    /// Nächsten Schritt anzeigen und die aktuelle View schließen
    /// </summary>
    /// <param name="pParameter"></param>
    private void Next(object pParameter)
    {
      // Step two gets the same store VM, so it works on the same item.
      NcArtikelKopierenSchritt2 lView = new NcArtikelKopierenSchritt2(mVM);
      // Blocks until the bindings of step two are finished, so the window is only shown with its
      // controls bound.
      lView.BindControlsAsync().Wait();
      lView.Show();
      // This view closes only after step two is visible.
      CloseView();
    } // Next

    /// <summary>
    /// Plattformen aus der Datenbank laden
    /// </summary>
    /// <param name="pKomplettNeuLaden"></param>
    public void PlattformenLaden(bool pKomplettNeuLaden)
    {
      // Updating stays true while the list is rebuilt.
      Updating = true;
      // A new interface model serves as the SQL provider for the platform table.
      NiSQLAnbieter lSQLAnbieter = new NcBusinessOneInterfaceItemModel();

      List<NcDoNCPLATFORM> lPlattformen = new List<NcDoNCPLATFORM>(); ;
      // The database query runs on the first load or when a full reload is asked for.
      if ((mPlattformen == null) || pKomplettNeuLaden)
      {
        lPlattformen = new NcDbNCPLATFORM(lSQLAnbieter).Select().ToList();
      }
      if (mPlattformen != null)
      {
        // An existing collection is refilled in place, so bindings that hold this instance see the
        // new content.
        mPlattformen.ReplaceRange(lPlattformen);
      }
      else
      {
        // The first load assigns the field directly instead of using the setter, so SetField
        // raises no change notice here; the getter then returns this instance.
        mPlattformen = new NcObservableCollection<NcDoNCPLATFORM>(lPlattformen);
      }


      Updating = false;
    }//PlattformenLaden


  }
}
