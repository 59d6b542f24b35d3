namespace Synetors.Controls.Description
{
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public partial class ButtonDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			// Registers the button description; its metadata registers the types it names.
			Synetors.Controls.Description.ButtonDescriptionMetadata.Register(context);
		}
	}
}
