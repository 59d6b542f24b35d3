/*
 * Builds the "Legend" metadata by first copying in every LegendBase entry and then adding the
 * legend's own entries. It registers the result together with a LegendDescription constructor.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace Synetors.Controls.Description {
public class LegendDescriptionMetadata {
	
	static Dictionary<string, string> _metadata;

	private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {

			metadata["_qualifiedName"] = "String:Synetors.Controls.Charts.Legend";
			metadata["Width"] = "(wf:Width/SizeTransform,w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
			metadata["Height"] = "(wf:Height/SizeTransform,w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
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
		
	}
	
	internal static void FillMetadata(Dictionary<string, string> metadata)
	{
	
		// Base entries go in first, so a later key with the same name would replace one. No key
		// added here repeats a base key, so every base entry is kept.
		LegendBaseDescriptionMetadata.FillMetadata(metadata);
	
			metadata["Orientation"] = "ExportedType:string:LegendOrientation";
			// Holds the two names Horizontal and Vertical, separated by a semicolon, for the
			// exported LegendOrientation type.
			metadata["Orientation@names"] = "Horizontal;Vertical";
			metadata["TextColor"] = "String";
			metadata["TextStyle"] = "String";
	
		RegisterOtherMetadata(metadata);
	}
	
	public static void Register(TypeDescriptionContext context)
	{
		// The base type is registered with the context before this one. This class's
		// EnsureMetadata registers no event-argument types itself; those come from the base
		// registration.
		LegendBaseDescriptionMetadata.Register(context);
		
		EnsureMetadata(context);
		
			context.RegisterDescriptionConstructor("Legend", () => new LegendDescription());
		context.Register("Legend", _metadata);
	}
}

}
