/*
 * Forwards a context to ToolActionCheckboxGroupDescriptionMetadata.Register, which registers the
 * base tool action and then the group table and constructor.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC, DontObfuscate]
    public class ToolActionCheckboxGroupDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionCheckboxGroupDescriptionMetadata.Register(context);
        }
    }
}
