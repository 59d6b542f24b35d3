using System;
using System.ComponentModel;
using System.Windows;
using System.Collections;
using Impl = Synetors.Controls.DataSource.Implementation;


namespace Synetors.Controls
{
	/// <summary>
    /// <para>For internal use only.</para>
    /// <para>Provides an implementation of the BaseDataSource targeting large or dynamically loaded collections.</para>
    /// </summary>
	public class VirtualDataSource : BaseDataSource, IExternalVirtualDataSource, IEnumerable
    {
        /// <summary>
        /// This is the same instance the base class holds, typed as the virtual implementation so
        /// paging and cache members can be reached.
        /// </summary>
        private Impl.VirtualDataSource _VirtualDataSourceImplementation;


        /// <summary>
        /// This hides the base Implementation with the virtual-typed view of the same inner object.
        /// </summary>
        internal Impl.VirtualDataSource Implementation
        {
            get { return _VirtualDataSourceImplementation; }
        }

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Creates an instance of the object.</para>
        /// </summary>
        public VirtualDataSource() : this( new Impl.VirtualDataSource() ) { }

        internal VirtualDataSource( Impl.VirtualDataSource VirtualDataSourceImpl )
            : base( VirtualDataSourceImpl )
        {
            // This is assigned after the base constructor has run. OnCreateVirtualDataSource below
            // depends on it being set.
            _VirtualDataSourceImplementation = VirtualDataSourceImpl;

            // This listens for inner changes so that the paging, count and schema dependency
            // properties follow the inner values.
            if (_VirtualDataSourceImplementation != null)
			{
                ((INotifyPropertyChanged)_VirtualDataSourceImplementation).PropertyChanged += new PropertyChangedEventHandler(_VirtualDataSourceImplementation_PropertyChanged);
			}

            this.OnCreateVirtualDataSource();
        }
        
        /// <summary>
        /// This guard belongs to the virtual properties and is separate from the base guard.
        /// </summary>
        internal string VirtualDataSourceCurrentlyWritingPropertyName { get; set; }


        #region Public Properties

