/*
 * Registers the button description module and then the dialog description metadata into the same
 * context, in that order.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public partial class WebDialogDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebButtonDescriptionModule.Register(context);
			WebDialogDescriptionMetadata.Register(context);
		}
	}
}
