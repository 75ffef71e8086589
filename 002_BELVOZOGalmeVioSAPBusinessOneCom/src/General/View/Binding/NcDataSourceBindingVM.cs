using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.General.View.Binding
{
    /// <summary>
    /// ViewModel-Class für Datenquelle-Feld, welches für das ViewModel-Objekt gebunden ist.
    /// </summary>
    public class NcDataSourceBindingVM : NcBaseVM
    {
        #region SourceList Liste
        /// <summary>
        /// Lazily filled, process-wide list shared by all forms. Bindings match entries by their
        /// DataSource value.
        /// </summary>
        private static List<NcDataSourceBindingItem> mDataSourceBindingItems;

        /// <summary>
        /// Gibt die Liste der aufzählenden Typen zurück, die in der Datenquelleauswahl dargestellt werden sollen.
        /// </summary>
        public static List<NcDataSourceBindingItem> DataSourceBindingItems
        {
            get
            {
                // The check is not locked, so the first access from two threads at once could
                // build the list twice.
                if (mDataSourceBindingItems == null)
                    DataSourceBindingItemsLaden();

                return mDataSourceBindingItems;
            }
        }
        #endregion

        #region Aktive Datenquelle Liste
        private List<NcDataSourceBindingItem> mAktiveDataSourceBindingItems = new List<NcDataSourceBindingItem>();
        #endregion

        #region Constructor

        /// <summary>
        /// Konstruktor
        /// </summary>
        public NcDataSourceBindingVM() : base((NcViewState)null)
        {
        }
        #endregion

        #region Verwaltungsmethoden
        /// <summary>
        /// Erzeugt Eigenschaft DataSourceBindingItems (SourceList)
        /// </summary>
        private static void DataSourceBindingItemsLaden()
        {
            mDataSourceBindingItems = new List<NcDataSourceBindingItem>();

            // One entry per enum member, in declaration order, so a new NeDataSource member shows
            // up in every data-source combo box.
            foreach (NeDataSource tmpDataSourceValue in Enum.GetValues(typeof(NeDataSource)))
            {
                mDataSourceBindingItems.Add(new NcDataSourceBindingItem(tmpDataSourceValue));
            }
        }
        #endregion
    }
}
