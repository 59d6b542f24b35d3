/*
 * Maps type-description names and property paths onto WPF objects through reflection. It resolves
 * names to CLR types, creates instances, reads and writes dotted property paths, and edits list or
 * array properties in place or by replacing them. A Panel container holds a single root element as
 * its first child. GetTypeFromName caches what it resolves in _qualifiedNames, and object
 * creation, enum coercion and handler creation all call it. Every property write goes through
 * SetPropertyValueHelper, which walks the path, replaces null or frozen intermediates, converts
 * the value and assigns it. Event handlers are emitted methods that look up their callback by id
 * in a static table until DisposeHandler removes it.
 */
using System;
using System.Collections.Generic;

namespace Synetors.Controls.Description {

    
    /// <summary>
    /// Implements IComponentRendererAdapter for WPF. Each instance has its own type cache, while
    /// the handler callback table is static and shared by all instances.
    /// </summary>
    internal class WPFComponentRendererAdapter : IComponentRendererAdapter {

        /// <summary>
        /// Resolves a description type name to a CLR type, trying these steps in order: a
        /// hard-coded mapping for LegendOrientation, then the cache, then the qualified-name
        /// metadata from the context when there is any, then public short names in filtered loaded
        /// assemblies, then any loaded type in a namespace starting with "System". Returns null if
        /// no step matches.
        /// </summary>
        internal  System.Type GetTypeFromName(

            string type, 
            TypeDescriptionContext context)
        {
            // The metadata is read up front, but it is consulted only when the name is neither
            // special-cased nor already cached.
            TypeDescriptionMetadata qualifiedNameMetadata = context.GetMetadata(type, "_qualifiedName");
            // LegendOrientation skips the cache and every scan and maps straight to the WPF
            // Orientation enum.
            if (type == "LegendOrientation") return typeof(System.Windows.Controls.Orientation);

            // A cache hit returns before any metadata is used, so once a name is resolved, later
            // metadata for it has no effect on this instance.
            if (_qualifiedNames.ContainsKey(type)) {
                return _qualifiedNames[type];
            }

            if (qualifiedNameMetadata != null) {
                string qualifiedName = qualifiedNameMetadata.SpecificExternalType;

                // Type.GetType with an assembly-unqualified name searches only the calling
                // assembly and the core library. A hit here is returned at the end without being
                // cached, so the lookup repeats on later calls.
                Type objectType = Type.GetType(qualifiedName);
                if (objectType != null && objectType.Assembly != null && objectType.Assembly.FullName.Contains(".Excel")) {
                    // Let's not accidentally use the excel library, since it might not have been an
                    // exact match:
                    objectType = null;
                }

                // The list of loaded assemblies is taken once per call, so assemblies loaded later
                // are seen only on later, uncached lookups.
                var assemblies = AppDomain.CurrentDomain.GetAssemblies();
                if (objectType == null)
                {
                    // First pass: a direct full-name lookup through Assembly.GetType in assemblies
                    // whose full name contains either of the two accepted substrings and not the
                    // excluded one. throwOnError false turns a miss into null.
                    foreach (var assembly in assemblies)
                    {
                        if (assembly.FullName.Contains("Synetors") ||
                            assembly.FullName.Contains("Reveal"))
                        {
                            if (assembly.FullName.Contains(".Excel") == false)
                            {
                                objectType = assembly.GetType(qualifiedName, throwOnError: false);
                                if (objectType != null)
                                {
                                    _qualifiedNames[type] = objectType;
                                    return objectType;
                                }
                            }
                        }
                    }

                    // Second pass: enumerates every type in the same filtered assemblies and
                    // compares FullName exactly. GetTypes can throw ReflectionTypeLoadException,
                    // and the empty catch then skips that whole assembly.
                    foreach (var assembly in assemblies)
                    {
                        if (assembly.FullName.Contains("Synetors") ||
                            assembly.FullName.Contains("Reveal"))
                        {
                            if (assembly.FullName.Contains(".Excel") == false)
                            {
                                try
                                {
                                    foreach (var definedType in assembly.GetTypes())
                                    {
                                        if (definedType.FullName == qualifiedName)
                                        {
                                            _qualifiedNames[type] = definedType;
                                            return definedType;
                                        }
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                }
                
                
                // This is either the uncached Type.GetType hit or null. When qualified-name
                // metadata exists, the short-name and System fallbacks below are never tried.
                return objectType;
            }


            // With no qualified-name metadata, types are matched by short public name in
            // assemblies whose names contain "Synetors" or "Reveal". The first name match
            // wins, so two public types with the same short name in different assemblies resolve
            // by load order.
            var assemblies2 = AppDomain.CurrentDomain.GetAssemblies();
            foreach (var assembly in assemblies2)
            {
                if (assembly.FullName.Contains("Synetors") || 
                    assembly.FullName.Contains("Reveal"))
                {
                    if (assembly.FullName.Contains(".Excel") == false)
                    {
                        try
                        {
                            foreach (var definedType in assembly.GetTypes())
                            {
                                // Only public types count. The first match in assembly load order
                                // is returned and cached under the requested name.
                                if (definedType.IsPublic == true && definedType.Name == type)
                                {
                                    _qualifiedNames[type] = definedType;
                                    return definedType;
                                }
                                else if (definedType.IsPublic == true)
                                {
                                    
                                    // Every other public type seen on the way is cached under its
                                    // short name, so one scan pre-fills the cache for later calls.
                                    // When several public types share a short name, the cached
                                    // entry is the last one scanned, while a direct match returns
                                    // the first.
                                    _qualifiedNames[definedType.Name] = definedType;
                                }
                            }
                        }
                        catch { }
                    }
                }
            }

            // Last resort: scans every loaded assembly, with no name filter and no visibility
            // check, for a type whose namespace starts with "System" and whose short name equals
            // the input. For example, a name like "Thickness" can resolve to
            // System.Windows.Thickness when no filtered assembly defines a public type with that
            // name.
            foreach (var assembly in assemblies2)
            {
                try
                {
                    foreach (var definedType in assembly.GetTypes())
                    {
                        if (definedType.Namespace != null && definedType.Namespace.StartsWith("System") &&
                            definedType.Name == type)
                        {
                            _qualifiedNames[type] = definedType;
                            return definedType;
                        }
                    }
                }
                catch { }
            }

            // Null results are not cached, so an unresolvable name rescans every assembly on each
            // call.
            return null;
        }
        
        /// <summary>
        /// Keys are requested description names or short type names added during scans. Entries are
        /// overwritten but never removed.
        /// </summary>
        private Dictionary<string, System.Type> _qualifiedNames = new Dictionary<string, System.Type>();

        #region IComponentRendererAdapter Members

        /// <summary>
        /// Straight pass-through to the resolver, so it shares its cache and its fallbacks.
        /// </summary>
        public System.Type GetObjectType(             
            string type,
            TypeDescriptionContext context)
        {
            return GetTypeFromName(type, context);            
        }

        /// <summary>
        /// Description types are found by appending a suffix, so "Button" is looked up as
        /// "ButtonDescription". The cache key includes the suffix.
        /// </summary>
        public System.Type GetDescriptionObjectType(     
            string type,
            TypeDescriptionContext context)
        {
            return GetTypeFromName(type + "Description", context);            
        }

        /// <summary>
        /// Maps the GUID string baked into each emitted handler to its callback. It is static, so
        /// handlers created by any instance share it, and entries stay until DisposeHandler removes
        /// them.
        /// </summary>
        static Dictionary<string, System.Action<object, object>> _callbacks = new Dictionary<string, Action<object, object>>();

        /// <summary>
        /// Every element must be a boxed System.Windows.Media.Color or the cast throws. The
        /// ObservableCollection&lt;Color&gt; built here is the type SerializeColorCollection casts
        /// back to.
        /// </summary>
        public object CreateColorCollection(object[] colors)
        {
            var collection = new System.Collections.ObjectModel.ObservableCollection<System.Windows.Media.Color>();
            for (int i = 0; i < colors.Length; i++) {
                collection.Add((System.Windows.Media.Color)colors[i]);
            }
            return collection;
        }

        /// <summary>
        /// Brushes are added in array order. This BrushCollection type is what
        /// SerializeBrushCollection expects.
        /// </summary>
        public object CreateBrushCollection(object[] brushes)
        {
            var collection = new BrushCollection();
            for (int i = 0; i < brushes.Length; i++)
            {
                collection.Add((System.Windows.Media.Brush)brushes[i]);
            }
            return collection;
        }

        /// <summary>
        /// Elements must be boxed doubles. A boxed int such as 2 throws InvalidCastException on the
        /// unboxing cast, while 2.0 works.
        /// </summary>
        public object CreateDoubleCollection(object[] lengths)
        {
            var collection = new System.Windows.Media.DoubleCollection();
            for (int i = 0; i < lengths.Length; i++)
            {
                collection.Add((double)lengths[i]);
            }
            return collection;
        }

        /// <summary>
        /// Returns null for an unresolved name. Otherwise it calls the public parameterless
        /// constructor, and Activator throws when the type has none.
        /// </summary>
        public object CreateObject(           
            string type,
            object container,
            TypeDescriptionContext context,
            string nameContext)
        {
            var clrType = GetObjectType(type, context);
            if (clrType == null)
            {
                return null;
            }
            return Activator.CreateInstance(clrType);
        }

        /// <summary>
        /// Parses case-insensitively: type "LegendOrientation" with value "vertical" resolves to
        /// Orientation and returns Orientation.Vertical. A non-enum or unresolved type returns the
        /// string unchanged, while an unknown member name of a real enum makes Enum.Parse throw
        /// ArgumentException.
        /// </summary>
        public object CoerceToEnum(            
            string type,
            TypeDescriptionContext context, 
            string value)
        {
            var clrType = GetObjectType(type, context);
            if (clrType != null && clrType.IsEnum)
            {
                return System.Enum.Parse(clrType, value, true);
            }
            return value;
        }

        /// <summary>
        /// The container must be a Panel. The action runs inline on the dispatcher's own thread;
        /// from any other thread, Invoke blocks the caller until the action has run on the
        /// dispatcher thread.
        /// </summary>
        public void OnUIThread(            
            object container,
            Action action)
        {
            var panel = (System.Windows.Controls.Panel)container;
            if (panel.Dispatcher.Thread == System.Threading.Thread.CurrentThread)
            {
                action();
            }
            else
            {
                panel.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, action);                
            }
        }

        /// <summary>
        /// When the property is null, an object[] whose metadata names ObjectArrayTransform for WPF
        /// is assigned as it is. Otherwise a new collection of the metadata's SpecificType is built
        /// and filled. When the property already holds a list, that same instance is cleared and
        /// refilled in order.
        /// </summary>
        public void SetOrUpdateCollectionOnTarget(             
            object container,
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            TypeDescriptionContext context,
            object target,
            object value)
        {

            
            var current = GetPropertyValue(target, propertyName);
            if (current == null)
            {
                if (propertyMetadata.GetTransformName(TypeDescriptionPlatform.WPF) == "ObjectArrayTransform" &&
                    value is object[])
                {
                    SetPropertyValue(target, propertyName, propertyMetadata, value, null, null);
                }
                else
                {
                    
                    // SpecificType must resolve to an IList type with a parameterless constructor.
                    // If it does not resolve, CreateObject returns null and the first Add throws,
                    // unless value is empty.
                    var collection  = (System.Collections.IList) CreateObject(propertyMetadata.SpecificType, container, context, null);
                    
                    var objectValues  = (System.Collections.IList) value;
                    for (int i = 0; i < objectValues.Count; i++)
                    {
                        collection.Add(objectValues[i]);
                    }

                    
                    SetPropertyValue(target, propertyName, propertyMetadata, collection, null, null);
                }

                return;
            }

            // The incoming value and the existing value must both be ILists, and the existing one
            // must support Add. Clearing before adding replaces the contents while the property
            // keeps pointing at the same instance.
            var valueValues  = (System.Collections.IList) value;
            var existingValues = (System.Collections.IList) current;
            existingValues.Clear();
            for (int i = 0; i < valueValues.Count; i++)
            {
                existingValues.Add(valueValues[i]);
            }
        }

        /// <summary>
        /// A frozen Freezable throws InvalidOperationException when modified. The path walkers
        /// therefore treat it like a missing intermediate and replace it instead of writing into
        /// it.
        /// </summary>
        bool IsFrozen(object val)
        {
            if (val == null) return false;
            return (val is System.Windows.Freezable) && 
                ((System.Windows.Freezable)val).IsFrozen;
        }

        /// <summary>
        /// Does nothing on WPF; the call is accepted and ignored.
        /// </summary>
        public void OnPendingRef(
            object target,
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            DescriptionRef sourceRef)
        {
        }

        /// <summary>
        /// Writes one path segment at a time. For "A.B.C" it reads A; if A is non-null and not
        /// frozen, it recurses into A with "B.C". Otherwise it gets a replacement from a
        /// CreateUnfrozenA method on the target if one exists, or else from the declared property
        /// type's parameterless constructor, attaches it and recurses. At the leaf it handles
        /// events, retypes arrays and converts values before PropertyInfo.SetValue.
        /// </summary>
        void SetPropertyValueHelper(           
            object target,
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object value,
            object oldValue,
            DescriptionRef sourceRef)
        {
            if (propertyName.Contains("."))
            {
                // this is a sub property, so we need to ensure that we will have an object
                // to set it into
                object freezableParent = null;
                string freezablePropertyName = null;
                System.Reflection.PropertyInfo freezablePropertyInfo = null;
                
                string[] names = propertyName.Split('.');
                var next = GetPropertyValue(target, names[0]);
                // A struct intermediate such as Thickness comes back as a boxed copy. After the
                // recursive write changes the box, the write at the end puts it back on the
                // parent; without that step the change would be lost.
                if (next != null && next.GetType().IsValueType)
                {
                    freezablePropertyName = names[0];
                    freezableParent = target;
                    freezablePropertyInfo = target.GetType().GetProperty(freezablePropertyName);
                }
                // Null and frozen values fall to the replacement branch. Boxed structs are never
                // frozen, so they always take this branch.
                if (next != null && !(IsFrozen(next)))
                {
                    // Drops the first segment: names ["A","B","C"] become "B.C", and a two-segment
                    // path leaves a single name that reaches the leaf branch.
                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }
                    target = next;
                }
                else
                {
                    var nextType = GetPropertyType(target, names[0]);
                    // The method is looked up by name alone, so "Fill.Opacity" looks for
                    // CreateUnfrozenFill and invokes it with no arguments. Its result replaces the
                    // frozen or null value.
                    if (target != null && target.GetType().GetMethod("CreateUnfrozen" + names[0]) != null)
                    {
                        next = target.GetType().GetMethod("CreateUnfrozen" + names[0]).Invoke(target, new object[] { });
                    }
                    else
                    {
                        // Without that method, a fresh instance of the declared property type is
                        // used, so the settings of a frozen original are not carried over.
                        next = System.Activator.CreateInstance(nextType);
                    }
                    // The new intermediate is attached before the recursive write, so the parent
                    // already holds the object that receives the leaf value.
                    SetPropertyValue(target, names[0], propertyMetadata, next, null, sourceRef);

                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }
                    target = next;
                }
                SetPropertyValueHelper(target, propertyName, propertyMetadata, value, oldValue, sourceRef);
                if (freezablePropertyInfo != null)
                {
                    // set it explicitly.
                    freezablePropertyInfo.SetValue(freezableParent, target, null);
                }
            }
            else {
                // The leaf must be a public instance property. Names ending in TextColor fall back
                // to the Foreground counterpart, so "HeaderTextColor" becomes "HeaderForeground".
                var prop = target.GetType().GetProperty(propertyName);
                if (prop == null && propertyName.EndsWith("TextColor"))
                {
                    prop = target.GetType().GetProperty(propertyName.Replace("TextColor", "Foreground"));
                }
                // A name that is neither a property nor an event returns silently and sets
                // nothing.
                if (prop == null)
                {
                    // it may be an event
                    var evt = target.GetType().GetEvent(propertyName);
                    if (evt != null)
                    {
                        // A non-null delegate is only added, and any oldValue is left subscribed.
                        // Removal happens only when value is null and oldValue is given.
                        if (value != null && value is System.Delegate) {
                            evt.AddEventHandler(target, (System.Delegate)value);
                        }
                        else if (value == null && oldValue != null) {
                            evt.RemoveEventHandler(target, (System.Delegate)oldValue);
                        }
                    }
                    return;
                }
                // An array whose element type differs is copied into a new array of the property's
                // element type, for example object[] {brushA, brushB} into Brush[]. Array.SetValue
                // throws InvalidCastException for an element that does not fit.
                if (prop.PropertyType.IsArray && value != null) {

                    var valueType = value.GetType();
                    if (valueType.HasElementType && valueType.GetElementType() != prop.PropertyType.GetElementType()) {
                        // doing an array copy so that the array matches the property type
                        var valueArray = (System.Array)value;
                        var copy = System.Array.CreateInstance(prop.PropertyType.GetElementType(), valueArray.Length);
                        for (int i = 0; i < valueArray.Length; i++) {
                            copy.SetValue(valueArray.GetValue(i), i);
                        }
                        value = copy;
                    }
                }
                // Numbers written to TimeSpan properties are milliseconds, so 1500 as an int or
                // 1500.0 as a double both become 00:00:01.5.
                if (prop.PropertyType == typeof(System.TimeSpan) && value is int)
                {
                    value = System.TimeSpan.FromMilliseconds((int)value);
                }
                if (prop.PropertyType == typeof(System.TimeSpan) && value is double)
                {
                    value = System.TimeSpan.FromMilliseconds((double)value);
                }
                // Enum strings parse case-insensitively, the same way CoerceToEnum parses them.
                if (value is string && prop.PropertyType.IsEnum)
                {
                    value = System.Enum.Parse(prop.PropertyType, (string)value, true);
                }
                // Int32 properties described as TimeSpan accept doubles rounded by Math.Round's
                // default to-even rule: 2.5 becomes 2, 3.5 becomes 4 and 2.6 becomes 3.
                if (prop.PropertyType == typeof(System.Int32) && propertyMetadata.KnownType == TypeDescriptionWellKnownType.TimeSpan)
                {
                    if (value is double)
                    {
                        value = (int)System.Math.Round((double)value);
                    }
                }
                // Turns the strings "Infinity" and "-Infinity" into double infinities. Because
                // ToString is called on the value, value must be non-null for Double properties.
                if (prop.PropertyType == typeof(System.Double) && value.ToString() == "Infinity")
                {
                    value = System.Double.PositiveInfinity;
                }
                if (prop.PropertyType == typeof(System.Double) && value.ToString() == "-Infinity")
                {
                    value = System.Double.NegativeInfinity;
                }

                // Other mismatches are not converted. For example, a boxed int written to a Double
                // property makes SetValue throw ArgumentException.
                prop.SetValue(target, value, null);
            }
        }
        /// <summary>
        /// Public entry point for writes. Intermediate attachments made during a path walk also
        /// come back through here.
        /// </summary>
        public void SetPropertyValue(             
            object target,
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object value,
            object oldValue,
            DescriptionRef sourceRef)
        {
            SetPropertyValueHelper(target, propertyName, propertyMetadata, value, oldValue, sourceRef);
        }
        
        /// <summary>
        /// Reads a dotted path segment by segment. A null intermediate is replaced by a fresh
        /// instance of its declared type that is never attached to the target, so the read returns
        /// that detached object's default value. Unlike writes, this has no TextColor fallback, and
        /// an unknown final name throws NullReferenceException.
        /// </summary>
        public object GetPropertyValue(             
            object target,
            string propertyName)
        {
            while (propertyName.Contains(".")) {
                string[] names = propertyName.Split('.');
                var next = GetPropertyValue(target, names[0]);
                if (next != null)
                {
                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }                    
                    target = next;
                }
                else
                {
                    var nextType = GetPropertyType(target, names[0]);
                    next = System.Activator.CreateInstance(nextType);
                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }
                    target = next;
                }
            }
            return target.GetType().GetProperty(propertyName).GetValue(target, null);
        }

