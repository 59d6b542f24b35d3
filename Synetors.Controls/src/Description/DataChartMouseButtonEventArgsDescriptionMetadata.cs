/*
 * Registers the property-type table and constructor for DataChartMouseButtonEventArgs, building
 * the static table once. The first time a context meets this table, it also registers the Series
 * and SeriesViewer descriptions that the Series and Chart properties refer to.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description
{
	public class DataChartMouseButtonEventArgsDescriptionMetadata
	{
		static DataChartMouseButtonEventArgsDescriptionMetadata()
		{
		}
		
		static Dictionary<string, string> _metadata;
		
		private static void EnsureMetadata(TypeDescriptionContext context)
		{
			if (_metadata == null)
			{
				_metadata = new Dictionary<string, string>();
				FillMetadata(_metadata);
			}
			
			// A context that already has this table skips the dependent registrations below, so
			// each context runs them only on its first visit.
			if(context.HasMetadata(_metadata))			{
				return;
			}
			// Marking comes before the nested Register calls. If those calls return here with the
			// same context, they meet the HasMetadata check and stop.
			context.MarkSeen(_metadata);
			
			SeriesDescriptionMetadata.Register(context);
			SeriesViewerDescriptionMetadata.Register(context);
		}
		
		/// <summary>
		/// Unlike the chart metadata, this calls no base FillMetadata, so the table holds only
		/// these seven keys.
		/// </summary>
		internal static void FillMetadata(Dictionary<string, string> metadata)
		{
			metadata["Handled"] = "Boolean";
			metadata["CancelSelection"] = "Boolean";
			metadata["ItemRef"] = "(w:Item,p:Item)DataRef";
			metadata["Series"] = "ExportedType:Series";
			metadata["PlotAreaPosition"] = "Point";
			metadata["WorldPosition"] = "Point";
			metadata["Chart"] = "ExportedType:SeriesViewer";
		}
		
		public static void Register(TypeDescriptionContext context)
		{
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("DataChartMouseButtonEventArgs", () => {return new DataChartMouseButtonEventArgsDescription();});
			context.Register("DataChartMouseButtonEventArgs", _metadata);
		}
	}
}
