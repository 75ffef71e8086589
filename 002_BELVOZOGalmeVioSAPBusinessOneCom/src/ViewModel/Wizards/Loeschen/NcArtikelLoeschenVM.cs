/*
 * Deletes an article, its variant articles and the platform data linked to them. StartDelete
 * creates one SQL provider and passes it to every step. For the main article it first clears the
 * related data. Then, for each variant, it clears that variant's related data and deletes the
 * variant row. It deletes the main article row last. Any step that reports failure throws;
 * StartDelete catches the exception, shows it in a message box and returns false.
 */
using System;
using System.Collections.Generic;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Varianten;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Loeschen
{
    public class NcArtikelLoeschenVM : NcBaseVM
    {
        #region Felder
        /// <summary>
        /// Item code of the main article to delete. The constructor sets it, and StartDelete uses
        /// it for both the related-data cleanup and the final row delete.
        /// </summary>
        public string mZuLoeschenderItemCode = string.Empty;
        #endregion
        #region CTORS
        public NcArtikelLoeschenVM(string pItemCode) : base(null)
        {
            mZuLoeschenderItemCode = pItemCode;
        }
        #endregion
        #region Methoden
        /// <summary>
        /// Returns true only when the main article row is deleted. Every failed step throws inside
        /// the try, and the catch shows the error and returns false.
        /// </summary>
        internal bool StartDelete(IList<NcVarianteVM> pVarianten)
        {
            try
            {
                // This one provider instance is handed to every database helper used during the
                // run.
                NiSQLAnbieter cSQLAnbieter = new NcBusinessOneInterfaceItemModel();

                DeleteRelatedData(cSQLAnbieter, mZuLoeschenderItemCode);

                // With null, only the main article is deleted; an empty list has the same effect.
                if (pVarianten != null)
                {
                    foreach (NcVarianteVM variante in pVarianten)
                    {
                        DeleteRelatedData(cSQLAnbieter, variante.Artikelnummer);

                        NcDbNCITEM cNCItem_Variant = new NcDbNCITEM(cSQLAnbieter);
                        // A false result throws, so the remaining variants and the main article
                        // row are skipped. The catch below does not restore rows that were already
                        // deleted.
                        if (!cNCItem_Variant.Delete(variante.Artikelnummer))
                        {
                            throw new Exception("Der Variant-Artikel " + variante.Artikelnummer + " konnte nicht gelöscht werden!");
                        }
                    }
                }

                NcDbNCITEM cNCItem_Item = new NcDbNCITEM(cSQLAnbieter);
                // When this Delete returns false, nothing is thrown and no message appears; the
                // method ends at the final return false.
                if (cNCItem_Item.Delete(mZuLoeschenderItemCode))
                {
                    NcEnvironment.MessageBox("Der Löschvorgang wurde erfolgreich abgeschlossen!", NeMessageBoxType.Standard);
                    return true;
                }
            }
            catch (Exception exc)
            {
                NcEnvironment.MessageBox("Der Löschvorgang wurde leider nicht erfolgreich abgeschlossen!" + Environment.NewLine + " " + exc.Message + Environment.NewLine + " " + exc.StackTrace, NeMessageBoxType.Standard);
                return false;
            }

            return false;
        }

        /// <summary>
        /// Removes, per platform entry of the item, texts in every platform language, prices,
        /// images, categories, cross-selling, documents, item lock and properties, then the
        /// platform entry itself.
        /// </summary>
        internal void DeleteRelatedData(NiSQLAnbieter pSQLAnbieter, string pItemCode)
        {
            IList<NcDoNCITEMPLATFORM> cItemPlatforms = (new NcDbNCITEMPLATFORM(pSQLAnbieter)).GetByItemCode(pItemCode);
            // For each platform entry, every table keyed by the entry's Code is cleared before the
            // entry itself is removed at the end of the loop body.
            foreach (var tmpItemPlatform in cItemPlatforms)
            {
                // Texts are removed once for each language configured for the entry's platform.
                IList<NcDoNCLANGUAGE> cSprachen = (new NcDbNCLANGUAGE(pSQLAnbieter)).SprachenDerPlattformAbrufen(tmpItemPlatform.UPlatformCode);
                foreach (var tmpSprache in cSprachen)
                {
                    (new NcDbNCITEMTRAN(pSQLAnbieter)).RemoveTextByItemAndLanguage(tmpItemPlatform.Code, Convert.ToInt32(tmpSprache.USysLangCode));

                    if (!(new NcDbNCITEMTRAN(pSQLAnbieter)).RemoveTextByItemAndLanguage(tmpItemPlatform.Code, Convert.ToInt32(tmpSprache.USysLangCode)))
                    {
                        throw new Exception("Translation konnte nicht gelöscht werden!");
                    }

                }

                // Each Remove call reports failure by returning false. That result becomes an
                // exception with a message naming the data kind, which aborts the whole delete
                // run.
                if (!(new NcDbNCITEMPRICE(pSQLAnbieter)).RemoveAllFromPlatformItem(tmpItemPlatform.Code))
                {
                    throw new Exception("Preise konnten nicht gelöscht werden!");
                }

                if (!(new NcDbNCITEMIMAGE(pSQLAnbieter)).RemoveAllFromPlatformItem(tmpItemPlatform.Code))
                {
                    throw new Exception("Bilder konnten nicht gelöscht werden!");
                }

                if (!(new NcDbNCITEMCATEGORY(pSQLAnbieter)).RemoveAllFromPlatformItem(tmpItemPlatform.Code))
                {
                    throw new Exception("Kategorien konnten nicht gelöscht werden!");
                }

                if (!(new NcDbNCITEMCROSS(pSQLAnbieter)).RemoveAllFromPlatformItem(tmpItemPlatform.Code))
                {
                    throw new Exception("Cross-Selling Produkte konnten nicht gelöscht werden!");
                }
                if (!(new NcDbNCITEMDOCUMENT(pSQLAnbieter)).RemoveAllFromPlatformItem(tmpItemPlatform.Code))
                {
                    throw new Exception("Dokumente konnten nicht gelöscht werden!");
                }
                // The item lock (customer groups) of this platform entry.
                (new NcDbNCITEMBPGRPLIST(pSQLAnbieter)).DeleteByItemPlatformCode(tmpItemPlatform.Code);
                NcDbNCITEMPROPERTY cDbNCITEMPROPERTIES = new NcDbNCITEMPROPERTY(pSQLAnbieter);
                NcDbNCITEMPROPERTYVALUE cDbNCITEMPROPERTYVALUE = new NcDbNCITEMPROPERTYVALUE(pSQLAnbieter);
                IList<NcDoNCITEMPROPERTY> cItemProperties = cDbNCITEMPROPERTIES.GetByItemPlatformCode(tmpItemPlatform.Code);
                if (cItemProperties != null)
                {
                    foreach (var tmpItemProperty in cItemProperties)
                    {
                        // A property whose UVarRelevant is "y" in any letter case is kept. For
                        // example, "Y" becomes "y" and is skipped. Null stays null, which is not
                        // "y", so that property is deleted.
                        if (tmpItemProperty.UVarRelevant?.ToLower() != "y")
                        {
                            // Values are removed before the property row, so a failed value
                            // removal throws while the property still exists.
                            if (!cDbNCITEMPROPERTYVALUE.RemoveAllFromItemProperty(tmpItemProperty.Code))
                            {
                                throw new Exception("Item Property values konnten nicht gelöscht werden!");
                            }
                            cDbNCITEMPROPERTIES.DeleteSingle(tmpItemProperty);
                        }
                    }
                }

                // Removes the entry by item code and platform code, once all rows keyed by its
                // Code are gone.
                if (!(new NcDbNCITEMPLATFORM(pSQLAnbieter)).RemoveAllByItemCode(pItemCode, tmpItemPlatform.UPlatformCode))
                {
                    throw new Exception("Item Platform Daten konnten nicht gelöscht werden!");
                }
            }

        }
        #endregion
    }
}
