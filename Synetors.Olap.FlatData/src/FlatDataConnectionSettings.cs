/*
 * Connection settings object for flat data: a WPF DependencyObject whose ItemsSource dependency
 * property holds the source collection. Its static constructor registers an OlapComposition of
 * parts in four OlapContainer instances, each keyed by this settings type. When ItemsSource is
 * replaced, the instance moves its CollectionChanged subscription from the old collection to the
 * new one and raises ItemsSourceChanged with a reset action. Later changes inside an observable
 * collection are forwarded with the CollectionChanged action. Listeners therefore see a reset on
 * every assignment, and incremental notifications only for sources that implement
 * INotifyCollectionChanged.
 */
using System;
using System.Windows;
using System.Collections.Specialized;
using System.Collections;

namespace Synetors.Olap.FlatData
{
    public class FlatDataConnectionSettings : DependencyObject, IFlatDataConnectionSettings, IConnectionSettings
    {
        /// <summary>
        /// Backing delegate for the explicit ItemsSourceChanged event; it is null while nobody is
        /// subscribed, which is why both raising sites check it.
        /// </summary>
        private EventHandler<ItemsSourceChangedEventArgs> _itemsSourceChanged;
        /// <summary>
        /// Registered with a change callback, so every assignment through the property or SetValue
        /// reaches OnItemsSourceChanged.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(FlatDataConnectionSettings), new PropertyMetadata(OnItemsSourceChanged));

        /// <summary>
        /// Runs once, before the first instance or static member is used, so the registrations
        /// exist by the time any settings object is created.
        /// </summary>
        static FlatDataConnectionSettings()
        {
            // Each composition lists part types, some added together with interface types passed
            // as arguments; FlatDataConnectionSettings is the registration key in all four
            // containers.
            OlapComposition viewModelComposition = new OlapComposition();
            viewModelComposition.AddOlapPart<FlatDataSource>(typeof(IDataProvider));
            viewModelComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            viewModelComposition.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IOlapViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), viewModelComposition);

            OlapComposition dataProviderComposition = new OlapComposition();
            dataProviderComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            dataProviderComposition.AddOlapPart<FlatDataConnectionSettings>();
            OlapContainer<IDataProvider>.Instance.Register(typeof(FlatDataConnectionSettings), dataProviderComposition);

            OlapComposition filterViewModelComposition = new OlapComposition();
            filterViewModelComposition.AddOlapPart<FlatDataFilterViewModel>(
                typeof(IOlapViewModel), typeof(IDataProvider), typeof(Data.ICube), typeof(Data.IHierarchy));
            filterViewModelComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            filterViewModelComposition.AddOlapPart<FlatDataConnectionSettings>();
            filterViewModelComposition.AddOlapPart<Data.Base.Cube>();
            filterViewModelComposition.AddOlapPart<Data.Base.Hierarchy>();
            OlapContainer<IFilterViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), filterViewModelComposition);

            OlapComposition measureViewModelComposition = new OlapComposition();
            measureViewModelComposition.AddOlapPart<BaseMeasureViewModel>(
                typeof(IOlapViewModel), typeof(IDataProvider), typeof(Data.ICube), typeof(Data.IMeasure));
            measureViewModelComposition.AddOlapPart<FlatDataModelProvider>(typeof(IConnectionSettings));
            measureViewModelComposition.AddOlapPart<FlatDataConnectionSettings>();
            measureViewModelComposition.AddOlapPart<Data.Base.Cube>();
            measureViewModelComposition.AddOlapPart<Data.Base.Measure>();
            OlapContainer<IMeasureViewModel>.Instance.Register(typeof(FlatDataConnectionSettings), measureViewModelComposition);

        }

        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged
        {
            add { _itemsSourceChanged = (EventHandler<ItemsSourceChangedEventArgs>)Delegate.Combine(_itemsSourceChanged, value); }
            remove { _itemsSourceChanged = (EventHandler<ItemsSourceChangedEventArgs>)Delegate.Remove(_itemsSourceChanged, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Copies the new value into ItemsSourceInternal before rewiring and notifying, so
        /// ItemsSourceChanged handlers can already read the new source there.
        /// </summary>
        private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            FlatDataConnectionSettings connectionSettings = d as FlatDataConnectionSettings;
            if (connectionSettings != null)
            {
                connectionSettings.ItemsSourceInternal = e.NewValue as IEnumerable;                
                connectionSettings.OnItemsSourceChangedImpl(e.NewValue, e.OldValue);
            }
        }

        /// <summary>
        /// Plain CLR copy of ItemsSource that only the change callback updates, so it can be read
        /// without GetValue.
        /// </summary>
        internal IEnumerable ItemsSourceInternal { get; set; }

        /// <summary>
        /// sender is the observed collection; the event args hold a snapshot of its current items
        /// along with the original notification.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (_itemsSourceChanged != null)
            {
                _itemsSourceChanged(this, new ItemsSourceChangedEventArgs((IEnumerable)sender, ItemsSourceChangedAction.CollectionChanged, e));
            }
        }

        /// <summary>
        /// Unsubscribing the old collection first means a replaced collection no longer raises
        /// events through this object; a null or non-observable value simply skips that step.
        /// </summary>
        private void OnItemsSourceChangedImpl(object newValue, object oldValue)
        {
            INotifyCollectionChanged newCollection = newValue as INotifyCollectionChanged;
            INotifyCollectionChanged oldCollection = oldValue as INotifyCollectionChanged;

            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= OnCollectionChanged;
            }
            if (newCollection != null)
            {
                newCollection.CollectionChanged += OnCollectionChanged;
            }

            // Raised after rewiring, also when the new value is null; in that case the args carry
            // a null ItemsSource.
            if (_itemsSourceChanged != null)
            {
                _itemsSourceChanged(this, new ItemsSourceChangedEventArgs((IEnumerable)newValue, ItemsSourceChangedAction.ItemsSourceReset));
            }
        }
    }
}
