/*
 * Manages the editing of one item. The constructor stores the item code, subscribes to the
 * platform and language events of the shared static data and creates the section view models,
 * passing each one this instance; no data is read until ArtikeldatenLaden runs. Loading reads the
 * item through the SAP DI API and the NCITEM table, then the per-platform rows, and then has the
 * sections load their parts. Saving writes the NCITEM record and the current platform row, then
 * asks each section to save. Before a platform or language switch the user is asked about unsaved
 * changes, and after the switch everything is loaded again.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Artikelpflege;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Kopieren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Artikelsperre;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Basisdaten;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Bilder;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.CrossSelling;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Dokumente;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Kategorien;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Preise;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Einstellungen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Kopieren;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Loeschen;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbobsCOM;
using System;
using System.Linq;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
	public class NcArtikelpflegeVM : NcBaseVM
	{
		#region Variablen

		/// <summary>
		/// Created on first access through StatischeDaten. Several properties below read this field
		/// directly, so they depend on the constructor having touched StatischeDaten first.
		/// </summary>
		private NcStatischeDatenVM mStatischeDaten;
		private Items mItem;
		/// <summary>
		/// NCITEM record of the edited item. It is replaced on every load and also by
		/// ArtikelInComSuite, which sets it to null when no record exists.
		/// </summary>
		private NcDoNCITEM mItemDo;
		/// <summary>
		/// NCITEM record of the master item. It is reset to null on each load and filled only when
		/// the edited item is a variant.
		/// </summary>
		private NcDoNCITEM mMasterItemDo;
		/// <summary>
		/// Platform row for the currently selected platform. Loading creates and saves it when it
		/// is missing.
		/// </summary>
		private NcDoNCITEMPLATFORM mItemPlatform;
		/// <summary>
		/// Master item's row for the current platform, assigned only for variants whose master
		/// record was found.
		/// </summary>
		private NcDoNCITEMPLATFORM mMasterItemPlatform;
		/// <summary>
		/// Row for the standard platform. It is the same object as mItemPlatform when the standard
		/// platform is selected; otherwise it can be a new, unsaved object.
		/// </summary>
		private NcDoNCITEMPLATFORM mItemStandardPlatform;
		private NcDoNCITEMPLATFORM mMasterItemStandardPlatform;

		/// <summary>
		/// Name and EAN are written straight into these fields during loading, bypassing SetField.
		/// The UI sees them only through ThrowAllOnPropertyChangedEvents.
		/// </summary>
		private string mItemCode = string.Empty;
		private string mItemName = string.Empty;
		private string mItemEAN = string.Empty;

		private NcBasisdatenArtikelpflegeVM mBasisdatenArtikelpflegeVM;
		private NcPreiseArtikelpflegeVM mPreiseArtikelpflegeVM;
		private NcBilderArtikelpflegeVM mBilderArtikelpflegeVM;
		private NcDokumenteArtikelpflegeVM mDokumenteArtikelpflegeVM;
		private NcKategorienArtikelpflegeVM mKategorienArtikelpflegeVM;
		private NcCrossSellingArtikelpflegeVM mCrossSellingArtikelpflegeVM;
		private NcEigenschaftenArtikelpflegeVM mEigenschaftenArtikelpflegeVM;
		private NcVariantenArtikelpflegeVM mVariantenArtikelpflegeVM;
		private NcArtikelSperreVM mArtikelSperreVM;

		/// <summary>
		/// A new value is set for each instance in the constructor.
		/// </summary>
		public Guid mGuid;

		#endregion

		#region Properties

		/// <summary>
		/// Property for the BasisdatenArtikelpflege
		/// </summary>
		public NcBasisdatenArtikelpflegeVM BasisdatenArtikelpflegeVM
		{
			get
			{
				return mBasisdatenArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the PreiseArtikelpflege
		/// </summary>
		public NcPreiseArtikelpflegeVM PreiseArtikelpflegeVM
		{
			get
			{
				return mPreiseArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the BilderArtikelpflege
		/// </summary>
		public NcBilderArtikelpflegeVM BilderArtikelpflegeVM
		{
			get
			{
				return mBilderArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the DokumenteArtikelpflege
		/// </summary>
		public NcDokumenteArtikelpflegeVM DokumenteArtikelpflegeVM
		{
			get
			{
				return mDokumenteArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the KategorienArtikelpflege
		/// </summary>
		public NcKategorienArtikelpflegeVM KategorienArtikelpflegeVM
		{
			get
			{
				return mKategorienArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the CrossSellingArtikelpflege
		/// </summary>
		public NcCrossSellingArtikelpflegeVM CrossSellingArtikelpflegeVM
		{
			get
			{
				return mCrossSellingArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the EigenschaftenArtikelpflege
		/// </summary>
		public NcEigenschaftenArtikelpflegeVM EigenschaftenArtikelpflegeVM
		{
			get
			{
				return mEigenschaftenArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the VariantenArtikelpflege
		/// </summary>
		public NcVariantenArtikelpflegeVM VariantenArtikelpflegeVM
		{
			get
			{
				return mVariantenArtikelpflegeVM;
			}
		}

		/// <summary>
		/// Property for the ArtikelSperre
		/// </summary>
		public NcArtikelSperreVM ArtikelSperreVM
		{
			get
			{
				return mArtikelSperreVM;
			}
		}

		/// <summary>
		/// Property for the ItemPlatform
		/// </summary>
		public NcDoNCITEMPLATFORM ItemPlatform
		{
			get
			{
				return mItemPlatform;
			}
		}

		/// <summary>
		/// Property for the StandardItemPlatform
		/// </summary>
		public NcDoNCITEMPLATFORM ItemStandardPlatform
		{
			get
			{
				return mItemStandardPlatform;
			}
		}

		/// <summary>
		/// Property for the MasterItemPlatform
		/// </summary>
		public NcDoNCITEMPLATFORM MasterItemPlatform
		{
			get
			{
				return mMasterItemPlatform;
			}
		}

		/// <summary>
		/// Property for the MasterItemStandardPlatform
		/// </summary>
		public NcDoNCITEMPLATFORM MasterItemStandardPlatform
		{
			get
			{
				return mMasterItemStandardPlatform;
			}
		}

		/// <summary>
		/// Property for the LocktypeListType
		/// </summary>
		public NcLockTypes ItemLockListType
		{
			get
			{
				// Returns the lock type whose Key matches the current platform row's UListType, or
				// null if none matches. It needs mStatischeDaten and mItemPlatform to be set.
				// Setting a null value throws, because value.Key is read.
				return mStatischeDaten.Locktypes.FirstOrDefault(t => t.Key == mItemPlatform.UListType);
			}
			set
			{
				SetProperty(mItemPlatform, x => x.UListType, value.Key, true);
			}
		}

		public bool ArtikelIstVariante
		{
			get
			{
				// The item counts as a variant exactly when its NCITEM record names a master code.
				// Item must already be loaded.
				if (!string.IsNullOrEmpty(Item.UMasterItemCode))
				{
					return true;
				}
				return false;
			}
		}

		public bool StandardPlattformAusgewaehlt
		{
			get
			{
				// Compares platform codes, while the language checks below compare the objects
				// themselves with ==.
				if (mStatischeDaten.Plattform.Code == mStatischeDaten.StandardPlattform.Code)
				{
					return true;
				}
				return false;
			}
		}

		public bool StandardPlattformUndSpracheAusgewaehlt
		{
			get
			{
				if (StandardPlattformAusgewaehlt && StandardSpracheAusgewaehlt)
				{
					return true;
				}

				return false;
			}
		}

		public bool StandardSpracheUndNichtStandardPlattformAusgewaehlt
		{
			get
			{
				// True only when a non-standard platform is combined with the standard language.
				if (mStatischeDaten.Plattform != mStatischeDaten.StandardPlattform && mStatischeDaten.Sprache == mStatischeDaten.StandardSprache)
				{
					return true;
				}
				return false;
			}
		}

		public bool StandardSpracheAusgewaehlt
		{
			get
			{
				if (mStatischeDaten.Sprache == mStatischeDaten.StandardSprache)
				{
					return true;
				}

				return false;
			}
		}

		public string ArtikelTyp
		{
			get
			{
				if (ArtikelIstVariante)
					return "Slave";
				else
					return "Master";
			}
		}

		public NcStatischeDatenVM StatischeDaten
		{
			get
			{
				// Lazily created, so the constructor's event subscriptions and all later reads
				// share one instance.
				if (mStatischeDaten == null)
				{
					mStatischeDaten = new NcStatischeDatenVM();
				}
				return mStatischeDaten;
			}
		}

		public string ItemCode
		{
			get
			{
				return this.mItemCode;
			}
			set
			{
				this.SetField(ref this.mItemCode, value, true);
			}
		}

		public string ItemName
		{
			get
			{
				return this.mItemName;
			}
			set
			{
				this.SetField(ref this.mItemName, value, true);
			}
		}

		public string EanCode
		{
			get
			{
				return this.mItemEAN;
			}
			set
			{
				this.SetField(ref this.mItemEAN, value, true);
			}
		}

		public NcDoNCITEM Item
		{
			get
			{
				return mItemDo;
			}
		}

		public NcDoNCITEM MasterItem
		{
			get
			{
				return mMasterItemDo;
			}
		}

		public Items OITM
		{
			get
			{
				return mItem;
			}
		}

		public string MasterItemCode
		{
			set
			{
				// Writes through SetProperty into the loaded NCITEM record, so mItemDo must exist
				// before assigning.
				SetProperty(mItemDo, x => x.UMasterItemCode, value);
			}
			get
			{
				if (mItemDo != null)
				{
					return mItemDo.UMasterItemCode;
				}
				return null;
			}
		}

		public ICommand SaveCommand { get; protected set; }
		public ICommand CopyItemCommand { get; protected set; }
		public ICommand DeleteItemCommand { get; protected set; }
		public ICommand OpenSettingsCmd { get; protected set; }

		#endregion

		#region Konstruktor

		/// <summary>
		/// ItemCode is set before the sections are created, because each section gets this
		/// instance. Item data is not loaded here; callers must call ArtikeldatenLaden. Exceptions
		/// are shown in a message box instead of being rethrown, so a partly set up instance can be
		/// returned.
		/// </summary>
		public NcArtikelpflegeVM(string pItemCode) : base()
		{
			mGuid = System.Guid.NewGuid();
			try
			{
				ItemCode = pItemCode;
				StatischeDaten.BeforeChangePlatformEvent += StatischeDaten_BeforeChangePlatformEvent;
				StatischeDaten.BeforeChangeLanguageEvent += StatischeDaten_BeforeChangeLanguageEvent;
				StatischeDaten.PlattformGeandertEvent += StatischeDaten_PlattformGeandertEvent;
				StatischeDaten.SpracheGeandertEvent += StatischeDaten_SpracheGeandertEvent;

				FeldsIntialisieren();
				AddCommands();
			}
			catch (Exception ex)
			{
				NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
			}
		}

		/// <summary>
		/// Runs before the language changes, so changed data can still be saved for the old
		/// language.
		/// </summary>
		private void StatischeDaten_BeforeChangeLanguageEvent()
		{
			SaveUnsavedData();
		}

		private void StatischeDaten_BeforeChangePlatformEvent()
		{
			SaveUnsavedData();
		}

		/// <summary>
		/// After the switch, all sections reload for the new language or platform.
		/// </summary>
		private void StatischeDaten_SpracheGeandertEvent()
		{
			ArtikeldatenLaden(true);
		}

		private void StatischeDaten_PlattformGeandertEvent()
		{
			ArtikeldatenLaden(true);
		}

		#endregion

		#region Methoden

		/// <summary>
		/// Replaces any existing section view models with new ones, each bound to this instance.
		/// </summary>
		internal void FeldsIntialisieren()
		{
			mBasisdatenArtikelpflegeVM = new NcBasisdatenArtikelpflegeVM(this);
			mPreiseArtikelpflegeVM = new NcPreiseArtikelpflegeVM(this);
			mBilderArtikelpflegeVM = new NcBilderArtikelpflegeVM(this);
			mDokumenteArtikelpflegeVM = new NcDokumenteArtikelpflegeVM(this);
			mKategorienArtikelpflegeVM = new NcKategorienArtikelpflegeVM(this);
			mCrossSellingArtikelpflegeVM = new NcCrossSellingArtikelpflegeVM(this);
			mEigenschaftenArtikelpflegeVM = new NcEigenschaftenArtikelpflegeVM(this);
			mVariantenArtikelpflegeVM = new NcVariantenArtikelpflegeVM(this);
			mArtikelSperreVM = new NcArtikelSperreVM(this);
		}

		/// <summary>
		/// Updating stays true for the whole load and is reset in finally, including on the early
		/// return. Without a selected platform and language nothing is loaded. The order matters:
		/// database records first, then platform rows, then the base data and category data
		/// sources. The remaining sections load only when pAlleDatenLaden is true. At the end all
		/// bindings are refreshed and the view is marked unchanged. OpenMasterItem passes false, so
		/// only base data and categories are filled.
		/// </summary>
		internal void ArtikeldatenLaden(bool pAlleDatenLaden)
		{
			Updating = true;
			try
			{
				if (StatischeDaten.Plattform == null || StatischeDaten.Sprache == null)
					return;

				ArtikelDatenAusDatenBankLaden();
				GrunddatenLaden();
				mBasisdatenArtikelpflegeVM.ArtikeldatenLaden();
				mKategorienArtikelpflegeVM.SetDataSourcesForFields();
				if (pAlleDatenLaden)
				{
					mKategorienArtikelpflegeVM.ArtikeldatenLaden();
					mPreiseArtikelpflegeVM.ArtikeldatenLaden(true);
					mBilderArtikelpflegeVM.ArtikeldatenLaden(true);
					mDokumenteArtikelpflegeVM.ArtikeldatenLaden(true);
					mCrossSellingArtikelpflegeVM.ArtikeldatenLaden(true);
					mEigenschaftenArtikelpflegeVM.ArtikeldatenLaden(true);
					mVariantenArtikelpflegeVM.ArtikeldatenLaden();
				}

				ThrowAllOnPropertyChangedEvents();
				ViewState.ChangeViewState(NeViewState.Unchanged);
			}
			finally
			{
				Updating = false;
			}
		}

		/// <summary>
		/// Reads the SAP item by key to copy its name and barcode, then loads the NCITEM record. A
		/// missing record is created with defaults and saved at once, so later platform rows and
		/// saves have a record to refer to. For an existing variant, the master record is also
		/// loaded.
		/// </summary>
		private void ArtikelDatenAusDatenBankLaden()
		{
			Items tmpItem = null;
			try
			{
				tmpItem = (Items)NcEnvironment.CompanyErstellen().GetBusinessObject(BoObjectTypes.oItems);

				tmpItem.GetByKey(ItemCode);

				mItemName = tmpItem.ItemName;
				mItemEAN = tmpItem.BarCode;

				mMasterItemDo = null;
				NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
				NcDbNCITEM tmpDbNCITEM = new NcDbNCITEM(tmpSQLAnbieter);
				mItemDo = tmpDbNCITEM.GetByCode(ItemCode);
				if (mItemDo == null)
				{
					mItemDo = new NcDoNCITEM();
					// New records start with NeDataSource.Keine, the standard manufacturer and the
					// default sales unit from the static data.
					mItemDo.InitializeDo(NeDataSource.Keine, StatischeDaten.StandardHersteller, StatischeDaten.DefaultSalesUnit);

					NcDbNCITEM tmpDbNCITEMSave = new NcDbNCITEM(tmpSQLAnbieter);
					tmpDbNCITEMSave.Save(mItemDo, ItemCode);
				}
				else
				{
					if (ArtikelIstVariante)
					{
						mMasterItemDo = tmpDbNCITEM.GetByCode(mItemDo.UMasterItemCode);
					}
				}
			}
			finally
			{
				// Runs even when loading throws: the COM item object is released and
				// CompanyFreigebeDatumSetzen is called.
				NcDIAPIHelper.ComObjektFreigeben(ref tmpItem);
				NcEnvironment.CompanyFreigebeDatumSetzen();
			}
		}

		/// <summary>
		/// Returns whether an NCITEM record exists for ItemCode. As a side effect it overwrites
		/// mItemDo with the lookup result.
		/// </summary>
		public bool ArtikelInComSuite()
		{
			NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
			NcDbNCITEM tmpDbNCITEM = new NcDbNCITEM(tmpSQLAnbieter);
			mItemDo = tmpDbNCITEM.GetByCode(ItemCode);
			if (mItemDo != null)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns without changes when the NCITEM record or either platform is missing. A missing
		/// row for the current platform is created active and saved immediately. On a non-standard
		/// platform, its seven source fields are set to "SP"; on the standard platform they are
		/// left unset.
		/// </summary>
		private void GrunddatenLaden()
		{
			//Aktuelle Plattform
			if (mItemDo == null || StatischeDaten.Plattform == null || StatischeDaten.StandardPlattform == null)
				return;

			NiSQLAnbieter SQLAnbieter = new NcBusinessOneInterfaceItemModel();
			var DbItemPlattform = new NcDbNCITEMPLATFORM(SQLAnbieter);
			NcDoNCITEMPLATFORM tmpItemPlattform = DbItemPlattform.GetByPlatform(ItemCode, StatischeDaten.Plattform.Code);
			if (tmpItemPlattform != null)
			{
				mItemPlatform = tmpItemPlattform;
			}
			else
			{
				mItemPlatform = new NcDoNCITEMPLATFORM();
				mItemPlatform.UItemCode = ItemCode;
				mItemPlatform.UPlatformCode = StatischeDaten.Plattform.Code;
				mItemPlatform.UActive = "Y";
				if (StatischeDaten.Plattform.Code != StatischeDaten.StandardPlattform.Code)
				{
					mItemPlatform.UActiveSource = "SP";
					mItemPlatform.UEANSource = "SP";
					mItemPlatform.UCrossSellingSource = "SP";
					mItemPlatform.UPricesSource = "SP";
					mItemPlatform.UPropertiesSource = "SP";
					mItemPlatform.UImagesSource = "SP";
					mItemPlatform.UDocumentsSource = "SP";
				}

				NcDbNCITEMPLATFORM DbItemPlattformSave = new NcDbNCITEMPLATFORM(SQLAnbieter);
				DbItemPlattformSave.Save(mItemPlatform);
			}

			//StandardPlattform
			if (mItemPlatform.UPlatformCode == StatischeDaten.StandardPlattform.Code)
			{
				mItemStandardPlatform = mItemPlatform;
			}
			else
			{
				mItemStandardPlatform = DbItemPlattform.GetByPlatform(ItemCode, StatischeDaten.StandardPlattform.Code);
				if (mItemStandardPlatform == null)
				{
					mItemStandardPlatform = new NcDoNCITEMPLATFORM();
					mItemStandardPlatform.UItemCode = ItemCode;
					mItemStandardPlatform.UPlatformCode = StatischeDaten.StandardPlattform.Code;
				}
			}

			//Master nur wenn Variante.
			if (ArtikelIstVariante && mMasterItemDo != null)
			{
				//Aktuelle Plattform
				mMasterItemPlatform = DbItemPlattform.GetByPlatform(mMasterItemDo.Code, StatischeDaten.Plattform.Code);

				//StandardPlattform
				if (!StandardPlattformAusgewaehlt && mMasterItemPlatform != null)
				{
					mMasterItemStandardPlatform = DbItemPlattform.GetByPlatform(mMasterItemDo.Code, StatischeDaten.StandardPlattform.Code);
				}
			}

		}

		/// <summary>
		/// An unchanged view is simply closed. Otherwise the NCITEM record and the current platform
		/// row are saved, then each section in turn. Only after all of them succeed is the view
		/// marked unchanged. On an exception the message is shown, and the state stays changed.
		/// </summary>
		private void ArtikelSpeichern()
		{
			try
			{
				NiSQLAnbieter Anbieter = new NcBusinessOneInterfaceItemModel();

				if (ViewState.State == NeViewState.Unchanged)
				{
					CloseView();
					return;
				}

				NcDbNCITEM tmpDbItem = new NcDbNCITEM(Anbieter);
				tmpDbItem.Save(mItemDo, ItemCode);

				NcDbNCITEMPLATFORM tmpDbItemPlattform = new NcDbNCITEMPLATFORM(Anbieter);
				tmpDbItemPlattform.Save(mItemPlatform);

				mBasisdatenArtikelpflegeVM.ArtikelTranSpeichern();
				mPreiseArtikelpflegeVM.ArtikelPreiseSpeichern();
				mBilderArtikelpflegeVM.ArtikelBilderSpeichern();
				mDokumenteArtikelpflegeVM.ArtikelDokumenteSpeichern();
				mKategorienArtikelpflegeVM.ArtikelKategorieSpeichern();
				mCrossSellingArtikelpflegeVM.CrossSellingArtikelSpeichern();
				mEigenschaftenArtikelpflegeVM.ArtikelEigenschaftenSpeichern();
				mArtikelSperreVM.Speichern();

				ViewState.ChangeViewState(NeViewState.Unchanged);
			}
			catch (Exception ex)
			{
				NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
			}
			finally
			{
				NcEnvironment.CompanyFreigebeDatumSetzen();
			}
		}

		#endregion

		#region View

		/// <summary>
		/// Copy and delete are enabled only while ItemCode is set; settings are always available.
		/// </summary>
		private void AddCommands()
		{
			SaveCommand = new NcCommand((parameter) => ArtikelSpeichern());
			CopyItemCommand = new NcCommand(ArtikelKopieren, CopyItemCanExecute);
			DeleteItemCommand = new NcCommand(ArtikelLoeschen, DeleteItemCanExecute);
			OpenSettingsCmd = new NcCommand(OpenSettings, OpenSettingsCanExecute);
		}

		/// <summary>
		/// Opens the settings on the general tab, sharing this instance's static data. Because the
		/// method is async void, exceptions are caught here and shown.
		/// </summary>
		private async void OpenSettings(object pParameter)
		{
			try
			{
				var tmpVM = new NcEinstellungenVM(NeEinstellungenTabs.Allgemein, StatischeDaten);
				await NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpVM);
			}
			catch (Exception ex)
			{
				NcEnvironment.MessageBox($"{ex.Message}{Environment.NewLine}{Environment.NewLine}{Environment.NewLine}{ex.StackTrace}", NeMessageBoxType.OkTicket);
			}
		}

		private bool OpenSettingsCanExecute(object pParameter)
		{
			return true;
		}

		#endregion

		#region Mehtoden

		/// <summary>
		/// Returns at once when nothing changed. Otherwise the user chooses whether to save. Either
		/// way the state becomes unchanged, so answering No drops the pending-change flag without
		/// saving.
		/// </summary>
		internal void SaveUnsavedData()
		{
			if (ViewState.State == NeViewState.Unchanged)
				return;

			var tmpReturnValue = NcEnvironment.MessageBox($"Sie haben Daten geändert, wollen Sie diese Daten speichern?", NeMessageBoxType.YesNo);

			if (tmpReturnValue == NeMessageBoxReturnValue.Yes)
			{
				ArtikelSpeichern();
			}
			ViewState.ChangeViewState(NeViewState.Unchanged);
		}

		/// <summary>
		/// Opens the master in a new instance with only the base data loaded. Wait blocks the
		/// calling thread until the view call completes.
		/// </summary>
		internal void OpenMasterItem()
		{
			if (string.IsNullOrEmpty(MasterItemCode))
				return;
			var tmpArtikelPflege = new NcArtikelpflegeVM(MasterItemCode);
			tmpArtikelPflege.ArtikeldatenLaden(false);

			NcEnvironment.ViewService.ViewErstellenUndAnzeigenAsync(tmpArtikelPflege).Wait();
		}

		#endregion

		#region Commands

		private bool CopyItemCanExecute(object pParameter)
		{
			if (string.IsNullOrEmpty(ItemCode))
			{
				return false;
			}

			return true;
		}

		private bool DeleteItemCanExecute(object pParameter)
		{
			if (string.IsNullOrEmpty(ItemCode))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Ignores a null command parameter. Otherwise it creates the first copy-wizard step for
		/// this item code, binds its controls, and then shows it.
		/// </summary>
		private async void ArtikelKopieren(object pParameter)
		{
			if (pParameter == null)
			{
				return;
			}

			NcArtikelKopierenStoreVM tmpCopyStore = new NcArtikelKopierenStoreVM(ItemCode);
			NcArtikelKopierenSchritt1 tmpView = new NcArtikelKopierenSchritt1(tmpCopyStore);
			await tmpView.BindControlsAsync();
			tmpView.Show();
		}

		/// <summary>
		/// The confirmation adds a warning about deleting variants when the item is a master. On
		/// Yes, the current variant list is passed to the delete view model, and the view closes
		/// only when StartDelete returns true.
		/// </summary>
		private void ArtikelLoeschen(object pParameter)
		{
			if (pParameter == null)
			{
				return;
			}

			string tmpMeldung = $"Soll der Artikel {mItemCode} unwiderruflich aus der ComSuite gelöscht werden?";
			if (!ArtikelIstVariante) tmpMeldung += $"{Environment.NewLine} Achtung: Alle zugehörigen Varianten werden ebenfalls gelöscht!";

			var tmpMsgBox = NcEnvironment.MessageBox(tmpMeldung, NeMessageBoxType.YesNo);
			if (tmpMsgBox == NeMessageBoxReturnValue.Yes)
			{
				NcArtikelLoeschenVM tmpLoeschenVM = new NcArtikelLoeschenVM(mItemCode);
				if(tmpLoeschenVM.StartDelete(VariantenArtikelpflegeVM.Varianten))
					CloseView();
			}
		}

		#endregion
	}
}