        /// <summary>
        /// The root is the first child of the Panel container, or null when the panel has no
        /// children.
        /// </summary>
        public object GetRootObject(             
            object container)
        {
            var panel = (System.Windows.Controls.Panel)container;
            if (panel.Children.Count > 0)
            {
                return panel.Children[0];
            }
            return null;

        }

        /// <summary>
        /// Returns the declared type of a public property. An unknown name makes GetProperty return
        /// null, and the next line then throws NullReferenceException.
        /// </summary>
        System.Type GetPropertyType(object target, string propertyName) {
            var prop = target.GetType().GetProperty(propertyName);
            return prop.PropertyType;            
        }

        /// <summary>
        /// Removes every child of the panel, then calls continueActions(false) synchronously before
        /// returning.
        /// </summary>
        public void ClearContainer(             
            object container,
            TypeDescriptionContext context,
            Action<bool> continueActions)
        {
            var panel = (System.Windows.Controls.Panel)container;
            if (panel.Children.Count > 0)
            {
                var root = panel.Children[0];
            }
            panel.Children.Clear();
            continueActions(false);
        }
        
        /// <summary>
        /// Calls forItem on each element of a list or array value, in index order. A null or
        /// non-collection value visits nothing.
        /// </summary>
        public void ForPropertyValueItem(             
            object target,
            string propertyName,
            Action<object> forItem)
        {
            var value = GetPropertyValue(target, propertyName);
            if (value is System.Collections.IList)
            {
                var collection = (System.Collections.IList)value;
                for (int i = 0; i < collection.Count; i++)
                {
                    forItem(collection[i]);
                }
            }
            else if (value is System.Array)
            {
                var collection = (object[])value;
                for (int i = 0; i < collection.Length; i++)
                {
                    forItem(collection[i]);
                }
            }
        }

