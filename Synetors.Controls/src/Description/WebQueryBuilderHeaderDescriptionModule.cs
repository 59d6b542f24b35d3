/*
 * Registers the query builder header type by forwarding the context to its metadata class.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class WebQueryBuilderHeaderDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebQueryBuilderHeaderDescriptionMetadata.Register(context);
		}
	}
}
