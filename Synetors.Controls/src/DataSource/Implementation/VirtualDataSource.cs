/*
 * Maps each row index to a page number and offset using the page size the provider reports, and
 * serves rows from cached pages. A missing page is requested at most once until it arrives. The
 * provider answers through the PageLoaded callback, wired when it becomes ActualDataProvider.
 * OnPageLoaded caches the page, takes over the row count, page size, schema and root summaries,
 * evicts the least recently used pages and reports which rows are ready. Visible-range changes ask
 * for missing pages at high priority, and refreshes, clears and provider swaps empty the cache.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.DataSource.Implementation;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// A data source whose rows arrive in pages from a virtual data provider. A row whose page is
	/// not loaded reads as null (a placeholder) and asks the provider for that page; loaded pages
	/// are kept up to MaxCachedPages, the least recently used going first.
	/// </summary>
	public class VirtualDataSource : BaseDataSource
	{
		private IDataSourceVirtualDataProvider _dataProvider;
		private IDataSourceVirtualDataProvider _actualDataProvider;
		/// <summary>
		/// Loaded pages, keyed by page number.
		/// </summary>
		private readonly Dictionary<int, IDataSourcePage> _pages = new Dictionary<int, IDataSourcePage>();
		/// <summary>
		/// Page numbers, most recently used first; the last entry is evicted first.
		/// </summary>
		private readonly LinkedList<int> _pageUse = new LinkedList<int>();
		/// <summary>
		/// Pages requested and not yet delivered, so repeated reads of an unloaded row send only
		/// one request.
		/// </summary>
		private readonly HashSet<int> _requestedPages = new HashSet<int>();
		private int _pageSizeRequested = 50;
		/// <summary>
		/// Stays 50 until a loaded page reports a positive size.
		/// </summary>
		private int _actualPageSize = 50;
		private ISummaryResult[] _rootSummaries;

		public VirtualDataSource()
		{
			this.MaxCachedPages = 200;
			// The base ResolveDataProvider returns null, so a plain instance has no provider until
			// DataProvider is set. A derived override runs here, before the derived constructor's
			// body.
			this.ActualDataProvider = this.ResolveDataProvider();
		}

		public IDataSourceVirtualDataProvider DataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				IDataSourceVirtualDataProvider oldValue = _dataProvider;
				_dataProvider = value;
				if (oldValue != value)
				{
					this.OnPropertyUpdated("DataProvider", oldValue, value);
					this.ActualDataProvider = value != null ? value : this.ResolveDataProvider();
				}
			}
		}

		public IDataSourceVirtualDataProvider ActualDataProvider
		{
			get
			{
				return _actualDataProvider;
			}
			internal set
			{
				IDataSourceVirtualDataProvider oldValue = _actualDataProvider;
				if (oldValue == value)
				{
					return;
				}
				if (oldValue != null)
				{
					// The callback is cleared before Close so the old provider keeps no link back
					// to this source.
					oldValue.PageLoaded = null;
					oldValue.Close();
				}
				_actualDataProvider = value;
				if (value != null)
				{
					value.PageSizeRequested = _pageSizeRequested;
					value.PageLoaded = this.OnPageLoaded;
				}
				// The cached pages came from the old provider, so they are dropped.
				this.ResetCache();
				this.OnPropertyUpdated("ActualDataProvider", oldValue, value);
			}
		}

		protected override IDataSourceDataProvider ActualBaseDataProvider
		{
			get
			{
				return _actualDataProvider;
			}
		}

		/// <summary>
		/// The provider this source makes for itself when none is set; the base has none.
		/// </summary>
		protected virtual IDataSourceVirtualDataProvider ResolveDataProvider()
		{
			return null;
		}

		public int PageSizeRequested
		{
			get
			{
				return _pageSizeRequested;
			}
			set
			{
				// Only the request changes; cached pages and ActualPageSize stay until a page
				// reports a new size.
				_pageSizeRequested = value;
				if (_actualDataProvider != null)
				{
					_actualDataProvider.PageSizeRequested = value;
				}
			}
		}

		/// <summary>
		/// The page size the provider actually delivers.
		/// </summary>
		public int ActualPageSize
		{
			get
			{
				return _actualPageSize;
			}
		}

		public int MaxCachedPages { get; set; }

		public override bool IsVirtual { get { return true; } }

		public override bool IsSortingSupported
		{
			get { return this.ExternalDataSource != null ? this.ExternalDataSource.IsSortingSupportedOverride : _actualDataProvider != null && _actualDataProvider.IsSortingSupported; }
		}

		public override bool IsFilteringSupported
		{
			get { return this.ExternalDataSource != null ? this.ExternalDataSource.IsFilteringSupportedOverride : _actualDataProvider != null && _actualDataProvider.IsFilteringSupported; }
		}

		public override bool IsGroupingSupported
		{
			get { return this.ExternalDataSource != null ? this.ExternalDataSource.IsGroupingSupportedOverride : _actualDataProvider != null && _actualDataProvider.IsGroupingSupported; }
		}

		#region Rows

		private IDataSourcePage FindPage(int index, out int offset)
		{
			offset = 0;
			if (index < 0 || index >= this.ActualCount || _actualPageSize <= 0)
			{
				return null;
			}
			// Example: with page size 50, row 123 is page 2, offset 23.
			int pageIndex = index / _actualPageSize;
			offset = index % _actualPageSize;
			IDataSourcePage page;
			if (_pages.TryGetValue(pageIndex, out page))
			{
				// Moved to the front so this page is evicted last.
				_pageUse.Remove(pageIndex);
				_pageUse.AddFirst(pageIndex);
				// On a short last page, e.g. one with 30 rows, offsets 30 to 49 give null without
				// a request.
				return offset < page.Count() ? page : null;
			}
			// An unloaded page is requested at normal priority, and the row reads as a
			// placeholder.
			this.RequestPage(pageIndex, DataSourcePageRequestPriority.Normal);
			return null;
		}

		public override object GetItemAtIndex(int index)
		{
			int offset;
			IDataSourcePage page = this.FindPage(index, out offset);
			return page != null ? page.GetItemAtIndex(offset) : null;
		}

		public override object GetItemPropertyAtIndex(int index, string valueName)
		{
			int offset;
			IDataSourcePage page = this.FindPage(index, out offset);
			return page != null ? page.GetItemValueAtIndex(offset, valueName) : null;
		}

		/// <summary>
		/// A row is a placeholder until its page has been loaded.
		/// </summary>
		public override bool IsPlaceholderItem(int index)
		{
			if (index < 0 || index >= this.ActualCount || _actualPageSize <= 0)
			{
				return false;
			}
			// Only checks the cache: it neither requests the page nor changes recency.
			return !_pages.ContainsKey(index / _actualPageSize);
		}

		public override int IndexOfItem(object item)
		{
			foreach (KeyValuePair<int, IDataSourcePage> entry in _pages)
			{
				for (int i = 0; i < entry.Value.Count(); i++)
				{
					if (object.Equals(entry.Value.GetItemAtIndex(i), item))
					{
						// Only loaded pages are searched, so an item on an unloaded page gives -1.
						// Page 3, offset 7 at size 50 gives 157.
						return entry.Key * _actualPageSize + i;
					}
				}
			}
			return -1;
		}

		public override ISummaryResult[] GetRootSummaryResults()
		{
			return _rootSummaries;
		}

		public override int GetRootSummaryRowCount()
		{
			return _rootSummaries != null && _rootSummaries.Length > 0 ? 1 : 0;
		}

		#endregion

		#region Pages

		private void RequestPage(int pageIndex, DataSourcePageRequestPriority priority)
		{
			// Nothing is sent when there is no provider or the page is already requested.
			if (_actualDataProvider == null || _requestedPages.Contains(pageIndex))
			{
				return;
			}
			_requestedPages.Add(pageIndex);
			_actualDataProvider.AddPageRequest(pageIndex, priority);
		}

		/// <summary>
		/// Drops every loaded page; the rows are read again as they are asked for.
		/// </summary>
		public void ResetCache()
		{
			// The provider's own requests stay: one may be the schema request it needs first.
			_pages.Clear();
			_pageUse.Clear();
			_requestedPages.Clear();
		}

		protected override void OnRequestedVisibleRangeChanged()
		{
			if (_actualPageSize <= 0 || this.ActualCount == 0)
			{
				return;
			}
			int first = Math.Max(0, this.FirstVisibleIndexRequested) / _actualPageSize;
			// Example: size 50, count 200, requested rows 120 to 260. Last is clamped to row 199,
			// so pages 2 and 3 are requested; a last below the first is raised to the first.
			int last = Math.Min(this.ActualCount - 1, Math.Max(this.FirstVisibleIndexRequested, this.LastVisibleIndexRequested)) / _actualPageSize;
			for (int pageIndex = first; pageIndex <= last; pageIndex++)
			{
				if (!_pages.ContainsKey(pageIndex))
				{
					this.RequestPage(pageIndex, DataSourcePageRequestPriority.High);
				}
			}
		}

		/// <summary>
		/// A refresh (new sorting, filtering or schema) throws the loaded pages away and asks for
		/// the visible ones again.
		/// </summary>
		protected override void RefreshInternalOverride()
		{
			// The order matters: empty the cache, tell listeners to re-read, then request the
			// visible pages anew.
			this.ResetCache();
			this.OnBroadcastClearItems();
			this.OnRequestedVisibleRangeChanged();
		}

		[System.Runtime.CompilerServices.WeakAttribute]
		private void OnPageLoaded(IDataSourcePage page, int currentFullCount, int actualPageSize)
		{
			if (page == null)
			{
				return;
			}
			int pageIndex = page.PageIndex();
			// A zero or negative size keeps the previous one.
			if (actualPageSize > 0)
			{
				_actualPageSize = actualPageSize;
			}
			// The schema is taken only from the first page that arrives while none is set.
			if (this.ActualSchema == null)
			{
				this.ActualSchema = page.Schema();
			}
			// The count is taken even from a page with a negative index, which is then not cached.
			this.ActualCount = currentFullCount;
			_requestedPages.Remove(pageIndex);
			if (pageIndex < 0)
			{
				return;
			}
			_pages[pageIndex] = page;
			_pageUse.Remove(pageIndex);
			_pageUse.AddFirst(pageIndex);
			// At least the page just stored is kept, even when MaxCachedPages is 0 or negative.
			while (_pageUse.Count > Math.Max(1, this.MaxCachedPages))
			{
				_pages.Remove(_pageUse.Last.Value);
				_pageUse.RemoveLast();
			}
			ISummaryResult[] summaries = page.GetSummaryInformation();
			// Compared by reference, so receiving the same array again raises no notice.
			if (summaries != null && summaries != _rootSummaries)
			{
				_rootSummaries = summaries;
				this.OnRootSummariesChanged();
			}
			if (this.UpdateNotifier != null && page.Count() > 0)
			{
				// Example: page 2 at size 50 holding 30 rows actualizes rows 100 to 129.
				int start = pageIndex * _actualPageSize;
				this.UpdateNotifier.RangeActualized(start, start + page.Count() - 1);
			}
		}

		#endregion

		protected internal override void OnClearItemsOverride()
		{
			// Cached pages are dropped before the base handling runs.
			this.ResetCache();
			base.OnClearItemsOverride();
		}

		public override IDataSource Clone()
		{
			// The clone is always a plain VirtualDataSource whose constructor resolves its own
			// provider; this method itself copies only the page size request and the cache limit.
			VirtualDataSource clone = new VirtualDataSource();
			clone.PageSizeRequested = this.PageSizeRequested;
			clone.MaxCachedPages = this.MaxCachedPages;
			this.CloneProperties(clone);
			return clone;
		}
	}
}
