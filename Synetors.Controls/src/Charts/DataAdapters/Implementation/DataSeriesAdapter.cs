/*
 * Turns an arbitrary items source into an ordered list of DataSeries by running a list of rules
 * against a data provider built for that source, then pruning the result and syncing it into the
 * public DataSeries collection. Refresh is the central path: it marks every cached provider
 * unused, gets or builds the root provider (reusing a cached one when its kind still fits), and
 * runs the rules, which may recurse into nested sources through RecurseRules. It then filters out
 * unsupported and duplicate series and destroys the providers that this run did not touch.
 * Providers are cached per source object, and each one carries release actions that undo the
 * description syncing set up when it was built. Property setters, rule changes, description
 * changes that change the required provider kind, provider item notifications and schema changes
 * all lead back to Refresh.
 */
using Synetors.Controls.DataSource;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using SortDescriptionCollection = Synetors.Controls.DataSource.SortDescriptionCollection;

namespace Synetors.Controls.Charts.DataAdapters.Implementation
{
    /// <summary>
    /// Holds the rule list, the description collections that shape the data, and a per-source
    /// provider cache; every public change funnels into Refresh, which rebuilds the whole
    /// DataSeries list rather than patching it.
    /// </summary>
    [Widget]
    [WpfIgnoreWidget]
    [TSIgnore]
    [SwiftWidget]
    [KotlinWidget]
    [JAVAWidget]
    [DontObfuscate]
    [JSClientName("DataSeriesAdapterImplementation")]
    [TSClientName("DataSeriesAdapterImplementation")]
    internal class DataSeriesAdapter : INotifyPropertyChanged
    {
        /// <summary>
        /// Last observed values of NeedsDataSource, RequiresPostSort and RequiresHighlighting.
        /// _dsListener compares against them so that only a change in the required provider kind
        /// forces a rebuild. They start false, which matches the empty description collections
        /// created in the constructor.
        /// </summary>
        bool _currentNeedsPostSort = false;
        bool _currentNeedsDataSource = false;
        bool _currentNeedsHighlighting = false;

        /// <summary>
        /// Shared listener for all six description collections. It recomputes the three flags and
        /// calls Refresh only when at least one of them flips. For example, adding a second sort
        /// description while one already exists leaves NeedsDataSource true, so no Refresh happens
        /// here. Adding the first filter expression turns it from false to true and triggers a
        /// rebuild, so GetProvider can switch from a Simple provider to an Aggregated one.
        /// </summary>
        [Unowned]
        private void _dsListener(object sender, NotifyCollectionChangedEventArgs e)
        {
            bool needsDS = this.NeedsDataSource;
            bool needsPostSort = this.RequiresPostSort();
            bool needsHighlighting = this.RequiresHighlighting();

            if (needsDS != _currentNeedsDataSource || needsPostSort != _currentNeedsPostSort || needsHighlighting != _currentNeedsHighlighting)
            {
                _currentNeedsDataSource = needsDS;
                _currentNeedsPostSort = needsPostSort;
                _currentNeedsHighlighting = needsHighlighting;

                Refresh();
            }
        }


		/// <summary>
		/// Optional lookup from a localization id to text; when it is null, Localize always falls
		/// back to the default string.
		/// </summary>
		internal Func<string, string> Localizer { get; set; }

		/// <summary>
		/// Returns the Localizer result unless the Localizer is absent or returns null or an empty
		/// string, in which case defaultString is returned. For example, a Localizer that returns
		/// "" for an unknown id yields defaultString.
		/// </summary>
		internal string Localize(string localizationId, string defaultString)
		{
			string localizedString = string.Empty;
			if (this.Localizer != null)
			{
				localizedString = this.Localizer(localizationId);
			}

			return string.IsNullOrEmpty(localizedString) ? defaultString : localizedString;
		}

		/// <summary>
		/// Order matters here: the collections exist before the listeners are attached, and the
		/// default rules are added before Rules_CollectionChanged is subscribed. As a result,
		/// populating the defaults does not run Refresh during construction, while ItemsSource is
		/// still null and ExternalObject is not yet set.
		/// </summary>
		public DataSeriesAdapter()
        {
            _sortDescriptions = new SortDescriptionCollection();
            _groupDescriptions = new SortDescriptionCollection();

            this._summaryDescriptions = new SummaryDescriptionCollection();
            this._filterExpressions = new FilterExpressionCollection();
            this._highlightFilterExpressions = new FilterExpressionCollection();
            this._postSortDescriptions = new SortDescriptionCollection();

            _sortDescriptions.AddListener(_dsListener);
            _groupDescriptions.AddListener(_dsListener);
            _summaryDescriptions.AddListener(_dsListener);
            _filterExpressions.AddListener(_dsListener);
            _highlightFilterExpressions.AddListener(_dsListener);
            _postSortDescriptions.AddListener(_dsListener);

            this.Rules = new DataSeriesAdapterRuleCollection();
            this.DataSeries = new DataSeriesCollection();

            PopulateDefaultRules(this.Rules);

            this.Rules.CollectionChanged += Rules_CollectionChanged;
        }

#region Private Properties


#endregion

		/// <summary>
		/// The external framework-specific data series adapter.
		/// </summary>
		[Weak]
        internal object ExternalObject { get; set; }

        /// <summary>
        /// Casts ExternalObject on every access. A null ExternalObject gives null, and an object
        /// that does not implement the interface throws InvalidCastException. GetProvider and
        /// MakeFlat rely on it to build local data sources and wrap plain collections.
        /// </summary>
        internal IExternalDataSeriesAdapter ExternalAdapter
        {
            get { return (IExternalDataSeriesAdapter)this.ExternalObject; }
        }

        #region Rules

        /// <summary>
        /// Rules run in index order in RunRules, LoadProperties and ResolvePrimaryAxisLabel. In
        /// ResolvePrimaryAxisLabel the earlier rule wins when two share the highest priority, so
        /// the order here affects results.
        /// </summary>
        [SuppressWidgetMember]
        public DataSeriesAdapterRuleCollection Rules
        {
            get;
            private set;
        }

        /// <summary>
        /// Collection of <c>DataSeries</c> instances, one <c>DataSeries</c> created per series that can be charted.
        /// </summary>
        [SuppressWidgetMember]
        public DataSeriesCollection DataSeries
        {
            get;
            private set;
        }

        /// <summary>
        /// Any change to the rule list (add, remove, replace, reset) triggers a full Refresh; the
        /// event arguments are not inspected.
        /// </summary>
        [Unowned]
        private void Rules_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Refresh();
        }

        /// <summary>
        /// Adds the three built-in rules in a fixed order, which sets the evaluation order and the
        /// tie-breaking among equal priorities.
        /// </summary>
        void PopulateDefaultRules(DataSeriesAdapterRuleCollection rules)
        {
            rules.Add(new Synetors.Controls.Charts.DataAdapters.Rules.SimpleCategorySeriesRule());
            rules.Add(new Synetors.Controls.Charts.DataAdapters.Rules.SimpleScatterSeriesRule());
            rules.Add(new Synetors.Controls.Charts.DataAdapters.Rules.SubCollectionsRule());
        }


        #endregion

        #region Events

        /// <summary>
        /// Raised by OnPropertyUpdated after PropertyUpdatedOverride has run. Listeners therefore
        /// see the DataSeries already rebuilt for the new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Properties

