/*
 * Registers metadata for the abstract scatter style base. FillMetadata hands the dictionary to the
 * series style base and adds no keys of its own.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class AssigningScatterStyleEventArgsBaseDescriptionMetadata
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
		AssigningSeriesStyleEventArgsBaseDescriptionMetadata.FillMetadata(metadata);
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		// Registers the series style base first, then this map. No factory is registered, because
		// the described class is abstract.
		AssigningSeriesStyleEventArgsBaseDescriptionMetadata.Register(context);
		EnsureMetadata(context);
		context.Register("AssigningScatterStyleEventArgsBase", _metadata);
	}
}
}
