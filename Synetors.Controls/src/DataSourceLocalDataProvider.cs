using System;
using System.Collections.Generic;
using System.Linq;

using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Collections.Specialized;
using System.Windows;

namespace Synetors.Controls
{
	/// <summary>
	/// a class representing a data provider that supports synchronously returning items via enumerated indices. 
	/// </summary>
	/// <remarks>
	/// <para class="body">This class is very similar to the class for the <see cref="DataSourceVirtualDataProvider"/>
	/// with the exception that this class provides the count/items all at onece and can satisfy more data
	/// sources (such as those that think the underlying number of items changes as data is added to them).</para>
	/// </remarks>
	public class DataSourceLocalDataProvider : DependencyObject, IDataSourceLocalDataProvider, INotifyPropertyChanged
	{
		#region public constructors

		/// <summary>
		/// initializes the <see cref="DataSourceLocalDataProvider"/>
		/// </summary>
		public DataSourceLocalDataProvider()
		{

		}

		#endregion
		#region public dependency properties

		/// <summary>
		/// Matched in the switch in PropertyUpdatedOverride, so it must equal the name given to
		/// DependencyProperty.Register below.
		/// </summary>
		internal const string ItemsSourcePropertyName = "ItemsSource";

		/// <summary>
		/// identifies the <see cref="ItemsSource"/> dependency property
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
			"ItemsSource",
			typeof( IEnumerable ),
			typeof( DataSourceLocalDataProvider ),
			new PropertyMetadata( null,
				( sender, e ) => ( (DataSourceLocalDataProvider)sender ).OnPropertyChanged( ItemsSourcePropertyName, e.OldValue, e.NewValue )
			)
		);