        /// <summary>
        /// Accepts an IDataSourceLocalDataProvider, an IDataSource, or any other object that
        /// ExternalAdapter can wrap; GetProvider picks the handling by runtime type.
        /// </summary>
        private object _itemsSource = null;
		/// <summary>
		/// The ItemsSource to be evaluated and transformed into DataSeries objects.
		/// </summary>
		[JAVASuppressWidgetMember]
		public object ItemsSource
        {
            get
            {
                return this._itemsSource;
            }
            set
            {
                // The comparison is by reference, so assigning the same instance again does
                // nothing. Changing the contents of the current source does not pass through this
                // setter.
                object oldValue = this._itemsSource;
                this._itemsSource = value;
                if (oldValue != this._itemsSource)
				{
					this.OnPropertyUpdated(ItemsSourcePropertyName, oldValue, this._itemsSource);
				}
			}
        }

        /// <summary>
        /// Matched by PropertyUpdatedOverride to decide which updates rebuild the series.
        /// </summary>
        internal const string ItemsSourcePropertyName = "ItemsSource";

        /// <summary>
        /// Null means no restriction: RemoveUnsupported keeps every series. An empty array removes
        /// every series. Because the setter compares array references, editing elements in place
        /// does not refresh; a new array must be assigned.
        /// </summary>
        private DataSeriesType[] _supportedSeriesTypes;
		/// <summary>
		/// Restricts adapter generation to simplify rules so that only the supported types are ever used.
		/// </summary>
		[SwiftSuppressWidgetMember]
        [KotlinSuppressWidgetMember]
		public DataSeriesType[] SupportedSeriesTypes
        {
            get
            {
                return this._supportedSeriesTypes;
            }
            set
            {
                DataSeriesType[] oldValue = this._supportedSeriesTypes;
                this._supportedSeriesTypes = value;
                if (oldValue != this._supportedSeriesTypes)
				{
					this.OnPropertyUpdated(SupportedSeriesTypesPropertyName, oldValue, this._supportedSeriesTypes);
				}
			}
        }

        internal const string SupportedSeriesTypesPropertyName = "SupportedSeriesTypes";

        /// <summary>
        /// Stored and announced only. Like the other array properties, it refreshes only when a
        /// different array reference is assigned.
        /// </summary>
        private string[] _includedProperties;
		/// <summary>
		/// Property names to include, if customization is desired. This can greatly improve performance. If neither included or excluded properties are set, all will be included.
		/// </summary>
		public string[] IncludedProperties
        {
            get
            {
                return this._includedProperties;
            }
            set
            {
                string[] oldValue = this._includedProperties;
                this._includedProperties = value;
                if (oldValue != this._includedProperties)
				{
					this.OnPropertyUpdated(IncludedPropertiesPropertyName, oldValue, this._includedProperties);
				}
			}
        }

        internal const string IncludedPropertiesPropertyName = "IncludedProperties";

        /// <summary>
        /// The setter compares array references, so changing an element of the current array does
        /// not trigger Refresh.
        /// </summary>
        private string[] _excludedProperties;
		/// <summary>
		/// The list of properties of the items being charted that should be excluded from consideration by the data series system.
		/// </summary>
		public string[] ExcludedProperties
        {
            get
            {
                return this._excludedProperties;
            }
            set
            {
                string[] oldValue = this._excludedProperties;
                this._excludedProperties = value;
                if (oldValue != this._excludedProperties)
				{
					this.OnPropertyUpdated(ExcludedPropertiesPropertyName, oldValue, this._excludedProperties);
				}
			}
        }

        internal const string ExcludedPropertiesPropertyName = "ExcludedProperties";

