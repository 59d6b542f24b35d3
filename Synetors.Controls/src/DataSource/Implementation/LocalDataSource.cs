/*
 * Keeps a flat row list that BuildView rebuilds from scratch. BuildView copies the provider's
 * items that pass every filter, stable-sorts them with group keys ahead of sort keys and computes
 * root summaries. It then either uses the items as the rows or has EmitSections interleave header,
 * summary and footer rows. Row, key and summary queries read that list and the section list, never
 * the provider. Each provider change and each refresh rebuilds everything, then tells listeners
 * that one row changed or that they must re-read all rows. The ItemsSource and DataProvider
 * setters keep ActualDataProvider on the caller's provider or on one this source made.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Synetors.Controls.DataSource.Implementation;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// A data source over local items. Its rows are the provider's items, filtered by all
	/// FilterExpressions, ordered by the GroupDescriptions and then the SortDescriptions, with
	/// section rows (DataSourceSpecialRow) for the groups. Summaries are computed for the whole
	/// view (root) and for each section as SummaryScope asks.
	/// </summary>
	internal class LocalDataSource : BaseDataSource
	{
		/// <summary>
		/// Set only by the caller; null means ActualDataProvider is a provider this source created
		/// for itself.
		/// </summary>
		private IDataSourceLocalDataProvider _dataProvider;
		/// <summary>
		/// The provider BuildView reads from: either _dataProvider or the result of
		/// ResolveDataProvider.
		/// </summary>
		private IDataSourceLocalDataProvider _actualDataProvider;
		private IEnumerable _itemsSource;
		/// <summary>
		/// Rows in display order, mixing data items with DataSourceSpecialRow instances. BuildView
		/// assigns a new list rather than clearing this one.
		/// </summary>
		private List<object> _view = new List<object>();
		/// <summary>
		/// Every section header made during the last build, in creation order. Headers land here
		/// even when ShouldEmitSectionHeaders keeps them out of _view, so section positions and row
		/// positions are counted separately.
		/// </summary>
		private List<DataSourceSpecialRow> _sections = new List<DataSourceSpecialRow>();
		/// <summary>
		/// Null unless summary descriptions exist and SummaryScope includes the root.
		/// </summary>
		private ISummaryResult[] _rootSummaries;

		/// <summary>
		/// The items, handed to the provider this source makes for itself when none is set.
		/// </summary>
		public IEnumerable ItemsSource
		{
			get
			{
				return _itemsSource;
			}
			set
			{
				IEnumerable oldValue = _itemsSource;
				_itemsSource = value;
				// A provider is made only when neither the caller's nor a previously made one
				// exists, so later assignments reuse the same provider.
				if (this.DataProvider == null && this.ActualDataProvider == null)
				{
					this.ActualDataProvider = this.ResolveDataProvider();
				}
				if (this.ActualDataProvider != null)
				{
					// The caller's provider, when there is one, also receives the items, even when
					// the reference did not change.
					this.ActualDataProvider.ItemsSource = value;
				}
				if (oldValue != value)
				{
					this.OnPropertyUpdated("ItemsSource", oldValue, value);
				}
			}
		}

		/// <summary>
		/// A provider given by the caller; without one the source makes a
		/// DataSourceLocalDataProvider over ItemsSource.
		/// </summary>
		public IDataSourceLocalDataProvider DataProvider
		{
			get
			{
				return _dataProvider;
			}
			set
			{
				IDataSourceLocalDataProvider oldValue = _dataProvider;
				_dataProvider = value;
				if (oldValue != value)
				{
					this.OnPropertyUpdated("DataProvider", oldValue, value);
					// Setting the caller's provider back to null makes a fresh default provider
					// over the current ItemsSource instead of leaving none. The DataProvider
					// change is announced before the ActualDataProvider change.
					this.ActualDataProvider = value != null ? value : this.ResolveDataProvider();
				}
			}
		}

		public IDataSourceLocalDataProvider ActualDataProvider
		{
			get
			{
				return _actualDataProvider;
			}
			internal set
			{
				IDataSourceLocalDataProvider oldValue = _actualDataProvider;
				_actualDataProvider = value;
				// Only a new reference is announced; nothing here rebuilds the view.
				if (oldValue != value)
				{
					this.OnPropertyUpdated("ActualDataProvider", oldValue, value);
				}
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
		/// Virtual so a derived source can supply another provider type. When the ItemsSource
		/// setter calls this, the new items are already stored in _itemsSource.
		/// </summary>
		protected virtual IDataSourceLocalDataProvider ResolveDataProvider()
		{
			DataSourceLocalDataProvider provider = new DataSourceLocalDataProvider();
			provider.ItemsSource = this.ItemsSource;
			return provider;
		}

		public override bool IsSortingSupported { get { return true; } }

		public override bool IsFilteringSupported { get { return true; } }

		public override bool IsGroupingSupported { get { return true; } }

		public override bool IsItemIndexLookupSupported { get { return true; } }

		public override bool IsKeyIndexLookupSupported { get { return true; } }

		#region Rows

		public override object GetItemAtIndex(int index)
		{
			// Out-of-range indexes, including the -1 that IndexOfKey returns on a miss, give null
			// instead of throwing.
			if (index < 0 || index >= _view.Count)
			{
				return null;
			}
			return _view[index];
		}

		public override object GetItemPropertyAtIndex(int index, string valueName)
		{
			object item = this.GetItemAtIndex(index);
			if (item == null)
			{
				return null;
			}
			// A data row shows its recorded (committed, pending or pending-commit) edit first.
			if (!(item is DataSourceSpecialRow) && this.IsCRUDSupported() && this.DoesItemPropertyHaveTransaction(item, valueName))
			{
				return this.GetItemPropertyFromTransactions(item, valueName);
			}
			// Special rows, and values with no recorded edit, are read straight through
			// GetItemProperty.
			return this.GetItemProperty(item, valueName);
		}

		public override int IndexOfItem(object item)
		{
			// Equality search over the whole view, so special rows can be found too, and a
			// duplicated item gives its first position.
			return _view.IndexOf(item);
		}

		/// <summary>
		/// The first data row whose primary key values equal the key; without a primary key the
		/// key's single entry is the item itself.
		/// </summary>
		public override int IndexOfKey(object[] key)
		{
			string[] primaryKey = this.ActualPrimaryKey;
			if (primaryKey == null || primaryKey.Length == 0)
			{
				// Example: key {item} returns item's row; a null key, or a key with two entries,
				// returns -1.
				return key != null && key.Length == 1 ? this.IndexOfItem(key[0]) : -1;
			}
			// One buffer is reused for every row and filled in place by GetPrimaryKeyValue.
			object[] rowKey = new object[primaryKey.Length];
			for (int i = 0; i < _view.Count; i++)
			{
				if (_view[i] is DataSourceSpecialRow)
				{
					continue;
				}
				this.GetPrimaryKeyValue(_view[i], rowKey);
				bool same = true;
				for (int j = 0; j < rowKey.Length && same; j++)
				{
					// object.Equals also compares boxed types, so a key entry 5 (int) does not
					// match a stored 5L.
					same = object.Equals(rowKey[j], key[j]);
				}
				if (same)
				{
					return i;
				}
			}
			// A linear scan, because the view has no index by key.
			return -1;
		}

		public override object GetItemFromKey(object[] key)
		{
			return this.GetItemAtIndex(this.IndexOfKey(key));
		}

		public override DataSourceRowType GetRowType(int rowIndex)
		{
			DataSourceSpecialRow row = this.GetItemAtIndex(rowIndex) as DataSourceSpecialRow;
			// Data rows, and indexes outside the view, count as Normal.
			return row != null ? row.RowType : DataSourceRowType.Normal;
		}

		public override int GetRowLevel(int rowIndex)
		{
			DataSourceSpecialRow row = this.GetItemAtIndex(rowIndex) as DataSourceSpecialRow;
			if (row != null)
			{
				return row.Level;
			}
			// Data rows sit at the depth of the group count, e.g. level 2 under two group
			// descriptions. Ungrouped rows are at level 0.
			return this.HasGroups ? this.GroupDescriptions.All.Count : 0;
		}

		public override int GetRootSummaryRowCount()
		{
			// At most one root summary row, and none when the results are null or empty.
			return _rootSummaries != null && _rootSummaries.Length > 0 ? 1 : 0;
		}

		public override ISummaryResult[] GetRootSummaryResults()
		{
			return _rootSummaries;
		}

		/// <summary>
		/// The summaries of the section at the given position among the view's sections.
		/// </summary>
		public override ISummaryResult[][] GetSectionSummaryResults(int sectionIndex)
		{
			// sectionIndex counts entries of _sections, so in Split mode outer-level headers take
			// positions too.
			if (sectionIndex < 0 || sectionIndex >= _sections.Count || _sections[sectionIndex].SummaryResults == null)
			{
				return null;
			}
			// Wrapped as a single-entry array of result arrays.
			return new ISummaryResult[][] { _sections[sectionIndex].SummaryResults };
		}

		protected override int ResolveFullCount(int count)
		{
			// The passed count is ignored: the full count is the view's row total, special rows
			// included.
			return _view.Count;
		}

		#endregion

		#region Refresh

		protected override void RefreshInternalOverride()
		{
			// The view is rebuilt first so that ActualCount, and listeners reacting to the clear,
			// see the new rows; root summaries are announced last.
			this.BuildView();
			this.ActualCount = _view.Count;
			this.OnBroadcastClearItems();
			this.OnRootSummariesChanged();
		}

		/// <summary>
		/// Rebuilds the rows from the provider's items: filter, order, then emit the sections.
		/// </summary>
		private void BuildView()
		{
			// All three results are reset up front, so a missing provider leaves an empty view
			// with no summaries.
			_view = new List<object>();
			_sections = new List<DataSourceSpecialRow>();
			_rootSummaries = null;
			IDataSourceLocalDataProvider provider = this.ActualDataProvider;
			if (provider == null)
			{
				return;
			}

			IDataSourceSchema schema = provider.ActualSchema;
			List<object> items = new List<object>();
			// Items are read from the provider by index, up to its ActualCount.
			int count = provider.ActualCount;
			for (int i = 0; i < count; i++)
			{
				object item = provider.GetItemAtIndex(i);
				if (this.PassesFilters(item, provider, schema))
				{
					items.Add(item);
				}
			}

			List<SortDescription> order = new List<SortDescription>();
			bool grouped = this.GroupDescriptions.All.Count > 0;
			if (grouped)
			{
				// Group keys go first so the items of one group end up adjacent, which
				// EmitSections relies on to find each group as a single run.
				order.AddRange(this.GroupDescriptions.All);
			}
			order.AddRange(this.SortDescriptions.All);
			if (order.Count > 0)
			{
				// OrderBy is stable, so items that tie keep the provider's order.
				items = items.OrderBy(item => item, new ItemComparer(provider, order)).ToList();
			}

			// Root summaries cover only the filtered data items; special rows are made later and
			// are never counted.
			bool rootSummaries = this.SummaryDescriptions.All.Count > 0 &&
				(this.SummaryScope == DataSourceSummaryScope.Root || this.SummaryScope == DataSourceSummaryScope.Both);
			if (rootSummaries)
			{
				// A null group key marks these as root results.
				_rootSummaries = this.Summarize(items, null);
			}

			if (!grouped)
			{
				// Without groups, the sorted items are the rows exactly as they are.
				_view.AddRange(items);
				return;
			}
			this.EmitSections(items, provider);
		}

		private bool PassesFilters(object item, IDataSourceDataProvider provider, IDataSourceSchema schema)
		{
			// Filters combine as AND: the first failing filter rejects the item, null entries are
			// skipped, and an empty list passes every item.
			IList<IFilterExpression> filters = this.FilterExpressions.All;
			for (int i = 0; i < filters.Count; i++)
			{
				if (filters[i] != null && !filters[i].MatchWithEnvironment(item, provider, schema, null))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Walks the ordered items and opens a section wherever a group value changes. In
		/// Combined mode one header stands for the innermost group and holds every group value;
		/// in Split mode each level whose value changes gets its own header.
		/// </summary>
		private void EmitSections(List<object> items, IDataSourceDataProvider provider)
		{
			IList<SortDescription> groups = this.GroupDescriptions.All;
			bool groupSummaries = this.SummaryDescriptions.All.Count > 0 &&
				(this.SummaryScope == DataSourceSummaryScope.Groups || this.SummaryScope == DataSourceSummaryScope.Both);
			bool split = this.SectionHeaderDisplayMode == DataSourceSectionHeaderDisplayMode.Split;
			// start is the first item of the current run; previous holds the prior run's group
			// values for Split mode.
			int start = 0;
			object[] previous = null;
			while (start < items.Count)
			{
				// A fresh array per run, because Summarize stores it as the GroupKey and previous
				// keeps it for the next run.
				object[] values = new object[groups.Count];
				for (int g = 0; g < groups.Count; g++)
				{
					values[g] = provider.GetItemValue(items[start], groups[g].PropertyName);
				}
				int end = start + 1;
				// The run grows while every group value matches the run's first item. Example:
				// groups Region, City over sorted (East,A),(East,A),(East,B),(West,A) give runs of
				// 2, 1 and 1 items.
				while (end < items.Count && this.SameGroup(items[end], values, groups.Count, provider))
				{
					end++;
				}
				List<object> sectionItems = items.GetRange(start, end - start);

				int firstChanged = 0;
				if (previous != null && split)
				{
					// Finds the outermost level whose value changed. Stopping at groups.Count-1
					// guarantees the innermost header is always made; in the example, run (East,B)
					// after (East,A) gives firstChanged 1.
					while (firstChanged < groups.Count - 1 && object.Equals(previous[firstChanged], values[firstChanged]))
					{
						firstChanged++;
					}
				}
				// Split starts at the changed level, so the first run and (West,A) get headers at
				// levels 1 and 2, while (East,B) gets only level 2. Combined always makes one
				// header at the innermost level.
				int firstLevel = split ? firstChanged + 1 : groups.Count;
				for (int level = firstLevel; level <= groups.Count; level++)
				{
					// In the example, the Split level-1 East header summarizes all three East
					// items through GroupItems, while its level-2 header covers only the (East,A)
					// run.
					DataSourceSpecialRow header = this.CreateSectionRow(DataSourceRowType.SectionHeader, level, values, groups);
					if (groupSummaries)
					{
						// A split header above the innermost level summarizes its whole group.
						header.SummaryResults = this.Summarize(level == groups.Count ? sectionItems : this.GroupItems(items, start, values, level, provider), values);
					}
					_sections.Add(header);
					if (this.ShouldEmitSectionHeaders)
					{
						_view.Add(header);
					}
				}
				// The last header made is the innermost one; its summaries and Level feed the
				// summary row and footer below.
				DataSourceSpecialRow section = _sections[_sections.Count - 1];
				// Summary rows need section summaries and both summary-row flags.
				bool summaryRows = groupSummaries && this.IncludeSummaryRowsInSection && this.ShouldEmitSummaryRows;
				if (summaryRows && !this.IsSectionSummaryRowsAtBottom)
				{
					_view.Add(this.CreateSummaryRow(section, values, groups));
				}
				// Hidden content is still counted in the summaries already computed for this
				// section.
				if (this.IsSectionContentVisible)
				{
					_view.AddRange(sectionItems);
				}
				if (summaryRows && this.IsSectionSummaryRowsAtBottom)
				{
					_view.Add(this.CreateSummaryRow(section, values, groups));
				}
				if (this.ShouldEmitSectionFooters)
				{
					// One footer per run, always at the innermost level, so Split mode closes
					// outer groups without footers of their own.
					_view.Add(this.CreateSectionRow(DataSourceRowType.SectionFooter, section.Level, values, groups));
				}
				previous = values;
				start = end;
			}
		}

		private bool SameGroup(object item, object[] values, int levels, IDataSourceDataProvider provider)
		{
			IList<SortDescription> groups = this.GroupDescriptions.All;
			for (int g = 0; g < levels; g++)
			{
				// object.Equals is type-sensitive, so values that CompareValues sorts as equal,
				// such as int 1 and long 1, still start separate sections.
				if (!object.Equals(provider.GetItemValue(item, groups[g].PropertyName), values[g]))
				{
					return false;
				}
			}
			return true;
		}

		private List<object> GroupItems(List<object> items, int start, object[] values, int level, IDataSourceDataProvider provider)
		{
			// Starts at the run's first item, which in Split mode is also the first item of the
			// outer group being summarized; only the first level values must match.
			int end = start;
			while (end < items.Count && this.SameGroup(items[end], values, level, provider))
			{
				end++;
			}
			return items.GetRange(start, end - start);
		}

		private DataSourceSpecialRow CreateSectionRow(DataSourceRowType rowType, int level, object[] values, IList<SortDescription> groups)
		{
			DataSourceSpecialRow row = new DataSourceSpecialRow();
			row.RowType = rowType;
			row.Level = level;
			// Only the first level group values are copied onto the row, e.g. a level-1 header
			// holds Region but not City.
			for (int g = 0; g < level; g++)
			{
				row.SetValue(groups[g].PropertyName, values[g]);
			}
			return row;
		}

		private DataSourceSpecialRow CreateSummaryRow(DataSourceSpecialRow section, object[] values, IList<SortDescription> groups)
		{
			DataSourceSpecialRow row = this.CreateSectionRow(DataSourceRowType.SummaryRowSection, section.Level, values, groups);
			// Shares the header's results array rather than copying it.
			row.SummaryResults = section.SummaryResults;
			return row;
		}

		/// <summary>
		/// One result per summary description, in description order, over the given items.
		/// </summary>
		private ISummaryResult[] Summarize(List<object> items, object[] groupKey)
		{
			IList<SummaryDescription> descriptions = this.SummaryDescriptions.All;
			ISummaryResult[] results = new ISummaryResult[descriptions.Count];
			for (int i = 0; i < descriptions.Count; i++)
			{
				// Each call creates a calculator per description, runs BeginCalculation, then one
				// Aggregate per item, then GetResults. With no items, the calculator gets no
				// Aggregate calls.
				SummaryCalculator calculator = descriptions[i].GetCalculator();
				calculator.BeginCalculation(this, descriptions[i].PropertyName);
				for (int j = 0; j < items.Count; j++)
				{
					calculator.Aggregate(items[j]);
				}
				ISummaryResult result = calculator.GetResults();
				// Section results carry the run's full group values as their key, even for an
				// outer Split header.
				result.SummaryIndex = i;
				result.GroupKey = groupKey;
				results[i] = result;
			}
			return results;
		}

		/// <summary>
		/// Orders items by a list of property sort descriptions.
		/// </summary>
		private class ItemComparer : IComparer<object>
		{
			private readonly IDataSourceDataProvider _provider;
			private readonly List<SortDescription> _order;

			public ItemComparer(IDataSourceDataProvider provider, List<SortDescription> order)
			{
				_provider = provider;
				_order = order;
			}

			public int Compare(object x, object y)
			{
				// Keys are tried in order and the first non-zero comparison decides. With Region
				// ascending then Amount descending, (East,5) against (East,9) compares 5 with 9 to
				// get -1, negated to 1, so (East,9) comes first.
				for (int i = 0; i < _order.Count; i++)
				{
					int result = CompareValues(_provider.GetItemValue(x, _order[i].PropertyName), _provider.GetItemValue(y, _order[i].PropertyName));
					if (result != 0)
					{
						return _order[i].Direction == ListSortDirection.Descending ? -result : result;
					}
				}
				return 0;
			}
		}

		/// <summary>
		/// Nulls first; values of one comparable type by their own order; numbers of different
		/// types by value; anything else by its text.
		/// </summary>
		internal static int CompareValues(object x, object y)
		{
			if (x == null || y == null)
			{
				// Nulls come first in ascending order; descending order negates the result and
				// puts them last.
				return x == null ? (y == null ? 0 : -1) : 1;
			}
			if (x.GetType() == y.GetType() && x is IComparable)
			{
				// Values of the same type use their own CompareTo, e.g. strings compare
				// culture-aware and dates chronologically.
				return ((IComparable)x).CompareTo(y);
			}
			if (IsNumber(x) && IsNumber(y))
			{
				// Mixed numeric types compare as doubles: int 3 against double 2.5 becomes 3.0
				// against 2.5, giving 1.
				return Convert.ToDouble(x).CompareTo(Convert.ToDouble(y));
			}
			// Everything else falls back to ToString under the current culture, including
			// same-type values that are not IComparable.
			return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
		}

		private static bool IsNumber(object value)
		{
			// sbyte, ushort, uint and ulong are not listed, so mixing them with other types falls
			// to text comparison, where uint 10 sorts before int 9.
			return value is double || value is float || value is decimal || value is int || value is long || value is short || value is byte;
		}

		#endregion

		#region Provider changes

		/// <summary>
		/// The view is rebuilt for every change the provider reports. Without groups the change is
		/// passed on at the item's row; with groups the section rows may move too, so listeners
		/// are told to re-read everything.
		/// </summary>
		protected internal override void OnInsertItemOverride(int index, object newItem)
		{
			// While DeferAutoRefresh is set the change is ignored here, and the view keeps its old
			// rows.
			if (this.DeferAutoRefresh)
			{
				return;
			}
			// The provider's index is not used, because filtering, sorting and special rows make
			// provider positions and view rows differ.
			this.BuildView();
			this.ActualCount = _view.Count;
			// -1 when the new item is filtered out; then no row change is sent, but summaries are
			// still announced.
			int row = _view.IndexOf(newItem);
			if (this.GroupDescriptions.All.Count > 0)
			{
				this.OnBroadcastClearItems();
			}
			else if (row >= 0)
			{
				this.OnBroadcastInsertItem(row, newItem);
			}
			this.OnRootSummariesChanged();
		}

		protected internal override void OnRemoveItemOverride(int index, object oldItem)
		{
			if (this.DeferAutoRefresh)
			{
				return;
			}
			// Looked up before the rebuild, since the removed item is absent afterwards.
			int row = _view.IndexOf(oldItem);
			this.BuildView();
			this.ActualCount = _view.Count;
			if (this.GroupDescriptions.All.Count > 0)
			{
				this.OnBroadcastClearItems();
			}
			else if (row >= 0)
			{
				this.OnBroadcastRemoveItem(row, oldItem);
			}
			this.OnRootSummariesChanged();
		}

		protected internal override void OnSetItemOverride(int index, object oldItem, object newItem)
		{
			if (this.DeferAutoRefresh)
			{
				return;
			}
			// The old row comes from the previous view; the new row comes from the rebuilt one.
			int oldRow = _view.IndexOf(oldItem);
			this.BuildView();
			this.ActualCount = _view.Count;
			int newRow = _view.IndexOf(newItem);
			// A set that moves the row cannot be sent as one set, e.g. a rename under a name sort
			// that takes row 2 to row 5, so listeners re-read everything.
			if (this.GroupDescriptions.All.Count > 0 || (oldRow >= 0 && newRow >= 0 && oldRow != newRow))
			{
				this.OnBroadcastClearItems();
			}
			else if (oldRow >= 0 && newRow >= 0)
			{
				this.OnBroadcastSetItem(newRow, oldItem, newItem);
			}
			else if (oldRow >= 0)
			{
				this.OnBroadcastRemoveItem(oldRow, oldItem);
			}
			else if (newRow >= 0)
			{
				this.OnBroadcastInsertItem(newRow, newItem);
			}
			this.OnRootSummariesChanged();
		}

		protected internal override void OnClearItemsOverride()
		{
			if (this.DeferAutoRefresh)
			{
				return;
			}
			this.BuildView();
			// A clear always means a full rebuild and a clear broadcast, whatever the grouping.
			this.ActualCount = _view.Count;
			this.OnBroadcastClearItems();
			this.OnRootSummariesChanged();
		}

		#endregion

		public override IDataSource Clone()
		{
			LocalDataSource clone = new LocalDataSource();
			IDataSourceClonableDataProvider clonable = this.ActualDataProvider;
			// A caller's provider is cloned. Without one, the clone gets the same ItemsSource
			// reference and makes its own default provider over it.
			if (this.DataProvider != null && clonable != null)
			{
				clone.DataProvider = (IDataSourceLocalDataProvider)clonable.Clone();
			}
			else
			{
				clone.ItemsSource = this.ItemsSource;
			}
			// CloneProperties runs after the clone's provider is in place.
			this.CloneProperties(clone);
			return clone;
		}
	}
}
