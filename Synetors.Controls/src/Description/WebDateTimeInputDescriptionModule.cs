/*
 * Registers the date-time input by calling the empty base module and then the input metadata.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate()]
	public class WebDateTimeInputDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			WebDateTimeInputBaseDescriptionModule.Register(context);
			
			// This call also registers the base input metadata, through its own first line.
			WebDateTimeInputDescriptionMetadata.Register(context);
		}
	}
}
