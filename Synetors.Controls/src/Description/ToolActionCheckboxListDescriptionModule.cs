/*
 * Forwards a context to ToolActionCheckboxListDescriptionMetadata.Register, which registers the
 * base tool action and then the list table and constructor.
 */
using System.Runtime.CompilerServices;
namespace Synetors.Controls.Description
{
    [SwiftExposedToObjC, DontObfuscate]
    public class ToolActionCheckboxListDescriptionModule
    {
        public static void Register(TypeDescriptionContext context)
        {
            ToolActionCheckboxListDescriptionMetadata.Register(context);
        }
    }
}
