using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using FrameworkEnvironment = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Dokumente
{
    /// <summary>
    /// View-Model für den Reiter 'Dokumente' in der Artikelpflege.
    /// </summary>
    public class NcDokumenteArtikelpflegeVM : NcBaseVM
    {
        #region Variablen

        /// <summary>
        /// Length of the column U_FileName of @NCITEMDOCUMENT.
        /// </summary>
        private const int MaxDateinameLaenge = 50;

        private NcArtikelpflegeVM mArtikelpflegeVM;
        private NcObservableCollection<NcDokumentVM> mArtikelDokumente;
        private List<NcDokumentVM> mGeloeschteArtikelDokumente;
        private NcDokumentVM mSelectedDokument;
        private NcObservableCollection<NeDataSource> mDocumentDataSources = new NcObservableCollection<NeDataSource>();
        private bool mDocumentsCanChange = true;

        #endregion

        #region Properties

        /// <summary>
        /// Referenz auf die Artikelpflege.
        /// </summary>
        public NcArtikelpflegeVM ArtikelpflegeVM => mArtikelpflegeVM;

        /// <summary>
        /// Dokumente des Artikels (aus der gewählten Datenquelle); wird beim ersten Zugriff geladen.
        /// </summary>
        public NcObservableCollection<NcDokumentVM> ArtikelDokumente
        {
            get
            {
                if (mArtikelDokumente == null)
                {
                    ArtikelDokumenteLaden();
                }

                return mArtikelDokumente;
            }
        }

        /// <summary>
        /// Im Grid ausgewähltes Dokument.
        /// </summary>
        public NcDokumentVM SelectedDokument
        {
            get
            {
                return mSelectedDokument;
            }

            set
            {
                SetField(ref mSelectedDokument, value, false);
                (RemoveDocumentCommand as NcCommand).OnCanExecuteChanged();
            }
        }

        /// <summary>
        /// Datenquelle der Dokumente. Nach dem Setzen werden die Dokumente neu geladen.
        /// </summary>
        public NeDataSource DokumenteSource
        {
            get
            {
                return mArtikelpflegeVM.ItemPlatform.UDocumentsSource.DBStringToDataSource();
            }

            set
            {
                // The source belongs to the platform record, so changing it is an edit to save.
                SetProperty(mArtikelpflegeVM.ItemPlatform, x => x.UDocumentsSource, value.DataSourceToDBString(), true);
                ArtikeldatenLaden(false);
            }
        }

        /// <summary>
        /// Verfügbare Datenquellen der Dokumente.
        /// </summary>
        public NcObservableCollection<NeDataSource> DocumentDataSources => mDocumentDataSources;

        /// <summary>
        /// Gibt an, ob die Quelle der Dokumente geändert werden kann.
        /// </summary>
        public bool DocumentsCanChange
        {
            get
            {
                return mDocumentsCanChange;
            }

            set
            {
                SetField(ref mDocumentsCanChange, value);
            }
        }

        /// <summary>
        /// Command zum Hinzufügen eines Dokuments.
        /// </summary>
        public ICommand AddDocumentCommand { get; protected set; }

        /// <summary>
        /// Command zum Entfernen des ausgewählten Dokuments.
        /// </summary>
        public ICommand RemoveDocumentCommand { get; protected set; }

        #endregion

        #region Konstruktor

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="NcDokumenteArtikelpflegeVM"/> Klasse.
        /// </summary>
        /// <param name="pArtikelpflegeVM">Artikelpflege, deren ViewState geteilt wird.</param>
        public NcDokumenteArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM)
            : base(pArtikelpflegeVM.ViewState)
        {
            mArtikelpflegeVM = pArtikelpflegeVM;
            mGeloeschteArtikelDokumente = new List<NcDokumentVM>();

            CommandsHinzufuegen();
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Dokumente laden und optional die Datenquellen neu setzen.
        /// </summary>
        /// <param name="pLoadDataSourceOptions">True: auch die Datenquellen-Auswahl neu aufbauen.</param>
        internal void ArtikeldatenLaden(bool pLoadDataSourceOptions = true)
        {
            ArtikelDokumenteLaden();

            if (pLoadDataSourceOptions)
            {
                SetDataSourcesForFields();
            }

            (AddDocumentCommand as NcCommand).OnCanExecuteChanged();
            (RemoveDocumentCommand as NcCommand).OnCanExecuteChanged();
        }

        /// <summary>
        /// Dokumente der Plattform laden, die die Datenquelle bestimmt (eigene, Standardplattform oder Master).
        /// </summary>
        private void ArtikelDokumenteLaden()
        {
            // Unsaved removals are discarded, because the rows come back from the database.
            mGeloeschteArtikelDokumente.Clear();

            var tmpArtikelDokumente = new List<NcDokumentVM>();

            if (mArtikelpflegeVM.ItemPlatform != null && mArtikelpflegeVM.StatischeDaten.Sprache != null)
            {
                string tmpItemPlatformCode = mArtikelpflegeVM.ItemPlatform.GetPropertyValue(mArtikelpflegeVM.ItemStandardPlatform, mArtikelpflegeVM.MasterItemPlatform, mArtikelpflegeVM.MasterItemStandardPlatform,
                    DokumenteSource,
                    mArtikelpflegeVM.ItemStandardPlatform.DBStringToDataSource(p => p.UDocumentsSource),
                    mArtikelpflegeVM.MasterItemPlatform.DBStringToDataSource(p => p.UDocumentsSource),
                    p => p.Code, nameof(ArtikelDokumenteLaden));

                if (!string.IsNullOrEmpty(tmpItemPlatformCode))
                {
                    var tmpDbItemDocument = new NcDbNCITEMDOCUMENT(new NcBusinessOneInterfaceItemModel());
                    foreach (NcDoNCITEMDOCUMENT tmpItemDocument in tmpDbItemDocument.ZugeordneteArtikelDokumenteLaden(tmpItemPlatformCode, mArtikelpflegeVM.StatischeDaten.Sprache.SysLangCode))
                    {
                        tmpArtikelDokumente.Add(new NcDokumentVM(tmpItemDocument, this));
                    }
                }
            }

            DokumenteSetzen(tmpArtikelDokumente);
            SelectedDokument = null;
        }

        /// <summary>
        /// Dokumente in SAP speichern; nur wenn die Plattform eigene Dokumente führt.
        /// </summary>
        internal void ArtikelDokumenteSpeichern()
        {
            // Documents shown from the standard or master platform are never written here.
            if (mArtikelpflegeVM.ItemPlatform == null || DokumenteSource != NeDataSource.Keine)
            {
                return;
            }

            var tmpDbItemDocument = new NcDbNCITEMDOCUMENT(new NcBusinessOneInterfaceItemModel());

            tmpDbItemDocument.SaveBatch(ArtikelDokumente.Select(d => d.DokumentDo).ToList());

            foreach (NcDokumentVM tmpDokument in mGeloeschteArtikelDokumente.Where(d => !string.IsNullOrEmpty(d.DokumentDo.Code)))
            {
                tmpDbItemDocument.DeleteSingle(tmpDokument.DokumentDo);
            }

            mGeloeschteArtikelDokumente.Clear();
        }

        /// <summary>
        /// Öffnet das ausgewählte Dokument aus dem Anlagenordner der Firma.
        /// </summary>
        internal void DokumentLaden()
        {
            if (SelectedDokument == null || string.IsNullOrEmpty(SelectedDokument.Dokument))
            {
                return;
            }

            string tmpPfad;
            try
            {
                var tmpCompany = FrameworkEnvironment.CompanyErstellen();
                tmpPfad = DokumentPfadErmitteln(tmpCompany.AttachMentPath, SelectedDokument.Dokument);
            }
            finally
            {
                FrameworkEnvironment.CompanyFreigebeDatumSetzen();
            }

            if (tmpPfad == null)
            {
                FrameworkEnvironment.MessageBox($"Das Dokument {SelectedDokument.Dokument} wurde nicht gefunden.", NeMessageBoxType.OkTicket);
                return;
            }

            try
            {
                // The web client cannot start local programs; the file is sent to the browser.
                if (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.IsBrowser())
                {
                    FrameworkEnvironment.SboApp.SendFileToBrowser(tmpPfad);
                }
                else
                {
                    System.Diagnostics.Process.Start(tmpPfad);
                }
            }
            catch (Exception e)
            {
                FrameworkEnvironment.MessageBox($"Fehler beim Öffnen des Dokuments: {e.Message}", NeMessageBoxType.OkTicket);
            }
        }

        /// <summary>
        /// Sucht die Datei eines Dokuments: als angegebener Pfad, im Anlagenordner oder im Unterordner des Artikels.
        /// </summary>
        /// <returns>Vorhandener Pfad oder null.</returns>
        private string DokumentPfadErmitteln(string pAttachmentPath, string pDateiname)
        {
            var tmpKandidaten = new List<string> { pDateiname };
            if (!string.IsNullOrEmpty(pAttachmentPath))
            {
                tmpKandidaten.Add(Path.Combine(pAttachmentPath, pDateiname));
                tmpKandidaten.Add(Path.Combine(pAttachmentPath, mArtikelpflegeVM.ItemCode, pDateiname));
            }

            return tmpKandidaten.FirstOrDefault(File.Exists);
        }

        /// <summary>
        /// Datenquellen-Auswahl und Änderbarkeit der Quelle setzen.
        /// </summary>
        private void SetDataSourcesForFields()
        {
            // Own documents are always offered; the standard platform on other platforms, the
            // master only for variants.
            var tmpDataSources = new List<NeDataSource> { NeDataSource.Keine };

            if (mArtikelpflegeVM.StandardPlattformAusgewaehlt == false)
            {
                tmpDataSources.Add(NeDataSource.Standardplattform);
            }

            if (mArtikelpflegeVM.ArtikelIstVariante)
            {
                tmpDataSources.Add(NeDataSource.MasterItem);
            }

            DocumentDataSources.ReplaceRange(tmpDataSources);

            // As for images: changeable on the standard language or with own documents; a variant
            // also needs a master platform that does not inherit itself.
            bool tmpCanChange = mArtikelpflegeVM.StandardSpracheAusgewaehlt || DokumenteSource == NeDataSource.Keine;
            if (mArtikelpflegeVM.ArtikelIstVariante)
            {
                tmpCanChange = tmpCanChange
                    && mArtikelpflegeVM.MasterItemPlatform != null
                    && mArtikelpflegeVM.MasterItemPlatform.UDocumentsSource.DBStringToDataSource() != NeDataSource.MasterItem;
            }

            DocumentsCanChange = tmpCanChange;

            OnPropertyChanged(nameof(DokumenteSource));
        }

        /// <summary>
        /// Commands anlegen.
        /// </summary>
        private void CommandsHinzufuegen()
        {
            AddDocumentCommand = new NcCommand(pParameter => DokumentHinzufuegen(), DokumentAddCanExecute);
            RemoveDocumentCommand = new NcCommand(DokumentEntfernen, DokumentRemoveCanExecute);
        }

        /// <summary>
        /// Dokumente können nur zu eigenen Dokumenten der Plattform hinzugefügt werden.
        /// </summary>
        private bool DokumentAddCanExecute(object pParameter)
        {
            return mArtikelpflegeVM.ItemPlatform != null && DokumenteSource == NeDataSource.Keine;
        }

        /// <summary>
        /// Entfernen nur bei eigenen Dokumenten; nicht sprachbezogene nur in der Standardsprache.
        /// </summary>
        private bool DokumentRemoveCanExecute(object pParameter)
        {
            if (SelectedDokument == null ||
                    DokumenteSource != NeDataSource.Keine ||
                    ((!SelectedDokument.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Dateien beim Client abfragen, in den Anlagenordner unter der Artikelnummer kopieren und als Dokumente anhängen.
        /// </summary>
        private void DokumentHinzufuegen()
        {
            if (!DokumentAddCanExecute(null))
            {
                return;
            }

            var tmpPfade = new List<string>();
            try
            {
                if (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.IsBrowser())
                {
                    string tmpDatei = NcBrowserAccessHelper.GetFileFromBrowser();
                    if (!File.Exists(tmpDatei))
                    {
                        return;
                    }

                    tmpPfade.Add(tmpDatei);
                }
                else
                {
                    tmpPfade.AddRange(NcFileHelper.GetFilesFromDialog());
                }
            }
            catch
            {
                tmpPfade.AddRange(NcFileHelper.GetFilesFromDialog());
            }

            if (tmpPfade.Count <= 0)
            {
                return;
            }

            int tmpHinzugefuegt = 0;
            try
            {
                var tmpCompany = FrameworkEnvironment.CompanyErstellen();
                foreach (string tmpQuellPfad in tmpPfade)
                {
                    if (!File.Exists(tmpQuellPfad))
                    {
                        continue;
                    }

                    // Stored relative to the attachment folder as "ItemCode/file".
                    string tmpDateiname = Path.Combine(mArtikelpflegeVM.ItemCode, Path.GetFileName(tmpQuellPfad));
                    if (ArtikelDokumente.Any(d => d.Dokument == tmpDateiname))
                    {
                        FrameworkEnvironment.SboApp.SetStatusBarMessage($"[-9000] Dokument {tmpDateiname} bereits vorhanden.", SAPbouiCOM.BoMessageTime.bmt_Short, true);
                        continue;
                    }

                    if (tmpDateiname.Length > MaxDateinameLaenge)
                    {
                        FrameworkEnvironment.SboApp.SetStatusBarMessage($"[-9000] Dateiname {tmpDateiname} ist länger als {MaxDateinameLaenge} Zeichen.", SAPbouiCOM.BoMessageTime.bmt_Short, true);
                        continue;
                    }

                    string tmpZielordner = Path.Combine(tmpCompany.AttachMentPath, mArtikelpflegeVM.ItemCode);
                    if (!Directory.Exists(tmpZielordner))
                    {
                        Directory.CreateDirectory(tmpZielordner);
                    }

                    // An existing file of the same name is overwritten.
                    File.Copy(tmpQuellPfad, Path.Combine(tmpCompany.AttachMentPath, tmpDateiname), true);

                    var tmpDokumentDo = new NcDoNCITEMDOCUMENT();
                    tmpDokumentDo.InitializeDo(mArtikelpflegeVM.ItemPlatform.Code);
                    tmpDokumentDo.UFileName = tmpDateiname;

                    var tmpArtikelDokumente = ArtikelDokumente.ToList();
                    tmpArtikelDokumente.Add(new NcDokumentVM(tmpDokumentDo, this));
                    DokumenteSetzen(tmpArtikelDokumente);
                    tmpHinzugefuegt++;
                }
            }
            catch (Exception e)
            {
                FrameworkEnvironment.MessageBox($"Fehler beim Hinzufügen des Dokuments: {e.Message}", NeMessageBoxType.OkTicket);
            }
            finally
            {
                FrameworkEnvironment.CompanyFreigebeDatumSetzen();
            }

            if (tmpHinzugefuegt > 0)
            {
                ViewState.ChangeViewState(NeViewState.Edit);
            }
        }

        /// <summary>
        /// Ausgewähltes Dokument entfernen; gelöscht wird es beim Speichern.
        /// </summary>
        private void DokumentEntfernen(object pParameter)
        {
            if (!DokumentRemoveCanExecute(pParameter))
            {
                return;
            }

            mGeloeschteArtikelDokumente.Add(SelectedDokument);

            var tmpArtikelDokumente = ArtikelDokumente.ToList();
            tmpArtikelDokumente.Remove(SelectedDokument);
            DokumenteSetzen(tmpArtikelDokumente);

            SelectedDokument = null;

            ViewState.ChangeViewState(NeViewState.Edit);
        }

        /// <summary>
        /// Inhalt der gebundenen Liste ersetzen (oder die Liste beim ersten Mal anlegen).
        /// </summary>
        private void DokumenteSetzen(List<NcDokumentVM> pArtikelDokumente)
        {
            Updating = true;

            if (mArtikelDokumente != null)
            {
                mArtikelDokumente.ReplaceRange(pArtikelDokumente);
            }
            else
            {
                mArtikelDokumente = new NcObservableCollection<NcDokumentVM>(pArtikelDokumente);
                OnPropertyChanged(nameof(ArtikelDokumente));
            }

            Updating = false;
        }

        #endregion
    }
}