        /// <summary>
        /// Lists are cleared in place. An array is replaced by null, with the old array passed as
        /// oldValue.
        /// </summary>
        public void ClearCollection(             
            object target,
            string propertyName,
            TypeDescriptionMetadata metadata)
        {
            var value = GetPropertyValue(target, propertyName);
            if (value is System.Collections.IList && (value is System.Array) == false)
            {
                ((System.Collections.IList)value).Clear();
            }
            else if (value is System.Array)
            {
                SetPropertyValue(target, propertyName, metadata, null, value, null);
            }
        }

        /// <summary>
        /// Lists get an in-place Insert at newIndex, which must be between 0 and Count. Arrays are
        /// rebuilt: [a,b] with c inserted at 1 becomes [a,c,b], a new array of the property type
        /// with length 3. The (object[]) cast holds only for arrays of reference types, so a
        /// double[] property throws InvalidCastException.
        /// </summary>
        public void AddItemToCollection(             
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object target,
            int newIndex,
            object item)
        {
            var value = GetPropertyValue(target, propertyName);
            var propertyType = GetPropertyType(target, propertyName);
            var elementType = propertyType.GetElementType();
            if (value is System.Collections.IList && (value is System.Array) == false)
            {
                ((System.Collections.IList)value).Insert(newIndex, item);
            }
            else if (value is System.Array)
            {
                var collection = (System.Collections.IList)value;
                var all = new List<object>();
                for (int i = 0; i < collection.Count; i++)
                {
                    all.Add(collection[i]);
                }
                all.Insert(newIndex, item);
                // Activator with an array type and one int argument allocates an array of that
                // length.
                var newCollection = (object[]) Activator.CreateInstance(propertyType, collection.Count + 1);
                for (int i = 0; i < newCollection.Length; i++)
                {
                    newCollection[i] = all[i];
                }
                SetPropertyValue(target, propertyName, propertyMetadata, newCollection, value, null);
            }
        }

