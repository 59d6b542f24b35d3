/*
 * Registers the value layer with a type description context by passing the call to
 * ValueLayerDescriptionMetadata.Register.
 */
using System.Runtime.CompilerServices;
using Synetors.Controls.Charts;
using Synetors.Controls.Charts.Util;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class ValueLayerDescriptionModule
	{
		#region Methods
		public static void Register(TypeDescriptionContext context)
		{
			ValueLayerDescriptionMetadata.Register(context);
		}
		#endregion
	}
}
