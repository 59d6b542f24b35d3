using System.ComponentModel;
using System.Windows;
using System.Collections;
using Impl = Synetors.Controls.DataSource.Implementation;


namespace Synetors.Controls
{
    /// <summary>
    /// <para>For internal use only.</para>
    /// <para>Provides a base implementation of the IDataSource interface and adapts it to WPF.</para>
    /// </summary>
	public class BaseDataSource : DependencyObject, IDataSource, ISupportsDataChangeNotifications, IExternalDataSource
    {
        /// <summary>
        /// The inner object that does the real work. Every property and request on this wrapper is
        /// forwarded to it, and its own property changes are copied back onto the matching
        /// dependency properties.
        /// </summary>
        private Impl.BaseDataSource _BaseDataSourceImplementation;
        /// <summary>
        /// Handlers added to Initialized are held here. The wrapper subscribes to the inner
        /// Initialized event only while this list is non-empty.
        /// </summary>
        private DataSourceInitializedHandler _initialized;


        /// <summary>
        /// Derived classes declare their own Implementation of a narrower type, which hides this
        /// one. Code inside BaseDataSource always reaches the base-typed implementation through
        /// this property.
        /// </summary>
        internal Impl.BaseDataSource Implementation
        {
            get { return _BaseDataSourceImplementation; }
        }

        /// <summary>
        /// The same inner object is also kept by the derived wrapper under its narrower type. Both
        /// wrappers' property-change handlers then listen to that one object.
        /// </summary>
        internal BaseDataSource( Impl.BaseDataSource BaseDataSourceImpl )
        {
            _BaseDataSourceImplementation = BaseDataSourceImpl;
            
            // The derived constructor's listener is only attached after this base constructor
            // returns. Inner changes raised during base setup are therefore mirrored only by the
            // base handler.
            if (_BaseDataSourceImplementation != null)
			{
                ((INotifyPropertyChanged)_BaseDataSourceImplementation).PropertyChanged += new PropertyChangedEventHandler(_BaseDataSourceImplementation_PropertyChanged);
			}

            // This must run after the PropertyChanged subscription. Setting ExecutionContext here
            // can raise a change on the inner object, and that change has to reach the handler so
            // the ExecutionContext dependency property picks up the dispatcher-based context.
            this.OnCreateBaseDataSource();
        }
        
        /// <summary>
        /// This holds the name of the property currently being pushed from a dependency property
        /// into the inner object, or null. While it is set, a change notification for that same
        /// name is not copied back. This keeps one write from bouncing between the two sides.
        /// </summary>
        internal string BaseDataSourceCurrentlyWritingPropertyName { get; set; }


