using System.Linq;
using System.Text;
using System.Resources;
using System.Globalization;
using Synetors.Shared;

namespace Synetors.Windows.DataPresenter.DataSources.Async
{
	/// <summary>
	/// Has no members beyond a public parameterless constructor.
	/// </summary>
	public sealed class ResourcesDataSourcesOData
	{
		public ResourcesDataSourcesOData()
		{

		}
	}

	/// <summary>
	/// Exposes static members used to get localized strings and the <see cref="ResourceCustomizer"/> instance for this assembly. 
	/// This class cannot be inherited.
	/// </summary>
	public static class Resources
	{
		/// <summary>
		/// Gets the <see cref="ResourceCustomizer"/> instance that is used by this assembly to provide localized strings.
		/// </summary>
		public static ResourceCustomizer Customizer 
		{
			// The customizer comes from ResourceCustomizerLocator, so callers always share a
			// single instance instead of each getting their own.
			get { return ResourceCustomizerLocator.Customizer; }
		}

		/// <summary>
		/// Used for getting localized strings from Strings.resx. These will be affected by the ResourceCustomizer.
		/// </summary>
		/// <param name="name">The name of the string</param>
		/// <param name="args">A sequence of args used to format the string</param>
		/// <returns>The localized string</returns>
		public static string GetString(string name, params object[] args)
		{
			// Formats the named string with args. The returned text reflects any customization
			// applied through the ResourceCustomizer.
			return SR.GetString(name, args);
		}

		/// <summary>
		/// Used for getting localized strings from Strings.resx. These will be affected by the ResourceCustomizer.
		/// </summary>
		/// <param name="name">The name of the string</param>
		/// <returns>The localized string</returns>
		public static string GetString(string name)
		{
			return SR.GetString(name);
		}
		/// <summary>
		/// Returns the localized resource with a specified name. 
		/// Use when the localized value is passed from one assembly to another.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <returns>A DynamicResourceString instance.</returns>
		public static DynamicResourceString GetDynamicResourceString(string name)
		{
			// No arguments and no culture are passed, leaving both at null for SR to resolve.
			return SR.GetDynamicResourceString(name, null, null);
		}
		/// <summary>
		/// Returns the localized resource with a specified name and list of arguments to be used for formatting. 
		/// Use when the localized value is passed from one assembly to another.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <param name="args">The parameter(s) to be used for formatting.</param>
		/// <returns>A DynamicResourceString instance.</returns>
		public static DynamicResourceString GetDynamicResourceString(string name, object[] args)
		{
			// The culture is passed as null, so only the name and the formatting arguments are
			// supplied.
			return SR.GetDynamicResourceString(name, args, null);
		}
		/// <summary>
		/// Returns the localized resource with a specified name and list of arguments to be used for formatting. 
		/// Use when the localized value is passed from one assembly to another.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <param name="args">The parameter(s) to be used for formatting.</param>
		/// <param name="culture">Specifies the culture to be used for localization.</param>
		/// <returns>A DynamicResourceString instance.</returns>
		public static DynamicResourceString GetDynamicResourceString(string name, object[] args, System.Globalization.CultureInfo culture)
		{
			// Passes the name, arguments and culture through unchanged.
			return SR.GetDynamicResourceString(name, args, culture);
		}

		/// <summary>
		/// Used for getting localized resources that are not strings such as images, icons etc. Similar to GetString. These will be affected by the ResourceCustomizer.
		/// </summary>
		/// <param name="name">The name of the resource</param>
		/// <returns>The localized resource</returns>
		public static object GetObject(string name)
		{
			return SR.GetObject(name);
		}
	}
}
