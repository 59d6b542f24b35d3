using System.ComponentModel;
using System.Windows;
using System.Collections;
using Impl = Synetors.Controls.DataSource.Implementation;

namespace Synetors.Controls
{
	/// <summary>
    /// <para>For internal use only.</para>
    /// <para>Provides an implementation of the BaseDataSource specifically targeting local collections.</para>
    /// </summary>
	public class LocalDataSource : BaseDataSource, IExternalLocalDataSource, IEnumerable
    {
        /// <summary>
        /// This is the same instance the base class holds, typed as the local implementation so
        /// local-only members can be reached.
        /// </summary>
        private Impl.LocalDataSource _LocalDataSourceImplementation;


        /// <summary>
        /// This hides the base Implementation. Inside LocalDataSource it gives the local-typed
        /// object, and inside BaseDataSource the base one, but both refer to the same instance.
        /// </summary>
        internal Impl.LocalDataSource Implementation
        {
            get { return _LocalDataSourceImplementation; }
        }

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Creates an instance of the object.</para>
        /// </summary>
        public LocalDataSource() : this( new Impl.LocalDataSource() ) { }

        internal LocalDataSource( Impl.LocalDataSource LocalDataSourceImpl )
            : base( LocalDataSourceImpl )
        {
            // This is assigned only after the base constructor has run. Before this line,
            // local-only members are not reachable through this class.
            _LocalDataSourceImplementation = LocalDataSourceImpl;

            // Like the base, this listens for inner changes so that the local dependency
            // properties follow the inner values.
            if (_LocalDataSourceImplementation != null)
			{
                ((INotifyPropertyChanged)_LocalDataSourceImplementation).PropertyChanged += new PropertyChangedEventHandler(_LocalDataSourceImplementation_PropertyChanged);
			}

            // This must come after the field is assigned, because OnCreateLocalDataSource reads
            // Implementation, which returns this field.
            this.OnCreateLocalDataSource();
        }
        
        /// <summary>
        /// This is a separate guard from the base class guard, so writing a local property and a
        /// base property cannot clear each other's mark.
        /// </summary>
        internal string LocalDataSourceCurrentlyWritingPropertyName { get; set; }


        #region Public Properties

        /// <summary>
        /// <para>Identifies the <see cref="DataProvider"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty DataProviderProperty = DependencyProperty.Register("DataProvider", typeof(IDataSourceLocalDataProvider), typeof(LocalDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// Setting this hands the chosen provider to the inner object. The inner object reports
			// which provider it actually uses through ActualDataProvider.
			IDataSourceLocalDataProvider newValue = (IDataSourceLocalDataProvider)e.NewValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = "DataProvider";

			((LocalDataSource)sender)._LocalDataSourceImplementation.DataProvider = newValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>Gets/sets the IDataSourceLocalDataProvider implementation that serves as the data provider for the data source.</para>
		/// </summary>
		public IDataSourceLocalDataProvider DataProvider
		{
			get { return (IDataSourceLocalDataProvider)GetValue( DataProviderProperty ); }
			set { this.SetValue(DataProviderProperty, value); }
		}

