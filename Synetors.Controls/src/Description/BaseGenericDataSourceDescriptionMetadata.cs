/*
 * Builds, once, a shared table that types the four description collections of a generic data
 * source. It registers the table as "BaseGenericDataSource" and marks it seen on each context the
 * first time.
 */
namespace Synetors.Controls.Description
{
using System.Collections.Generic;
	public class BaseGenericDataSourceDescriptionMetadata
	{
		static Dictionary<string, string> _metadata;

		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			if (context.HasMetadata(_metadata))
				return;
			context.MarkSeen(_metadata);
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			// Each value is a colon-separated Collection descriptor naming the element type and
			// the collection type.
			metadata["SortDescriptions"] = "Collection:DataSourceSortDescription:DataSourceSortDescriptionCollection:DataSourceSortDescription";
			metadata["GroupDescriptions"] = "Collection:DataSourceGroupDescription:DataSourceGroupDescriptionCollection:DataSourceGroupDescription";
			metadata["SummaryDescriptions"] = "Collection:DataSourceSummaryDescription:DataSourceSummaryDescriptionCollection:DataSourceSummaryDescription";
			metadata["FilterExpressions"] = "Collection:FilterExpression:FilterExpressionCollection:FilterExpression";
		}
		
		/// <summary>
		/// Registers no description constructor, which matches the abstract description class.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("BaseGenericDataSource", _metadata);
		}
	}
}
