/*
 * Represents the final variant item with its property values and keeps a status text showing
 * whether every property has a value. Entries added through AddItemProperty are subscribed, so
 * each value change recomputes WerteOk. LoadPropertyValues fills missing values from the database.
 * It follows the item code through its platform record and item property to the property value and
 * its German translation. Each value it sets fires the change event and so updates the status.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using SAPbobsCOM;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren
{
    public class NcVarianteFinalVM: NcBaseVM
    {
        #region Eigenschaften SL
        private NcDoOITM mItem;

        /// <summary>
        /// Item must be set, because ItemCode and ItemName read straight from it.
        /// </summary>
        public string ItemCode
        {
            get { return mItem.ItemCode; }
            set { SetProperty(mItem, x => x.ItemCode, value); }
        }

        public string ItemName
        {
            get { return mItem.ItemName; }
            set { SetProperty(mItem, x => x.ItemName, value); }
        }
        #endregion

        #region zusätzliche Eigenschaften
        /// <summary>
        /// Stays "Fehler" until a subscribed entry reports a value change.
        /// </summary>
        private string mWerteOk = "Fehler";

        public string WerteOk
        {
            get { return mWerteOk; }
            set { SetField(ref mWerteOk, value); }
        }

        public NcDoOITM Item
        {
            get { return mItem; }
            set { SetField(ref mItem, value); }
        }

        private List<NcItemPropertyValueVM> mItemProperties = new List<NcItemPropertyValueVM>();

        public List<NcItemPropertyValueVM> ItemProperties
        {
            get { return mItemProperties; }
            // A list set here is not subscribed; only entries added through AddItemProperty update
            // WerteOk.
            set { SetField(ref mItemProperties, value); }
        }

        public void AddItemProperty(NcItemPropertyValueVM pVM)
        {
            pVM.PropertyValueChanged += new NcItemPropertyValueVM.PropertyValueChangedEvent(pVM_PropertyValueChanged);
            ItemProperties.Add(pVM);
        }

        public void RemoveItemProperty(NcItemPropertyValueVM pVM)
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in AddItemProperty; removing an entry does not recompute WerteOk.
            pVM.PropertyValueChanged -= new NcItemPropertyValueVM.PropertyValueChangedEvent(pVM_PropertyValueChanged);
            ItemProperties.Remove(pVM);
        }

        void pVM_PropertyValueChanged(object sender, EventArgs e)
        {
            string wert = "Fehler";
            // Compares the entry count with the count of entries that have a value; with three
            // entries and two values, 3 differs from 2 and the status is "Fehler", while an empty
            // list gives 0 equals 0 and "OK".
            if (ItemProperties.Count == ItemProperties.Where(t => t.Value != null).ToList().Count)
            {
                wert = "OK";
            } 
            WerteOk = wert;
        }
        #endregion

        public NcVarianteFinalVM(NcDoOITM pItem):base(null)
        {
            mItem = pItem;
        }

            /// <summary>
        /// Lädt nach, wenn Property ohne Wert vorhanden ist
        /// </summary>
        /// <param name="pSQLAnbieter"></param>
        internal void LoadPropertyValues(NiSQLAnbieter pSQLAnbieter)
        {
            // Each lookup below returns early when its record is missing, leaving all values as
            // they were.
            NcDbNCITEM DbItem = new NcDbNCITEM(pSQLAnbieter);
            NcDoNCITEM item = DbItem.GetByCode(ItemCode);

            if (item == null)
            {
                return;
            }

            NcDbNCITEMPLATFORM DBItemPlatform = new NcDbNCITEMPLATFORM(pSQLAnbieter);
            // Looks up the item's platform record under the key "1".
            NcDoNCITEMPLATFORM ncItemPlatform = DBItemPlatform.GetByPlatform(item.Code, "1");

            if (ncItemPlatform == null)
            {
                return;
            }

            NcDbNCITEMPROPERTY DbItemProperty = new NcDbNCITEMPROPERTY(pSQLAnbieter);
            NcDbNCPROPERTYVALUE DbPropValue = new NcDbNCPROPERTYVALUE(pSQLAnbieter);
            NcDbNCPROPERTYVALUETRAN DbPropValueTran = new NcDbNCPROPERTYVALUETRAN(pSQLAnbieter);
            foreach (NcItemPropertyValueVM itemprop in ItemProperties)
            {
                // Entries that already have a value, or that have no property, are left untouched.
                if (itemprop.Property != null && itemprop.Value == null)
                {
                    NcDoNCITEMPROPERTY property = DbItemProperty.GetByPropertyCode(ncItemPlatform.Code, itemprop.Property.UPropertyCode);
                    if ((property != null) && (!string.IsNullOrEmpty(property.UPropertyValueCode)))
                    {
                        NcDoNCPROPERTYVALUE propertyvalue = DbPropValue.GetByCode(property.UPropertyValueCode);
                        if (propertyvalue != null)
                        {
                            // Only the German translation is attached; without it the value is not
                            // set, even though the property value record exists.
                            NcDoNCPROPERTYVALUETRAN propertyvaluetran = DbPropValueTran.GetByLanguageCode(propertyvalue.Code, Convert.ToInt32(BoSuppLangs.ln_German));
                            
                            if (propertyvaluetran != null)
                            {
                                propertyvalue.StandardUebersetzung = propertyvaluetran;
                                // Setting Value raises PropertyValueChanged, so entries subscribed
                                // through AddItemProperty update WerteOk here.
                                itemprop.Value = propertyvalue;
                            }
                        }
                    }

                }
            }
        }
    }

}
