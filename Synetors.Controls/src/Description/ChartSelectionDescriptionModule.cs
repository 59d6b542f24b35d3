/*
 * Provides one entry point that registers the ChartSelection description by delegating to its
 * metadata class.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class ChartSelectionDescriptionModule 
	{
		public static void Register(TypeDescriptionContext context) 
		{ 
			global::Synetors.Controls.Description.ChartSelectionDescriptionMetadata.Register(context); 
		}
	}
}
