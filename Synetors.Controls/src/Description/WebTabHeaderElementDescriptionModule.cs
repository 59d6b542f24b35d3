namespace Synetors.Controls.Description
{
	using System.Linq;
	using Synetors;
	using Synetors.Windows.Controls;
	using System.Windows;
	using System.ComponentModel;
	using System.Windows.Media.Animation;
	using System.Dynamic;
	using System.Linq.Expressions;
	using Synetors.Windows.Helpers;
	using Synetors.Windows.Controls.Internal;

	/// <summary>
	/// Provides support for creating engine description objects for the `WebTabHeaderElement` type and its descendants. Includes support for all the classes referenced from the `WebTabHeaderElement` type.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabHeaderElementDescriptionModule
	{
		#region Methods
		/// <summary>
		/// Registers all description and metadata types for `WebTabHeaderElement` type and its dependencies.
		/// </summary>
		/// <param name="context"></param>
		public static void Register(TypeDescriptionContext context)
		{
			// Dependent types such as WebDragService are registered from inside EnsureMetadata, so
			// this single call covers them.
			WebTabHeaderElementDescriptionMetadata.Register(context);
		}
		#endregion
	}
}
