/*
 * Registering this module forwards to UserAnnotationToolTipLayerDescriptionMetadata.Register. On
 * first use in a context, that registers the annotation layer base, the content updating event
 * arguments and UserAnnotationInformation.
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
	public class UserAnnotationToolTipLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			UserAnnotationToolTipLayerDescriptionMetadata.Register(context);
		}
	}
}
