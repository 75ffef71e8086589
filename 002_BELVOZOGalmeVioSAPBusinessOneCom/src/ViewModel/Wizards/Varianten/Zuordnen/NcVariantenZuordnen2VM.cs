/*
 * Second step of a wizard that assigns existing items as variants of a master item. It shows the
 * variant list shared with the store view model and checks that every property of every variant
 * has a value. It also checks that no two variants, and no variant and an already stored slave
 * item of the master, carry the same value combination. Only then does it write data: per variant
 * it gets or creates the item row, sets its master item code, ensures a standard platform row and
 * inserts or updates one property row per property. The commands are only created in LoadData.
 */
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Artikelpflege.Eigenschaften;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Do;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.Interface.Db;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Interface;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zuordnen;
using BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.View.Wizards.Varianten.Zusammenfuehren;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.ComSuite.ViewModel.Wizards.Varianten.Zuordnen
{
    public class NcVariantenZuordnen2VM : NcBaseVM
    {
        private NcObservableCollection<NcVarianteFinalVM> mVarianten;
        private NcVarianteFinalVM mSelectedVariante;
        /// <summary>
        /// Store shared by all wizard steps; it supplies the master item code and receives the
        /// completed call at the end of Start.
        /// </summary>
        private NcVariantenZuordnenStoreVM mVM;

        public NcObservableCollection<NcVarianteFinalVM> Varianten
        {
            get { return mVarianten; }
            set { SetField(ref mVarianten, value); }
        }

        public NcVarianteFinalVM SelectedVariante
        {
            get { return mSelectedVariante; }
            set { SetField(ref mSelectedVariante, value); }
        }
        public ICommand PreviousCmd { get; protected set; }

        public ICommand StartCmd { get; protected set; }

        public ICommand CancelCmd { get; protected set; }

        public NcVariantenZuordnen2VM(NcVariantenZuordnenStoreVM pVM) : base()
        {
            // Takes the store's collection reference itself, so variants added or edited through
            // the store or step 1 appear here without copying.
            mVarianten = pVM.mVarianten;
            mVM = pVM;
        }

        public void LoadData()
        {
            // Until LoadData runs, PreviousCmd, StartCmd and CancelCmd are null.
            AddCommands();
        }

        private void AddCommands()
        {
            PreviousCmd = new NcCommand(Previous, PreviousCanExecute);
            StartCmd = new NcCommand(Start, StartCanExecute);
            CancelCmd = new NcCommand(Cancel, CancelCanExecute);
        }

        private bool CancelCanExecute(object pParameter)
        {
            return true;
        }

        private void Cancel(object pParameter)
        {
            CloseView();
        }

        private bool StartCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Works in three phases: every property value must be set, DublikatePruefen must pass, and
        /// only then is anything written; a failing check shows a message and returns before any
        /// database call.
        /// </summary>
        private void Start(object pParameter)
        {
            foreach(NcVarianteFinalVM variante in mVarianten)
            {
                foreach(NcItemPropertyValueVM itemProp in variante.ItemProperties)
                {
                    if(itemProp.Value == null)
                    {
                        ShowNotification("Es wurden nicht alle Werte zugeordnet.");
                        return;
                    }
                }
            }
            if (!DublikatePruefen())
                return;

            // One SQL provider serves all table accessors in the loop, and the static data
            // supplies the standard platform code used for every platform lookup.
            NiSQLAnbieter lSQLAnbieter = new NcBusinessOneInterfaceItemModel();
            NcDbNCITEM lDbNCITEM = new NcDbNCITEM(lSQLAnbieter);
            NcDbNCITEMPLATFORM lDbNCITEMPLATFORM = new NcDbNCITEMPLATFORM(lSQLAnbieter);
            NcStatischeDatenVM lStatischeDaten = new NcStatischeDatenVM();
            NcDbNCITEMCATEGORY lDbNCITEMCATEGORY = new NcDbNCITEMCATEGORY(lSQLAnbieter);

            foreach(NcVarianteFinalVM fv in this.Varianten)
            {
                NcDoNCITEM lDoItem = lDbNCITEM.GetByCode(fv.ItemCode);
                // An item code without a row gets a fresh row saved under that code, so the update
                // below has a row to work on.
                if(lDoItem == null)
                {
                    lDoItem = new NcDoNCITEM()
                    {
                    };
                    lDoItem.InitializeDo(NeDataSource.Keine, null, null);
                    lDbNCITEM.Save(lDoItem, fv.ItemCode);
                }

                // Every variant, new or existing, is linked to the wizard's master item.
                lDoItem.UMasterItemCode = mVM.mMasterItemCode;
                lDbNCITEM.Update(lDoItem);

                NcDoNCITEMPLATFORM lDoItemPlattform = lDbNCITEMPLATFORM.GetByPlatform(fv.ItemCode, lStatischeDaten.StandardPlattform.Code);
                // Only the standard platform is handled; a missing row gets a generated code used
                // as both Code and Name, MI as source for active flag, cross-selling and prices,
                // and empty document and image sources.
                if(lDoItemPlattform == null)
                {
                    lDoItemPlattform = new NcDoNCITEMPLATFORM();
                    string code = NcTableCodeGenerator.NewCode("NCITEMPLATFORM");
                    lDoItemPlattform.Code = code;
                    lDoItemPlattform.Name = code;
                    lDoItemPlattform.UItemCode = fv.ItemCode;
                    lDoItemPlattform.UPlatformCode = lStatischeDaten.StandardPlattform.Code;
                    lDoItemPlattform.UActiveSource = "MI";
                    lDoItemPlattform.UCrossSellingSource = "MI";
                    lDoItemPlattform.UDocumentsSource = "";
                    lDoItemPlattform.UImagesSource = "";
                    lDoItemPlattform.UPricesSource = "MI";
                    lDbNCITEMPLATFORM.Insert(lDoItemPlattform);
                }

                foreach(NcItemPropertyValueVM ipVM in fv.ItemProperties)
                {
                    NcDbNCITEMPROPERTY lDbNCITEMPROPERTY = new NcDbNCITEMPROPERTY(lSQLAnbieter);
                    // An existing row for this property under the item's standard platform is
                    // updated; otherwise a new row with a generated code is inserted and linked by
                    // platform code and property code.
                    NcDoNCITEMPROPERTY lDoNCITEMPROPERTY = GetPropertyValue(lDoItem, ipVM.Property.UPropertyCode);
                    bool lInsert = false;
                    if(lDoNCITEMPROPERTY == null)
                    {
                        lInsert = true;
                        lDoNCITEMPROPERTY = new NcDoNCITEMPROPERTY();
                        string codeProp = NcTableCodeGenerator.NewCode("NCITEMPROPERTY");
                        lDoNCITEMPROPERTY.Code = codeProp;
                        lDoNCITEMPROPERTY.Name = codeProp;
                        lDoNCITEMPROPERTY.UItemPlatformCode = lDoItemPlattform.Code;
                        lDoNCITEMPROPERTY.UPropertyCode = ipVM.Property.UPropertyCode;
                    }
                    // Both paths then take the chosen value code and mark the property as
                    // variant-relevant with Y.
                    lDoNCITEMPROPERTY.UPropertyValueCode = ipVM.Value.Code;
                    lDoNCITEMPROPERTY.UVarRelevant = "Y";
                    if (lInsert)
                        lDbNCITEMPROPERTY.Insert(lDoNCITEMPROPERTY, false);
                    else
                        lDbNCITEMPROPERTY.Update(lDoNCITEMPROPERTY, false);
                }
            }

            // The completed event fires only after all variants were written; the view closes
            // afterwards.
            mVM.FireWizardCompletedEvent();
            CloseView();
        }

        private int mDuplicates = 0;
        /// <summary>
        /// Runs two checks: first among the wizard's own variants, then against the slave items
        /// already stored for the master item; the first conflict found shows a message and returns
        /// false.
        /// </summary>
        private bool DublikatePruefen()
        {
            // Reset here because CheckConstellation only ever increments the counter.
            mDuplicates = 0;
            CheckConstellation();
            if(mDuplicates > 0)
            {
                NcEnvironment.MessageBox("Variantenkonflikt. Bitte überprüfen Sie Ihre Auswahl..", NeMessageBoxType.Standard);
                return false;
            }
            NcDbNCITEM dbNcItem = new NcDbNCITEM(new NcBusinessOneInterfaceItemModel());
            // Each new variant is compared with each existing slave; a slave lacking a value for
            // any of the variant's properties stops the check with a message.
            IList<NcDoNCITEM> existingItems = dbNcItem.SelectSlaves(mVM.mMasterItemCode);
            foreach (NcVarianteFinalVM variante in this.Varianten)
            {
                foreach(NcDoNCITEM eVar in existingItems)
                {
                    Dictionary<string, string> varValues = new Dictionary<string, string>();
                    Dictionary<string, string> eVarValues = new Dictionary<string, string>();

                    foreach (NcItemPropertyValueVM iVM in variante.ItemProperties)
                    {
                        varValues.Add(iVM.Property.UPropertyCode, iVM.Value.Code);
                        NcDoNCITEMPROPERTY existingProperty = GetPropertyValue(eVar, iVM.Property.UPropertyCode);
                        if (existingProperty == null || string.IsNullOrEmpty(existingProperty.UPropertyValueCode))
                        {
                            NcEnvironment.MessageBox($"Vorhandene Variante {eVar.Code} besitzt nicht die Eigenschaft \"{iVM.PropertyName}\".", NeMessageBoxType.Standard);
                            return false;
                        }
                        eVarValues.Add(iVM.Value.UPropertyCode, existingProperty.UPropertyValueCode);
                    }
                    // Equal maps mean the variant would repeat that slave's combination, for
                    // example Color=RED and Size=M on both.
                    if (DictEquals(varValues, eVarValues))
                    {
                        NcEnvironment.MessageBox($"Vorhandene Variante {eVar.Code} besitzt die selben Werte der Eigenschaften.", NeMessageBoxType.Standard);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Builds a map of property code to value code for the variant at pIndex, compares it with
        /// every variant of a different item code, then recurses to the next index. Every ordered
        /// pair is checked, so one equal pair adds 2 to mDuplicates; only whether the count is
        /// above zero matters.
        /// </summary>
        private void CheckConstellation(int pIndex = 0)
        {
            NcVarianteFinalVM lBaseVariante = mVarianten[pIndex];
            Dictionary<string, string> lBaseVariantenValues = new Dictionary<string, string>();
            foreach(NcItemPropertyValueVM ivm in lBaseVariante.ItemProperties)
            {
                lBaseVariantenValues.Add(ivm.Property.Code, ivm.Value.Code);
            }
            foreach(NcVarianteFinalVM lVariante in this.Varianten)
            {
                // Skipping by item code keeps a variant from matching itself.
                if (lVariante.ItemCode == lBaseVariante.ItemCode)
                    continue;

                Dictionary<string, string> lValues = new Dictionary<string, string>();
                foreach (NcItemPropertyValueVM lItemProperty in lVariante.ItemProperties)
                {
                    lValues.Add(lItemProperty.Property.Code, lItemProperty.Value.Code);
                }
                if(DictEquals(lBaseVariantenValues, lValues))
                {
                    mDuplicates++;
                }
            }
            if (pIndex + 1 < mVarianten.Count)
                CheckConstellation(pIndex + 1);
        }

        /// <summary>
        /// Resolves the property row in two lookups: the item's row for the standard platform, then
        /// the property row under that platform code; returns null when the item has no standard
        /// platform row.
        /// </summary>
        private NcDoNCITEMPROPERTY GetPropertyValue(NcDoNCITEM pItem, string pPropertyCode)
        {
            NiSQLAnbieter lSqlAnbieter = new NcBusinessOneInterfaceItemModel();
            NcDbNCITEMPLATFORM lDbNCITEMPLATFORM = new NcDbNCITEMPLATFORM(lSqlAnbieter);
            NcStatischeDatenVM lStaticDaten = new NcStatischeDatenVM();
            NcDoNCITEMPLATFORM lDoNCITEMPLATFORM = lDbNCITEMPLATFORM.GetByPlatform(pItem.Code, lStaticDaten.StandardPlattform.Code);
            if (lDoNCITEMPLATFORM == null)
                return null;
            NcDbNCITEMPROPERTY lDbNCITEMPROPERTY = new NcDbNCITEMPROPERTY(lSqlAnbieter);
            return lDbNCITEMPROPERTY.GetByPropertyCode(lDoNCITEMPLATFORM.Code, pPropertyCode);
        }

        /// <summary>
        /// Zwei Dictionaries werden miteinander verglichen
        /// </summary>
        private bool DictEquals(Dictionary<string, string> a, Dictionary<string, string> b)
        {
            // Equal counts plus every key of a found in b with an equal value means the maps are
            // equal regardless of order: {A:1,B:2} matches {B:2,A:1}, while {A:1} does not match
            // {A:2}.
            if (a.Count != b.Count)
                return false;

            foreach (KeyValuePair<string, string> pair in a)
            {
                string value;
                if (!b.TryGetValue(pair.Key, out value))
                    return false;
                if (!object.Equals(pair.Value, value))
                    return false;
            }
            return true;
        }


        private bool PreviousCanExecute(object pParameter)
        {
            return true;
        }

        /// <summary>
        /// Goes back by building a new step-1 view on the same store, so entries made so far
        /// remain; binding is waited for before showing, and this view closes afterwards.
        /// </summary>
        private void Previous(object pParameter)
        {
            var view = new NcVariantenZuordnenSchritt1(mVM);
            view.BindControlsAsync().Wait();
            view.Show();
            this.CloseView();
        }

        /// <summary>
        /// Opens the value selection for one variant, passing that variant's own ItemProperties
        /// collection and item name; Start later validates and saves the same collection.
        /// </summary>
        internal void OpenPropertyMapping(string pItemCode)
        {
            NcVarianteFinalVM variante = mVarianten.FirstOrDefault(v => v.ItemCode == pItemCode);
            var view = new NcPropertyValueSelection(variante.ItemProperties, variante.ItemName);
            view.BindControlsAsync().Wait();
            view.Show();
        }
    }
}
