using System.Collections.ObjectModel;

namespace Synetors.Persistence.Primitives
{
    #region Other

    /// <summary>
    /// Tells the persistence framework which properties defined in the persisted object should be processed.
    /// </summary>
    public enum PersistenceOption
    {
        /// <summary>
        /// Default option which is to process all the properties on an object except the ones that are ignored
        /// </summary>
        AllButIgnored,
        /// <summary>
        /// Option to only process the properties specified in the serialization object
        /// </summary>
        OnlySpecified

    }

    /// <summary>
    /// Selects how PropertyNamePersistenceInfo compares its PropertyName with a property.
    /// </summary>
    public enum PropertyNamePersistenceOptions
    {
        /// <summary>
        /// property name will be searched for and evaluated using an exact match between the property name and the PropertyName within this instance
        /// </summary>
        PropertyName,
        /// <summary>
        /// property will be used as the blanket filter where only an exact match to the full property path will be allowed.
        /// </summary>
        PropertyPath,
        /// <summary>
        /// each property name will be searched to see if it contains the PropertyName within this instance.
        /// </summary>
        Contains
    } 
    #endregion //Other

    #region Persistence
    
    #region ElementData
       
    /// <summary>
    /// Saved state of one element: its property tree, the stored values keyed by lookup number, and
    /// a key into the group's type store.
    /// </summary>
    public class ElementData
    {
        public Collection<PropertyDataInfo> PropertyTree { get; set; }
        public Collection<PropertyDataPair> PropDataStore { get; set; }
        public int TypeLookupKey { get; set; }
    }

    #endregion //ElementData

    #region GroupData

    /// <summary>
    /// TypeStore maps integer keys to type names once per group, so elements refer to types by key
    /// instead of repeating names.
    /// </summary>
    public class GroupData
    {
        public Collection<TypeDataPair> TypeStore { get; set; }
        public Collection<ElementData> Elements { get; set; }
    }

    #endregion //GroupData

    #region PersistenceObject
	
    /// <summary>
    /// Serialized output: the XML text plus the list of type names it refers to.
    /// </summary>
    public class PersistenceObject
    {
        public string Xml { get; set; }
        public Collection<string> Types { get; set; }
    }

    #endregion //PersistenceObject
    
	#region PropertyData

    public class PropertyData
    {
        /// <summary>
        /// Both collections start empty so callers can add to them without null checks.
        /// </summary>
        public PropertyData()
        {
            this.LookUpKeys = new Collection<string>();
            this.Properties = new Collection<PropertyDataInfo>();
        }

        public string ConverterTypeName { get; set; }
        public int AssemblyTypeKey { get; set; }
        public object Value { get; set; }
        public string StringValue { get; set; }
        public string CustomStorage { get; set; }
        public Collection<string> LookUpKeys { get; set; }

        public Collection<PropertyDataInfo> Properties { get; set; }

        public string Identifier { get; set; }
    }

    /// <summary>
    /// Links a property name and path to a DataKey, which corresponds to a
    /// PropertyDataPair.LookupKey.
    /// </summary>
    public class PropertyDataInfo
    {
        public string PropertyName { get; set; }
        public string PropertyPath { get; set; }
        public int DataKey { get; set; }
    }

    public class PropertyDataPair
    {
        public int LookupKey { get; set; }
        public PropertyData Data { get; set; }
    } 

    #endregion //PropertyData

    #region TypeDataPair

    public class TypeDataPair
    {
        public int LookupKey { get; set; }
        public string TypeName { get; set; }
    } 

    #endregion //TypeDataPair
    #endregion //Persistence
}
