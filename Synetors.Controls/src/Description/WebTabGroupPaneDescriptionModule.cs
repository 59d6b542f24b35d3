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
	/// Provides support for creating engine description objects for the `WebTabGroupPane` type and its descendants. Includes support for all the classes referenced from the `WebTabGroupPane` type.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabGroupPaneDescriptionModule
	{
		#region Methods
		/// <summary>
		/// Registers all description and metadata types for `WebTabGroupPane` type and its dependencies.
		/// </summary>
		/// <param name="context"></param>
		public static void Register(TypeDescriptionContext context)
		{
			// Only this metadata class is called; its Register call registers the base pane type
			// first.
			WebTabGroupPaneDescriptionMetadata.Register(context);
		}
		#endregion
	}
}