        /// <summary>
        /// Walks the path like the setter, replacing null or frozen intermediates with fresh
        /// instances (CreateUnfrozen is not used here). It then clears the leaf's local value
        /// through its static &lt;Name&gt;Property field, so the DependencyProperty falls back to
        /// its style, inherited or default value. Without a matching field, nothing is cleared.
        /// </summary>
        public void ResetPropertyOnTarget(
            object container,
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object target)
        {
            while (propertyName.Contains("."))
            {
                string[] names = propertyName.Split('.');
                var next = GetPropertyValue(target, names[0]);
                if (next != null && !IsFrozen(next))
                {
                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }
                    target = next;
                }
                else
                {
                    var nextType = GetPropertyType(target, names[0]);
                    next = System.Activator.CreateInstance(nextType);
                    SetPropertyValue(target, names[0], propertyMetadata, next, null, null);

                    propertyName = "";
                    for (int i = 1; i < names.Length; i++)
                    {
                        if (i > 1) propertyName += ".";
                        propertyName += names[i];
                    }
                    target = next;
                }
            }
            // For example, "Foreground" looks up ForegroundProperty, and "TextColor" falls back to
            // ForegroundProperty. Once a field is found, the target must be a DependencyObject or
            // the cast throws.
            var field = target.GetType().GetField(propertyName + "Property");
            if (field == null && propertyName.EndsWith("TextColor"))
            {
                field = target.GetType().GetField(propertyName.Replace("TextColor", "Foreground") + "Property");
            }
            if (field != null)
            {
                var dependencyProp = (System.Windows.DependencyProperty)field.GetValue(null);
                ((System.Windows.DependencyObject)target).ClearValue(dependencyProp);
            }
        }

