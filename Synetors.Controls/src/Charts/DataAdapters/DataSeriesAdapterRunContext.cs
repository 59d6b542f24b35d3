using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Runtime.CompilerServices;
using Synetors.Controls.DataSource;
using Synetors.Controls.Charts.DataAdapters.Implementation;

namespace Synetors.Controls.Charts.DataAdapters
{
	/// <summary>
	/// Provides context data for rules during execution of DataSeriesAdapter rules.
	/// </summary>
	/// <remarks>
	/// The DataSeriesAdapterRunContext is available to derived rules as a parameter to the RunRule override method.
	/// </remarks>
	[DontHideAttribute]
	[DontObfuscateAttribute]
	public class DataSeriesAdapterRunContext
	{
		/// <summary>
		/// The suggested series gathered during one run; rules add, insert and remove through the
		/// methods below.
		/// </summary>
		private Implementation.DataSeriesCollection _dataSeries;
		/// <summary>
		/// Data sources, highlighting sources and paths are pushed and popped together by
		/// GetSubProvider and PopSubProvider, so the three stacks stay the same depth.
		/// </summary>
		private Stack<IDataSourceLocalDataProvider> _dataSources;
		private Stack<IDataSourceLocalDataProvider> _highlightingDataSources;
		private Stack<string> _paths;
		private Stack<string> _parentTitles;
		private string[] _includedProperties;
		/// <summary>
		/// Holds the owner's ExcludedProperties array itself, so changes made to that array are
		/// seen here too.
		/// </summary>
		private string[] _excludedProeprties;
		/// <summary>
		/// Stays null when the owner gives no SupportedSeriesTypes, which HasValidType reads as
		/// every type allowed.
		/// </summary>
		private HashSet<DataSeriesType> _supportedSeriesMap;
		private bool _adjustPrioritiesBasedOnFitness;
		/// <summary>
		/// These three lists run in parallel: entry i of each describes the same property, so they
		/// must be added to and cleared together.
		/// </summary>
		private List<string> _properties;
		private List<string> _propertiesPaths;
		private List<DataSeriesPropertyType> _propertyTypes;
		private DataAdapterRunContextRecursionType _recursionType;

		private Implementation.DataSeriesAdapter Owner { get; set; }
		/// <summary>
		/// Specifies a data source analyzer used ot get the properties on an ItemsSource/DataSource object.
		/// </summary>
		public DataSeriesDataProviderAnalyzer Analyzer { get; set; }

		/// <summary>
		/// The owner must be an Implementation.DataSeriesAdapter; any other object makes the cast
		/// throw.
		/// </summary>
		internal DataSeriesAdapterRunContext( object owner )
		{
			this.Owner = (Implementation.DataSeriesAdapter)owner;

			this.Analyzer = new DataSeriesDataProviderAnalyzer( this );
			this.Analyzer.IncludedProperties = this.Owner.IncludedProperties;
			this.Analyzer.ExcludedProperties = this.Owner.ExcludedProperties;

			this._dataSeries = new Implementation.DataSeriesCollection();
			this._dataSources = new Stack<IDataSourceLocalDataProvider>();
			this._highlightingDataSources = new Stack<IDataSourceLocalDataProvider>();
			this._paths = new Stack<string>();
			this._parentTitles = new Stack<string>();
			this._includedProperties = this.Owner.IncludedProperties;
			this._excludedProeprties = this.Owner.ExcludedProperties;
			this._supportedSeriesMap = null;
			this._adjustPrioritiesBasedOnFitness = this.Owner.AdjustPrioritiesBasedOnFitness;
			this._properties = new List<string>();
			this._propertiesPaths = new List<string>();
			this._propertyTypes = new List<DataSeriesPropertyType>();
			// Turns the supported types array into a set so HasValidType looks each type up
			// directly; a type listed twice is kept once.
			if ( this.Owner.SupportedSeriesTypes != null )
			{
				this._supportedSeriesMap = new HashSet<DataSeriesType>();
				for ( int i = 0; i < this.Owner.SupportedSeriesTypes.Length; i++ )
				{
					this._supportedSeriesMap.Add( this.Owner.SupportedSeriesTypes[i] );
				}
			}
		}

		/// <summary>
		/// Gets a data provider for the object/path combination. If the object can be automatically set up as a data source, it is pushed as such. Case sensitive paths are supported.
		/// </summary>
		/// <param name="itemsSource">The object for which to derive a data source.</param>
		/// <param name="path">The property path to navigate.</param>
		/// <returns></returns>
		public IDataSourceLocalDataProvider GetSubProvider( object itemsSource, string path )
		{
			// A highlighting entry is always pushed, null when there is no highlighting provider,
			// so the highlighting stack stays as deep as the data source stack.
			var info = this.Owner.GetProvider( itemsSource, false );
			this.PushDataSource( info.Provider );

			if ( info.HighlightingProvider != null )
			{
				this.PushHighlightingDataSource( info.HighlightingProvider );
			}
			else
			{
				this.PushHighlightingDataSource( null );
			}
			
			this.PushPath( path );
			return info.Provider;
		}
		/// <summary>
		/// Removes the last sub provider pushed with GetSubProvider.
		/// </summary>
		public void PopSubProvider()
		{
			// Each call undoes one GetSubProvider; calling it with empty stacks throws
			// InvalidOperationException.
			this.PopDataSource();
			this.PopHighlightingDataSource();
			this.PopPath();
		}
		internal String Localize( String localizationId, String defaultString )
		{
			return this.Owner.Localize( localizationId, defaultString );
		}

