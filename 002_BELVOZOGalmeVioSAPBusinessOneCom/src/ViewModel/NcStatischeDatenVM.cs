using System;
using System.Collections.Generic;
using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.Helper;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Artikelsperre;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using SAPbobsCOM;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel
{
    /// <summary>
    /// Static data of the add-on: platforms, languages, manufacturers, sales units, units of
    /// measurement, properties, categories and the fixed value lists, together with the selected
    /// platform and language. Everything is loaded in the constructor. Texts of the lists follow the
    /// selected language: Uebersetzung/Translation is the row of that language (null in the standard
    /// language), StandardUebersetzung/StandardTranslation the row of the standard language.
    /// </summary>
    public class NcStatischeDatenVM : NcBaseVM
    {
        #region Konstanten

        /// <summary>
        /// Code of the standard platform created by the database upgrade.
        /// </summary>
        private const string StandardPlattformCode = "1";
        private const string StandardHerstellerSchluessel = "DefaultManufacturerCode";
        private const string StandardVerkaufseinheitSchluessel = "DefaultSalesUnitCode";
        private const string UebernahmeAktivSchluessel = "CategoryReferenceActiveFor:";
        private const string UebernahmePlattformSchluessel = "CategoryReferencePlatformFor:";

        #endregion

        #region Events

        public delegate void NdPlattformGeandert();
        /// <summary>
        /// After the platform changed and its data is loaded.
        /// </summary>
        public event NdPlattformGeandert PlattformGeandertEvent;

        public delegate void NdSpracheGeandert();
        /// <summary>
        /// After the language changed, and after a platform change, since every platform/language
        /// dependent view has to follow the new pair.
        /// </summary>
        public event NdSpracheGeandert SpracheGeandertEvent;

        public delegate void NdBeforeChangePlatform();
        /// <summary>
        /// Before the platform changes, while the old one is still selected.
        /// </summary>
        public event NdBeforeChangePlatform BeforeChangePlatformEvent;

        public delegate void NdBeforeChangeLanguage();
        /// <summary>
        /// Before the language changes, while the old one is still selected.
        /// </summary>
        public event NdBeforeChangeLanguage BeforeChangeLanguageEvent;

        public delegate void NdUebernahmeOption();
        /// <summary>
        /// When the category takeover option (active flag or source platform) was reloaded.
        /// </summary>
        public event NdUebernahmeOption UebernahmeOptionEvent;

        #endregion

        #region Felder

        private readonly NcObservableCollection<NcDoNCPLATFORM> mPlattformen = new NcObservableCollection<NcDoNCPLATFORM>();
        private NcDoNCPLATFORM mStandardPlattform;
        private NcDoNCPLATFORM mPlattform;

        private readonly NcObservableCollection<NcSprache> mSprachen = new NcObservableCollection<NcSprache>();
        private readonly NcObservableCollection<NcSprache> mStandardPlattformSprachen = new NcObservableCollection<NcSprache>();
        private readonly NcObservableCollection<NcSprache> mPlattformSprachen = new NcObservableCollection<NcSprache>();
        private NcSprache mStandardSprache;
        private NcSprache mSprache;

        private readonly NcObservableCollection<NcDoNCMANUFACTURER> mHersteller = new NcObservableCollection<NcDoNCMANUFACTURER>();
        private readonly NcObservableCollection<NcDoNCMANUFACTURERTRAN> mHerstellerUebersetzungen = new NcObservableCollection<NcDoNCMANUFACTURERTRAN>();
        private string mStandardHerstellerCode;

        private readonly NcObservableCollection<NcDoNCSALESUNIT> mSalesUnits = new NcObservableCollection<NcDoNCSALESUNIT>();
        private readonly NcObservableCollection<NcDoNCSALESUNITTRAN> mSalesUnitTranslations = new NcObservableCollection<NcDoNCSALESUNITTRAN>();
        private string mDefaultSalesUnitCode;

        private readonly NcObservableCollection<NcDoNCUNITOFMEASUREMENT> mUnitsOfMeasurement = new NcObservableCollection<NcDoNCUNITOFMEASUREMENT>();
        private readonly NcObservableCollection<NcDoNCUNITOFMEASURETRAN> mUnitOfMeasurementTranslations = new NcObservableCollection<NcDoNCUNITOFMEASURETRAN>();
        private readonly NcObservableCollection<NcDoNCUNITOFMEASUREVAL> mUnitOfMeasurementValues = new NcObservableCollection<NcDoNCUNITOFMEASUREVAL>();

        private readonly NcObservableCollection<NcDoNCPROPERTY> mEigenschaften = new NcObservableCollection<NcDoNCPROPERTY>();
        private readonly NcObservableCollection<NcDoNCPROPERTYTRAN> mEigenschaftenUebersetzungen = new NcObservableCollection<NcDoNCPROPERTYTRAN>();
        private NcObservableCollection<NcDoNCPROPERTYVALUE> mEigenschaftsWerte = new NcObservableCollection<NcDoNCPROPERTYVALUE>();
        private readonly NcObservableCollection<NcDoNCPROPERTYVALUETRAN> mEigenschaftsWerteUebersetzungen = new NcObservableCollection<NcDoNCPROPERTYVALUETRAN>();
        private readonly NcObservableCollection<NcEigenschaftenTyp> mEigenschaftenTypen = new NcObservableCollection<NcEigenschaftenTyp>();

        private readonly NcObservableCollection<NcKategorieVM> mKategorien = new NcObservableCollection<NcKategorieVM>();
        private readonly NcObservableCollection<NcKategorieVM> mUebernahmeKategorien = new NcObservableCollection<NcKategorieVM>();
        private IList<NcDoNCCATEGORYTRAN> mKategorienUebersetzungen = new List<NcDoNCCATEGORYTRAN>();
        private bool mKategorienUebernahmeAktiv;
        private NcDoNCPLATFORM mKategorienUebernahmeSelektiertePlattform;

        private readonly NcObservableCollection<NcDoOCRG> mKundengruppen = new NcObservableCollection<NcDoOCRG>();
        private readonly NcObservableCollection<NcCrossTypeVM> mCrossSellingTypen = new NcObservableCollection<NcCrossTypeVM>();
        private readonly NcObservableCollection<NcLockTypes> mLocktypes = new NcObservableCollection<NcLockTypes>();

        #endregion

        #region Konstruktor

        /// <summary>
        /// Loads all static data; the standard platform and the standard language are selected.
        /// </summary>
        public NcStatischeDatenVM() : base()
        {
            // Fixed value lists: property types as the item maintenance and the data takeover
            // handle them, cross-selling types as stored in U_CrossType, lock list types as the
            // valid values of U_ListType.
            mEigenschaftenTypen.ReplaceRange(new[]
            {
                new NcEigenschaftenTyp("S", "Text"),
                new NcEigenschaftenTyp("H", "HTML"),
                new NcEigenschaftenTyp("I", "Ganzzahl"),
                new NcEigenschaftenTyp("D", "Gleitkommazahl"),
                new NcEigenschaftenTyp("C", "Combobox")
            });
            mCrossSellingTypen.ReplaceRange(new[]
            {
                new NcCrossTypeVM("A", "Zubehör"),
                new NcCrossTypeVM("S", "Ähnlich"),
                new NcCrossTypeVM("P", "Ersatzteil")
            });
            mLocktypes.ReplaceRange(new[]
            {
                new NcLockTypes("B", "Blacklist"),
                new NcLockTypes("W", "Whitelist")
            });

            NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            List<NcSprache> tmpSprachen = new List<NcSprache>();
            foreach (NcDoOLNG tmpDo in new NcDbOLNGBase(tmpSQLAnbieter).Select().Where(l => l.Code.HasValue))
            {
                tmpSprachen.Add(new NcSprache((BoSuppLangs)tmpDo.Code.Value, tmpDo.Name, tmpDo.ShortName));
            }
            mSprachen.ReplaceRange(tmpSprachen);
            mKundengruppen.ReplaceRange(new NcDbOCRG(tmpSQLAnbieter).Select());

            PlattformenLesen();
            mPlattform = mStandardPlattform;
            PlattformSprachenLaden();
            KategorienUebernahmeLesen();

            HerstellerLaden(true);
            LoadSalesUnits(true);
            LoadUnitsOfMeasurement(true);
            EigenschaftenLaden(true);
            EigenschaftsWerteLaden(true);
            KategorienLaden(true);
        }

        #endregion

        #region Plattformen und Sprachen

        public NcObservableCollection<NcDoNCPLATFORM> Plattformen
        {
            get { return mPlattformen; }
        }

        /// <summary>
        /// The entry of Plattformen with code "1" (the first one if that is missing).
        /// </summary>
        public NcDoNCPLATFORM StandardPlattform
        {
            get { return mStandardPlattform; }
        }

        /// <summary>
        /// Selected platform. A change saves pending data through BeforeChangePlatformEvent, loads
        /// the languages, categories and the category takeover of the new platform and raises
        /// PlattformGeandertEvent, SpracheGeandertEvent and, if the takeover differs,
        /// UebernahmeOptionEvent. The language stays selected.
        /// </summary>
        public NcDoNCPLATFORM Plattform
        {
            get { return mPlattform; }
            set
            {
                if (ReferenceEquals(mPlattform, value))
                {
                    return;
                }

                BeforeChangePlatformEvent?.Invoke();
                bool tmpUebernahmeGeaendert;
                Updating = true;
                try
                {
                    mPlattform = value;
                    PlattformSprachenLaden();
                    tmpUebernahmeGeaendert = KategorienUebernahmeLesen();
                    KategorienLaden(true);
                }
                finally
                {
                    Updating = false;
                }

                OnPropertyChanged(nameof(Plattform));
                PlattformGeandertEvent?.Invoke();
                SpracheGeandertEvent?.Invoke();
                if (tmpUebernahmeGeaendert)
                {
                    UebernahmeOptionEvent?.Invoke();
                }
            }
        }

        /// <summary>
        /// All languages of the client (OLNG) plus the languages the platforms use that OLNG lacks.
        /// </summary>
        public NcObservableCollection<NcSprache> Sprachen
        {
            get { return mSprachen; }
        }

        /// <summary>
        /// Languages of the standard platform; entries are the same objects as in Sprachen.
        /// </summary>
        public NcObservableCollection<NcSprache> StandardPlattformSprachen
        {
            get { return mStandardPlattformSprachen; }
        }

        /// <summary>
        /// Languages of the selected platform; entries are the same objects as in Sprachen.
        /// </summary>
        public NcObservableCollection<NcSprache> PlattformSprachen
        {
            get { return mPlattformSprachen; }
        }

        /// <summary>
        /// The first language assigned to the standard platform (the one the database upgrade
        /// creates), as the same object as in StandardPlattformSprachen.
        /// </summary>
        public NcSprache StandardSprache
        {
            get { return mStandardSprache; }
        }

        /// <summary>
        /// Selected language. A change saves pending data through BeforeChangeLanguageEvent, sets the
        /// translations of all lists to the new language and raises SpracheGeandertEvent.
        /// </summary>
        public NcSprache Sprache
        {
            get { return mSprache; }
            set
            {
                if (ReferenceEquals(mSprache, value))
                {
                    return;
                }

                BeforeChangeLanguageEvent?.Invoke();
                Updating = true;
                try
                {
                    mSprache = value;
                    HerstellerLaden(false);
                    LoadSalesUnits(false);
                    LoadUnitsOfMeasurement(false);
                    EigenschaftenLaden(false);
                    EigenschaftsWerteLaden(false);
                    KategorienLaden(false);
                }
                finally
                {
                    Updating = false;
                }

                OnPropertyChanged(nameof(Sprache));
                SpracheGeandertEvent?.Invoke();
            }
        }

        /// <summary>
        /// Reloads the platforms. The selection moves to the fresh object with the same code; if the
        /// selected platform is gone, the standard platform is selected as by the setter.
        /// </summary>
        public void PlattformenLaden()
        {
            string tmpPlattformCode = mPlattform?.Code;
            PlattformenLesen();

            NcDoNCPLATFORM tmpPlattform = mPlattformen.FirstOrDefault(p => p.Code == tmpPlattformCode);
            if (tmpPlattform == null)
            {
                Plattform = mStandardPlattform;
                return;
            }

            mPlattform = tmpPlattform;
            OnPropertyChanged(nameof(Plattform));
            PlattformSprachenLaden();
            if (KategorienUebernahmeLesen())
            {
                KategorienLaden(true);
                UebernahmeOptionEvent?.Invoke();
            }
        }

        /// <summary>
        /// Reloads the languages of the standard platform and of the selected platform and the
        /// standard language. Without a selected language the standard language is selected.
        /// </summary>
        public void PlattformSprachenLaden()
        {
            NcDbNCLANGUAGE tmpDbSprachen = new NcDbNCLANGUAGE(new NcBusinessOneInterfaceItemModel());
            mStandardPlattformSprachen.ReplaceRange(SprachenDerPlattform(tmpDbSprachen, mStandardPlattform));
            mStandardSprache = mStandardPlattformSprachen.FirstOrDefault();
            mPlattformSprachen.ReplaceRange(SprachenDerPlattform(tmpDbSprachen, mPlattform));
            OnPropertyChanged(nameof(StandardSprache));

            if (mSprache == null)
            {
                Sprache = mStandardSprache;
            }
        }

        private void PlattformenLesen()
        {
            IList<NcDoNCPLATFORM> tmpPlattformen = NachCodeSortiert(new NcDbNCPLATFORM(new NcBusinessOneInterfaceItemModel()).Select(), p => p.Code);
            mPlattformen.ReplaceRange(tmpPlattformen);
            mStandardPlattform = tmpPlattformen.FirstOrDefault(p => p.Code == StandardPlattformCode) ?? tmpPlattformen.FirstOrDefault();
            OnPropertyChanged(nameof(StandardPlattform));
        }

        /// <summary>
        /// Languages of a platform in the order they were assigned.
        /// </summary>
        private List<NcSprache> SprachenDerPlattform(NcDbNCLANGUAGE pDbSprachen, NcDoNCPLATFORM pPlattform)
        {
            if (pPlattform == null || string.IsNullOrEmpty(pPlattform.Code))
            {
                return new List<NcSprache>();
            }

            return NachCodeSortiert(pDbSprachen.SprachenDerPlattformAbrufen(pPlattform.Code).Where(l => l.USysLangCode.HasValue), l => l.Code)
                .Select(l => SpracheErmitteln(l.USysLangCode.Value))
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// The entry of Sprachen with this language code. A code missing in OLNG gets an entry named
        /// after the client's language enumeration (ln_German gives "German").
        /// </summary>
        private NcSprache SpracheErmitteln(int pSysLangCode)
        {
            NcSprache tmpSprache = mSprachen.FirstOrDefault(s => s.IntSysLangCode == pSysLangCode);
            if (tmpSprache == null)
            {
                string tmpName = ((BoSuppLangs)pSysLangCode).ToString();
                if (tmpName.StartsWith("ln_"))
                {
                    tmpName = tmpName.Substring(3);
                }
                tmpSprache = new NcSprache((BoSuppLangs)pSysLangCode, tmpName, string.Empty);
                mSprachen.Add(tmpSprache);
            }
            return tmpSprache;
        }

        /// <summary>
        /// Sorts by the generated numeric codes ("2" before "10"), which is the creation order.
        /// </summary>
        private static List<T> NachCodeSortiert<T>(IEnumerable<T> pListe, Func<T, string> pCode)
        {
            return pListe.OrderBy(t => pCode(t)?.Length ?? 0).ThenBy(t => pCode(t), StringComparer.Ordinal).ToList();
        }

        /// <summary>
        /// Language whose rows go into Uebersetzung/Translation; null in the standard language.
        /// </summary>
        private NcSprache UebersetzungsSprache
        {
            get { return mSprache == null || mSprache == mStandardSprache ? null : mSprache; }
        }

        private int? StandardSprachCode
        {
            get { return mStandardSprache?.IntSysLangCode; }
        }

        /// <summary>
        /// The translation row of the language, or null without language or row.
        /// </summary>
        private static T UebersetzungSuchen<T>(IEnumerable<T> pUebersetzungen, Func<T, int?> pSprachCode, NcSprache pSprache) where T : class
        {
            if (pSprache == null)
            {
                return null;
            }
            return pUebersetzungen.FirstOrDefault(t => pSprachCode(t) == pSprache.IntSysLangCode);
        }

        #endregion

        #region Hersteller

        /// <summary>
        /// Manufacturers sorted by title. An entry without a row in the standard language gets an
        /// unsaved one with an empty title, which saving in the standard language inserts.
        /// </summary>
        public NcObservableCollection<NcDoNCMANUFACTURER> Hersteller
        {
            get { return mHersteller; }
        }

        /// <summary>
        /// All translation rows of all manufacturers and languages.
        /// </summary>
        public NcObservableCollection<NcDoNCMANUFACTURERTRAN> HerstellerUebersetzungen
        {
            get { return mHerstellerUebersetzungen; }
        }

        /// <summary>
        /// The manufacturer of the setting "DefaultManufacturerCode", or null.
        /// </summary>
        public NcDoNCMANUFACTURER StandardHersteller
        {
            get { return mHersteller.FirstOrDefault(h => h.Standard); }
        }

        /// <summary>
        /// pKomplettNeuLaden: read manufacturers, translations and the default again; otherwise only
        /// the translations are set for the selected language.
        /// </summary>
        public void HerstellerLaden(bool pKomplettNeuLaden)
        {
            List<NcDoNCMANUFACTURER> tmpHersteller = mHersteller.ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                mHerstellerUebersetzungen.ReplaceRange(new NcDbNCMANUFACTURERTRAN(tmpSQLAnbieter).Select());
                mStandardHerstellerCode = new NcDbNCCOMMONSETTINGS(tmpSQLAnbieter).GetSettingsValue(StandardHerstellerSchluessel);
                tmpHersteller = new NcDbNCMANUFACTURER(tmpSQLAnbieter).Select().ToList();
            }

            ILookup<string, NcDoNCMANUFACTURERTRAN> tmpUebersetzungen = mHerstellerUebersetzungen.ToLookup(t => t.UManufacturerCode);
            foreach (NcDoNCMANUFACTURER tmpDo in tmpHersteller)
            {
                tmpDo.StandardUebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, mStandardSprache)
                    ?? new NcDoNCMANUFACTURERTRAN { UManufacturerCode = tmpDo.Code, USysLangCode = StandardSprachCode, UTitle = string.Empty };
                tmpDo.Uebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
                tmpDo.Standard = !string.IsNullOrEmpty(mStandardHerstellerCode) && tmpDo.Code == mStandardHerstellerCode;
            }

            mHersteller.ReplaceRange(tmpHersteller.OrderBy(h => h.Title));
            OnPropertyChanged(nameof(StandardHersteller));
        }

        #endregion

        #region Verkaufseinheiten

        /// <summary>
        /// Sales units sorted by title; an unsaved standard translation is added as for Hersteller.
        /// </summary>
        public NcObservableCollection<NcDoNCSALESUNIT> SalesUnits
        {
            get { return mSalesUnits; }
        }

        /// <summary>
        /// All translation rows of all sales units and languages.
        /// </summary>
        public NcObservableCollection<NcDoNCSALESUNITTRAN> SalesUnitTranslations
        {
            get { return mSalesUnitTranslations; }
        }

        /// <summary>
        /// The sales unit of the setting "DefaultSalesUnitCode", or null.
        /// </summary>
        public NcDoNCSALESUNIT DefaultSalesUnit
        {
            get { return mSalesUnits.FirstOrDefault(s => s.Default); }
        }

        /// <summary>
        /// pKomplettNeuLaden: read sales units, translations and the default again; otherwise only
        /// the translations are set for the selected language.
        /// </summary>
        public void LoadSalesUnits(bool pKomplettNeuLaden)
        {
            List<NcDoNCSALESUNIT> tmpSalesUnits = mSalesUnits.ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                mSalesUnitTranslations.ReplaceRange(new NcDbNCSALESUNITTRAN(tmpSQLAnbieter).Select());
                mDefaultSalesUnitCode = new NcDbNCCOMMONSETTINGS(tmpSQLAnbieter).GetSettingsValue(StandardVerkaufseinheitSchluessel);
                tmpSalesUnits = new NcDbNCSALESUNIT(tmpSQLAnbieter).Select().ToList();
            }

            ILookup<string, NcDoNCSALESUNITTRAN> tmpTranslations = mSalesUnitTranslations.ToLookup(t => t.USalesUnitCode);
            foreach (NcDoNCSALESUNIT tmpDo in tmpSalesUnits)
            {
                tmpDo.StandardTranslation = UebersetzungSuchen(tmpTranslations[tmpDo.Code], t => t.USysLangCode, mStandardSprache)
                    ?? new NcDoNCSALESUNITTRAN { USalesUnitCode = tmpDo.Code, USysLangCode = StandardSprachCode, UTitle = string.Empty, UShortName = string.Empty };
                tmpDo.Translation = UebersetzungSuchen(tmpTranslations[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
                tmpDo.Default = !string.IsNullOrEmpty(mDefaultSalesUnitCode) && tmpDo.Code == mDefaultSalesUnitCode;
            }

            mSalesUnits.ReplaceRange(tmpSalesUnits.OrderBy(s => s.Title));
            OnPropertyChanged(nameof(DefaultSalesUnit));
        }

        #endregion

        #region Mengeneinheiten

        /// <summary>
        /// Units of measurement sorted by title; an unsaved standard translation is added as for
        /// Hersteller.
        /// </summary>
        public NcObservableCollection<NcDoNCUNITOFMEASUREMENT> UnitsOfMeasurement
        {
            get { return mUnitsOfMeasurement; }
        }

        /// <summary>
        /// All translation rows of all units and languages.
        /// </summary>
        public NcObservableCollection<NcDoNCUNITOFMEASURETRAN> UnitOfMeasurementTranslations
        {
            get { return mUnitOfMeasurementTranslations; }
        }

        /// <summary>
        /// All values of all units, linked to their unit and named "value short name".
        /// </summary>
        public NcObservableCollection<NcDoNCUNITOFMEASUREVAL> UnitOfMeasurementValues
        {
            get { return mUnitOfMeasurementValues; }
        }

        /// <summary>
        /// pKomplettNeuLaden: read units, translations and values again; otherwise only the
        /// translations and value names are set for the selected language.
        /// </summary>
        public void LoadUnitsOfMeasurement(bool pKomplettNeuLaden)
        {
            List<NcDoNCUNITOFMEASUREMENT> tmpUnits = mUnitsOfMeasurement.ToList();
            List<NcDoNCUNITOFMEASUREVAL> tmpValues = mUnitOfMeasurementValues.ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                mUnitOfMeasurementTranslations.ReplaceRange(new NcDbNCUNITOFMEASURETRAN(tmpSQLAnbieter).Select());
                tmpUnits = new NcDbNCUNITOFMEASUREMENT(tmpSQLAnbieter).Select().ToList();
                tmpValues = new NcDbNCUNITOFMEASUREVAL(tmpSQLAnbieter).Select().ToList();
            }

            ILookup<string, NcDoNCUNITOFMEASURETRAN> tmpTranslations = mUnitOfMeasurementTranslations.ToLookup(t => t.UUnitOfMeasureCode);
            foreach (NcDoNCUNITOFMEASUREMENT tmpDo in tmpUnits)
            {
                tmpDo.StandardTranslation = UebersetzungSuchen(tmpTranslations[tmpDo.Code], t => t.USysLangCode, mStandardSprache)
                    ?? new NcDoNCUNITOFMEASURETRAN { UUnitOfMeasureCode = tmpDo.Code, USysLangCode = StandardSprachCode, UTitle = string.Empty, UShortName = string.Empty };
                tmpDo.Translation = UebersetzungSuchen(tmpTranslations[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
            }

            foreach (NcDoNCUNITOFMEASUREVAL tmpValue in tmpValues)
            {
                tmpValue.UnitOfMeasurement = tmpUnits.FirstOrDefault(u => u.Code == tmpValue.UUnitOfMeasureCode);
                tmpValue.UnitValueName = tmpValue.UnitOfMeasurement != null ? tmpValue.UValue + " " + tmpValue.UnitOfMeasurement.ShortName : tmpValue.ToString();
            }

            mUnitsOfMeasurement.ReplaceRange(tmpUnits.OrderBy(u => u.Title));
            mUnitOfMeasurementValues.ReplaceRange(tmpValues.OrderBy(v => v.UnitOfMeasurement?.Title).ThenBy(v => v.UValue));
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Properties sorted by title with their type from UValueType; an unsaved standard
        /// translation is added as for Hersteller.
        /// </summary>
        public NcObservableCollection<NcDoNCPROPERTY> Eigenschaften
        {
            get { return mEigenschaften; }
        }

        /// <summary>
        /// All translation rows of all properties and languages.
        /// </summary>
        public NcObservableCollection<NcDoNCPROPERTYTRAN> EigenschaftenUebersetzungen
        {
            get { return mEigenschaftenUebersetzungen; }
        }

        /// <summary>
        /// The property types; Kuerzel is the value of U_ValueType.
        /// </summary>
        public NcObservableCollection<NcEigenschaftenTyp> EigenschaftenTypen
        {
            get { return mEigenschaftenTypen; }
        }

        /// <summary>
        /// Values of all properties sorted by U_Order. Loading refills the collection that is set
        /// here.
        /// </summary>
        public NcObservableCollection<NcDoNCPROPERTYVALUE> EigenschaftsWerte
        {
            get { return mEigenschaftsWerte; }
            set { SetField(ref mEigenschaftsWerte, value ?? new NcObservableCollection<NcDoNCPROPERTYVALUE>()); }
        }

        /// <summary>
        /// All translation rows of all property values and languages.
        /// </summary>
        public NcObservableCollection<NcDoNCPROPERTYVALUETRAN> EigenschaftsWerteUebersetzungen
        {
            get { return mEigenschaftsWerteUebersetzungen; }
        }

        /// <summary>
        /// pKomplettNeuLaden: read properties and translations again; otherwise only the
        /// translations are set for the selected language.
        /// </summary>
        public void EigenschaftenLaden(bool pKomplettNeuLaden)
        {
            List<NcDoNCPROPERTY> tmpEigenschaften = mEigenschaften.ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                mEigenschaftenUebersetzungen.ReplaceRange(new NcDbNCPROPERTYTRAN(tmpSQLAnbieter).Select());
                tmpEigenschaften = new NcDbNCPROPERTY(tmpSQLAnbieter).Select().ToList();
            }

            ILookup<string, NcDoNCPROPERTYTRAN> tmpUebersetzungen = mEigenschaftenUebersetzungen.ToLookup(t => t.UPropertyCode);
            foreach (NcDoNCPROPERTY tmpDo in tmpEigenschaften)
            {
                tmpDo.EigenschaftenTyp = mEigenschaftenTypen.FirstOrDefault(t => t.Kuerzel == tmpDo.UValueType);
                tmpDo.StandardUebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, mStandardSprache)
                    ?? new NcDoNCPROPERTYTRAN { UPropertyCode = tmpDo.Code, USysLangCode = StandardSprachCode, UTitle = string.Empty };
                tmpDo.Uebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
            }

            mEigenschaften.ReplaceRange(tmpEigenschaften.OrderBy(e => e.Title));
        }

        /// <summary>
        /// pKomplettNeuLaden: read property values and translations again; otherwise only the
        /// translations are set for the selected language.
        /// </summary>
        public void EigenschaftsWerteLaden(bool pKomplettNeuLaden)
        {
            List<NcDoNCPROPERTYVALUE> tmpWerte = mEigenschaftsWerte.ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                mEigenschaftsWerteUebersetzungen.ReplaceRange(new NcDbNCPROPERTYVALUETRAN(tmpSQLAnbieter).Select());
                tmpWerte = new NcDbNCPROPERTYVALUE(tmpSQLAnbieter).Select().ToList();
            }

            ILookup<string, NcDoNCPROPERTYVALUETRAN> tmpUebersetzungen = mEigenschaftsWerteUebersetzungen.ToLookup(t => t.UPropertyValueCode);
            foreach (NcDoNCPROPERTYVALUE tmpDo in tmpWerte)
            {
                tmpDo.StandardUebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, mStandardSprache);
                tmpDo.Uebersetzung = UebersetzungSuchen(tmpUebersetzungen[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
            }

            mEigenschaftsWerte.ReplaceRange(tmpWerte.OrderBy(w => w.UOrder ?? 0));
        }

        #endregion

        #region Kategorien

        /// <summary>
        /// Categories of the selected platform, linked to their parent and child categories; an
        /// unsaved standard translation is added as for Hersteller.
        /// </summary>
        public NcObservableCollection<NcKategorieVM> Kategorien
        {
            get { return mKategorien; }
        }

        /// <summary>
        /// Categories of the platform they are taken over from; empty without active takeover.
        /// </summary>
        public NcObservableCollection<NcKategorieVM> UebernahmeKategorien
        {
            get { return mUebernahmeKategorien; }
        }

        /// <summary>
        /// The selected platform takes its categories from KategorienUebernahmeSelektiertePlattform
        /// (setting "CategoryReferenceActiveFor:" plus platform code).
        /// </summary>
        public bool KategorienUebernahmeAktiv
        {
            get { return mKategorienUebernahmeAktiv; }
        }

        /// <summary>
        /// The entry of Plattformen stored as source platform of the selected platform (setting
        /// "CategoryReferencePlatformFor:" plus platform code), or null.
        /// </summary>
        public NcDoNCPLATFORM KategorienUebernahmeSelektiertePlattform
        {
            get { return mKategorienUebernahmeSelektiertePlattform; }
        }

        /// <summary>
        /// pKomplettNeuLaden: read the categories of the selected platform and of the takeover
        /// platform and all category translations again; otherwise only the translations are set for
        /// the selected language. The category view models are always new.
        /// </summary>
        public void KategorienLaden(bool pKomplettNeuLaden)
        {
            List<NcDoNCCATEGORY> tmpKategorien = mKategorien.Select(k => k.KategorieDo).ToList();
            List<NcDoNCCATEGORY> tmpUebernahmeKategorien = mUebernahmeKategorien.Select(k => k.KategorieDo).ToList();
            if (pKomplettNeuLaden)
            {
                NiSQLAnbieter tmpSQLAnbieter = new NcBusinessOneInterfaceItemModel();
                NcDbNCCATEGORY tmpDbKategorien = new NcDbNCCATEGORY(tmpSQLAnbieter);
                tmpKategorien = KategorienDerPlattform(tmpDbKategorien, mPlattform);
                tmpUebernahmeKategorien = KategorienDerPlattform(tmpDbKategorien, mKategorienUebernahmeAktiv ? mKategorienUebernahmeSelektiertePlattform : null);
                mKategorienUebersetzungen = new NcDbNCCATEGORYTRAN(tmpSQLAnbieter).Select();
            }

            ILookup<string, NcDoNCCATEGORYTRAN> tmpUebersetzungen = mKategorienUebersetzungen.ToLookup(t => t.UCategoryCode);
            mKategorien.ReplaceRange(KategorieBaumErstellen(tmpKategorien, tmpUebersetzungen));
            mUebernahmeKategorien.ReplaceRange(KategorieBaumErstellen(tmpUebernahmeKategorien, tmpUebersetzungen));
        }

        /// <summary>
        /// Reads the category takeover of the selected platform again, reloads the categories and
        /// raises UebernahmeOptionEvent.
        /// </summary>
        public void KategorienUebernahmeAktualisieren()
        {
            KategorienUebernahmeLesen();
            KategorienLaden(true);
            UebernahmeOptionEvent?.Invoke();
        }

        /// <summary>
        /// Reads the takeover settings of the selected platform. Takeover counts as active only with
        /// an existing source platform. Returns whether flag or source platform changed.
        /// </summary>
        private bool KategorienUebernahmeLesen()
        {
            bool tmpAktiv = false;
            NcDoNCPLATFORM tmpQuellPlattform = null;
            if (mPlattform != null)
            {
                NcDbNCCOMMONSETTINGS tmpDbEinstellungen = new NcDbNCCOMMONSETTINGS(new NcBusinessOneInterfaceItemModel());
                string tmpQuellCode = tmpDbEinstellungen.GetSettingsValue(UebernahmePlattformSchluessel + mPlattform.Code);
                if (!string.IsNullOrEmpty(tmpQuellCode))
                {
                    tmpQuellPlattform = mPlattformen.FirstOrDefault(p => p.Code == tmpQuellCode);
                }
                tmpAktiv = tmpQuellPlattform != null && NcDBCastHelper.DBStringToBool(tmpDbEinstellungen.GetSettingsValue(UebernahmeAktivSchluessel + mPlattform.Code));
            }

            bool tmpGeaendert = tmpAktiv != mKategorienUebernahmeAktiv || tmpQuellPlattform?.Code != mKategorienUebernahmeSelektiertePlattform?.Code;
            mKategorienUebernahmeAktiv = tmpAktiv;
            mKategorienUebernahmeSelektiertePlattform = tmpQuellPlattform;
            OnPropertyChanged(nameof(KategorienUebernahmeAktiv));
            OnPropertyChanged(nameof(KategorienUebernahmeSelektiertePlattform));
            return tmpGeaendert;
        }

        private static List<NcDoNCCATEGORY> KategorienDerPlattform(NcDbNCCATEGORY pDbKategorien, NcDoNCPLATFORM pPlattform)
        {
            if (pPlattform == null || string.IsNullOrEmpty(pPlattform.Code))
            {
                return new List<NcDoNCCATEGORY>();
            }
            return pDbKategorien.KategorienDerPlattformAbrufen(pPlattform.Code).ToList();
        }

        /// <summary>
        /// One view model per category, with translations set and linked by U_ParentCode.
        /// </summary>
        private List<NcKategorieVM> KategorieBaumErstellen(List<NcDoNCCATEGORY> pKategorien, ILookup<string, NcDoNCCATEGORYTRAN> pUebersetzungen)
        {
            List<NcKategorieVM> tmpKategorieVMs = new List<NcKategorieVM>();
            foreach (NcDoNCCATEGORY tmpDo in pKategorien)
            {
                tmpDo.StandardUebersetzung = UebersetzungSuchen(pUebersetzungen[tmpDo.Code], t => t.USysLangCode, mStandardSprache)
                    ?? new NcDoNCCATEGORYTRAN { UCategoryCode = tmpDo.Code, USysLangCode = StandardSprachCode, UTitle = string.Empty };
                tmpDo.Uebersetzung = UebersetzungSuchen(pUebersetzungen[tmpDo.Code], t => t.USysLangCode, UebersetzungsSprache);
                tmpKategorieVMs.Add(new NcKategorieVM(tmpDo));
            }

            Dictionary<string, NcKategorieVM> tmpNachCode = tmpKategorieVMs.Where(k => k.Code != null).GroupBy(k => k.Code).ToDictionary(g => g.Key, g => g.First());
            foreach (NcKategorieVM tmpKategorieVM in tmpKategorieVMs)
            {
                NcKategorieVM tmpUebergeordnet;
                if (!string.IsNullOrEmpty(tmpKategorieVM.ParentCode) && tmpNachCode.TryGetValue(tmpKategorieVM.ParentCode, out tmpUebergeordnet) && tmpUebergeordnet != tmpKategorieVM)
                {
                    tmpKategorieVM.UebergeordneteKategorie = tmpUebergeordnet;
                    tmpUebergeordnet.UntergeordneteKategorien.Add(tmpKategorieVM);
                }
            }
            return tmpKategorieVMs;
        }

        #endregion

        #region Feste Listen

        /// <summary>
        /// Business partner groups of the client (OCRG).
        /// </summary>
        public NcObservableCollection<NcDoOCRG> Kundengruppen
        {
            get { return mKundengruppen; }
        }

        /// <summary>
        /// Cross-selling types: A accessory, S similar, P spare part.
        /// </summary>
        public NcObservableCollection<NcCrossTypeVM> CrossSellingTypen
        {
            get { return mCrossSellingTypen; }
        }

        /// <summary>
        /// Lock list types of an item platform: B blacklist, W whitelist.
        /// </summary>
        public NcObservableCollection<NcLockTypes> Locktypes
        {
            get { return mLocktypes; }
        }

        #endregion
    }
}
