using Synetors.Controls.Description;
using System.Runtime.CompilerServices;


namespace Synetors.Controls.Description
{
	/// <summary>
	/// Module responsible for registering all <see cref="HeaderRowSeparatorDescription"/> Data Types.
	/// </summary>
    [SwiftExposedToObjCAttribute]
    [DontObfuscateAttribute]
    public class HeaderRowSeparatorDescriptionModule
    {
		/// <summary>
		/// This is the entry point for the module. It only forwards to the metadata registration.
		/// </summary>
		public static void Register(TypeDescriptionContext context)
		{
			HeaderRowSeparatorDescriptionMetadata.Register(context);
		}
	}
}
