/*
 * Registers the treemap description first, then the node style description, then the style mapping
 * description named by its StyleMappings entry. Each registration is delegated to that type's own
 * Register.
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
	public class TreemapDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TreemapDescriptionMetadata.Register(context);
			Synetors.Controls.Description.TreemapNodeStyleDescriptionModule.Register(context);
            Synetors.Controls.Description.TreemapNodeStyleMappingDescriptionModule.Register(context);
		}
	}
}
