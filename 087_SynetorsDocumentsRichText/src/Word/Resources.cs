using System.Globalization;

namespace Synetors.Documents.RichText.Word
{
    /// <summary>
    /// Provides access to the localized resources of this assembly.
    /// </summary>
    public static class Resources
    {
        /// <summary>
        /// Gets the resource customizer used to override the resource strings.
        /// </summary>
        public static Synetors.Shared.ResourceCustomizer Customizer
        {
            // Returns the same shared instance SR consults, so customizations made here affect
            // every lookup.
            get
            {
                return ResourceCustomizerLocator.Customizer;
            }
        }

        /// <summary>
        /// Returns the resource string with the specified name, formatted with the specified arguments.
        /// </summary>
        /// <param name="name">The name of the resource string.</param>
        /// <param name="args">The arguments used to format the string.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(string name, params object[] args)
        {
            // A null culture lets ResourceManager use the current UI culture; customized strings
            // take priority.
            return SR.GetString((CultureInfo)null, name, args);
        }

        /// <summary>
        /// Returns the resource string with the specified name.
        /// </summary>
        /// <param name="name">The name of the resource string.</param>
        /// <returns>The resource string.</returns>
        public static string GetString(string name)
        {
            return SR.GetString((CultureInfo)null, name);
        }

        /// <summary>
        /// Returns the resource object with the specified name.
        /// </summary>
        /// <param name="name">The name of the resource object.</param>
        /// <returns>The resource object.</returns>
        public static object GetObject(string name)
        {
            // Objects bypass the customizer and come only from the embedded resources; null when
            // no resource has the name.
            return SR.GetObject((CultureInfo)null, name);
        }
    }
}
