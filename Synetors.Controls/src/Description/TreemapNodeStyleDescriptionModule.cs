/*
 * Registers node style metadata by forwarding to TreemapNodeStyleDescriptionMetadata.Register. It
 * is called from TreemapDescriptionModule and from TreemapNodeStyleMappingDescriptionModule.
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
	public class TreemapNodeStyleDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TreemapNodeStyleDescriptionMetadata.Register(context);
		}
	}
}