        /// <summary>
        /// Lists swap the slot in place. Arrays are rebuilt with the same length, so [a,b,c] with d
        /// at index 2 becomes [a,b,d], and the old array is passed as oldValue.
        /// </summary>
        public void ReplaceItemInCollection(             
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object target,
            int newIndex,
            object item)

        {
            var value = GetPropertyValue(target, propertyName);
            var propertyType = GetPropertyType(target, propertyName);
            var elementType = propertyType.GetElementType();
            if (value is System.Collections.IList && (value is System.Array) == false)
            {
                ((System.Collections.IList)value)[newIndex] = item;
            }
            else if (value is System.Array)
            {
                var collection = (System.Collections.IList)value;
                var all = new List<object>();
                for (int i = 0; i < collection.Count; i++)
                {
                    all.Add(collection[i]);
                }
                all[newIndex] = item;
                var newCollection = (object[])Activator.CreateInstance(propertyType, collection.Count);
                for (int i = 0; i < newCollection.Length; i++)
                {
                    newCollection[i] = all[i];
                }
                SetPropertyValue(target, propertyName, propertyMetadata, newCollection, value, null);
            }
        }

        /// <summary>
        /// The new root is created before the panel is cleared. Only a UIElement is added, so a
        /// null or non-UI object leaves the panel empty. continueActions(false) then runs
        /// synchronously.
        /// </summary>
        public void ReplaceRootItem(             
            object container,
            string type,
            TypeDescriptionContext context,
            Action<bool> continueActions)
        {
            var newItem = CreateObject(type, container, context, null);
            var panel = (System.Windows.Controls.Panel)container;
            if (panel.Children.Count > 0)
            {
                var root = panel.Children[0];
            }
            panel.Children.Clear();
            if (newItem is System.Windows.UIElement)
            {
                panel.Children.Add((System.Windows.UIElement)newItem);
            }
            continueActions(false);
        }

