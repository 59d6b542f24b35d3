/*
 * Provides a Register hook for progress base types that leaves the given context unchanged.
 */
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class WebProgressBaseDescriptionModule
	{
		public static void Register(TypeDescriptionContext context)
		{
		}
	}
}
