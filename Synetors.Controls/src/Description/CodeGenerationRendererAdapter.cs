/*
 * Implements IComponentRendererAdapter so that a description is rendered into a tree of
 * CodeGenerationItemBuilder objects instead of live objects. Created objects are builders,
 * property reads and writes are routed into them, and dotted property paths are walked by creating
 * nested builders on demand; writes to any non-builder object go to the wrapped inner adapter.
 * Collection edits replace array values with new arrays and change lists in place. The container's
 * ChildItems holds the root builder. Events, method calls, disposal and serialization are not
 * recorded: those members do nothing or return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Synetors.Controls.Description;
using System.Collections;
using System.Windows;
using System.Windows.Threading;
using Synetors.Controls;
using System.Threading;
using System.Reflection;
using System.Runtime.CompilerServices;



namespace Synetors.Controls.Description {
	/// <summary>
	/// IComponentRendererAdapter Mock Implementation
	/// </summary>
	internal class CodeGenerationRendererAdapter : IComponentRendererAdapter {
		/// <summary>
		/// Used only by OnUIThread; when null, actions run at once.
		/// </summary>
		Dispatcher _dispatcher;
		CodeGenerationTargetPlatforms _platform;

		/// <summary>
		/// Receives the SetPropertyValue calls whose target is not a builder; no other member uses
		/// it.
		/// </summary>
		IComponentRendererAdapter _innerAdapter;
		public CodeGenerationRendererAdapter(CodeGenerationTargetPlatforms platform, IComponentRendererAdapter innerAdapter, Dispatcher dispatcher)
		{
			_innerAdapter = innerAdapter;
			_platform = platform;
			_dispatcher = dispatcher;
		}

		/// <summary>
		/// Resolves a description type name to a CLR type and caches the result by name. Lookups
		/// are tried in this order: the "_qualifiedName" metadata through Type.GetType, then
		/// assemblies whose names contain "Synetors", then types in a namespace starting with
		/// "System".
		/// </summary>
		internal Type GetTypeFromName(string type, TypeDescriptionContext context)
		{
			TypeDescriptionMetadata meta = context.GetMetadata(type, "_qualifiedName");

			// The cache is keyed by the name passed in, so a lookup with the "Description" suffix
			// has its own entry.
			if (_qualifiedNames.ContainsKey(type))
			{
				return _qualifiedNames[type];
			}

			if (meta != null) {
				string nameStr = meta.SpecificExternalType;
				// Without an assembly-qualified name, Type.GetType searches only the calling
				// assembly and the core library, so the assembly scan below covers the rest.
				Type result = Type.GetType(nameStr);

				#region MSBuild/PreComp
				// A type found this way is dropped when its assembly's full name contains the
				// excluded marker, which sends the lookup on to the scan.
				if (result != null && result.Assembly != null && result.Assembly.FullName.Contains(".Excel"))
				{
				    result = null;
				}
				#endregion

				if (result == null) {
				// iterate over all assemblies in the app domain and look for a type with the same name
					foreach (Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies()) {
						if (asm.FullName.Contains("Synetors")) {
						#region MSBuild/PreComp
							if (asm.FullName.Contains(".Excel"))
							{
							    continue;
							}
						#endregion
							try {
								// GetTypes can throw for an assembly whose types do not all load;
								// the empty catch skips that assembly and moves on.
								foreach (Type t in asm.GetTypes()) {
									if (t.FullName == nameStr) {
										// Only matches found by scanning are cached; a type
										// returned by Type.GetType is not stored.
										_qualifiedNames[type] = t;
										return t;
									}
								}
							}
							catch { }
						}
					}
				}

				// Null when neither Type.GetType nor the scan matched the full name; the System
				// fallback is not tried in this branch.
				return result;
			} else {
				// Without metadata the simple type name is matched, so when several types share
				// that name, the first in assembly and type enumeration order is returned.
				foreach (Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies()) {
					if (asm.FullName.Contains("Synetors"))
					{
					#region MSBuild/PreComp
						if (asm.FullName.Contains(".Excel"))
						{
						    continue;
						}
					#endregion
                        try {
							foreach (Type t in asm.GetTypes()) {
								if (t.Name == type) {
									
									_qualifiedNames[type] = t;
									return t;
								}
							}
						}
						catch { }
					}
				}
				// try one for system namepace
				foreach (Assembly asm in System.AppDomain.CurrentDomain.GetAssemblies()) {				
					try {
						foreach (Type t in asm.GetTypes()) {
							// The last resort matches any loaded type with this simple name whose
							// namespace starts with "System", across all assemblies.
							if (t.Namespace != null && t.Namespace.StartsWith("System") && t.Name == type) {								
								_qualifiedNames[type] = t;
								return t;
							}
						}
					} catch {}
				}
			}

			return null;
		}

		Dictionary<string, Type> _qualifiedNames = new Dictionary<string, Type>();

		public System.Type GetObjectType(string type, TypeDescriptionContext context)
		{
			return GetTypeFromName(type, context);
		}

		/// <summary>
		/// For example "Axis" is resolved as "AxisDescription" and cached under that name.
		/// </summary>
		public System.Type GetDescriptionObjectType(string type, TypeDescriptionContext context)
		{
			// Appending "Description" to the type and looking for the type
			return GetTypeFromName(type + "Description", context);
		}

		/// <summary>
		/// Returns a List&lt;object&gt; copy, which the collection methods below edit in place;
		/// CreateBrushCollection does the same.
		/// </summary>
		public object CreateColorCollection(object[] colors)
		{
			List<object> result = new List<object>();
			for (int i = 0; i < colors.Length; i++)
			{
				result.Add(colors[i]);
			}
			return result;
		}

		public object CreateBrushCollection(object[] brushes)
		{
			List<object> result = new List<object>();
			for (int i = 0; i < brushes.Length; i++)
			{
				result.Add(brushes[i]);
			}
			return result;
		}

		/// <summary>
		/// Unlike the color and brush versions, this returns an object[], so later edits replace it
		/// with new arrays. Each element must be a boxed double; a boxed int, for example, throws
		/// InvalidCastException on unboxing.
		/// </summary>
		public object CreateDoubleCollection(object[] lengths)
		{
			List<object> result = new List<object>();
			for (int i = 0; i < lengths.Length; i++)
			{
				result.Add((object)((double)lengths[i]));
			}
			return result.ToArray();
		}

		/// <summary>
		/// Every created object is a builder for the given type on this adapter's platform.
		/// </summary>
		public object CreateObject(string type, object container, TypeDescriptionContext context, string nameContext)
		{
			return new CodeGenerationItemBuilder(_platform, type, context, container);
		}

		/// <summary>
		/// Enum values stay as their original strings; no conversion takes place.
		/// </summary>
		public object CoerceToEnum(string type, TypeDescriptionContext context, string value)
		{
			return value;
		}

		/// <summary>
		/// Runs the action synchronously when there is no dispatcher or the caller is already on
		/// the dispatcher's thread; otherwise it is queued with BeginInvoke and this method returns
		/// before the action runs.
		/// </summary>
		public void OnUIThread(object container, Action action)
		{
			if (_dispatcher == null) {
				action();
				return;
			}

			if (_dispatcher.Thread == Thread.CurrentThread)
			{
				action();
				return;
			}

			_dispatcher.BeginInvoke(DispatcherPriority.Normal, action);
		}

		#region SetOrUpdateCollectionOnTarget

		/// <summary>
		/// If the target has no collection yet, a new list with a copy of the items is stored.
		/// Otherwise the existing list is cleared and refilled in place, so anyone holding that
		/// list sees the change. An existing array has a fixed size, so a new array is stored instead.
		/// </summary>
		public void SetOrUpdateCollectionOnTarget(object container, string propertyName, TypeDescriptionMetadata propertyMetadata, TypeDescriptionContext context, object target, object value)
		{

			// The read goes through GetPropertyValue, so a dotted name is resolved through nested
			// builders; value must implement IList in both branches.
			object oldValue = GetPropertyValue(target, propertyName);
			
			if (oldValue == null)
			{
				List<object> newValue = new List<object>();

			    var valArray = (IList)value;
				for (int i = 0; i < valArray.Count; i++)
				{
					newValue.Add(valArray[i]);
				}

				SetPropertyValue(target, propertyName, propertyMetadata, newValue, null, null);
			} else {
				// modify in place
                var valArray = (IList)value;
			    if (oldValue is Array)
			    {
			        var newArray = new object[valArray.Count];
			        for (int i = 0; i < newArray.Length; i++)
			        {
			            newArray[i] = valArray[i];
			        }

			        // The old array is passed as oldValue; a builder target ignores it, and other
			        // targets hand it to the inner adapter.
			        SetPropertyValue(target, propertyName, propertyMetadata, newArray, oldValue, null);
			        return;
			    }
			    var existingArray = (IList)oldValue;
				existingArray.Clear();
				for (int i = 0; i < valArray.Count; i++)
				{
					existingArray.Add(valArray[i]);
				}
			}
		}

		#endregion SetOrUpdateCollectionOnTarget

		/// <summary>
		/// A frozen Freezable cannot be modified, so the path-walking methods put a new nested
		/// builder in its place instead of descending into it.
		/// </summary>
		bool IsFrozen(object val)
		{
		    return (val != null) && (val is Freezable f && f.IsFrozen);
		}

		/// <summary>
		/// The target must be a builder; the cast throws for any other object.
		/// </summary>
		public void OnPendingRef(object target, string propertyName, TypeDescriptionMetadata propertyMetadata, DescriptionRef sourceRef)
		{
			((CodeGenerationItemBuilder)target).OnPendingRef(propertyName, propertyMetadata, sourceRef);
		}

		/// <summary>
		/// Walks a dotted path one segment per loop. For "Axis.Title.Text": a non-frozen "Axis"
		/// value becomes the target, otherwise a new nested builder is created from metadata and
		/// stored under "Axis"; the same then happens for "Title", and "Text" is stored on the last
		/// builder.
		/// </summary>
		public void SetPropertyValue([MutableParameter]object target, [MutableParameter]string propertyName, TypeDescriptionMetadata propertyMetadata, object value, object oldValue, DescriptionRef sourceRef)
		{
			if (!(target is CodeGenerationItemBuilder))
			{
				_innerAdapter.SetPropertyValue(target, propertyName, propertyMetadata, value, oldValue, sourceRef);
				return;
			}

			while (propertyName.Contains("."))
			{

				string[] allParts = propertyName.Split('.');
				object nextLevel = GetPropertyValue(target, allParts[0]);

				if (nextLevel != null && !IsFrozen(nextLevel))
				{
					// Rebuilds the path without its first segment, so "A.B.C" becomes "B.C".
					propertyName = "";
					for (int i = 1; i < allParts.Length; i++)
					{
						if (i > 1)
						{
							propertyName += ".";
						}
						propertyName += allParts[i];
					}

					target = nextLevel;
					continue;
				}
				// The recursive call stores the new builder under the first segment, which has no
				// dot, so it does not loop again. Intermediate targets are cast to builders, so
				// each segment before the last must resolve to one.
				nextLevel = ((CodeGenerationItemBuilder)target).CreateSubObjectForProperty(allParts[0]);
				SetPropertyValue(target, allParts[0], propertyMetadata, nextLevel, null, sourceRef);					

				propertyName = "";
				for (int i = 1; i < allParts.Length; i++)
				{
					if (i > 1)
					{
						propertyName += ".";
					}
					propertyName += allParts[i];
				}

				target = nextLevel;
			}

			((CodeGenerationItemBuilder)target).SetPropertyValue(propertyName, propertyMetadata, value, sourceRef);
		}

		/// <summary>
		/// Walks a dotted path like SetPropertyValue, but a missing segment gets a fresh builder
		/// that is never stored, so the read returns null and leaves the target unchanged.
		/// </summary>
		public object GetPropertyValue([MutableParameter]object target, [MutableParameter]string propertyName)
		{
			while (propertyName.Contains("."))
			{

				string[] allParts = propertyName.Split('.');
				object nextLevel = GetPropertyValue(target, allParts[0]);
				if (nextLevel == null)
				{
					nextLevel = ((CodeGenerationItemBuilder)target).CreateSubObjectForProperty(allParts[0]);

					propertyName = "";
					for (int i = 1; i < allParts.Length; i++)
					{
						if (i > 1)
						{
							propertyName += ".";
						}
						propertyName += allParts[i];
					}

					target = nextLevel;
				} else {
					propertyName = "";
					for (int i = 1; i < allParts.Length; i++) {
						if (i > 1) {
							propertyName += ".";
						}
						propertyName += allParts[i];
					}

					target = nextLevel;
				}
			}

			return ((CodeGenerationItemBuilder)target).GetPropertyValue(propertyName);
		}

		/// <summary>
		/// The root is the first child item, or null when the container is empty; the container
		/// must be a CodeGenerationContainer or the cast throws.
		/// </summary>
		public object GetRootObject(object container)
		{
			CodeGenerationContainer cgc = (CodeGenerationContainer)container;
			if (cgc.ChildItems.Count > 0)
			{
				return cgc.ChildItems[0];
			}

			return null;
		}

		/// <summary>
		/// Clears synchronously and calls continueAction with false before returning.
		/// </summary>
		public void ClearContainer(object container, TypeDescriptionContext context, Action<bool> continueAction)
		{
			CodeGenerationContainer cgc = (CodeGenerationContainer)container;

			cgc.ChildItems.Clear();
			continueAction(false);
		}

		/// <summary>
		/// Calls forItem for each element of an array or list value; a null or non-collection value
		/// calls it for none. Array values must be object[] for the cast.
		/// </summary>
		public void ForPropertyValueItem(object target, string propertyName, Action<object> forItem)
		{
			object val = GetPropertyValue(target, propertyName);
		    switch (val)
		    {
		        case Array arr:
		        {
		            object[] list = (object[])val;
		            for (int i = 0; i < list.Length; i++)
		            {
		                forItem(list[i]);
		            }

		            break;
		        }
		        case IList list:
		        {
		            for (int i = 0; i < list.Count; i++)
		            {
		                forItem(list[i]);
		            }

		            return;
		        }
		    }
		}


		/// <summary>
		/// An array cannot be emptied in place, so it is replaced with null through
		/// SetPropertyValue; a list is cleared in place; any other value is left unchanged.
		/// </summary>
		public void ClearCollection(object target, string propertyName, TypeDescriptionMetadata metadata)
		{
			object val = GetPropertyValue(target, propertyName);
		    switch (val)
		    {
		        case Array _:
		            // we need to set it to something.
		            this.SetPropertyValue(target, propertyName, metadata, null, val, null);
		            break;
		        case IList list:
		            list.Clear();
		            return;
		    }
		}

		/// <summary>
		/// An array is copied to a list, the item is inserted, and the result is stored as a new
		/// array one element longer: [a, b] with index 1 and item x becomes [a, x, b]. A list gets
		/// the item inserted in place. newIndex must lie between 0 and the count or Insert throws;
		/// a null value adds nothing.
		/// </summary>
		public void AddItemToCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int newIndex, object item)
		{
			object val = GetPropertyValue(target, propertyName);
		    switch (val)
		    {
		        case Array _:
		        {
		            IList array = (IList)val;
		            List<object> list = new List<object>();
		            for (int i = 0; i < array.Count; i++)
		            {
		                list.Add(array[i]);
		            }

		            list.Insert(newIndex, item);
                    var newArray = new object[array.Count + 1] ;
		            for (int i = 0; i < newArray.Length; i++)
		            {
		                newArray[i] = list[i];
		            }

		            SetPropertyValue(target, propertyName, propertyMetadata, newArray, val, null);
		            break;
		        }
		        case IList list:
		            list.Insert(newIndex, item);
		            break;
		    }
		}

		/// <summary>
		/// Walks the path like SetPropertyValue, creating and storing nested builders as needed,
		/// then removes the last segment from the final builder, so resetting a deep path can leave
		/// new empty builders behind.
		/// </summary>
		public void ResetPropertyOnTarget(object container, [MutableParameter]string propertyName, TypeDescriptionMetadata propertyMetadata, [MutableParameter]object target)
		{

			while (propertyName.Contains("."))
			{

				string[] allParts = propertyName.Split('.');
				var nextLevel = GetPropertyValue(target, allParts[0]);
				if (nextLevel != null && !IsFrozen(nextLevel))
				{
					propertyName = "";
					for (int i = 1; i < allParts.Length; i++)
					{
						if (i > 1)
						{
							propertyName += ".";
						}
						propertyName += allParts[i];
					}

					target = nextLevel;
				} else {
					nextLevel = ((CodeGenerationItemBuilder)target).CreateSubObjectForProperty(allParts[0]);
					SetPropertyValue(target, allParts[0], propertyMetadata, nextLevel, null, null);

					propertyName = "";
					for (int i = 1; i < allParts.Length; i++)
					{
						if (i > 1)
						{
							propertyName += ".";
						}
						propertyName += allParts[i];
					}

					target = nextLevel;
				}
			}

			((CodeGenerationItemBuilder)target).ResetPropertyValue(propertyName, propertyMetadata);
		}

		/// <summary>
		/// Uses the same copy-and-replace approach as AddItemToCollection but keeps the length;
		/// newIndex must be an existing index.
		/// </summary>
		public void ReplaceItemInCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int newIndex, object item)
		{
			object val = GetPropertyValue(target, propertyName);
		    switch (val)
		    {
		        case Array _:
		        {
		            IList array = (IList)val;
		            List<object> list = new List<object>();
		            for (int i = 0; i < array.Count; i++)
		            {
		                list.Add(array[i]);
		            }

		            list[newIndex] = item;
		            var newArray = new object[array.Count];
		            for (int i = 0; i < newArray.Length; i++)
		            {
		                newArray[i] = list[i];
		            }

		            SetPropertyValue(target, propertyName, propertyMetadata, newArray, val, null);
		            break;
		        }
		        case IList list:
		            list[newIndex] = item;
		            break;
		    }
		}

		/// <summary>
		/// The new root builder becomes the container's only child.
		/// </summary>
		public void ReplaceRootItem(object container, string type, TypeDescriptionContext context, Action<bool> continueAction)
		{
			object item = this.CreateObject(type, container, context, null);
			// reseting the root for the container
			CodeGenerationContainer cgc = (CodeGenerationContainer)container;
			cgc.ChildItems.Clear();
			cgc.ChildItems.Add((CodeGenerationItemBuilder)item);
			continueAction(false);
		}

		/// <summary>
		/// An array is copied to a list, the index is removed, and the result is stored as an array
		/// one element shorter; a list loses the item in place. oldIndex must be an existing index.
		/// </summary>
		public void RemoveItemFromCollection(string propertyName, TypeDescriptionMetadata propertyMetadata, object target, int oldIndex)
		{

			object val = GetPropertyValue(target, propertyName);
		    switch (val)
		    {
		        case Array _:
		        {
		            IList array = (IList)val;
		            List<object> list = new List<object>();
		            for (int i = 0; i < array.Count; i++)
		            {
		                list.Add(array[i]);
		            }

		            list.RemoveAt(oldIndex);
		            var newArray = new object[array.Count - 1];
		            for (int i = 0; i < newArray.Length; i++)
		            {
		                newArray[i] = list[i];
		            }

		            SetPropertyValue(target, propertyName, propertyMetadata, newArray, val, null);
		            break;
		        }
		        case IList list:
		            list.RemoveAt(oldIndex);
		            break;
		    }
		}

		/// <summary>
		/// Leaves the container empty, so GetRootObject returns null afterwards.
		/// </summary>
		public void RemoveRootItem(object container, TypeDescriptionContext context, Action<bool> continueAction)
		{
			// reseting the root for the container
			CodeGenerationContainer cgc = (CodeGenerationContainer)container;
			cgc.ChildItems.Clear();
			continueAction(false);
		}

		public void FlushChanges(object container)
		{
			// do nothing
		}

		public void SetHandler(object target, string eventName, TypeDescriptionMetadata eventMetadata, string argsType, TypeDescriptionContext context, Action<object> callback)
		{
			// do nothing
		}

		public object CreateHandler(string eventName, string eventHandlerTypeName, string eventArgsTypeName, TypeDescriptionContext context, Action<object, object> callback)
		{
			return null;
		}

		public void DisposeHandler(Action<object, object> callback)
		{
			// do nothing
		}

		public void DestroyObject(object obj)
		{
			// do nothing
		}
		/// <summary>
		/// The value callback is never invoked.
		/// </summary>
		public void ExecuteMethod(object target, string methodName, object[] argumentValues, TypeDescriptionMetadata[] argumentMetadata, Action<object> value)
		{
			// do nothing
		}

		/// <summary>
		/// Every Serialize method in this class returns null, whatever it is given.
		/// </summary>
		public object SerializeBrush(object value)
		{
			return null;
		}

		public object SerializeColor(object value)
		{
			return null;
		}

		public object SerializeBrushCollection(object value)
		{
			return null;
		}

		public object SerializePoint(object value)
		{
			return null;
		}

		public object SerializeSize(object value)
		{
			return null;
		}

		public object SerializeRect(object value)
		{
			return null;
		}

		public object SerializePixelPoint(object value)
		{
			return null;
		}

		public object SerializePixelSize(object value)
		{
			return null;
		}

		public object SerializePixelRect(object value)
		{
			return null;
		}

		public object SerializeColorCollection(object value)
		{
			return null;
		}

		public object SerializeTimespan(object value)
		{
			return null;
		}

		public object SerializeDoubleCollection(object value)
		{
			return null;
		}

		/// <summary>
		/// Copies any list or array into a new object[]; null and any other value give null.
		/// </summary>
		public object[] PublicCollectionAsObjectArray(object value)
		{
			if (value == null)
			{
				return null;
			}
			if (value is IList)
			{
				IList lst = (IList)value;
				object[] arr = new object[lst.Count];
				for (int i = 0; i < lst.Count; i++)
				{
					arr[i] = lst[i];
				}
				return arr;
			}
			if (value is Array)
			{
				IList arr = (IList)value;
				object[] arrO = new object[arr.Count];
				for (int i = 0; i < arr.Count; i++)
				{
					arrO[i] = arr[i];
				}
				return arrO;
			}
			return null;
		}
	}

}
