/*
 * Registers the node style type and then the style mapping type. The mapping metadata's own
 * Register registers the node style type once more.
 */
namespace Synetors.Controls.Description
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media.Animation;
	using System.Windows.Controls.Primitives;
	using System.Windows.Markup;
	using Synetors.Controls.Primitives;
	using System.ComponentModel;

	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute()]
	[System.Runtime.CompilerServices.DontObfuscate()]
	public class TreemapNodeStyleMappingDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TreemapNodeStyleDescriptionModule.Register(context);
			TreemapNodeStyleMappingDescriptionMetadata.Register(context);
		}
	}
}
