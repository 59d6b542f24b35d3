/*
 * Module entry point that registers the ToolActionNumberInput description type and its ToolAction
 * base.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class ToolActionNumberInputDescriptionModule
    {
        public static new void Register(TypeDescriptionContext context)
        {
			ToolActionNumberInputDescriptionMetadata.Register(context);
        }
    }
}
