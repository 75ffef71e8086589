/*
 * Provides the category tab of item maintenance: a browsable list of available categories and the
 * list of categories assigned to the item's platform record. Assignments are loaded from the
 * database into NcArtikelKategorieVM wrappers, edited in memory through the add and remove
 * commands, and written back by ArtikelKategorieSpeichern. Removals are held in a pending list
 * until that save and dropped on every reload. Reloads follow changes of the base data's
 * KategorienSource and the takeover option event. In takeover mode the assignments belong to a
 * separate item platform record, which is created and saved on first access if it does not exist.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using System;
using System.Linq;
using System.Collections.Generic;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Kategorien
{
	#region NcKategorienArtikelpflegeVM

	public class NcKategorienArtikelpflegeVM : NcBaseVM
	{
		#region Felder

		/// <summary>
		/// Owner view model supplying item code, platforms, static data and view state; the
		/// constructor dereferences it, so it must not be null.
		/// </summary>
		private NcArtikelpflegeVM mArtikelpflegeVM;
		private bool mCategoriesCanChange = true;
		private NcObservableCollection<NcKategorieVM> mKategorien;
		private NcKategorieVM mSelectedKategorie;
		private NcObservableCollection<NcArtikelKategorieVM> mZugeordneteArtikelKategorien;
		/// <summary>
		/// Pending removals: filled by KategorieEntfernen, emptied on every reload and after a save
		/// in which every step succeeds.
		/// </summary>
		private List<NcArtikelKategorieVM> mGeloeschteArtikelKategorien;
		private NcArtikelKategorieVM mSelectedArtikelKategorie;
		private NcDoNCITEMPLATFORM mKategorienUebernahmeItemPlattform;
		#endregion Felder

		#region Eigenschaften

		/// <summary>
		/// Cached until the takeover option event clears it. When the item has no record for the
		/// selected takeover platform, the first read creates one and saves it to the database
		/// right away, so merely reading this property can write data.
		/// </summary>
		public NcDoNCITEMPLATFORM KategorienUebernahmeItemPlattform
		{
			get
			{
				if (mKategorienUebernahmeItemPlattform == null)
				{
					NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
					NcDbNCITEMPLATFORM tmpDbNCITEMPLATFORM = new NcDbNCITEMPLATFORM(tmpSQLAnbieter);
					NcDoNCITEMPLATFORM tmpItemPlattform = tmpDbNCITEMPLATFORM.GetByPlatform(mArtikelpflegeVM.ItemCode, mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeSelektiertePlattform.Code);

					if (tmpItemPlattform != null)
						mKategorienUebernahmeItemPlattform = tmpItemPlattform;
					else
					{
						// Reached only when the lookup by item code and takeover platform code
						// returned null.
						mKategorienUebernahmeItemPlattform = new NcDoNCITEMPLATFORM();
						mKategorienUebernahmeItemPlattform.UItemCode = mArtikelpflegeVM.ItemCode;
						// The new record belongs to the takeover platform the lookup above used.
						mKategorienUebernahmeItemPlattform.UPlatformCode = mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeSelektiertePlattform.Code;
						mKategorienUebernahmeItemPlattform.UActive = "Y";

						// wenn Für Eigenich-Plattform Artikelstammdaten übernommen werden
						// nur für Eigenich-Plattform Kategorien vom SP auch übernommen werden
						if (mArtikelpflegeVM.StatischeDaten.Plattform.Code != mArtikelpflegeVM.StatischeDaten.StandardPlattform.Code)
						{
							// Each data source of the new record is set to "SP" only when the
							// current platform differs from the standard platform; otherwise they
							// stay unset.
							mKategorienUebernahmeItemPlattform.UActiveSource = "SP";
							mKategorienUebernahmeItemPlattform.UEANSource = "SP";
							mKategorienUebernahmeItemPlattform.UCrossSellingSource = "SP";
							mKategorienUebernahmeItemPlattform.UPricesSource = "SP";
							mKategorienUebernahmeItemPlattform.UPropertiesSource = "SP";
							mKategorienUebernahmeItemPlattform.UImagesSource = "SP";
							mKategorienUebernahmeItemPlattform.UDocumentsSource = "SP";
						}

						NcDbNCITEMPLATFORM tmpPlattformDb = new NcDbNCITEMPLATFORM(tmpSQLAnbieter);
						tmpPlattformDb.Save(mKategorienUebernahmeItemPlattform);
					}
				}
				return mKategorienUebernahmeItemPlattform;
			}
		}

		public NcArtikelpflegeVM ArtikelpflegeVM
		{
			get { return mArtikelpflegeVM; }
		}

		/// <summary>
		/// Datei: Kategorien
		/// </summary>
		public NcObservableCollection<NcArtikelKategorieVM> ZugeordneteArtikelKategorien
		{
			// Lazy load. The takeover branch runs the full reload, which also rebuilds the
			// available list and clears both selections; the other branch loads only the
			// assignments. If loading throws, the exception is swallowed, the field stays null,
			// this returns null and the next read tries again.
			get
			{
				if (mZugeordneteArtikelKategorien == null)
				{
					if (mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeAktiv)
					{
						// Selektierte Kategorien Übernommen
						ArtikelKategorienLaden(mArtikelpflegeVM.StatischeDaten.UebernahmeKategorien.ToList(), KategorienUebernahmeItemPlattform.Code);
					}
					else
					{
						ZugeordneteArtikelKategorienLaden(mArtikelpflegeVM.StatischeDaten.Kategorien.ToList(), mArtikelpflegeVM.ItemPlatform.Code);
					}
				}
				return mZugeordneteArtikelKategorien;
			}
			set { SetField(ref mZugeordneteArtikelKategorien, value, true); }
		}

		/// <summary>
		/// In takeover mode the value is stored, raised, and then reset to null without
		/// notification, so the remove command's CanExecute always sees null and removal stays
		/// disabled.
		/// </summary>
		public NcArtikelKategorieVM SelectedZugeordneteArtikelKategorien
		{
			get { return mSelectedArtikelKategorie; }
			set
			{
				SetField(ref mSelectedArtikelKategorie, value);
				if (mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeAktiv)
				{
					mSelectedArtikelKategorie = null;
					return;
				}
				(RemoveKategorieCommand as NcCommand).OnCanExecuteChanged();
			}
		}

		/// <summary>
		/// Datei: Kategorien
		/// Alle freien BELVOZO Kategorien
		/// </summary>
		public NcObservableCollection<NcKategorieVM> Kategorien
		{
			get
			{
				// First read shows only the top-level categories from the static data.
				if (mKategorien == null)
				{
					KategorienSortieren(null, mArtikelpflegeVM.StatischeDaten.Kategorien.ToList());
				}
				return mKategorien;
			}
			set { SetField(ref mKategorien, value); }
		}

		/// <summary>
		/// Datei: Kategorien
		/// </summary>
		public NcKategorieVM SelectedKategorie
		{
			get { return mSelectedKategorie; }
			// Selecting a category re-sorts the shown list around it, so its branch opens and
			// other open branches close.
			set
			{
				SetField(ref mSelectedKategorie, value);
				KategorienSortieren(mSelectedKategorie);
				if (!mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeAktiv)
				{
					(AddKategorieCommand as NcCommand).OnCanExecuteChanged();
				}
			}
		}

		/// <summary>
		/// Set only by SetDataSourcesForFields: true for non-variant items while the standard
		/// language is selected, false otherwise.
		/// </summary>
		public bool CategoriesCanChange
		{
			get { return mCategoriesCanChange; }
			set { SetField(ref mCategoriesCanChange, value, true); }
		}

		#endregion Eigenschaften

		#region Commands

		public System.Windows.Input.ICommand AddKategorieCommand { get; protected set; }
		public System.Windows.Input.ICommand RemoveKategorieCommand { get; protected set; }
		#endregion Commands

		#region Konstruktoren

		/// <summary>
		/// Commands are created before the event handlers are attached, because the property
		/// setters cast them to NcCommand and call them.
		/// </summary>
		public NcKategorienArtikelpflegeVM(NcArtikelpflegeVM pArtikelpflegeVM)
			 : base(pArtikelpflegeVM.ViewState)
		{
			mArtikelpflegeVM = pArtikelpflegeVM;
			mGeloeschteArtikelKategorien = new List<NcArtikelKategorieVM>();
			CommandsHinzufuegen();
			mArtikelpflegeVM.BasisdatenArtikelpflegeVM.PropertyChanged += BasisdatenArtikelpflegeVM_PropertyChanged;
			mArtikelpflegeVM.StatischeDaten.UebernahmeOptionEvent += mStatischeDatenVM_UebernahmeOptionEvent;
		}

		private void BasisdatenArtikelpflegeVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Any other property change and null arguments are ignored.
			if (e == null || e.PropertyName != nameof(mArtikelpflegeVM.BasisdatenArtikelpflegeVM.KategorienSource)) return;
			ArtikeldatenLaden();
		}

		private void mStatischeDatenVM_UebernahmeOptionEvent()
		{
			// Dropping the cached record makes the reload below look up the record for the newly
			// chosen takeover platform.
			mKategorienUebernahmeItemPlattform = null;
			ArtikeldatenLaden();
		}


		internal void ArtikeldatenLaden()
		{
			// Unlike the collection getter, both branches run the full reload.
			if (mArtikelpflegeVM.StatischeDaten.KategorienUebernahmeAktiv)
			{
				// Selektierte Kategorien Übernommen
				ArtikelKategorienLaden(mArtikelpflegeVM.StatischeDaten.UebernahmeKategorien.ToList(), KategorienUebernahmeItemPlattform.Code);
			}
			else
			{
				ArtikelKategorienLaden(mArtikelpflegeVM.StatischeDaten.Kategorien.ToList(), mArtikelpflegeVM.ItemPlatform.Code);
			}
		}

		private void ArtikelKategorienLaden(List<NcKategorieVM> pKategorien, string pItemPlattformCode)
		{
			// Rebuilds the available list from scratch at top level, collapsing any open branch.
			KategorienSortieren(null, pKategorien);
			ZugeordneteArtikelKategorienLaden(pKategorien, pItemPlattformCode);
			// Clearing the selections also refreshes command state through the setters.
			SelectedKategorie = null;
			SelectedZugeordneteArtikelKategorien = null;
			SetDataSourcesForFields();
			(AddKategorieCommand as NcCommand).OnCanExecuteChanged();
			(RemoveKategorieCommand as NcCommand).OnCanExecuteChanged();
		}

		/// <summary>
		/// Lädt die zugeordneten Artikelkategorie
		/// </summary>
		/// <param name="pKategorien"></param>
		/// <param name="pItemPlattformCode"></param>
		private void ZugeordneteArtikelKategorienLaden(List<NcKategorieVM> pKategorien, string pItemPlattformCode)
		{
			// A reload discards removals that have not been saved.
			mGeloeschteArtikelKategorien.Clear();

			// Variants show and load their master's assignments instead of their own.
			if (mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.MasterItemPlatform != null)
			{
				pItemPlattformCode = mArtikelpflegeVM.MasterItemPlatform.Code;
			}
			try
			{
				NcDbNCITEMCATEGORY tmpDbNCITEMCATEGORY = new NcDbNCITEMCATEGORY(new NcBusinessOneInterfaceItemModel());
				IList<NcDoNCITEMCATEGORY> tmpZugeordneteArtikelkategorienDo = tmpDbNCITEMCATEGORY.ZugeordneteArtikelkategorienLaden(pItemPlattformCode);
				List<NcArtikelKategorieVM> tmpArtikelKategorieVMs = new List<NcArtikelKategorieVM>();
				foreach (var tmpKategorieDo in tmpZugeordneteArtikelkategorienDo)
				{
					// Assignments whose category code is not in the supplied list are skipped
					// without notice.
					var tmpKategorie = pKategorien.FirstOrDefault(k => k.Code == tmpKategorieDo.UCategoryCode);
					if (tmpKategorie != null)
					{
						NcArtikelKategorieVM tmpVM = new NcArtikelKategorieVM(tmpKategorieDo, tmpKategorie, this);
						tmpArtikelKategorieVMs.Add(tmpVM);
					}
				}
				// Reuses or creates the bound collection; see
				// ZugeordneteArtikelkategorienSortieren.
				ZugeordneteArtikelkategorienSortieren(tmpArtikelKategorieVMs);
			}
			catch (Exception)
			{ }
		}

		/// <summary>
		/// Saves all shown assignments in one batch, then deletes the removed ones. The pending
		/// deletions are cleared only if every step succeeds, because an exception skips the Clear.
		/// The exception goes on to the caller, which reports that the item was not saved.
		/// </summary>
		internal void ArtikelKategorieSpeichern()
		{
			try
			{
				NcDbNCITEMCATEGORY tmpArtikelKategorieDatenbank = new NcDbNCITEMCATEGORY(new NcBusinessOneInterfaceItemModel());
				List<NcDoNCITEMCATEGORY> tmpZuSpeicherndeEntities = new List<NcDoNCITEMCATEGORY>();
				// Reading the property here loads the assignments first if they were never loaded.
				foreach (NcArtikelKategorieVM tmpArtikelKategorieVM in ZugeordneteArtikelKategorien)
				{
					tmpZuSpeicherndeEntities.Add(tmpArtikelKategorieVM.KategorieDo);
				}
				// Saves every shown assignment, unchanged ones included, before the removed ones
				// are deleted.
				tmpArtikelKategorieDatenbank.SaveBatch(tmpZuSpeicherndeEntities);
				foreach (var tmpArtikelKategorie in mGeloeschteArtikelKategorien)
				{
					tmpArtikelKategorieDatenbank.Delete(tmpArtikelKategorie.KategorieDo);
				}
				mGeloeschteArtikelKategorien.Clear();
			}
			catch (Exception)
			{
				throw;
			}
		}

		public void SetDataSourcesForFields()
		{
			// Categories stay editable only for a non-variant item with the standard language
			// selected.
			if (!mArtikelpflegeVM.ArtikelIstVariante && mArtikelpflegeVM.StandardSpracheAusgewaehlt)
			{
				CategoriesCanChange = true;
			}
			else
			{
				CategoriesCanChange = false;
			}
		}
		#endregion Konstruktoren

		#region Sonstige Methoden

		/// <summary>
		/// Registriert und verdrahtet alle Commands der ViewModel.
		/// </summary>
		private void CommandsHinzufuegen()
		{
			RemoveKategorieCommand = new NcCommand(KategorieEntfernen, KategorieEntfernenCanExecute);
			AddKategorieCommand = new NcCommand(KategorieHinzufuegen, KategorieHinzufuegenCanExecute);
		}

		/// <summary>
		/// Both CanExecute checks depend only on the matching selection, so the setters and reloads
		/// must raise OnCanExecuteChanged for buttons to update.
		/// </summary>
		private Boolean KategorieHinzufuegenCanExecute(Object pParameter)
		{
			if (SelectedKategorie == null)
				return false;
			return true;
		}

		private Boolean KategorieEntfernenCanExecute(Object pParameter)
		{
			if (SelectedZugeordneteArtikelKategorien == null)
				return false;

			return true;
		}

		private void KategorieHinzufuegen(Object pParameter)
		{
			// This guard returns before Updating is set, so no reset is needed on this path.
			if (SelectedKategorie == null || mArtikelpflegeVM.ItemPlatform == null || mArtikelpflegeVM.StatischeDaten.Sprache == null)
				return;

			Updating = true;
			// Duplicates are detected by category code; Updating is reset before the early return
			// so it is not left true.
			if (ZugeordneteArtikelKategorien.Where(t => t.KategorieID == SelectedKategorie.Code).ToList().Count > 0)
			{
				NcEnvironment.SboApp.SetStatusBarMessage("[-9000] Kategorie bereits zugewiesen.", SAPbouiCOM.BoMessageTime.bmt_Short, true);
				Updating = false;
				return;
			}

			// The new record is linked to the current item platform and is not saved here; it
			// exists only in the collection until ArtikelKategorieSpeichern.
			NcArtikelKategorieVM tmpArtikelKategorieVM = new NcArtikelKategorieVM(new NcDoNCITEMCATEGORY()
			{
				UItemPlatformCode = mArtikelpflegeVM.ItemPlatform.Code,
				UCategoryCode = SelectedKategorie.KategorieDo.Code
			}, SelectedKategorie, this);
			List<NcArtikelKategorieVM> tmpArtikelKategorien = ZugeordneteArtikelKategorien.ToList();
			tmpArtikelKategorien.Add(tmpArtikelKategorieVM);

			ZugeordneteArtikelkategorienSortieren(tmpArtikelKategorien);

			// Switches the form to edit mode so the pending change can be saved.
			ViewState.ChangeViewState(NeViewState.Edit);

			Updating = false;
		}


		private void KategorieEntfernen(Object pParameter)
		{
			if (SelectedZugeordneteArtikelKategorien == null)
				return;

			Updating = true;
			// The removal is recorded before the item leaves the collection, so the save can
			// delete it later.
			this.mGeloeschteArtikelKategorien.Add(SelectedZugeordneteArtikelKategorien);
			List<NcArtikelKategorieVM> tmpArtikelKategorien = ZugeordneteArtikelKategorien.ToList();
			tmpArtikelKategorien.Remove(SelectedZugeordneteArtikelKategorien);

			ZugeordneteArtikelkategorienSortieren(tmpArtikelKategorien);

			SelectedZugeordneteArtikelKategorien = null;
			ViewState.ChangeViewState(NeViewState.Edit);
			Updating = false;
		}

		/// <summary>
		/// Sorting the list undertake the path.
		/// </summary>
		/// <param name="pAktuelleKategorie"></param>
		/// <param name="pKategorieVMs"></param>
		private void KategorienSortieren(NcKategorieVM pAktuelleKategorie = null, List<NcKategorieVM> pKategorieVMs = null)
		{
			// Without a list, the source is the currently shown list; either way it is filtered to
			// top-level entries first.
			Updating = true;
			if (mKategorien == null)
			{
				mKategorien = new NcObservableCollection<NcKategorieVM>();
			}

			List<NcKategorieVM> tmpKategorien = null;
			if (pKategorieVMs != null)
			{
				tmpKategorien = pKategorieVMs;
			}
			else
			{
				tmpKategorien = mKategorien.ToList();
			}

			// immer Ebene 0 Kategorien
			tmpKategorien = tmpKategorien.Where(k => k.UebergeordneteKategorie == null).ToList();
			// Example: select C under B under top-level A. The loop adds B's children (C and its
			// siblings), then A's children (B and its siblings), and stops at A because A has no
			// parent. Then C's children are added.
			if (pAktuelleKategorie != null)
			{
				for (NcKategorieVM tmpKategorieVM = pAktuelleKategorie; tmpKategorieVM.UebergeordneteKategorie != null; tmpKategorieVM = tmpKategorieVM.UebergeordneteKategorie)
				{
					if (tmpKategorieVM.UebergeordneteKategorie != null && tmpKategorieVM.UebergeordneteKategorie.UntergeordneteKategorien.Count > 0)
						tmpKategorien.AddRange(tmpKategorieVM.UebergeordneteKategorie.UntergeordneteKategorien);
				}

				if (pAktuelleKategorie.UntergeordneteKategorien.Count > 0)
					tmpKategorien.AddRange(pAktuelleKategorie.UntergeordneteKategorien);
			}


			// Sorting by BreadCrumb places the added entries among the top-level ones.
			tmpKategorien.Sort(delegate (NcKategorieVM s1, NcKategorieVM s2) { return s1.BreadCrumb.CompareTo(s2.BreadCrumb); });

			// The existing collection is refilled rather than replaced, so bound views keep the
			// same instance.
			mKategorien.ReplaceRange(tmpKategorien);
			Updating = false;
		}

		/// <summary>
		/// Sorting the list undertake the path.
		/// </summary>
		/// <param name="pArtikelKategorien"></param>
		private void ZugeordneteArtikelkategorienSortieren(List<NcArtikelKategorieVM> pArtikelKategorien)
		{
			Updating = true;
			// Assigned categories are always shown ordered by BreadCrumb.
			pArtikelKategorien = pArtikelKategorien.OrderBy(t => t.BreadCrumb).ToList();
			// On first load the collection is created and announced; later calls refill the same
			// instance.
			if (mZugeordneteArtikelKategorien != null)
			{
				mZugeordneteArtikelKategorien.ReplaceRange(pArtikelKategorien);
			}
			else
			{
				mZugeordneteArtikelKategorien = new NcObservableCollection<NcArtikelKategorieVM>(pArtikelKategorien);
				OnPropertyChanged(nameof(ZugeordneteArtikelKategorien));
			}


			Updating = false;
		}
		#endregion
	}
	#endregion NcKategorienArtikelpflegeVM

	#region NcArtikelKategorieVM

	/// <summary>
	/// Pairs an assignment record with the category view model it refers to: the ID comes from the
	/// record and the BreadCrumb from the category. A null owner passes a null view state to the
	/// base class.
	/// </summary>
	public class NcArtikelKategorieVM : NcBaseVM
	{
		#region Felder

		private NcDoNCITEMCATEGORY mKategorieDo;
		private NcKategorieVM mKategorieVM;
		#endregion

		#region Konstruktoren

		public NcArtikelKategorieVM(NcDoNCITEMCATEGORY pKategorie, NcKategorieVM pKategorieVM, NcKategorienArtikelpflegeVM pKategorienArtikelpflegeVM)
			: base(pKategorienArtikelpflegeVM?.ArtikelpflegeVM?.ViewState)
		{
			mKategorieDo = pKategorie;
			mKategorieVM = pKategorieVM;
		}

		#endregion

		#region Eigenschaften

		public NcDoNCITEMCATEGORY KategorieDo
		{
			get { return mKategorieDo; }
			set { SetProperty(mKategorieDo, x => x, value); }
		}

		public String KategorieID
		{
			get { return mKategorieDo.UCategoryCode; }
			set { SetProperty(mKategorieDo, x => x.UCategoryCode, value); }
		}

		/// <summary>
		/// Display path used as the sort key in both lists of the tab.
		/// </summary>
		public String BreadCrumb
		{
			get { return mKategorieVM.BreadCrumb; }
			set { SetProperty(mKategorieVM, x => x.BreadCrumb, value); }
		}
		#endregion
	}
	#endregion
}
