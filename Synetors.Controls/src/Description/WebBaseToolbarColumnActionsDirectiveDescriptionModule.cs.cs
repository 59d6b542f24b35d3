/*
 * Registers the column-actions directive group by delegating to its metadata class, which also
 * registers the parent toolbar directive types.
 */
namespace Synetors.Controls.Description
{
	#region Descriptions(Types)



	#endregion

	[System.Runtime.CompilerServices.SwiftExposedToObjC]
	[System.Runtime.CompilerServices.DontObfuscate]
	public class WebBaseToolbarColumnActionsDirectiveDescriptionModule
    {
		public static void Register(TypeDescriptionContext context)
        {
			WebBaseToolbarColumnActionsDirectiveDescriptionMetadata.Register(context);
		}
	}
}
