using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalmeVio.SAP.BusinessOne.Framework.General.Helper;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View
{
    /// <summary>
  ///   Klasse definiert den ViewService der für View-Funktionen benötigt wird z.B. um View-Errstellen / anzeigen
  /// </summary>
  public class NcViewService
    {
        /// <summary>
        ///   Liste der ViewServiceItems
        /// </summary>
        private List<NcViewServiceItem> mViewServiceItems = new List<NcViewServiceItem>();

        /// <summary>
        ///   Getter-Methode für die Liste der ViewServiceItems
        /// </summary>
        public List<NcViewServiceItem> ViewServiceItems
        {
            get
            {
                return mViewServiceItems;
            }
        }

        /// <summary>
        ///   Methode zum Hinzufügen eines ViewService-Items (ViewType => ViewModelType)
        /// </summary>
        /// <param name="pViewModelType"> ViewModel Type </param>
        /// <param name="pViewType"> View Type </param>
        /// <param name="pID"> ID </param>
        public void AddViewModelTypeToViewType(Type pViewModelType, Type pViewType, string pID = null)
        {
            // Lookup key is the pair (view-model type, ID); exact type match only, so a derived
            // view-model type needs its own entry. A null ID matches only entries registered with
            // a null ID.
            var item = mViewServiceItems.FirstOrDefault(v => v.ViewModelType == pViewModelType && v.ID == pID);
            // Registering the same pair twice replaces the view type instead of adding a
            // duplicate, so the last registration wins.
            if (item != null)
            {
                // ViewType nachfüttern, wenn nicht abgebildet
                item.ViewType = pViewType;
            }
            else
            {
                // Stattdessen neuen Eintrag erstellen
                ViewServiceItems.Add(new NcViewServiceItem(pViewModelType, pViewType, pID));
            }
        }

        /// <summary>
        ///   Methode View erstellen (zu einem ViewModel)
        /// </summary>
        /// <param name="pViewModel"> ViewModel </param>
        /// <param name="pID"> ID </param>
        public async Task<NcUserFormBase> ViewErstellenAsync(object pViewModel, string pID = null)
        {
            // A null view model throws NullReferenceException here, before the lookup.
            Type tmpViewModelType = pViewModel.GetType();
            var tmpViewServiceItem = mViewServiceItems.FirstOrDefault(v => v.ViewModelType == tmpViewModelType && v.ID == pID);
            if (tmpViewServiceItem == null)
            {
                // Thrown when no entry matches both the runtime type and the ID.
                throw new ArgumentException("Viewmodel unbekannt!");
            }

            // View über TypeTypeItem.ViewType erstellen auf dem ViewModel-Object
            // -> Übergabe an Konstruktor
            NcUserFormBase tmpForm = (NcUserFormBase) Activator.CreateInstance(tmpViewServiceItem.ViewType, new object[] { pViewModel });
            // Bindings are made only after construction, so the form's constructor cannot rely on
            // them.
            await tmpForm.BindControlsAsync();
            return tmpForm;
        }

        /// <summary>
        ///   Methode View erstellen und anzeigen (zu einem ViewModel)
        /// </summary>
        /// <param name="pViewModel"> ViewModel </param>
        /// <param name="pID"> ID </param>
        /// <param name="pAufViewWarten"> Warten bis die View geschlossen wird </param>
        public async Task ViewErstellenUndAnzeigenAsync(object pViewModel, string pID = null, bool pAufViewWarten = false)
        {
            try
            {
                // Any exception from lookup, construction, binding or showing ends up in the catch
                // below and is only logged, so callers never see a failure and the returned task
                // still completes.
                NcUserFormBase tmpForm = await ViewErstellenAsync(pViewModel, pID);
                await tmpForm.ShowFormAsync(pAufViewWarten);
            }
            catch (Exception ex)
            {
                // Only the message is logged, the stack trace is lost.
                NcMigrationLogger.WriteErrorLocal(ex.Message);
            }
        }
    }
}
