/*
 * Wraps an internal virtual data source, forwards its page requests to callers, and accepts their
 * page data back through a fill protocol. The constructor links the sort, group, summary and
 * filter collections to the internal source and subscribes to its PageRequested event. Each
 * request records the internal source that raised it, keyed by request id. FillPageStart claims
 * that source as the active one, later fill calls go to it, and FillPageEnd clears it. Only one
 * active source is kept, so only one page fill can be in progress at a time.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Synetors.Controls.DataSource.Implementation;

namespace Synetors.Controls.DataSource
{
	[System.Runtime.CompilerServices.TSWidgetAttribute()]
	[System.Runtime.CompilerServices.WidgetAttribute()]
	public class GenericVirtualDataSource : BaseGenericDataSource
	{
		/// <summary>
		/// Created in the constructor and returned by GetDataSource; its execution context is
		/// copied from this control at creation and on every change.
		/// </summary>
		private GenericInternalVirtualDataSource _dataSource;
		/// <summary>
		/// Source of the page currently being filled: set by FillPageStart, cleared by FillPageEnd,
		/// and null at all other times.
		/// </summary>
		private GenericInternalVirtualDataSource _activeDataSource;

		[System.Runtime.CompilerServices.WidgetHighFrequencyEventAttribute()]
		public event PageRequestedEventHandler PageRequested;


		public GenericVirtualDataSource() : base()
		{
			_dataSource = new GenericInternalVirtualDataSource();
			_dataSource.ExecutionContext = this.ExecutionContext;
			_dataSource.IsAggregationSupported = true;
			_dataSource.PageRequested += OnPageRequested;

			// Each of this control's description collections gets the matching collection on the
			// internal source as its SyncTarget.
			SortDescriptions.SyncTarget = _dataSource.SortDescriptions;
			GroupDescriptions.SyncTarget = _dataSource.GroupDescriptions;
			SummaryDescriptions.SyncTarget = _dataSource.SummaryDescriptions;
			FilterExpressions.SyncTarget = _dataSource.FilterExpressions;
		}

		internal override IDataSource GetDataSource()
		{
			return _dataSource;
		}

		/// <summary>
		/// Maps each request id to the internal source that raised it, so filled data can be routed
		/// back; FillPageStart removes an entry when it claims it.
		/// </summary>
		private Dictionary<int, GenericInternalVirtualDataSource> _trackedSources = new Dictionary<int, GenericInternalVirtualDataSource>();
		[System.Runtime.CompilerServices.WeakAttribute()]
		private void OnPageRequested(object sender, PageRequestedEventArgs args)
		{
			// The cast requires the sender to be a GenericInternalVirtualDataSource; a repeated
			// request id overwrites the earlier entry.
			_trackedSources[args.RequestId] = (GenericInternalVirtualDataSource)sender;
			if(PageRequested != null){
				PageRequested(this, args);
			}
		}

		protected override void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
		{
			base.PropertyUpdatedOverride(propertyName, oldValue, newValue);
			// Keeps the internal source's execution context the same as this control's after that
			// property changes.
			if(propertyName == ExecutionContextPropertyName && _dataSource != null){
				_dataSource.ExecutionContext = this.ExecutionContext;
			}
		}

		protected override void QueueAutoRefreshOverride()
		{
			this._dataSource.QueueAutoRefresh();
		}
		/// <summary>
		/// Throws or returns true; any fill method called outside a FillPageStart/FillPageEnd pair
		/// raises InvalidOperationException.
		/// </summary>
		private bool EnsureDataSource()
		{
			if(_activeDataSource == null){
				throw new System.InvalidOperationException("Must call FillPageStart before trying to fill a page.");
			}
			return true;
		}

		public void FillPageStart(int requestId)
		{
			// The dictionary indexer throws KeyNotFoundException if the id was never requested or
			// was already claimed, because the entry is removed on the next line.
			_activeDataSource = _trackedSources[requestId];
			_trackedSources.Remove(requestId);
			_activeDataSource.FillPageStart(requestId);
		}
		
		public void FillPageEnd()
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillPageEnd();
			// With the active source cleared, any further fill needs a new FillPageStart.
			_activeDataSource = null;
		}
		
		public void FillCount(int count)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillCount(count);
		}
		
		/// <summary>
		/// Column fills forward a typed value array for the named column to the active source; the
		/// only thing this class adds is the active-source check.
		/// </summary>
		public void FillColumnBool(string column, bool[] values)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillColumnBool(column, values);
		}
		
		public void FillColumnInt(string column, int[] values)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillColumnInt(column, values);
		}
		
		public void FillColumnDouble(string column, double[] values)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillColumnDouble(column, values);
		}
		
		public void FillColumnString(string column, string[] values)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillColumnString(column, values);
		}
		
		public void FillColumnDate(string column, DateTime[] values)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillColumnDate(column, values);
		}
		
		public void AddSchemaProperty(string propertyName, GenericDataSourceSchemaPropertyType propertyType)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.AddSchemaProperty(propertyName, propertyType);
		}
		
		/// <summary>
		/// The group range bounds and values are passed through as given; this class does not check
		/// them.
		/// </summary>
		public void FillGroupStart(int startIndex, int endIndex)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupStart(startIndex, endIndex);
		}
		
		public void FillGroupEnd()
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupEnd();
		}
		
		public void FillGroupValueInt(string propertyName, int value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupValueInt(propertyName, value);
		}
		
		public void FillGroupValueDouble(string propertyName, double value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupValueDouble(propertyName, value);
		}
		
		public void FillGroupValueString(string propertyName, string value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupValueString(propertyName, value);
		}
		
		public void FillGroupValueDate(string propertyName, DateTime value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.FillGroupValueDate(propertyName, value);
		}
		
		/// <summary>
		/// Summary values are forwarded with their operand and are not validated here.
		/// </summary>
		public void AddSummaryInt(string propertyName, DataSourceSummaryOperand operand, int value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.AddSummaryInt(propertyName, operand, value);
		}
		
		public void AddSummaryDouble(string propertyName, DataSourceSummaryOperand operand, double value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.AddSummaryDouble(propertyName, operand, value);
		}
		
		public void AddSummaryString(string propertyName, DataSourceSummaryOperand operand, string value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.AddSummaryString(propertyName, operand, value);
		}
		
		public void AddSummaryDate(string propertyName, DataSourceSummaryOperand operand, DateTime value)
		{
			if(!EnsureDataSource()){
				return;
			}
			_activeDataSource.AddSummaryDate(propertyName, operand, value);
		}
		
	}


}
