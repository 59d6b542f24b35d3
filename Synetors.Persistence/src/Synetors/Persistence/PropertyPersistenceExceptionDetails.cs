/*
 * Bundles an exception with the reflected property and property path where it arose. All three
 * values are set once by the constructor and are read-only afterwards.
 */
using System;
using System.Reflection;

namespace Synetors.Persistence
{
    public class PropertyPersistenceExceptionDetails
    {
        public PropertyPersistenceExceptionDetails(Exception ex, PropertyInfo pi, string path)
        {
            this.Exception = ex;
            this.PropertyInfo = pi;
            this.PropertyPath = path;
        }

        public PropertyInfo PropertyInfo { get; private set; }

        public string PropertyPath { get; private set; }

        public Exception Exception { get; private set; }
    }
}
