/*
 * Builds, once per process, a static dictionary that maps each DoughnutChartDescription property
 * name to a type string. Register then hands it to a TypeDescriptionContext under the key
 * "DoughnutChart", together with a constructor for the description. EnsureMetadata fills the
 * dictionary on first use. For a context that does not yet have it, EnsureMetadata also registers
 * the metadata of the two event-argument types the chart's events use.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description {
public class DoughnutChartDescriptionMetadata {
	
	static Dictionary<string, string> _metadata;

	private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {

			metadata["DataSourceRef"] = "(w:ItemsSource)DataRef:String";
			metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.XamDoughnutChart";
			metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
			metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
	}
	
	/// <summary>
	/// It marks the dictionary as seen and registers the event-argument metadata only when
	/// HasMetadata reports false. A context that already has the dictionary skips those
	/// registrations.
	/// </summary>
	private static void EnsureMetadata(TypeDescriptionContext context) {

		if (_metadata == null) {
			_metadata = new Dictionary<string, string>();
			FillMetadata(_metadata);
		}
		
		if (context.HasMetadata(_metadata))
		{
			return;
		}
		
		context.MarkSeen(_metadata);
		
			SliceClickEventArgsDescriptionMetadata.Register(context);
		
			HoleDimensionsChangedEventArgsDescriptionMetadata.Register(context);
		
	}
	
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
	
			metadata["AllowSliceSelection"] = "Boolean";
			metadata["IsSurfaceInteractionDisabled"] = "Boolean";
			metadata["AllowSliceExplosion"] = "Boolean";
			metadata["Series"] = "Collection:RingSeriesBase:RingSeriesCollection:RingSeriesBase";
			metadata["InnerExtent"] = "Number:double";
			metadata["SelectedSliceFill"] = "(w:SelectedStyle.Fill,p:SelectedSliceFill)String";
			metadata["SelectedSliceStroke"] = "(w:SelectedStyle.Stroke,p:SelectedSliceStroke)String";
			metadata["SelectedSliceStrokeThickness"] = "(w:SelectedStyle.StrokeThickness,p:SelectedSliceStrokeThickness)Number:double";
			metadata["SelectedSliceOpacity"] = "(w:SelectedStyle.Opacity,p:SelectedSliceOpacity)Number:double";
			metadata["PixelScalingRatio"] = "Number:double";
			metadata["ActualPixelScalingRatio"] = "Number:double";
			// Each EventRef entry is paired with an @args entry naming its argument type. These
			// two names match the event-argument metadata registered in EnsureMetadata.
			metadata["SliceClickRef"] = "EventRef:SliceClickEventHandler:sliceClick";
			metadata["SliceClickRef@args"] = "SliceClickEventArgs";
		
			metadata["HoleDimensionsChangedRef"] = "EventRef:HoleDimensionsChangedEventHandler:holeDimensionsChanged";
			metadata["HoleDimensionsChangedRef@args"] = "HoleDimensionsChangedEventArgs";
	
		// This runs last, so any key it sets replaces an entry of the same name assigned above.
		RegisterOtherMetadata(metadata);
	}
	
	public static void Register(TypeDescriptionContext context)
	{
		EnsureMetadata(context);
		
			context.RegisterDescriptionConstructor("DoughnutChart", () => new DoughnutChartDescription());
		context.Register("DoughnutChart", _metadata);
	}
}

}
