using System.Text;

namespace Synetors
{
    /// <summary>
    /// Provides access to the string resources.
    /// </summary>
    internal static class Resource
    {
        /// <summary>
        /// Gets the value of the string resource with the given name
        /// </summary>
        /// <param name="resourceName">The name of the string resource</param>
        /// <returns>The value of the resource</returns>
        public static string GetString( string resourceName )
        {
            // Lookup goes to the global SR class; InitTitle reads its ByString template through
            // this method.
            return global::SR.GetString( resourceName );
        }
    }
}
