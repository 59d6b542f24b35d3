using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for InputDescriptionModule
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class InputDescriptionModule 
	{
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			// Child content is registered before the input metadata that may refer to it; calling
			// it again from another module is expected.
			ChildContentDescriptionModule.Register(context);
			InputDescriptionMetadata.Register(context);
		}
	}
}