        /// <summary>
        /// Lists remove in place. Arrays are rebuilt one shorter, so [a,b,c] with index 0 removed
        /// becomes [b,c]. An out-of-range index throws ArgumentOutOfRangeException from
        /// List.RemoveAt.
        /// </summary>
        public void RemoveItemFromCollection(             
            string propertyName,
            TypeDescriptionMetadata propertyMetadata,
            object target,
            int oldIndex)
        {
            var value = GetPropertyValue(target, propertyName);
            var propertyType = GetPropertyType(target, propertyName);
            var elementType = propertyType.GetElementType();
            if (value is System.Collections.IList && (value is System.Array) == false)
            {
                ((System.Collections.IList)value).RemoveAt(oldIndex);
            }
            else if (value is System.Array)
            {
                var collection = (System.Collections.IList)value;
                var all = new List<object>();
                for (int i = 0; i < collection.Count; i++)
                {
                    all.Add(collection[i]);
                }
                all.RemoveAt(oldIndex);
                var newCollection = (object[])Activator.CreateInstance(propertyType, collection.Count - 1);
                for (int i = 0; i < newCollection.Length; i++)
                {
                    newCollection[i] = all[i];
                }
                SetPropertyValue(target, propertyName, propertyMetadata, newCollection, value, null);
            }
        }

