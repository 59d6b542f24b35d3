/*
 * Abstract base for a data source that owns four description collections (sort, group, summary,
 * filter) and an execution context built from this object's Dispatcher. The constructor creates
 * each collection once and registers a listener on it. Any change to any collection then calls
 * QueueAutoRefresh, which hands off to the subclass's QueueAutoRefreshOverride, so the subclass
 * decides how and when a refresh actually happens. Assigning a different ExecutionContext raises
 * PropertyChanged and then PropertyUpdatedOverride. Subclasses expose the underlying IDataSource
 * through GetDataSource.
 */
using System.ComponentModel;
using Synetors.Controls;
using System.Linq.Expressions;
using System.Collections.Specialized;
using Synetors.Controls.DataSource;
using System.Windows.Threading;
using System.Windows;

namespace Synetors.Controls.DataSource
{
	[Widget]
	[TSWidget]
	public abstract class BaseGenericDataSource : DependencyObject, INotifyPropertyChanged
	{
		#region Constants

		/// <summary>
		/// Property name passed to OnPropertyUpdated when the context changes; an override of
		/// PropertyUpdatedOverride can compare against this constant to detect context changes.
		/// </summary>
		internal const string ExecutionContextPropertyName = "ExecutionContext";

		#endregion

		#region Public Properties

		#region ExecutionContext

		private IDataSourceExecutionContext _executionContext;

		/// <summary>
		/// Gets or sets the execution context.
		/// </summary>
		/// <value>the execution context.</value>
		[JsonAPISuppressWidgetMember]
		public IDataSourceExecutionContext ExecutionContext
		{
			get
			{
				return this._executionContext;
			}
			set 
			{
				IDataSourceExecutionContext oldValue = this._executionContext;
				this._executionContext = value;
				// Interface-typed operands compare by reference, so assigning the same instance
				// (or null over null) raises no notification.
				if (this._executionContext != oldValue)
				{
					this.OnPropertyUpdated(ExecutionContextPropertyName, oldValue, this._executionContext);
				}
			}
		}

		#endregion // ExecutionContext

		/// <summary>
		/// Created once in the constructor and never replaced; there is no setter, so callers
		/// change its contents, and the listener attached in the constructor stays in effect.
		/// </summary>
		private DataSourceSortDescriptionCollection _sortDescriptions;

		/// <summary>
		/// Gets the sort descriptions.
		/// </summary>
		/// <value>
		/// The sort descriptions.
		/// </value>
		[JsonAPITreatAsCollection]
		[RevealAlwaysWriteback]
		[BlazorAlwaysWriteback]
		[WidgetDependencyProperty(false)]
		[TSTwoWayProperty(true, "SortDescriptionsChanged", "SortDescriptions", true, false)]
		public DataSourceSortDescriptionCollection SortDescriptions
		{
			get { return _sortDescriptions; }
		}

		/// <summary>
		/// Same pattern as the sort collection: created once, with a listener that queues an
		/// auto-refresh.
		/// </summary>
		private DataSourceGroupDescriptionCollection _groupDescriptions;

		/// <summary>
		/// Gets the group descriptions.
		/// </summary>
		/// <value>
		/// The group descriptions.
		/// </value>
		[JsonAPITreatAsCollection]
		[RevealAlwaysWriteback]
		[BlazorAlwaysWriteback]
		[WidgetDependencyProperty(false)]
		[TSTwoWayProperty(true, "GroupDescriptionsChanged", "GroupDescriptions", true, false)]
		public DataSourceGroupDescriptionCollection GroupDescriptions
		{
			get { return _groupDescriptions; }
		}

		/// <summary>
		/// Same pattern as the sort collection: created once, with a listener that queues an
		/// auto-refresh.
		/// </summary>
		private DataSourceSummaryDescriptionCollection _summaryDescriptions;

		/// <summary>
		/// Gets the summary descriptions.
		/// </summary>
		/// <value>
		/// The summary descriptions.
		/// </value>
		[JsonAPITreatAsCollection]
		[RevealAlwaysWriteback]
		[BlazorAlwaysWriteback]
		[WidgetDependencyProperty(false)]
		[TSTwoWayProperty(true, "SummaryDescriptionsChanged", "SummaryDescriptions", true, false)]
		public DataSourceSummaryDescriptionCollection SummaryDescriptions
		{
			get { return _summaryDescriptions; }
		}

		/// <summary>
		/// Same pattern as the sort collection: created once, with a listener that queues an
		/// auto-refresh.
		/// </summary>
		private FilterExpressionCollection _filterExpressions;

		/// <summary>
		/// Gets the filter expressions.
		/// </summary>
		/// <value>
		/// The filter expressions.
		/// </value>
		[JsonAPITreatAsCollection]
		[RevealAlwaysWriteback]
		[BlazorAlwaysWriteback]
		[TSTwoWayProperty(true, "FilterExpressionsChanged", "FilterExpressions", true, false)]
		[WidgetDependencyProperty(false)]
		public FilterExpressionCollection FilterExpressions
		{
			get { return _filterExpressions; }
		}
		#endregion // Public Properties

		/// <summary>
		/// The context is assigned through the property setter, so during construction the old
		/// value (null) differs from the new one, and PropertyUpdatedOverride runs before any
		/// subclass constructor body has executed.
		/// </summary>
		public BaseGenericDataSource()
		{
			this.ExecutionContext = new XamlDispatcherDataSourceExecutionContext(
				this.Dispatcher);

			this._sortDescriptions = new DataSourceSortDescriptionCollection();
			// From here on, any change to the collection's contents queues an auto-refresh.
			this._sortDescriptions.AddListener(SortDescriptions_CollectionChanged);

			this._groupDescriptions = new DataSourceGroupDescriptionCollection();
			this._groupDescriptions.AddListener(GroupDescriptions_CollectionChanged);

			this._summaryDescriptions = new DataSourceSummaryDescriptionCollection();
			this._summaryDescriptions.AddListener(SummaryDescriptions_CollectionChanged);

			this._filterExpressions = new FilterExpressionCollection();
			this._filterExpressions.AddListener(FilterExpressions_CollectionChanged);
		}

		/// <summary>
		/// The four handlers ignore sender and event arguments, so every kind of collection change
		/// (add, remove, reset) triggers the same refresh request.
		/// </summary>
		[Weak]
		private void SortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.QueueAutoRefresh();
		}

		[Weak]
		private void GroupDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.QueueAutoRefresh();
		}

		[Weak]
		private void SummaryDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.QueueAutoRefresh();
		}

		[Weak]
		private void FilterExpressions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			this.QueueAutoRefresh();
		}

		#region INotifyPropertyChanged Implementation
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with only the name, which lets external subscribers see the
		/// change first; the subclass hook then receives both the old and new values.
		/// </summary>
		[DontObfuscate]
		protected void OnPropertyUpdated(string propertyName, object oldValue, object newValue)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
			this.PropertyUpdatedOverride(propertyName, oldValue, newValue);
		}

		[DontObfuscate]
		protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
		}
		#endregion // INotifyPropertyChanged Implementation

		internal abstract IDataSource GetDataSource();

		/// <summary>
		/// Public entry point used by the collection listeners; whether refreshes are batched,
		/// deferred or run immediately depends entirely on the subclass override.
		/// </summary>
		public void QueueAutoRefresh()
		{
			this.QueueAutoRefreshOverride();
		}

		protected abstract void QueueAutoRefreshOverride();

	}
}
