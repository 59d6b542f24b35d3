/*
 * Static entry point for resource lookups that forwards string and object requests to the global
 * SR helper, always passing null as its first argument, and exposes the customizer shared through
 * ResourceCustomizerLocator.
 */
using System.Text;
using Synetors.Shared;

namespace Synetors.Documents.RichText.Rtf
{
    public static class Resources
    {
        #region Members

        public static ResourceCustomizer Customizer
        {
            get
            {
                return ResourceCustomizerLocator.Customizer;
            }
        }

        public static string GetString(string name, params object[] args)
        {
            return global::SR.GetString(null, name, args);
        }

        public static string GetString(string name)
        {
            return global::SR.GetString(null, name);
        }

        public static object GetObject(string name)
        {
            return global::SR.GetObject(null, name);
        }

        #endregion // Members
    }
}
