/*
 * Wires the ApplyButtonClickEventArgs description into a TypeDescriptionContext. The static map is
 * created on first use and stays empty, since FillMetadata adds no entries. Register ensures that
 * map, adds a constructor that yields a fresh ApplyButtonClickEventArgsDescription, and registers
 * the map under the type name.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class ApplyButtonClickEventArgsDescriptionMetadata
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
	}
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		EnsureMetadata(context);
		context.RegisterDescriptionConstructor("ApplyButtonClickEventArgs",
			() => 
				{
					return new ApplyButtonClickEventArgsDescription();
				});
		context.Register("ApplyButtonClickEventArgs", _metadata);
	}
}
}
