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
	/// Provides support for creating engine description objects for the `WebTabs` type and its descendants. Includes support for all the classes referenced from the `WebTabs` type.
	/// </summary>
	[System.Runtime.CompilerServices.SwiftExposedToObjCAttribute]
	[System.Runtime.CompilerServices.DontObfuscateAttribute]
	public  class WebTabsDescriptionModule
	{
		#region Methods
		/// <summary>
		/// Registers all description and metadata types for `WebTabs` type and its dependencies.
		/// </summary>
		/// <param name="context"></param>
		public static void Register(TypeDescriptionContext context)
		{
			// Order is WebTab, then the change event args, then WebTabs itself. The later calls
			// also reach the earlier types through their own dependencies.
			WebTabDescriptionModule.Register(context);
			WebTabComponentEventArgsDescriptionMetadata.Register(context);
			WebTabsDescriptionMetadata.Register(context);
		}
		#endregion
	}
}
