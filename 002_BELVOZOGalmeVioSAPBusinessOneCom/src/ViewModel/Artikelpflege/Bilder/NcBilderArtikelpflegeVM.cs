/*
 * Backs the image tab of item maintenance: it loads the image records of an item platform and
 * language into a sorted observable list, lets the user add, remove and reorder them, and writes
 * them back to the database. File paths are resolved under the company bitmap folder by
 * ExistImage, and WebP files are converted to JPG copies in a temp folder before the preview and
 * main picture events receive them. Every access to the company object is paired with
 * CompanyFreigebeDatumSetzen in a finally block. All list changes go through BilderSortieren,
 * which reorders, republishes the list and refreshes the dependent commands.
 */
namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Bilder
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Windows.Forms;
	using System.Windows.Input;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
	using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
	using global::GalmeVio.SAP.BusinessOne.Framework.General.Helper;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
	using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;

	/// <summary>
	/// Viewmodel Baukasten.
	/// </summary>
	public class NcBilderArtikelpflegeVM : NcBaseVM
	{
		#region Event

		/// <summary>
		/// Main Picture Image Changed EventHandler delegate.
		/// </summary>
		public delegate void NdMainPictureChanged(object sender, EventArgs e);

		/// <summary>
		/// Main Picture Image Changed EventHandler.
		/// </summary>
		public event NdMainPictureChanged MainPictureChanged;

		/// <summary>
		/// Preview Picture Image Changed EventHandler delegate.
		/// </summary>
		public delegate void NdPreviewPictureChanged(object sender, EventArgs e);

		/// <summary>
		/// Preview Picture Image Changed EventHandler.
		/// </summary>
		public event NdPreviewPictureChanged PreviewPictureChanged;

		#endregion

		#region Variablen

		/// <summary>
		/// Cast to SAPbouiCOM.BoMessageTime when the duplicate-image message is sent to the status
		/// bar in BildHinzufuegen.
		/// </summary>
		private const int StatusBarMessageDauer = 20;

		/// <summary>
		/// Parent view model that supplies the platform records, item code, language, customer
		/// groups and variant state that every rule here reads.
		/// </summary>
		private NcArtikelpflegeVM mArtikelpflegeVM;

		/// <summary>
		/// Stays null until the first successful load; after that BilderSortieren replaces its
		/// contents in place, so bindings keep the same instance.
		/// </summary>
		private NcObservableCollection<NcBildVM> mArtikelBilder;

		/// <summary>
		/// Images removed since the last load or save; ArtikelBilderSpeichern deletes each from the
		/// database, and ArtikelBilderLaden clears the list, so a reload drops pending deletions.
		/// </summary>
		private List<NcBildVM> mGeloeschteArtikelbilder;

		private NcBildVM mSelectedBild;

		/// <summary>
		/// Holds the resolved full path, not just the file name, and may be replaced by the path of
		/// a converted JPG copy.
		/// </summary>
		private string mBildName;

		private BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Diagnose.NcStopwatchService mStopwatchService;

		private bool mIstBereitsUeberprueft;
		#endregion

		#region Properties

		/// <summary>
		/// Ruft die ViewState ab.
		/// </summary>
		public NcArtikelpflegeVM ArtikelpflegeVM => mArtikelpflegeVM;

		/// <summary>
		/// Ruft die Artikelbilder ab bzw legt diese fest.
		/// </summary>
		public NcObservableCollection<NcBildVM> ArtikelBilder

		{
			get
			{
				// Lazy load on first access; if the load guard fails the field stays null, this
				// getter returns null, and the next access tries again.
				if (mArtikelBilder == null)
				{
					ArtikelBilderLaden();
				}

				return mArtikelBilder;
			}

			set
			{
				SetField(ref mArtikelBilder, value);
			}
		}

		/// <summary>
		/// Ruft die ausgewählt Bild ab bzw legt diese fest.
		/// </summary>
		public NcBildVM SelectedBild
		{
			get
			{
				return mSelectedBild;
			}

			set
			{
				// Selection comes first because the command checks refreshed below read
				// SelectedBild.
				SetField(ref mSelectedBild, value, false);

				if (value == null)
				{
					// An empty value makes the BildPfad setter store it directly without touching
					// the company object.
					BildPfad = "";
				}
				else
				{
					// The stored Bild value is relative, such as the item code folder plus file
					// name, and the BildPfad setter turns it into a full path.
					BildPfad = value.Bild;
				}
				(RemoveImageCommand as NcCommand).OnCanExecuteChanged();
				(DecreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();
				(IncreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();
			}
		}

		/// <summary>
		/// Ruft den Bild Pfad ab bzw legt diesen fest.
		/// </summary>
		public string BildPfad
		{
			get
			{
				// Reading this getter has a side effect: when a path is set and a preview handler
				// is attached, the handler receives the path as sender.
				if (mBildName != null && PreviewPictureChanged != null)
				{
					try
					{
						var lBitmapCompany = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyErstellen();
						var lImagePath = mBildName;
						// Overwriting mBildName with the JPG path means later reads no longer
						// contain ".webp" and skip conversion; if conversion fails the original
						// path comes back and the next read tries again.
						if (mBildName.Contains(".webp"))
						{
							lImagePath = ConvertWebPToJPGFormat(mBildName);
							mBildName = lImagePath;
						}
						
						PreviewPictureChanged(lImagePath, null);
					}
					finally
					{
						BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
					}					
				}

				return mBildName;
			}

			set
			{

				// Null or empty clears the path without any file lookup.
				if (string.IsNullOrEmpty(value))
				{
					SetField(ref mBildName, value, false);
					return;
				}

				try
				{
					var lBitmapCompany = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyErstellen();
					var lBildPfad = "";
					// When no probe finds the file, the path under the bitmap folder is still
					// stored, so the value can point at a missing file.
					var lImageAlreadyExist = ExistImage(lBitmapCompany.BitMapPath, value, mArtikelpflegeVM.ItemCode, out lBildPfad);
					if (!lImageAlreadyExist)
					{
						lBildPfad = Path.Combine(lBitmapCompany.BitMapPath, value);
					}

					SetField(ref mBildName, lBildPfad, false);
				}
				finally
				{
					BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
				}
			}
		}

		/// <summary>
		/// Ruft die Bild Pfad des Haupt Bildes ab bzw legt diesen fest.
		/// </summary>
		public string HauptBildPfad
		{
			get
			{
				// The main picture is whatever image BilderSortieren placed first; reading
				// ArtikelBilder here may trigger the lazy load.
				if (ArtikelBilder != null && ArtikelBilder.Count > 0)
				{
					try
					{
						var lBitmapCompany = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyErstellen();

						var lImageName = ArtikelBilder[0].Bild;
						if (MainPictureChanged != null)
						{
							// Conversion only happens when a main picture handler is attached;
							// without one the WebP name goes to ExistImage unchanged.
							if (lImageName.Contains(".webp"))
							{
								var lFirstImageName = ArtikelBilder[0].Bild;
								var lTempPath = System.IO.Path.Combine(lBitmapCompany.BitMapPath, lFirstImageName);
								// The result is an absolute temp path, and Path.Combine returns a
								// rooted second argument as is, so the handler gets the temp file
								// and ExistImage finds it on its first probe.
								lImageName = ConvertWebPToJPGFormat(lTempPath);
							}

							MainPictureChanged(Path.Combine(lBitmapCompany.BitMapPath, lImageName), null);
						}

						var lBildPfad = "";
						// Same resolution as the BildPfad setter: the found path if one exists,
						// otherwise the name combined with the bitmap folder.
						var lImageAlreadyExist = ExistImage(lBitmapCompany.BitMapPath, lImageName, mArtikelpflegeVM.ItemCode, out lBildPfad);
						if (!lImageAlreadyExist)
						{
							return Path.Combine(lBitmapCompany.BitMapPath, lImageName);
						}

						return lBildPfad;
					}
					finally
					{
						BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
					}
				}

				// No images or no loaded collection gives an empty path and no event.
				return string.Empty;
			}
		}


		/// <summary>
		/// Ruft die Quelle der Bildern ab bzw legt diesen fest.
		/// </summary>
		public NeDataSource BilderSource
		{
			get
			{
				// The source is stored as a database string on the item platform record and
				// converted on every read.
				return mArtikelpflegeVM.ItemPlatform.UImagesSource.DBStringToDataSource();
			}

			set
			{
				// Passing false reloads the images without rebuilding the options, because
				// SetDataSourcesForFields assigns BilderSource itself and would otherwise run
				// again from this setter.
				this.SetProperty(mArtikelpflegeVM.ItemPlatform, x => x.UImagesSource, NcDBCastHelper.DataSourceToDBString(value));
				ArtikeldatenLaden(false);
			}
		}

		/// <summary>
		/// Ruft die verfüghbare Bilder-Quellen ab.
		/// </summary>
		public NcObservableCollection<NeDataSource> ImageDataSources => mImageDataSources;

		/// <summary>
		/// Filled by SetDataSourcesForFields through ReplaceRange, so bound controls keep the same
		/// instance.
		/// </summary>
		private NcObservableCollection<NeDataSource> mImageDataSources = new NcObservableCollection<NeDataSource>();


		/// <summary>
		/// Ruft die ab ob die Bilder bzw die Quelle der Bilder des Artikels verändert werden kann bzw legt diese fest.
		/// </summary>
		public bool ImagesCanChange
		{
			get
			{
				return mImagesCanChange;
			}

			set
			{
				SetField(ref mImagesCanChange, value);
			}
		}
		private bool mImagesCanChange = true;

		/// <summary>
		/// Ruft den Command zum Hinzufügen eines Bildes ab.
		/// </summary>
		public ICommand AddImageCommand { get; protected set; }

		/// <summary>
		/// Ruft den Command zum Entfernen eines Bildes ab.
		/// </summary>
		public ICommand RemoveImageCommand { get; protected set; }

		/// <summary>
		/// Ruft den Command zum Verringern der Bildreihenfolge ab.
		/// </summary>
		public ICommand DecreaseImageOrderCommand { get; protected set; }

		/// <summary>
		/// Ruft den Command zum Erhöhen der Bildreihenfolge ab.
		/// </summary>
		public ICommand IncreaseImageOrderCommand { get; protected set; }

		#endregion

		#region Konstruktor

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="NcBilderArtikelpflegeVM"/> Klasse.
		/// </summary>
		/// <param name="pArtikelpflegeVM">The artikelpflege view model.</param>
		public NcBilderArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM)
				: base(pArtikelpflegeVM.ViewState)
		{
			// The commands must exist before anything calls OnCanExecuteChanged on them, which the
			// SelectedBild setter and BilderSortieren both do.
			mArtikelpflegeVM = pArtikelpflegeVM;
			mGeloeschteArtikelbilder = new List<NcBildVM>();

			CommandsHinzufuegen();
			// Changes to the base data view model's image source trigger a full reload here.
			mArtikelpflegeVM.BasisdatenArtikelpflegeVM.PropertyChanged += BasisdatenArtikelpflegeVM_PropertyChanged;
			// The temp path must be set before TempVerzeichnisLoeschen runs, which removes
			// converted JPG files left in that folder.
			mTempDirPath = Path.Combine(BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.TempVerzeichnis, "Comsuite-temp");
			TempVerzeichnisLoeschen();
			mStopwatchService = new Framework.Diagnose.NcStopwatchService();
		}


		#endregion

		#region Methoden

		/// <summary>
		/// Basisdaten eines Artikel änderungen verwalten
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
		private void BasisdatenArtikelpflegeVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only the BilderSource property counts; other base data changes are ignored.
			if (e != null && e.PropertyName == nameof(ArtikelpflegeVM.BasisdatenArtikelpflegeVM.BilderSource))
			{
				ArtikeldatenLaden();
			}
		}
		/// <summary>
		/// Artikeldaten laden
		/// </summary>
		internal void ArtikeldatenLaden(bool pLoadDataSourceOptions = true)
		{
			// Reloads the list, optionally rebuilds the source options and access rules, then
			// refreshes all four commands since each depends on list or source.
			ArtikelBilderLaden();

			if (pLoadDataSourceOptions)
			{
				SetDataSourcesForFields();
			}
			

			(AddImageCommand as NcCommand).OnCanExecuteChanged();
			(RemoveImageCommand as NcCommand).OnCanExecuteChanged();
			(DecreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();
			(IncreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();
		}

		/// <summary>
		/// Artikelbilder laden
		/// </summary>
		private void ArtikelBilderLaden()
		{
			// Pending deletions are dropped even when the guard below returns early.
			mGeloeschteArtikelbilder.Clear();

			// Without platform, language or at least one customer group the load stops and the
			// current collection, possibly null, is kept.
			if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen.Count <= 0)
			{
				return;
			}

			var lItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code;
			// A variant whose master platform takes images from the master item gets its platform
			// code from GetPropertyValue with MasterItem passed as a fixed source and the master
			// platform and own source passed as null.
			if (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null && mArtikelpflegeVM.MasterItemPlatform.UImagesSource.DBStringToDataSource() == NeDataSource.MasterItem)
			{
				lItemPlatformCode = mArtikelpflegeVM.ItemPlatform.GetPropertyValue(mArtikelpflegeVM.ItemStandardPlatform, null, mArtikelpflegeVM.MasterItemStandardPlatform, NeDataSource.MasterItem, mArtikelpflegeVM.ItemStandardPlatform.DBStringToDataSource(_ => _.UImagesSource), null, _ => _.Code);
			}
			else
			{
				// Otherwise GetPropertyValue receives all platform records and their image sources
				// to decide whose code is used.
				lItemPlatformCode = mArtikelpflegeVM.ItemPlatform.GetPropertyValue(mArtikelpflegeVM.ItemStandardPlatform, mArtikelpflegeVM.MasterItemPlatform, mArtikelpflegeVM.MasterItemStandardPlatform, mArtikelpflegeVM.ItemPlatform.UImagesSource.DBStringToDataSource(), mArtikelpflegeVM.ItemStandardPlatform.DBStringToDataSource(_ => _.UImagesSource), mArtikelpflegeVM.MasterItemPlatform.DBStringToDataSource(_ => _.UImagesSource), _ => _.Code);
			}

			var lItemImageInterface = new NcDbNCITEMIMAGE(new Framework.Interface.NcBusinessOneInterfaceItemModel());
			// Images are fetched for the resolved platform code and the current language's
			// SysLangCode.
			var lItemImages = lItemImageInterface.BilderAbrufen(lItemPlatformCode, mArtikelpflegeVM.StatischeDaten.Sprache.SysLangCode);

			var lArtikelBilder = new List<NcBildVM>();
			foreach (NcDoNCITEMIMAGE lItemImage in lItemImages)
			{
				lArtikelBilder.Add(new NcBildVM(lItemImage, this));
			}

			// Sorting also publishes the list and raises the main picture notification.
			BilderSortieren(lArtikelBilder);
		}



		/// <summary>
		/// Methode um zu prüfen, ob es ein passendes Bild existiert
		/// </summary>
		/// <param name="pBitmapPath"></param>
		/// <param name="pName"></param>
		/// <param name="pItemCode"></param>
		/// <param name="pBildPfad"></param>
		/// <returns></returns>
		private bool ExistImage(string pBitmapPath, string pName, string pItemCode, out string pBildPfad)
		{
			// Probes in order: the name as given, then under the bitmap folder, then under the
			// item code subfolder. Example: folder B, item A100, name front.jpg checks front.jpg,
			// B\front.jpg, B\A100\front.jpg; name A100\front.jpg only checks B\A100\front.jpg. The
			// out value holds the last probed path even on false.
			var lResult = false;

			pBildPfad = pName;
			if (File.Exists(pBildPfad))
				return true;

			// This is a substring test, so the item code anywhere in the name skips the subfolder
			// probe.
			if (!pBildPfad.Contains(pItemCode))
			{
				pBildPfad = Path.Combine(pBitmapPath, pName);
				if (File.Exists(pBildPfad))
				{
					lResult = true;
				}
				else
				{
					pBildPfad = Path.Combine(pBitmapPath, Path.Combine(pItemCode, pName));
					lResult = File.Exists(pBildPfad);
				}
			}
			else
			{
				pBildPfad = Path.Combine(pBitmapPath, pName);
				lResult = File.Exists(pBildPfad);
			}


			return lResult;
		}

		/// <summary>
		/// lokale Artikelbilder in SAP speichern
		/// </summary>
		internal void ArtikelBilderSpeichern()
		{
			// Only images owned by this platform are written; with any other source nothing is
			// saved and pending deletions stay queued.
			if (BilderSource != NeDataSource.Keine)
			{
				return;
			}

			var lItemImageInterface = new NcDbNCITEMIMAGE(new Framework.Interface.NcBusinessOneInterfaceItemModel());

			var lItemImages = new List<NcDoNCITEMIMAGE>();
			foreach (NcBildVM lArtikelBild in ArtikelBilder)
			{
				lItemImages.Add(lArtikelBild.BildDo);
			}

			// All current images are saved in one batch before the removed ones are deleted one by
			// one.
			lItemImageInterface.SaveBatch(lItemImages);

			foreach (NcBildVM lArtikelBild in mGeloeschteArtikelbilder)
			{
				lItemImageInterface.DeleteSingle(lArtikelBild.BildDo);
			}

			mGeloeschteArtikelbilder.Clear();
		}

		/// <summary>
		/// Datenquelle für das Feld BilderSource wird geladen
		/// </summary>
		private void SetDataSourcesForFields()
		{
			// Builds the allowed image sources. Example: a non-variant on a non-standard platform
			// gets MasterItem and Keine; on the standard platform only Keine; a variant whose
			// master platform uses MasterItem, on a non-standard platform with a master item, gets
			// only MasterItem.
			var lDataSourcesBilder = new List<NeDataSource>();

			if (mArtikelpflegeVM.StandardPlattformAusgewaehlt == false)
			{
				if (!mArtikelpflegeVM.ArtikelIstVariante || (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null && mArtikelpflegeVM.MasterItemPlatform.UImagesSource.DBStringToDataSource() == NeDataSource.MasterItem))
				{
					lDataSourcesBilder.Add(NeDataSource.MasterItem);
				}
			}

			if (!mArtikelpflegeVM.ArtikelIstVariante || mArtikelpflegeVM.MasterItem == null || (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null && mArtikelpflegeVM.MasterItemPlatform.UImagesSource.DBStringToDataSource() != NeDataSource.MasterItem))
			{
				lDataSourcesBilder.Add(NeDataSource.Keine);
			}

			ImageDataSources.ReplaceRange(lDataSourcesBilder);

			var lMasterItemPlatformNotUsingMasterItemData = mArtikelpflegeVM.MasterItemPlatform != null && mArtikelpflegeVM.MasterItemPlatform.UImagesSource.DBStringToDataSource() != NeDataSource.MasterItem;

			// Editing is allowed for a non-variant in the standard language or with own images; a
			// variant additionally needs a master platform that does not itself take images from
			// the master item.
			if ((!mArtikelpflegeVM.ArtikelIstVariante
					 && (mArtikelpflegeVM.StandardSpracheAusgewaehlt || BilderSource == NeDataSource.Keine)) ||
					(mArtikelpflegeVM.ArtikelIstVariante
					 && (mArtikelpflegeVM.StandardSpracheAusgewaehlt || BilderSource == NeDataSource.Keine)
					 && mArtikelpflegeVM.MasterItemPlatform != null
					 && lMasterItemPlatformNotUsingMasterItemData))
			{
				ImagesCanChange = true;

			}
			else
			{
				ImagesCanChange = false;
			}

			// A variant whose master platform takes images from the master item is forced to
			// MasterItem; the setter writes this to the platform record and reloads the images.
			if (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null && !lMasterItemPlatformNotUsingMasterItemData)
			{
				BilderSource = NeDataSource.MasterItem;
			}

			// Raised so the view re-reads the source after its options list has changed.
			OnPropertyChanged(nameof(BilderSource));
		}

		/// <summary>
		/// Container von Commands hinzufügen
		/// </summary>
		private void CommandsHinzufuegen()
		{
			// A null command parameter does nothing, so the view must pass some value to start
			// adding.
			AddImageCommand = new NcCommand(
							pParameter =>
							{
								if (pParameter == null)
								{
									return;
								}

								BildHinzufuegen();
							},
							ImageAddCanExecute);

			RemoveImageCommand = new NcCommand(
							BildEntfernen,
							ImageRemoveCanExecute);

			DecreaseImageOrderCommand = new NcCommand(
							BildreihenfolgeVerringern,
							DecreaseImageOrderCommandCanExecute);

			IncreaseImageOrderCommand = new NcCommand(
							BildreihenfolgeErhoehen,
							IncreaseImageOrderCommandCanExecute);
		}



		/// <summary>
		/// Set in the constructor; both the WebP conversion and TempVerzeichnisLoeschen use this
		/// folder.
		/// </summary>
		private string mTempDirPath = "";
		/// <summary>
		/// Kann Artikelbild hinzugefügt bzw überschrieben werden
		/// </summary>
		/// <param name="pParameter"></param>
		/// <returns></returns>
		private bool ImageAddCanExecute(object pParameter)
		{
			// Images shown from the master item cannot be added to here.
			if (BilderSource == NeDataSource.MasterItem)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Kann Bild entfernt bzw überschrieben werden
		/// </summary>
		/// <param name="pParameter"></param>
		/// <returns></returns>
		private bool ImageRemoveCanExecute(object pParameter)
		{
			// Removal needs a selection and a source other than MasterItem; an image that is not
			// language specific can only be removed while the standard language is selected.
			if (SelectedBild == null ||
					((!SelectedBild.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)) ||
					BilderSource == NeDataSource.MasterItem)
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Kann Bildrehenfolge verringert bzw überschrieben werden
		/// </summary>
		/// <param name="pParameter"></param>
		/// <returns></returns>
		private bool DecreaseImageOrderCommandCanExecute(object pParameter)
		{
			// The selection must be in the list and not first, so the neighbour at index minus one
			// below always exists.
			if (SelectedBild == null ||

					!ArtikelBilder.Contains(SelectedBild) ||
					SelectedBild == ArtikelBilder.First() ||

					((!SelectedBild.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)) ||
					BilderSource == NeDataSource.MasterItem)
			{
				return false;
			}

			var lIndexSelectedBild = ArtikelBilder.IndexOf(SelectedBild);
			// The neighbour being swapped with must pass the same language rule as the selection.
			if ((!ArtikelBilder[lIndexSelectedBild - 1].Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Kann Bildrehenfolge erweitert bzw überschrieben werden
		/// </summary>
		/// <param name="pParameter"></param>
		/// <returns></returns>
		private bool IncreaseImageOrderCommandCanExecute(object pParameter)
		{
			// Mirror of the decrease check: not last, so index plus one is valid.
			if (SelectedBild == null ||

					!ArtikelBilder.Contains(SelectedBild) ||
					SelectedBild == ArtikelBilder.Last() ||

					((!SelectedBild.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)) ||
					BilderSource == NeDataSource.MasterItem)
			{
				return false;
			}

			var lIndexSelectedBild = ArtikelBilder.IndexOf(SelectedBild);
			if ((!ArtikelBilder[lIndexSelectedBild + 1].Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt))
			{
				return false;
			}

			return true;
		}
		/// <summary>
		/// Bildreihenfolge erhöhen
		/// </summary>
		/// <param name="pParameter">The p parameter.</param>
		public void BildreihenfolgeErhoehen(object pParameter)
		{
			// The checks are repeated because this method is public and can be called without the
			// command.
			if (SelectedBild == null ||
					!ArtikelBilder.Contains(SelectedBild) ||
					SelectedBild == ArtikelBilder.Last() ||
					((!SelectedBild.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)) ||
					BilderSource == NeDataSource.MasterItem)
			{
				return;
			}

			var lIndexSelectedBild = ArtikelBilder.IndexOf(SelectedBild);

			if (lIndexSelectedBild < 0)
			{
				return;
			}

			var lBildNext = ArtikelBilder[lIndexSelectedBild + 1];
			if ((!lBildNext.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt))
			{
				return;
			}

			// The selection takes its own order plus one and the next image takes the old order.
			// Example: selection 3, next 5 gives next 3 and selection 4.
			lBildNext.Reihenfolge = SelectedBild.Reihenfolge;
			SelectedBild.Reihenfolge = lBildNext.Reihenfolge + 1;

			// A copy is passed because BilderSortieren replaces the contents of the live
			// collection.
			BilderSortieren(ArtikelBilder.ToList());

			// Marks the form as edited so the change can be saved.
			ViewState.ChangeViewState(NeViewState.Edit);
		}

		/// <summary>
		/// Bildreihenfolge verringern
		/// </summary>
		/// <param name="pParameter">The p parameter.</param>
		public void BildreihenfolgeVerringern(object pParameter)
		{
			// Same checks as the increase case, except the source is not checked here.
			if (SelectedBild == null ||
					!ArtikelBilder.Contains(SelectedBild) ||
					SelectedBild == ArtikelBilder.First() ||
					((!SelectedBild.Sprachenbezogen) && (!mArtikelpflegeVM.StandardSpracheAusgewaehlt)))
			{
				return;
			}

			var lIndexSelectedBild = ArtikelBilder.IndexOf(SelectedBild);

			if (lIndexSelectedBild < 0)
			{
				return;
			}

			var lBildPrevious = ArtikelBilder[lIndexSelectedBild - 1];
			// Example: selection 5, previous 2 gives previous 5 and selection 4; selection 3,
			// previous 2 gives previous 3 and selection 2.
			lBildPrevious.Reihenfolge = SelectedBild.Reihenfolge;
			SelectedBild.Reihenfolge = lBildPrevious.Reihenfolge - 1;

			BilderSortieren(ArtikelBilder.ToList());

			ViewState.ChangeViewState(NeViewState.Edit);
		}

		/// <summary>
		/// Bild hinzufügs
		/// </summary>
		private void BildHinzufuegen()
		{
			// Same guard as loading: without platform, language and customer groups nothing can be
			// added.
			if (mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen == null || mArtikelpflegeVM.StatischeDaten.Kundengruppen.Count <= 0)
			{
				return;
			}

			var lPath = new List<string>();
			try
			{
				// In the browser client one file comes from a helper and is accepted only with a
				// jpeg, png, jpg or gif extension in any case; any exception falls back to the
				// desktop file dialog, which also offers webp.
				if (BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.NcEnvironment.IsBrowser())
				{
					var lFile = NcBrowserAccessHelper.GetFileFromBrowser();
					if (!File.Exists(lFile)) return;
					var lFileExt = Path.GetExtension(lFile);
					if (!lFileExt.ToLower().Equals(".jpeg") && !lFileExt.ToLower().Equals(".png") && !lFileExt.ToLower().Equals(".jpg") && !lFileExt.ToLower().Equals(".gif"))
					{
						BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.MessageBox($"Die Datei hat das falsche Format.", NeMessageBoxType.OkTicket);
						return;
					}

					lPath.Add(lFile);
				}
				else
				{
					lPath.AddRange(NcFileHelper.GetFilesFromDialog("Image Files |*.jpeg;*.png;*.jpg;*.gif;*.webp"));
				}
			}
			catch
			{
				lPath.AddRange(NcFileHelper.GetFilesFromDialog("Image Files |*.jpeg;*.png;*.jpg;*.gif;*.webp"));
			}


			// A cancelled dialog or a rejected file ends here without changes.
			if (lPath == null || lPath.Count <= 0)
			{
				return;
			}

			var lPathGefunden = new List<string>();
			try
			{
				// The company object provides the bitmap folder and is released in the finally
				// block.
				var lBitmapCompany = BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyErstellen();
				foreach (var lImagePath in lPath)
				{
					string lTmpFileName;

					if (!File.Exists(lImagePath))
					{
						continue;
					}
					lTmpFileName = Path.GetFileName(lImagePath);
					// Images are stored relative to the bitmap folder in an item code subfolder,
					// for example A100\front.jpg, and this relative name is the duplicate key.
					lTmpFileName = Path.Combine(mArtikelpflegeVM.ItemCode, lTmpFileName);
					if (ArtikelBilder.FirstOrDefault(t => t.Bild == lTmpFileName) != null)
					{
						// A duplicate is skipped with a status bar message and the remaining files
						// are still processed.
						BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.SboApp.SetStatusBarMessage($"[-9000] Bild bereits vorhanden.", (SAPbouiCOM.BoMessageTime)StatusBarMessageDauer, true);
						continue;
					}
					var lBitmapPath = Path.Combine(lBitmapCompany.BitMapPath, mArtikelpflegeVM.ItemCode);

					if (!Directory.Exists(lBitmapPath))
					{
						// The item's subfolder is created on first use.
						Directory.CreateDirectory(lBitmapPath);
					}

					var lDestinationPath = Path.Combine(lBitmapCompany.BitMapPath, lTmpFileName);
					// An existing file of the same name in the item folder is overwritten.
					File.Copy(lImagePath, lDestinationPath, true);

					var lArtikelBildDo = new NcDoNCITEMIMAGE();
					// New records use the item's own platform code and the current language, not
					// the code resolved when loading.
					lArtikelBildDo.UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code;
					lArtikelBildDo.USysLangCode = Convert.ToInt32(mArtikelpflegeVM.StatischeDaten.Sprache.SysLangCode);
					lArtikelBildDo.UFileName = lTmpFileName;

					// Example: general images with orders 1, 2 and 4 give the new image 5; with
					// none it gets 1.
					var lUebersichtBilder = ArtikelBilder.Where(b => b.Sprachenbezogen == false).ToList();
					if (lUebersichtBilder.Count > 0)
					{
						lArtikelBildDo.UOrder = lUebersichtBilder.Max(b => b.Reihenfolge) + 1;
					}
					else
					{
						lArtikelBildDo.UOrder = 1;
					}

					var lArtikelBildVM = new NcBildVM(lArtikelBildDo, this);
					lArtikelBildVM.Sprachenbezogen = false;

					// Sorting after each file lets the next duplicate check and order maximum see
					// the image just added.
					var lArtikelBilder = ArtikelBilder.ToList();
					lArtikelBilder.Add(lArtikelBildVM);
					BilderSortieren(lArtikelBilder);
					lPathGefunden.Add(lImagePath);
				}
			}
			catch (Exception e)
			{
				// An exception stops the loop; images added before it stay in the list and files
				// already copied stay on disk.
				BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.MessageBox($"Fehler beim Hinzufügen des Bildes: {e.Message}", NeMessageBoxType.OkTicket);
			}

			finally
			{
				BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.NcEnvironment.CompanyFreigebeDatumSetzen();
			}

			// The form only switches to edit when at least one image was added.
			if (lPathGefunden.Count >= 1)
			{
				ViewState.ChangeViewState(NeViewState.Edit);
			}
			
		}

		/// <summary>
		/// Bild Entfernen
		/// </summary>
		/// <param name="pParameter">The p parameter.</param>
		private void BildEntfernen(object pParameter)
		{
			if (SelectedBild == null)
			{
				return;
			}

			// The record is only queued here; the database delete happens in
			// ArtikelBilderSpeichern, and the file on disk is not touched.
			mGeloeschteArtikelbilder.Add(SelectedBild);

			var lArtikelBilder = ArtikelBilder.ToList();
			lArtikelBilder.Remove(SelectedBild);
			BilderSortieren(lArtikelBilder);

			// Clearing the selection empties BildPfad and refreshes the remove and order commands.
			SelectedBild = null;

			ViewState.ChangeViewState(NeViewState.Edit);
		}

		/// <summary>
		/// Bilden Sortieren
		/// </summary>
		/// <param name="pArtikelBilder">The p item images.</param>
		private void BilderSortieren(List<NcBildVM> pArtikelBilder)
		{
			// Updating is set for the duration of the rebuild and reset at the end.
			Updating = true;

			// In the standard language images sort by order alone; in other languages images that
			// are language specific come first, because false sorts before true, then the general
			// ones, each by order.
			if (mArtikelpflegeVM.StandardSpracheAusgewaehlt)
			{
				pArtikelBilder = pArtikelBilder.OrderBy(t => t.Reihenfolge).ToList();
			}
			else
			{
				pArtikelBilder = pArtikelBilder.OrderBy(b => b.Sprachenbezogen == false).ThenBy(t => t.Reihenfolge).ToList();
			}

			// ReplaceRange keeps the bound instance; only the very first load creates it and
			// raises ArtikelBilder.
			if (mArtikelBilder != null)
			{
				mArtikelBilder.ReplaceRange(pArtikelBilder);
			}
			else
			{
				mArtikelBilder = new NcObservableCollection<NcBildVM>(pArtikelBilder);
				OnPropertyChanged(nameof(ArtikelBilder));
			}

			(DecreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();
			(IncreaseImageOrderCommand as NcCommand).OnCanExecuteChanged();

			// Reading HauptBildPfad after this notification is what raises MainPictureChanged for
			// the new first image.
			OnPropertyChanged(nameof(HauptBildPfad));
			Updating = false;
		}

		/// <summary>
		/// Convert a webp file to JPG version
		/// </summary>
		/// <param name="pSourcePath"></param>
		/// <returns></returns>
		string ConvertWebPToJPGFormat(string pSourcePath)
		{
			try
			{
				if (!Directory.Exists(mTempDirPath))
				{
					Directory.CreateDirectory(mTempDirPath);
				}

				// ".webp" is replaced by a yyyy.MM.dd-HH.mm.ss timestamp plus ".jpg", and only the
				// file name is kept inside the temp folder, so front.webp becomes front followed
				// by the timestamp and .jpg.
				var lDestPath = pSourcePath.Replace(".webp", DateTime.Now.ToString("yyyy.MM.dd-HH.mm.ss") + ".jpg");
				var lDestName = Path.GetFileName(lDestPath);
				lDestPath = Path.Combine(mTempDirPath, lDestName);
				var lResult = pSourcePath;
				// A file with the same name already exists when the same image is converted again
				// within one second, and that copy is reused.
				if (!File.Exists(lDestPath))
				{
					lResult = NcWebPImageConverter.ConvertFromWebpToAnotherFormat(pSourcePath, lDestPath, ImageFormat.Jpeg);
					return lResult;
				}

				return lDestPath;
			}
			catch (System.Exception)
			{
				// On any failure the original WebP path is returned, so callers show the source
				// file.
				return pSourcePath;
			}
		}
		/// <summary>
		/// TempVeverzeichnis löschen
		/// </summary>
		internal void TempVerzeichnisLoeschen()
		{
			// Files are deleted one by one with failures ignored, then the folder is removed
			// recursively; any error here is swallowed so construction never fails on it.
			try
			{
				if (Directory.Exists(mTempDirPath))
				{
					var lFiles = Directory.GetFiles(mTempDirPath);
					foreach (var lFile in lFiles)
					{
						try
						{
							File.Delete(lFile);
						}
						catch
						{

						}
					}
					Directory.Delete(mTempDirPath, true);
				}

			}
			catch (System.Exception)
			{
			}
		}
		#endregion
	}
}