		/// <summary>
		/// Causes the rules to process a sub data item within the current path.
		/// </summary>
		/// <param name="subDataSource"></param>
		/// <param name="subPath"></param>
		/// <param name="listenForSubPathChanges"></param>
		public void RecurseRules( object subDataSource, string subPath, bool listenForSubPathChanges )
		{
			this.Owner.RecurseRules( this, subDataSource, subPath, listenForSubPathChanges );
		}

		/// <summary>
		/// Indicates if rules should be allowed to adjust priorities based on their own fitness. This is a readonly property.
		/// </summary>
		public bool AdjustPrioritiesBasedOnFitness
		{
			get
			{
				return this._adjustPrioritiesBasedOnFitness;
			}
		}
		/// <summary>
		/// Gets the IncludedProperties for rules to use when performing property scans. This is a readonly property.
		/// </summary>
		public string[] IncludedProperties
		{
			get
			{
				return this._includedProperties;
			}
		}
		/// <summary>
		/// Gets the ExcludedProperties for rules to use when performing property scans. This is a readonly property.
		/// </summary>
		public string[] ExcludedProperties
		{
			get
			{
				return this._excludedProeprties;
			}
		}
		/// <summary>
		/// Gets the base data source at the top of the local data source stack.
		/// </summary>
		/// <returns></returns>
		public IDataSourceLocalDataProvider GetCurrentDataSource()
		{
			// Throws InvalidOperationException if no data source has been pushed.
			return this._dataSources.Peek();
		}
		/// <summary>
		/// Gets the highlighting data source at the top of the local data source stack.
		/// </summary>
		/// <returns></returns>
		public IDataSourceLocalDataProvider GetCurrentHighlightingDataSource()
		{
			// Can return null, since GetSubProvider pushes null when there is no highlighting
			// provider.
			return this._highlightingDataSources.Peek();
		}
		/// <summary>
		/// Pushes a new base data source onto the local data source stack.
		/// </summary>
		/// <param name="dataSource"></param>
		public void PushDataSource( IDataSourceLocalDataProvider dataSource )
		{
			this._dataSources.Push( dataSource );
		}

		/// <summary>
		/// Pushes a new highlighting data source onto the local data source stack.
		/// </summary>
		/// <param name="highlightingDataSource"></param>
		public void PushHighlightingDataSource( IDataSourceLocalDataProvider highlightingDataSource )
		{
			this._highlightingDataSources.Push( highlightingDataSource );
		}

		/// <summary>
		/// Returns true if the specified dataseries type is supported.
		/// </summary>
		/// <param name="dataSeries"></param>
		/// <returns></returns>
		public bool HasValidType( DataSeries dataSeries )
		{
			// A null map means no type restriction was set, so every series passes.
			if ( this._supportedSeriesMap == null  )
			{
				return true;
			}

			// Throws NullReferenceException if dataSeries is null.
			if (this._supportedSeriesMap.Contains(dataSeries.SuggestedSeries))
			{
				return true;
			}

			return false;
		}
		#region Implementation

			internal DataAdapterRunContextRecursionType GetRecursionType()
			{
				return _recursionType;
			}
			internal void SetRecursionType( DataAdapterRunContextRecursionType type )
			{
				_recursionType = type;
			}
			/// <summary>
			/// Adds only to the name list, so the path and type lists fall out of step with it;
			/// GetPropertyType and GetPropertyPath then do not match these indexes.
			/// </summary>
			internal void AddProperty( String property )
			{
				_properties.Add( property );
			}
			internal String[] GetPropertyArray()
			{


				// Copies the names in the order they were added; with no properties the result is
				// an empty array.
				String[] properties = new String[_properties.Count];
				int i = 0;
				foreach ( String property in _properties )
				{
					properties[i] = property;
					i++;
				}
				return properties;
			}
			internal void ClearProperties()
			{
				_propertiesPaths.Clear();
				_properties.Clear();
				_propertyTypes.Clear();
			}
			internal void AddProperty( String path, String property, DataSeriesPropertyType type )
			{
				_propertiesPaths.Add( path );
				_properties.Add( property );
				_propertyTypes.Add( type );
			}
			internal DataSeriesPropertyType GetPropertyType( int index )
			{
				return _propertyTypes[index];
			}
			internal string GetPropertyPath( int index )
			{
				return _propertiesPaths[index];
			}


		/// <summary>
		/// Pops the current base data source from the local data source stack.
		/// </summary>
		/// <returns></returns>
		public Object PopDataSource()
		{
			return this._dataSources.Pop();
		}