		/// <summary>
		/// Returns/sets The enumerable list providing that is represented through this data provider.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return (IEnumerable)this.GetValue(ItemsSourceProperty);
			}

			set
			{
				this.SetValue( ItemsSourceProperty, value );
			}
		}

		#endregion
		#region public events

		/// <summary>
		/// Event that occurs when the <see cref="IDataSource"/> has completed initialization.
		/// </summary>
		public event DataSourceDataProviderInitializedHandler Initialized;

		#endregion
		#region IDataSourceLocalDataProvider Members

		#region GetItemAtIndex
		/// <summary>
		/// Returns an item at the specified index.
		/// </summary>
		/// <param name="index">The index of the record to get.</param>
		public object GetItemAtIndex( int index )
		{
			// Before initialization this returns null rather than indexing into the list.
			if ( !_isInitialized)
				return null;

			return _list[index];
		}

		#endregion
		#region GetItemValue
		/// <summary>
		/// Gets the value of the item at the specified index as identified by the string name of the value to retrieve.
		/// </summary>
		/// <param name="item">The index of the item for which to return its value.</param>
		/// <param name="valueName">The name of the value to retrieve for the specified item.</param>
		public object GetItemValue( object item, string valueName )
		{
			if (!_isInitialized)
				return null;

			// The reflection helpers are filled only while the schema is resolved, so the schema
			// has to exist before the lookup below.
			this.EnsureSchema();

			FastReflectionHelper helper;
			// The key is the exact member name. Dictionary's default comparer is case-sensitive,
			// so "name" and "Name" are different keys.
			_reflectionHelpers.TryGetValue( valueName, out helper );
			return helper.GetPropertyValue( item );
		}

		#endregion
		#endregion
		#region Protected

		#region CheckEnsureSchema
		private void EnsureSchema()
		{
			if ( _schema == null )
			{
				_schema = this.GetSchema();
			}

		}

		#endregion
		#region CanInitialize
		/// <summary>
		/// Returns whether this <see cref="DataSourceLocalDataProvider"/> has all the required values such that it can be initialized.
		/// </summary>
		protected virtual bool CanInitialize()
		{
			// Any non-null list is enough, including an empty one.
			return _list != null;
		}

		#endregion
		#region CheckInitialize
		/// <summary>
		/// Called to determine whether initialization should occur.
		/// </summary>
		protected void CheckInitialize()
		{
			if ( this.CanInitialize() )
				this.Initialize();
		}

		#endregion
		#region IsInitialized
		/// <summary>
		/// Returns whether this <see cref="IDataSourceLocalDataProvider"/> has been initialized.
		/// </summary>
		public bool IsInitialized
		{
			get
			{
				return _isInitialized;
			}
		}

		#endregion
		#region Initialize

		/// <summary>
		/// Performs the initialization of this data provider.
		/// </summary>
		protected void Initialize()
		{
			// The flag is set before the event fires, because GetCount returns 0 until it is set
			// and handlers read the count.
			_isInitialized = true;

			if ( this.Initialized != null )
				this.Initialized( this, new DataSourceDataProviderInitializedEventArgs( this.GetSchema(), this.GetCount() ) );
		}

		#endregion
		#region GetCount
		/// <summary>
		/// Returns the total number of records that this <see cref="IDataSourceLocalDataProvider"/> represents.
		/// </summary>
		public int GetCount()
		{
			// Before initialization the count is 0 even if a list is already held.
			if ( !_isInitialized)
				return 0;

			if ( _list == null )
				return 0;

			return _list.Count;
		}

		#endregion
		#region GetSchema
		/// <summary>
		/// Returns the schema that describes the strongly-typed values that each record represents.
		/// </summary>
		public IDataSourceSchema GetSchema()
		{
			// The schema is cached once an item is found to build it from. With no list or no
			// item it is an empty schema with zero-length name and type arrays.
			if ( _schema == null )
			{
				if (_list == null || this.FindSchemaItem() == null)
					return new DefaultDataSourceSchema(new string[0], new DataSourceSchemaValueType[0]);
				else
					_schema = this.ResolveSchema();
			}

			return _schema;
		}

		#endregion
		#region ResolveSchema
		private IDataSourceSchema ResolveSchema()
		{
			// The runtime type of the first non-null item decides the schema. An empty list or an
			// all-null list gives an empty schema.
			object item = this.FindSchemaItem();

			if ( item == null)
				return new DefaultDataSourceSchema( new string[0], new DataSourceSchemaValueType[0] );

			Type type = item.GetType();

			// Cleared so the helpers describe only the members of the schema being built here.
			_reflectionHelpers.Clear();

			List<string> names = new List<string>();
			HashSet<string> hashSet = new HashSet<string>();
			List<DataSourceSchemaValueType> types = new List<DataSourceSchemaValueType>();

			// GetProperties returns public properties only. The filter also drops static
			// properties and those without a getter.
			IEnumerable<PropertyInfo> properties = type.GetProperties().Where( p => p.GetGetMethod() != null && p.GetGetMethod().IsPublic && !p.GetGetMethod().IsStatic );
			IEnumerable<FieldInfo> fields = type.GetFields().Where( f => f.IsPublic && !f.IsStatic );

			foreach ( PropertyInfo pi in properties )
			{
				// Properties are added before fields, so a field with the same name as a property
				// is skipped. Names, types and helpers grow together and keep the same index.
				if ( !hashSet.Contains( pi.Name ) )
				{
					names.Add( pi.Name );
					hashSet.Add( pi.Name );
					_reflectionHelpers.Add( pi.Name, new FastReflectionHelper( false, pi.Name ) );
					types.Add( this.ResolveSchemaType( pi.PropertyType ) );
				}
			}

			foreach ( FieldInfo fi in fields )
			{
				if ( !hashSet.Contains( fi.Name ) )
				{
					names.Add( fi.Name );
					hashSet.Add( fi.Name );
					_reflectionHelpers.Add( fi.Name, new FastReflectionHelper( false, fi.Name ) );
					types.Add( this.ResolveSchemaType( fi.FieldType ) );
				}
			}


			return new DefaultDataSourceSchema( names.ToArray(), types.ToArray() );

		}

		private DataSourceSchemaValueType ResolveSchemaType( Type type )
		{
			// Only exact type matches count. Nullable types, enums, decimal and every other type
			// map to ObjectValue.
			if ( type == typeof( double ) )
				return DataSourceSchemaValueType.DoubleValue;

			if ( type == typeof( string ) )
				return DataSourceSchemaValueType.StringValue;

			if ( type == typeof( float ) )
				return DataSourceSchemaValueType.FloatValue;

			if ( type == typeof( DateTime ) )
				return DataSourceSchemaValueType.DateTimeValue;

			if ( type == typeof( int ) )
				return DataSourceSchemaValueType.IntValue;

			if ( type == typeof( short ) )
				return DataSourceSchemaValueType.ShortValue;

			if ( type == typeof( long ) )
				return DataSourceSchemaValueType.LongValue;

			return DataSourceSchemaValueType.ObjectValue;
		}

		private object FindSchemaItem()
		{
			// Index-based scan. It returns the first entry that is not null.
			for ( int i = 0; i < _list.Count; i++ )
				if ( _list[i] != null )
					return _list[i];

			return null;
		}

		#endregion
		#region OnPropertyChanged
		/// <summary>
		/// When implemented in a derived class, is called when an input property of this <see cref="DataSourceLocalDataProvider"/> has been changed.
		/// </summary>
		/// <param name="propertyName">The name of the input property.</param>
		/// <param name="oldValue">The old value of the input property.</param>
		/// <param name="newValue">The new value of the input property.</param>
		protected void OnPropertyChanged( string propertyName, object oldValue, object newValue )
		{
			// Listeners are raised before the override runs, so at that moment the held list and
			// initialization state still reflect the previous source.
			if ( this.PropertyChanged != null )
				this.PropertyChanged( this, new PropertyChangedEventArgs( propertyName ) );

			this.PropertyUpdatedOverride( propertyName, oldValue, newValue );
		}

		#endregion
		#region List

		/// <summary>
		/// Provides access to the list that is used to obtain data when the data can be provided synchronously.
		/// </summary>
		protected IList List
		{
			get
			{
				return _list;
			}
		}

		#endregion
		#region PropertyUpdatedOverride
		/// <summary>
		/// When implemented in a derived class, is called when an input property on this <see cref="DataSourceLocalDataProvider"/> has been updated.
		/// </summary>
		/// <param name="propertyName">The name of the updated property.</param>
		/// <param name="oldValue">The old value of the updated property.</param>
		/// <param name="newValue">The new value of the updated property.</param>
		protected virtual void PropertyUpdatedOverride( string propertyName, object oldValue, object newValue )
		{
			switch ( propertyName )
			{
				case ItemsSourcePropertyName:
					{
						// An IList is used as is. Any other enumerable is copied once, and that
						// copy is then kept in step through the Notify methods.
						_schema = null;
						_reflectionHelpers.Clear();
						if ( this.ItemsSource != null )
						{
							// if they supplied an IList use it directly for efficiency so we don't 
							// have to copy it
							_list = this.ItemsSource as IList;
							_isListDirectReference = true;

							// Detach from the previous source before attaching to the new one, so
							// only one collection feeds changes into this provider.
							if ( _observableCollection != null )
							{
								_observableCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler( this.ObservableCollection_CollectionChanged );
								_observableCollection = null;
							}

							if ( _list == null )
							{
								_isListDirectReference = false;
								_list = this.ItemsSource.OfType<object>().ToList();
							}

							// The subscription is on the source itself, whether the list is that
							// source or a copy of it.
							if ( this.ItemsSource is INotifyCollectionChanged )
							{
								_observableCollection = this.ItemsSource as INotifyCollectionChanged;
								_observableCollection.CollectionChanged += new NotifyCollectionChangedEventHandler( this.ObservableCollection_CollectionChanged );
							}

						}
						else
						{
							// Clearing the source also drops its subscription, so later changes to
							// it are not passed on.
							if ( _observableCollection != null )
							{
								_observableCollection.CollectionChanged -= new NotifyCollectionChangedEventHandler( this.ObservableCollection_CollectionChanged );
								_observableCollection = null;
							}

							_list = null;
						}

						// Runs for both a new source and a cleared one. With a null list
						// CanInitialize is false and no event fires.
						this.CheckInitialize();

						break;
					}
			}
		}

		private void ObservableCollection_CollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
		{
			// Turns each collection change into the matching Notify call. That call updates the
			// copy when one exists, then forwards the change.
			switch ( e.Action )
			{
				case NotifyCollectionChangedAction.Add:
					{
						if ( e.NewItems != null )
							this.NotifyInsertItems( e.NewStartingIndex, e.NewItems );
						break;
					}
				case NotifyCollectionChangedAction.Move:
					{
						// A move is a removal at the old index followed by an insert at the new
						// one, into the list as it is after the removal. Example: moving one item
						// from 1 to 3 removes at 1, then inserts at 3.
						if ( e.OldItems != null )
						{
							this.NotifyRemoveItems( e.OldStartingIndex, e.OldItems );
						}

						if ( e.NewItems != null )
							this.NotifyInsertItems( e.NewStartingIndex, e.NewItems );
						break;
					}
				case NotifyCollectionChangedAction.Remove:
					{
						if ( e.OldItems != null )
							this.NotifyRemoveItems( e.OldStartingIndex, e.OldItems );
						break;
					}
				case NotifyCollectionChangedAction.Replace:
					{
						// A replace is applied only when new items are given. It overwrites
						// positions from NewStartingIndex onward.
						if ( e.NewItems != null )
							this.NotifySetItems( e.NewStartingIndex, e.OldItems, e.NewItems );
						break;
					}
				case NotifyCollectionChangedAction.Reset:
					{
						// A reset clears the copy, if there is one, and tells the notifier
						// everything was cleared.
						this.NotifyClearItems();
						break;
					}
			}
		}

		#endregion
		#endregion
		#region private - members

		private bool _isInitialized;
		private IDataSourceSchema _schema;
		private IList _list;
		/// <summary>
		/// True when the held list is the source itself. The source has then already changed by the
		/// time a notification arrives.
		/// </summary>
		private bool _isListDirectReference;
		private INotifyCollectionChanged _observableCollection;

		// reflection helpers
		private Dictionary<string, FastReflectionHelper> _reflectionHelpers = new Dictionary<string, FastReflectionHelper>();

		#endregion
		#region private - events

		/// <summary>
		/// Event that occurs when a public property changes.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region IDataSourceDataProvider Members

		/// <summary>
		/// Stored only. Nothing in this class reads it.
		/// </summary>
		private IDataSourceExecutionContext _executionContext;

		/// <summary>
		/// Returns/sets the context within which notifications will be handled.
		/// </summary>
		public IDataSourceExecutionContext ExecutionContext
		{
			get { return _executionContext; }
			set { _executionContext = value; }
		}
		#endregion

		#region ISupportsDataChangeNotifications Members

		/// <summary>
		/// Returns whether the internal copy of the items must be updated when changes are reported.
		/// </summary>
		protected bool MustSyncListWithChanges
		{
			get
			{
				// Only a copied list needs updating. Writing to a direct reference would apply the
				// change to the source a second time.
				return !_isListDirectReference && _list != null;
			}
		}

		/// <summary>
		/// Called to notify the data provider that the contents of the data source has been set.
		/// </summary>
		/// <param name="index">The zero-based index of the set operation.</param>
		/// <param name="oldItem">The old values associated with the set operation.</param>
		/// <param name="newItem">The new value for the existing item.</param>
		public void NotifySetItem( int index, object oldItem, object newItem )
		{
			// The copy is updated before the notifier is told, so a notifier that reads items back
			// sees the new state.
			if ( this.MustSyncListWithChanges )
				_list[index] = newItem;

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifySetItem( index, oldItem, newItem );
		}

		/// <summary>
		/// Called to notify the data provider that the contents of the data source has been cleared.
		/// </summary>
		public void NotifyClearItems()
		{
			if ( this.MustSyncListWithChanges )
			{
				_list.Clear();
				if ( this.ItemsSource != null )
					foreach ( object item in this.ItemsSource.OfType<object>() )
						_list.Add( item );
			}

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifyClearItems();
		}

		/// <summary>
		/// Called to notify the data provider that the contents of the data source has had a new item inserted.
		/// </summary>
		/// <param name="index">The zero-based index at which the item was inserted.</param>
		/// <param name="newItem">The new item that was inserted in the data source.</param>
		public void NotifyInsertItem( int index, object newItem )
		{
			// Inserts at the given index, shifting later items up by one.
			if ( this.MustSyncListWithChanges )
				_list.Insert( index, newItem );

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifyInsertItem( index, newItem );
		}

		/// <summary>
		/// Called to notify the data provider that the contents of the data source has had an item removed from it.
		/// </summary>
		/// <param name="index">The zero-based index of the item that was removed.</param>
		/// <param name="oldItem">The old item that was removed from the data source.</param>
		public void NotifyRemoveItem( int index, object oldItem )
		{
			if ( this.MustSyncListWithChanges )
				_list.RemoveAt( index );

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifyRemoveItem( index, oldItem );
		}

		/// <summary>
		/// Called to notify the data provider that one or more items have been set in the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were set.</param>
		/// <param name="oldItems">The old items that were replaced, if they are known.</param>
		/// <param name="newItems">The new items that were inserted.</param>
		public void NofitySetItems( int startingIndex, IList oldItems, IList newItems )
		{
			if ( newItems != null && this.MustSyncListWithChanges )
			{
				// Overwrites consecutive positions. Example: start 4 with 2 new items writes
				// indexes 4 and 5.
				int index = startingIndex;
				for ( int i = 0; i < newItems.Count; i++ )
				{
					_list[index] = newItems[i];
					index++;
				}
			}

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifySetItems( startingIndex, oldItems, newItems );
		}

		/// <summary>
		/// Called to notify the data provider that one or more items have been inserted in the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were added.</param>
		/// <param name="newItems">The new items that were inserted.</param>
		public void NotifyInsertItems( int startingIndex, IList newItems )
		{
			if ( newItems != null && this.MustSyncListWithChanges )
			{
				// The index advances after each insert, so the new items keep their order.
				// Example: start 2 with items a, b puts a at 2 and b at 3.
				int index = startingIndex;
				for ( int i = 0; i < newItems.Count; i++ )
				{
					_list.Insert( index, newItems[i] );
					index++;
				}
			}

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifyInsertItems( startingIndex, newItems );
		}

		/// <summary>
		/// Called to notify the data provider that one or more items have been removed from the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were removed.</param>
		/// <param name="oldItems">The items that were removed, if they are available.</param>
		public void NotifyRemoveItems( int startingIndex, IList oldItems )
		{
			if ( oldItems != null && this.MustSyncListWithChanges )
			{
				// Removes at the same index on every pass, because each removal shifts the later
				// items down. Example: start 2 with 3 old items removes what were indexes 2, 3 and
				// 4.
				for ( int i = 0; i < oldItems.Count; i++ )
				{
					_list.RemoveAt( startingIndex );
				}
			}

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifyRemoveItems( startingIndex, oldItems );
		}

		/// <summary>
		/// Called to notify the data provider that one or more items have been set in the data source.
		/// </summary>
		/// <param name="startingIndex">The first index of the items that were set.</param>
		/// <param name="oldItems">The old items that were replaced, if they are known.</param>
		/// <param name="newItems">The new items that were inserted.</param>
		public void NotifySetItems( int startingIndex, IList oldItems, IList newItems )
		{
			// Nothing is written when newItems is null. The notifier is told either way.
			if ( newItems != null && this.MustSyncListWithChanges )
			{
				int index = startingIndex;
				for ( int i = 0; i < newItems.Count; i++ )
				{
					_list[index] = newItems[i];
					index++;
				}
			}

			if ( this.UpdateNotifier != null )
				this.UpdateNotifier.NotifySetItems( startingIndex, oldItems, newItems );
		}

		#endregion

		private IDataSourceDataProviderUpdateNotifier _updateNotifier;

		/// <summary>
		/// Returns/sets a notifier that can be notified when changes to the underlying data occur.
		/// </summary>
		public IDataSourceDataProviderUpdateNotifier UpdateNotifier
		{
			get
			{
				return _updateNotifier;
			}
			set
			{
				_updateNotifier = value;
			}
		}
	}
}
