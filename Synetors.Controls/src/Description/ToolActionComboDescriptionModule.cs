/*
 * Forwards a context to ToolActionComboDescriptionMetadata.Register, which registers the base tool
 * action and then the combo table.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC, DontObfuscate]
    public class ToolActionComboDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionComboDescriptionMetadata.Register(context);
        }
    }
}
