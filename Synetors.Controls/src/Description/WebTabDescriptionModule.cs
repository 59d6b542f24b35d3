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
	/// Provides support for creating engine description objects for the `WebTab` type and its descendants. Includes support for all the classes referenced from the `WebTab` type.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabDescriptionModule
	{
		#region Methods
		/// <summary>
		/// Registers all description and metadata types for `WebTab` type and its dependencies.
		/// </summary>
		/// <param name="context"></param>
		public static void Register(TypeDescriptionContext context)
		{
			// WebTab registers no dependent types, so one metadata registration covers everything
			// here.
			WebTabDescriptionMetadata.Register(context);
		}
		#endregion
	}
}
