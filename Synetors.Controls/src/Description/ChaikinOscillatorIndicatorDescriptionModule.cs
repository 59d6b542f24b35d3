using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Provides the TypeDescriptionContext for the ChaikinOscillatorIndicator
	/// </summary>
	[DontObfuscate]
	[SwiftExposedToObjC]
	public class ChaikinOscillatorIndicatorDescriptionModule
	{

		/// <summary>
		/// Registers metadata in context for the metadata provider
		/// </summary>
		/// <param name="context">Metadata provider context to register in.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// This only forwards the call, so registering through the module has the same effect
			// as calling the metadata class directly.
			ChaikinOscillatorIndicatorDescriptionMetadata.Register(context);
		}
	}
}