        /// <summary>
        /// <para>For internal use only.</para>
        /// <para>Identifies the <see cref="ActualDataProvider"/> dependency property.</para>
        /// </summary>
		public static readonly DependencyProperty ActualDataProviderProperty = DependencyProperty.Register("ActualDataProvider", typeof(IDataSourceLocalDataProvider), typeof(LocalDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// Outside code can only set this from within the assembly. Normally it changes when
			// the inner object reports its provider and the mirror handler copies it here.
			IDataSourceLocalDataProvider newValue = (IDataSourceLocalDataProvider)e.NewValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = "ActualDataProvider";

			((LocalDataSource)sender)._LocalDataSourceImplementation.ActualDataProvider = newValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>For internal use only.</para>
		/// <para>Gets the IDataSourceLocalDataProvider that is actually in use by the data source.</para>
		/// </summary>
		public IDataSourceLocalDataProvider ActualDataProvider
		{
			get { return (IDataSourceLocalDataProvider)GetValue( ActualDataProviderProperty ); }
			internal set { this.SetValue(ActualDataProviderProperty, value); }
		}

        /// <summary>
        /// <para>Identifies the <see cref="ItemsSource"/> dependency property.</para>
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(LocalDataSource), new PropertyMetadata( null, new PropertyChangedCallback( (sender, e) => {
			// Changing the collection passes it straight to the inner object. A null collection is
			// passed on as null.
			IEnumerable newValue = (IEnumerable)e.NewValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = "ItemsSource";

            ((LocalDataSource)sender)._LocalDataSourceImplementation.ItemsSource = newValue;

            ((LocalDataSource)sender).LocalDataSourceCurrentlyWritingPropertyName = null;
		} ) ) );
		/// <summary>
		/// <para>Gets/sets the IEnumerable collection which contains the data.</para>
		/// </summary>
		public IEnumerable ItemsSource
		{
			get { return (IEnumerable)GetValue( ItemsSourceProperty ); }
			set { this.SetValue(ItemsSourceProperty, value); }
		}

        #endregion //Public Properties


		#region Private Methods

		/// <summary>
		/// This handler mirrors only the local properties. Base properties are mirrored by the base
		/// handler on the same inner object.
		/// </summary>
		private void _LocalDataSourceImplementation_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs args)
		{
			string currentWritingPropertyName = args.PropertyName;
            
            // This compares only against the local guard, which is why the base and local names
            // must stay independent.
            if (currentWritingPropertyName == this.LocalDataSourceCurrentlyWritingPropertyName)
                return;

			// Names not listed here, including base property names, are ignored by this handler.
			switch( currentWritingPropertyName )
			{
				case "DataProvider":
					this.DataProvider = _LocalDataSourceImplementation.DataProvider;
                    break;
				case "ActualDataProvider":
					this.ActualDataProvider = _LocalDataSourceImplementation.ActualDataProvider;
                    break;
				case "ItemsSource":
					this.ItemsSource = _LocalDataSourceImplementation.ItemsSource;
                    break;
			}
		}
        #endregion //Private Methods


		#region Public Methods
		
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
			// This hides the base method with the same signature without override. A call through
			// a BaseDataSource reference still reaches the same inner object through the base
			// field.
			return _LocalDataSourceImplementation.GetItemAtIndex(index);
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
			return _LocalDataSourceImplementation.GetItemValueAtIndex(index, valueName);
		}
        #endregion //GetItemValueAtIndex	    
	
		#endregion //Public Methods


		#region Private Methods

        private void OnCreateLocalDataSource()
        {
            // The inner object gets a typed back-reference to this local wrapper, alongside the
            // base references set earlier.
            this.Implementation.ExternalLocalDataSource = this;
        }
		
		#endregion //Private Methods


		#region Protected/Internal Methods

        /// <summary> 
		/// <para>For internal use only.</para>
        /// <para>Resolves the data provider used by the data source.</para>
        ///	</summary> 
		/// <returns>
		/// <para>A new IDataSourceLocalDataProvider implementation.</para>
		/// </returns>
		public IDataSourceLocalDataProvider ResolveDataProvider()
		{
			// Each call returns a new provider, so callers that need a single shared instance must
			// keep the result.
			return new DataSourceLocalDataProvider();
		}

        #endregion //Protected/Internal Methods


        #region Implementation of IEnumerable
        /// <summary> 
		/// <para>For internal use only.</para>
        /// <para>Gets an enumerator for iterating over the collection.</para>
        ///	</summary> 
		public IEnumerator GetEnumerator()
		{
			// The count is read again on every step, so items added or removed while enumerating
			// change how far the loop runs. An empty source yields nothing.
			for (int i=0; i < this.GetCount(); i++)
				yield return this.GetItemAtIndex(i);
		}

        #endregion //Implementation of IEnumerable
    }
}
