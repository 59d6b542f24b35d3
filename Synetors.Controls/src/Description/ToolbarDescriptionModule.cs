namespace Synetors.Controls.Description
{
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class ToolbarDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the toolbar description; its metadata registers the types it names.
			Synetors.Controls.Description.ToolbarDescriptionMetadata.Register(context);
		}
	}
}
