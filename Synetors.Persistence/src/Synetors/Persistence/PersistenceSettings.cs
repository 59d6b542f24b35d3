using System.Windows;
using Synetors.Persistence.Primitives;

namespace Synetors.Persistence
{
    /// <summary>
    /// Holds the filtering options, include and ignore lists, and event hooks that drive one save
    /// or load pass.
    /// </summary>
    public class PersistenceSettings : DependencyObject
    {
        private PropertyPersistenceInfoBaseCollection _propertySettings;
        private PropertyPersistenceInfoBaseCollection _ignorePropertySettings;
        private PersistenceEvents _events;

        /// <summary>
        /// Property which contains the setting value for whether to only process the specified properties or all the properties minus the ignored
        /// </summary>
        public PersistenceOption SavePersistenceOptions { get; set; }        
        
        /// <summary>
        /// Property which contains the setting value for whether to only process the specified properties or all the properties minus the ignored
        /// </summary>
        public PersistenceOption LoadPersistenceOptions { get; set; }

        /// <summary>
        /// The collection of properties that contains multiple properties which may contain different criteria for being included in the save and load (i.e. names may contain, types etc.)
        /// </summary>
        public PropertyPersistenceInfoBaseCollection PropertySettings
        {
            get
            {
                // Created on first read, so callers can add items without assigning a collection
                // and the getter never returns null.
                if (_propertySettings == null)
                    _propertySettings = new PropertyPersistenceInfoBaseCollection();

                return  _propertySettings;
            }
        }

        /// <summary>
        /// The collection of properties that contains multiple properties which may contain different criteria for being included in the save and load (i.e. names may contain, types etc.)
        /// </summary>
        public PropertyPersistenceInfoBaseCollection IgnorePropertySettings
        {
            get
            {
                // Lazily created like PropertySettings, so an empty ignore list is always
                // available rather than null.
                if (_ignorePropertySettings == null)
                    _ignorePropertySettings = new PropertyPersistenceInfoBaseCollection();

                return _ignorePropertySettings;
            }
        }
        
        /// <summary>
        /// Calls to events used to modify data during the save and load process
        /// </summary>
        public PersistenceEvents Events
        {
            get
            {
                // A null assigned through the setter is replaced with a fresh instance on the next
                // read.
                if (_events == null)
                    _events = new PersistenceEvents();

                return _events;
            }
            set { _events = value; }
        }

    }
}
