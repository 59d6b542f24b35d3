/*
 * Provides a Register entry point whose body is empty, so calling it registers nothing.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate()]
	public class WebDateTimeInputBaseDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
		}
	}
}
