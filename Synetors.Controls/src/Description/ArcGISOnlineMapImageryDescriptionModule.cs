/*
 * Entry point for the ArcGISOnlineMapImagery description; its registration also registers the
 * GeographicMapImagery base first.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[SwiftExposedToObjC()]
[DontObfuscate()]
public class ArcGISOnlineMapImageryDescriptionModule
{
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
		ArcGISOnlineMapImageryDescriptionMetadata.Register(context);
	}
}
}