        /// <summary>
        /// Created once in the constructor and never replaced, so the listener attached there stays
        /// valid. GetProvider syncs its contents into the data source behind an aggregated
        /// provider.
        /// </summary>
        private SortDescriptionCollection _sortDescriptions;
		/// <summary>
		/// Collection of sort description items describing sorting to apply prior to chart computation. These sort descriptions are also used for the initial sorting in a hierarchical sort.
		/// </summary>
		[SuppressWidgetMember]
		public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return this._sortDescriptions;
            }
		}

		/// <summary>
		/// Has an effect only together with a non-empty GroupDescriptions (see RequiresPostSort).
		/// MakeFlat syncs it onto the sort descriptions of the data source under the flat provider,
		/// not onto the aggregated one.
		/// </summary>
		private SortDescriptionCollection _postSortDescriptions;
		/// <summary>
		/// Collection of sort description items describing sorting to apply after all chart computation operations. These sort descriptions do not participate in any hierarchical sorting.
		/// </summary>
		[SuppressWidgetMember]
		public SortDescriptionCollection PostSortDescriptions
		{
			get
			{
				return this._postSortDescriptions;
			}
		}
		
        /// <summary>
        /// A non-empty group list makes NeedsDataSource true. Combined with post sorts, it forces a
        /// Flat provider.
        /// </summary>
        private SortDescriptionCollection _groupDescriptions;
		/// <summary>
		/// Collection of sort description items describing grouping to apply prior to chart computation. These descriptions are also used for determining hierarchical sorting subgroupings.
		/// </summary>
		[SuppressWidgetMember]
		public SortDescriptionCollection GroupDescriptions
        {
            get
            {
                return this._groupDescriptions;
            }
        }

        /// <summary>
        /// Synced into the aggregated provider's data source, so filtered-out items never reach the
        /// rules.
        /// </summary>
        private FilterExpressionCollection _filterExpressions;
		/// <summary>
		/// Collection of filter expressions to apply on the data before chart analysis; useful for filtering out chart data that should not be considered in chart generation, but commonly these are handling a target filter.
		/// </summary>
		[SuppressWidgetMember]
		public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return this._filterExpressions;
            }
        }

        /// <summary>
        /// A non-empty list makes RequiresHighlighting true, which forces a Flat provider.
        /// GetHighlightedData then syncs these expressions into a cloned source rather than the
        /// main one, so the main data stays unfiltered by them.
        /// </summary>
        private FilterExpressionCollection _highlightFilterExpressions;
		/// <summary>
		/// Collection of filter expressions to apply on the data for highlighting; useful for filtering out chart data that will be highlighted.
		/// </summary>
		[SuppressWidgetMember]
		public FilterExpressionCollection HighlightFilterExpressions
        {
            get
            {
                return this._highlightFilterExpressions;
            }
        }

        /// <summary>
        /// Synced into both the main aggregated source and the highlighting clone, so both views
        /// are rolled up the same way before they are joined.
        /// </summary>
        private SummaryDescriptionCollection _summaryDescriptions;
		/// <summary>
		/// Collection of summary descriptions to apply to the data (such as rollups) prior to chart processing.
		/// </summary>
		[SuppressWidgetMember]
		public SummaryDescriptionCollection SummaryDescriptions
        {
            get
            {
                return this._summaryDescriptions;
            }
        }
        #endregion

        #region Methods
        #region Protected Methods

        /// <summary>
        /// Runs the refresh hook before raising PropertyChanged, so handlers observe the rebuilt
        /// state.
        /// </summary>
        protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
            this.PropertyUpdatedOverride(propertyName, oldValue, newValue);

            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
		}

		/// <summary>
		/// All four known property names lead to Refresh, and any other name does nothing.
		/// Subclasses can override this to react to further properties.
		/// </summary>
		protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
            if (propertyName == ItemsSourcePropertyName || propertyName == SupportedSeriesTypesPropertyName)
            {
                this.Refresh();
            }
            else if (propertyName == IncludedPropertiesPropertyName)
            {
                this.Refresh();
            }
            else if (propertyName == ExcludedPropertiesPropertyName)
            {
                this.Refresh();
            }
        }

		#endregion
		#region Public Methods

		/// <summary>
		/// Mark-and-sweep over the provider cache. Every cached provider is marked unused, then
		/// providers are obtained again for the root and, through RecurseRules, for every nested
		/// source the rules visit. Each GetProvider or CacheProvider call marks its entry in use.
		/// After the series are pruned and synced, the entries that were not touched are destroyed.
		/// </summary>
		public void Refresh()
        {
            // Set first, so that schema changes raised while providers are built or flushed do not
            // start a nested Refresh through Provider_SchemaChanged.
            _duringRefresh = true;
            ResetProviderUsage();
            DataSeriesAdapterRunContext context = new DataSeriesAdapterRunContext(this);

            // allowDataSource is true only for the root, so a plain root collection is wrapped in
            // a local data source when descriptions require it.
            DataSeriesAdapterProviderInfo providerInfo = this.GetProvider(this.ItemsSource, true);

            // Adds the provider only if this source has no cache entry. A reused entry was already
            // marked in use inside GetProvider.
            CacheProvider(this.ItemsSource, providerInfo);

            context.PushDataSource(providerInfo.Provider);
            // A null is pushed when there is no highlighting provider, so the highlighting stack
            // always has the same depth as the data source stack. RecurseRules pops both.
            if (providerInfo.HighlightingProvider != null)
            {
                context.PushHighlightingDataSource(providerInfo.HighlightingProvider);
            }
            else
            {
                context.PushHighlightingDataSource(null);
            }

            // Rules add candidate series to the context and may call RecurseRules for nested
            // collections, which push and pop their own providers on the same context.
            RunRules(context);
            UpdateDataSeries(context);

            // Only providers not reused in this run are destroyed; their release actions detach
            // the description syncing they set up.
            ClearUnusedProviders();
            _duringRefresh = false;
        }
        #endregion
        #region Internal Methods
        #region Data aggregation discovery

        /// <summary>
        /// Fills two parallel arrays of candidate properties: labels for the primary axis, and
        /// values. It uses its own run context and never calls CacheProvider, so a provider it
        /// creates here is not tracked by the cache. A cached provider of the wrong kind is still
        /// destroyed inside GetProvider.
        /// </summary>
        internal void LoadProperties(DataSeriesAdapterPropertyInfo labelProperties, DataSeriesAdapterPropertyInfo valueProperties)
        {
            DataSeriesAdapterRunContext context = new DataSeriesAdapterRunContext(this);
            DataSeriesAdapterProviderInfo rootProvider = this.GetProvider(this.ItemsSource, true);

            context.PushDataSource(rootProvider.Provider);

            // Parallel lists: entry i of names, labels and types describes the same property.
            List<string> primaryAxisNames = new List<string>();
            List<string> primaryAxisLabels = new List<string>();
            List<DataSeriesPropertyType> primaryAxisTypes = new List<DataSeriesPropertyType>();

            // Holds the unprefixed label paths. Later steps use it to keep the same paths out of
            // the value list.
            HashSet<string> primaryAxisPaths = new HashSet<string>();

            for (int ruleIndex = 0; ruleIndex < this.Rules.Count; ruleIndex++)
            {
                // For each returned path, the prefix and the type are read from the context at the
                // same index as the path.
                string[] pathsForRule = this.Rules[ruleIndex].GetPrimaryAxisLabelsStrings(context);
                if (pathsForRule != null)
                {
                    for (int pIndex = 0; pIndex < pathsForRule.Length; pIndex++)
                    {
                        string path = pathsForRule[pIndex];
                        if (path != null)
                        {
                            primaryAxisPaths.Add(path);

                            // Example: prefix "Orders" and path "Total" give the name
                            // "Orders.Total". Only the path part of the label goes through
                            // ExpandCamelCasedWords; the prefix is kept verbatim.
                            string prefix = context.GetPropertyPath(pIndex);
                            if (string.IsNullOrEmpty(prefix))
                            {                               
                                primaryAxisNames.Add(path);
                                primaryAxisLabels.Add(context.Analyzer.ExpandCamelCasedWords(path));
                            }
                            else
                            {
                                primaryAxisNames.Add(prefix + "." + path);
                                primaryAxisLabels.Add(prefix + "." + context.Analyzer.ExpandCamelCasedWords(path));
                            }
                            primaryAxisTypes.Add(context.GetPropertyType(pIndex));
                        }
                    }
                }
            }

            labelProperties.Names = primaryAxisNames.ToArray();
            labelProperties.Labels = primaryAxisLabels.ToArray();
            labelProperties.PropertyTypes = primaryAxisTypes.ToArray();

            List<string> valueNames = new List<string>();
            List<string> valueLabels = new List<string>();
            List<DataSeriesPropertyType> valueTypes = new List<DataSeriesPropertyType>();

            // Resets the property info recorded during the label pass, so the indices read in the
            // value pass refer only to what the value rules record.
            context.ClearProperties();

            for (int ruleIndex = 0; ruleIndex < this.Rules.Count; ruleIndex++)
            {
                string[] pathsForRule = this.Rules[ruleIndex].GetAdditionalValuePropertyStrings(context);
                if (pathsForRule != null)
                {
                    for (int pIndex = 0; pIndex < pathsForRule.Length; pIndex++)
                    {
                        string path = pathsForRule[pIndex];
                        // The exclusion compares unprefixed paths, so a value path that matches
                        // any label path is skipped whatever its prefix.
                        if (path != null && !primaryAxisPaths.Contains(path))
                        {
                            string prefix = context.GetPropertyPath(pIndex);
                            if (string.IsNullOrEmpty(prefix))
                            {                                
                                valueNames.Add(path);
                                valueLabels.Add(context.Analyzer.ExpandCamelCasedWords(path));
                            }
                            else
                            {
                                valueNames.Add(prefix + "." + path);
                                valueLabels.Add(prefix + "." + context.Analyzer.ExpandCamelCasedWords(path));
                            }
                            valueTypes.Add(context.GetPropertyType(pIndex));
                        }
                    }
                }
            }

            // Every schema property of the root provider is appended as a value, except label
            // properties that the check below holds back.
            if (rootProvider.Provider.ActualSchema != null)
            {
                string[] paths = rootProvider.Provider.ActualSchema.PropertyNames;
                for (int i = 0; i < paths.Length; i++)
		        {
                    string path = paths[i];
                    DataSourceSchemaPropertyType schemaType = rootProvider.Provider.ActualSchema.PropertyTypes[i];
                    DataSeriesPropertyType seriesType;
                    // StringValue maps to String, and both date kinds map to Time. Every other
                    // schema type, including ones added later, is treated as Numeric.
                    switch (schemaType)
                    {
                        case DataSourceSchemaPropertyType.StringValue:
                            seriesType = DataSeriesPropertyType.String;
                            break;
                        case DataSourceSchemaPropertyType.DateTimeValue:
                        case DataSourceSchemaPropertyType.DateTimeOffsetValue:
                            seriesType = DataSeriesPropertyType.Time;
                            break;
                        default:
                            seriesType = DataSeriesPropertyType.Numeric;
                            break;
                    }

                    // A label property is held back from the values only when the schema has more
                    // than one property. With a single-property schema, that property is both
                    // label and value, so a value always exists.
                    if (primaryAxisPaths.Contains(path) && paths.Length > 1)
                    {
                        // Trace: label paths {"Year","Sales"}, both numeric. "Year" is moved to
                        // values and the count drops to 1, so "Sales" then stays a label. At least
                        // one label always survives. A non-numeric label is never moved.
                        if (primaryAxisPaths.Count <= 1 || seriesType != DataSeriesPropertyType.Numeric)
                        {
                            continue;
                        }
                        else
                        {
                            // we can add numeric properties back to the value properties so long as they came from the label list and not a rule
                            primaryAxisPaths.Remove(path);
                            List<string> newNames = new List<string>();
                            List<string> newLabels = new List<string>();
                            List<DataSeriesPropertyType> newTypes = new List<DataSeriesPropertyType>();

                            // Only label entries whose full name equals the unprefixed schema path
                            // are dropped; prefixed label names never match.
                            for (int i2 = 0; i2 < labelProperties.Names.Length; i2++)
                            {
                                if (labelProperties.Names[i2].Equals(path) == false)
                                {
                                    newNames.Add(labelProperties.Names[i2]);
                                    newLabels.Add(labelProperties.Labels[i2]);
                                    newTypes.Add(labelProperties.PropertyTypes[i2]);
                                }
                            }

                            labelProperties.Names = newNames.ToArray();
                            labelProperties.Labels = newLabels.ToArray();
                            labelProperties.PropertyTypes = newTypes.ToArray();
                        }
                    }

                    valueNames.Add(path);
                    valueLabels.Add(context.Analyzer.ExpandCamelCasedWords(path));
                    valueTypes.Add(seriesType);
                }
            }

            valueProperties.Names = valueNames.ToArray();
            valueProperties.Labels = valueLabels.ToArray();
            valueProperties.PropertyTypes = valueTypes.ToArray();
        }

        #endregion
        #endregion
        #region Private Methods
        /// <summary>
        /// True only between the start and end of Refresh; Provider_SchemaChanged reads it to avoid
        /// re-entry.
        /// </summary>
        private bool _duringRefresh = false;

        /// <summary>
        /// These four provider callbacks each rebuild everything through Refresh; the index and
        /// item arguments are ignored.
        /// </summary>
        internal void OnProviderCleared(IDataSourceLocalDataProvider _provider)
        {
            this.Refresh();
        }

        internal void OnProviderItemInserted(IDataSourceLocalDataProvider _provider, int index, object newItem)
        {
            this.Refresh();
        }

        internal void OnProviderItemRemoved(IDataSourceLocalDataProvider _provider, int index, object oldItem)
        {
            this.Refresh();
        }

        internal void OnProviderItemSet(IDataSourceLocalDataProvider _provider, int index, object oldItem, object newItem)
        {
            this.Refresh();
        }        

        /// <summary>
        /// Keyed by the source object with default dictionary equality, so two distinct but
        /// equal-looking sources get separate providers.
        /// </summary>
        private Dictionary<object, DataSeriesAdapterProviderInfo> _cachedProviders = new Dictionary<object,DataSeriesAdapterProviderInfo>();
        private Dictionary<object, DataSeriesAdapterProviderInfo> _cachedHighlightingProviders = new Dictionary<object, DataSeriesAdapterProviderInfo>();

        #region Provider Cache Management

        /// <summary>
        /// Mark phase of Refresh: clears InUse on every cached entry before the run marks the ones
        /// it reuses.
        /// </summary>
        private void ResetProviderUsage()
        {
            foreach (object key in _cachedProviders.Keys)
            {
                _cachedProviders[key].InUse = false;
            }
        }

        /// <summary>
        /// Keys are gathered first and removed after the loop, because removing from a dictionary
        /// while enumerating its Keys throws InvalidOperationException.
        /// </summary>
        private void ClearUnusedProviders()
        {
            List<object> removeKeys = new List<object>();
            foreach (object key in _cachedProviders.Keys)
            {
                DataSeriesAdapterProviderInfo info = _cachedProviders[key];
                if (info.InUse == false)
                {
					removeKeys.Add(key);
					DestroyDataProvider(info);
                }
            }

            for (int i = 0; i < removeKeys.Count; i++)
            {
                object key = removeKeys[i];
                _cachedProviders.Remove(key);
            }
        }

		#endregion

		#region Series Fabrication 

		/// <summary>
		/// Unsupported series are removed before duplicates are resolved. Otherwise an unsupported
		/// series could win a duplicate contest and then be removed, leaving the property with no
		/// series at all.
		/// </summary>
		private void UpdateDataSeries(DataSeriesAdapterRunContext context)
        {
            RemoveUnsupported(context);
            RemoveDuplicates(context);
            SyncDataSeries(context);
        }

		/// <summary>
		/// Handlers can set Handled to skip the default SupportedSeriesTypes filtering and prune
		/// the run context themselves.
		/// </summary>
		public event DataSeriesAdapterRunEventHandler RemovingUnsupported;


		private void RemoveUnsupported(DataSeriesAdapterRunContext context)
        {
			bool cancel = false;
			if (RemovingUnsupported != null)
			{
				var args = new DataSeriesAdapterRunEventArgs();
				args.RunContext = context;
				RemovingUnsupported(this, args);

				cancel = args.Handled;
			}

			if (!cancel)
			{ 
				if (this.SupportedSeriesTypes == null)
					return;

				HashSet<DataSeriesType> supportedTypes = new HashSet<DataSeriesType>();
				for (int i = 0; i < SupportedSeriesTypes.Length; i++)
				{
					supportedTypes.Add(this.SupportedSeriesTypes[i]);
				}

				// The loop runs backwards, so removing a series does not shift the indices still
				// to be visited.
				for (int i = context.GetDataSeriesCount() - 1; i >= 0; i--)
				{
					DataSeries ds = context.GetDataSeriesAt(i);
					if (!supportedTypes.Contains(ds.SuggestedSeries))
					{
						context.RemoveDataSeries(ds);
					}
				}
			}
        }

        /// <summary>
        /// Makes DataSeries equal, in order, to the context's series while leaving matching entries
        /// in place. Trace: existing [A,B,C] and new [A,C]. At i=1, B differs, so it is removed and
        /// index 1 is checked again, where C now matches; nothing is added or trimmed. With
        /// existing [A] and new [A,B], the second loop inserts B at index 1.
        /// </summary>
        private void SyncDataSeries(DataSeriesAdapterRunContext context)
        {
            int i = 0;
            // 1. Try to sync any we already have
            for (; i < Math.Min(this.DataSeries.Count, context.GetDataSeriesCount()); i++)
            {
                if (this.DataSeries[i].Equals(context.GetDataSeriesAt(i)) == false)
                {
                    this.DataSeries.RemoveAt(i);
                    i--; // handle this index again
                    continue;
                }
            }

            // 2. Add new objects if we are out
            for (; i < context.GetDataSeriesCount(); i++)
            {
                this.DataSeries.Insert(i, context.GetDataSeriesAt(i));
            }

            // if we got too many, remove them
            for (; i < this.DataSeries.Count; i--, i++)
            {
                this.DataSeries.RemoveAt(i);
            }
        }

        /// <summary>
        /// Handlers receive the conflicting path and all matching series, and can set Handled to
        /// keep all of them for that path.
        /// </summary>
        public event DataSeriesAdapterRemovingDuplicatesEventHandler RemovingDuplicates;

        /// <summary>
        /// <para>Duplicate properties would obscure axis membership, and properties of 'higher priority' should win out. This can happen if two rules return the same property in their
        /// value data properties, or if a Counter and Circular gauge rule have the same value properties. The higher priority rule should always win out (e.g. Circular Gauge should win over
        /// Counter), and so higher priority is unconditionally given the property and the duplicate removed from the lower priority rule. In the event that two rules are the same priority,
        /// then whichever rule was processed first (typically the one earlier in the list of rules) is given priority.</para>
        /// <para>Limitations: Currently, duplicates are considered for the entire DataSourcePath of a DataSeries, and so if one series has two property paths the same
        /// and another has just one, it will result in the series being split when both have rules that would match against the property. Except for GenerationInput targeted
        /// properties, these duplicates will be flagged against the entire DataSourcePath of the DataSeries, not on a full DataSourcePath of the given DataSeriesMemberPathHint.</para></summary>
        private void RemoveDuplicates(DataSeriesAdapterRunContext context)
        {
            // Maps each full data path to every series that uses it. A series with two hints on
            // the same path is listed twice, which alone counts as a duplicate. In that case the
            // series is its own highest-priority match and nothing is removed.
            Dictionary<string, List<DataSeries>> pathsDict = new Dictionary<string, List<DataSeries>>();

            for (int i = 0; i < context.GetDataSeriesCount(); i++)
            {
                DataSeries ds = context.GetDataSeriesAt(i);
                var hints = ds.GetAllPathHints();

                for (int j = 0; j < hints.Count; j++)
                {
                    // label and date values never are identified, so do not use them
                    if (hints[j].Intent == DataSeriesIntent.AxisLabelValue || hints[j].Intent == DataSeriesIntent.AxisDateValue)
                        continue;

                    // Example: DataPath "Orders" and hint path "Total" give "Orders.Total"; a null
                    // DataPath gives just "Total".
                    string path = (ds.DataPath != null ? ds.DataPath + "." : "") + hints[j].Path;

                    // for generation inputs, we should check the non-prefixed path             
                    if (hints[j].Intent == DataSeriesIntent.GenerationInput)
                        path = hints[j].Path;

                    if (!pathsDict.ContainsKey(path))
                    {
                        pathsDict[path] = new List<DataSeries>();
                    }

                    pathsDict[path].Add(ds);
                }
            }

            foreach (string path in pathsDict.Keys)
            {
                int dupes = pathsDict[path].Count;
                if (dupes > 1)
                {
                    // we found at least one dupe, determine the highest priority member and remove all others
                    DataSeries[] matches = new DataSeries[dupes];
                    List<DataSeries> matchList = pathsDict[path];
                    int listCount = matchList.Count;
                    for (int i = 0; i < listCount; i++)
                    {
                        matches[i] = matchList[i];
                    }

                    bool cancel = false;
                    if (RemovingDuplicates != null)
                    {
                        var args = new DataSeriesAdapterRemovingDuplicatesEventArgs();
                        args.DuplicatePath = path;
                        args.RunContext = context;
                        args.MatchingSeries = matches;
                        RemovingDuplicates(this, args);

                        cancel = args.Handled;
                    }

                    if (!cancel)
                    {
                        // The comparison is strictly greater-than, so with priorities [5,7,7] the
                        // first series with 7 wins. If every priority is below zero, no series is
                        // chosen and all of them are removed from the context.
                        int maxPriority = -1;
                        DataSeries prioritizedMatch = null;
                        for (int i = 0; i < listCount; i++)
                        {
                            DataSeries ds = matchList[i];
                            if (ds.Priority > maxPriority)
                            {
                                maxPriority = ds.Priority;
                                prioritizedMatch = ds;
                            }
                        }

                        for (int i = 0; i < listCount; i++)
                        {
                            DataSeries ds = matchList[i];
                            if (ds != prioritizedMatch)
                            {

                                // for now, simply remove it from the list...
                                context.RemoveDataSeries(ds);
                            }
                        }
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Runs every rule in list order on the same context. A rule that calls RecurseRules
        /// re-enters this method for the nested source.
        /// </summary>
        void RunRules(DataSeriesAdapterRunContext context)
        {
            for (int i = 0; i < this.Rules.Count; i++)
            {
                RunRule(context, this.Rules[i]);


            }
		}
        

        /// <summary>
        /// Dispatches on the context's recursion type, with Unknown handled like Evaluate. The
        /// string-returning calls are made only for their effect on the context; their results are
        /// discarded.
        /// </summary>
        void RunRule(DataSeriesAdapterRunContext context, IDataSeriesAdapterRule rule)
        {
            switch(context.GetRecursionType())
            {
                case DataAdapterRunContextRecursionType.Unknown:
                case DataAdapterRunContextRecursionType.Evaluate:
                    rule.Evaluate(context);
                    break;
                case DataAdapterRunContextRecursionType.PrimaryAxisLabels:
                    rule.GetPrimaryAxisLabelsStrings(context);
                    break;
                case DataAdapterRunContextRecursionType.AdditionalValue:
                    rule.GetAdditionalValuePropertyStrings(context);
                    break;
            }            
        }		
        #region Post Processing
        /// <summary>
        /// True when any of the five shaping collections has an entry. PostSortDescriptions is not
        /// among them, since post sorting matters only together with grouping.
        /// </summary>
        bool NeedsDataSource
        {
            get
            {
                return this.SortDescriptions.All.Count > 0
                    || this.GroupDescriptions.All.Count > 0
                    || this.FilterExpressions.All.Count > 0
                    || this.HighlightFilterExpressions.All.Count > 0
                    || this.SummaryDescriptions.All.Count > 0;
            }
        }

        /// <summary>
        /// Does nothing while ItemsSource is null.
        /// </summary>
        public void Flush()
        {
            if (this.ItemsSource != null)
            {
                this.FlushProviders();
            }
        }

        /// <summary>
        /// Providers are copied into a list before flushing. A flush can lead to a Refresh that
        /// adds or removes cache entries, and that must not disturb the enumeration of the
        /// dictionaries.
        /// </summary>
        private void FlushProviders()
        {
            List<DataSeriesAdapterProviderInfo> infos = new List<DataSeriesAdapterProviderInfo>();

            foreach (object key in _cachedProviders.Keys)
            {
                infos.Add(_cachedProviders[key]);
            }
            foreach (object key in _cachedHighlightingProviders.Keys)
            {
                infos.Add(_cachedHighlightingProviders[key]);
            }

            foreach (DataSeriesAdapterProviderInfo info in infos)
            {
                if (info.Provider != null)
                    info.Provider.FlushAutoRefresh();
            }
        }
        public bool AdjustPrioritiesBasedOnFitness
        {
            get;
            set;
        }

        /// <summary>
        /// Post sorting needs a Flat provider only when grouping is active. Post sorts alone do not
        /// change the provider kind.
        /// </summary>
        private bool RequiresPostSort()
        {
            return this.GroupDescriptions.All.Count > 0 && this.PostSortDescriptions.All.Count > 0;
        }

        /// <summary>
        /// Any highlight filter forces the Flat provider and the joined highlighting view.
        /// </summary>
        private bool RequiresHighlighting()
        {
            return this.HighlightFilterExpressions.All.Count > 0;
        }

        /// <summary>
        /// Picks the required provider kind and returns a cached provider when its kind still
        /// matches. Kinds: Simple by default; Flat when the source is an IDataSource (or
        /// descriptions exist and allowDataSource is true) and post sorting or highlighting is
        /// needed; Aggregated otherwise. Example: a plain list with one filter and no highlighting,
        /// at the root, needs Aggregated. The same list as a nested source (allowDataSource false)
        /// stays Simple.
        /// </summary>
        internal DataSeriesAdapterProviderInfo GetProvider(object dataSource, bool allowDataSource)
        {
                DataSeriesAdapterProviderInfo ret = new DataSeriesAdapterProviderInfo();
                bool needsPostSort = this.RequiresPostSort();
                bool requiresHighlighting = this.RequiresHighlighting();

                DataSeriesAdapterCachedProviderType requiredType = DataSeriesAdapterCachedProviderType.Simple;
                if ((dataSource is IDataSource || (allowDataSource && this.NeedsDataSource)))
                {
                    if (needsPostSort || requiresHighlighting)
                    {
                        requiredType = DataSeriesAdapterCachedProviderType.Flat;
                    }
                    else
                    {
                        requiredType = DataSeriesAdapterCachedProviderType.Aggregated;
                    }
                }

                // A cached entry of the right kind is marked in use and returned. One of the wrong
                // kind is destroyed, releasing its syncs, and rebuilt below.
                if (dataSource != null && this._cachedProviders.ContainsKey(dataSource))
                {
                    DataSeriesAdapterProviderInfo info = this._cachedProviders[dataSource];
                    info.InUse = true;

                    if (info.ProviderType != requiredType)
                    {
                        this.DestroyProvider(_cachedProviders, dataSource, info);
                    }
                    else
                    {
                        return info;
                    }
                }


                // A ready local provider is used as is. CacheProvider later records its kind from
                // the runtime class.
                if (dataSource is IDataSourceLocalDataProvider)
                {
                    ret.Provider = (IDataSourceLocalDataProvider)dataSource;
					return ret;
                }
                else if (dataSource is IDataSource)
                {
                    AggregatedDataProvider agg = new AggregatedDataProvider();
                    agg.TargetDataSource = (IDataSource)dataSource;
                    
                    agg.SchemaIncludedProperties  = agg.TargetDataSource.SchemaIncludedProperties;
                    agg.PropertiesRequested = agg.TargetDataSource.PropertiesRequested;

                    // When this source is the ItemsSource itself, SetupSync makes it the
                    // collection's SyncTarget; a nested IDataSource gets one-way targets instead.
                    SetupSync(this.SortDescriptions, agg.TargetDataSource, agg.TargetDataSource.SortDescriptions);
                    SetupSync(this.GroupDescriptions, agg.TargetDataSource, agg.TargetDataSource.GroupDescriptions);
                    SetupSync(this.FilterExpressions, agg.TargetDataSource, agg.TargetDataSource.FilterExpressions);
                    SetupSync(this.SummaryDescriptions, agg.TargetDataSource, agg.TargetDataSource.SummaryDescriptions);
                    ret.ToRelease.Add(() => {
                        TeardownSync(this.SortDescriptions, agg.TargetDataSource, agg.TargetDataSource.SortDescriptions);
                        TeardownSync(this.GroupDescriptions, agg.TargetDataSource, agg.TargetDataSource.GroupDescriptions);
                        TeardownSync(this.FilterExpressions, agg.TargetDataSource, agg.TargetDataSource.FilterExpressions);
                        TeardownSync(this.SummaryDescriptions, agg.TargetDataSource, agg.TargetDataSource.SummaryDescriptions);
                    });
                    // For the Flat kind the aggregated provider sits under a flat provider.
                    // Highlighting then replaces the provider pair through GetHighlightedData.
                    if (requiredType == DataSeriesAdapterCachedProviderType.Flat)
                    {
                        IDataSourceLocalDataProvider prov = this.MakeFlat(ret, agg);
                        ret.Provider = prov;

                        if (requiresHighlighting)
                        {
                            GetHighlightedData(ret);
                        }
                        else
                        {
                            // Flushed here so that the provider's data is current before the rules
                            // read it.
                            if (ret.Provider != null)
                                ret.Provider.FlushAutoRefresh();
                        }
						return ret;
                    }
                    else
                    {
                        ret.Provider = agg;

                        if (ret.Provider != null)
                            ret.Provider.FlushAutoRefresh();

						return ret;
                    }
                }
                else if (allowDataSource && this.NeedsDataSource)
                {
                    LocalDataSource lds = (LocalDataSource)this.ExternalAdapter.GetLocalDataSource(dataSource);
                    lds.DeferAutoRefresh = true;
                    DataSourceLocalDataProvider dataProvider = (DataSourceLocalDataProvider)(lds.ActualDataProvider);
                    dataProvider.ItemsSource = null;
                    dataProvider.ReactToINPCNotifications = true;
                    dataProvider.ItemsSource = dataSource as IEnumerable;
                    AggregatedDataProvider agg = new AggregatedDataProvider();
                    agg.TargetDataSource = lds;

                    // The local data source is never the ItemsSource object, so SetupSync always
                    // adds one-way targets here.
                    SetupSync(this.SortDescriptions, agg.TargetDataSource, agg.TargetDataSource.SortDescriptions);
                    SetupSync(this.GroupDescriptions, agg.TargetDataSource, agg.TargetDataSource.GroupDescriptions);
                    SetupSync(this.FilterExpressions, agg.TargetDataSource, agg.TargetDataSource.FilterExpressions);
                    SetupSync(this.SummaryDescriptions, agg.TargetDataSource, agg.TargetDataSource.SummaryDescriptions);
                    ret.ToRelease.Add(() =>
                        {
                            TeardownSync(this.SortDescriptions, agg.TargetDataSource, agg.TargetDataSource.SortDescriptions);
                            TeardownSync(this.GroupDescriptions, agg.TargetDataSource, agg.TargetDataSource.GroupDescriptions);
                            TeardownSync(this.FilterExpressions, agg.TargetDataSource, agg.TargetDataSource.FilterExpressions);
                            TeardownSync(this.SummaryDescriptions, agg.TargetDataSource, agg.TargetDataSource.SummaryDescriptions);
                        }
                    );

                    lds.DeferAutoRefresh = false;

                    if (requiredType == DataSeriesAdapterCachedProviderType.Flat)
                    {
                        IDataSourceLocalDataProvider prov = this.MakeFlat(ret, agg);
                        ret.Provider = prov;

                        if (requiresHighlighting)
                        {
                            GetHighlightedData(ret);
                        }

                        return ret;
                    }
                    else
                    {
                        ret.Provider = agg;
                        return ret;
                    }
                }
                else
                {
                    IDataSourceLocalDataProvider dpwrap = this.ExternalAdapter.GetDataProvider(dataSource);

                    ret.Provider = dpwrap;

                    return ret;
                }
        }

        /// <summary>
        /// Chooses the link by identity: object equality against ItemsSource is reference equality.
        /// The user's own data source becomes the single SyncTarget; internally built sources are
        /// added as one-way targets.
        /// </summary>
        void SetupSync(SortDescriptionCollection from, IDataSource source, SortDescriptionCollection to)
        {
            if (source == this.ItemsSource)
            {
                from.SyncTarget = to;
            }
            else
            {
                from.AddOneWayTarget(to);
            }
        }

        /// <summary>
        /// SyncTarget is cleared only while it still points at this target. Destroying an older
        /// provider therefore cannot detach a newer one that was synced since. Otherwise it falls
        /// back to removing a one-way target.
        /// </summary>
        void TeardownSync(SortDescriptionCollection from, IDataSource source, SortDescriptionCollection to)
        {
            if (source == this.ItemsSource)
            {
                if (object.ReferenceEquals(from.SyncTarget, to))
                {
                    from.SyncTarget = null;
                }
                else
                {
                    from.RemoveOneWayTarget(to);
                }
            }
            else
            {
                from.RemoveOneWayTarget(to);
            }
        }

        /// <summary>
        /// Same linking rule as the sort overload, for summary collections.
        /// </summary>
        void SetupSync(SummaryDescriptionCollection from, IDataSource source, SummaryDescriptionCollection to)
        {
            if (source == this.ItemsSource)
            {
                from.SyncTarget = to;
            }
            else
            {
                from.AddOneWayTarget(to);
            }
        }

        /// <summary>
        /// Mirrors the sort teardown for summary collections, including the identity check on
        /// SyncTarget.
        /// </summary>
        void TeardownSync(SummaryDescriptionCollection from, IDataSource source, SummaryDescriptionCollection to)
        {
            if (source == this.ItemsSource)
            {
                if (object.ReferenceEquals(from.SyncTarget, to))
                {
                    from.SyncTarget = null;
                }
                else
                {
                    from.RemoveOneWayTarget(to);
                }
            }
            else
            {
                from.RemoveOneWayTarget(to);
            }
        }

        /// <summary>
        /// Same linking rule, for filter collections. GetHighlightedData uses it to route highlight
        /// filters into a cloned source.
        /// </summary>
        void SetupSync(FilterExpressionCollection from, IDataSource source, FilterExpressionCollection to)
        {
            if (source == this.ItemsSource)
            {
                from.SyncTarget = to;
            }
            else
            {
                from.AddOneWayTarget(to);
            }
        }

        /// <summary>
        /// Mirrors the sort teardown for filter collections.
        /// </summary>
        void TeardownSync(FilterExpressionCollection from, IDataSource source, FilterExpressionCollection to)
        {
            if (source == this.ItemsSource)
            {
                if (object.ReferenceEquals(from.SyncTarget, to))
                {
                    from.SyncTarget = null;
                }
                else
                {
                    from.RemoveOneWayTarget(to);
                }
            }
            else
            {
                from.RemoveOneWayTarget(to);
            }
        }

        /// <summary>
        /// Builds the highlighting view for a flat provider. The data source under it is cloned,
        /// the clone is filtered by the highlight expressions, and the clone is left-joined to the
        /// original on the primary axis label from both sides. The main provider keeps left-side
        /// values on collisions; the new highlighting provider keeps right-side, that is
        /// highlighted, values. Without a resolvable label the info is left unchanged and has no
        /// highlighting provider.
        /// </summary>
        void GetHighlightedData(DataSeriesAdapterProviderInfo info)
        {
            DataSeriesAdapterRunContext context = new DataSeriesAdapterRunContext(this);
            info.Provider.FlushAutoRefresh();
            context.PushDataSource(info.Provider);

            string primaryAxisLabel = ResolvePrimaryAxisLabel(context, info);

            if (primaryAxisLabel == null)
                return;

            if (info.Provider is FlatDataProvider)
            {
                FlatDataProvider flatRight = (FlatDataProvider)info.Provider;
                IDataSource left = flatRight.TargetDataSource;

                IDataSource right = left.Clone();
                
                // These casts expect the clone to be a LocalDataSource over an aggregated
                // provider, as MakeFlat builds.
                AggregatedDataProvider agg = (AggregatedDataProvider)((LocalDataSource)right).ActualDataProvider;
                IDataSource innerDS = agg.TargetDataSource;
                // In the plain-collection case the clone's inner provider must also react to item
                // property changes, like the original.
                if (innerDS is LocalDataSource)
                {
                    LocalDataSource lds = (LocalDataSource)innerDS;
                    DataSourceLocalDataProvider innerSource = (DataSourceLocalDataProvider)lds.ActualDataProvider;
                    innerSource.ReactToINPCNotifications = true;
                }
                // The highlight expressions go into the clone's FilterExpressions, so only the
                // clone is filtered by them. The groups, sorts and summaries match the main source
                // so that the join keys line up.
                SetupSync(this.HighlightFilterExpressions, innerDS, innerDS.FilterExpressions);
                SetupSync(this.GroupDescriptions, innerDS, innerDS.GroupDescriptions);
                SetupSync(this.SortDescriptions, innerDS, innerDS.SortDescriptions);
                SetupSync(this.SummaryDescriptions, innerDS, innerDS.SummaryDescriptions);
                info.ToRelease.Add(() =>
                {
                    TeardownSync(this.HighlightFilterExpressions, innerDS, innerDS.FilterExpressions);
                    TeardownSync(this.GroupDescriptions, innerDS, innerDS.GroupDescriptions);
                    TeardownSync(this.SortDescriptions, innerDS, innerDS.SortDescriptions);
                    TeardownSync(this.SummaryDescriptions, innerDS, innerDS.SummaryDescriptions);
                }
                    );
                
                // Flushed before the joins are configured so the right side holds data when the
                // flat providers read it.
                right.FlushAutoRefresh();

                FlatDataProvider flatLeft = new FlatDataProvider();
                flatLeft.TargetDataSource = left;
                flatLeft.RightDataSource = right;

                flatRight.JoinType = FlatDataProviderJoinType.Left;
                flatRight.RightDataSource = right;
                flatRight.LeftJoinProperty = primaryAxisLabel;
                flatRight.RightJoinProperty = primaryAxisLabel;
                flatRight.JoinCollisionType = FlatDataProviderJoinCollisionType.LeftOnly;

                flatLeft.JoinType = FlatDataProviderJoinType.Left;
                flatLeft.RightDataSource = right;
                flatLeft.LeftJoinProperty = primaryAxisLabel;
                flatLeft.RightJoinProperty = primaryAxisLabel;
                flatLeft.JoinCollisionType = FlatDataProviderJoinCollisionType.RightOnly;

                info.Provider = flatRight;
                // The highlighting provider is flushed before it is published in info, so it holds
                // data when RecurseRules or Refresh pushes it.
                flatLeft.FlushAutoRefresh();
                info.HighlightingProvider = flatLeft;
            }
        }

        /// <summary>
        /// Returns the label from the highest-priority rule that yields one. Example: rules with
        /// priorities 1 ("Date"), 3 (null) and 2 ("Name") give "Name". Ties keep the earlier rule,
        /// and rules with priority below zero are never chosen.
        /// </summary>
        private string ResolvePrimaryAxisLabel(DataSeriesAdapterRunContext context, DataSeriesAdapterProviderInfo info)
        {
            int maxPriority = -1;
            String prop = null;
            
            for (int i = 0; i < this.Rules.Count; i++)
            {
                int priority = this.Rules[i].Priority;
                String primaryAxis = this.Rules[i].GetPrimaryAxisLabelsString(context);
                if (primaryAxis != null)
                {
                    if (priority > maxPriority)
                    {
                        prop = primaryAxis;
                        maxPriority = priority;
                    }
                }
            }

            return prop;
        }
        #region Flattening

        /// <summary>
        /// Places the aggregated provider under a local data source from the external adapter and
        /// puts a flat provider on top. Post sorts are synced onto that source's sort descriptions
        /// as a one-way target, since it is never the ItemsSource, and a matching release action is
        /// registered.
        /// </summary>
        private IDataSourceLocalDataProvider MakeFlat(DataSeriesAdapterProviderInfo info, AggregatedDataProvider agg)
        {
            LocalDataSource lds = (LocalDataSource)this.ExternalAdapter.GetLocalDataSource(null);
            lds.DataProvider = agg;
            FlatDataProvider flat = new FlatDataProvider();
            flat.TargetDataSource = lds;
            this.SetupSync(this.PostSortDescriptions, flat.TargetDataSource, flat.TargetDataSource.SortDescriptions);
            info.ToRelease.Add(() => { this.TeardownSync(this.PostSortDescriptions, flat.TargetDataSource, flat.TargetDataSource.SortDescriptions); });
            return flat;
        }

        #endregion

        /// <summary>
        /// Releases the provider's syncs and handlers, then drops its entry from the given cache.
        /// </summary>
        private void DestroyProvider(Dictionary<object, DataSeriesAdapterProviderInfo> providerCache, object dataSource, DataSeriesAdapterProviderInfo ret)
        {
            this.DestroyDataProvider(ret);
            providerCache.Remove(dataSource);
        }

        /// <summary>
        /// Release actions run in registration order and the list is then cleared, so destroying
        /// the same info again does not repeat them. The main provider is assumed non-null here.
        /// </summary>
        private void DestroyDataProvider(DataSeriesAdapterProviderInfo info)
        {
            if (info.ToRelease.Count > 0)
            {
                for (int i = 0; i < info.ToRelease.Count; i++)
                {
                    info.ToRelease[i]();
                }
                info.ToRelease.Clear();
            }

            IDataSourceLocalDataProvider Provider = info.Provider;
            // Detaching the notifier and schema handler stops a discarded provider from triggering
            // Refresh on this adapter.
            Provider.UpdateNotifier = null;
            Provider.SchemaChanged -= Provider_SchemaChanged;

            IDataSourceLocalDataProvider HighlightingProvider = info.HighlightingProvider;
            if (HighlightingProvider != null)
            {
                HighlightingProvider.UpdateNotifier = null;
                HighlightingProvider.SchemaChanged -= Provider_SchemaChanged;
            }
        }

        #endregion


        #region Property Lookup


        /// <summary>
        /// Called by rules for a nested collection. allowDataSource is false, so a nested plain
        /// collection is never wrapped in a local data source. Pushes and pops are paired in
        /// reverse order, so the context returns to its caller's state after the nested rules run.
        /// </summary>
        internal void RecurseRules(DataSeriesAdapterRunContext context, object subDataSource, string subPath, bool listenForSubPathChanges)
        {
            DataSeriesAdapterProviderInfo info = this.GetProvider(subDataSource, false);
            // Passing the current source as parent hooks that parent's update notifier, and
            // listenForSubPathChanges also hooks the nested provider itself.
            this.CacheProvider(subDataSource, info, context.GetCurrentDataSource(), listenForSubPathChanges);
            context.PushDataSource(info.Provider);
            if (info.HighlightingProvider != null)
            {
                context.PushHighlightingDataSource(info.HighlightingProvider);
            }
            else
            {
                context.PushHighlightingDataSource(null);
            }
            context.PushPath(subPath);
            this.RunRules(context);
            context.PopPath();
            context.PopDataSource();            
            context.PopHighlightingDataSource();
        }

        /// <summary>
        /// Only adds entries for non-null keys not yet cached; existing entries are left as they
        /// are. The kind is derived from the provider's runtime class, Simple unless Aggregated or
        /// Flat, so GetProvider can compare it with the required kind on later runs.
        /// </summary>
        private void CacheProvider(object key, DataSeriesAdapterProviderInfo info, [MutableParameter] IDataSourceLocalDataProvider parentProvider = null, bool listenOnSub = false)
        {
            if (key != null && !this._cachedProviders.ContainsKey(key))
            {
                info.ProviderType = DataSeriesAdapterCachedProviderType.Simple;
                if (info.Provider is AggregatedDataProvider)
                {
                    info.ProviderType = DataSeriesAdapterCachedProviderType.Aggregated;
                }
                else if (info.Provider is FlatDataProvider)
                {
                    info.ProviderType = DataSeriesAdapterCachedProviderType.Flat;
                }
                info.InUse = true;
                this._cachedProviders.Add(key, info);

                IDataSourceLocalDataProvider dp = info.Provider;
                dp.SchemaChanged += new DataSourceDataProviderSchemaChangedHandler(Provider_SchemaChanged);

                if (info.HighlightingProvider != null)
                {
                    IDataSourceLocalDataProvider hdp = info.HighlightingProvider;
                    hdp.SchemaChanged += new DataSourceDataProviderSchemaChangedHandler(Provider_SchemaChanged);
                }

                // Replaces any notifier already on the parent, so the last nested source cached
                // under a parent owns its notifier.
                if (parentProvider != null)
                {
                    DataSeriesAdapterUpdateNotifier notifier = new DataSeriesAdapterUpdateNotifier(this, info.Provider);
                    parentProvider.UpdateNotifier = notifier;
                }

                if (listenOnSub)
                {
                    DataSeriesAdapterUpdateNotifier notifier = new DataSeriesAdapterUpdateNotifier(this, info.Provider);
                    info.Provider.UpdateNotifier = notifier;
                    if (info.HighlightingProvider != null)
                    {
                        DataSeriesAdapterUpdateNotifier notifier2 = new DataSeriesAdapterUpdateNotifier(this, info.HighlightingProvider);
                        info.HighlightingProvider.UpdateNotifier = notifier;
                    }
                }
            }
        }

        /// <summary>
        /// Schema changes raised during a rebuild are ignored, because Refresh is already producing
        /// series from the current providers. Outside a rebuild, any schema change on a cached
        /// provider rebuilds everything.
        /// </summary>
        [Unowned]
        private void Provider_SchemaChanged(object sender, DataSourceDataProviderSchemaChangedEventArgs args)
        {
            if (!this._duringRefresh)
                this.Refresh();
		}

		#endregion
		#endregion
		#endregion
	}
}
