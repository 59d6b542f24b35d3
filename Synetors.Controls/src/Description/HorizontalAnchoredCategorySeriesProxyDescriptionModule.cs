/*
 * Register accepts a context and performs no registration, so calling it leaves the context
 * exactly as it was passed in.
 */
namespace Synetors.Controls.Description
{
	using Synetors;

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class HorizontalAnchoredCategorySeriesProxyDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
        }
    }
}
