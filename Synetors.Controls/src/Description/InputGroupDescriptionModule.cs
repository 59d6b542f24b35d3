using System.Runtime.CompilerServices;
using Synetors.Controls.Interactions;
using Synetors.Controls.Interactions.Primitives;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Generates code describing properties and methods for InputGroupDescriptionModule
	/// </summary>
	[SwiftExposedToObjC]
	[DontObfuscate]
	public class InputGroupDescriptionModule 
	{
		
		/// <summary>
		/// Registers created Description instances from this module with the context environment
		/// </summary>
		public static void Register(TypeDescriptionContext context)
        {
			// Modules this group depends on register first, so child, input and label types are
			// known before the group's Inputs collection names them.
			ChildContentDescriptionModule.Register(context);
			Synetors.Controls.Description.InputDescriptionModule.Register(context);
			Synetors.Controls.Description.LabelDescriptionModule.Register(context);
			// Dependencies may register ChildContent more than once; the seen check in each
			// metadata class keeps the repeats harmless.
			InputGroupDescriptionMetadata.Register(context);
		}
	}
}
