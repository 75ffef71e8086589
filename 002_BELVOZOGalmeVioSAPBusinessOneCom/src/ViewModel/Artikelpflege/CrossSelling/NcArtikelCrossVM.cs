using System.Linq;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.CrossSelling
{
    /// <summary>
    /// ViewModel für die Darstellung der Cross Items
    /// </summary>
    public class NcArtikelCrossVM : NcBaseVM
    {
        #region Private Felder

        /// <summary>
        /// Referenz auf das Cross Item-Datenobjekt
        /// </summary>
        private NcDoNCITEMCROSS mArtikelCrossDo;

        /// <summary>
        /// Ref; aufs Hauptviewmodel
        /// </summary>
        private NcCrossSellingArtikelpflegeVM mCrossSellingArtikelpflegeVM;

        #endregion

        #region Konstruktor 

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="NcArtikelCrossVM"/> Klasse.
        /// </summary>
        /// <param name="pCrossItem">Ein Verweis auf das Cross Item-Datenobjekt</param> 
        /// <param name="pCrossSellingArtikelpflegeVM">Ein Verweis auf das Haupt-ViewModel für Artikelpflege Cross Selling</param>
        public NcArtikelCrossVM(NcDoNCITEMCROSS pCrossItem, NcCrossSellingArtikelpflegeVM pCrossSellingArtikelpflegeVM) : base(pCrossSellingArtikelpflegeVM?.ArtikelpflegeVM?.ViewState)
        {
            // The data object is kept as given, so changes through this wrapper go straight into
            // the object that is saved.
            mArtikelCrossDo = pCrossItem;
            // Needed to resolve the cross type against the static data of the main view model.
            mCrossSellingArtikelpflegeVM = pCrossSellingArtikelpflegeVM;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Referenz auf das Datenobjekt
        /// </summary>
        public NcDoNCITEMCROSS CrossDo
        {
            set
            {
                // Replaces the wrapped object through the framework helper without marking the
                // view as changed.
                SetProperty(mArtikelCrossDo, x => x, value, false);
            }

            get
            {
                return mArtikelCrossDo;
            }
        }

        /// <summary>
        /// Liefert und setzt den Cross Item Code
        /// </summary>
        public string Artikelnummer
        {
            set
            {
                // Changing the item code does not mark the view as changed and does not re-sort
                // the list.
                SetProperty(mArtikelCrossDo, x => x.UCrossItemCode, value, false);
            }

            get
            {
                return mArtikelCrossDo.UCrossItemCode;
            }
        }

        /// <summary>
        /// Liefert und setzt die Cross-Type
        /// </summary>
        public NcCrossTypeVM CrossSellingType
        {
            set
            {
                // Only the type code is stored; a null value throws here.
                SetProperty(mArtikelCrossDo, x => x.UCrossType, value.Value, true);
            }

            get
            {
                // Returns null when the stored code matches none of the known cross selling types.
                return mCrossSellingArtikelpflegeVM.ArtikelpflegeVM.StatischeDaten.CrossSellingTypen.FirstOrDefault(t => t.Value == mArtikelCrossDo.UCrossType);
            }
        }

        #endregion
    }
}
