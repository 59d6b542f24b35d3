/*
 * Registers the AssigningRadialMarkerStyleEventArgs description. FillMetadata copies the radial
 * base's entries and adds nothing, so the map built once here mirrors the base's keys.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class AssigningRadialMarkerStyleEventArgsDescriptionMetadata
{
	private static Dictionary<string, string> _metadata;
	private static void EnsureMetadata(TypeDescriptionContext context)
	{
		if (_metadata == null)
		{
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
		AssigningRadialStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		// Registers the radial base before this type, then ensures the map, adds a factory
		// returning a new AssigningRadialMarkerStyleEventArgsDescription, and files the map under
		// its name.
		AssigningRadialStyleEventArgsBaseDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("AssigningRadialMarkerStyleEventArgs",
			() => 
				{
					return new AssigningRadialMarkerStyleEventArgsDescription();
				});
		context.Register("AssigningRadialMarkerStyleEventArgs", _metadata);
	}
}
}