        /// <summary>
        /// Empties the panel and continues synchronously with false, the same as ClearContainer.
        /// </summary>
        public void RemoveRootItem(             
            object container,
            TypeDescriptionContext context,
            Action<bool> continueActions)
        {
            var panel = (System.Windows.Controls.Panel)container;
            if (panel.Children.Count > 0)
            {
                var root = panel.Children[0];
            }
            panel.Children.Clear();
            continueActions(false);
        }

        /// <summary>
        /// Every write above takes effect immediately through reflection, and this method does
        /// nothing.
        /// </summary>
        public void FlushChanges(object container)
        {
        }

        /// <summary>
        /// Emitted handlers call this with their baked-in id. Ids already removed by DisposeHandler
        /// are ignored silently.
        /// </summary>
        static void HandleArgs(object sender, string delegateId, object args) {
            if (_callbacks.ContainsKey(delegateId))
            {
                _callbacks[delegateId](sender, args);
            }
        }

        /// <summary>
        /// The emitted method takes (object, object) and calls HandleArgs(sender, id, args).
        /// CreateDelegate binds it to handler types shaped void(object, SomeArgs) where SomeArgs is
        /// a reference type, and a null is returned when the handler type doesn't resolve. Every
        /// call registers a new GUID, even for a callback already registered. eventName, converted
        /// to Pascal case, only names the method "On" + eventName.
        /// </summary>
        public object CreateHandler(             
            string eventName,
            string eventHandlerTypeName,
            string eventArgsTypeName,
            TypeDescriptionContext context,
            Action<object, object> callback)
        {
            eventName = TypeDescriptionMetadata.ToPascal(eventName);
            var objectType = GetTypeFromName(eventHandlerTypeName, context);
            if (objectType == null)
            {
                return null;
            }
            Type[] arguments = { typeof(object), typeof(object)};
            var id = System.Guid.NewGuid().ToString();
            _callbacks[id] = callback;
            
            
            var handleArgs = typeof(WPFComponentRendererAdapter).GetMethod("HandleArgs", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);

            // Using this class as the owner lets the dynamic method call the non-public static
            // HandleArgs.
            var method = new System.Reflection.Emit.DynamicMethod("On" + eventName, typeof(void), arguments, typeof(WPFComponentRendererAdapter));
            var iLGenerator = method.GetILGenerator();
            var callbackId = iLGenerator.DeclareLocal(typeof(string));
            // Stores the id string in a local and loads it between the two arguments, matching the
            // parameter order of HandleArgs.
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldstr, id);
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Stloc, callbackId);                          
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_0);
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldloc, callbackId);
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ldarg_1);
            iLGenerator.EmitCall(System.Reflection.Emit.OpCodes.Call, handleArgs, null);
            iLGenerator.Emit(System.Reflection.Emit.OpCodes.Ret);
            return method.CreateDelegate(objectType);
            
        }

        /// <summary>
        /// Compares with delegate equality, meaning the same target and method. Only one matching
        /// entry is removed per call, so a callback registered twice keeps one live entry.
        /// </summary>
        public void DisposeHandler(Action<object, object> callback)
        {
            string id = null;
            foreach (var pair in _callbacks)
            {
                if (pair.Value == callback) {
                    id = pair.Key;
                }
            }
            if (id != null) {
                _callbacks.Remove(id);
            }
        }

        public void DestroyObject(object obj)
        {
        }

        /// <summary>
        /// Converts the name to Pascal case and finds a public method by name. GetMethod throws
        /// AmbiguousMatchException when the name is overloaded. onFinished gets null if no method
        /// is found. An exception from the invoked method propagates and onFinished is never
        /// called.
        /// </summary>
        public void ExecuteMethod(object target, string methodName, object[] argumentValues, TypeDescriptionMetadata[] argumentMetadata, System.Action<object> onFinished)
        {
            methodName = TypeDescriptionMetadata.ToPascal(methodName);
            var method = target.GetType().GetMethod(methodName);
            object result = null;
            if (method != null)
            {
                result = method.Invoke(target, argumentValues);
            }
            onFinished(result);
        }

        #endregion
        #region IComponentRendererAdapter Serialization

        /// <summary>
        /// Null passes through as null; anything else must be a Brush for the cast.
        /// </summary>
        public object SerializeBrush(object value)
        {
            if (value == null) return null;
            return Synetors.CSSColorUtil.BrushToString((System.Windows.Media.Brush)value);
        }
        public object SerializeColor(object value)
        {
            if (value == null) return null;
            return Synetors.CSSColorUtil.ColorToString((System.Windows.Media.Color)value);
        }

        /// <summary>
        /// Joins the brushes with ", ", so two brushes give "first, second" and an empty collection
        /// gives "".
        /// </summary>
        public object SerializeBrushCollection(object value)
        {
            if (value == null) return null;
            string result = "";
            var collection = (BrushCollection)value;
            bool first = true;
            foreach (var brush in collection)
            {
                if (first) first = false;
                else result += ", ";
                result += SerializeBrush(brush);
            }
            return result;
        }

        /// <summary>
        /// The pixel variants share the plain serializers, so their output shape is the same.
        /// </summary>
        public object SerializePixelPoint(object value)
        {
            return SerializePoint(value);
        }

        /// <summary>
        /// Produces a map with numeric "x" and "y" entries. The value must be a boxed Point, and
        /// null throws on unboxing.
        /// </summary>
        public object SerializePoint(object value)
        {
            var point = (System.Windows.Point)value;
            return new JsonDictionaryObject
            {
                { "x", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = point.X
                }},
                { "y", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = point.Y
                }}
            };
        }

        public object SerializePixelSize(object value)
        {
            return SerializeSize(value);
        }

        /// <summary>
        /// Produces a map with numeric "width" and "height" entries taken from a boxed Size.
        /// </summary>
        public object SerializeSize(object value)
        {
            var size = (System.Windows.Size)value;
            return new JsonDictionaryObject
            {
                { "width", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = size.Width
                }},
                { "height", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = size.Height
                }}
            };
        }

        public object SerializePixelRect(object value)
        {
            return SerializeRect(value);
        }

        /// <summary>
        /// Produces left, top, width and height. Rect.Empty gives positive infinity for left and
        /// top and negative infinity for width and height.
        /// </summary>
        public object SerializeRect(object value)
        {
            var rect = (System.Windows.Rect)value;
            return new JsonDictionaryObject
            {
                { "left",   new JsonDictionaryValue() { 
                    Type =JsonDictionaryValueType.NumberValue,
                    Value =  rect.Left
                }},
                { "top", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value =  rect.Top
                }},
                { "width", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = rect.Width
                }},
                { "height", new JsonDictionaryValue() { 
                    Type = JsonDictionaryValueType.NumberValue,
                    Value = rect.Height
                }},
            };
        }
        /// <summary>
        /// The counterpart of CreateColorCollection, joining the colors with ", " as the brush
        /// serializer does.
        /// </summary>
        public object SerializeColorCollection(object value)
        {
            if (value == null) return null;
            string result = "";
            var collection = (System.Collections.ObjectModel.ObservableCollection<System.Windows.Media.Color>)value;
            bool first = true;
            foreach (var color in collection)
            {
                if (first) first = false;
                else result += ", ";
                result += Synetors.CSSColorUtil.ColorToString(color);
            }
            return result;
        }

        /// <summary>
        /// The inverse of the setter's millisecond conversion: 1.5 seconds serializes as 1500.
        /// </summary>
        public object SerializeTimespan(object value)
        {            
            if (value == null) return null;
            return ((System.TimeSpan)value).TotalMilliseconds;
        }

        /// <summary>
        /// Uses the invariant culture so decimals always use ".", so {1.5, 2} becomes "1.5, 2" in
        /// any locale.
        /// </summary>
        public object SerializeDoubleCollection(object value)
        {
            if (value == null) return null;
            string result = "";
            var collection = (System.Windows.Media.DoubleCollection)value;
            bool first = true;
            foreach (var double_value in collection)
            {
                if (first) first = false;
                else result += ", ";
                result += double_value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            return result;
        }

        /// <summary>
        /// Copies a list or array into a new object[] in index order. Null and non-list values both
        /// return null.
        /// </summary>
        public object[] PublicCollectionAsObjectArray(object collection)
        {
            if (collection == null) return null;
            if (collection is System.Collections.IList)
            {
                var asList = (System.Collections.IList)collection;
                var asArray = new object[asList.Count];
                for (int i = 0; i < asList.Count; i++)
                {
                    asArray[i] = asList[i];
                }
                return asArray;
            }
            if (collection is System.Array)
            {
                var asList = (System.Collections.IList)collection;
                var asArray = new object[asList.Count];
                for (int i = 0; i < asList.Count; i++)
                {
                    asArray[i] = asList[i];
                }
                return asArray;
            }
            return null;
        }

        #endregion
    }
}
