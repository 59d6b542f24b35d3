namespace Synetors {
    using System;
    using System.Reflection;
    
    
    /// <summary>
    ///    A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal static class SR {
        
        private static System.Resources.ResourceManager _ResourceManager;
        
        /// <summary>
        ///    Returns the cached ResourceManager instance used by this class.
        /// </summary>
        private static System.Resources.ResourceManager ResourceManager {
            get {
                return _ResourceManager;
            }
            set {
                _ResourceManager = value;
            }
        }
        
        static SR() {
            object[] attrib = (object[])typeof(SR).Assembly.GetCustomAttributes(typeof(Synetors.StringResourceLocationAttribute), true);
            if ((attrib == null) || attrib.Length == 0) {
                throw new System.InvalidOperationException("Assembly is missing the StringResourceLocation attribute.");
            }

            Synetors.StringResourceLocationAttribute stringResourceLocation = attrib[0] as Synetors.StringResourceLocationAttribute;
            if (stringResourceLocation == null)
            {
                throw new System.InvalidOperationException("Error retrieving the StringResourceLocation attribute.");
            }

            ResourceManager = new System.Resources.ResourceManager(stringResourceLocation.Location, typeof(SR).Assembly);
        }
        
        
        /// <summary>
        ///    Returns the localized string for the specified resource name.
        /// </summary>
        internal static string GetString(string resourceName)
        {
          return ResourceManager.GetString(resourceName);
        }
    }
}
