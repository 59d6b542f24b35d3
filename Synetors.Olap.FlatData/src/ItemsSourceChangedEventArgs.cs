/*
 * Carries an items-source change notification: a snapshot of the source's items copied into a new
 * list at construction, the kind of change, and for collection changes the original
 * NotifyCollectionChangedEventArgs. A null source leaves ItemsSource null, and the collection args
 * default to null for resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Synetors.Olap.FlatData
{
    public class ItemsSourceChangedEventArgs : EventArgs
    {
        public ItemsSourceChangedEventArgs(IEnumerable itemsSource, ItemsSourceChangedAction action,
            NotifyCollectionChangedEventArgs collectionChangedEventArgs = null)
        {
            if (itemsSource != null)
            {
                // Because the items are copied, handlers see them as they were when the event was
                // raised, even if the source changes afterwards.
                ItemsSource = itemsSource.Cast<object>().ToList();
            }

            Action = action;
            CollectionChangedEventArgs = collectionChangedEventArgs;
        }

        public IList ItemsSource { get; private set; }
        public ItemsSourceChangedAction Action { get; private set; }
        public NotifyCollectionChangedEventArgs CollectionChangedEventArgs { get; private set; }
    }
}
