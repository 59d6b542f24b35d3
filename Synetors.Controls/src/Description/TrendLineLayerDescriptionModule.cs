/*
 * Registering this module only forwards to TrendLineLayerDescriptionMetadata.Register, which also
 * registers the annotation layer base type.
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
	public class TrendLineLayerDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
			TrendLineLayerDescriptionMetadata.Register(context);
		}
	}
}
