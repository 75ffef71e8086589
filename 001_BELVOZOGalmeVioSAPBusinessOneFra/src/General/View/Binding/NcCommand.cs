/*
 * Wraps an execute action and an optional can-execute predicate as an ICommand for the binding
 * classes. Exceptions from either delegate, and from CanExecuteChanged handlers, are caught and
 * logged instead of reaching the caller.
 */
using System;
using System.Windows.Input;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.View.Binding
{
    public class NcCommand : ICommand
    {
        private Action<object> mExecuteDelegate;
        private Predicate<object> mCanExecuteDelegate;
        
        public event EventHandler CanExecuteChanged;

        #region Constructors
        public NcCommand(Action<object> pExecute) : this(pExecute, null)
        {
        }

        public NcCommand(Action<object> pExecute, Predicate<object> pCanExecute)
        {
            mExecuteDelegate = pExecute;
            mCanExecuteDelegate = pCanExecute;
        }
        #endregion

        #region Commands
        public bool CanExecute(object pParameter)
        {
            try
            {
                // Without a predicate the command is always executable.
                if (mCanExecuteDelegate == null)
                    return true;
                return mCanExecuteDelegate(pParameter);
            }
            catch (System.Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Prüfen ob der Command ausgeführt werden darf: {0}", ex.Message);
                // A failing predicate counts as not executable, so a button bound through
                // SetCanExecute becomes disabled.
                return false;
            }
        }

        public void Execute(object pParameter)
        {
            try
            {
                // A null action makes Execute a no-op.
                if (mExecuteDelegate != null)
                    mExecuteDelegate(pParameter);
            }
            catch (System.Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler beim Ausführen des Commands: {0}", ex.Message);
            }
        }

        /// <summary>
        /// Raises CanExecuteChanged with this command as sender. Bindings subscribed to it re-read
        /// CanExecute and update their control's Enabled state.
        /// </summary>
        public void OnCanExecuteChanged()
        {
            try
            {
                if (this.CanExecuteChanged != null)
                    this.CanExecuteChanged(this, EventArgs.Empty);
            }
            catch (System.Exception ex)
            {
                NcEnvironment.Log.Error(ex, "Fehler bei Mitteilung das sich der Ausführungsstatus des Commands geändert hat: {0}", ex.Message);
            }
        }
        #endregion
    }
}
