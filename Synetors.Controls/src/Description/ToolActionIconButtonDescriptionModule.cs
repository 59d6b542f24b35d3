/*
 * Module entry point that registers ToolActionIconButton, together with its base types and the
 * popup-opening event args.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class ToolActionIconButtonDescriptionModule
    {
        public static new void Register(TypeDescriptionContext context)
        {
			ToolActionIconButtonDescriptionMetadata.Register(context);
        }
    }
}
