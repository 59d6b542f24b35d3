using System.ComponentModel;
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
/// <exclude />
[SwiftExposedToObjC()]
[DontObfuscate()]
public class AnnotationLayerProxyDescriptionModule
{
	/// <exclude />
	public static void Register(TypeDescriptionContext context)
	{
	}
}
}