        #region Public Properties

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="DesiredFirstVisibleIndex"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty DesiredFirstVisibleIndexProperty = DependencyProperty.Register("DesiredFirstVisibleIndex", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// Every callback below follows the same order: mark the name, write the inner value,
			// then clear the mark. If the inner setter throws, the mark stays set until the next
			// write, and changes for that name are not mirrored back meanwhile.
			int newValue = (int)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "DesiredFirstVisibleIndex";

			((BaseDataSource)sender)._BaseDataSourceImplementation.DesiredFirstVisibleIndex = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the desired index in the data source that should be first visible to the end-user.</para>
		/// </summary>
		public int DesiredFirstVisibleIndex
		{
			get { return (int)GetValue( DesiredFirstVisibleIndexProperty ); }
			set { this.SetValue(DesiredFirstVisibleIndexProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="DesiredLastVisibleIndex"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty DesiredLastVisibleIndexProperty = DependencyProperty.Register("DesiredLastVisibleIndex", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// This uses the same mark, write, clear order as DesiredFirstVisibleIndex, so the
			// inner echo of this name is ignored.
			int newValue = (int)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "DesiredLastVisibleIndex";

            ((BaseDataSource)sender)._BaseDataSourceImplementation.DesiredLastVisibleIndex = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the desired index in the data source that should be last visible to the end-user.</para>
		/// </summary>
		public int DesiredLastVisibleIndex
		{
			get { return (int)GetValue( DesiredLastVisibleIndexProperty ); }
			set { this.SetValue(DesiredLastVisibleIndexProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="ActualDesiredFirstVisibleIndex"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty ActualDesiredFirstVisibleIndexProperty = DependencyProperty.Register("ActualDesiredFirstVisibleIndex", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// ActualDesiredFirstVisibleIndex has a public setter, and VirtualDataSource's
			// enumerator also writes it. Each write goes to the inner object through this
			// callback.
			int newValue = (int)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "ActualDesiredFirstVisibleIndex";

            ((BaseDataSource)sender)._BaseDataSourceImplementation.ActualDesiredFirstVisibleIndex = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the actual index in the data source that is first visible to the end-user.</para>
		/// </summary>
		public int ActualDesiredFirstVisibleIndex
		{
			get { return (int)GetValue( ActualDesiredFirstVisibleIndexProperty ); }
			set { this.SetValue(ActualDesiredFirstVisibleIndexProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="ActualDesiredLastVisibleIndex"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty ActualDesiredLastVisibleIndexProperty = DependencyProperty.Register("ActualDesiredLastVisibleIndex", typeof(int), typeof(BaseDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// This uses the same guarded write as the other visible-index properties.
			// VirtualDataSource's enumerator moves it forward one step per item once past the
			// first page.
			int newValue = (int)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "ActualDesiredLastVisibleIndex";

            ((BaseDataSource)sender)._BaseDataSourceImplementation.ActualDesiredLastVisibleIndex = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the actual index in the data source that is last visible to the end-user.</para>
		/// </summary>
		public int ActualDesiredLastVisibleIndex
		{
			get { return (int)GetValue( ActualDesiredLastVisibleIndexProperty ); }
			set { this.SetValue(ActualDesiredLastVisibleIndexProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="UpdateNotifier"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty UpdateNotifierProperty = DependencyProperty.Register("UpdateNotifier", typeof(IDataSourceUpdateNotifier), typeof(BaseDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// A null notifier is passed through to the inner object unchanged.
			IDataSourceUpdateNotifier newValue = (IDataSourceUpdateNotifier)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "UpdateNotifier";

			((BaseDataSource)sender)._BaseDataSourceImplementation.UpdateNotifier = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the IDataSourceUpdateNotifier implementation that handles data change notifications for the data source.</para>
		/// </summary>
		public IDataSourceUpdateNotifier UpdateNotifier
		{
			get { return (IDataSourceUpdateNotifier)GetValue( UpdateNotifierProperty ); }
			set { this.SetValue(UpdateNotifierProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="ExecutionContext"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ExecutionContextProperty = DependencyProperty.Register("ExecutionContext", typeof(IDataSourceExecutionContext), typeof(BaseDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// OnCreateBaseDataSource gives the inner object a context bound to this object's
			// Dispatcher. That context then comes back here through the mirror handler. Assigning
			// this property replaces that context.
			IDataSourceExecutionContext newValue = (IDataSourceExecutionContext)e.NewValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = "ExecutionContext";

			((BaseDataSource)sender)._BaseDataSourceImplementation.ExecutionContext = newValue;

            ((BaseDataSource)sender).BaseDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets/sets the IDataSourceExecutionContext implementation that specifies how to execute and invoke callbacks based on the originating thread.</para>
		/// </summary>
		public IDataSourceExecutionContext ExecutionContext
		{
			get { return (IDataSourceExecutionContext)GetValue( ExecutionContextProperty ); }
			set { this.SetValue(ExecutionContextProperty, value); }
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets whether requesting the full section information forces the data to load.</para>
		/// </summary>
		public bool FullSectionInformationWillForceLoad
		{
			// This is read straight from the inner object, with no dependency property behind it,
			// so bindings get no change notification for it.
			get { return this.Implementation.FullSectionInformationWillForceLoad; }
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets whether the data source has been initialized.</para>
		/// </summary>
		public bool IsInitialized
		{
			// This is read live from the inner object and has no dependency property or change
			// notification. Use the Initialized event to learn when it becomes true.
			get { return this.Implementation.IsInitialized; }
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets whether the data source is virtual.</para>
		/// </summary>
		public bool IsVirtual
		{
			// This is read live from the inner object. It has no backing dependency property.
			get { return this.Implementation.IsVirtual; }
		}

        #endregion //Public Properties


		#region Events

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Occurs when the data source has been initialized.</para>
		/// </summary>
		public event DataSourceInitializedHandler Initialized
		{
			add
			{
				// The inner event is subscribed once, on the transition from no handlers to at
				// least one. Re-adding the same handler does not subscribe the inner event twice.
				bool hadHandlers = _initialized != null;
				_initialized += value;
				// Adding a null handler leaves _initialized null, so nothing is subscribed.
				if (!hadHandlers && _initialized != null)
				{
					this.Implementation.Initialized += new DataSourceInitializedHandler(Implementation_Initialized);
				}
			}
			remove
			{
				// The inner event is unsubscribed only when the last relayed handler is removed.
				// This avoids keeping the inner subscription alive when nobody is listening.
				bool hadHandlers = _initialized != null;
				_initialized -= value;
				if (hadHandlers && _initialized == null)
				{
					// A new delegate instance works for removal because delegates compare equal
					// when their target and method are the same.
					this.Implementation.Initialized -= new DataSourceInitializedHandler(Implementation_Initialized);
				}
			}
		}

		#endregion //Events


		#region Public Methods

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the section information of the data source.</para>
		/// </summary>
		public ISectionInformation[] GetSectionInformation()
		{
			// All request methods below pass straight to the inner object. Index range checks,
			// empty-source results and failures are whatever the inner object does.
			return _BaseDataSourceImplementation.GetSectionInformation();
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the section information for the specified range of indexes.</para>
		/// </summary>
		/// <param name="startIndex">
		/// <para>The first index of the range.</para>
		/// </param>
		/// <param name="endIndex">
		/// <para>The last index of the range.</para>
		/// </param>
		public ISectionInformation[] GetSectionInfromationForRange(int startIndex, int endIndex)
		{
			// The misspelled method name is kept as the inner object and interface spell it.
			return _BaseDataSourceImplementation.GetSectionInfromationForRange(startIndex, endIndex);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the item at the specified index.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The index of the item.</para>
		/// </param>
		public object GetItemAtIndex(int index)
		{
			return _BaseDataSourceImplementation.GetItemAtIndex(index);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets a value of the item at the specified index.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The index of the item.</para>
		/// </param>
		/// <param name="valueName">
		/// <para>The name of the value to retrieve from the item.</para>
		/// </param>
		public object GetItemValueAtIndex(int index, string valueName)
		{
			return _BaseDataSourceImplementation.GetItemValueAtIndex(index, valueName);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the schema of the data source.</para>
		/// </summary>
		public IDataSourceSchema GetSchema()
		{
			return _BaseDataSourceImplementation.GetSchema();
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the count of the data source.</para>
		/// </summary>
		public int GetCount()
		{
			return _BaseDataSourceImplementation.GetCount();
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that an item has been replaced.</para>
		/// </summary>
		public void NotifySetItem(int index, object oldItem, object newItem)
		{
			// The notification methods keep no state of their own. Callers must report changes in
			// the order they happened to the underlying collection, because each one is passed on
			// right away.
			_BaseDataSourceImplementation.NotifySetItem(index, oldItem, newItem);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that all items have been cleared.</para>
		/// </summary>
		public void NotifyClearItems()
		{
			_BaseDataSourceImplementation.NotifyClearItems();
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that an item has been inserted.</para>
		/// </summary>
		public void NotifyInsertItem(int index, object newItem)
		{
			_BaseDataSourceImplementation.NotifyInsertItem(index, newItem);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that an item has been removed.</para>
		/// </summary>
		public void NotifyRemoveItem(int index, object oldItem)
		{
			_BaseDataSourceImplementation.NotifyRemoveItem(index, oldItem);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that a range of items has been replaced.</para>
		/// </summary>
		public void NotifySetItems(int startingIndex, IList oldItems, IList newItems)
		{
			_BaseDataSourceImplementation.NotifySetItems(startingIndex, oldItems, newItems);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that a range of items has been inserted.</para>
		/// </summary>
		public void NotifyInsertItems(int startingIndex, IList newItems)
		{
			_BaseDataSourceImplementation.NotifyInsertItems(startingIndex, newItems);
		}

		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Notifies the data source that a range of items has been removed.</para>
		/// </summary>
		public void NotifyRemoveItems(int startingIndex, IList oldItems)
		{
			_BaseDataSourceImplementation.NotifyRemoveItems(startingIndex, oldItems);
		}

		#endregion //Public Methods


		#region Private Methods

		/// <summary>
		/// This copies inner property changes onto the dependency properties. Each assignment runs
		/// the matching callback, which writes the same value back with that name marked, so the
		/// inner echo is ignored.
		/// </summary>
		private void _BaseDataSourceImplementation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			string currentWritingPropertyName = args.PropertyName;
            
            // This skips the notification for the property that is being written from this side
            // right now. A different property that the inner object changes as a side effect of
            // that write is still mirrored.
            if (currentWritingPropertyName == this.BaseDataSourceCurrentlyWritingPropertyName)
                return;

			// Property names that are not listed are ignored. Any new mirrored dependency property
			// needs a case here and a matching guarded callback.
			switch( currentWritingPropertyName )
			{
				case "DesiredFirstVisibleIndex":
					this.DesiredFirstVisibleIndex = _BaseDataSourceImplementation.DesiredFirstVisibleIndex;
                    break;
				case "DesiredLastVisibleIndex":
					this.DesiredLastVisibleIndex = _BaseDataSourceImplementation.DesiredLastVisibleIndex;
                    break;
				case "ActualDesiredFirstVisibleIndex":
					this.ActualDesiredFirstVisibleIndex = _BaseDataSourceImplementation.ActualDesiredFirstVisibleIndex;
                    break;
				case "ActualDesiredLastVisibleIndex":
					this.ActualDesiredLastVisibleIndex = _BaseDataSourceImplementation.ActualDesiredLastVisibleIndex;
                    break;
				case "UpdateNotifier":
					this.UpdateNotifier = _BaseDataSourceImplementation.UpdateNotifier;
                    break;
				case "ExecutionContext":
					this.ExecutionContext = _BaseDataSourceImplementation.ExecutionContext;
                    break;
			}
		}

        private void OnCreateBaseDataSource()
        {
            // The inner object gets a back-reference to this wrapper, both as its external object
            // and as its external data source.
            this.Implementation.ExternalObject = this;
            this.Implementation.ExternalDataSource = this;
            // The context is bound to the Dispatcher of the thread that created this object, which
            // is normally the UI thread.
            this.Implementation.ExecutionContext = new XamlDispatcherDataSourceExecutionContext(this.Dispatcher);
        }

		/// <summary>
		/// This relays the inner event with this wrapper as the sender, so handlers see the public
		/// object rather than the inner one.
		/// </summary>
		private void Implementation_Initialized(object sender, DataSourceInitializedEventArgs args)
		{
			// The null check covers a relay that arrives after the last handler was removed.
			if (_initialized != null)
			{
				_initialized(this, args);
			}
		}
		#endregion //Private Methods
    }
}
