/*
 * Registers ChildContentDescriptionModule's descriptions first and then the icon's own through
 * IconDescriptionMetadata.Register, in that order.
 */
namespace Synetors.Controls.Description
{
	using Synetors;

    [System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
    [System.Runtime.CompilerServices.DontObfuscateAttribute]
    public class IconDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ChildContentDescriptionModule.Register(context);
			IconDescriptionMetadata.Register(context);
        }
    }
}
