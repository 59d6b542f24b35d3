/*
 * Builds and registers the property-type table for base data source descriptions as
 * "BaseDataSource". The table is filled once into a static dictionary shared by all contexts. The
 * first time a context meets the table, EnsureMetadata marks it seen and registers the metadata
 * for the four event-args types that the event-reference entries name. On later calls for that
 * context that step is skipped.
 */
namespace Synetors.Controls.Description
{
using System;
using System.Collections.Generic;
	public class BaseDataSourceDescriptionMetadata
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
			// Runs only after MarkSeen, once per context, and registers the args types named by
			// the @args entries below.
			DataSourceSchemaChangedEventArgsDescriptionMetadata.Register(context);
			DataSourceRowExpansionChangedEventArgsDescriptionMetadata.Register(context);
			DataSourceRootSummariesChangedEventArgsDescriptionMetadata.Register(context);
			DataSourcePropertiesRequestedChangedEventArgsDescriptionMetadata.Register(context);
		}
		
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["IsReadOnly"] = "Boolean";
			metadata["IsBatchingEnabled"] = "Boolean";
			metadata["ActualCount"] = "Number:int";
			metadata["FirstVisibleIndexRequested"] = "Number:int";
			metadata["LastVisibleIndexRequested"] = "Number:int";
			metadata["DeferAutoRefresh"] = "Boolean";
			metadata["PrimaryKey"] = "Array:string";
			metadata["PropertiesRequested"] = "Array:string";
			metadata["SchemaIncludedProperties"] = "Array:string";
			metadata["SectionHeaderDisplayMode"] = "ExportedType:string:DataSourceSectionHeaderDisplayMode";
metadata["SectionHeaderDisplayMode@names"] = "Combined;Split";
			metadata["IsSectionCollapsable"] = "Boolean";
			metadata["IsSectionExpandedDefault"] = "Boolean";
			metadata["IncludeSummaryRowsInSection"] = "Boolean";
			metadata["IsSectionSummaryRowsAtBottom"] = "Boolean";
			metadata["IsSectionHeaderNormalRow"] = "Boolean";
			metadata["IsSectionContentVisible"] = "Boolean";
			metadata["ShouldEmitSectionHeaders"] = "Boolean";
			metadata["ShouldEmitSectionFooters"] = "Boolean";
			metadata["ShouldEmitShiftedRows"] = "Boolean";
			metadata["ShouldEmitSummaryRows"] = "Boolean";
			// An EventRef value holds the handler type and the client event name, and the matching
			// @args key names the event-args type passed to handlers.
			metadata["SchemaChangedRef"] = "EventRef:DataSourceSchemaChangedHandler:schemaChanged";
metadata["SchemaChangedRef@args"] = "DataSourceSchemaChangedEventArgs";
			metadata["RowExpansionChangedRef"] = "EventRef:DataSourceRowExpansionChangedHandler:rowExpansionChanged";
metadata["RowExpansionChangedRef@args"] = "DataSourceRowExpansionChangedEventArgs";
			metadata["RootSummariesChangedRef"] = "EventRef:DataSourceRootSummariesChangedHandler:rootSummariesChanged";
metadata["RootSummariesChangedRef@args"] = "DataSourceRootSummariesChangedEventArgs";
			metadata["PropertiesRequestedChangedRef"] = "EventRef:DataSourcePropertiesRequestedChangedHandler:propertiesRequestedChanged";
metadata["PropertiesRequestedChangedRef@args"] = "DataSourcePropertiesRequestedChangedEventArgs";
		}
		
		/// <summary>
		/// No description constructor is registered here, unlike the imagery metadata, which
		/// matches the abstract BaseDataSourceDescription; context.Register still runs on every
		/// call.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.Register("BaseDataSource", _metadata);
		}
	}
}
