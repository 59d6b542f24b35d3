/*
 * Registers the AnimationIdleEventArgs description on a TypeDescriptionContext. Register builds
 * the static property map once. The map is empty because FillMetadata adds nothing. Register then
 * marks the map seen unless the context already has it, adds a factory returning a new
 * AnimationIdleEventArgsDescription, and files the map under that name.
 */
using System.Collections.Generic;
using System.ComponentModel;
namespace Synetors.Controls.Description
{
/// <exclude />
public class AnimationIdleEventArgsDescriptionMetadata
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
		context.RegisterDescriptionConstructor("AnimationIdleEventArgs",
			() => 
				{
					return new AnimationIdleEventArgsDescription();
				});
		context.Register("AnimationIdleEventArgs", _metadata);
	}
}
}