        /// <summary>
        /// <para>Identifies the <see cref="DataProvider"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register("DataProvider", typeof(IDataSourceVirtualDataProvider), typeof(VirtualDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// Setting this hands the chosen provider to the inner object. If none is set, the
			// inner object may ask ResolveDataProviderOverride through the external interface.
			IDataSourceVirtualDataProvider newValue = (IDataSourceVirtualDataProvider)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "DataProvider";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.DataProvider = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>Gets/sets the IDataSourceVirtualDataProvider implementation that serves as the data provider for the data source.</para>
		/// </summary>
		public IDataSourceVirtualDataProvider DataProvider
		{
			get { return (IDataSourceVirtualDataProvider)GetValue( DataProviderProperty ); }
			set { this.SetValue(DataProviderProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="ActualDataProvider"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ActualDataProviderProperty = DependencyProperty.Register("ActualDataProvider", typeof(IDataSourceVirtualDataProvider), typeof(VirtualDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// Outside code can set this only from within the assembly. It usually arrives from the
			// inner object through the mirror handler.
			IDataSourceVirtualDataProvider newValue = (IDataSourceVirtualDataProvider)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "ActualDataProvider";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.ActualDataProvider = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the IDataSourceVirtualDataProvider that is actually in use by the data source.</para>
		/// </summary>
		public IDataSourceVirtualDataProvider ActualDataProvider
		{
			get { return (IDataSourceVirtualDataProvider)GetValue( ActualDataProviderProperty ); }
			internal set { this.SetValue(ActualDataProviderProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="DesiredPageSize"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty DesiredPageSizeProperty = DependencyProperty.Register("DesiredPageSize", typeof(int), typeof(VirtualDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// The value is passed through as is. Zero is the default, and any limits on it are
			// applied by the inner object, which reports the size in use through ActualPageSize.
			int newValue = (int)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "DesiredPageSize";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.DesiredPageSize = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>Gets/sets desired number of items per page in the data source cache.</para>
		/// </summary>
		public int DesiredPageSize
		{
			get { return (int)GetValue( DesiredPageSizeProperty ); }
			set { this.SetValue(DesiredPageSizeProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="MaximumCachedPages"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty MaximumCachedPagesProperty = DependencyProperty.Register("MaximumCachedPages", typeof(int), typeof(VirtualDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// The value is passed through as is, with a default of zero. Whether zero means no
			// limit is up to the inner object.
			int newValue = (int)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "MaximumCachedPages";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.MaximumCachedPages = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>Gets/sets maximum number of pages in the data source to cache.</para>
		/// </summary>
		public int MaximumCachedPages
		{
			get { return (int)GetValue( MaximumCachedPagesProperty ); }
			set { this.SetValue(MaximumCachedPagesProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="ActualPageSize"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ActualPageSizeProperty = DependencyProperty.Register("ActualPageSize", typeof(int), typeof(VirtualDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// Values flow in both directions, but outside the assembly this can only be read. The
			// enumerator reads it once to size its window.
			int newValue = (int)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "ActualPageSize";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.ActualPageSize = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the actual number of items the cache contains per page.</para>
		/// </summary>
		public int ActualPageSize
		{
			get { return (int)GetValue( ActualPageSizeProperty ); }
			internal set { this.SetValue(ActualPageSizeProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="ActualCount"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ActualCountProperty = DependencyProperty.Register("ActualCount", typeof(int), typeof(VirtualDataSource), new PropertyMetadata((int)0, new PropertyChangedCallback((sender, e) =>
		{
			// This reflects the count reported by the provider as mirrored from the inner object.
			// It is distinct from GetCount and GetUnrealizedCount.
			int newValue = (int)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "ActualCount";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.ActualCount = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
        })));
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the actual count reported by the underlying data source data provider.</para>
		/// </summary>
		public int ActualCount
		{
			get { return (int)GetValue( ActualCountProperty ); }
			internal set { this.SetValue(ActualCountProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="ActualSchema"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ActualSchemaProperty = DependencyProperty.Register("ActualSchema", typeof(IDataSourceSchema), typeof(VirtualDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// This is filled in from the inner object once the provider supplies a schema. It is
			// null until then.
			IDataSourceSchema newValue = (IDataSourceSchema)e.NewValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = "ActualSchema";

			((VirtualDataSource)sender)._VirtualDataSourceImplementation.ActualSchema = newValue;

            ((VirtualDataSource)sender).VirtualDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the IDataSourceSchema that is actually in use by the data source.</para>
		/// </summary>
		public IDataSourceSchema ActualSchema
		{
			get { return (IDataSourceSchema)GetValue( ActualSchemaProperty ); }
			internal set { this.SetValue(ActualSchemaProperty, value); }
		}

        #endregion //Public Properties


		#region Private Methods

		/// <summary>
		/// This mirrors only the virtual properties. Base properties on the same inner object are
		/// handled by the base handler.
		/// </summary>
		private void _VirtualDataSourceImplementation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			string currentWritingPropertyName = args.PropertyName;
            
            // This skips the echo of the virtual property currently being written from this side.
            if (currentWritingPropertyName == this.VirtualDataSourceCurrentlyWritingPropertyName)
                return;

			// Any new virtual dependency property needs a case here, or changes on the inner
			// object will not reach it.
			switch( currentWritingPropertyName )
			{
				case "DataProvider":
					this.DataProvider = _VirtualDataSourceImplementation.DataProvider;
                    break;
				case "ActualDataProvider":
					this.ActualDataProvider = _VirtualDataSourceImplementation.ActualDataProvider;
                    break;
				case "DesiredPageSize":
					this.DesiredPageSize = _VirtualDataSourceImplementation.DesiredPageSize;
                    break;
				case "MaximumCachedPages":
					this.MaximumCachedPages = _VirtualDataSourceImplementation.MaximumCachedPages;
                    break;
				case "ActualPageSize":
					this.ActualPageSize = _VirtualDataSourceImplementation.ActualPageSize;
                    break;
				case "ActualCount":
					this.ActualCount = _VirtualDataSourceImplementation.ActualCount;
                    break;
				case "ActualSchema":
					this.ActualSchema = _VirtualDataSourceImplementation.ActualSchema;
                    break;
			}
		}
        #endregion //Private Methods


		#region Public Methods
		
		#region ResetCache
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Immediately resets the cache.</para>
		/// </summary>
		public void ResetCache()
		{
			// This public method forwards to the inner object. The protected ResetCacheOverride
			// hook is reached only through the IExternalVirtualDataSource.ResetCache entry point.
			_VirtualDataSourceImplementation.ResetCache();
		}
		#endregion //ResetCache	
    
		#region GetItemAtIndex
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the item at the specified index.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The index of the item.</para> 
		/// </param>
		/// <returns>
		/// <para>The item at the requested index.</para>
		/// </returns>
		public object GetItemAtIndex(int index)
		{
			// This hides the base method. Reading an item not yet loaded is handled by the inner
			// cache.
			return _VirtualDataSourceImplementation.GetItemAtIndex(index);
		}
		#endregion //GetItemAtIndex	
    
		#region GetItemValueAtIndex
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets a value of the item at the specified index.</para>
		/// </summary>
		/// <param name="index">
		/// <para>The index of the item.</para> 
		/// </param>
		/// <param name="valueName">
		/// <para>The name of the value to retrieve from the collection item.</para> 
		/// </param>
		/// <returns>
		/// <para>The value of the item in the collection at the specified index.</para>
		/// </returns>
		public object GetItemValueAtIndex(int index, string valueName)
		{
			return _VirtualDataSourceImplementation.GetItemValueAtIndex(index, valueName);
		}
		#endregion //GetItemValueAtIndex	
    
		#region GetUnrealizedCount
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the count of the data set, taking into account any records which have not yet been realized.</para>
		/// </summary>
		/// <returns>
		/// <para>The unrealized count of the data set.</para>
		/// </returns>
		public int GetUnrealizedCount()
		{
			// This forwards to the inner object and is separate from GetCount, as the summary
			// describes.
			return _VirtualDataSourceImplementation.GetUnrealizedCount();
		}
		#endregion //GetUnrealizedCount	
    
		#endregion //Public Methods


		#region Private Methods

        private void OnCreateVirtualDataSource()
        {
            // The inner object gets a typed back-reference so it can call ResolveDataProvider and
            // ResetCache through the external interface.
            this.Implementation.ExternalVirtualDataSource = this;
        }
		
		#endregion //Private Methods


		#region Protected/Internal Methods

        /// <summary> 
		/// <para>For internal use only.</para>
        /// <para>Resolves a custom data provider for the data source.</para>
        ///	</summary> 
		/// <returns>
		/// <para>The data provider to use; null by default.</para>
		/// </returns>
		protected virtual IDataSourceVirtualDataProvider ResolveDataProviderOverride()
		{
			// The default is null. Derived classes override this to supply a provider when the
			// inner object asks for one.
			return null;
		}

        /// <summary>
        /// The explicit interface member sends the inner object's request to the overridable hook,
        /// so subclasses do not have to implement the interface themselves.
        /// </summary>
        IDataSourceVirtualDataProvider IExternalVirtualDataSource.ResolveDataProvider()
        {
            return this.ResolveDataProviderOverride();
        }

		/// <summary>
		/// The explicit interface member sends the inner object's reset call to the overridable
		/// hook.
		/// </summary>
		void IExternalVirtualDataSource.ResetCache()
		{
			this.ResetCacheOverride();
		}
		/// <summary> 
		/// <para>For internal use only.</para>
		/// <para>Invoked when the cache of the data source is reset.</para>
		///	</summary>
		protected virtual void ResetCacheOverride()
		{
		}

        #endregion //Protected/Internal Methods


        #region Implementation of IEnumerable
        /// <summary> 
		/// <para>For internal use only.</para>
        /// <para>Gets an enumerator that iterates over the contents of the data source.  </para>
        ///	</summary> 
		public IEnumerator GetEnumerator()
		{
			// This keeps a sliding window as wide as one page, moving forward with the enumeration
			// so the source is steered toward the items being read. For example, with
			// ActualPageSize 50 the window starts at 0..50. After item 51 it becomes 1..51, after
			// item 52 it becomes 2..52, and so on.
			int desiredFirstIndex = 0;

			// The page size is read once, so a page-size change during enumeration does not resize
			// the window. If it is zero, the window starts at 0..0 and begins sliding after item
			// 1.
			int pageSize = this.ActualPageSize;

			int desiredLastIndex = desiredFirstIndex + pageSize;

			// The count is read again each step, so a count that grows as pages load lets
			// enumeration run further. An empty source yields nothing and leaves the indexes
			// untouched.
			for (int i=0; i < this.GetCount(); i++)
			{
				yield return this.GetItemAtIndex(i);

				// The window moves only after the item is yielded, and only once the index is past
				// the end of the window. It then shifts by exactly one per item.
				if (i > desiredLastIndex)
				{
					desiredFirstIndex++;

					desiredLastIndex++;

					// Each assignment runs the dependency property callback, which pushes the new
					// index to the inner object. The first index is written before the last index.
					this.ActualDesiredFirstVisibleIndex = desiredFirstIndex;

					this.ActualDesiredLastVisibleIndex = desiredLastIndex;
				}
			}
		}

        #endregion //Implementation of IEnumerable
    }
    
    /// <summary>
    /// <para>For internal use only.</para>
    /// <para>Defines some data source initialized event data.</para>
    /// </summary>
    public class DataSourceInitializedEventArgs : EventArgs
    {
		/// <summary>
		/// The values are fixed at construction and only exposed for reading, so they keep the
		/// state at the moment the event was raised.
		/// </summary>
		private int _count;
        private IDataSourceSchema _schema;


        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Gets the schema for the data.</para>
        /// </summary>
        public IDataSourceSchema Schema
        {
            get { return _schema; }
        }

		/// <summary>
        /// <para>For internal use only.</para>
        /// <para>Gets the count of the data set at the time of the event.</para>
        /// </summary>
		public int Count
		{
		    get { return _count; }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Create a new instance of this object.</para>
        /// </summary>
		/// <param name="schema">
		/// <para>A IDataSourceSchema object which defines the shape of the data source data.</para> 
		/// </param>
		/// <param name="currentCount">
		/// <para>An int value which describes the current data set count at the time of event.</para> 
		/// </param>
		public DataSourceInitializedEventArgs( IDataSourceSchema schema, int currentCount)
		{
			_schema = schema;
			// The count is stored exactly as given, and the schema may be null.
			_count = currentCount;			
		}
	}

	/// <summary>
    /// <para>For internal use only.</para>
    /// <para>Defines some data source data provider initialized event data.</para>
    /// </summary>
	public class DataSourceDataProviderInitializedEventArgs : EventArgs
    {
		/// <summary>
		/// This holds the same read-only snapshot for the data-provider initialized event.
		/// </summary>
		private int _count;
        private IDataSourceSchema _schema;


        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Gets the schema for the data.</para>
        /// </summary>
        public IDataSourceSchema Schema
        {
            get { return _schema; }
        }

		/// <summary>
        /// <para>For internal use only.</para>
        /// <para>Gets the count of the data set at the time of the event.</para>
        /// </summary>
		public int Count
		{
		    get { return _count; }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Create a new instance of this object.</para>
        /// </summary>
		/// <param name="schema">
		/// <para>A IDataSourceSchema object which defines the shape of the data source data.</para> 
		/// </param>
		/// <param name="currentCount">
		/// <para>An int value which describes the current data set count at the time of event.</para> 
		/// </param>
		public DataSourceDataProviderInitializedEventArgs( IDataSourceSchema schema, int currentCount)
		{
			_schema = schema;
			// The count is stored as given, with no check that it is non-negative.
			_count = currentCount;			
		}
	}
}
