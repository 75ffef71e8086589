using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding.Grid;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding;
using SAPbouiCOM.Framework;
using SAPbouiCOM;
namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View
{
  /// <summary>
  ///   Basisklasse für SAP Views.
  /// </summary>
  public class NcUserFormBase : SAPbouiCOM.Framework.UserFormBase
    {
        /// <summary>
        ///   Liste von Bindings (für FormView)
        /// </summary>
        private List<NcBinding> mBindingItems = new List<NcBinding>();

        /// <summary>
        ///   Liste von angelegten UserDataSources (für FormView)
        /// </summary>
        private List<UserDataSource> mUserDataSources = new List<UserDataSource>();

        /// <summary>
        ///   Liste von angelegten DataTables (für FormView)
        /// </summary>
        private List<DataTable> mDataTables = new List<DataTable>();

        /// <summary>
        ///   Liste von angelegten ChooseFromList (für FormView)
        /// </summary>
        private List<ChooseFromList> mChooseFromLists = new List<ChooseFromList>();

        /// <summary>
        ///   TaskCompletionSource für das Schließen der View
        /// </summary>
        ///
        private TaskCompletionSource<bool> mFormClosedTCS;

        /// <summary>
        ///   Getter-Methode für die Liste der Bindings
        /// </summary>
        public List<NcBinding> BindingItems
        {
            get
            {
                return mBindingItems;
            }
        }

        /// <summary>
        ///   Getter-Methode für die Liste der angelegten UserDataSources
        /// </summary>
        public List<UserDataSource> UserDataSources
        {
            get
            {
                return mUserDataSources;
            }
        }

        /// <summary>
        ///   Getter-Methode für die Liste der angelegten DataTables
        /// </summary>
        public List<DataTable> DataTables
        {
            get
            {
                return mDataTables;
            }
        }

        /// <summary>
        ///   Getter-Methode für die Liste der angelegten ChooseFromLists
        /// </summary>
        public List<ChooseFromList> ChooseFromLists
        {
            get
            {
                return mChooseFromLists;
            }
        }

        /// <summary>
        ///   Konstruktor.
        /// </summary>
        public NcUserFormBase()
        {
            // Fenster zentrieren
            UIAPIRawForm.Left = (SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Width - UIAPIRawForm.Width) / 2;

            // Horizontal offset is half the free width, vertical offset a third of the free
            // height, so the window sits above centre. Example: desktop 1200 high, form 300 high
            // gives Top 300.
            UIAPIRawForm.Top = Convert.ToInt32((SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Height - UIAPIRawForm.Height) / 3);
            VisibleAfter += NcUserFormBase_VisibleAfter;
        }

        /// <summary>
        /// Nach dem Öffnen des Fensters wird das Fenster zentriert
        /// </summary>
        /// <param name="pVal"></param>
        private void NcUserFormBase_VisibleAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            try
            {
                // Fenster zentrieren
                UIAPIRawForm.Left = (SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Width - UIAPIRawForm.Width) / 2;

                // Same placement as in the constructor, repeated once the window is visible.
                UIAPIRawForm.Top = Convert.ToInt32((SAPbouiCOM.Framework.Application.SBO_Application.Desktop.Height - UIAPIRawForm.Height) / 3);
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Zentrieren des Fensters: {0}", ex.Message);
            }
        }


        #region Methods
        /// <summary>
        ///   Methode Fenster schließen
        /// </summary>
        public void CloseView()
        {
            try
            {
                UIAPIRawForm.Close();
            }
            catch (Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Schließen des Fensters: {0}", ex.Message);
            }
        }

        #endregion

        /// <summary>
        ///   Methode Form-Close
        /// </summary>
        /// <param name="pVal"> Event-Argument </param>
        protected override void OnFormCloseAfter(SAPbouiCOM.SBOItemEventArg pVal)
        {
            try
            {
                // The base handler runs first; the bindings are released afterwards.
                base.OnFormCloseAfter(pVal);

                // Wenn bereits davor ein ReleaseBinding aufgerufen wird, 
                // sind bindingItems null und somit darf hier auch nicht mehr über bindingItems iteriert werden
                // außerdem ist das Formular eh geschlossen, beim freigeben der bindings werden die Events aus entkoppelt, 
                // da sie eh nicht mehr angezeigt werden
                if (mBindingItems == null)
                {
                    // Returning here also skips completing the close task, so a caller waiting in
                    // ShowFormAsync would keep waiting.
                    return;
                }

                foreach (NcBinding tmpBinding in mBindingItems)
                {
                    // Each binding releases its own event hooks; UnBind ignores bindings no longer
                    // in the list.
                    UnBind(tmpBinding);
                }

                if(mFormClosedTCS != null)
                {
                    // SetResult throws if the task is already complete; the catch below logs that.
                    // It runs only after every binding has been released, so a caller resuming
                    // from ShowFormAsync finds the form unbound.
                    mFormClosedTCS.SetResult(true); // Task abschließen
                }
            }
            catch (Exception ex)
            {
               NcEnvironment.Log.Error(ex, "Fehler beim Freigeben des Fensters: {0}", ex.Message);
            }
        }

        #region Binding is only Base of User's View

        /// <summary>
        ///   Asynchrone Methode Bindungen vornehmen
        /// </summary>
        public virtual async Task BindControlsAsync()
        {
            // Does nothing by default; derived views override this to create their bindings.
            await Task.FromResult(0);
        }

        /// <summary>
        ///   Asynchrone Methode Bindung am Form für Property "Updating"
        /// </summary>
        public async Task BindFormFreezeValueAsync(NcBaseVM pVM, string pVMPropertyName)
        {
            NcFormFreezeValueBinding tmpBinding = new NcFormFreezeValueBinding(this, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            // Each binding is added to the list only after BindControlAsync succeeds, so a failed
            // binding is never released on close.
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        ///   Asynchrone Methode Bindung am Form für die Property "Updating" des ViewModels
        /// </summary>
        public async Task BindFormFreezeValueAsync(NcBaseVM pVM)
        {
            await BindFormFreezeValueAsync(pVM, nameof(NcBaseVM.Updating));
        }

        /// <summary>
        /// Despite the name this runs synchronously and does no binding work up front.
        /// </summary>
        public void BindFormCloseEventAsync(NcBaseVM pVM)
        {
            NcFormCloseEventBinding tmpBinding = new NcFormCloseEventBinding(this, pVM);
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        ///   Asynchrone Methode Bindung am Control vom Type EditText
        /// </summary>
        public async Task<NcControlBinding> BindEditTextValueAsync(EditText pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            NcEditTextValueBinding tmpBinding = new NcEditTextValueBinding(this, pControl, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
            return tmpBinding;
        }


        /// <summary>
        ///   Asynchrone Methode Bindung am Control vom Type Extended EditText
        /// </summary>
        public async Task<NcControlBinding> BindExtendedEditTextValueAsync(EditText pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            NcExtendedEditTextValueBinding tmpBinding = new NcExtendedEditTextValueBinding(this, pControl, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
            return tmpBinding;
        }


        /// <summary>
        ///   Asynchrone Methode Bindung am Control um u.a. die Enabled-Eigenschaft zu setzen
        /// </summary>
        public async Task BindControlEnabledAsync(Item pItem, NcBaseVM pVM, string pVMPropertyName)
        {
            NcControlEnabledBinding tmpBinding = new NcControlEnabledBinding(this, pItem, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }


        /// <summary>
        ///   Asynchrone Methode Bindung am Control um u.a. die Disabled-Eigenschaft zu setzen
        /// </summary>
        public async Task BindControlDisabledAsync(Item pItem, NcBaseVM pVM, string pVMPropertyName)
        {
            NcControlEnabledBinding tmpBinding = new NcControlEnabledBinding(this, pItem, pVM, pVMPropertyName, true);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        ///   Asynchrone Methode Bindung am Control vom Type CheckBox
        /// </summary>
        public async Task BindCheckBoxValueAsync(CheckBox pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            NcCheckBoxValueBinding tmpBinding = new NcCheckBoxValueBinding(this, pControl, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }


        /// <summary>
        ///   Asynchrone Methode Bindung am Control vom Type PictureBox
        /// </summary>
        public async Task BindPictureBoxValueAsync(PictureBox pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            NcPictureBoxValueBinding tmpBinding = new NcPictureBoxValueBinding(this, pControl, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }


        /// <summary>
        ///   Asynchrone Methode Bindung am Control vom Type ComboBox
        /// </summary>
        public async Task BindComboBoxValueAsync(ComboBox pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            // Set before the binding is created so the combo box shows value and description.
            pControl.ExpandType = BoExpandType.et_ValueDescription;
            NcComboBoxValueBinding tmpBinding = new NcComboBoxValueBinding(this, pControl, pVM, pVMPropertyName);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }


        /// <summary>
        /// Methode Bindung am Type ComboBox zur Übernahme
        /// der ValidValues aus dem ViewModel
        /// </summary>
        /// <param name="pControl">ComboBox</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der ValidValues-Property im VM</param>
        /// <param name="pSupportEmptyEntry">Leereintrag für Control außerhalb des VM unterstüzen</param>
        public void BindComboBoxValidValues(ComboBox pControl, NcBaseVM pVM, string pVMPropertyName, bool pSupportEmptyEntry = false)
        {
            // Same expand type as the value binding, so both bindings on one combo box agree.
            pControl.ExpandType = BoExpandType.et_ValueDescription;
            NcComboBoxValidValuesBinding tmpBinding = new NcComboBoxValidValuesBinding(this, pControl, pVM, pVMPropertyName, pSupportEmptyEntry);
            mBindingItems.Add(tmpBinding);
        }


        /// <summary>
        /// Methode Bindung am Type Button
        /// </summary>
        /// <param name="pControl">Button Control</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der ICommand-Property im VM</param>
        public NcControlBinding BindButtonCommand(Button pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            NcButtonCommandBinding tmpBinding = new NcButtonCommandBinding(this, pControl, pVM, pVMPropertyName);
            mBindingItems.Add(tmpBinding);
            return tmpBinding;
        }

        /// <summary>
        /// Methode Bindung am Type Matrix
        /// </summary>
        /// <param name="pControl">Grid-/Matrix-Control</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der Collection-Property (für ItemSource) im VM</param>
        public async Task BindGridValuesAsync(Grid pControl, NcBaseVM pVM, string pVMPropertyName, List<NcGridBaseColumn> pGridColumns)
        {
            NcGridValuesBinding tmpBinding = new NcGridValuesBinding(this, pControl, pVM, pVMPropertyName, pGridColumns);
            await tmpBinding.BindControlAsync();
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        /// Methode Bindung am Type Matrix ohne Properties
        /// </summary>
        /// <param name="pControl">Grid-/Matrix-Control</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der Collection-Property (für ItemSource) im VM</param>
        public void BindGridSelectedRow(Grid pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            // Rejects this binding if a multi-row selection binding for the same view model, grid
            // and property already exists; one grid property takes only one of the two selection
            // modes.
            if (mBindingItems.FirstOrDefault(b => b.GetType() == typeof(NcGridSelectedRowsBinding) && b.VM == pVM && (b as NcControlBinding).Control == pControl && (b as NcControlBinding).VMPropertyName == pVMPropertyName) != null)
            {
                throw new Exception("Es darf nur eine einzige Bindung durchgeführt werden");
            }

            NcGridSelectedRowBinding tmpBinding = new NcGridSelectedRowBinding(this, pControl, pVM, pVMPropertyName);
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        /// Methode Bindung am Type Matrix ohne Properties
        /// </summary>
        /// <param name="pControl">Grid-/Matrix-Control</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der Collection-Property (für ItemSource) im VM</param>
        public void BindGridSelectedRows(Grid pControl, NcBaseVM pVM, string pVMPropertyName)
        {
            // Mirror check of BindGridSelectedRow against an existing single-row selection
            // binding.
            if (mBindingItems.FirstOrDefault(b => b.GetType() == typeof(NcGridSelectedRowBinding) && b.VM == pVM && (b as NcControlBinding).Control == pControl && (b as NcControlBinding).VMPropertyName == pVMPropertyName) != null)
            {
                throw new Exception("Es darf nur eine einzige Bindung durchgeführt werden");
            }

            NcGridSelectedRowsBinding tmpBinding = new NcGridSelectedRowsBinding(this, pControl, pVM, pVMPropertyName);
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        /// Methode Bindung am Type Matrix auf Sortierung 
        /// </summary>
        /// <param name="pControl">Grid-/Matrix-Control</param>
        /// <param name="pVM">ViewModel</param>
        /// <param name="pVMPropertyName">Name der ICommand-Property im VM</param>
        /// <param name="pGridColumns">Liste mit Reihenfolge der Columns für SortParameter</param>
        public NcControlBinding BindGridSortCommand(Grid pControl, NcBaseVM pVM, string pVMPropertyName, List<NcGridBaseColumn> pGridColumns)
        {
            NcGridSortCommandBinding tmpBinding = new NcGridSortCommandBinding(this, pControl, pVM, pVMPropertyName, pGridColumns);
            mBindingItems.Add(tmpBinding);
            return tmpBinding;
        }

        /// <summary>
        /// Methode Bindung des Formularmodus am Type Button
        /// </summary>
        /// <param name="pControl">Button Control</param>
        /// <param name="pVM">ViewModel</param>
        public void BindFormMode(Button pControl, NcBaseVM pVM)
        {
            NcFormModeBinding tmpBinding = new NcFormModeBinding(this, pControl, pVM);
            mBindingItems.Add(tmpBinding);
        }

        /// <summary>
        /// Methode gibt das vorhandene UserDataSource-Objekt zurück
        /// </summary>
        /// <param name="pUID">UniqueID für UserDataSource</param>
        public UserDataSource GetExistingUserDataSource(string pUID)
        {
            // Returns null both for an empty list and for an unknown UID.
            if (UserDataSources.Count <= 0)
            {
                return null;
            }

            return UserDataSources.FirstOrDefault(u => u.UID == pUID);
        }


        /// <summary>
        /// Methode gibt das vorhandene DataTable-Objekt zurück
        /// </summary>
        /// <param name="pUniqueID">UniqueID für DataTable</param>
        public DataTable GetExistingDatatable(string pUniqueID)
        {
            if (DataTables.Count <= 0)
            {
                return null;
            }

            return DataTables.FirstOrDefault(u => u.UniqueID == pUniqueID);
        }


        /// <summary>
        /// Methode gibt das vorhandene ChooseFromList-Objekt zurück
        /// </summary>
        /// <param name="pUniqueID">UniqueID für ChooseFromList</param>
        public ChooseFromList GetExistingChooseFromList(string pUniqueID)
        {
            if (ChooseFromLists.Count <= 0)
            {
                return null;
            }

            return ChooseFromLists.FirstOrDefault(c => c.UniqueID == pUniqueID);
        }


        /// <summary>
        ///   Asynchrone Methode Fenster anzeigen
        /// </summary>
        /// <param name="pWarten"> bool-Wert ob auf die View gewartet werden soll, bis es geschlossen wird </param>
        public async Task ShowFormAsync(bool pWarten = true)
        {
            try
            {
                // A fresh source on each call; the argument true is only its async state object.
                // Completed in OnFormCloseAfter.
                mFormClosedTCS = new TaskCompletionSource<bool>(true);

                if (!pWarten)
                {
                    base.Show();
                }
                else
                {
                    base.Show();
                    // Waits until the form is closed; if the close handler never completes the
                    // source, this never returns.
                    await mFormClosedTCS.Task;
                }
            }
            catch (Exception ex)
            {
               NcEnvironment.Log.Error(ex, "Fehler beim Anzeigen des Fensters: {0}", ex.Message);
            }
        }

        /// <summary>
        ///   Methode Bindungen lösen
        /// </summary>
        /// <param name="pBinding"> Bindung bzw. Binding </param>
        public void UnBind(NcBinding pBinding)
        {
            if (pBinding == null)
            {
                return;
            }

            // Only bindings owned by this form are released.
            if (mBindingItems != null && mBindingItems.Contains(pBinding))
            {
                pBinding.ReleaseBinding();
            }
        }
        #endregion
    }
}
