/*
 * Registers only the divider description metadata; no other module is registered first.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public partial class WebDividerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebDividerDescriptionMetadata.Register(context);
		}
	}
}
