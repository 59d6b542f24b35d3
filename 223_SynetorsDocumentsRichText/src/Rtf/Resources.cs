using Synetors.Shared;
#region Namespace

namespace Synetors.Documents.RichText.Rtf
{
#endregion // Namespace

	/// <summary>
	/// A strongly-typed resource class, for looking up localized strings, etc.
	/// </summary>
	public static class Resources
	{
		#region Properties

		#region Customizer
		/// <summary>
		/// Returns the <see cref="ResourceCustomizer"/> used to customize the resource strings.
		/// </summary>
		public static ResourceCustomizer Customizer { get { return global::ResourceCustomizerLocator.Customizer; } }
		#endregion // Customizer

		#endregion // Properties


		#region Methods

		#region GetString
		/// <summary>
		/// Retrieves the resource string with the specified name, using any
		/// arguments provided to the containing <see cref="System.String.Format(string,object[])"/> method.
		/// </summary>
		/// <param name="name">The name of the resource to retrieve.</param>
		/// <param name="args">Arguments to pass to 
		/// the containing <see cref="System.String.Format(string,object[])"/> method, whose 
		/// formatting placeholders will be replaced by the string representation of all
		/// objects in the list.</param>
		/// <returns>A localized resource; null if <paramref name="name"/> can't be found.</returns>
		public static string GetString(string name, params object[] args)
		{
			// The null first argument is passed through unchanged; the name and args are forwarded
			// as given, so formatting placeholders follow the rules of String.Format.
			return global::SR.GetString(null, name, args);
		}

		/// <summary>
		/// Retrieves the resource string with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource to retrieve.</param>
		/// <returns>A localized resource; null if <paramref name="name"/> can't be found.</returns>
		public static string GetString(string name)
		{
			// Overload without arguments, so the string is returned as stored and braces in it are
			// not treated as placeholders here.
			return global::SR.GetString(null, name);
		}

		/// <summary>
		/// Retrieves the <see cref="Object"/> with the specified name.
		/// </summary>
		/// <param name="name">The name of the resource to retrieve.</param>
		/// <returns>A localized resource; null if <paramref name="name"/> can't be found.</returns>
		public static object GetObject(string name)
		{
			// Returns the resource as an object, for entries that are not plain strings; the same
			// null first argument is passed.
			return global::SR.GetObject(null, name);
		}
		#endregion // GetString
		#endregion //Methods
	}
}
