using System;
namespace Synetors.Olap.Xmla 
{
	/// <summary>
	/// The collection of string constants which are used to retrieve 
	/// correct localized resource strings.
	/// </summary>
    public static class XmlaResources
    {
		#region String Constants

		/// <summary>
		/// SR StringConstant "UnableToSetCookieContainer".
		/// </summary>
		public const string UnableToSetCookieContainerStringConstant = "UnableToSetCookieContainer";

		/// <summary>
		/// SR StringConstant "NullElementException".
		/// </summary>
		public const string NullElementExceptionStringConstant = "NullElementException";

		/// <summary>
		/// SR StringConstant "NullElementExceptionWithTag".
		/// </summary>
		public const string NullElementExceptionWithTagStringConstant = "NullElementExceptionWithTag";

		#endregion

		/// <summary>
		/// <para>Loads resource string for the specified resource 
		/// identifier, localized for the current
		/// language.</para>
		/// </summary>
		/// <param name="resourceName">The name of the resource, 
		/// corresponding to one of the string constants defined in this class.</param>
		/// <returns>
		/// <para>The localized resource string, corresponding to
		/// designated resource identifier.</para>
		/// </returns>
		public static string GetString(string resourceName)
		{
			// Looks up the string through the global SR class, so the returned text follows
			// whatever culture SR resolves for the current thread. Pass one of the constants
			// above; other names depend entirely on SR's lookup behavior.
			return global::SR.GetString( resourceName );
		}
	}
}
