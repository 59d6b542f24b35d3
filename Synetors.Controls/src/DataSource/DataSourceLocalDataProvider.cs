/*
 * Exposes an in-memory item collection to data-source consumers. Setting ItemsSource keeps the
 * source itself when it implements IList, or a private copy of its items otherwise. The first item
 * found is inspected by reflection to build a schema of names, types and nested child schemas;
 * cached accessors from that build let GetItemValue and SetItemValue read and write members by
 * path. CollectionChanged events from an observable source and, when enabled, PropertyChanged
 * events from items are forwarded to UpdateNotifier, and the private copy is kept in step. Changes
 * to sort and group descriptions queue a refresh through ExecutionContext unless DeferAutoRefresh
 * is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Synetors.Controls.DataSource
{
    /// <summary>
    /// An implementation of IDataSourceDataProvider, which represents a list of some data from some source.
    /// </summary>
    [DontHide]
    public class DataSourceLocalDataProvider : 
        DependencyObject,
        IDataSourceLocalDataProvider,
        IDataSourceDataProvider,
        ISupportsDataChangeNotifications,
        IDataSourceSupportsCount,
        IDataSourceSupportsIndexedAccess,
        IDataSourceClonableDataProvider,
        INotifyPropertyChanged
    {
        #region Constructor

        /// <summary>
        /// Creates empty description and filter collections so their getters never return null, and
        /// subscribes to the sort and group collections so that editing either one queues an auto
        /// refresh.
        /// </summary>
        public DataSourceLocalDataProvider()
        {
            _sortDescriptions = new SortDescriptionCollection();
            _groupDescriptions = new SortDescriptionCollection();
            _summaryDescriptions = new SummaryDescriptionCollection();
            // Both handlers only call QueueAutoRefresh, so adding several descriptions in a row
            // still produces a single queued refresh while the first one is pending.
            _sortDescriptions.CollectionChanged += SortDescriptions_CollectionChanged;
            _groupDescriptions.CollectionChanged += GroupDescriptions_CollectionChanged;

            _filterExpressions = new FilterExpressionCollection();
        }

        #endregion //Constructor    

        #region Private members

        /// <summary>
        /// Accessor cache keyed by property path. ResolveSchema clears it and BuildSchemaFromItem
        /// refills it with full paths such as "Address.City" or "[Price]". GetItemValue and
        /// SetItemValue add further entries on demand for paths that were not seen when the schema
        /// was built.
        /// </summary>
        private Dictionary<string, FastReflectionHelper> _reflectionHelpers = new Dictionary<string, FastReflectionHelper>();        
        /// <summary>
        /// Nesting limit for BuildSchemaFromItem: calls at depths 0 through 4 build a schema, so
        /// with the top item at depth 0 at most five levels are described and deeper child schemas
        /// are null.
        /// </summary>
        private int MaxDepth = 5;

        #endregion Private members

        #region Public properties     

        #region ReactToINPCNotifications

        internal const string ReactToINPCNotificationsPropertyName = "ReactToINPCNotifications";
        /// <summary>
        /// Gets/sets whether this instance should check for items that implement INotifyPropertyChange 
        /// interface and react when their property values change.
        /// </summary>
        public bool ReactToINPCNotifications
        {
            get
            {
                return _reactToINPCNotifications;
            }
            set
            {
                var oldValue = _reactToINPCNotifications;
                _reactToINPCNotifications = value;
                // PropertyChanged and the subscribe or unsubscribe pass in PropertyUpdatedOverride
                // run only on a real change. Setting the same value twice therefore never attaches
                // OnItemPropertyChanged to an item twice.
                if (oldValue != _reactToINPCNotifications)
                {
                    OnPropertyChanged(ReactToINPCNotificationsPropertyName, oldValue, _reactToINPCNotifications);
                }
            }
        }
        private bool _reactToINPCNotifications;        

        #endregion ReactToINPCNotifications

        #region SortDescriptions       

        /// <summary>
        /// Editing the group descriptions can change which item property changes
        /// OnItemPropertyChanged reports, so a refresh is queued; QueueAutoRefresh ignores the
        /// request while refreshes are deferred.
        /// </summary>
        [Unowned]
        void GroupDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        [Unowned]
        void SortDescriptions_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            QueueAutoRefresh();
        }

        #endregion SortDescriptions

        #region ItemsSource        

        #region ItemsSource Dependency Property

        /// <summary>
        /// Gets/sets the collection of items provided by this instance.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get
            {
                return (IEnumerable)this.GetValue(DataSourceLocalDataProvider.ItemsSourceProperty);
            }
            set
            {
                this.SetValue(DataSourceLocalDataProvider.ItemsSourceProperty, value);
            }
        }

        internal const string ItemsSourcePropertyName = "ItemsSource";

        /// <summary>
        /// Identifies the <see cref="DataSourceLocalDataProvider.ItemsSource"/> dependency property.
        /// </summary>        
        /// <returns>The identifier for the <see cref="DataSourceLocalDataProvider.ItemsSource"/> dependency property.</returns>
        /// <seealso cref="DataSourceLocalDataProvider.ItemsSource"/>
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(ItemsSourcePropertyName, typeof(IEnumerable), typeof(DataSourceLocalDataProvider), new PropertyMetadata(null, (sender, e) =>
            {
                // The dependency property system raises this callback only when the stored value
                // changes. It routes the change through OnPropertyChanged, so
                // PropertyUpdatedOverride rebinds the list, the subscriptions and the schema.
                var typedSender = (DataSourceLocalDataProvider)sender;
                typedSender.OnPropertyChanged(ItemsSourcePropertyName, e.OldValue, e.NewValue);                
            }));

        #endregion ItemsSource Dependency Property        

        #endregion ItemsSource

        #endregion Public properties

        #region Public events

        /// <summary>
        /// Fired when the schema of the data provider changes.
        /// </summary>
        public event DataSourceDataProviderSchemaChangedHandler SchemaChanged;

        #endregion Public events

        #region Public methods

        #region GetItemAtIndex

        /// <summary>
        /// Gets the item at the specified index. 
        /// </summary>
        /// <param name="index">The zero-based index of the item to be retrieved.</param>
        /// <returns>The item retrieved or null.</returns>
        public object GetItemAtIndex(int index)
        {
            // With no ItemsSource there is no list, so null is returned for any index; otherwise
            // the index goes straight to the IList indexer, which holds either the source itself
            // or the private copy.
            if (_list == null)
            {
                return null;
            }
            
            return _list[index];
        } 

        #endregion GetItemAtIndex

        #region GetItemValue

        /// <summary>
        /// Gets the value of the named property in the specified item.
        /// </summary>
        /// <param name="item">The item to be evaluated.</param>
        /// <param name="valueName">The property path to be resolved.</param>
        /// <returns>The value of the named property for the specified item.</returns>
        public virtual object GetItemValue(object item, string valueName)
        {            
            // Building the schema first fills _reflectionHelpers with accessors for every
            // discovered path, so the lookup below usually hits. It also raises SchemaChanged if
            // no schema existed yet.
            EnsureSchema();

            FastReflectionHelper reflectionHelper;
            _reflectionHelpers.TryGetValue(valueName, out reflectionHelper);
            if (reflectionHelper==null)
            {
                // Dictionary keys and DataRowView columns are registered in bracketed form. A
                // request for "Price" can therefore reuse the "[Price]" accessor, which is then
                // also cached under "Price" so the next call finds it directly.
                if (!_reflectionHelpers.TryGetValue("[" + valueName + "]", out reflectionHelper))
                {
                    reflectionHelper = new FastReflectionHelper();
                    reflectionHelper.PropertyName = valueName;
                    _reflectionHelpers.Add(valueName, reflectionHelper);
                }
                else
                {
                    _reflectionHelpers.Add(valueName, reflectionHelper);
                }
            }
            var value = reflectionHelper.GetPropertyValue(item);            
            // DataRowView columns report missing values as DBNull.Value; mapping that to null
            // gives consumers a single empty value to test for.
            if (value==DBNull.Value)
            {
                return null;
            }
            return value;
        }

        #endregion GetItemValue

        #region SetItemValue

        /// <summary>
        /// Sets the value of a named property for a given item.
        /// </summary>
        /// <param name="item">The item to be updated.</param>
        /// <param name="valueName">The property path to update.</param>
        /// <param name="value">The value to be set.</param>
        public void SetItemValue(object item, string valueName, object value)
        {            
            // Unlike GetItemValue, this neither builds the schema nor tries the bracketed key
            // form. An unknown path gets a new accessor created from the plain name and cached for
            // later calls.
            FastReflectionHelper reflectionHelper;
            _reflectionHelpers.TryGetValue(valueName, out reflectionHelper);
            if (reflectionHelper == null)
            {
                reflectionHelper = new FastReflectionHelper();
                reflectionHelper.PropertyName = valueName;
                _reflectionHelpers.Add(valueName, reflectionHelper);
            }
            reflectionHelper.SetPropertyValue(item, value);
        }
        #endregion SetItemValue

        #region RemoveItem

        /// <summary>
        /// Removes an item from the underlying list.
        /// </summary>
        public void RemoveItem(object item)
        {
            // Only a list that is the caller's own collection is edited here. A private copy would
            // drift from ItemsSource, so calls made while a copy is in use are ignored.
            if (_list != null && _isListDirectReference)
            {
                int indexRemoved = _list.IndexOf(item);
                _list.RemoveAt(indexRemoved);

                // An observable source raises its own CollectionChanged for the removal, and
                // ObservableCollection_CollectionChanged forwards it. Notifying here as well would
                // report the same removal twice, so this runs only for plain lists.
                if (_observableCollection == null)
                {
                    NotifyRemoveItem(indexRemoved, item);
                }
            }
        } 

        #endregion //RemoveItem

        #region AddItem

        /// <summary>
        /// Adds an item to the end of the underlying list.
        /// </summary>
        public void AddItem(object item)
        {
            // Inserting at the current Count appends the item; for example, with three items the
            // new one lands at index 2+1 = 3.
            if (_list != null && _isListDirectReference)
            {
                int indexInserted = _list.Count;
                _list.Insert(indexInserted, item);

                // As in RemoveItem, an observable source already reports the insertion through its
                // CollectionChanged event, so a direct notification is sent only for plain lists.
                if (_observableCollection == null)
                {
                    NotifyInsertItem(indexInserted, item);
                }
            }
        } 

        #endregion //AddItem

        #endregion Public methods

        #region Private methods

        private void EnsureSchema()
        {
            // The event is raised only when this call computes the schema. If ActualSchema was
            // read first, _schema is already set and no SchemaChanged is raised here.
            if (_schema==null)
            {
                _schema = ActualSchema;                
                if (SchemaChanged!=null)
                {
                    SchemaChanged(this, new DataSourceDataProviderSchemaChangedEventArgs(_schema, ActualCount));
                }
            }
        }

        #endregion Private methods

        #region Internal properties

        #region ActualCount

        /// <summary>
        /// Gets the number of items that are considered to be in this data source.
        /// </summary>
        public int ActualCount
        {
            get
            {
                // For a non-IList source this counts the private copy made when ItemsSource was
                // set, so the result matches what GetItemAtIndex can reach.
                if (_list == null)
                {
                    return 0;
                }
                return _list.Count;
            }
        }

        #endregion //ActualCount

        #region ActualSchema

        /// <summary>
        /// Gets the schema bound to this instance.
        /// </summary>
        public IDataSourceSchema ActualSchema
        {
            get
            {
                // The schema is computed lazily and cached until ItemsSource changes or
                // NotifyInsertItem resets it. With no list, the result is an empty schema rather
                // than null, so callers can always read PropertyNames.
                if (_schema == null)
                {
                    if (_list == null)
                    {
                        _schema = new DefaultDataSourceSchema(new string[0], new DataSourceSchemaPropertyType[0], null, null, new IDataSourceSchema[0]);
                    }
                    else
                    {
                        _schema = ResolveSchema();
                    }                    
                }
                return _schema;
            }
        } 

        #endregion ActualSchema

        #endregion Internal properties

        #region Private methods

        private bool IgnoreKey(string key)
        {
            // Dictionary keys that are null or begin with an underscore are left out of the
            // schema. The "__" test is covered by the single underscore test that follows.
            if (key == null)
            {
                return true;
            }
            if (key.StartsWith("__"))
            {
                return true;
            }
            if (key.StartsWith("_"))
            {
                return true;
            }
            return false;
        }

        private IDataSourceSchema BuildSchemaFromItem(object schemaItem, string prefix, int depth)
        {
            // Depth grows by one for each nested object, so stopping at MaxDepth keeps chains of
            // nested or self-referencing objects from recursing without end.
            if (depth >= MaxDepth)
            {
                return null;
            }
            if (schemaItem == null)
            {
                return null;
            }
            var schemaItemType = schemaItem.GetType();            

            // propertyNames, propertyTypes and propertyIntents receive one entry per included
            // member, in the same order. addedPropertyNames lets later passes skip names already
            // taken by dictionary keys or columns.
            var propertyNames = new List<string>();
            var addedPropertyNames = new HashSet<string>();
            var propertyTypes = new List<DataSourceSchemaPropertyType>();
            var propertyIntents = new List<List<string>>();
            var childSchemas = new List<IDataSourceSchema>();

            if (schemaItem is IDictionary)
            {
                var dictSchemaItem = (IDictionary)schemaItem;
                foreach (var dictKey in dictSchemaItem.Keys)
                {
                    // A key that is skipped here never reaches the schema or the accessor cache,
                    // so GetItemValue can only reach it through an accessor it creates itself.
                    if (dictKey != null && IgnoreKey(dictKey.ToString()))
                    {
                        continue;
                    }
                    if (dictKey != null)
                    {
                        // Keys become indexer paths and are joined onto the parent path; under
                        // prefix "Order" the key "Price" becomes "Order.[Price]", which is also
                        // the text checked against SchemaIncludedProperties.
                        var thePath = "[" + dictKey.ToString() + "]";
                        var resolvedPath = (prefix == null) ? thePath : prefix + "." + thePath;

                        if (IsSchemaIncludedProperty(resolvedPath))
                        {
                            propertyNames.Add(thePath);
                            addedPropertyNames.Add(thePath);
                            var dictItem = dictSchemaItem[dictKey];
                            var reflectionHelper = new FastReflectionHelper(false, resolvedPath);
                            _reflectionHelpers.Add(resolvedPath, reflectionHelper);
                            // The type comes from the current value, so it reflects this sample
                            // item only. A null value gives ObjectValue with no child schema,
                            // which is why FindMapSchemaItem prefers dictionaries whose values are
                            // all non-null.
                            if (dictItem != null)
                            {
                                var schemaForDictType = ResolveSchemaType(dictItem.GetType());
                                propertyTypes.Add(schemaForDictType);
                                if (schemaForDictType == DataSourceSchemaPropertyType.ObjectValue)
                                {
                                    childSchemas.Add(BuildSchemaFromItem(dictItem, resolvedPath, depth + 1));
                                }
                                else
                                {
                                    childSchemas.Add(null);
                                }
                            }
                            else
                            {
                                propertyTypes.Add(DataSourceSchemaPropertyType.ObjectValue);
                                childSchemas.Add(null);
                            }

                            propertyIntents.Add(new List<string>());
                        }
                    }                   
                }
            }

            // Dictionaries also get their public properties scanned, but FilterOutProperties first
            // strips members such as Keys, Values and Count so they do not show up next to the
            // keys.
            var theItemType = schemaItemType;
            var properties = GetPublicInstanceProperties(theItemType, schemaItem);
            FilterOutProperties(properties, schemaItem);

            if (schemaItem is DependencyObject)
            {
                FilterOutDependencyObjectProperties(properties);
            }
            if (schemaItem is System.Windows.Threading.DispatcherObject)
            {
                FilterOutDispatcherObjectProperties(properties);
            }
            
            bool fieldFound = false;
                        
            // DataRowView is matched by type name and read entirely through reflection, so no
            // System.Data reference is needed. Columns are listed from the row's table, typed from
            // each column's DataType, and named in bracketed form such as "[Amount]".
            if (theItemType.FullName == "System.Data.DataRowView")
            {
                var dataView = theItemType.GetProperty("DataView").GetValue(schemaItem, null);
                if (dataView != null)
                {
                    var table = dataView.GetType().GetProperty("Table").GetValue(dataView, null);
                    if (table != null)
                    {
                        var columns = (System.Collections.ICollection)table.GetType().GetProperty("Columns").GetValue(table, null);
                        if (columns != null)
                        {
                            foreach (var column in columns)
                            {
                                var columnName = (string)column.GetType().GetProperty("ColumnName").GetValue(column, null);
                                if (IsSchemaIncludedProperty(columnName))
                                {
                                    var columnType = (Type)column.GetType().GetProperty("DataType").GetValue(column, null);
                                    var thePath = "[" + columnName + "]";
                                    propertyNames.Add(thePath);
                                    addedPropertyNames.Add(thePath);
                                    var reflectionHelper = new FastReflectionHelper(false, thePath);
                                    _reflectionHelpers.Add(thePath, reflectionHelper);
                                    propertyTypes.Add(ResolveSchemaType(columnType));
                                    propertyIntents.Add(new List<string>());
                                }
                            }
                        }
                    }
                }
                // Once a DataRowView has been handled, its CLR properties and fields are skipped,
                // so the schema holds only its columns.
                fieldFound = true;
            }

            if (fieldFound == false)
            {
                var fields = GetPublicInstanceFields(theItemType);
                foreach (PropertyInfo property in properties)
                {
                    // Comparing against names already added stops a property from duplicating an
                    // entry added earlier in this build.
                    if (addedPropertyNames.Contains(property.Name))
                    {
                        continue;
                    }

                    // Indexers have getter parameters and cannot be read without an argument, so
                    // they are left out; this also drops list and dictionary indexers that
                    // survived the filters.
                    var parameters = property.GetGetMethod().GetParameters();
                    if (parameters.Count() > 0)
                    {
                        continue;
                    }

                    var resolvedPath = (prefix == null) ? property.Name : prefix + "." + property.Name;

                    if (IsSchemaIncludedProperty(resolvedPath))
                    {
                        propertyNames.Add(property.Name);
                        addedPropertyNames.Add(property.Name);
                        var reflectionHelper = new FastReflectionHelper(false, resolvedPath);
                        _reflectionHelpers.Add(resolvedPath, reflectionHelper);
                        propertyTypes.Add(ResolveSchemaType(property.PropertyType));
                        propertyIntents.Add(ResolveDataIntents(property));
                        // Members typed as ObjectValue are sampled from this item and described
                        // recursively under their own path. A null member value makes the
                        // recursive call return null, so that child schema is null.
                        if (propertyTypes[propertyTypes.Count - 1] == DataSourceSchemaPropertyType.ObjectValue)
                        {
                            var nestedItem = property.GetValue(schemaItem, null);
                            childSchemas.Add(BuildSchemaFromItem(nestedItem, resolvedPath, depth + 1));
                        }
                        else
                        {
                            childSchemas.Add(null);
                        }
                    }
                }
                // Public fields are treated like properties, so plain data classes with fields are
                // described as well; a field whose name matches an already added property is
                // skipped.
                foreach (FieldInfo field in fields)
                {
                    if (addedPropertyNames.Contains(field.Name))
                    {
                        continue;
                    }

                    var resolvedPath = (prefix == null) ? field.Name : prefix + "." + field.Name;

                    if (IsSchemaIncludedProperty(resolvedPath))
                    {
                        propertyNames.Add(field.Name);
                        addedPropertyNames.Add(field.Name);
                        var reflectionHelper = new FastReflectionHelper(false, resolvedPath);
                        _reflectionHelpers.Add(resolvedPath, reflectionHelper);
                        propertyTypes.Add(ResolveSchemaType(field.FieldType));
                        propertyIntents.Add(ResolveDataIntents(field));
                        if (propertyTypes[propertyTypes.Count - 1] == DataSourceSchemaPropertyType.ObjectValue)
                        {
                            var nestedItem = field.GetValue(schemaItem);
                            childSchemas.Add(BuildSchemaFromItem(nestedItem, resolvedPath, depth + 1));
                        }
                        else
                        {
                            childSchemas.Add(null);
                        }
                    }
                }
            }

            // The intents are turned into a jagged array, one string array per schema entry, which
            // may be empty when the member has no intent attributes.
            var intentsArray = new string[propertyIntents.Count][];
            for (var i = 0; i < propertyIntents.Count; ++i)
            {
                intentsArray[i] = propertyIntents[i].ToArray();
            }

            return new DefaultDataSourceSchema(propertyNames.ToArray(), propertyTypes.ToArray(), null, intentsArray, childSchemas.ToArray());            
        }

        /// <summary>
        /// The three checks are independent, so a type such as a generic dictionary that is both a
        /// dictionary and a collection loses the members of each group that applies.
        /// </summary>
        private void FilterOutProperties(List<PropertyInfo> properties, object schemaItem)
        {
            if (schemaItem is IDictionary)
            {
                FilterOutDictionaryProperties(properties);
            }
            if (schemaItem is ICollection)
            {
                FilterOutCollectionProperties(properties);
            }            
            if (schemaItem is IList)
            {
                FilterOutListProperties(properties);
            }
        }

        /// <summary>
        /// Returns non-static public fields; the extra IsPublic test repeats what GetFields already
        /// limits itself to.
        /// </summary>
        private List<FieldInfo> GetPublicInstanceFields(Type itemType)
        {
            return
                itemType.GetFields().Where(f => f.IsPublic && !f.IsStatic).ToList();            
        }
        
        /// <summary>
        /// Only properties with a public, non-static getter are returned, so write-only properties
        /// never reach the schema. The item argument is not used.
        /// </summary>
        private List<PropertyInfo> GetPublicInstanceProperties(Type itemType, object item)
        {
            return
                itemType.GetProperties().Where(p => p.GetGetMethod() != null && p.GetGetMethod().IsPublic && !p.GetGetMethod().IsStatic).ToList();
        }

        /// <summary>
        /// A null SchemaIncludedProperties includes every path. Otherwise the match is exact and
        /// case-sensitive on the full path: with {"Name", "Address"} the path "Address.City" is
        /// still excluded.
        /// </summary>
        private bool IsSchemaIncludedProperty(string propertyName)
        {
            if (SchemaIncludedProperties != null)
            {
                for (int i = 0; i < SchemaIncludedProperties.Length; i++)
                {
                    if (SchemaIncludedProperties[i] == propertyName)
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both the non-generic and the string-keyed generic dictionary interfaces count, so either
        /// kind of item sends FindSchemaItem to FindMapSchemaItem.
        /// </summary>
        private bool IsDictionaryItem(object item)
        {
            if (item is IDictionary)
            {
                return true;
            }
            if (item is IDictionary<string, object>)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// With no usable sample item the schema is empty, and the cached accessors are kept
        /// because no build follows.
        /// </summary>
        private IDataSourceSchema ResolveSchema()
        {
            var _schemaItem = FindSchemaItem();

            if (_schemaItem == null)
            {
                return new DefaultDataSourceSchema(new string[0], new DataSourceSchemaPropertyType[0], null, null, new IDataSourceSchema[0]);
            }

            // The cache is cleared before the rebuild so accessors for paths of a previous
            // ItemsSource are not reused. BuildSchemaFromItem uses Add, which would fail on a path
            // that was already present.
            _reflectionHelpers.Clear();

            return BuildSchemaFromItem(_schemaItem, null, 0);
        }

        /// <summary>
        /// Collects the Intent of every attribute implementing IDataIntentAttribute, inherited
        /// attributes included, in the order reflection returns them.
        /// </summary>
        private List<string> ResolveDataIntents(PropertyInfo p)
        {
            List<string> intents = new List<string>();          
            var attributes = p.GetCustomAttributes(true);
            foreach (var a in attributes)
            {
                if (a is IDataIntentAttribute)
                {
                    intents.Add(((IDataIntentAttribute)a).Intent);
                }
            }
            return intents;
        }

        /// <summary>
        /// Field counterpart of the property overload, reading intents from field attributes the
        /// same way.
        /// </summary>
        private List<string> ResolveDataIntents(FieldInfo f)
        {
            List<string> intents = new List<string>();
            var attributes = f.GetCustomAttributes(true);
            foreach (var a in attributes)
            {
                if (a is IDataIntentAttribute)
                {
                    intents.Add(((IDataIntentAttribute)a).Intent);
                }
            }
            return intents;
        }

        /// <summary>
        /// Removes dictionary plumbing members so only the keys and real data properties describe a
        /// dictionary item. Each check also tests the getter's parameter count, so a property of
        /// the same name with a different shape is kept.
        /// </summary>
        private void FilterOutDictionaryProperties(List<PropertyInfo> properties)
        {
            // Walking backwards means RemoveAt only shifts entries that were already visited. Each
            // entry matches at most one of the distinct names, so it is removed at most once.
            for (int i = properties.Count - 1; i >= 0; i--)
            {
                var property = properties[i];
                if (property.Name == "Item" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 1)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Keys" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Values" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Count" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Comparer" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes Count, IsSynchronized, SyncRoot and Capacity, which describe the container
        /// rather than the data held in the item.
        /// </summary>
        private void FilterOutCollectionProperties(List<PropertyInfo> properties)
        {
            for (int i = properties.Count - 1; i >= 0; i--)
            {
                var property = properties[i];
                if (property.Name == "Count" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "IsSynchronized" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "SyncRoot" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Capacity" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Removes the one-argument Item indexer and the IsReadOnly, IsFixedSize and Capacity flags
        /// that list types expose.
        /// </summary>
        private void FilterOutListProperties(List<PropertyInfo> properties)
        {
            for (int i = properties.Count - 1; i >= 0; i--)
            {
                var property = properties[i];
                if (property.Name == "Item" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 1)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "IsReadOnly" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "IsFixedSize" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
                if (property.Name == "Capacity" && property.GetGetMethod() != null && property.GetGetMethod().GetParameters().Length == 0)
                {
                    properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Properties declared by DependencyObject itself describe the object's infrastructure, not
        /// its data. Properties declared by derived classes are kept.
        /// </summary>
        private void FilterOutDependencyObjectProperties(List<PropertyInfo> properties)
        {
            for (int i = properties.Count - 1; i >= 0; i--)
            {
                if (properties[i].DeclaringType == typeof(DependencyObject))
                {
                    properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Drops Dispatcher and any other property declared directly on DispatcherObject, for the
        /// same reason.
        /// </summary>
        private void FilterOutDispatcherObjectProperties(List<PropertyInfo> properties)
        {
            for (int i = properties.Count - 1; i >= 0; i--)
            {
                if (properties[i].DeclaringType == typeof(System.Windows.Threading.DispatcherObject))
                {
                    properties.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Matching is by exact type, so each listed primitive, string or date type gets its own
        /// value kind. Any other type becomes ObjectValue, which BuildSchemaFromItem treats as a
        /// nested object and describes recursively.
        /// </summary>
        private DataSourceSchemaPropertyType ResolveSchemaType(Type type)
        {
            if (type == typeof(bool))
            {
                return DataSourceSchemaPropertyType.BooleanValue;
            }
            if (type == typeof(double))
            {
                return DataSourceSchemaPropertyType.DoubleValue;
            }
            if (type == typeof(decimal))
            {
                return DataSourceSchemaPropertyType.DecimalValue;
            }
            if (type == typeof(string))
            {
                return DataSourceSchemaPropertyType.StringValue;
            }
            if (type == typeof(float))
            {
                return DataSourceSchemaPropertyType.SingleValue;
            }
            if (type == typeof(DateTime))
            {
                return DataSourceSchemaPropertyType.DateTimeValue;
            }
            if (type == typeof(DateTimeOffset))
            {
                return DataSourceSchemaPropertyType.DateTimeOffsetValue;
            }
            if (type == typeof(int))
            {
                return DataSourceSchemaPropertyType.IntValue;
            }
            if (type == typeof(short))
            {
                return DataSourceSchemaPropertyType.ShortValue;
            }
            if (type == typeof(long))
            {
                return DataSourceSchemaPropertyType.LongValue;
            }
            if (type == typeof(Enum))
            {
                return DataSourceSchemaPropertyType.IntValue;
            }
            return DataSourceSchemaPropertyType.ObjectValue;
        }       

        /// <summary>
        /// Null entries are skipped and the first non-null item is the sample. Dictionaries get
        /// special handling because one dictionary may lack keys or values that another one has.
        /// </summary>
        private object FindSchemaItem()
        {            
            if (_list == null)
            {
                return null;
            }

            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i] != null)
                {
                    if (IsDictionaryItem(_list[i]))
                    {
                        return FindMapSchemaItem();
                    }
                    return _list[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first non-generic IDictionary in the list whose values are all non-null. For
        /// example, in [null, {a:1, b:null}, {a:2, b:"x"}] the entry at index 1 is passed over and
        /// index 2 is returned, so both keys get concrete types.
        /// </summary>
        private object FindMapSchemaItem()
        {
            if (_list == null || _list.Count < 1)
            {
                return null;
            }

            for (int i = 0; i < _list.Count; i++)
            {
                if (_list[i] != null && _list[i] is IDictionary)
                {
                    bool allNonNull = true;
                    IDictionary dict = (IDictionary)_list[i];
                    foreach (var key in dict.Keys)
                    {
                        // The scan does not stop at the first null value; it only matters that at
                        // least one null was seen.
                        if (dict[key] == null)
                        {
                            allNonNull = false;
                        }
                    }
                    if (allNonNull)
                    {
                        return _list[i];
                    }
                }
            }

            return null;
        }

        #endregion

        #region Protected methods

        #region OnPropertyChanged

        /// <summary>
        /// Called when the value of a property is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed.</param>
        /// <param name="newValue">The new value of the property.</param>
        /// <param name="oldValue">The old value of the property.</param>
        protected void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // If a derived class needs know when a property has changed, we call an overidable 
            // method in this class that will be called when every property is changed.  We want
            // to provide the same information as has already been sent in the PropertyChanged event. 
            PropertyUpdatedOverride(propertyName, oldValue, newValue);
        }
        #endregion OnPropertyChanged

        /// <summary>
        /// Gets the list of items.
        /// </summary>
        protected IList List
        {
            get { return _list; }
        }
        #region PropertyUpdatedOverride

        /// <summary>
        /// This method is called after a specific property value is changed.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        /// <param name="newValue">The new value of the property.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <remarks>
        /// <para>Derived classes would need to override this method in order to respond to an individual property being changed.</para>
        /// </remarks>
        protected virtual void PropertyUpdatedOverride(string propertyName, object oldValue, object newValue)
        {
            // Toggling the flag attaches or detaches OnItemPropertyChanged on every item of the
            // current source. With no source there is nothing to attach, and later ItemsSource
            // assignments read the flag when they run.
            if (propertyName == ReactToINPCNotificationsPropertyName)
            {
                if (ItemsSource == null)
                {
                    return;
                }
                if (ReactToINPCNotifications)
                {
                    foreach (var item in ItemsSource)
                    {
                        if (item is INotifyPropertyChanged)
                        {
                            ((INotifyPropertyChanged)item).PropertyChanged += OnItemPropertyChanged;
                        }
                    }
                }
                else
                {
                    foreach (var item in ItemsSource)
                    {
                        if (item is INotifyPropertyChanged)
                        {
                            ((INotifyPropertyChanged)item).PropertyChanged -= OnItemPropertyChanged;
                        }
                    }
                }
                return;
            }
            if (propertyName == ItemsSourcePropertyName)
            {
                // Items of the previous source are detached first, so items that are no longer
                // shown cannot keep raising updates through this provider.
                if (ReactToINPCNotifications && oldValue != null && oldValue is IEnumerable)
                {
                    foreach (var item in (IEnumerable)oldValue)
                    {
                        if (item is INotifyPropertyChanged)
                        {
                            ((INotifyPropertyChanged)item).PropertyChanged -= OnItemPropertyChanged;
                        }
                    }
                }

                // Clearing the cached schema makes the EnsureSchema call at the end of this branch
                // rebuild it from the new items and raise SchemaChanged.
                _schema = null;
                if (ItemsSource!=null)
                {
                    // An IList source is used directly, so edits made through AddItem and
                    // RemoveItem land in the caller's collection.
                    _list = ItemsSource as IList;
                    _isListDirectReference = true;
                    if (_observableCollection!=null)
                    {
                        _observableCollection.CollectionChanged -= ObservableCollection_CollectionChanged;
                        _observableCollection = null;
                    }

                    // Any other IEnumerable is copied once into a List<object>.
                    // MustSyncListWithChanges then becomes true, and the Notify methods replay
                    // later changes onto this copy.
                    if (_list == null)
                    {
                        _isListDirectReference = false;
                        _list = ItemsSource.OfType<object>().ToList();
                    }
                    // Any observable source is watched, copied or not;
                    // ObservableCollection_CollectionChanged turns its events into Notify calls.
                    if (ItemsSource is INotifyCollectionChanged)
                    {
                        _observableCollection = ItemsSource as INotifyCollectionChanged;
                        _observableCollection.CollectionChanged += ObservableCollection_CollectionChanged;
                    }

                    if (ReactToINPCNotifications && ItemsSource!=null)
                    {
                        foreach (var item in ItemsSource)
                        {
                            if (item is INotifyPropertyChanged)
                            {
                                ((INotifyPropertyChanged)item).PropertyChanged += OnItemPropertyChanged;
                            }
                        }
                    }
                }
                else
                {
                    if (_observableCollection != null)
                    {
                        _observableCollection.CollectionChanged -= ObservableCollection_CollectionChanged;
                        _observableCollection = null;
                    }
                    _list = null;
                }
                // Runs even when the source was cleared. In that case ActualSchema yields an empty
                // schema and SchemaChanged reports a count of 0.
                EnsureSchema();
                return;
            }
            // Turning deferral off queues the refresh that was held back; turning it on needs no
            // action here because QueueAutoRefresh and DoRefreshInternal both check the flag.
            if (propertyName == DeferAutoRefreshPropertyName)
            {
                if (!(bool)newValue)
                {
                    QueueAutoRefresh();
                }
            }
        }

        /// <summary>
        /// An item's property change matters only when a summary, group, sort or filter refers to
        /// that property. The item is then reported as replaced by itself at its current index, and
        /// the method returns after the first match.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!ReactToINPCNotifications)
            {
                return;
            }

            // Summaries are checked first; any matching property name triggers a single
            // NotifySetItem, regardless of which collection matched.
            foreach (SummaryDescription summaryDescription in SummaryDescriptions)
            {
                if (summaryDescription.PropertyName == e.PropertyName)
                {
                    NotifySetItem(IndexOfItem(sender), sender, sender);
                    return;
                }
            }

            foreach (System.ComponentModel.SortDescription sortDescription in GroupDescriptions)
            {
                if (sortDescription.PropertyName == e.PropertyName)
                {
                    NotifySetItem(IndexOfItem(sender), sender, sender);
                    return;
                }
            }

            foreach (System.ComponentModel.SortDescription sortDescription in SortDescriptions)
            {
                if (sortDescription.PropertyName == e.PropertyName)
                {
                    NotifySetItem(IndexOfItem(sender), sender, sender);
                    return;
                }
            }

            // Filters are expression trees, so a visitor looks for any reference to the changed
            // property name within each expression.
            foreach (IFilterExpression filterExpression in FilterExpressions)
            {
                var containsPropertyFilterExpressionVisitor = new ContainsPropertyDataSourceFilterExpressionVisitor(e.PropertyName);
                containsPropertyFilterExpressionVisitor.Visit(filterExpression);
                if (containsPropertyFilterExpressionVisitor.Contains)
                {
                    NotifySetItem(IndexOfItem(sender), sender, sender);
                    return;
                }
            }
        }

        [Unowned]
        void ObservableCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Events that carry more than one item throw before any notification goes out, because
            // only the first item of each event is forwarded below.
            CheckForSingularChange(e);

            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        // NewStartingIndex is a position in the source collection, which matches
                        // NotifyUsingSourceIndexes returning true.
                        NotifyInsertItem(e.NewStartingIndex, e.NewItems[0]);
                    }
                    break;
                // A move is replayed as a removal at the old index followed by an insertion at the
                // new one. For example, moving an item from 0 to 2 in a five-item list becomes
                // RemoveItem(0) then InsertItem(2), which leaves a private copy in the same order
                // as the source.
                case NotifyCollectionChangedAction.Move:
                    if (e.OldItems != null)
                    {
                        NotifyRemoveItem(e.OldStartingIndex, e.OldItems[0]);
                    }
                    if (e.NewItems != null)
                    {
                        NotifyInsertItem(e.NewStartingIndex, e.NewItems[0]);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        NotifyRemoveItem(e.OldStartingIndex, e.OldItems[0]);
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    if (e.NewItems != null)
                    {
                        NotifySetItem(e.NewStartingIndex, e.OldItems[0], e.NewItems[0]);
                    }
                    break;
                // On Reset, a copied list is refilled from the source and listeners are told to start over.
                case NotifyCollectionChangedAction.Reset:
                    NotifyClearItems();
                    break;
            }
        }

        /// <summary>
        /// Accepts events that carry at most one item. Move and Reset are not checked here, and the
        /// handler forwards only the first item of a move.
        /// </summary>
        private void CheckForSingularChange(NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    if (e.NewItems != null)
                    {
                        if (e.NewItems.Count > 1)
                        {
                            throw new NotSupportedException(new SRProvider().RangeModificationsNotSupported);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    if (e.OldItems != null)
                    {
                        if (e.OldItems.Count > 1)
                        {
                            throw new NotSupportedException(new SRProvider().RangeModificationsNotSupported);
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Replace:
                    if ((e.OldItems != null && e.OldItems.Count > 1) || (e.NewItems != null && e.NewItems.Count > 1))
                    {
                        throw new NotSupportedException(new SRProvider().RangeModificationsNotSupported);
                    }
                    break;
            }
        }

        #endregion

        #endregion

        #region Events

        #region PropertyChanged

        /// <summary>
        /// Occurs when the value of a property is changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
        #endregion

        #region IDataSourceLocalDataProvider Members

        #region ExecutionContext

        /// <summary>
        /// Gets/sets the context object that provides an execution service.
        /// </summary>

        public IDataSourceExecutionContext ExecutionContext
        {
            get { return _executionContext; }
            set { _executionContext = value; }
        }

        #region MustSyncListWithChanges
        /// <summary>
        /// Gets whether the underyling list must be synced with changes.
        /// </summary>
        /// <returns>True if the list is a copy of the source rather than the source itself.</returns>
        protected bool MustSyncListWithChanges
        {
            // Only a private copy has to be updated by hand; a direct IList reference already
            // contains every change the source reports. For example, a HashSet source wrapped in
            // an observable type is copied, so each forwarded event must also edit the copy.
            get
            {
                return _isListDirectReference==false && _list != null;
            }
        }

        #endregion // MustSyncListWithChanges

        #region NotifySetItem

        /// <summary>
        /// Notifies that an item in the data was replaced.
        /// </summary>
        public void NotifySetItem(int index, object oldItem, object newItem)
        {
            // When an item replaces itself, as OnItemPropertyChanged does, the handler is removed
            // and added again, leaving exactly one subscription.
            if (ReactToINPCNotifications)
            {
                if (oldItem != null && oldItem is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged)oldItem).PropertyChanged -= OnItemPropertyChanged;
                }
                if (newItem != null && newItem is INotifyPropertyChanged)
                {
                    ((INotifyPropertyChanged)newItem).PropertyChanged += OnItemPropertyChanged;
                }
            }            
            // The copy is overwritten at the same index so that later reads through GetItemAtIndex
            // see the replacement.
            if (MustSyncListWithChanges)
            {
                this._list[index] = newItem;
            }
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifySetItem(index, oldItem, newItem);
            }
        }

        #endregion NotifySetItem

        #region NotifyClearItems

        /// <summary>
        /// Fires when all the items from the data are cleared.
        /// </summary>
        public void NotifyClearItems()
        {
            // A reset gives no details of what changed, so the copy is discarded and refilled by
            // enumerating ItemsSource again.
            if (MustSyncListWithChanges)
            {
                this._list.Clear();
                if (ItemsSource != null)
                {
                    foreach (var item in ItemsSource)
                    {
                        this._list.Add(item);
                    }
                }
            }
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyClearItems();
            }
        } 

        #endregion NotifyClearItems

        #region NotifyInsertItem
        /// <summary>
        /// Fires when an item is inserted into the data.
        /// </summary>
        public void NotifyInsertItem(int index, object newItem)
        {
            // New items are attached before the listener hears about them, so property changes
            // raised in response to the insert are already observed.
            if (ReactToINPCNotifications && newItem != null && newItem is INotifyPropertyChanged)
            {
                ((INotifyPropertyChanged)newItem).PropertyChanged += OnItemPropertyChanged;
            }
            if (MustSyncListWithChanges)
            {
                this._list.Insert(index, newItem);
            }
            // When the list reaches exactly one item and the current schema has no properties (for
            // example, an empty collection bound at start), the schema is rebuilt from that item
            // and SchemaChanged is raised before the insertion is passed on.
            if (_list != null && _list.Count == 1)
            {
                if (ActualSchema == null || ActualSchema.PropertyNames.Length == 0)
                {
                    _schema = null;
                    EnsureSchema();
                }
            }
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyInsertItem(index, newItem);
            }
        } 
        #endregion NotifyInsertItem

        #region NotifyRemoveItem
        /// <summary>
        /// Fires when an item is removed from the data.
        /// </summary>
        public void NotifyRemoveItem(int index, object oldItem)
        {
            // Detaching before the removal is reported means a removed item raising
            // PropertyChanged later no longer reaches OnItemPropertyChanged.
            if (ReactToINPCNotifications && oldItem != null && oldItem is INotifyPropertyChanged)
            {
                ((INotifyPropertyChanged)oldItem).PropertyChanged -= OnItemPropertyChanged;
            }
            if (MustSyncListWithChanges)
            {
                // For a copy, the index from the source event is also the index in the copy,
                // because every change to the copy goes through these Notify methods in source
                // order.
                this._list.RemoveAt(index);
            }
            if (UpdateNotifier != null)
            {
                UpdateNotifier.NotifyRemoveItem(index, oldItem);
            }
        }
        #endregion NotifyRemoveItem

        #region UpdateNotifier

        /// <summary>
        /// Gets/sets the update notifier used to notify for data items changes.
        /// </summary>
        public IDataSourceDataProviderUpdateNotifier UpdateNotifier
        {
            get { return _updateNotifier; }
            set { _updateNotifier = value; }
        } 

        private IDataSourceExecutionContext _executionContext;

        private IDataSourceDataProviderUpdateNotifier _updateNotifier; 

        #endregion UpdateNotifier 
       
        #endregion
        #endregion

        #region ISupportsDelayedRefresh Members

        #region DeferAutoRefresh

        internal const string DeferAutoRefreshPropertyName = "DeferAutoRefresh";

        /// <summary>
        /// Gets/sets whether the refresh should be deferred until FlushAutoRefresh is called.
        /// </summary>
        public bool DeferAutoRefresh
        {
            get
            {
                return (bool)this.GetValue(DataSourceLocalDataProvider.DeferAutoRefreshProperty);
            }
            set
            {
                this.SetValue(DataSourceLocalDataProvider.DeferAutoRefreshProperty, value);
            }
        }

        /// <summary>
        /// Identifies the <see cref="DataSourceLocalDataProvider.DeferAutoRefresh"/> dependency property.
        /// </summary>        
        /// <returns>The identifier for the <see cref="DataSourceLocalDataProvider.DeferAutoRefresh"/> dependency property.</returns>
        /// <seealso cref="DataSourceLocalDataProvider.DeferAutoRefresh"/>
        public static readonly DependencyProperty DeferAutoRefreshProperty = DependencyProperty.Register(DeferAutoRefreshPropertyName, typeof(bool), typeof(DataSourceLocalDataProvider), new PropertyMetadata(false, (sender, e) =>
            {
                var typedSender = (DataSourceLocalDataProvider)sender;
                typedSender.OnPropertyChanged(DeferAutoRefreshPropertyName, e.OldValue, e.NewValue);                
            }));

        #endregion DeferAutoRefresh

        #endregion

        #region IDataSourceSupportsOrdering Members

        /// <summary>
        /// If the underlying data source provides support for sorting.
        /// </summary>
        public bool IsSortingSupported
        {
            // This provider does not sort, group or filter itself; the description collections are
            // held for consumers and used by OnItemPropertyChanged to decide which item changes to
            // report.
            get { return false; }
        }

        #region SortDescriptions

        /// <summary>
        /// Gets the list of SortDescriptions bound to this instance.
        /// </summary>
        public SortDescriptionCollection SortDescriptions
        {
            get
            {
                return _sortDescriptions;
            }
        }

        #endregion //SortDescriptions

        #endregion

        #region IDataSourceSupportsGrouping Members

        /// <summary>
        /// Determines whether the underlying data source supports grouping
        /// </summary>
        public bool IsGroupingSupported
        {
            get { return false; }
        }

        #region GroupDescriptions

        /// <summary>
        /// Gets the list of GroupDescriptions bound to this instance.
        /// </summary>
        public SortDescriptionCollection GroupDescriptions
        {
            get
            {
                return _groupDescriptions;
            }
        }

        #endregion //GroupDescriptions

        #endregion

        #region IDataSourceSupportsFiltering Members

        /// <summary>
        /// Determines whether the underlying data source supports filtering.
        /// </summary>
        public bool IsFilteringSupported
        {
            get { return false; }
        }

        #region SummaryDescriptions

        /// <summary>
        /// Gets the summary descriptions bound to this instance.
        /// </summary>
        public SummaryDescriptionCollection SummaryDescriptions
        {
            get
            {
                return _summaryDescriptions;
            }
        }

        /// <summary>
        /// Gets/sets the scope of summaries that should be performed for the listening element.
        /// </summary>
        public DataSourceSummaryScope SummaryScope 
        { 
            get
            {
                return _summaryScope;
            }
            set
            {
                _summaryScope = value;
            }
        }

        #endregion //SummaryDescriptions

        #region FilterDescriptions

        /// <summary>
        /// Gets the filter expressions bound to this instance.
        /// </summary>
        public FilterExpressionCollection FilterExpressions
        {
            get
            {
                return _filterExpressions;
            }
        }

        #endregion //FilterDescriptions

        #endregion

        #region IDataSourceSupportsNotificationsForSource Members

        /// <summary>
        /// Returns whether this local data provider will report CollectionChanged events using data source indexes or source indexes.
        /// </summary>
        public bool NotifyUsingSourceIndexes
        {
            // Indexes passed to UpdateNotifier are positions in the source list, taken from the
            // CollectionChanged events or from the list itself.
            get
            {
                return true;
            }
        }
        #endregion        

        #region PropertiesRequested

        /// <summary>
        /// Gets/sets the property names that are requested by the listening element.
        /// </summary>
        public string[] PropertiesRequested
        {
            get
            {
                return _propertiesRequested;
            }
            set
            {
                _propertiesRequested = value;
            }
        }

        private string[] _propertiesRequested;

        #endregion PropertiesRequested

        #region SchemaIncludedProperties

        /// <summary>
        /// Gets/sets the property names to include in the schema. Null includes all properties.
        /// </summary>
        public string[] SchemaIncludedProperties
        {
            // The check in IsSchemaIncludedProperty is made against full paths, so nested members
            // must be listed with their dotted path. A change here takes effect only at the next
            // schema build.
            get
            {
                return _schemaIncludedProperties;
            }
            set
            {
                _schemaIncludedProperties = value;
            }
        }

        private string[] _schemaIncludedProperties;

        #endregion SchemaIncludedProperties

        #region IsItemIndexLookupSupported

        /// <summary>
        /// Gets whether this data source provider supports looking up items by index.
        /// </summary>
        public bool IsItemIndexLookupSupported
        {
            get { return true; }
        }

        #endregion IsItemIndexLookupSupported

        #region IsKeyIndexLookupSupported

        /// <summary>
        /// Gets whether this data source provider supports looking up items by key.
        /// </summary>
        public bool IsKeyIndexLookupSupported
        {
            get { return false; }
        }

        #endregion IsKeyIndexLookupSupported

        #region Internal methods

        /// <summary>
        /// True between QueueAutoRefresh enqueueing DoRefreshInternal and that action running or
        /// being dropped; while it is set, further requests are merged into the pending one.
        /// </summary>
        internal bool _autoRefreshQueued;

        /// <summary>
        /// Queues a refresh of the underlying data behind the local data source provider.
        /// </summary>
        public void QueueAutoRefresh()        
        {
            // While deferred, requests are dropped rather than stored. Setting DeferAutoRefresh
            // back to false calls QueueAutoRefresh through PropertyUpdatedOverride, so one refresh
            // still follows.
            if (DeferAutoRefresh)
            {
                return;
            }

            if (_autoRefreshQueued)
            {
                return;
            }
            // Without an ExecutionContext nothing is queued and the flag stays false, so a later
            // request can still queue once a context is assigned.
            if (ExecutionContext != null)
            {
                this._autoRefreshQueued = true;
                ExecutionContext.EnqueueAction(this.DoRefreshInternal);
            }
        }

        [Weak]
        internal void DoRefreshInternal()
        {
            // Deferral turned on after queueing cancels the pending refresh and clears the flag,
            // so a later request can queue again.
            if (this.DeferAutoRefresh)
            {
                this._autoRefreshQueued = false;
                return;
            }
            // If the flag is already clear, the queued refresh has run or been cancelled, which
            // makes FlushAutoRefresh a no-op when nothing is pending.
            if (!this._autoRefreshQueued)
            {
                return;
            }

            this._autoRefreshQueued = false;

            this.RefreshInternal();
        }

        internal void RefreshInternal()
        {
            // The base RefreshInternalOverride is empty, so refreshing does nothing here unless a
            // derived class overrides it.
            RefreshInternalOverride();                                 
        }

        /// <summary>
        /// Performs the actual refresh.
        /// </summary>
        protected virtual void RefreshInternalOverride()
        {

        }

        #endregion

        #region IDataSourceSupportsCount Members

        /// <summary>
        /// Invokes a queued refresh.
        /// </summary>
        public void FlushAutoRefresh()
        {
            // Runs the refresh only if one is queued and not deferred, and clears the flag so the
            // queued action does nothing when it runs later; Refresh, by contrast, runs
            // unconditionally.
            DoRefreshInternal();
        }

        /// <summary>
        /// Refreshes all of the data.
        /// </summary>
        public void Refresh()
        {
            RefreshInternal();
        }

        #endregion

        #region IDataSourceSupportsIndexedAccess

        /// <summary>
        /// Returns the index of an item in the underlying data source.
        /// </summary>
        public int IndexOfItem(object item)
        {
            // Returns -1 when there is no list; otherwise it uses the list's own equality lookup,
            // so for duplicate items the first match is returned.
            if (_list == null)
            {
                return -1;
            }
            return _list.IndexOf(item);
        }

        /// <summary>
        /// Returns the index of an item having the given key.
        /// </summary>
        /// <remarks>This method is not supported by this data source provider.</remarks>
        public int IndexOfKey(object[] key)
        {
            // Key lookup is not available here, which IsKeyIndexLookupSupported also reports, so
            // -1 is returned for any key.
            return -1;
        }

        #endregion

        #region IDataSourceDataProvider Members


        /// <summary>
        /// Gets the property given the property path.
        /// </summary>
        public virtual DataSourceSchemaPropertyType ResolveSchemaPropertyType(string propertyPath)
        {
            // A path with no dots, for example "Name", is looked up among the top-level schema
            // names; "Address.City" splits into two levels and is typed by sampling a value
            // instead.
            var levels = propertyPath.Split('.');
            var hasIndexing = propertyPath.IndexOf("[") >= 0;
            if (levels.Length == 1)
            {
                for (int i = 0; i < ActualSchema.PropertyNames.Length; i++)
                {
                    if (ActualSchema.PropertyNames[i] == levels[0])
                    {
                        return ActualSchema.PropertyTypes[i];
                    }
                }

                // could be a member of an untyped Map
                if (hasIndexing)
                {
                    // A bracketed path that is not a top-level schema name, such as a key missing
                    // from the sample dictionary, is read from the sample item and typed from its
                    // runtime value; a null value yields ObjectValue.
                    var schemaItem = FindSchemaItem();
                    var indexedItem = GetItemValue(schemaItem, propertyPath);
                    if (indexedItem == null)
                    {
                        return DataSourceSchemaPropertyType.ObjectValue;
                    }
                    return ResolveSchemaType(indexedItem.GetType());
                }

                return DataSourceSchemaPropertyType.ObjectValue;
            }
            // Nested paths are typed from the value read from the sample item by passing the whole
            // dotted path to GetItemValue; with no sample or a null value the answer is
            // ObjectValue.
            var realSchemaItem = FindSchemaItem();

            var drilledItem = GetItemValue(realSchemaItem, propertyPath);
            if (drilledItem == null)
            {
                return DataSourceSchemaPropertyType.ObjectValue;
            }
            return ResolveSchemaType(drilledItem.GetType());
        }

        #region SetSchema

        /// <summary>
        /// Overrides the schema generation.
        /// </summary>
        public void SetSchema(IDataSourceSchema schema)
        {
            // The supplied schema replaces the generated one and is announced at once; the next
            // ItemsSource change clears it and builds a schema from the items again.
            _schema = schema;
            if (SchemaChanged != null)
            {
                SchemaChanged(this, new DataSourceDataProviderSchemaChangedEventArgs(_schema, ActualCount));
            }
        }

        #endregion

        #region Private variables

        /// <summary>
        /// Holds onto the list of SortDescriptions on this instance
        /// </summary>
        private SortDescriptionCollection _sortDescriptions;

        /// <summary>
        /// Holds onto the list of GroupDescriptions on this instance
        /// </summary>
        private SortDescriptionCollection _groupDescriptions;

        /// <summary>
        /// Holds onto the list of SummaryDescriptions on this instance.
        /// </summary>
        private SummaryDescriptionCollection _summaryDescriptions;

        /// <summary>
        /// Holds onto the list of FilterDescriptions on this instance.
        /// </summary>
        private FilterExpressionCollection _filterExpressions;

        /// <summary>
        /// Holds onto the scope of summaries.
        /// </summary>
        private DataSourceSummaryScope _summaryScope;

        /// <summary>
        /// Cached schema; null means not yet built, and both EnsureSchema and ActualSchema fill it
        /// on demand.
        /// </summary>
        private IDataSourceSchema _schema;

        /// <summary>
        /// Either the ItemsSource itself, when it implements IList, or a private List&lt;object&gt;
        /// copy of it; null when there is no source.
        /// </summary>
        private IList _list;

        /// <summary>
        /// True when _list is the caller's IList; AddItem and RemoveItem act only in that case, and
        /// the Notify methods edit _list only when it is false.
        /// </summary>
        private bool _isListDirectReference;

        /// <summary>
        /// The source currently watched for CollectionChanged; kept so the handler can be detached
        /// when ItemsSource changes or is cleared.
        /// </summary>
        private INotifyCollectionChanged _observableCollection;
                
        #endregion Private variables

        #endregion

        #region IDataSourceClonableDataProvider Members

        /// <summary>
        /// Clone this instance
        /// </summary>
        public virtual IDataSourceDataProvider Clone()
        {
            // The clone shares the same ItemsSource and the same description objects, while
            // getting its own collections to hold them.
            var theClone = new DataSourceLocalDataProvider();

            // Deferral and the execution context are copied before the descriptions are added, so
            // the collection events those additions raise either queue a refresh on the clone's
            // context or are ignored while deferred.
            theClone.DeferAutoRefresh = this.DeferAutoRefresh;
            theClone.ExecutionContext = this.ExecutionContext;
            // The flag is set before ItemsSource, so the ItemsSource branch of
            // PropertyUpdatedOverride attaches item handlers once; with no source yet, the flag
            // change itself attaches nothing.
            theClone.ReactToINPCNotifications = this.ReactToINPCNotifications;
            theClone.ItemsSource = this.ItemsSource;
            theClone.PropertiesRequested = this.PropertiesRequested;
            theClone.SchemaHints = this.SchemaHints;
            theClone.SummaryScope = this.SummaryScope;
            // The All list is enumerated by index and each entry is added through Add, which
            // raises the clone's CollectionChanged for every sort and group entry.
            for (int i = 0; i < this.GroupDescriptions.All.Count; i++)
            {
                theClone.GroupDescriptions.Add(this.GroupDescriptions.All[i]);
            }
            for (int i = 0; i < this.SortDescriptions.All.Count; i++)
            {
                theClone.SortDescriptions.Add(this.SortDescriptions.All[i]);
            }
            for (int i = 0; i < this.FilterExpressions.All.Count; i++)
            {
                theClone.FilterExpressions.Add(this.FilterExpressions.All[i]);
            }
            for (int i = 0; i < this.SummaryDescriptions.All.Count; i++)
            {
                theClone.SummaryDescriptions.Add(this.SummaryDescriptions.All[i]);
            }            

            return theClone;
        }

        #endregion

        #region SchemaHints
        /// <summary>
        /// Stored and announced through OnPropertyChanged; PropertyUpdatedOverride does not act on
        /// this name, so changing it does not rebuild the schema.
        /// </summary>
        public string SchemaHints
        {
            get
            {
                return _schemaHints;
            }
            set
            {
                string oldValue = _schemaHints;
                _schemaHints = value;
                // The string comparison is by value, so assigning an equal string raises no
                // PropertyChanged.
                if (oldValue != _schemaHints)
                {
                    OnPropertyChanged(SchemaHintsPropertyName, oldValue, _schemaHints);
                }
            }
        }

        private string _schemaHints;

        internal const string SchemaHintsPropertyName = "SchemaHints";
        #endregion
    }
}