		/// <summary>
		/// Pops the current highlighting data source from the local data source stack.
		/// </summary>
		/// <returns></returns>
		public Object PopHighlightingDataSource()
		{
			return this._highlightingDataSources.Pop();
		}


		/// <summary>
		/// Gets the most recent path segment.
		/// </summary>
		/// <returns></returns>
		public string GetCurrentPathSegment()
		{
			// Throws InvalidOperationException when no path has been pushed.
			return this._paths.Peek();
		}


		/// <summary>
		/// Gets the full path represented by all path segments combined.
		/// </summary>
		/// <returns></returns>
		public string GetCurrentPath()
		{
			// Segments are joined with dots in push order, so the oldest segment comes first:
			// pushing "Orders" then "Items" gives "Orders.Items". No segments give "".
			string path = "";
			bool first = true;
			foreach ( string name in this._paths.Reverse() )
			{
				if ( first )
				{
					first = false;
				}
				else
				{
					path += ".";
				}
				path += name;
			}
			return path;
		}
		/// <summary>
		/// Returns the last pushed parent title.
		/// </summary>
		/// <returns></returns>
		public string GetParentTitle()
		{
			// Returns null rather than throwing when no title has been pushed.
			if ( this._parentTitles.Count == 0)
			{
				return null;
			}
			return this._parentTitles.Peek();
		}
		/// <summary>
		/// Pushes a new path onto the path stack.
		/// </summary>
		/// <param name="path">The path is typically the property name of the current container item being processed.</param>
		public void PushPath( string path )
		{
			this._paths.Push( path );
		}
		/// <summary>
		/// Removes the latest path from the path stack.
		/// </summary>
		/// <returns></returns>
		public Object PopPath()
		{
			return this._paths.Pop();
		}
		/// <summary>
		/// Pushes a parent title onto the parent title stack.
		/// </summary>
		/// <param name="parentTitle"></param>
		public void PushParentTitle( string parentTitle )
		{
			this._parentTitles.Push( parentTitle );
		}
		/// <summary>
		/// Removes the most recent parent title from the parent title stack.
		/// </summary>
		/// <returns></returns>
		public Object PopParentTitle()
		{
			return this._parentTitles.Pop();
		}

		#region DataSeries administrative methods


		private void PopulateDataSeries( DataSeries dataSeries, IDataSeriesAdapterRule rule )
		{
			// Only fields the rule left unset are filled; -1 marks an unset priority, and the
			// rule's Priority is used instead.
			if ( dataSeries.Priority == -1 )
			{
				dataSeries.Priority = rule.Priority;
			}

			if ( dataSeries.DataPath == null )
			{
				// The path is read now, so a series takes the path in effect when it is added, not
				// when it is later used.
				dataSeries.DataPath = this.GetCurrentPath();
			}

			if ( dataSeries.Data == null )
			{
				// Needs a data source on the stack; with none, GetCurrentDataSource throws.
				dataSeries.Data = this.GetCurrentDataSource().ItemsSource;
			}

			if ( dataSeries.HighlightedData == null )
			{
				var highlightingDataSource = this.GetCurrentHighlightingDataSource();
				
				// The highlighting source may be null, in which case HighlightedData stays null.
				if ( highlightingDataSource != null  )
				{
					dataSeries.HighlightedData = highlightingDataSource.ItemsSource;
				}
			}
		}

		/// <summary>
		/// Appends the given DataSeries.
		/// </summary>
		/// <param name="dataSeries"></param>
		/// <param name="rule"></param>
		public void AddDataSeries( DataSeries dataSeries, IDataSeriesAdapterRule rule )
		{
			this.PopulateDataSeries( dataSeries, rule );
			this._dataSeries.Add( dataSeries );
		}
		/// <summary>
		/// Removes the specified DataSeries from the collection.
		/// </summary>
		/// <param name="dataSeries"></param>
		public void RemoveDataSeries( DataSeries dataSeries )
		{
			this._dataSeries.Remove( dataSeries );
		}
		/// <summary>
		/// Inserts in the given DataSeries into the collection at the given index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="dataSeries"></param>
		/// <param name="rule"></param>
		public void InsertDataSeries( int index, DataSeries dataSeries, IDataSeriesAdapterRule rule )
		{
			// Fills in defaults the same way as AddDataSeries before inserting at index.
			this.PopulateDataSeries( dataSeries, rule );
			this._dataSeries.Insert( index, dataSeries );
		}

		/// <summary>
		/// Clears the DataSeries collection.
		/// </summary>
		public void ClearDataSeries()
		{
			this._dataSeries.Clear();
		}

		/// <summary>
		/// Gets the current number of DataSeries stored in the collection.
		/// </summary>
		/// <returns></returns>
		public int GetDataSeriesCount()
		{
			return this._dataSeries.Count;
		}
		/// <summary>
		/// Gets the DataSeries at the given index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public DataSeries GetDataSeriesAt( int index )
		{
			return this._dataSeries[index];
		}
		#endregion
		#endregion
	}

}
