using System.ComponentModel;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel
{
    /// <summary>
    /// Anzeigemodus einer View, den sich ihre ViewModels teilen; die View folgt ihm über
    /// PropertyChanged der Eigenschaft State (z. B. Beschriftung des OK-Buttons).
    /// </summary>
    public class NcViewState : INotifyPropertyChanged
    {
        private NeViewState mState = NeViewState.Unchanged;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Aktueller Anzeigemodus, zu Beginn Unchanged.
        /// </summary>
        public NeViewState State
        {
            get { return mState; }
        }

        /// <summary>
        /// Wechselt den Anzeigemodus und meldet den Wechsel.
        /// </summary>
        public void ChangeViewState(NeViewState pState)
        {
            if (mState == pState)
            {
                return;
            }
            mState = pState;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(State)));
        }
    }
}
