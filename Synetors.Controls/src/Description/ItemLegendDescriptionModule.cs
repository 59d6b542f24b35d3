using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for ItemLegendDescriptionModule
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class ItemLegendDescriptionModule 
	{
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			// The legend module has no dependencies and only forwards its context to its metadata.
			ItemLegendDescriptionMetadata.Register(context);
		}
	}
}
