/*
 * Module entry point that registers the ToolActionLabel description type and, through its
 * metadata, the ToolAction base.
 */
namespace Synetors.Controls.Description
{
	using System.Runtime.CompilerServices;

    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class ToolActionLabelDescriptionModule
    {
        public static new void Register(TypeDescriptionContext context)
        {
			ToolActionLabelDescriptionMetadata.Register(context);
        }
    }
}
