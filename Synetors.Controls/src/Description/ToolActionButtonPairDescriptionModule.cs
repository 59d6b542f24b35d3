using System.Runtime.CompilerServices;

namespace Synetors.Controls.Description
{    
	/// <summary>
	/// A module which contains metadata for <see cref="ToolActionButtonPairDescription"/> rooted at 'ToolActionButtonPair'.
    /// </summary>
    [DontObfuscate]
    [SwiftExposedToObjC]
    public class ToolActionButtonPairDescriptionModule
	{
		/// <summary>
		/// Registers the <see cref="ToolActionButtonPairDescription"/> type with the context.
		/// </summary>
		/// <param name="context">The context to register with.</param>
		public static void Register(TypeDescriptionContext context)
		{
			// This only forwards to the metadata registration, which registers the base type
			// before this pair type.
			ToolActionButtonPairDescriptionMetadata.Register(context);
		}
    }
}
