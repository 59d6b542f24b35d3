/*
 * Builds and registers, under the key "LegendBase", the metadata shared by legend types: six
 * legend mouse and text events, each an EventRef entry with a matching @args entry, plus a
 * Background entry. Unlike the doughnut chart, it registers no description constructor.
 * LegendDescriptionMetadata calls Register here and also copies these entries into its own
 * dictionary through FillMetadata.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description {
public class LegendBaseDescriptionMetadata {
	
	static Dictionary<string, string> _metadata;

	private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {

			metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
	}
	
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
		
			// The three event-argument types registered here cover every @args value set in
			// FillMetadata. The mouse-button type serves both the left-button down and up events.
			LegendMouseButtonEventArgsDescriptionMetadata.Register(context);
		
			LegendMouseEventArgsDescriptionMetadata.Register(context);
		
			LegendTextContentChangedEventArgsDescriptionMetadata.Register(context);
		
	}
	
	/// <summary>
	/// Internal so LegendDescriptionMetadata can reuse it. Each call writes into the dictionary it
	/// is given, not into this class's static one.
	/// </summary>
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
	
			metadata["LegendItemMouseLeftButtonDownRef"] = "EventRef:LegendMouseButtonEventHandler:legendItemMouseLeftButtonDown";
			metadata["LegendItemMouseLeftButtonDownRef@args"] = "LegendMouseButtonEventArgs";
		
			metadata["LegendItemMouseLeftButtonUpRef"] = "EventRef:LegendMouseButtonEventHandler:legendItemMouseLeftButtonUp";
			metadata["LegendItemMouseLeftButtonUpRef@args"] = "LegendMouseButtonEventArgs";
		
			metadata["LegendItemMouseEnterRef"] = "EventRef:LegendMouseEventHandler:legendItemMouseEnter";
			metadata["LegendItemMouseEnterRef@args"] = "LegendMouseEventArgs";
		
			metadata["LegendItemMouseLeaveRef"] = "EventRef:LegendMouseEventHandler:legendItemMouseLeave";
			metadata["LegendItemMouseLeaveRef@args"] = "LegendMouseEventArgs";
		
			metadata["LegendItemMouseMoveRef"] = "EventRef:LegendMouseEventHandler:legendItemMouseMove";
			metadata["LegendItemMouseMoveRef@args"] = "LegendMouseEventArgs";
		
			metadata["LegendTextContentChangedRef"] = "EventRef:LegendTextContentChangedEventHandler:legendTextContentChanged";
			metadata["LegendTextContentChangedRef@args"] = "LegendTextContentChangedEventArgs";
	
		RegisterOtherMetadata(metadata);
	}
	
	public static void Register(TypeDescriptionContext context)
	{
		EnsureMetadata(context);
		
		context.Register("LegendBase", _metadata);
	}
}

}
