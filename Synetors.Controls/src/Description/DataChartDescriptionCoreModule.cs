using Synetors.Controls.Description;
using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// A module for registering metadata on core types in the charts assembly
	/// </summary>
	[DontObfuscate]
	public class DataChartDescriptionCoreModule
	{

		/// <summary>
		/// Static method used to register metadata
		/// </summary>
		/// <param name="context">The current type description context</param>
		public static void Register(TypeDescriptionContext context)
		{
			// The base chart registration on which every series module depends; it is called again
			// by many modules.
			DataChartDescriptionMetadata.Register(context);
		}

	}
}
