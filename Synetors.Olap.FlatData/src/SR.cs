using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Resources;

namespace Synetors.Olap.FlatData
{
    /// <summary>
    /// The string resources of FlatData (Strings.restext), looked up by key. Resources
    /// registered with AddResource are looked up first, so an application can replace strings.
    /// </summary>
    internal static class SR
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("Synetors.Olap.FlatData.Strings", typeof(SR).Assembly);
        private static readonly List<KeyValuePair<string, ResourceManager>> customResources = new List<KeyValuePair<string, ResourceManager>>();

        public static void AddResource(string name, Assembly assembly)
        {
            lock (customResources)
            {
                customResources.Insert(0, new KeyValuePair<string, ResourceManager>(name, new ResourceManager(name, assembly)));
            }
        }

        public static void RemoveResource(string name)
        {
            lock (customResources)
            {
                customResources.RemoveAll(r => r.Key == name);
            }
        }

        public static string GetString(string name)
        {
            lock (customResources)
            {
                foreach (var custom in customResources)
                {
                    string value = custom.Value.GetString(name, CultureInfo.CurrentUICulture);
                    if (value != null)
                    {
                        return value;
                    }
                }
            }
            return resourceManager.GetString(name, CultureInfo.CurrentUICulture) ?? name;
        }

        public static string GetString(string name, params object[] args)
        {
            return string.Format(CultureInfo.CurrentCulture, GetString(name), args);
        }
    }
}
