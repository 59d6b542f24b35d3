/*
 * Registering this module forwards to UserAnnotationInformationDescriptionMetadata.Register, which
 * adds the map and factory for UserAnnotationInformation.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Linq;
using global::System.Text;
using global::System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC()]
	[DontObfuscate()]
	public class UserAnnotationInformationDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			UserAnnotationInformationDescriptionMetadata.Register(context);
		}
	}
}
