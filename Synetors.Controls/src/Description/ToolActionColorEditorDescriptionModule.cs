/*
 * Forwards a context to ToolActionColorEditorDescriptionMetadata.Register, which registers the
 * base tool action and then the color editor table.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC, DontObfuscate]
    public class ToolActionColorEditorDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionColorEditorDescriptionMetadata.Register(context);
        }
    }
}
