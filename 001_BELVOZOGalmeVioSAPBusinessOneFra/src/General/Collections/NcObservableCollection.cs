/*
 * Extends ObservableCollection so a whole range can be replaced or appended with a single Reset
 * notification, and reports every change a second time through CollectionChangedEvent as typed
 * lists of added and removed items. ReplaceRange and AddRange change the inner Items list
 * directly, raise Reset themselves, then fire the typed event; single-item changes reach the typed
 * event through the OnCollectionChanged override.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;

namespace BELVOZO.GalmeVio.SAP.BusinessOne.Framework.General.Collections
{
    /// <summary>
    /// ObservableCollection, die auch ganze Bereiche mit einer einzigen Änderungsmeldung ersetzt
    /// oder ergänzt und hinzugefügte und entfernte Elemente zusätzlich typisiert meldet.
    /// </summary>
    public class NcObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Meldet die hinzugefügten und entfernten Elemente einer Änderung.
        /// </summary>
        public delegate void NdCollectionChanged(List<T> pAddedItems, List<T> pRemovedItems);
        public event NdCollectionChanged CollectionChangedEvent;

        /// <summary>
        /// While set, OnCollectionChanged drops every notification.
        /// </summary>
        private bool mSuppressNotification = false;

        public NcObservableCollection()
        {
        }

        public NcObservableCollection(IEnumerable<T> pItems) : base(pItems ?? Enumerable.Empty<T>())
        {
        }

        /// <summary>
        /// Ersetzt den ganzen Inhalt; die Bindings bauen einmal neu auf.
        /// </summary>
        public void ReplaceRange(IEnumerable<T> pItems)
        {
            // Snapshot taken before Clear empties Items; for [a,b] replaced by [c] the typed event
            // reports added [c], removed [a,b].
            List<T> tmpRemoved = Items.ToList();
            List<T> tmpAdded = pItems == null ? new List<T>() : pItems.ToList();
            mSuppressNotification = true;
            try
            {
                Items.Clear();
                foreach (T tmpItem in tmpAdded)
                {
                    Items.Add(tmpItem);
                }
            }
            finally
            {
                // Cleared in finally so a throwing enumeration or add cannot leave all later
                // notifications swallowed.
                mSuppressNotification = false;
            }
            // Raised only after the flag is cleared, otherwise the override would drop it.
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            CollectionChangedEvent?.Invoke(tmpAdded, tmpRemoved);
        }

        /// <summary>
        /// Hängt mehrere Elemente mit einer Änderungsmeldung an.
        /// </summary>
        public void AddRange(IEnumerable<T> pItems)
        {
            // Copied once so pItems is enumerated a single time; null still raises a Reset with an
            // empty added list.
            List<T> tmpAdded = pItems == null ? new List<T>() : pItems.ToList();
            foreach (T tmpItem in tmpAdded)
            {
                Items.Add(tmpItem);
            }
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
            CollectionChangedEvent?.Invoke(tmpAdded, new List<T>());
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (mSuppressNotification)
            {
                return;
            }
            base.OnCollectionChanged(e);
            // Reset carries no item lists, so the range methods fire the typed event themselves.
            if (e.Action != NotifyCollectionChangedAction.Reset)
            {
                // Add has no OldItems and Remove no NewItems, so an empty list stands in for the
                // missing side.
                CollectionChangedEvent?.Invoke(e.NewItems == null ? new List<T>() : e.NewItems.Cast<T>().ToList(),
                                               e.OldItems == null ? new List<T>() : e.OldItems.Cast<T>().ToList());
            }
        }
    }
}
