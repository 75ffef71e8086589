using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using BELVOZO.GalmeVio.SAP.BusinessOne.Framework.Common.Enumerations;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.ViewModel
{
    /// <summary>
    /// Basisklasse aller ViewModels: meldet Eigenschaftsänderungen an die Bindings und teilt sich
    /// mit den ViewModels einer View einen Anzeigemodus (ViewState). Eine Änderung mit
    /// pViewStateAendern setzt den gemeinsamen ViewState auf Bearbeiten.
    /// </summary>
    public class NcBaseVM : INotifyPropertyChanged
    {
        #region Felder

        private bool mUpdating = false;
        private NcViewState mViewState;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Signal an die View, sich zu schließen.
        /// </summary>
        public delegate void NdCloseView();
        public event NdCloseView CloseViewEvent;

        #endregion

        #region Konstruktoren

        /// <summary>
        /// ViewModel mit eigenem ViewState.
        /// </summary>
        public NcBaseVM()
        {
            mViewState = new NcViewState();
        }

        /// <summary>
        /// ViewModel, das den ViewState einer übergeordneten View teilt; null: ohne ViewState.
        /// </summary>
        public NcBaseVM(NcViewState pViewState)
        {
            mViewState = pViewState;
        }

        /// <summary>
        /// Übernimmt den ViewState eines anderen ViewModels oder einen ViewState; alles andere
        /// (auch null) gibt ein ViewModel ohne ViewState.
        /// </summary>
        public NcBaseVM(object pViewState)
        {
            mViewState = pViewState as NcViewState ?? (pViewState as NcBaseVM)?.ViewState;
        }

        #endregion

        #region Eigenschaften

        /// <summary>
        /// Anzeigemodus, den sich die ViewModels einer View teilen.
        /// </summary>
        public NcViewState ViewState
        {
            get { return mViewState; }
        }

        /// <summary>
        /// Gesetzt, solange das ViewModel Daten in größerem Umfang ändert (die View friert ein).
        /// </summary>
        public bool Updating
        {
            get { return mUpdating; }
            set
            {
                if (mUpdating == value)
                {
                    return;
                }
                mUpdating = value;
                OnPropertyChanged(nameof(Updating));
            }
        }

        #endregion

        #region Methoden

        /// <summary>
        /// Meldet die Änderung einer Eigenschaft an die Bindings.
        /// </summary>
        public virtual void OnPropertyChanged([CallerMemberName] string pPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(pPropertyName));
        }

        /// <summary>
        /// Setzt ein Feld und meldet die Eigenschaft (ohne propertyNames die aufrufende Eigenschaft).
        /// updating: die Änderung bearbeitet die Daten, der ViewState geht auf Bearbeiten.
        /// Gibt false zurück, wenn der Wert unverändert ist.
        /// </summary>
        protected bool SetField<T>(ref T pField, T pValue, bool updating = false, [CallerMemberName] string propertyName = null, params string[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(pField, pValue))
            {
                return false;
            }
            pField = pValue;
            FeldGeaendert(updating, propertyNames != null && propertyNames.Length > 0 ? propertyNames : new[] { propertyName });
            return true;
        }

        /// <summary>
        /// Wie SetField; updateRequiredFields: die Änderung bearbeitet die Daten.
        /// </summary>
        protected bool SetField<T>(ref T pField, T pValue, bool updateRequiredFields, string propertyName)
        {
            return SetField(ref pField, pValue, updateRequiredFields, propertyName, new string[0]);
        }

        /// <summary>
        /// Wie SetField; notifyAfterSettingValue: die Änderung bearbeitet die Daten.
        /// </summary>
        protected bool SetField<T>(ref T pField, T pValue, bool? notifyAfterSettingValue, [CallerMemberName] string propertyName = null)
        {
            return SetField(ref pField, pValue, notifyAfterSettingValue == true, propertyName, new string[0]);
        }

        /// <summary>
        /// Setzt eine Eigenschaft eines Datenobjekts (x =&gt; x.Eigenschaft) oder ersetzt das
        /// Datenobjekt selbst (x =&gt; x) im Feld dieses ViewModels, das es hält, und meldet die
        /// aufrufende Eigenschaft (oder pPropertyName).
        /// </summary>
        protected bool SetProperty<TObj, TVal>(TObj pObject, Expression<Func<TObj, TVal>> pProperty, TVal pValue, bool pViewStateAendern = false, [CallerMemberName] string pPropertyName = null)
        {
            if (pProperty.Body is ParameterExpression)
            {
                if (ReferenceEquals(pObject, pValue))
                {
                    return false;
                }
                FieldInfo tmpField = HaltendesFeld(pObject, typeof(TObj));
                if (tmpField == null)
                {
                    return false;
                }
                tmpField.SetValue(this, pValue);
            }
            else
            {
                var tmpMember = (PropertyInfo)((MemberExpression)pProperty.Body).Member;
                TVal tmpOld = pProperty.Compile()(pObject);
                if (EqualityComparer<TVal>.Default.Equals(tmpOld, pValue))
                {
                    return false;
                }
                tmpMember.SetValue(pObject, pValue);
            }
            FeldGeaendert(pViewStateAendern, new[] { pPropertyName });
            return true;
        }

        /// <summary>
        /// Das Feld dieses ViewModels, das pObject hält (bei null das erste leere Feld des Typs).
        /// </summary>
        private FieldInfo HaltendesFeld(object pObject, Type pType)
        {
            for (Type tmpType = GetType(); tmpType != null; tmpType = tmpType.BaseType)
            {
                foreach (FieldInfo tmpField in tmpType.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object tmpValue = tmpField.GetValue(this);
                    if (pObject != null ? ReferenceEquals(tmpValue, pObject) : tmpValue == null && tmpField.FieldType == pType)
                    {
                        return tmpField;
                    }
                }
            }
            return null;
        }

        private void FeldGeaendert(bool pViewStateAendern, IEnumerable<string> pPropertyNames)
        {
            if (pViewStateAendern && mViewState != null)
            {
                mViewState.ChangeViewState(NeViewState.Edit);
            }
            foreach (string tmpName in pPropertyNames.Where(n => n != null))
            {
                OnPropertyChanged(tmpName);
            }
        }

        /// <summary>
        /// Meldet alle Eigenschaften als geändert, damit die View alle Werte neu liest.
        /// </summary>
        public void ThrowAllOnPropertyChangedEvents()
        {
            foreach (PropertyInfo tmpProperty in GetType().GetProperties())
            {
                OnPropertyChanged(tmpProperty.Name);
            }
        }

        /// <summary>
        /// Schließt die View dieses ViewModels.
        /// </summary>
        public void CloseView()
        {
            CloseViewEvent?.Invoke();
        }

        /// <summary>
        /// Zeigt dem Benutzer einen Hinweis in der Statusleiste.
        /// </summary>
        public void ShowNotification(string pText)
        {
            NcEnvironment.SboApp.SetStatusBarMessage(pText, SAPbouiCOM.BoMessageTime.bmt_Medium, true);
        }

        #endregion
    }
}
