using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Synetors.Persistence
{
    public class PropertyPersistenceInfoBaseCollection : ObservableCollection<PropertyPersistenceInfoBase>
    {
        #region Methods
        /// <summary>
        /// Returns the first item whose criteria match, so order in the collection decides priority
        /// when several match; returns null when none do or the collection is empty.
        /// </summary>
        public PropertyPersistenceInfoBase GetPropertyPersistenceInfo(PropertyInfo pi, string propertyPath)
        {
            foreach (var item in this)
            {
                if (item.DoesPropertyMeetCriteria(pi, propertyPath))
                    return item;
            }

            return null;
        }
        #endregion //Methods
    }

    public abstract class PropertyPersistenceInfoBase
    {
        #region Properties
        /// <summary>
        /// An identifier that is used to consolidate reusable property values into one persisted item
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// Value which can be used to store the save location for the property
        /// </summary>
        public string SaveValue { get; set; }

        /// <summary>
        /// Value which defines the custom converter to be used when serializing / deserializing the property value.
        /// </summary>
        public TypeConverter TypeConverter { get; set; } 
        #endregion //Properties

        #region Public Methods
        public abstract bool DoesPropertyMeetCriteria(PropertyInfo pi, string propertyPath);


        /// <summary>
        /// Default returns null; subclasses override this to supply a custom string form for the
        /// value.
        /// </summary>
        public virtual string SaveValueToString(PropertyInfo pi, string propertyPath, object value)
        {
                return null;
        }

        /// <summary>
        /// Default returns null; subclasses override this to rebuild the value from its stored
        /// string.
        /// </summary>
        public virtual object LoadObjectFromString(PropertyInfo pi, string propertyPath, string value)
        {
            return null;
        } 
        #endregion //Public Methods
    }

    public class PropertyNamePersistenceInfo : PropertyPersistenceInfoBase
    {
        #region Constructor
        /// <summary>
        /// Contains is the default, so a bare PropertyName matches any path that includes it.
        /// </summary>
        public PropertyNamePersistenceInfo()
        {
            //set the default settings
            this.Options = Primitives.PropertyNamePersistenceOptions.Contains;
        } 
        #endregion //Constructor

        #region Properties

        /// <summary>
        /// string to be used when evaluating the property name
        /// </summary>
        public string PropertyName { get; set; }

        public Primitives.PropertyNamePersistenceOptions Options { get; set; } 
        #endregion //Properties

        #region Overrides

        public override bool DoesPropertyMeetCriteria(PropertyInfo pi, string propertyPath)
        {
            // pi is only needed for the name check; the path checks ignore it. Contains throws if
            // propertyPath or PropertyName is null.
            if (pi != null && this.Options == Primitives.PropertyNamePersistenceOptions.PropertyName)
                return pi.Name == this.PropertyName;
            else if (this.Options == Primitives.PropertyNamePersistenceOptions.PropertyPath)
                return this.PropertyName == propertyPath;
            else if (this.Options == Primitives.PropertyNamePersistenceOptions.Contains)
                return propertyPath.Contains(this.PropertyName);
            else
                return false;
        }

        #endregion //Overrides
    }

    public class PropertyTypePersistenceInfo : PropertyPersistenceInfoBase
    {
        #region Properties

        /// <summary>
        /// Type object that the implementing object will be used for
        /// </summary>
        public System.Type PropertyType { get; set; }

        #endregion //Properties

       #region Overrides

        /// <summary>
        /// Exact type equality only: a property typed as a subclass or interface of PropertyType
        /// does not match. A null pi never matches.
        /// </summary>
        public override bool DoesPropertyMeetCriteria(PropertyInfo pi, string propertyPath)
        {
            return pi != null && pi.PropertyType == this.PropertyType;
        } 
        #endregion //Overrides
    }    
}
