/*
 * Data holders for a page as it moves from the filler to the worker and on to consumers.
 * GenericPageResponse accumulates the schema, the rows (each a column-name-to-value dictionary),
 * groups, summaries and the completion source the worker waits on. GenericDataSourcePage exposes
 * rows with schema, group and summary arrays through IDataSourcePage. GenericSectionInformation
 * records one group's row range, key parts and summaries.
 */
using Synetors;
using Synetors.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Synetors.Controls.DataSource
{
	/// <summary>
	/// Every list except Items is created in the constructor; Items stays null until a fill call
	/// creates it.
	/// </summary>
	internal class GenericPageResponse
	{
		public int RequestID { get; set; }

		public int TotalCount { get; set; }

		/// <summary>
		/// Parallel lists: SchemaPropertyTypes[i] is the type of SchemaProperties[i].
		/// </summary>
		public List<string> SchemaProperties { get; set; }
		public List<DataSourceSchemaPropertyType> SchemaPropertyTypes { get; set; }
		public List<string> SchemaPrimaryKeys { get; set; }

		/// <summary>
		/// One dictionary per row, keyed by column name.
		/// </summary>
		public List<Dictionary<string, object>> Items { get; set; }
		public List<ISummaryResult> Summaries { get; set; }
		public List<ISectionInformation> Groups { get; set; }

		public TaskCompletionSource<object> CompletionSource { get; set; }

		public GenericPageResponse()
		{
			SchemaProperties = new List<string>();
			SchemaPropertyTypes = new List<DataSourceSchemaPropertyType>();
			SchemaPrimaryKeys = new List<string>();
			Groups = new List<ISectionInformation>();
			Summaries = new List<ISummaryResult>();
		}
	}

	internal class GenericDataSourcePage : IDataSourcePage
	{
		#region Members
		int _pageIndex;
		IDataSourceSchema _schema;
		ISummaryResult[] _summaries;
		ISectionInformation[] _groups;
		List<Dictionary<string, object>> _items;
		#endregion

		#region Public properties
		public TaskCompletionSource<object> CompletionSource { get; set; }

		public bool IsPending { get; internal set; }

		public int TotalCount { get; internal set; }
		#endregion

		#region Constructor
		public GenericDataSourcePage(List<Dictionary<string, object>> items, IDataSourceSchema schema, ISectionInformation[] groups, ISummaryResult[] summaries, int pageIndex)
		{
			_items = items;
			_schema = schema;
			_groups = groups;
			_summaries = summaries;
			_pageIndex = pageIndex;
		}
		#endregion

		#region Methods
		/// <summary>
		/// A page built without items counts as empty instead of throwing.
		/// </summary>
		public int Count()
		{
			if (_items == null)
			{
				return 0;
			}

			return _items.Count;
		}

		public ISectionInformation[] GetGroupInformation()
		{
			return _groups;
		}

		public void SetGroupInformation(ISectionInformation[] groups)
		{
			_groups = groups;
		}

		public object GetItemAtIndex(int index)
		{
			return _items[index];
		}

		/// <summary>
		/// All square brackets are removed from the name before lookup, so "[Price]" finds "Price".
		/// A missing column yields null, while an index out of range throws from the list.
		/// </summary>
		public object GetItemValueAtIndex(int index, string valueName)
		{
			var item = _items[index];
			var targetName = valueName.Replace("[", "").Replace("]", "");

			if (item.ContainsKey(targetName))
			{
				return item[targetName];
			}

			return null;
		}

		public ISummaryResult[] GetSummaryInformation()
		{
			return _summaries;
		}

		public void SetSummaryInformation(ISummaryResult[] summaries)
		{
			_summaries = summaries;
		}

		public int PageIndex()
		{
			return _pageIndex;
		}

		public IDataSourceSchema Schema()
		{
			return _schema;
		}

		public void SetSchema(IDataSourceSchema schema)
		{
			_schema = schema;
		}

		public void FillPage(List<Dictionary<string, object>> items)
		{
		}

		/// <summary>
		/// Pads the list with empty rows up to the requested row, then sets the value: on an empty
		/// list, row 2 adds three rows and writes into the third.
		/// </summary>
		public void FillPage(int row, string key, object value)
		{
			if (_items == null)
			{
				_items = new List<Dictionary<string, object>>();
			}

			for (int i = _items.Count; i <= row; i++)
			{
				_items.Add(new Dictionary<string, object>());
			}

			_items[row][key] = value;
		}
		#endregion
	}

	/// <summary>
	/// Each getter returns a new array copied from the backing list, so changing a returned array
	/// does not change the section.
	/// </summary>
	internal class GenericSectionInformation : ISectionInformation
	{
		List<string> _groupKeyProperties = new List<string>();
		List<object> _groupKeyValues = new List<object>();
		List<ISummaryResult> _summaryResults = new List<ISummaryResult>();

		public int StartIndex { get; set; }

		public int EndIndex { get; set; }

		public string[] GroupKeyProperties
		{
			get
			{
				return _groupKeyProperties.ToArray();
			}
		}

		public object[] GroupKeyValues
		{
			get
			{
				return _groupKeyValues.ToArray();
			}
		}

		public ISummaryResult[] SummaryResults
		{
			get
			{
				return _summaryResults.ToArray();
			}
		}

		/// <summary>
		/// Name and value lists grow together, keeping their positions aligned.
		/// </summary>
		public void AddGroup(string propertyName, object propertyValue)
		{
			_groupKeyProperties.Add(propertyName);
			_groupKeyValues.Add(propertyValue);
		}

		public void AddSummary(ISummaryResult summary)
		{
			_summaryResults.Add(summary);
		}
	}

	/// <summary>
	/// Plain property holder with no behavior of its own.
	/// </summary>
	internal class GenericSummaryResult : ISummaryResult
	{
		public object[] GroupKey { get; set; }

		public string PropertyName { get; set; }

		public DataSourceSummaryOperand Operand { get; set; }

		public object Value { get; set; }

		public int SummaryIndex { get; set; }

		public bool ShouldDisplay { get; set; }
	}
}
