/*
 * Registers the AssigningScatterStyleEventArgs description. Its static map is built once and gets
 * only the series shape style base's entries.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class AssigningScatterStyleEventArgsDescriptionMetadata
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
		AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		// Registers the series shape style base first, then ensures this map, adds a factory
		// returning a new AssigningScatterStyleEventArgsDescription, and files the map under
		// "AssigningScatterStyleEventArgs".
		AssigningSeriesShapeStyleEventArgsBaseDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("AssigningScatterStyleEventArgs",
			() => 
				{
					return new AssigningScatterStyleEventArgsDescription();
				});
		context.Register("AssigningScatterStyleEventArgs", _metadata);
	}
}
}
