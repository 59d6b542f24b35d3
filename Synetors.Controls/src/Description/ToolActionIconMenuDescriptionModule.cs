/*
 * Module entry point for ToolActionIconMenu; it runs the icon-button module first and then the
 * icon-menu metadata registration.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class ToolActionIconMenuDescriptionModule
    {
        public static new void Register(TypeDescriptionContext context)
        {
			ToolActionIconButtonDescriptionModule.Register(context);
			ToolActionIconMenuDescriptionMetadata.Register(context);
        }
    }
}
