/*
 * Single entry point that registers the ToolActionCheckbox description, and through it the base
 * tool action metadata, with a context.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC, DontObfuscate]
    public class ToolActionCheckboxDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionCheckboxDescriptionMetadata.Register(context);
        }
    }
}
