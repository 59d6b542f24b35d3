using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides the TypeDescriptionContext for the ChaikinVolatilityIndicator
	/// </summary>
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ChaikinVolatilityIndicatorDescriptionModule
	{

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// This delegates only; no other registration happens through this module.
			ChaikinVolatilityIndicatorDescriptionMetadata.Register(context);
		}
	}
}
