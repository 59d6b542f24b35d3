using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

    internal sealed class SR {
        
        private static SR loader;
        
        private System.Resources.ResourceManager[] resources;

        private SR() {
            string resourceNames = AssemblyRef.BaseResourceName;

			string[] names = resourceNames.Split(';');
			int count = 0;

			foreach (string name in names)
				if (name != null && name.Length > 0)
					count++;

			resources = new System.Resources.ResourceManager[count];

            System.Reflection.Assembly assemblyToUse = this.GetType().Assembly;

			int i = 0;
			foreach (string name in names)
				if (name != null && name.Length > 0)
					resources[i++] = new System.Resources.ResourceManager(name, assemblyToUse);
        }
		
        private static SR GetLoader() {
            if (loader == null) {
                System.Type type = typeof(SR);
                System.Threading.Monitor.Enter(type);
                try {
                    if (loader == null) {
                        loader = new SR();
                    }
                }
                finally {
                    System.Threading.Monitor.Exit(type);
                }
            }

            return loader;
        }
        
        /// <overloads>
        /// Returns the value of the string resource localized for the 
        /// current UI culture, that has the specified name.
        /// </overloads>
        /// <summary>
        /// Returns the value of the string resource localized for the 
        /// current UI culture, that has the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetString(string name) {
            return GetString((CultureInfo)null, name);
        }
        
        public static string GetString(string name, params object[] args) {
            return GetString((CultureInfo)null, name, args);
        }
        
        public static string GetString(CultureInfo culture, string name) {
            return GetString(culture, name, null);
        }
        
        public static string GetString(CultureInfo culture, string name, params object[] args) {
            return GetStringHelper(true, culture, name, args);
        }

        private static string GetStringHelper(bool allowCustomizedStrings, CultureInfo culture, string name, params object[] args)
        {
            string value = null;

            if (allowCustomizedStrings)
                value = ResourceCustomizerLocator.Customizer.GetCustomizedString(name);

            if (value == null)
            {
                SR sys = SR.GetLoader();
                if (sys == null)
                    return string.Empty;

                value = sys.GetString(name, culture);
                
                if (value == null)
                    value = string.Empty;
            }

            if (args != null && 0 < args.Length && 2 < value.Length)
                try
                {
                    value = string.Format(null, value, args);
                }
                catch { }

            return value;
        }

        private string GetString(string name, CultureInfo culture)
        {
            foreach (System.Resources.ResourceManager manager in this.resources)
            {
                string result = manager.GetString(name, culture);

                if (result != null)
                    return result;
            }

            return null;
        }

        /// <overloads>
        /// Returns the value of the uncustomized string resource localized for the 
        /// current UI culture, that has the specified name.
        /// </overloads>
        /// <summary>
        /// Returns the value of the uncustomized string resource localized for the 
        /// current UI culture, that has the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string GetUncustomizedString(string name)
        {
            return GetUncustomizedString((CultureInfo)null, name);
        }

        /// <summary>
        /// Returns the value of the uncustomized string resource, that has the specified name, localized for the 
        /// current UI culture, and formatted with the specified arguments
        /// </summary>
        [SuppressMessage( "Microsoft.Security", "CA2103:ReviewImperativeSecurity" )]
        public static string GetUncustomizedString(string name, params object[] args)
        {
            return GetUncustomizedString(
    (CultureInfo)null, name, args);
        }

        /// <summary>
        /// Returns the value of the uncustomized string resource localized for the 
        /// specified UI culture, that has the specified name.
        /// </summary>
        [SuppressMessage( "Microsoft.Security", "CA2103:ReviewImperativeSecurity" )]
        public static string GetUncustomizedString(CultureInfo culture, string name)
        {
            return GetUncustomizedString(
                culture, name, null);
        }
        
        /// <summary>
        /// Returns the value of the uncustomized string resource, that has the specified name, localized for the 
        /// specified UI culture, and formatted with the specified arguments
        /// </summary>
        [SuppressMessage( "Microsoft.Security", "CA2103:ReviewImperativeSecurity" )]
        public static string GetUncustomizedString(CultureInfo culture, string name, params object[] args)
        {
            return GetStringHelper(
                false, culture, name, args);
        }
        
        /// <overloads>
        /// Returns the value of the non-string resource localized for the current 
        /// UI culture, that has the specified name.
        /// </overloads>
        /// <summary>
        /// Returns the value of the non-string resource localized for the current 
        /// UI culture, that has the specified name.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public static object GetObject(string name) {
            return GetObject(null, name);
        }
        
        /// <summary>
        /// Returns the value of the non-string resource localized for the specified 
        /// UI culture, that has the specified name.
        /// </summary>
        public static object GetObject(CultureInfo culture, string name) {
            SR sys = SR.GetLoader();
            if (sys == null)
                return null;
            return sys.GetObject(name, culture);
        }

        private object GetObject(string name, CultureInfo culture)
        {
            foreach (System.Resources.ResourceManager manager in this.resources)
            {
                object result = manager.GetObject(name, culture);

                if (result != null)
                    return result;
            }

            return null;
        }
    }
