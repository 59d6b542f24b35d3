/*
 * Registers the AssigningPolarMarkerStyleEventArgs description. FillMetadata copies the polar
 * base's entries and adds none of its own, so this map holds the same keys as the base's map.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class AssigningPolarMarkerStyleEventArgsDescriptionMetadata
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
		AssigningPolarStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		// Registers the polar base first, then ensures this map, adds a factory returning a new
		// AssigningPolarMarkerStyleEventArgsDescription, and files the map under its type name.
		AssigningPolarStyleEventArgsBaseDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("AssigningPolarMarkerStyleEventArgs",
			() => 
				{
					return new AssigningPolarMarkerStyleEventArgsDescription();
				});
		context.Register("AssigningPolarMarkerStyleEventArgs", _metadata);
	}
}
}
