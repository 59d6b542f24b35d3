/*
 * Holds the sort, group and summary descriptions and the filter expressions of an abstract generic
 * data source description as arrays. Each setter stores the array reference and calls MarkDirty
 * with the property name, which matches the key in BaseGenericDataSourceDescriptionMetadata.
 */
using System;

using Synetors.Collections;

namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

	[DontHide]
	[DontObfuscate]
	public abstract class BaseGenericDataSourceDescription : Description
	{
		/// <summary>
		/// Virtual and returns "BaseGenericDataSource", the name under which the metadata table is
		/// registered.
		/// </summary>
		public virtual string Type { get { return "BaseGenericDataSource"; } }
        
        DataSourceSortDescriptionDescription[] _sortDescriptions = null;
        DataSourceGroupDescriptionDescription[] _groupDescriptions = null;
        DataSourceSummaryDescriptionDescription[] _summaryDescriptions = null;
        FilterExpressionDescription[] _filterExpressions = null;
        
		/// <summary>
		/// Only assigning a new array calls MarkDirty; replacing an element of the current array
		/// does not.
		/// </summary>
		[ClientName("sortDescriptions")]
		public DataSourceSortDescriptionDescription[] SortDescriptions 
		{
			get { return _sortDescriptions; }
			set 
			{
				_sortDescriptions = value;
				MarkDirty("SortDescriptions");
			}
		}
        
		[ClientName("groupDescriptions")]
		public DataSourceGroupDescriptionDescription[] GroupDescriptions 
		{
			get { return _groupDescriptions; }
			set 
			{
				_groupDescriptions = value;
				MarkDirty("GroupDescriptions");
			}
		}
        
		[ClientName("summaryDescriptions")]
		public DataSourceSummaryDescriptionDescription[] SummaryDescriptions 
		{
			get { return _summaryDescriptions; }
			set 
			{
				_summaryDescriptions = value;
				MarkDirty("SummaryDescriptions");
			}
		}
        
		[ClientName("filterExpressions")]
		public FilterExpressionDescription[] FilterExpressions 
		{
			get { return _filterExpressions; }
			set 
			{
				_filterExpressions = value;
				MarkDirty("FilterExpressions");
			}
		}

	}
}
