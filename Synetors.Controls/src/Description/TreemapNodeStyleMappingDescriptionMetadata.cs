/*
 * Builds the style mapping's key-to-type-token map by copying in every node style key first and
 * then adding the mapping-only keys. It registers the map with a
 * TreemapNodeStyleMappingDescription factory. Its dictionary is separate from the node style one,
 * so a context checks and marks each of them on its own.
 */
namespace Synetors.Controls.Description
{
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	public class TreemapNodeStyleMappingDescriptionMetadata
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
			// Runs first so that the mapping keys below are added after the inherited ones. No
			// names overlap, so no inherited entry is replaced.
			TreemapNodeStyleDescriptionMetadata.FillMetadata(metadata);
			metadata["TargetType"] = "ExportedType:string:TreemapNodeStyleMappingTargetType";
			metadata["TargetType@names"] = "All" + ";" + "Parent" + ";" + "Child";
			metadata["MinimumValue"] = "Number:double";
			metadata["MaximumValue"] = "Number:double";
			metadata["Value"] = "Unknown";
			metadata["MappingMode"] = "ExportedType:string:TreemapValueMappingMode";
			metadata["MappingMode@names"] = "Sum" + ";" + "Value" + ";" + "CustomValue";
		}

		public static void Register(TypeDescriptionContext context)
		{
			// Registers the base node style type before this one, so a context given only this
			// class still ends up with both types.
			TreemapNodeStyleDescriptionMetadata.Register(context);
			EnsureMetadata(context);
			context.RegisterDescriptionConstructor("TreemapNodeStyleMapping", () =>
		    {
		        return new TreemapNodeStyleMappingDescription();
		    });
            context.Register("TreemapNodeStyleMapping", _metadata);
		}
	}
}
