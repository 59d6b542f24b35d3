/*
 * Renders JSON-described component trees into WPF panel containers and keeps the live objects in
 * step with later changes. LoadJson and its overlay and delta variants parse the JSON into
 * description trees. RenderHelper records each container's pending render, and RenderCore, running
 * through the adapter's UI-thread hook, diffs the new tree against the stored one and feeds the
 * resulting actions into a per-container queue. That queue can pause while the adapter finishes
 * root operations asynchronously. Named refs connect description properties to user or system
 * values supplied separately, and list-change messages edit those data sources in place while
 * keeping uuid item maps used to resolve embedded refs. ExecuteMethod calls methods on rendered
 * components with JSON-described arguments, and ToJson writes the stored descriptions back out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Synetors.Shared;
using System.Windows.Controls;


namespace Synetors.Controls.Description
{
	[DontHide]
	[DontObfuscate]	
	[TSImportModule("igniteui-core/ComponentRendererAdapter", "ComponentRendererAdapter")]
	public partial class ComponentRenderer
	{
		/// <summary>
		/// Passed into the TypeDescriptionContext by the constructor and used wherever a
		/// platform-specific property name is needed, such as GetPlatformPropertyName,
		/// GetTargetValue and the property-updating actions.
		/// </summary>
		internal TypeDescriptionPlatform Platform;

		[DontObfuscate]
		internal static ComponentRenderer DefaultInstance { get; set; }

		[DontObfuscate]
		internal IComponentRendererAdapter Adapter { get; set; }

		/// <summary>
		/// ToJson needs this provider to write the "refs" section. While it is null, ToJson records
		/// an error and returns null.
		/// </summary>
		private IComponentRendererSerializationProvider _serializationProvider = null;

		/// <summary>
		/// A plain get/set pair over the field, with no validation and no effect on anything
		/// already serialized.
		/// </summary>
		public IComponentRendererSerializationProvider SerializationProvider
		{
			get
			{
				return _serializationProvider;
			}
			set
			{
				_serializationProvider = value;
			}
		}

		[DontHide]
		[DontObfuscate]
		public delegate string MemberPathTransformer(string memberPath);

		/// <summary>
		/// The result has the shape {"descriptions": {name: tree, ...}, "refs": {...}}, with "refs"
		/// present only when at least one user value exists. getContainerName is called once per
		/// stored container, in the enumeration order of _currentDescription. Errors are reported
		/// through _errors, not by throwing.
		/// </summary>
		public string ToJson(Func<Panel, string> getContainerName)
		{
			// Without a provider an error is recorded and null is returned, instead of an
			// exception being thrown.
			if (_serializationProvider == null)
			{
				_errors.Add("No serialization provider available");
				return null;
			}

			// The builder keeps a tab level for indentation. Each IncreaseTabLevel below has a
			// matching DecreaseTabLevel, and the output stays readable only while they balance.
			DescriptionSerializerBuilder builder = new DescriptionSerializerBuilder();
			DescriptionSerializer ds = new DescriptionSerializer();			
			builder.AppendLine("{");
			builder.IncreaseTabLevel();
			builder.AppendLine("\"descriptions\": {");
			builder.IncreaseTabLevel();
			// The first flag makes each entry after the first start with a comma line, so a single
			// container produces no leading comma.
			bool first = true;
			// Each container's key comes from getContainerName, and a null or empty name becomes
			// "root". Two containers with the same name produce duplicate keys.
			foreach (Panel p in _currentDescription.Keys)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					builder.AppendLine(",");
				}
				Panel keyPanel = p;
				DescriptionTreeNode node = _currentDescription[p];
				string key = "root";
				key = getContainerName(p);
				if (string.IsNullOrEmpty( key ) )
				{
					key = "root";
				}
				// The key is written as it stands, with no escaping, so a name containing a quote
				// character ends up in the JSON unchanged.
				builder.Append("\"" + key + "\"");
				builder.Append(": ");
				// SerializeTree appends the node's JSON straight into the same builder, so each
				// tree follows its key without an intermediate string.
				ds.SerializeTree(Context, node, builder);
			}
			builder.AppendLine("");
			builder.DecreaseTabLevel();
			builder.Append("}");
			// The comma after the descriptions object is written only when a refs section follows,
			// which keeps the JSON valid with and without refs.
			if (_userValues.Count > 0)
			{
				builder.Append(",");
			}
			builder.AppendLine("");
			if (_userValues.Count > 0)
			{
				// The first flag is reused, reset to true for the refs section, so its comma logic
				// starts over.
				first = true;
				builder.AppendLine("\"refs\": {");
				builder.IncreaseTabLevel();
				foreach (string k in _userValues.Keys)
				{
					// Refs the provider cannot serialize are skipped, and the comma logic counts
					// only the ones written.
					if (_serializationProvider.CanSerializeRef(k, _userValues[k]))
					{
						if (first)
						{
							first = false;
						}
						else
						{
							builder.AppendLine(",");
						}
						// The provider writes both the key and the value for one ref into the
						// builder. This class decides only which refs are written and where the
						// commas go.
						_serializationProvider.SerializeRef(builder, k, _userValues[k]);
					}
				}
				builder.AppendLine("");
				builder.DecreaseTabLevel();
				builder.AppendLine("}");
			}
			// Closes the indentation opened for the outer object at the top of the method.
			builder.DecreaseTabLevel();
			builder.AppendLine("}");
			return builder.ToString();
		}

		/// <summary>
		/// Used by ConvertToDescription for Unknown-typed properties. Strings, the listed numeric
		/// types, DateTime and bool are copied into the description as they are, while any other
		/// value goes through ref lookup. Types not listed here, such as char or uint, count as
		/// non-primitive.
		/// </summary>
		private bool IsPrimitiveValue(object v)
		{
			if (v is string)
			{
				return true;
			}
			if ((v is int) || (v is double) || (v is short) || (v is long) || (v is float) || (v is decimal) || (v is byte))
			{
				return true;
			}
			if (v is DateTime)
			{
				return true;
			}
			if (v is bool)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Arrays are checked first, but any array is also IEnumerable, and so is a string, so a
		/// string argument returns true here as well.
		/// </summary>
		private bool IsCollection(object v)
		{
			if (v is System.Array)
			{
				return true;
			}
			if (v is System.Collections.IEnumerable)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// A full load, with isDelta, skipApply and skipCreate all false: each description replaces
		/// what its container shows.
		/// </summary>
		public void LoadJson(string json, Func<string, Panel> getContainer)
		{
			LoadJsonHelper(json, getContainer, null, false, false, false);
		}

		/// <summary>
		/// An overlay load, with isDelta and skipCreate true: existing target objects are attached
		/// to the description instead of being created. getTarget maps each description key to its
		/// existing root object.
		/// </summary>
		public void LoadJsonOverlay(string json, Func<string, Panel> getContainer, Func<string, Object> getTarget)
		{
			LoadJsonHelper(json, getContainer, getTarget, true, false, true);
		}

		/// <summary>
		/// A delta load. The incoming description is merged into the stored tree. With skipApply
		/// true the stored tree changes and existing controls are adopted, but no properties are
		/// pushed to the targets.
		/// </summary>
		public void LoadJsonDelta(string json, Func<string, Panel> getContainer, bool skipApply)
		{
			LoadJsonHelper(json, getContainer, null, true, skipApply, false);
		}

		/// <summary>
		/// When true, LoadJsonHelper does not camel-case member paths, unless a custom transformer
		/// is registered, which turns camel-casing back on.
		/// </summary>
		public bool SkipTransformingMemberPaths { get; set; }

		/// <summary>
		/// Passed to DescriptionTreeBuilder.CreateTreeWithOptions in RenderCore and in
		/// ConvertArgValue, so both rendered trees and method-argument trees keep the JSON key
		/// order when it is set.
		/// </summary>
		public bool PreserveKeyOrder { get; set; }

		/// <summary>
		/// The base returns false. The result sets DescriptionSerializer.ForcePascal in
		/// LoadJsonHelper and the ExecuteMethod variants, and chooses the Pascal property setter in
		/// ConvertToDescription.
		/// </summary>
		protected virtual bool ShouldForcePascal()
		{
			return false;
		}

		/// <summary>
		/// An overridable hook that does nothing here. LoadJsonHelper calls it with true when the
		/// top-level "skipAlterDataCasing" flag is true and with false when the key is missing. A
		/// key present with the value false makes no call at all.
		/// </summary>
		protected virtual void OnSkipAlterDataCasingAltered(bool value)
		{
		}

		/// <summary>
		/// When set, a description that deserializes to a null result is still passed to
		/// RenderHelper, so the container's current content is diffed against an empty description.
		/// </summary>
		public bool AllowNullForRemove { get; set; }
		/// <summary>
		/// Sent to RenderHelper as cleanupUnusedRefs on every load and on Render. When true,
		/// RenderCore calls RemoveUnusedRefs once the diff has been queued.
		/// </summary>
		public bool CleanupUnusedOnRender { get; set; }

		public double SkipSystemRefsClean { get; set; }

		/// <summary>
		/// Filled by LogError and ToJson, mostly when IsProceedOnErrorEnabled turns exceptions into
		/// logged messages. Messages build up across calls until ClearErrors runs.
		/// </summary>
		private List<string> _errors = new List<string>();

		/// <summary>
		/// Keyed by ref name. Each entry says which fields of that data source's items hold dates.
		/// ResolveDateColumnInfo fills it, and an entry is dropped when the ref's user value is
		/// replaced or removed.
		/// </summary>
		private Dictionary<string, DateColumnCache> _dateCacheInfo = new Dictionary<string, DateColumnCache>();

		/// <summary>
		/// Keyed by ref name, then by item uuid (the "___id" property), giving the item object.
		/// "uuid" embedded refs are resolved by searching these maps.
		/// </summary>
		private Dictionary<string, Dictionary<string, object>> _itemMaps = new Dictionary<string, Dictionary<string, object>>();

		/// <summary>
		/// The reverse of _itemMaps, from item object to uuid. RetorneVoEmbeddedRef uses it to turn
		/// a data item back into a uuid embedded ref.
		/// </summary>
		private Dictionary<string, Dictionary<object, string>> _reverseItemMaps = new Dictionary<string, Dictionary<object, string>>();

		private void LogError(string str)
		{
			_errors.Add(str);
		}

		public bool HasErrors()
		{
			return _errors.Count > 0;
		}

		/// <summary>
		/// Returns a copy, so later errors do not appear in an array already handed out.
		/// </summary>
		public string[] GetErrors()
		{
			return _errors.ToArray();
		}

		public void ClearErrors()
		{
			_errors.Clear();
		}

		/// <summary>
		/// Parses the JSON once and handles only a top-level object; any other JSON root does
		/// nothing. Each entry under "descriptions" is deserialized and rendered into the container
		/// getContainer returns for its key. After that, "refs", "refMessages", "modules",
		/// "strings", "onInit" and "onViewInit" are processed in that fixed order.
		/// </summary>
		private void LoadJsonHelper(string json, Func<string, Panel> getContainer, Func<string, Object> getTarget, bool isDelta, bool skipApply, bool skipCreate)
		{
			JsonDictionaryParser par = new JsonDictionaryParser();
			JsonDictionaryItem item = par.Parse(json);
			DescriptionSerializer ds = new DescriptionSerializer();
			// With proceed-on-error enabled, the serializer throws when a description is missing.
			// The try blocks below then catch that and log it in place of a partial result.
			ds.ThrowOnMissingDescription = this.IsProceedOnErrorEnabled;
			ds.ForcePascal = this.ShouldForcePascal();

			Panel lastContainer = null;

			if (item is JsonDictionaryObject)
			{
				JsonDictionaryObject bigobj = (JsonDictionaryObject)item;
				// "skipAlterDataCasing" is read as a boolean. The unguarded cast assumes a JSON
				// true or false.
				if (bigobj.ContainsKey("skipAlterDataCasing"))
				{
					if ( ((bool)((JsonDictionaryValue)bigobj["skipAlterDataCasing"]).Value) == true)
					{
						this.OnSkipAlterDataCasingAltered(true);
					}
				}
				else
				{
					this.OnSkipAlterDataCasingAltered( false );
				}
				string idleRefName = null;
				// An idle ref name is chosen when either key is present. "hasAnimations" on its
				// own selects the default name "AnimationIdleHandler". RenderCore later runs the
				// user value of that name once animations are idle.
				if (bigobj.ContainsKey("animationIdleRef") || bigobj.ContainsKey("hasAnimations"))
				{
					idleRefName = "AnimationIdleHandler";
					if (bigobj.ContainsKey("animationIdleRef"))
					{
						idleRefName = (string)((JsonDictionaryValue)bigobj["animationIdleRef"]).Value;						
					}
				}
				int animationIdleTimeout = 0;
				if (bigobj.ContainsKey("animationIdleTimeout"))
				{
					// The value is unboxed as a double and truncated, so 1500.9 becomes 1500
					// milliseconds. The cast assumes the parser returns numbers as double.
					animationIdleTimeout = (int)((double)((JsonDictionaryValue)bigobj["animationIdleTimeout"]).Value);
				}
				if (bigobj.ContainsKey("descriptions"))
				{
					JsonDictionaryItem dictItem = bigobj["descriptions"];
					if (dictItem is JsonDictionaryObject)
					{
						JsonDictionaryObject dict = (JsonDictionaryObject)dictItem;
						foreach (string k in dict.GetKeys())
						{
							JsonDictionaryItem val = dict[k];

							// A key for which getContainer returns null is skipped, and its
							// description is not deserialized at all.
							Panel c = getContainer(k);							
							if (c != null)
							{
								lastContainer = c;
								// forceToCamel ends up true unless SkipTransformingMemberPaths is
								// set, and registering any custom member path transformer makes it
								// true again.
								bool forceToCamel = false;
								
								forceToCamel = true;
								if (SkipTransformingMemberPaths)
								{
									forceToCamel = false;
								}
								Func<string, string> memberPathTransformer = ResolveCustomMemberPathTransformer();
								if (memberPathTransformer != null)
								{
									forceToCamel = true;
								}
								DescriptionResult res = null;
								if (IsProceedOnErrorEnabled)
								{
									try
									{
										res = ds.DeserializeItem(Context, val, forceToCamel, memberPathTransformer);
									}
									catch (Exception ex)
									{
										LogError("error deserializing item: " + ex.ToString());
										// Returning here ends the whole load: later descriptions
										// and the refs and hook sections after the loop are not
										// processed.
										return;
									}
								}
								else
								{
									res = ds.DeserializeItem(Context, val, forceToCamel, memberPathTransformer);
								}
								// A null result normally means nothing to render. It is still
								// rendered, as a removal, when AllowNullForRemove is set.
								if (res.Result != null || AllowNullForRemove)
								{
									// Overlay mode attaches the renderer to existing targets. The
									// first time a container is seen, a create-only pass renders
									// the description and records the existing target objects
									// against their description ids.
									if (skipCreate && !this.States.ContainsKey(c))
									{
										DescriptionResult resToCreate = null;
										if (this.IsProceedOnErrorEnabled)
										{
											try
											{
												resToCreate = ds.DeserializeItem(Context, val, forceToCamel, memberPathTransformer, true);
											}
											catch (Exception ex)
											{
												LogError("error deserializing item: " + ex.ToString());
												return;
											}
										}
										else
										{
											resToCreate = ds.DeserializeItem(Context, val, forceToCamel, memberPathTransformer, true);
										}

										// RenderHelper creates the ContainerState synchronously
										// before it queues the render, so States[c] just below
										// exists even though RenderCore runs through OnUIThread.
										RenderHelper(resToCreate.Result, c, isDelta, true, this.CleanupUnusedOnRender, idleRefName, animationIdleTimeout);
										// The animation idle handler is queued only once per load,
										// by the first render that runs.
										idleRefName = null;
										// The existing root object for this key comes from the
										// caller. getTarget is called only in overlay mode,
										// because LoadJsonHelper is otherwise given a null
										// delegate.
										object rootTarget = getTarget(k);
										ContainerState state = this.States[c];
										EnsureComponentsOverlay(_currentDescription[c], rootTarget, state, c);
									}
									// The real render for this container, using the caller's
									// isDelta and skipApply. In overlay mode it runs after the
									// create-only pass has registered the existing objects.
									RenderHelper(res.Result, c, isDelta, skipApply, this.CleanupUnusedOnRender, idleRefName, animationIdleTimeout);
									idleRefName = null;
								}

							}

						}
					}
				}

				// Refs and the later sections are applied to the last container that resolved.
				// They are skipped when no container resolved.
				if (bigobj.ContainsKey("refs") && lastContainer != null)
				{
					JsonDictionaryItem val = bigobj["refs"];
					// ProcessRefs is an override point. The base returns false, so by default each
					// ref is provided as a user value: scalars unchanged, arrays as object[],
					// objects as dictionary items.
					if (!ProcessRefs(val))
					{
						if (val is JsonDictionaryObject)
						{
							JsonDictionaryObject dict = (JsonDictionaryObject)val;
							foreach (string k in dict.GetKeys())
							{
								JsonDictionaryItem refVal = dict[k];
								if (refVal is JsonDictionaryValue)
								{
									JsonDictionaryValue refVal2 = (JsonDictionaryValue)refVal;
									// ProvideRefValue runs through OnUIThread and stores the value
									// as a user value under this name.
									ProvideRefValue(lastContainer, k, refVal2.Value);
								}
								else if (refVal is JsonDictionaryArray)
								{
									JsonDictionaryArray refVal2 = (JsonDictionaryArray)refVal;
									// Nested arrays become nested object[] values. When the first
									// element carries "___dateColumnsCache", that list decides
									// which fields are dates.
									object[] valArr = ConvertJSonArrayToObjectArray(refVal2);
									ProvideRefValue(lastContainer, k, valArr);
								}
								else
								{
									// Anything that is neither a value nor an array is cast to an
									// object, so each ref entry is expected to be one of those
									// three JSON forms.
									object val2 = ConvertJsonObjectToObject((JsonDictionaryObject)refVal);
									ProvideRefValue(lastContainer, k, val2);
								}
							}
						}
					}
				}
				if (bigobj.ContainsKey("refMessages") && lastContainer != null)
				{
					JsonDictionaryItem val = bigobj["refMessages"];
					// When the hook returns false, each message is dispatched in array order. Each
					// list message therefore sees the data source as the messages before it left
					// it.
					if (!ProcessRefs(val))
					{
						if (val is JsonDictionaryArray)
						{
							JsonDictionaryArray arr = (JsonDictionaryArray)val;
							if (arr.Items != null && arr.Items.Length > 0)
							{
								for (int i = 0; i < arr.Items.Length; i++)
								{
									Panel messageContainer = lastContainer;
									JsonDictionaryItem msg = arr.Items[i];

									if (msg is JsonDictionaryObject)
									{
										if ( ((JsonDictionaryObject)msg).ContainsKey( "descriptionKey" ) )
										{
											// A message can name another container through its
											// "descriptionKey", which getContainer maps the same
											// way it maps description keys. Without one, the
											// message goes to the last container resolved.
											messageContainer = getContainer( ((JsonDictionaryValue)( (JsonDictionaryObject)msg)["descriptionKey"]).Value.ToString());
										}
									}

									ProcessRefMessage(messageContainer, msg);
								}
							}
						}
					}
				}
				// Modules, strings, onInit and onViewInit each go to an overridable hook that does
				// nothing in this class. They run in this order, after refs and ref messages.
				if (bigobj.ContainsKey("modules") && lastContainer != null)
				{
					JsonDictionaryItem modules = bigobj["modules"];
					ProcessModules(modules);
				}

				if (bigobj.ContainsKey("strings") && lastContainer != null)
				{
					JsonDictionaryItem strings = bigobj["strings"];
					ProcessStrings(strings);
				}
	
				if (bigobj.ContainsKey("onInit") && lastContainer != null)
				{
					JsonDictionaryItem initializers = bigobj["onInit"];
					ProcessOnInit(initializers);
				}
				if (bigobj.ContainsKey("onViewInit") && lastContainer != null)
				{
					JsonDictionaryItem initializers = bigobj["onViewInit"];
					ProcessOnViewInit(initializers);
				}
			}
		}

		/// <summary>
		/// Dispatches on the string in "type". A message with no "type" or an unrecognised one is
		/// ignored without an error, and the cast assumes "type" is a JSON string.
		/// </summary>
		private void ProcessRefMessage(Panel cont, JsonDictionaryItem msg)
		{
			if (msg is JsonDictionaryObject)
			{
				JsonDictionaryObject msgo = (JsonDictionaryObject)msg;
				if (msgo.ContainsKey("type"))
				{
					string msgType = (string)((JsonDictionaryValue)msgo["type"]).Value;
					switch (msgType)
					{
						case "refChanged":
							OnRefChangedMessage(cont, msgo);
							break;
						case "refClearItems":
							OnRefClearItemsMessage(cont, msgo);
							break;
						case "refNotifyInsertItem":
							OnRefNotifyInsertItemMessage(cont, msgo);
							break;
						case "refNotifyRemoveItem":
							OnRefNotifyRemoveItemMessage(cont, msgo);
							break;
						case "refNotifySetItem":
							OnRefNotifySetItemMessage(cont, msgo);
							break;
						case "refNotifyUpdateItem":
							OnRefNotifyUpdateItemMessage(cont, msgo);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Replaces one item of a data source. refName and index are read first, then the old and
		/// new items are decoded with the ref's date cache and given uuid keys. The new item is
		/// registered, written into the data source at the index, and announced when notify methods
		/// exist. Only after that is the old key removed from the maps.
		/// </summary>
		private void OnRefNotifySetItemMessage(Panel cont, JsonDictionaryObject msgo)
		{
			if (!msgo.ContainsKey("refName"))
			{
				return;
			}
			JsonDictionaryItem refName = msgo["refName"];
			if (!(refName is JsonDictionaryValue))
			{
				return;
			}
			string refNamev = (string)((JsonDictionaryValue)refName).Value;
			// -1 stands for a missing or non-numeric index, and such a message is dropped. An
			// explicit negative index other than -1 is passed through.
			int index = -1;
			if (msgo.ContainsKey("index"))
			{
				JsonDictionaryItem reference = msgo["index"];
				if (reference is JsonDictionaryValue)
				{
					if (((JsonDictionaryValue)reference).Value is int)
					{
						index = (int)((JsonDictionaryValue)reference).Value;
					}
					if (((JsonDictionaryValue)reference).Value is double)
					{
						// Math.Round rounds halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
						index = (int)Math.Round((double)((JsonDictionaryValue)reference).Value);
					}
				}
			}
			if (index == -1)
			{
				return;
			}
			object oldItem = null;
			object newItem = null;
			// The date cache is resolved before the items are decoded, so fields listed as dates
			// become DateTime values in both oldItem and newItem.
			DateColumnCache refDsCache = ResolveDateColumnInfo(msgo, refNamev);
			if (msgo.ContainsKey("oldItem"))
			{
				JsonDictionaryItem jitem = msgo["oldItem"];
				// The cast assumes "oldItem" is a JSON object. The decoded result is a fresh
				// dictionary item, not the instance already held in the data source.
				oldItem = ConvertJsonObjectToObject( (JsonDictionaryObject)jitem, refDsCache);
			}
			if (msgo.ContainsKey("newItem"))
			{
				JsonDictionaryItem jitem = msgo["newItem"];
				newItem = ConvertJsonObjectToObject((JsonDictionaryObject)jitem, refDsCache);
			}

			string oldKey = null;
			string newKey = null;
			if (oldItem != null)
			{
				// GetDSItemKey writes a new "___id" onto an item that has none, so the key
				// returned here is also stored on the decoded item.
				oldKey = GetDSItemKey(oldItem);
			}
			if (newItem != null)
			{
				newKey = GetDSItemKey(newItem);
			}

			// Resolved synchronously, without going through OnUIThread, because the data source is
			// edited in place straight after.
			object refValue = ResolveRefValueImmediate(cont, refNamev);
			if (refValue == null)
			{
				//no data source to register against yet.
				return;
			}

			//register the new item under its key in the item map and the reverse map.
			if (_itemMaps.ContainsKey(refNamev))
			{
				// The maps are updated only when they already exist for this ref. That happens
				// after a refChanged or refClearItems message has built them.
				Dictionary<string, object> itemMap0 = _itemMaps[refNamev];
				if (newKey != null)
				{
					itemMap0[newKey] = newItem;
				}
			}
			if (_reverseItemMaps.ContainsKey(refNamev))
			{
				Dictionary<object, string> reverseItemMap0 = _reverseItemMaps[refNamev];
				if (newKey != null && newItem != null)
				{
					reverseItemMap0[newItem] = newKey;
				}
			}
			// The data source is cast to IList<object>, so an ObservableCollection or List built
			// by ToResizableDS is accepted. An index outside 0..Count-1 throws
			// ArgumentOutOfRangeException.
			SetDSItemAtIndex( refValue, index, newItem );

			// HasNotifyMethods is false in this class, so these notifications are built and
			// executed only when it returns true.
			if (HasNotifyMethods)
			{
				// For a root of type "DataGrid" the notify call carries no ref-name argument.
				// Other roots receive the ref name first, then the index and the uuids.
				if ( GetRootDescriptionName( cont ) == "DataGrid" )
				{
					string id = ComponentRendererMethodHelper.Call("notifySetItem")
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = oldKey
						})
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = newKey
						})
						.Return().AsVoid()
						.Build();					
					// The callback ignores the result, so the call is fire-and-forget.
					ExecuteMethod( cont, id, (s) => { } );
				}
				else
				{				
					string id = ComponentRendererMethodHelper.Call("notifySetItem")
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "name",
							Value = refNamev
						})
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = oldKey
						})
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = newKey
						})
						.Return().AsVoid()
						.Build();
					ExecuteMethod( cont, id, (s) => { } );
				}
			}

			// The old key is removed only after the notification, so listeners can still resolve
			// the replaced item by its uuid.
			if (_itemMaps.ContainsKey(refNamev) && oldKey != newKey)
			{
				// The two maps for a ref are created together and removed together everywhere in
				// this class, so indexing the reverse map without a check relies on that pairing.
				Dictionary<string, object> itemMap = _itemMaps[refNamev];
				Dictionary<object, string> reverseItemMap = _reverseItemMaps[refNamev];

				//clear the old key and reverse-key.
				object oldKeyObj = null;
				// The reverse map is keyed by the instance registered earlier, not by the freshly
				// decoded oldItem, so that instance is looked up through the forward map first.
				if (oldKey != null && itemMap.ContainsKey(oldKey))
				{
					oldKeyObj = itemMap[oldKey];
				}
				if (oldKeyObj != null && reverseItemMap.ContainsKey(oldKeyObj))
				{
					reverseItemMap.Remove(oldKeyObj);
				}
				if (oldKey != null && itemMap.ContainsKey(oldKey))
				{
					itemMap.Remove(oldKey);
				}
			}

		}

		/// <summary>
		/// Removes the item at index from the data source, then drops the removed item or items
		/// from the uuid maps. "oldItem" may be a single object or an array, but in both cases only
		/// the one position at index is removed from the data source.
		/// </summary>
		private void OnRefNotifyRemoveItemMessage(Panel cont, JsonDictionaryObject msgo)
		{
			if (!msgo.ContainsKey("refName"))
			{
				return;
			}
			JsonDictionaryItem refName = msgo["refName"];
			if (!(refName is JsonDictionaryValue))
			{
				return;
			}
			string refNamev = (string)((JsonDictionaryValue)refName).Value;
			int index = -1;
			if (msgo.ContainsKey("index"))
			{
				JsonDictionaryItem reference = msgo["index"];
				if (reference is JsonDictionaryValue)
				{
					if (((JsonDictionaryValue)reference).Value is int)
					{
						index = (int)((JsonDictionaryValue)reference).Value;
					}
					if (((JsonDictionaryValue)reference).Value is double)
					{
						index = (int)Math.Round((double)((JsonDictionaryValue)reference).Value);
					}
				}
			}
			if (index == -1)
			{
				return;
			}
			object oldItem = null;
			object[] oldItems = null;
			bool isMulti = false;
			// The date cache matters here only in that decoding the old items needs it, which lets
			// their keys be recomputed the same way.
			DateColumnCache refDsCache = ResolveDateColumnInfo(msgo, refNamev);
			if (msgo.ContainsKey("oldItem"))
			{
				JsonDictionaryItem jitem = msgo["oldItem"];
				// An array in "oldItem" marks a multi-item removal, and each element is decoded on
				// its own for the key cleanup below.
				if (jitem is JsonDictionaryArray)
				{
					isMulti = true;
					JsonDictionaryArray arr = (JsonDictionaryArray)jitem;
					oldItems = new object[arr.Items.Length];
					for (int i = 0; i < arr.Items.Length; i++)
					{
						JsonDictionaryItem ji0 = arr.Items[i];
						oldItems[i] = ConvertJsonObjectToObject((JsonDictionaryObject)ji0, refDsCache);
					}
				}
				else
				{
					// A single old item is also wrapped in a one-element array, so the cleanup
					// loop below handles both forms the same way.
					oldItem = ConvertJsonObjectToObject((JsonDictionaryObject)msgo["oldItem"], refDsCache);
					oldItems = new object[1];
					oldItems[0] = oldItem;
				}
			}

			string oldKey = null;
			// A multi-item removal has no single key, so the notify call carries a null uuid.
			if (!isMulti && oldItem != null)
			{
				oldKey = GetDSItemKey(oldItem);
			}

			object refValue = ResolveRefValueImmediate(cont, refNamev);
			if (refValue == null)
			{
				//no data source to register against yet.
				return;
			}

			// RemoveAt shifts every later item down by one. An index outside the list throws
			// ArgumentOutOfRangeException.
			RemoveDSItemAtIndex(refValue, index);

			if (HasNotifyMethods)
			{
				if ( GetRootDescriptionName( cont ) == "DataGrid" )
				{
					string id = ComponentRendererMethodHelper.Call("notifyRemoveItem")
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = oldKey
						})
						.Return().AsVoid()
						.Build();					
					ExecuteMethod( cont, id, (s) => { } );
				}
				else
				{				
					string id = ComponentRendererMethodHelper.Call("notifyRemoveItem")
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "name",
							Value = refNamev
						})
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = oldKey
						})
						.Return().AsVoid()
						.Build();
					ExecuteMethod( cont, id, (s) => { } );
				}
			}

			//clear the item maps
			if (_itemMaps.ContainsKey(refNamev))
			{
				// Both maps are present or absent together, so the reverse map is indexed directly
				// once the forward map is found.
				Dictionary<string, object> itemMap = _itemMaps[refNamev];
				Dictionary<object, string> reverseItemMap = _reverseItemMaps[refNamev];
				// Each removed item's key is recomputed. An item without "___id" is given a new
				// Guid by GetDSItemKey, so it matches no existing entry.
				for (int i = 0; oldItems != null && i < oldItems.Length; i++)
				{
					oldItem = oldItems[i];
					if (oldItem != null)
					{
						oldKey = GetDSItemKey(oldItem);
					}

					//clear the old key and reverse-key.
					object oldKeyObj = null;
					if (oldKey != null && itemMap.ContainsKey(oldKey))
					{
						oldKeyObj = itemMap[oldKey];
					}
					if (oldKeyObj != null && reverseItemMap.ContainsKey(oldKeyObj))
					{
						reverseItemMap.Remove(oldKeyObj);
					}
					if (oldKey != null && itemMap.ContainsKey(oldKey))
					{
						itemMap.Remove(oldKey);
					}
				}
			}

		}

		/// <summary>
		/// Inserts at index a single item or, when "newItem" is an array, one nested resizable
		/// collection. Keys are assigned and recorded in the ref's maps when they exist. The item
		/// is then inserted into the data source, and a notification is sent when enabled.
		/// </summary>
		private void OnRefNotifyInsertItemMessage(Panel cont, JsonDictionaryObject msgo)
		{
			if (!msgo.ContainsKey("refName"))
			{
				return;
			}
			JsonDictionaryItem refName = msgo["refName"];
			if (!(refName is JsonDictionaryValue))
			{
				return;
			}
			string refNamev = (string)((JsonDictionaryValue)refName).Value;
			int index = -1;
			if (msgo.ContainsKey("index"))
			{
				JsonDictionaryItem reference = msgo["index"];
				if (reference is JsonDictionaryValue)
				{
					if (((JsonDictionaryValue)reference).Value is int)
					{
						index = (int)((JsonDictionaryValue)reference).Value;
					}
					if (((JsonDictionaryValue)reference).Value is double)
					{
						index = (int)Math.Round((double)((JsonDictionaryValue)reference).Value);
					}
				}
			}
			if (index == -1)
			{
				return;
			}
			// Fresh dictionaries stand in when no maps exist for this ref. Array inserts still
			// fill them, but they are not stored, so those entries are lost.
			Dictionary<string, object> itemMap = new Dictionary<string, object>();
			Dictionary<object, string> reverseItemMap = new Dictionary<object, string>();
			// When this ref's maps exist they are edited in place, so the keys added below last
			// beyond this call.
			if (_itemMaps.ContainsKey(refNamev))
			{
				itemMap = _itemMaps[refNamev];
			}
			if (_reverseItemMaps.ContainsKey(refNamev))
			{
				reverseItemMap = _reverseItemMaps[refNamev];
			}

			object newItem = null;
			string newItemKey = null;
			// The cache supplies the date columns for the decoded item or array.
			DateColumnCache refDsCache = ResolveDateColumnInfo(msgo, refNamev);
            if (msgo.ContainsKey("newItem"))
            {
                JsonDictionaryItem newItemDictItem = msgo["newItem"];
                if (newItemDictItem is JsonDictionaryArray)
                {
					// The array is converted with the ref's date cache and no key path, so field
					// names are checked against the cache directly.
					object[] arr = ConvertJSonArrayToObjectArray((JsonDictionaryArray)newItemDictItem, null, refDsCache);
                    // ExtractArray converts the JSON again and assigns keys to that second
                    // conversion while filling the maps.
                    ExtractArray(refNamev, (JsonDictionaryArray)newItemDictItem, itemMap, reverseItemMap, refDsCache);
                    // The whole array becomes one resizable collection, with nested arrays made
                    // resizable too, and is inserted as a single element.
                    newItem = ToResizableDS(arr);
                }
                else
                {
                    // Same handling as a set message: decode, give a key, and register in the maps
                    // only when they exist for this ref.
                    newItem = ConvertJsonObjectToObject((JsonDictionaryObject)newItemDictItem, refDsCache);
                    if (newItem != null)
                    {
                        newItemKey = GetDSItemKey(newItem);
                    }
                    if (_itemMaps.ContainsKey(refNamev))
                    {
                        if (newItemKey != null)
                        {
                            itemMap[newItemKey] = newItem;
                        }
                    }
                    if (_reverseItemMaps.ContainsKey(refNamev))
                    {
                        if (newItem != null && newItemKey != null)
                        {
                            reverseItemMap[newItem] = newItemKey;
                        }
                    }
                }
            }


			// The maps are updated before the data source is looked up, so when no data source
			// exists yet the new key stays registered.
			object refValue = ResolveRefValueImmediate(cont, refNamev);
			if (refValue == null)
			{
				//no data source to register against yet.
				return;
			}

			// An index equal to Count appends at the end, and a larger one throws
			// ArgumentOutOfRangeException.
			InsertDSItemAtIndex(refValue, index, newItem);

			if (HasNotifyMethods)
			{
				if ( GetRootDescriptionName( cont ) == "DataGrid" )
				{
					string id = ComponentRendererMethodHelper.Call("notifyInsertItem")
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = newItemKey
						})
						.Return().AsVoid()
						.Build();
					
					ExecuteMethod( cont, id, (s) => { } );
				}
				else
				{
					string id = ComponentRendererMethodHelper.Call("notifyInsertItem")
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "name",
							Value = refNamev
						})
						.Argument().AsInt(index)
						.Argument().AsEmbeddedRef(new EmbeddedRefDescription()
						{
							RefType = "uuid",
							Value = newItemKey
						})
						.Return().AsVoid()
						.Build();
					
					ExecuteMethod( cont, id, (s) => { } );

				}
			}
		}

		/// <summary>
		/// Always false in this class, so ToResizableDS builds ObservableCollection data sources,
		/// and the notify calls in the list-change handlers are skipped.
		/// </summary>
		protected bool HasNotifyMethods
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Items are keyed by their "___id" property. An item without one is given a new Guid,
		/// stored on the item itself, so later lookups return the same key.
		/// </summary>
		private string GetDSItemKey(object newItem)
		{
			// A null item has no key, and callers treat a null key as "nothing to register".
			if (newItem == null)
			{
				return null;
			}
			if (DSItemHasProperty(newItem, "___id"))
			{
				// The stored id is turned into a string, so a numeric id parsed as the double 5
				// gives the key "5".
				return GetDSItemProperty(newItem, "___id").ToString();
			}
			else
			{
				// The generated key is stored on the item through SetDSItemProperty. Items must
				// therefore be IDictionary<string, object> instances, or the cast inside
				// DSItemHasProperty fails first.
				string v = (Guid.NewGuid()).ToString();
				SetDSItemProperty(newItem, "___id", v);
				return v;
			}
		}

		/// <summary>
		/// The date cache is resolved once per ref name and reused. A later message's "dateCache"
		/// is ignored until the ref's value is replaced or removed.
		/// </summary>
		private DateColumnCache ResolveDateColumnInfo(JsonDictionaryObject msgo, string refName)
		{
			if (_dateCacheInfo.ContainsKey(refName))
			{
				return _dateCacheInfo[refName];
			}
			// The first message for a ref that carries a non-empty "dateCache" array creates and
			// caches the DateColumnCache.
			if (msgo.ContainsKey("dateCache"))
			{
				JsonDictionaryItem cacheItem = msgo["dateCache"];
				if (cacheItem is JsonDictionaryArray)
				{
					JsonDictionaryArray arr1 = (JsonDictionaryArray)cacheItem;
					// An empty or non-array "dateCache" creates nothing and returns null, so a
					// later message can still supply the cache.
					if (arr1.Items != null && arr1.Items.Length > 0)
					{
						DateColumnCache dc = new DateColumnCache();
						// The cache is stored before it is filled, so the same instance is both
						// returned and reused afterwards.
						_dateCacheInfo[refName] = dc;
						ExtractCacheInfo(arr1, dc);
						return dc;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// A string element marks a date column. A nested array holds the cache for the element at
		/// that index, for example [ "d", ["e"] ] gives index 1 its own cache.
		/// </summary>
		private void ExtractCacheInfo(JsonDictionaryArray arr, DateColumnCache cache)
		{
			for (int i = 0; i < arr.Items.Length; i++)
			{
				JsonDictionaryItem elem = arr.Items[i];
				if (elem is JsonDictionaryValue)
				{
					if (((JsonDictionaryValue)elem).Value is string)
					{
						// A string element names a date column in this cache. Values of other
						// types in the array are skipped.
						cache.AddDateColumn((string)((JsonDictionaryValue)arr.Items[i]).Value);
					}
				}
				else if (elem is JsonDictionaryArray)
				{
					DateColumnCache indexedCache = cache.AddIndexedCache(i);
					ExtractCacheInfo((JsonDictionaryArray)elem, indexedCache);
				}
			}
		}

		/// <summary>
		/// Resets the ref's uuid maps, rebuilds them from the new contents in "refValue", and
		/// copies those contents slot by slot into the existing data source, so the data source
		/// object keeps its identity.
		/// </summary>
		private void OnRefClearItemsMessage(Panel cont, JsonDictionaryObject msgo)
		{
			if (!msgo.ContainsKey("refName"))
			{
				return;
			}
			JsonDictionaryItem refName = msgo["refName"];
			if (!(refName is JsonDictionaryValue))
			{
				return;
			}

			string refNamev = (string)((JsonDictionaryValue)refName).Value;

			object oldValue = msgo["refValue"];

			// A clear replaces both item maps for this ref with fresh ones, so keys from earlier
			// items no longer resolve.
			_itemMaps[refNamev] = new Dictionary<string, object>();
			_reverseItemMaps[refNamev] = new Dictionary<object, string>();

			Dictionary<string, object> itemMap = _itemMaps[refNamev];
			Dictionary<object, string> reverseItemMap = _reverseItemMaps[refNamev];
			DateColumnCache dci = null;
			// Without a "dateCache" key in this message no cache is used for decoding, even if one
			// was cached for this ref earlier.
			if (msgo.ContainsKey("dateCache"))
			{
				dci = ResolveDateColumnInfo(msgo, refNamev);
			}

			object refValue = null;
			JsonDictionaryArray refValueArray = null;
            if (oldValue is JsonDictionaryArray)
            {
                refValueArray = (JsonDictionaryArray)oldValue;
                // An empty or missing array leaves refValue null, and the maps stay empty.
                if (refValueArray.Items != null && refValueArray.Items.Length > 0)
                {
                    object[] objArr = ConvertJSonArrayToObjectArray((JsonDictionaryArray)oldValue, null, dci);
                    refValue = objArr;

                    for (int i = 0; i < refValueArray.Items.Length; i++)
                    {
                        object item = objArr[i];
                        JsonDictionaryItem ji0 = refValueArray.Items[i];
                        if (ji0 is JsonDictionaryObject)
                        {
                            // Only items that already carry an "___id" enter the maps. Unlike
                            // BuildArrayItemMap, no new key is generated here.
                            if (((JsonDictionaryObject)ji0).ContainsKey("___id"))
                            {
                                JsonDictionaryItem id0 = ((JsonDictionaryObject)ji0)["___id"];
                                if (id0 is JsonDictionaryValue)
                                {
                                    // The map keeps the decoded instance, which is the same object
                                    // copied into the data source below, so uuid lookups return
                                    // the live item.
                                    itemMap[(string)((JsonDictionaryValue)id0).Value] = item;
                                    if (item != null)
                                    {
                                        reverseItemMap[item] = (string)((JsonDictionaryValue)id0).Value;
                                    }
                                }
                            }
                        }
                    }
                }
            }

			if (msgo.ContainsKey("dataIntents"))
			{
				// Intents are processed against the converted object[], not the data source.
				ProcessDataIntents((JsonDictionaryObject)msgo["dataIntents"], refNamev, refValue, refValueArray);
			}

			// The data source is resolved synchronously, like the other list messages.
			object refValue0 = ResolveRefValueImmediate(cont, refNamev);
            if (refValue0 != null)
            {
                // refValueArray is dereferenced without a null check, so this path expects
                // refValue to be a JSON array. The target is resized and then overwritten slot by
                // slot.
                ResizeDS(refValue0, refValueArray.Items.Length);
                for (int i = 0; i < refValueArray.Items.Length; i++)
                {
                    // refValue is the object[] built above. With an empty array, ResizeDS to 0 has
                    // already cleared the target and this loop does not run.
                    object newItem = GetDSItemAtIndex(refValue, i);
                    SetDSItemAtIndex(refValue0, i, newItem);
                }
            }
            // Same notify pattern as the other list messages: DataGrid roots get no ref-name
            // argument.
            if (HasNotifyMethods)
            {
                if ( GetRootDescriptionName( cont ) == "DataGrid" )
                {
                    string id = ComponentRendererMethodHelper.Call("notifyClearItems")
                        .Return().AsVoid()
                        .Build();
                    
                    ExecuteMethod( cont, id, (s) => { } );

                }
                else
                {
                    string id = ComponentRendererMethodHelper.Call("notifyClearItems")
                        .Argument().AsEmbeddedRef(new EmbeddedRefDescription()
                        {
                            RefType = "name",
                            Value = refNamev
                        })
                        .Return().AsVoid()
                        .Build();
                    
                    ExecuteMethod( cont, id, (s) => { } );
                }
            }
		}

		/// <summary>
		/// Replaces the whole value of a ref. The maps are reset, a JSON array is converted and
		/// every item gets a uuid, and the result is made resizable. Data intents are processed,
		/// and the value is provided as a user value.
		/// </summary>
		private void OnRefChangedMessage(Panel cont, JsonDictionaryObject msgo)
		{
			if (!msgo.ContainsKey("refName"))
			{
				return;
			}
			JsonDictionaryItem refName = msgo["refName"];
			if (!(refName is JsonDictionaryValue))
			{
				return;
			}
			string refNamev = (string)((JsonDictionaryValue)refName).Value;

			// A "refValue" that is not an array leaves refValue null, so the ref is given null.
			object oldValue = msgo["refValue"];

			// Fresh maps are installed before conversion so that ExtractArray fills the maps that
			// stay registered.
			_itemMaps[refNamev] = new Dictionary<string, object>();
			_reverseItemMaps[refNamev] = new Dictionary<object, string>();

			Dictionary<string, object> itemMap = _itemMaps[refNamev];
			Dictionary<object, string> reverseItemMap = _reverseItemMaps[refNamev];
			DateColumnCache dci = null;
			if (msgo.ContainsKey("dateCache"))
			{
				dci = ResolveDateColumnInfo(msgo, refNamev);
			}

			object refValue = null;
			JsonDictionaryArray refValueArray = null;
			if (oldValue is JsonDictionaryArray)
			{
				refValueArray = (JsonDictionaryArray)oldValue;
				// ExtractArray returns null for an empty array, so [] also ends up as a null ref
				// value, not an empty collection.
				refValue = ExtractArray(refNamev, refValueArray, itemMap, reverseItemMap, dci);
			}

			// Incoming arrays become ObservableCollection, or List when notify methods exist, so
			// the later insert, remove and set messages can change them in place.
			refValue = ToResizableDS( refValue );

			// The resizable collection is what intent processing reads items from here.
			if (msgo.ContainsKey("dataIntents"))
			{
				ProcessDataIntents((JsonDictionaryObject)msgo["dataIntents"], refNamev, refValue, refValueArray);
			}

			// The item maps were just rebuilt for this value, so ProvideRefValueCore must not
			// discard them. The flag is reset afterwards.
			if (refValue != null)
			{
				_skipRemoveItemMaps = true;
			}
			ProvideRefValue(cont, refNamev, refValue);
			if (refValue != null)
			{
				_skipRemoveItemMaps = false;
			}
		}

		/// <summary>
		/// Converts a non-empty JSON array into object[] with the given date cache and registers a
		/// uuid for every leaf item in the given maps. Returns null for an empty array.
		/// </summary>
		private object ExtractArray(string refName, JsonDictionaryArray refValueArray, Dictionary<string, object> map, Dictionary<object, string> reverseMap, DateColumnCache dci)
		{
			object res = null;
			if (refValueArray.Items != null && refValueArray.Items.Length > 0)
			{
				object[] objArr = ConvertJSonArrayToObjectArray(refValueArray, null, dci);
				res = objArr;

				BuildArrayItemMap(refName, refValueArray, objArr, map, reverseMap);
			}

			return res;
		}
		
		/// <summary>
		/// Walks the JSON array and the converted array side by side, so index i in one matches
		/// index i in the other.
		/// </summary>
		private void BuildArrayItemMap(string refName, JsonDictionaryArray refValueArray, object[] arr, Dictionary<string, object> map, Dictionary<object, string> reverseMap)
		{
			for (int i = 0; i < refValueArray.Items.Length; i++)
			{
				object item = arr[i];
				JsonDictionaryItem ji0 = refValueArray.Items[i];
				
				// A nested JSON array pairs with a nested object[] at the same index, because
				// ConvertJSonArrayToObjectArray keeps nested arrays as object[].
				if (ji0 is JsonDictionaryArray)
				{
					BuildArrayItemMap(refName, (JsonDictionaryArray)ji0, (object[])item, map, reverseMap);
				}
				else
				{
						// GetDSItemKey assigns a Guid where "___id" is missing. Leaf items must be
						// dictionary items or null, or the cast inside it fails.
						string id = GetDSItemKey(item);
						if (id != null)
						{
							map[id] = item;
							if (item != null)
							{
								reverseMap[item] = id;
							}
						}
				}
			}
		}

		/// <summary>
		/// Walks the data-intent tree together with the JSON data. A top-level "subProps" flag
		/// recurses into "subIntents" using the first item's data. Otherwise each named intent
		/// either recurses into that property of the first item or lists its strings in propInfos.
		/// </summary>
		private void ProcessDataIntents(JsonDictionaryObject dataIntents, string refName, object refValue, JsonDictionaryArray refValueArray)
		{
			if (dataIntents != null && dataIntents.ContainsKey("subProps") &&
				(bool)((JsonDictionaryValue)dataIntents["subProps"]).Value == true)
			{
				// Only the first item's shape drives sub-property processing. For nested arrays
				// each one is walked, but each walk uses item 0 of the data source.
				if (refValueArray.Items != null && refValueArray.Items.Length > 0 &&
					refValueArray.Items[0] != null)
				{
					if (refValueArray.Items[0] is JsonDictionaryArray)
					{
						for (int i = 0; i < refValueArray.Items.Length; i++)
						{
							ProcessDataIntents((JsonDictionaryObject)dataIntents["subIntents"], refName,
								GetDSItemAtIndex(refValue, 0), (JsonDictionaryArray)refValueArray.Items[i]);
						}
					}
					else
					{
						ProcessDataIntents((JsonDictionaryObject)dataIntents["subIntents"], refName,
							GetDSItemAtIndex(refValue, 0), (JsonDictionaryArray)refValueArray.Items[0]);
					}
				}
			}
			else
			{
				// propInfos holds, per property name, the intent's values as strings. A missing or
				// empty list is stored as null.
				Dictionary<string, string[]> propInfos = new Dictionary<string, string[]>();

				foreach (string subName in dataIntents.GetKeys())
				{
					if (dataIntents.ContainsKey(subName) &&
						((JsonDictionaryObject)dataIntents[subName]).ContainsKey("subProps") &&
						(bool)((JsonDictionaryValue)((JsonDictionaryObject)dataIntents[subName])["subProps"]).Value == true)
					{
						if (refValueArray.Items != null && refValueArray.Items.Length > 0 &&
							((JsonDictionaryObject)refValueArray.Items[0]).ContainsKey(subName))
						{
							ProcessDataIntents((JsonDictionaryObject)dataIntents["subIntents"], refName,
									GetDSItemProperty(GetDSItemAtIndex(refValue, 0), subName),
								(JsonDictionaryArray)((JsonDictionaryObject)refValueArray.Items[0])[subName]);

						}

					}
					else
					{
						// Intents without "subProps" are expected to be arrays. The cast fails for
						// any other JSON form.
						JsonDictionaryArray arr = (JsonDictionaryArray)dataIntents[subName];

						string[] arr0 = null;
						if (arr != null)
						{
							if (arr.Items != null && arr.Items.Length > 0)
							{
								arr0 = new string[arr.Items.Length];

								for (int i = 0; i < arr.Items.Length; i++)
								{
									arr0[i] = ((JsonDictionaryValue)arr.Items[i]).Value.ToString();
								}
							}
						}
						propInfos[subName] = arr0;
					}
				}
			}

		}

		/// <summary>
		/// Unlike OnRefChangedMessage, arrays are provided as plain object[] without uuid
		/// registration, and nothing is made resizable, so list messages for this ref cannot insert
		/// into or remove from the value.
		/// </summary>
		public void ProvideRefValueFromJson(Panel container, string refName, string json)
		{
			string n = refName;
			JsonDictionaryParser par = new JsonDictionaryParser();

			JsonDictionaryItem item = par.Parse(json);

			if (item is JsonDictionaryValue)
			{
				JsonDictionaryValue jdv = (JsonDictionaryValue)item;
				ProvideRefValue(container, n, jdv.Value);
			}
			else if (item is JsonDictionaryArray)
			{
				JsonDictionaryArray jda = (JsonDictionaryArray)item;
				// No date cache is passed, so only a "___dateColumnsCache" on the first element
				// can mark date fields.
				object[] objArr = ConvertJSonArrayToObjectArray(jda);
				ProvideRefValue(container, n, objArr);
			}
			else
			{
				// Anything that is not a value or an array is cast to an object, and the result is
				// a dictionary item.
				JsonDictionaryObject jdo = (JsonDictionaryObject)item;
				object jdov = ConvertJsonObjectToObject(jdo);
				ProvideRefValue(container, n, jdov);
			}
		}

		/// <summary>
		/// Order matters: the transformers run in registration order, each given the previous
		/// output.
		/// </summary>
		private List<MemberPathTransformer> _memberPathTransformers = new List<MemberPathTransformer>();
		public void AddMemberPathTransformer(MemberPathTransformer handler)
		{
			_memberPathTransformers.Add(handler);
		}
		public void RemoveMemberPathTransformer(MemberPathTransformer handler)
		{
			_memberPathTransformers.Remove(handler);
		}
		/// <summary>
		/// Consulted by TryResolveReference when SetPropertyOnTarget first binds a named ref.
		/// </summary>
		private List<ComponentRendererReferenceResolver> _referenceResolvers = new List<ComponentRendererReferenceResolver>();

		public void AddReferenceResolver(ComponentRendererReferenceResolver handler)
		{
			_referenceResolvers.Add(handler);
		}

		public void RemoveReferenceResolver(ComponentRendererReferenceResolver handler)
		{
			_referenceResolvers.Remove(handler);
		}

		private ComponentRendererReferenceResolverEventArgs TryResolveReference(string refName)
		{
			// With no resolvers registered there is nothing to ask, and null tells the caller not
			// to look at Found.
			if (_referenceResolvers.Count == 0)
			{
				return null;
			}
			ComponentRendererReferenceResolverEventArgs args = new ComponentRendererReferenceResolverEventArgs();
			// Every resolver sees the same args, so a later resolver can overwrite an earlier
			// result.
			for (int i = 0; i < _referenceResolvers.Count; i++)
			{
				var handler0 = _referenceResolvers[i];
				handler0(refName, args);
			}
			return args;
		}

		protected virtual Func<string, string> ResolveCustomMemberPathTransformer()
		{
			// Returns null when the list is empty, which lets LoadJsonHelper keep its default
			// casing choice.
			if (_memberPathTransformers.Count > 0)
			{
				// The returned function reads the list each time it runs, so transformers added or
				// removed later change what it does.
				return (s) =>
				{
					string s0 = s;
					for (int i = 0; i < _memberPathTransformers.Count; i++)
					{
						// Transformers are chained in the order they were registered, each one
						// given the previous one's output.
						MemberPathTransformer next = _memberPathTransformers[i];
						s0 = next(s0);
					}
					return s0;
				};
			}
			return null;
		}

		/// <summary>
		/// Override points that LoadJsonHelper calls for each top-level section. A true result
		/// means the subclass has handled the section. Each returns false here, and only
		/// ProcessRefs has default handling behind it.
		/// </summary>
		internal virtual bool ProcessRefs(JsonDictionaryItem refs) { return false; }
		internal virtual bool ProcessRefMessages(JsonDictionaryItem refMessages) { return false; }

		internal virtual bool ProcessModules(JsonDictionaryItem modules) { return false; }

		internal virtual bool ProcessStrings(JsonDictionaryItem strings) { return false; }

		internal virtual bool ProcessOnInit(JsonDictionaryItem initializers) { return false; }
		internal virtual bool ProcessOnViewInit(JsonDictionaryItem initializers) { return false; }

		/// <summary>
		/// Metadata's platform name wins. Without metadata the name is camel-cased when the
		/// platform asks for it. A trailing "Ref" is then removed, so "DataSourceRef" becomes
		/// "DataSource", or "dataSource" when camel-cased.
		/// </summary>
		private string GetPlatformPropertyName(string propertyName, TypeDescriptionPlatform platform, TypeDescriptionMetadata propertyMetadata)
		{
			string propName = propertyName;
			if (propertyMetadata != null)
			{
				propName = propertyMetadata.GetPlatformName(platform);
			}
			else if (TypeDescriptionMetadata.ShouldCamelize(platform))
			{
				propName = TypeDescriptionMetadata.Camelize(propName);
			}
			//strip off Ref suffix if present
			if (propName.EndsWith("Ref"))
			{
				// The suffix is removed from any name that ends in "Ref", not only from ref-typed
				// properties.
				propName = propName.Substring(0, propName.Length - "Ref".Length);
			}
			return propName;
		}

		/// <summary>
		/// Walks the description and the existing object graph together and registers each existing
		/// object in the container state under its description node id. Later deltas can then find
		/// them as targets, even though they were never created from the description.
		/// </summary>
		private void EnsureComponentsOverlay(DescriptionTreeNode desc, object rootTarget, ContainerState state, Panel container)
		{
			// The root is registered with parent id -1, which marks it as having no parent.
			if (!state.HasComponentObject(rootTarget))
			{
				state.AddComponent(container, _currentDescription[container].Id, rootTarget, _currentDescription[container], ProvideRefValueCore, -1);
			}
			// Each top-level property is visited with its platform name as the starting path.
			foreach (DescriptionPropertyValue v in desc.Items())
			{
				EnsureComponentsOverlayHelper(GetPlatformPropertyName(v.PropertyName, this.Platform, v.Metadata), v.Value, rootTarget, state, container, desc.Id);
			}
		}

		/// <summary>
		/// path is a dotted property path from the root target, and each level is read through the
		/// adapter. Child description nodes register the object found at the path. Arrays of nodes
		/// are paired with the live collection by position, so the first node matches the first
		/// enumerated item.
		/// </summary>
		private void EnsureComponentsOverlayHelper(string path, object value, object rootTarget, ContainerState state, Panel container, long parentId)
		{
			if (value is DescriptionTreeNode)
			{
				DescriptionTreeNode desc0 = (DescriptionTreeNode)value;
				// The live value is read by path from the root, not from the parent object, so
				// each level depends on the adapter resolving dotted paths.
				object val = Adapter.GetPropertyValue(rootTarget, path);
				// An object or id that is already registered is left as it is, so repeated overlay
				// passes do not register anything twice.
				if (!state.HasComponentObject(val) && !state.HasComponent(desc0.Id))
				{
					state.AddComponent(container, desc0.Id, val, desc0, ProvideRefValueCore, parentId);
				}

				foreach (DescriptionPropertyValue v0 in desc0.Items())
				{
					EnsureComponentsOverlayHelper(path + "." + GetPlatformPropertyName(v0.PropertyName, this.Platform, v0.Metadata), v0.Value, rootTarget, state, container, desc0.Id);
				}
			}
			if (value is System.Array)
			{
				// Records which positions of the description array hold nodes. Other entries, such
				// as plain values, still take up an index.
				Dictionary<int, DescriptionTreeNode> nodeMap = new Dictionary<int, DescriptionTreeNode>();
				int i = 0;
				int count = ((object[])value).Length;
				foreach (object val2 in (object[])value)
				{
					if (val2 is DescriptionTreeNode)
					{
						DescriptionTreeNode desc0 = (DescriptionTreeNode)val2;
						nodeMap[i] = desc0;
					}
					i++;
				}

				object arrProp = Adapter.GetPropertyValue(rootTarget, path);
				i = 0;
				// The enumeration callback increments i for every live item, so once it returns, i
				// equals the number of items visited.
				Adapter.ForPropertyValueItem(rootTarget, path, (it) =>
				{
					if (nodeMap.ContainsKey(i))
					{
						DescriptionTreeNode desc0 = nodeMap[i];
						if (!state.HasComponentObject(it) && !state.HasComponent(desc0.Id))
						{							
							state.AddComponent(container, desc0.Id, it, desc0, ProvideRefValueCore, parentId);
						}

						foreach (DescriptionPropertyValue v0 in desc0.Items())
						{
							EnsureComponentsOverlayHelper(path + "." + v0.PropertyName, v0.Value, rootTarget, state, container, desc0.Id);
						}
						
					}

					i++;
				});

				// If enumerating the property visited nothing although the description has items,
				// the "actual"-prefixed getter is tried. For example "Series" becomes
				// "ActualSeries".
				if (count > 0 && i == 0)
				{
					// At this point i is still 0, so the fallback enumeration pairs nodes from
					// index 0 as well.
					string actualPath = TransformToActualGetterPath(path);
					Adapter.ForPropertyValueItem(rootTarget, actualPath, (it) =>
					{
						if (nodeMap.ContainsKey(i))
						{
							DescriptionTreeNode desc0 = nodeMap[i];
							if (!state.HasComponentObject(it) && !state.HasComponent(desc0.Id))
							{							
								state.AddComponent(container, desc0.Id, it, desc0, ProvideRefValueCore, parentId);
							}

							foreach (DescriptionPropertyValue v0 in desc0.Items())
							{
								EnsureComponentsOverlayHelper(actualPath + "." + v0.PropertyName, v0.Value, rootTarget, state, container, desc0.Id);
							}

						}

						i++;
					});
				}

			}
		}

		/// <summary>
		/// For example "Axis.Labels" becomes "Axis.ActualLabels".
		/// </summary>
		private string TransformToActualGetterPath(string path)
		{
			// Only the last segment changes, so "Axis.Labels" becomes "Axis.actualLabels" and
			// "Series" becomes "actualSeries". The lowercase prefix is joined to the Pascal-cased
			// name.
			int iOfLastDot = path.LastIndexOf( '.' );
			string parentPath = null;
			string prop = path;
			// A dot at position 0 is treated as having no parent, and the whole path is used as
			// the property name.
			if (iOfLastDot > 0)
			{
				parentPath = path.Substring(0, iOfLastDot);
				prop = path.Substring(iOfLastDot + 1);
			}

			prop = "actual" + Pascal(prop);
			if (parentPath != null)
			{
				return parentPath + "." + prop;
			}
			return prop;
		}

		/// <summary>
		/// Uppercases the first character only, so "brush" becomes "Brush" and "BRUSH" stays
		/// unchanged.
		/// </summary>
		private string Pascal(string name)
		{
			// Throws on an empty string, because Substring(0, 1) needs at least one character.
			return name.Substring(0, 1).ToUpper() + name.Substring(1);
		}

		/// <summary>
		/// Converts each element by its JSON kind: nested arrays recursively with their indexed
		/// sub-cache, values through the date and infinity handling, and objects into dictionary
		/// items. keyPath is passed down so that object fields are checked as dotted paths.
		/// </summary>
		private object[] ConvertJSonArrayToObjectArray(JsonDictionaryArray valArr, string keyPath = null, DateColumnCache dateColumns = null)
		{
			object[] arr = new object[valArr.Items.Length];

			//discover DSDateColumnsCache
			DateColumnCache dc = dateColumns;
			// When no cache is passed in, the first element's "___dateColumnsCache" decides which
			// columns are dates for the whole array.
			if (valArr.Items.Length > 0 && dc == null)
			{
				JsonDictionaryItem firstItem = valArr.Items[0];
				if (firstItem != null && firstItem is JsonDictionaryObject)
				{
					JsonDictionaryObject firstItemObj = (JsonDictionaryObject)firstItem;
					if (firstItemObj.ContainsKey("___dateColumnsCache"))
					{
						JsonDictionaryItem colsCache = firstItemObj["___dateColumnsCache"];
						if (colsCache is JsonDictionaryArray)
						{
							JsonDictionaryArray colsCache0 = (JsonDictionaryArray)colsCache;
							if (colsCache0.Items != null && colsCache0.Items.Length > 0)
							{
								dc = new DateColumnCache();
								for (int j = 0; j < colsCache0.Items.Length; j++)
								{
									// Each cache entry is taken through ToString, so every column
									// name is used as a string.
									dc.AddDateColumn( ((JsonDictionaryValue)colsCache0.Items[j]).Value.ToString() );
								}
							}
						}
					}
				}
			}

			for (int i = 0; i < valArr.Items.Length; i++)
			{

				if (valArr.Items[i] is JsonDictionaryArray)
				{
					// A nested array at position i uses the sub-cache registered for i, which
					// ExtractCacheInfo builds from nested arrays in the "dateCache" message.
					DateColumnCache dc0 = dc;
					if (dc0 != null)
					{
						dc0 = dc0.GetIndexedCache(i);
					}
					object[] nested = ConvertJSonArrayToObjectArray((JsonDictionaryArray)valArr.Items[i], keyPath, dc0);
					arr[i] = nested;
				}
				else if (valArr.Items[i] is JsonDictionaryValue)
				{
					// Values in the array are checked against the cache with the array's key path,
					// so a top-level array of plain values is tested with a null path.
					object val = ConvertJsonValueToObject((JsonDictionaryValue)valArr.Items[i], dc, keyPath);
					arr[i] = val;
				}
				else
				{
					object val = ConvertJsonObjectToObject((JsonDictionaryObject)valArr.Items[i], dc, keyPath);
					arr[i] = val;
				}
			}

			return arr;
		}


		private bool DSItemHasProperty(object v_, string key_)
		{
			if (v_ == null)
			{
				return false;
			}

			// Data source items are expected to be IDictionary<string, object>. Any other non-null
			// type throws InvalidCastException here.
			return ((IDictionary<string, object>)v_).ContainsKey(key_);
		}

		private object GetDSItemProperty(object v_, string key_)
		{
			if (v_ == null)
			{
				return null;
			}
			IDictionary<string, object> dict = (IDictionary<string, object>)v_;
			object v_0 = null;
			if (dict.ContainsKey(key_))
			{
				v_0 = dict[key_];
			}

			return v_0;
		}

		private void SetDSItemProperty(object v_, string key_, object value_)
		{
			if (v_ == null)
			{
				return;
			}
			((IDictionary<string, object>)v_)[key_] = value_;
		}




		/// <summary>
		/// Null stays null. Nested arrays are converted recursively into resizable lists.
		/// </summary>
		private object ToResizableDS(object a)
		{
			// Anything non-null that is not an object[] fails this cast.
			object[] arr = (object[])a;
			if (arr == null)
			{
				return (object)null;
			}

			var funcReturn = (object)null;

			// The collection type is decided by HasNotifyMethods, so in this class every data
			// source built here is an ObservableCollection<object>.
			if (!HasNotifyMethods)
			{
				ObservableCollection<object> collection = new ObservableCollection<object>();
				funcReturn = (object)collection;
				for (int i = 0; i < arr.Length; i++)
				{
					if (arr[i] is object[])
					{
						collection.Add(ToResizableDS(arr[i]));
					}
					else
					{
						collection.Add(arr[i]);
					}
				}
			}
			else
			{
				List<object> list = new List<object>();
				funcReturn = (object)list;
				for (int i = 0; i < arr.Length; i++)
				{
					if (arr[i] is object[])
					{
						list.Add(ToResizableDS(arr[i]));
					}
					else
					{
						list.Add(arr[i]);
					}
				}
			}

			return funcReturn;
		}

		/// <summary>
		/// Overwrites in place, so for an ObservableCollection this raises a replace change on that
		/// slot.
		/// </summary>
		private void SetDSItemAtIndex(object ds_, int index_, object item_)
		{
			object value_ = item_;
			IList<object> ds0_ = (IList<object>)ds_;
			ds0_[index_] = value_;
		}

		/// <summary>
		/// Reads the root node's "Type" value, such as "DataGrid". That value decides the argument
		/// layout of the notify calls. Returns null when the container has no stored tree or the
		/// root has no Type.
		/// </summary>
		private string GetRootDescriptionName(Panel cont)
		{
			if (_currentDescription.ContainsKey(cont))
			{
				DescriptionTreeNode dsDef = _currentDescription[cont];

				if (dsDef != null && dsDef.Has("Type"))
				{
					return dsDef.Get("Type").ToString();
				}

			}

			return null;
		}

		/// <summary>
		/// Shrinks from the end and pads with nulls until Count equals length_. For example a count
		/// of 5 with length 3 removes the last two items.
		/// </summary>
		private void ResizeDS(object ds_, int length_)
		{
			// The cast assumes a resizable IList<object>. A fixed-size array passed here throws on
			// the first removal or addition.
			IList<object> a0_ = (IList<object>)ds_;

			while (a0_.Count > length_)
			{
				a0_.RemoveAt(a0_.Count - 1);
			}
			while (a0_.Count < length_)
			{
				a0_.Add((object)null);
			}
		}

		/// <summary>
		/// Positions after index_ shift down by one.
		/// </summary>
		private void RemoveDSItemAtIndex(object ds_, int index_)
		{
			((IList<object>)ds_).RemoveAt(index_);
		}

		/// <summary>
		/// Positions at and after index_ shift up by one.
		/// </summary>
		private void InsertDSItemAtIndex(object ds_, int index_, object newItem_)
		{
			object c_ = newItem_;
			((IList<object>)ds_).Insert(index_, c_);
		}

		private object GetDSItemAtIndex(object ds_, int index_)
		{
			return ((IList<object>)ds_)[index_];
		}

		/// <summary>
		/// Converts a JSON object into a DictionaryDataItem. The key path grows with each nesting
		/// level, so a field "date" inside "order" is looked up as "order.date". Nested objects and
		/// arrays do not get the date cache, so only direct value fields are checked against it.
		/// </summary>
		private object ConvertJsonObjectToObject(JsonDictionaryObject item, DateColumnCache dateColumns = null, string keyPath = null)
		{
			if (item == null)
			{
				return null;
			}

			DictionaryDataItem<string, object> dic0 = new DictionaryDataItem<string, object>();
			foreach (string val1 in item.GetKeys())
			{
				// This marker only carries date-column information and is not copied into the data
				// item.
				if (val1 == "___dateColumnsCache")
				{
					continue;
				}
				if (item[val1] is JsonDictionaryObject)
				{
					// The cache is deliberately passed as null here, so dates inside nested
					// objects are left as strings.
					dic0[val1] = ConvertJsonObjectToObject((JsonDictionaryObject)item[val1],
						null,
						keyPath != null ? keyPath + "." + val1 : val1);
				}
				else if (item[val1] is JsonDictionaryArray)
				{
					// Nested arrays get no cache, so their own first element's
					// "___dateColumnsCache" decides which fields are dates.
					dic0[val1] = ConvertJSonArrayToObjectArray((JsonDictionaryArray)item[val1],
						keyPath != null ? keyPath + "." + val1 : val1);
				}
				else
				{
					// Only leaf values at this level are checked against the cache, under their
					// dotted path.
					object val2 = ConvertJsonValueToObject( (JsonDictionaryValue)item[val1],
						dateColumns, keyPath != null ? keyPath + "." + val1 : val1 );
					dic0[val1] = val2;
				}
			}
			return dic0;
		}

		private object ConvertJsonValueToObject(JsonDictionaryValue item, DateColumnCache dateColumns, string keyPath)
		{
			object val2 = item.Value;

			// Date columns may carry an "@d:" prefix, which is stripped before parsing. For
			// example "@d:2000-01-02" becomes the parsed DateTime.
			if (dateColumns != null && dateColumns.IsDateColumn(keyPath))
			{
				if (val2 is string && ((string)val2).StartsWith("@d:"))
				{
					val2 = ((string)val2).Substring(3);
				}
				val2 = ConvertToDate(val2);
			}

			// The infinity markers are checked after the date handling, so they apply only to
			// values that are still strings.
			if (val2 is string)
			{
				string v = (string)val2;
				if (v == "@dbl:INFINITY")
				{
					val2 = double.PositiveInfinity;
				}
				if (v == "@dbl:-INFINITY")
				{
					val2 = double.NegativeInfinity;
				}
			}
			return val2;
		}

		/// <summary>
		/// Strings are parsed with the current culture. Values that are already DateTime are
		/// returned unchanged. Anything else goes to Convert.ToDateTime, which returns
		/// DateTime.MinValue for null and throws for a string it cannot parse.
		/// </summary>
		private object ConvertToDate(object val_)
		{		
			DateTime date0_;
			if (val_ is string && DateTime.TryParse((string)val_, out date0_))
			{
				return date0_;
			}
			if (val_ is DateTime)
			{
				return val_;
			}
			return Convert.ToDateTime(val_);
		}

		/// <summary>
		/// Exposes the same dictionary as _states, not a copy.
		/// </summary>
		internal Dictionary<Panel, ContainerState> States
		{
			get
			{
				return this._states;
			}
		}

		/// <summary>
		/// Runs a render with a null description through the normal path, so the container's
		/// content is diffed against nothing. Once RenderCore sees _cleanup, the container's
		/// entries are removed from every per-container dictionary.
		/// </summary>
		public void Cleanup(Panel container, bool cleanupUnusedRefs)
		{
			// Set before RenderHelper, because RenderCore and RemoveUnusedRefs check this field
			// while the cleanup render runs.
			this._cleanup = container;
			RenderHelper(null, container, false, false, cleanupUnusedRefs, null, 0);
		}

		/// <summary>
		/// A plain full render, not a delta, with changes applied. Unused refs are removed
		/// afterwards when CleanupUnusedOnRender is set.
		/// </summary>
		public void Render(Description description, Panel container)
		{
			RenderHelper(description, container, false, false, this.CleanupUnusedOnRender, null, 0);
		}

		/// <summary>
		/// A single field, not a per-container map, so only one container can be marked for cleanup
		/// at a time.
		/// </summary>
		private Panel _cleanup = null;

		/// <summary>
		/// Created on the first AddCleanupListener call. RemoveUnusedRefs calls each handler once
		/// for each ref it removes.
		/// </summary>
		private List<ComponentCleanupHandler> _cleanupHandlers;

		/// <summary>
		/// Holds the previous tree only while RenderCore runs, so GetOldNode returns null at any
		/// other time.
		/// </summary>
		private DescriptionTreeNode _currentOldTree;

		/// <summary>
		/// Set by OnRefChangedMessage around ProvideRefValue, so replacing that ref's value keeps
		/// the maps it has just rebuilt.
		/// </summary>
		private bool _skipRemoveItemMaps;

		/// <summary>
		/// RenderHelper overwrites this entry, so when several renders are requested before
		/// RenderCore runs, only the last description is rendered.
		/// </summary>
		private Dictionary<Panel, Description> _pendingDescription = new Dictionary<Panel, Description>();

		/// <summary>
		/// These parallel maps hold the options of the pending render for each container, all
		/// written together by RenderHelper.
		/// </summary>
		private Dictionary<Panel, bool> _pendingDescriptionIsDelta = new Dictionary<Panel, bool>();
		private Dictionary<Panel, bool> _pendingDescriptionSkipApply = new Dictionary<Panel, bool>();
		private Dictionary<Panel, bool> _pendingCleanupUnusedRefs = new Dictionary<Panel, bool>();
		private Dictionary<Panel, string> _pendingAnimationIdleRefNames = new Dictionary<Panel, string>();
		private Dictionary<Panel, int> _pendingAnimationIdleTimeout = new Dictionary<Panel, int>();

		/// <summary>
		/// The merged, current tree of each rendered container. Its presence is what ExecuteMethod
		/// checks to decide whether a container has been rendered.
		/// </summary>
		private Dictionary<Panel, DescriptionTreeNode> _currentDescription = new Dictionary<Panel, DescriptionTreeNode>();

		/// <summary>
		/// The live component registry of each container: objects tracked by description node id,
		/// with their parent ids.
		/// </summary>
		private Dictionary<Panel, ContainerState> _states = new Dictionary<Panel, ContainerState>();

		/// <summary>
		/// Each RenderDiff adds one batch, an inner queue of actions, and DoActions drains the
		/// batches in order.
		/// </summary>
		private Dictionary<Panel, Queue<Queue<DescriptionTreeAction>>> _queuedActions = new Dictionary<Panel, Queue<Queue<DescriptionTreeAction>>>();

		/// <summary>
		/// Actions waiting for the container's queue to drain. TryFlushIdleActions runs and clears
		/// them.
		/// </summary>
		private Dictionary<Panel, List<Action>> _idleActions = new Dictionary<Panel, List<Action>>();

		/// <summary>
		/// True while DoActions is processing, and also while a paused root operation waits to
		/// resume, which keeps TryActions from starting a second run.
		/// </summary>
		private Dictionary<Panel, bool> _actionsRunning = new Dictionary<Panel, bool>();

		/// <summary>
		/// One DescriptionRef per ref name that descriptions refer to, holding the targets to
		/// update when its value changes.
		/// </summary>
		private Dictionary<string, DescriptionRef> _refs = new Dictionary<string, DescriptionRef>();

		/// <summary>
		/// Values supplied by the framework, such as named components, keyed by a name that may
		/// carry a namespace prefix.
		/// </summary>
		private Dictionary<string, object> _systemValues = new Dictionary<string, object>();
		/// <summary>
		/// Values supplied by the application. GetRefValue reads this table before _systemValues.
		/// </summary>
		private Dictionary<string, object> _userValues = new Dictionary<string, object>();


		/// <summary>
		/// Maps a value object back to the last name it was provided under, for
		/// RetorneVoEmbeddedRef and ResolveRefName.
		/// </summary>
		private Dictionary<object, string> _refNameLookup = new Dictionary<object, string>();

		/// <summary>
		/// Keeps the delegate created for each handler ref name, so that a later null callback can
		/// dispose the platform handler.
		/// </summary>
		private Dictionary<string, Action<object, object>> _callbackLookup = new Dictionary<string, Action<object, object>>();

		/// <summary>
		/// Consulted on every property update. A handler returning true takes over, and the
		/// adapter's setter is skipped.
		/// </summary>
		private List<ComponentRendererTargetPropertyUpdatingHandler> _targetUpdatingHandlers = new List<ComponentRendererTargetPropertyUpdatingHandler>();
		/// <summary>
		/// Keyed by target property name. Called before each matching set or collection update,
		/// without being able to stop it.
		/// </summary>
		private Dictionary<string, List<ComponentRendererPropertyUpdatingHandler>> _updatingHandlers = new Dictionary<string, List<ComponentRendererPropertyUpdatingHandler>>();

		/// <summary>
		/// Tried in order by ResolveEmbeddedRef and CreateObject before the built-in uuid and name
		/// lookups.
		/// </summary>
		private List<ComponentRendererReferenceLookupHandler> _lookupHandlers = new List<ComponentRendererReferenceLookupHandler>();

		/// <summary>
		/// Tried after the named lookup in RetorneVoEmbeddedRef. A non-null answer becomes a uuid
		/// embedded ref.
		/// </summary>
		private List<ComponentRendererReferenceReverseLookupHandler> _reverseLookupHandlers = new List<ComponentRendererReferenceReverseLookupHandler>();

		/// <summary>
		/// Supplies the prefix for system ref names when ShouldNamespaceSystemRefValues is set.
		/// </summary>
		private List<ComponentNamespaceLookupHandler> _namespaceLookupHandlers = new List<ComponentNamespaceLookupHandler>();

		/// <summary>
		/// Built in the constructor from the adapter and platform. It supplies metadata, type
		/// lookups, object creation and enum coercion.
		/// </summary>
		public TypeDescriptionContext Context { get; internal set; }

		/// <summary>
		/// When true, exceptions from deserializing, running actions, destroying objects and
		/// flushing are caught and added to _errors, so rendering carries on.
		/// </summary>
		public bool IsProceedOnErrorEnabled { get; set; }

		/// <summary>
		/// Applied to each coerced value in UpdatePropertyOnTarget. It can split one update into
		/// several property sets.
		/// </summary>
		internal ITypeDescriptionPropertyTransforms Transformer { get; set; }
				
		public ComponentRenderer()
		{
			var adapter = CreateAdapter();
			this.Adapter = adapter;
			// The adapter has to exist before the context is built, because the context is
			// constructed with it.
			this.Context = new TypeDescriptionContext(this.Adapter, this.Platform);
			this.Transformer = new TypeDescriptionPropretyTransforms();
			this.CleanupMethods = new TypeDescriptionCleanups(this);
		}

		/// <summary>
		/// Built with a reference to this renderer, and used by DestroyObjectHelper to run
		/// per-object cleanup before a component is untracked.
		/// </summary>
		internal TypeDescriptionCleanups CleanupMethods { get; private set; }

        /// <summary>
        /// Returns the WPF adapter. Every renderer in this class gets a new adapter instance.
        /// </summary>
        private IComponentRendererAdapter CreateAdapter()
		{
			return new WPFComponentRendererAdapter();
		}

        /// <summary>
        /// Records the render request as pending for the container and then asks the adapter to run
        /// RenderCore on the UI thread. The state is created here synchronously, so callers can
        /// read it before the render runs.
        /// </summary>
        private void RenderHelper(Description description, Panel container, 
            bool isDelta, bool skipApply, bool cleanupUnusedRefs, 
            string animationIdleRefName, int animationIdleTimeout)
		{
			if (!this._states.ContainsKey(container))
			{
				this._states[container] = new ContainerState();
                this._states[container].Container = container;
			}
			// The pending entries are overwritten, not queued, so a newer request replaces an
			// older one that has not run yet.
			this._pendingDescription[container] = description;
			this._pendingDescriptionIsDelta[container] = isDelta;
			this._pendingDescriptionSkipApply[container] = skipApply;
			this._pendingCleanupUnusedRefs[container] = cleanupUnusedRefs;
			this._pendingAnimationIdleRefNames[container] = animationIdleRefName;
			this._pendingAnimationIdleTimeout[container] = animationIdleTimeout;
			// Each call schedules its own RenderCore. A later one that finds no pending
			// description skips the render part.
			OnUIThread(container, () =>
			{
				RenderCore(container);
			});
		}

		private void OnUIThread(Panel c, Action p)
		{
			this.Adapter.OnUIThread(c, p);
		}

		/// <summary>
		/// Consumes the pending description, builds its tree, and diffs it against the stored tree,
		/// merging deltas first when they are applied. It then either records the change without
		/// rendering (skipApply) or stores the new tree and queues the diff. Unused refs are
		/// cleaned and a pending container cleanup is finished at the end.
		/// </summary>
		private void RenderCore(Panel container)
		{
			if (this._pendingDescription.ContainsKey(container))
			{
				// Missing option entries fall back to a full render with changes applied and no
				// idle handler.
				var isDelta = this._pendingDescriptionIsDelta.ContainsKey(container) ? this._pendingDescriptionIsDelta[container] : false;
				var skipApply = this._pendingDescriptionSkipApply.ContainsKey(container) ? this._pendingDescriptionSkipApply[container] : false;
				var description = this._pendingDescription[container];
                var animationIdleRefName = this._pendingAnimationIdleRefNames.ContainsKey(container) 
                    ? this._pendingAnimationIdleRefNames[container] : null;
                var animationIdleTimeout = this._pendingAnimationIdleTimeout.ContainsKey(container) 
                    ? this._pendingAnimationIdleTimeout[container] : 0;
				// Removed before the tree is built, so a second RenderCore queued for the same
				// request does nothing more than the cleanup checks.
				this._pendingDescription.Remove(container);
				// A null description passes through here too, as it does for Cleanup.
				var newTree = DescriptionTreeBuilder.CreateTreeWithOptions(this.Context, description, this.PreserveKeyOrder);

				// On a container's first render oldTree stays null, and the diff describes the
				// whole new tree.
				DescriptionTreeNode oldTree = null;
				if (this._currentDescription.ContainsKey(container))
				{
					oldTree = this._currentDescription[container];
					this._currentOldTree = oldTree;
				}
				var diff = DescriptionTreeReconciler.DiffTrees(oldTree, newTree, isDelta);

				if (!skipApply && isDelta)
				{
					// For a delta that should be applied, the old tree is cloned and the diff is
					// merged into the original. The two are then swapped so the clone holds the
					// previous state, and a full diff is taken between them. The tree stored as
					// current is therefore the merged result, not the partial delta.
					newTree = oldTree.Clone();
					DescriptionTreeReconciler.ApplyDiff(oldTree, diff);
					var tmp = oldTree;
					oldTree = newTree;
					newTree = tmp;
					diff = DescriptionTreeReconciler.DiffTrees(oldTree, newTree, false);
				}

				// With skipApply the diff only updates the stored tree. Controls that already
				// exist on the target are adopted into the container state by id, and nothing is
				// rendered.
				if (skipApply)
				{
					// Here oldTree is still the stored tree object, so ApplyDiff updates it in
					// place, and the returned info lists what was removed and added.
					var applyInfo = DescriptionTreeReconciler.ApplyDiff(oldTree, diff);
					if (!this._states.ContainsKey(container))
					{
						this._states.Add(container,
							new ContainerState() { Container = container });
					}

					var state = this._states[container];

					// Components whose nodes the diff removed are destroyed and untracked even
					// though nothing new is rendered.
					if (applyInfo.RemovedIds.Count > 0)
					{
						foreach (var v_ in applyInfo.RemovedIds)
						{
							if (state.HasComponent(v_))
							{
								var obj_ = state.GetComponent(v_);
								DestroyObject(container, obj_, state);
							}
						}
					}
					// For each new child node, an object the target already holds in that property
					// is adopted under the node's id, provided it is not tracked yet.
					if (applyInfo.NewPropertyValues.Count > 0)
					{
						foreach (var action in applyInfo.NewPropertyValues)
						{
							var target = GetTarget(container, state, action);
							var oldValue = this.Adapter.GetPropertyValue(target, action.PropertyName);
							// Only a non-null, untracked live value is adopted, so existing
							// registrations are never replaced.
							if (oldValue != null && !state.HasComponentObject(oldValue))
							{
								var val = action.NewValue;

								if (val is DescriptionTreeNode)
								{
									var id = ((DescriptionTreeNode)val).Id;
									state.AddComponent(container, id, oldValue, (DescriptionTreeNode)val, ProvideRefValueCore, action.TargetNode.Id);
								}
							}
						}
					}
					// New root content makes the incoming root node the container's stored
					// description.
					if (applyInfo.NewRootContent.Count > 0)
					{
						foreach (var action in applyInfo.NewRootContent)
						{
							var oldValue = action.NewValue;

							if (oldValue != null && !state.HasComponentObject(oldValue))
							{
								var val = action.NewValue;

								if (val is DescriptionTreeNode)
								{
									var id = ((DescriptionTreeNode)val).Id;

									this._currentDescription[container] = (DescriptionTreeNode)val;
								}
							}
						}
					}
					// New collection items are matched to live items by their "Name" property, so
					// a description child named "s1" adopts the existing item whose Name is "s1".
					if (applyInfo.NewCollectionContent.Count > 0)
					{
						foreach (var action in applyInfo.NewCollectionContent)
						{
							var map = new Dictionary<string, DescriptionTreeNode>();
							var arr0 = (object[])action.TargetNode.Get(action.PropertyName).Value;
							if (arr0 != null)
							{
								for (int i = 0; i < arr0.Length; i++)
								{
									object arri = arr0[i];
									if (arri is DescriptionTreeNode)
									{
										DescriptionTreeNode node = (DescriptionTreeNode)arri;
										if (node.Has("Name"))
										{
											map[(string)node.Get("Name").Value] = node;
										}
									}
								}
							}
							// A collection with no named nodes cannot be matched, so it is
							// skipped.
							if (map.Count == 0)
							{
								continue;
							}

							var target = GetTarget(container, state, action);
							// A target with no value in that collection property has nothing to
							// adopt.
							if (Adapter.GetPropertyValue(target, action.PropertyName) == null)
							{
								continue;
							}

							int index = 0;
							Adapter.ForPropertyValueItem(target, action.PropertyName, (item) =>
							{

								if (map.ContainsKey(Adapter.GetPropertyValue(item, "Name").ToString()) && !state.HasComponentObject(item))
								{
									var v0 = map[Adapter.GetPropertyValue(item, "Name").ToString()];
									if (v0 != null)
									{
										var v1 = v0.Id;
										state.AddComponent(container, v1, item, v0, ProvideRefValueCore, action.TargetNode.Id);
									}
								}
								index++;
							});
						}
					}
				}
				else
				{
					// The stored tree becomes the new tree, which for an applied delta is the
					// merged result.
					this._currentDescription[container] = newTree;
				}

				if (!skipApply)
				{
					// The idle handler runs only when a user value exists under that name. The
					// value is called as an AnimationIdleHandler delegate.
					if (animationIdleRefName != null && HasUserRef(animationIdleRefName))
					{
                        var idleRef = this._userValues[animationIdleRefName];
                        if (idleRef != null)
                        {
                            // The version number is read before the callback is queued, and the
                            // callback is tied to that version.
                            var versionNumber = Synetors.GlobalAnimationState.Instance.GetAnimationIdleVersionNumber();
                            if (animationIdleTimeout > 0)
                            {
                                Synetors.GlobalAnimationState.Instance.QueueForAnimationIdleWithTimeout(
                                    (timeout) => {
                                        ((AnimationIdleHandler)idleRef)(timeout);
                                    }, versionNumber, animationIdleTimeout);
                            }
                            else
                            {
                                Synetors.GlobalAnimationState.Instance.QueueForAnimationIdle(
                                                                () =>
                                                                {
                                                                    ((AnimationIdleHandler)idleRef)(false);
                                                                }, versionNumber);
                            }
                        }
					}

                    // The diff is queued after the idle handler, so the handler is registered
                    // before these changes start applying.
                    RenderDiff(container, diff);
				}

                // Indexed without a ContainsKey check. RenderHelper always sets this entry before
                // it queues RenderCore, so it is present whenever a pending description was found.
                if (this._pendingCleanupUnusedRefs[container])
                {
                    RemoveUnusedRefs(container);
                }
			}

			// Cleanup sets _cleanup before it calls RenderHelper, so the per-container bookkeeping
			// is dropped only after the final null render has run.
			if (this._cleanup != null)
			{

                
				if (this._states.ContainsKey(this._cleanup))
				{
					this._states.Remove(this._cleanup);
				}
				if (this._pendingDescription.ContainsKey(this._cleanup))
				{
					this._pendingDescription.Remove(this._cleanup);
				}
				if (this._pendingDescriptionIsDelta.ContainsKey(this._cleanup))
				{
					this._pendingDescriptionIsDelta.Remove(this._cleanup);
				}
				if (this._pendingDescriptionSkipApply.ContainsKey(this._cleanup))
				{
					this._pendingDescriptionSkipApply.Remove(this._cleanup);
				}
				if (this._pendingCleanupUnusedRefs.ContainsKey(this._cleanup))
				{
					this._pendingCleanupUnusedRefs.Remove(this._cleanup);
				}
				if (this._currentDescription.ContainsKey(this._cleanup))
				{
					this._currentDescription.Remove(this._cleanup);
				}

				if (this._queuedActions.ContainsKey(this._cleanup))
				{
					this._queuedActions.Remove(this._cleanup);
				}
				if (this._idleActions.ContainsKey(this._cleanup))
				{
					this._idleActions.Remove(this._cleanup);
				}
				if (this._actionsRunning.ContainsKey(this._cleanup))
				{
					this._actionsRunning.Remove(this._cleanup);
				}

				if (this._pendingAnimationIdleTimeout.ContainsKey(this._cleanup))
				{
					this._pendingAnimationIdleTimeout.Remove(this._cleanup);
				}
				if (this._pendingAnimationIdleRefNames.ContainsKey(this._cleanup))
				{
					this._pendingAnimationIdleRefNames.Remove(this._cleanup);
				}

                this._cleanup = null;
			}

			// Cleared at the end of every RenderCore call, rendered or not, so the old tree is
			// never held past one render.
			this._currentOldTree = null;

		}

		/// <summary>
		/// Looks the property up by the Pascal-cased name, so "brush" and "Brush" give the same
		/// metadata. The value is read under the platform name from that metadata.
		/// </summary>
		public object GetTargetValue(string descriptionType, string propertyName, object target)
		{
			var sourceMetadata = this.Context.GetMetadata(descriptionType, Pascal(propertyName));
			string sourceName = sourceMetadata.GetPlatformName(this.Platform);
			return Adapter.GetPropertyValue(target, sourceName);
		}

		/// <summary>
		/// Writes through the adapter with no source ref and no updating listeners, unlike the
		/// setter used while rendering.
		/// </summary>
		public void SetTargetValue(string descriptionType, string propertyName, object target, object newValue, object oldValue)
		{
			var sourceMetadata = this.Context.GetMetadata(descriptionType, Pascal(propertyName));
			string sourceName = sourceMetadata.GetPlatformName(this.Platform);
			Adapter.SetPropertyValue(target, sourceName, sourceMetadata, newValue, oldValue, null);
		}

		/// <summary>
		/// The event args are turned into a description of the args type and built into a tree
		/// before the callback receives the description.
		/// </summary>
		public void CreateHandlerWithDescription(Panel cont, string refName, string descriptionType, string eventName, Action<Description> callback)
		{
			if (callback != null)
			{
				CreateHandler(cont, refName, descriptionType, eventName, (sender, args, argsType) =>
				{
					// The args type name that CreateHandler resolved is the description type to
					// convert to.
					var desc = ConvertToDescription(args, argsType, TypeDescriptionWellKnownType.ExportedType);
					DescriptionTreeBuilder.CreateTree(this.Context, desc);
					callback(desc);
				});
			}
			else
			{
				CreateHandler(cont, refName, descriptionType, eventName, null);
			}
		}

		/// <summary>
		/// Same as the description form, but the callback receives the serialized JSON string.
		/// </summary>
		public void CreateHandlerWithJSON(Panel cont, string refName, string descriptionType, string eventName, Action<string> callback)
		{
			if (callback != null)
			{
				CreateHandler(cont, refName, descriptionType, eventName, (sender, args, argsType) =>
				{
					var desc = ConvertToDescription(args, argsType, TypeDescriptionWellKnownType.ExportedType);
					DescriptionSerializer ds = new DescriptionSerializer();
					var s = ds.Serialize(this.Context, desc);

					callback(s);
				});
			}
			else
			{
				CreateHandler(cont, refName, descriptionType, eventName, null);
			}
		}

		/// <summary>
		/// The callback receives the platform event args object without conversion.
		/// </summary>
		public void CreateHandlerWithRaw(Panel cont, string refName, string descriptionType, string eventName, Action<object> callback)
		{
			if (callback != null)
			{
				CreateHandler(cont, refName, descriptionType, eventName, (sender, args, argsType) =>
				{
					callback(args);
				});
			}
			else
			{
				CreateHandler(cont, refName, descriptionType, eventName, null);
			}
		}

		/// <summary>
		/// Registers or removes an event handler under refName. With a callback, the event's args
		/// type is resolved, an adapter handler is created and stored as a user ref value, so
		/// descriptions that refer to the name pick it up. With a null callback, a handler created
		/// earlier is disposed and the ref value is set to null.
		/// </summary>
		private void CreateHandler(Panel cont, string refName, string descriptionType, string eventName, Action<object, object, string> callback)
		{
			if (callback != null)
			{
				// Event names are Pascal-cased before the metadata lookup, so "click" finds
				// "Click".
				var et = Pascal(eventName);
				var et1 = this.Context.GetMetadata(descriptionType, et);
				var argsType = this.Context.GetEventArgsType(descriptionType, et);
				// When the event has no known args type, nothing is created and the ref keeps any
				// earlier value.
				if (argsType != null)
				{
					Action<object, object> cb = (sender, args) =>
					{
						callback(sender, args, argsType);
					};
					// Stored before the adapter call, so a later null callback can find the
					// delegate to dispose.
					this._callbackLookup[refName] = cb;
					var res = this.Adapter.CreateHandler(et, et1.SpecificExternalType, argsType, this.Context, cb);
					// Passing a null container stores the handler as a plain user value under
					// refName.
					ProvideRefValueCore(null, refName, res, true);
				}
			}
			else if (this._callbackLookup.ContainsKey(refName))
			{
				// The stored delegate is what the adapter was given, so the adapter can find the
				// handler to remove.
				this.Adapter.DisposeHandler(this._callbackLookup[refName]);
				ProvideRefValueCore(null, refName, null, true);
			}

		}

		/// <summary>
		/// The container is not used. The callback runs once animations are idle, or once the
		/// timeout has passed when one is given.
		/// </summary>
		public void WaitForAnimationIdle(Panel container, int animationIdleTimeout, Action onResult)
		{
			// Read before queueing, so the queued callback is tied to the version current at this
			// moment.
			var versionNumber = Synetors.GlobalAnimationState.Instance.GetAnimationIdleVersionNumber();
            if (animationIdleTimeout > 0)
            {
                Synetors.GlobalAnimationState.Instance.QueueForAnimationIdleWithTimeout(
                    (timeout) => {
                        onResult();
                    }, versionNumber, animationIdleTimeout);
            }
            else
            {
                Synetors.GlobalAnimationState.Instance.QueueForAnimationIdle(
                                                () =>
                                                {
                                                    onResult();
                                                }, versionNumber);
            }
		}

        /// <summary>
        /// The JSON object carries "targetRef", "methodName", "args" and "return". Runs through
        /// OnUIThread. The target is the system value named by targetRef, or the root component
        /// when there is none. Each argument is coerced like a property value, and the result is
        /// passed to onResult as JSON. When the parsed JSON is not an object, onResult is never
        /// called.
        /// </summary>
        public void ExecuteMethod(Panel container, string jsonArguments, Action<string> onResult)
		{
			OnUIThread( container, () =>
			{
				var par = new JsonDictionaryParser();

				// Parsing happens before the rendered check, so malformed JSON fails even for a
				// container that was never rendered.
				var item = par.Parse(jsonArguments);

				// A container that has never been rendered returns null instead of invoking
				// anything.
				if (!this._currentDescription.ContainsKey(container))
				{                    
					onResult( (string) null );
					return;
				}

				// A rendered container is expected to have a state already. This creates one when
				// it does not, so GetComponent below has something to ask.
				if (!this._states.ContainsKey(container))
				{
					this._states[container] = new ContainerState();
					this._states[container].Container = container;
				}

				var state = this._states[container];

				DescriptionSerializer ds = new DescriptionSerializer();
				ds.ThrowOnMissingDescription = this.IsProceedOnErrorEnabled;
				ds.ForcePascal = this.ShouldForcePascal();
				DescriptionTreeNode current = this._currentDescription[container];

				object targetValue = null;
				var args = new List<object>();
				var argMetadatas = new List<TypeDescriptionMetadata>();

				if (item is JsonDictionaryObject)
				{
					string targetRefName = null;

					var jo0_ = (JsonDictionaryObject)item;
					if (jo0_.ContainsKey("targetRef"))
					{
						targetRefName = ExtractArgString(jo0_, "targetRef");
					}
					string methodName = null;
					if (jo0_.ContainsKey("methodName"))
					{
						methodName = ExtractArgString(jo0_, "methodName");
					}
					// A targetRef missing from _systemValues leaves the target null, and the
					// adapter is called with a null target.
					if (targetRefName != null)
					{
						if (this._systemValues.ContainsKey(targetRefName))
						{
							targetValue = this._systemValues[targetRefName];
						}
					}
					else
					{
						// Without a targetRef the call goes to the root component of the current
						// description.
						targetValue = state.GetComponent(current.Id);
					}
					if (jo0_.ContainsKey("args"))
					{
						JsonDictionaryArray jsonArgs = (JsonDictionaryArray)jo0_["args"];

						for (int i = 0; i < jsonArgs.Items.Length; i++)
						{
							var jsonArg = jsonArgs.Items[i];
							// Each argument becomes a synthetic "*argument" action, so the same
							// coercion switch used for properties converts it.
							var action = JsonArgumentToAction(current, jsonArg, ds);
							object posArg = null;
                            if (action.NewValue is DescriptionTreeNode && ((DescriptionTreeNode)action.NewValue).Type == "EmbeddedRef")
                            {
								posArg = ResolveEmbeddedRef(container, (DescriptionTreeNode)action.NewValue);
							}
                            else
                            {
                                posArg = GetCoercedValue(action, container, state);
                            }
							// Exported types that travel as strings are coerced to enum values
							// before the call.
							if (action.PropertyMetadata.KnownType == TypeDescriptionWellKnownType.ExportedType && action.PropertyMetadata.SpecificType == "string")
							{
								posArg = CoerceToEnum(action.PropertyMetadata.SpecificExternalType, (string)posArg, action.PropertyMetadata);
							}
							// Arguments and their metadata are added in pairs, so index i of both
							// lists describes the same argument.
							args.Add(posArg);
							argMetadatas.Add(action.PropertyMetadata);
						}
					}
	
					TypeDescriptionMetadata returnMetadata = null;
					// Only the return metadata is kept, and it decides how SerializeReturnValue
					// encodes the result.
					if (jo0_.ContainsKey("return"))
					{
						var jsonReturn = jo0_["return"];
						var action = JsonArgumentToAction(current, jsonReturn, ds);
						returnMetadata = action.PropertyMetadata;
					}

                    // The adapter calls back with the raw result, which is serialized before it is
                    // passed to onResult.
                    this.Adapter.ExecuteMethod(targetValue, methodName, args.ToArray(),
                                                    argMetadatas.ToArray(), (res) =>
                    {
                        string returnJSON = SerializeReturnValue(res, returnMetadata);
                        onResult(returnJSON);
                    });
				}
			});
		}

		/// <summary>
		/// Does the same as ExecuteMethod, but the method comes from a builder instead of JSON, and
		/// this runs at once, not through OnUIThread. The container has to be rendered: indexing
		/// _currentDescription throws KeyNotFoundException otherwise. A null builder calls nothing
		/// and never calls onResult.
		/// </summary>
		public void ExecuteMethodWithBuilder(Panel container, ComponentRendererMethodHelperBuilder builder, Action<string> onResult)
		{
			var par = new JsonDictionaryParser();

			if (!this._states.ContainsKey(container))
			{
				this._states[container] = new ContainerState();
				this._states[container].Container = container;
			}

			var state = this._states[container];

			DescriptionSerializer ds = new DescriptionSerializer();
			ds.ThrowOnMissingDescription = this.IsProceedOnErrorEnabled;
			ds.ForcePascal = this.ShouldForcePascal();
			DescriptionTreeNode current = this._currentDescription[container];

			object targetValue = null;
			var args = new List<object>();
			var argMetadatas = new List<TypeDescriptionMetadata>();
			if (builder != null)
			{
				string targetRefName = builder.TargetRef;
				string methodName = builder.MethodName;
				if (targetRefName != null)
				{
					if (this._systemValues.ContainsKey(targetRefName))
					{
						targetValue = this._systemValues[targetRefName];
					}
				}
				else
				{
					targetValue = state.GetComponent(current.Id);
				}
				// Arguments are read in builder order, so they reach the method in the order they
				// were added.
				int args0_ = builder.GetArgumentCount();

				for (int i = 0; i < args0_; i++)
				{
					var builderArg = builder.GetArgument(i);
					var action = ArgumentBuilderToAction(current, builderArg, ds);
					object posArg = null;
                    if (action.NewValue is DescriptionTreeNode && ((DescriptionTreeNode)action.NewValue).Type == "EmbeddedRef")
                    {
						posArg = ResolveEmbeddedRef(container, (DescriptionTreeNode)action.NewValue);
					}
                    else
                    {
                        posArg = GetCoercedValue(action, container, state);
                    }
					if (action.PropertyMetadata.KnownType == TypeDescriptionWellKnownType.ExportedType && action.PropertyMetadata.SpecificType == "string")
					{
						posArg = CoerceToEnum(action.PropertyMetadata.SpecificExternalType, (string)posArg, action.PropertyMetadata);
					}
					args.Add(posArg);
					argMetadatas.Add(action.PropertyMetadata);
				}

				TypeDescriptionMetadata returnMetadata = null;
				if (builder.HasReturn())
				{
					var action = ReturnBuilderToAction(current, builder.GetReturn());
					returnMetadata = action.PropertyMetadata;
				}

				this.Adapter.ExecuteMethod(targetValue, methodName, args.ToArray(),
											argMetadatas.ToArray(), (res) =>
				{
					string returnJSON = SerializeReturnValue(res, returnMetadata);
					onResult(returnJSON);
				});
			}
		}

		private object ResolveEmbeddedRef(Panel container, DescriptionTreeNode node)
		{
			if (node.Type == "EmbeddedRef")
			{
				// The node's "RefType" defaults to "uuid" when absent. A node without "Value"
				// resolves to null.
				string refType = "uuid";
				string value = null;
				for (int i = 0; i < node.Items().Count; i++)
				{
					if (node.Items()[i].PropertyName == "RefType")
					{
						refType = (string)node.Items()[i].Value;
					}
					if (node.Items()[i].PropertyName == "Value")
					{
						value = (string)node.Items()[i].Value;
					}
				}
				// Lookup order: registered handlers, then the uuid item maps, then system values
				// followed by user values for names. The first non-null answer wins.
				if (value != null)
				{
					for (int j = 0; j < this._lookupHandlers.Count; j++)
					{
						// Lookup handlers come first. After them, "uuid" searches every data
						// source item map and "name" checks system values before user values.
						object res = this._lookupHandlers[j](container, refType, value);
						if (res != null)
						{
							return res;
						}
					}
					// A "uuid" miss in the item maps falls through to the name check, which does
					// not apply to uuids, so the result is null.
					if (refType == "uuid")
					{
						object internalId = ResolveInternalId(container, refType, value);
						if (internalId != null)
						{
							return internalId;
						}
					}
					if (refType == "name")
					{
						string name = (string)value;
						if (this._systemValues.ContainsKey(name))
						{
							return this._systemValues[name];
						}
						if (this._userValues.ContainsKey(name))
						{
							return this._userValues[name];
						}
					}
					return null;
				}
			}
			return null;
		}

		/// <summary>
		/// The maps are searched in dictionary enumeration order and compared by key only, with no
		/// check of which data source a uuid belongs to.
		/// </summary>
		private object ResolveInternalId(Panel container, string refType, string value)
		{
			// The first item map containing the key wins, so the same uuid in two data sources
			// resolves to whichever map is searched first.
			if (this._itemMaps != null)
			{
				foreach (string key in this._itemMaps.Keys)
				{
					var itemMap = this._itemMaps[key];
					if (itemMap.ContainsKey(value))
					{
						return itemMap[value];
					}
				}
			}
			return null;
		}

		internal static double ConvertToDouble(object x)
		{
			if (x is DateTime)
			{
				// A DateTime becomes its tick count and a TimeSpan its total milliseconds.
				return ((DateTime)x).Ticks;
			}
			 if (x is TimeSpan)
			{
				return ((TimeSpan)x).TotalMilliseconds;
			}
			// For example, a TimeSpan of 1.5 seconds gives 1500, and the int 3 gives 3.0.
			return Convert.ToDouble(x);
		}

		/// <summary>
		/// Turns a live object back into something a description can hold: its provided ref name,
		/// or a uuid from a reverse lookup handler or from the data source maps. Returns null when
		/// the object is unknown, and with forceEmbed every non-null result is an
		/// EmbeddedRefDescription.
		/// </summary>
		private object RetorneVoEmbeddedRef(object value, bool forceEmbed)
		{
			if (value == null)
			{
				return null;
			}

			// A named value has priority over uuid lookups. forceEmbed wraps the name in an
			// EmbeddedRefDescription instead of returning the bare string.
			if (this._refNameLookup.ContainsKey(value))
			{
				if (forceEmbed)
				{
					return new EmbeddedRefDescription() { RefType = "name", Value = this._refNameLookup[value] };
				}
				else
				{
					return this._refNameLookup[value];
				}
			}

			// Handlers are asked in registration order, and the first non-null uuid wins.
			for (int i = 0; i < this._reverseLookupHandlers.Count; i++)
			{
				string v = this._reverseLookupHandlers[i](value);
				if (v != null)
				{
					return new EmbeddedRefDescription() { RefType = "uuid", Value = v };
				}
			}

			// Data items registered by list messages and ref changes are found here through the
			// instance stored in the reverse map.
			foreach (string key in this._reverseItemMaps.Keys)
			{


				var revLookup = this._reverseItemMaps[key];

				if (revLookup.ContainsKey(value))
				{
					var id = revLookup[value];
					return new EmbeddedRefDescription() { RefType = "uuid", Value = id };
				}
			}

			

			return null;
		}

		/// <summary>
		/// For ExportedType, finds a description type, then reads every readable property of the
		/// object by reflection and converts each one by its known type, recursing for nested
		/// objects and collections. For the simpler known types it builds a value description
		/// directly. Returns null when no description type can be found.
		/// </summary>
		private Description ConvertToDescription(object value, [MutableParameter] string descriptionType, TypeDescriptionWellKnownType knownType)
		{
			if (value == null)
			{
				return null;
			}
			if (knownType == TypeDescriptionWellKnownType.ExportedType)
			{
				// Tried with the name as given first. descriptionType can change below, and later
				// lookups use the changed name.
				var res = this.Context.CreateDescriptionForType(descriptionType);

				if (res == null)
				{
					// The "Description" suffix is dropped and the lookup retried, so
					// "PointDescription" becomes "Point".
					var suffix = "Description";
					if (descriptionType.EndsWith(suffix))
					{
						descriptionType = descriptionType.Substring(0, descriptionType.Length - suffix.Length);
						res = this.Context.CreateDescriptionForType(descriptionType);
					}
				}

				// The last fallback is the runtime type's short name, so an object of a class
				// named Point uses "Point".
				if (res == null)
				{
					descriptionType = value.GetType().Name;
					res = this.Context.CreateDescriptionForType(descriptionType);
				}
				if (res == null)
				{
					return null;
				}

				// Properties are listed by the resolved description type name, which may be the
				// fallback name chosen above.
				var props = this.Context.GetAllProperties(descriptionType);
				foreach (string p in props)
				{
					// Names starting with "__", and names with these "@" suffixes, are not
					// properties to read, so they are skipped.
					if (p.StartsWith("__"))
						continue;
					if (p.EndsWith("@names"))
						continue;
					if (p.EndsWith("@nameBinding"))
						continue;
					if (p.EndsWith("@ngQueryList"))
						continue;
					if (p.EndsWith("@mustSetInCode"))
						continue;
					if (p.EndsWith("@stringUnion"))
						continue;

					// Each property is read through its platform name, which can differ from the
					// description name.
					var metadata = this.Context.GetMetadata(descriptionType, p);
					string platformName = metadata.GetPlatformName(this.Platform);
					// A reflection helper is created for every property, and each reads the value
					// by name from the target object.
					var pid = new Synetors.FastReflectionHelper(false, platformName);
					object propValue = pid.GetPropertyValue(value);
					object converted = null;
					switch (metadata.KnownType)
					{
						// Exported types described as strings are written with ToString. Other
						// exported types become nested descriptions.
						case TypeDescriptionWellKnownType.ExportedType:
							{
								if (metadata.SpecificExternalType == "string")
								{
									converted = propValue.ToString();
								}
								else
								{
									converted = ConvertToDescription(propValue, metadata.SpecificExternalType, metadata.KnownType);
								}
							}
							break;
						// Collections use the collection element type and arrays the external
						// type, and each element is converted by ConvertToDescriptionCollection.
						case TypeDescriptionWellKnownType.Collection:
							{
								converted = ConvertToDescriptionCollection(propValue, metadata.CollectionElementType);
							}
							break;
						case TypeDescriptionWellKnownType.Array:
							{
								converted = ConvertToDescriptionCollection(propValue, metadata.SpecificExternalType);
							}
							break;
						case TypeDescriptionWellKnownType.Boolean:
							{
								converted = (bool)propValue;
							}
							break;
						// Pixel values are converted out of pixels. For "int" the result is
						// truncated after conversion, while other external types keep the double.
						case TypeDescriptionWellKnownType.Pixel:
							{
								switch (metadata.SpecificExternalType)
								{
									case "int":
										{
											converted = (int)ConvertFromPixels(ConvertToDouble(propValue));
											break;
										}
									default:
									{
										converted = ConvertFromPixels(ConvertToDouble(propValue));
										break;
									}
								}
							}
							break;
						case TypeDescriptionWellKnownType.Number:
							{
								switch (metadata.SpecificExternalType)
								{
									case "int":
										{
											// Truncation toward zero, so 2.9 becomes 2 and -2.9
											// becomes -2.
											converted = (int)ConvertToDouble(propValue);
											break;
										}
									default:
									{
										converted = ConvertToDouble(propValue);
										break;
									}
								}
							}
							break;
						case TypeDescriptionWellKnownType.String:
							{
								converted = propValue != null ? propValue.ToString() : null;
							}
							break;
						case TypeDescriptionWellKnownType.Date:
							{
								converted = (DateTime)propValue;
							}
							break;

						case TypeDescriptionWellKnownType.PixelPoint:
							{
								converted = ConvertToDescription(propValue, "Point", TypeDescriptionWellKnownType.PixelPoint);
							}
							break;

						case TypeDescriptionWellKnownType.Point:
							{
								converted = ConvertToDescription(propValue, "Point", TypeDescriptionWellKnownType.Point);
							}
							break;
						case TypeDescriptionWellKnownType.PixelSize:
							{
								converted = ConvertToDescription(propValue, "Size", TypeDescriptionWellKnownType.PixelSize);
							}
							break;
						case TypeDescriptionWellKnownType.Size:
							{
								converted = ConvertToDescription(propValue, "Size", TypeDescriptionWellKnownType.Size);
							}
							break;
						case TypeDescriptionWellKnownType.PixelRect:
							{
								converted = ConvertToDescription(propValue, "Rect", TypeDescriptionWellKnownType.PixelRect);
							}
							break;
						case TypeDescriptionWellKnownType.Rect:
							{
								converted = ConvertToDescription(propValue, "Rect", TypeDescriptionWellKnownType.Rect);
							}
							break;
						case TypeDescriptionWellKnownType.Brush:
							{
								converted = Synetors.CSSColorUtil.BrushToString((System.Windows.Media.Brush)propValue);
							}
							break;
						case TypeDescriptionWellKnownType.Color:
							{
								converted = Synetors.CSSColorUtil.ColorToString((System.Windows.Media.Color)propValue);
							}
							break;
						// Primitive values are kept as they are. Other objects become a ref name
						// or uuid ref, or null when unknown, and a null leaves the property out.
						case TypeDescriptionWellKnownType.Unknown:
							{
								if (this.IsPrimitiveValue(propValue))
								{
									converted = propValue;
									break;
								}
								converted = this.RetorneVoEmbeddedRef(propValue, false);
								break;
							}

						case TypeDescriptionWellKnownType.DataRef:
							{
								converted = this.RetorneVoEmbeddedRef(propValue, false);
							}
							break;
						default:
							{
								// Known types this method does not handle are left out of the
								// description.
								continue;
							}
					}
					// A null converted value is not written, so properties that are null on the
					// object are absent from the description.
					if (converted != null)
					{
						// Pascal or default casing for the written property name follows
						// ShouldForcePascal.
						if (this.ShouldForcePascal())
						{
							this.Context.SetDescriptionPropertyPascal((Description)res, metadata.PropertyName, metadata, converted);
						}
						else
						{
							this.Context.SetDescriptionProperty((Description)res, metadata.PropertyName, metadata, converted);
						}
					}
				}
				return (Description)res;
			}
			else if (knownType == TypeDescriptionWellKnownType.String)
			{
				// The simple known types wrap the value in a small value description, as below for
				// numbers and pixels.
				return new StringDescription()
				{
					Value = value != null ? value.ToString() : null
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Number)
			{
				// A null number keeps a null Value and is not converted to 0.
				return new NumberDescription()
				{
					Value = value != null ? ConvertToDouble(value) : (object)null
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Pixel)
			{
				// Here a null value becomes 0 through ConvertToDouble before the pixel conversion.
				var x = ConvertToDouble(value);
				x = this.ConvertFromPixels(x);
				return new NumberDescription()
				{
					Value = x
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.PixelPoint)
			{
				// The platform helper turns the value into a WPF Point first, and both coordinates
				// are then converted out of pixels.
				var p = (System.Windows.Point) Synetors.PlatformAPIHelper.InternalizePointValue(value);

				return new PointDescription()
				{
					X = ConvertFromPixels(p.X),
					Y = ConvertFromPixels(p.Y)
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Point)
			{
				var p = (System.Windows.Point) Synetors.PlatformAPIHelper.InternalizePointValue(value);

				return new PointDescription()
				{
					X = p.X,
					Y = p.Y
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.PixelSize)
			{				
				var p = (System.Windows.Size)Synetors.PlatformAPIHelper.InternalizeSizeValue(value);

				return new SizeDescription()
				{
					Width = ConvertFromPixels(p.Width),
					Height = ConvertFromPixels(p.Height)
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Size)
			{
				var p = (System.Windows.Size)Synetors.PlatformAPIHelper.InternalizeSizeValue(value);

				return new SizeDescription()
				{
					Width = p.Width,
					Height = p.Height
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.PixelRect)
			{
				var p = (System.Windows.Rect)Synetors.PlatformAPIHelper.InternalizeRectValue(value);

				return new RectDescription()
				{
					Left = ConvertFromPixels(p.Left),
					Top = ConvertFromPixels(p.Top),
					Width = ConvertFromPixels(p.Width),
					Height = ConvertFromPixels(p.Height)
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Rect)
			{
				var p = (System.Windows.Rect)Synetors.PlatformAPIHelper.InternalizeRectValue(value);

				return new RectDescription()
				{
					Left = p.Left,
					Top = p.Top,
					Width = p.Width,
					Height = p.Height
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Brush)
			{
				var v = (System.Windows.Media.Brush) Synetors.PlatformAPIHelper.InternalizeBrushValue(value);
				return new BrushDescription()
				{
					Value = Synetors.CSSColorUtil.BrushToString(v)
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Color)
			{
				var v = (System.Windows.Media.Color) Synetors.PlatformAPIHelper.InternalizeColorValue(value);
	
				return new ColorDescription()
				{
					Value = Synetors.CSSColorUtil.ColorToString(v)
				};
			}
			else if (knownType == TypeDescriptionWellKnownType.Unknown)
			{
				// forceEmbed is true here, so every non-null result is already an
				// EmbeddedRefDescription and the cast holds.
				return (EmbeddedRefDescription)this.RetorneVoEmbeddedRef(value, true);
			}
			// Known types not handled above give no description.
			return null;
		}

		/// <summary>
		/// The adapter turns the collection into object[]. The result array is typed by the element
		/// type: a primitive type, a description object type, a platform object type, or plain
		/// object[] when none is known. Elements are copied unchanged for primitives and converted
		/// to descriptions otherwise.
		/// </summary>
		private object ConvertToDescriptionCollection(object value, string descriptionType)
		{
			if (value == null)
			{
				return null;
			}

			object[] arr = Adapter.PublicCollectionAsObjectArray(value);

			// Primitive element types copy values straight across, with no conversion.
			bool isPrimitive = this.IsPrimitiveType(descriptionType);

			object[] finalArr = null;

			if (isPrimitive)
			{
				finalArr = (object[])Array.CreateInstance(this.Context.GetPrimitiveType( descriptionType ), arr.Length);
			}
			else
			{
				var typeDescType = this.Context.GetDescriptionObjectType(descriptionType);
				if (typeDescType == null)
				{

					var type = this.Context.GetObjectType(descriptionType);
					if (type != null)
					{
						finalArr = (object[])Array.CreateInstance(type, arr.Length);
					}
					else
					{
						// With no known type the array is untyped and the elements are treated as
						// primitives, so they are copied unchanged.
						finalArr = new object[arr.Length];
						isPrimitive = true;
					}
				}
				else
				{
					finalArr = (object[])Array.CreateInstance(typeDescType, arr.Length);
				}
			}


			for (int i = 0; i < arr.Length; i++)
			{
				if (!isPrimitive)
				{
					// For "Object" elements, a known value becomes its ref, and anything else is
					// kept as the raw item.
					if (descriptionType == "Object")
					{
						finalArr[i] = ConvertToDescription(arr[i], descriptionType, TypeDescriptionWellKnownType.Unknown);
						if (finalArr[i] == null)
						{
							finalArr[i] = arr[i];
						}
					}
					else
					{
						finalArr[i] = ConvertToDescription(arr[i], descriptionType, TypeDescriptionWellKnownType.ExportedType);
					}
				}
				else
				{
					finalArr[i] = arr[i];
				}
			}
			return finalArr;
		}

		/// <summary>
		/// Writes the metadata fields that are set, then "result" encoded by the known type. Void,
		/// missing metadata and known types not listed in the switch produce no "result" member.
		/// </summary>
		private string SerializeReturnValue(object value, TypeDescriptionMetadata returnMetadata)
		{
			var root = new JsonDictionaryObject();

			// A missing return description is treated as Void, so the JSON still reports a
			// knownType.
			if (returnMetadata == null)
			{
				returnMetadata = new TypeDescriptionMetadata() { KnownType = TypeDescriptionWellKnownType.Void };
			}
			// The enum is written by its name, such as "Number".
			root["knownType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = returnMetadata.KnownType.ToString() };
			if (returnMetadata.SpecificType != null)
			{
				root["specificType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = returnMetadata.SpecificType };
			}

			if (returnMetadata.SpecificExternalType != null)
			{
				root["specificExternalType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = returnMetadata.SpecificExternalType };
			}

			if (returnMetadata.CollectionElementType != null)
			{
				root["collectionElementType"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = returnMetadata.CollectionElementType };
			}
			// Pixel results are converted out of pixels. Dates use DateTime.ToString, which
			// depends on the current culture. Booleans are unboxed, so a null boolean result
			// throws.
			switch (returnMetadata.KnownType)
			{
				case TypeDescriptionWellKnownType.Pixel:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = ConvertFromPixels(ConvertToDouble(value)) };
					break;
				case TypeDescriptionWellKnownType.Number:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.NumberValue, Value = ConvertToDouble(value) };
					break;
				case TypeDescriptionWellKnownType.String:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value != null ? value.ToString() : (object)null };
					break;
				case TypeDescriptionWellKnownType.Date:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = value != null ? value.ToString() : (object)null };
					break;
				case TypeDescriptionWellKnownType.Brush:

					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeBrush(value) };
					break;
				case TypeDescriptionWellKnownType.Color:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeColor(value) };
					break;
				case TypeDescriptionWellKnownType.BrushCollection:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeBrushCollection(value) };
					break;
				case TypeDescriptionWellKnownType.Boolean:
					root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.BooleanValue, Value = (bool)value };
					break;
						case TypeDescriptionWellKnownType.PixelPoint:
							root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value =  this.SerializePixelPoint(value) };
							break;
						case TypeDescriptionWellKnownType.Point:
							root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializePoint(value) };
							break;
						case TypeDescriptionWellKnownType.PixelSize:
							// The size serializers return a JSON item, which is stored directly
							// instead of being wrapped in a string value.
							root["result"] = (JsonDictionaryItem) this.SerializePixelSize(value);
							break;
						case TypeDescriptionWellKnownType.Size:
							root["result"] = (JsonDictionaryItem) this.SerializeSize(value);
							break;
						case TypeDescriptionWellKnownType.PixelRect:
							root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value =  this.SerializePixelRect(value) };
							break;
						case TypeDescriptionWellKnownType.Rect:
							root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeRect(value) };
							break;
                        case TypeDescriptionWellKnownType.ColorCollection:
                            root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeColorCollection(value) };
							break;
                        case TypeDescriptionWellKnownType.TimeSpan:
                            root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeTimespan(value) };
							break;
						case TypeDescriptionWellKnownType.DoubleCollection:
                            root["result"] = new JsonDictionaryValue() { Type = JsonDictionaryValueType.StringValue, Value = this.SerializeDoubleCollection(value) };
							break;
				// Void leaves the JSON without a "result" member.
				case TypeDescriptionWellKnownType.Void:
					break;
			}
			return root.ToJson();
		}

		/// <summary>
		/// These helpers pass the value to the adapter, which produces the string or JSON form of
		/// each platform type.
		/// </summary>
		private object SerializeDoubleCollection(object value)
		{
			return Adapter.SerializeDoubleCollection(value);
		}

		private object SerializeTimespan(object value)
		{
			return Adapter.SerializeTimespan(value);
		}

		private object SerializeColorCollection(object value)
		{
			return Adapter.SerializeColorCollection(value);
		}

		private object SerializeRect(object value)
		{
			return Adapter.SerializeRect(value);
		}

		private object SerializePixelRect(object value)
		{
			return Adapter.SerializePixelRect(value);
		}

		private object SerializeSize(object value)
		{
			return Adapter.SerializeSize(value);
		}

		private object SerializePixelSize(object value)
		{
			return Adapter.SerializePixelSize(value);
		}

		private object SerializePoint(object value)
		{
			return Adapter.SerializePoint(value);
		}

		private object SerializePixelPoint(object value)
		{
			return Adapter.SerializePixelPoint(value);
		}

		private object SerializeBrushCollection(object value)
		{
			return Adapter.SerializeBrushCollection(value);
		}

		private object SerializeColor(object value)
		{
			return Adapter.SerializeColor(value);
		}

		private object SerializeBrush(object value)
		{
			return Adapter.SerializeBrush(value);
		}

		/// <summary>
		/// Builds a synthetic UpdateProperty action named "*argument" from one JSON argument, so
		/// the argument goes through the same coercion as a property value. The target node is the
		/// current root.
		/// </summary>
		private DescriptionTreeAction JsonArgumentToAction(DescriptionTreeNode targetNode, JsonDictionaryItem arg, DescriptionSerializer ser)
		{
			var action = new DescriptionTreeAction();
			action.ActionType = DescriptionTreeActionType.UpdateProperty;
			action.TargetNode = targetNode;
			// The "*argument" name matches no real property.
			action.PropertyName = "*argument";

			var metadata = new TypeDescriptionMetadata();
			metadata.PropertyName = "*argument";
			TypeDescriptionWellKnownType knownType = TypeDescriptionWellKnownType.Unknown;
			// Parsing ignores case, so "number" and "Number" both select Number.
			Enum.TryParse(ExtractArgString(arg, "knownType"), true, out knownType);
			metadata.KnownType = knownType;
			metadata.SpecificExternalType = ExtractArgString(arg, "specificExternalType");
			metadata.SpecificType = ExtractArgString(arg, "specificType");
			metadata.CollectionElementType = ExtractArgString(arg, "collectionElementType");
			action.PropertyMetadata = metadata;

			object val = null;

			// The value is converted using the metadata just read, so the type fields in the
			// argument decide how "value" is read.
			val = ExtractArgValue(metadata, arg, ser);

			action.NewValue = val;
			return action;
		}

        /// <summary>
        /// Same synthetic action as JsonArgumentToAction, but the type fields and the value come
        /// from the builder, not from JSON.
        /// </summary>
        private DescriptionTreeAction ArgumentBuilderToAction(DescriptionTreeNode targetNode, ComponentRendererMethodHelperArgumentBuilder argument, DescriptionSerializer ser)
		{
			var action = new DescriptionTreeAction();
			action.ActionType = DescriptionTreeActionType.UpdateProperty;
			action.TargetNode = targetNode;
			action.PropertyName = "*argument";

			var metadata = new TypeDescriptionMetadata();
			metadata.PropertyName = "*argument";
			TypeDescriptionWellKnownType knownType = argument.WellKnownType;
			metadata.KnownType = knownType;
			metadata.SpecificExternalType = argument.SpecificExternalType;
			metadata.SpecificType = argument.SpecificType;
			metadata.CollectionElementType = argument.CollectionElementType;
			action.PropertyMetadata = metadata;

			object val = null;

            // The builder's value goes through the same converter as JSON values. Non-JSON values
            // fall through and are returned unchanged.
            val = ConvertArgValue(action.PropertyMetadata.KnownType,
                action.PropertyMetadata.SpecificType,
                action.PropertyMetadata.SpecificExternalType,
                action.PropertyMetadata.CollectionElementType,
                argument.Value, ser);

			action.NewValue = val;
			return action;
		}
		
        /// <summary>
        /// Only the metadata matters for a return description, so the action's value is left null.
        /// </summary>
        private DescriptionTreeAction ReturnBuilderToAction(DescriptionTreeNode targetNode, ComponentRendererMethodHelperReturnBuilder argument)
		{
			var action = new DescriptionTreeAction();
			action.ActionType = DescriptionTreeActionType.UpdateProperty;
			action.TargetNode = targetNode;
			action.PropertyName = "*argument";

			var metadata = new TypeDescriptionMetadata();
			metadata.PropertyName = "*argument";
			TypeDescriptionWellKnownType knownType = argument.WellKnownType;
			metadata.KnownType = knownType;
			metadata.SpecificExternalType = argument.SpecificExternalType;
			metadata.SpecificType = argument.SpecificType;
			metadata.CollectionElementType = argument.CollectionElementType;
			action.PropertyMetadata = metadata;

			object val = null;
			
            action.NewValue = val;
			return action;
		}

		/// <summary>
		/// Returns null when arg is not an object, the key is missing, or the value is null.
		/// Otherwise the value's string form, so a number 2 is returned as "2".
		/// </summary>
		private string ExtractArgString(JsonDictionaryItem arg, string v)
		{
			if (arg is JsonDictionaryObject)
			{
				var jo = (JsonDictionaryObject)arg;
				if (jo.ContainsKey(v))
				{
					if (((JsonDictionaryValue)jo[v]).Value == null)
					{
						return null;
					}
					// The cast assumes the key holds a plain JSON value, not an object or an
					// array.
					return ((JsonDictionaryValue)jo[v]).Value.ToString();
				}
			}
			return null;
		}

		/// <summary>
		/// Returns null when there is no "value" key. Otherwise the value is converted according to
		/// the argument's type fields.
		/// </summary>
		private object ExtractArgValue(TypeDescriptionMetadata metadata, JsonDictionaryItem arg, DescriptionSerializer ser)
		{
			if (arg is JsonDictionaryObject)
			{
				var jo = (JsonDictionaryObject)arg;
				if (jo.ContainsKey("value"))
				{
					JsonDictionaryItem argValue = (jo["value"] != null) ? jo["value"] : null;
					return ConvertArgValue(metadata.KnownType,
						metadata.SpecificType,
						metadata.SpecificExternalType,
						metadata.CollectionElementType,
						argValue, ser);
				}
			}
			return null;
		}

		/// <summary>
		/// Objects with "type" or "refType" are deserialized into description trees, such as
		/// EmbeddedRef nodes. Plain objects become Point, Rect or Size by known type. Arrays become
		/// typed arrays with each element converted recursively. Numbers are narrowed to int, short
		/// or long, and strings become DateTime when that is the external type. Anything else is
		/// returned unchanged.
		/// </summary>
		private object ConvertArgValue(TypeDescriptionWellKnownType knownType, string specificType, string specificExternalType, string collectionElementType, object item, DescriptionSerializer ser)
		{
			if (item is JsonDictionaryObject)
			{
				var jda0 = (JsonDictionaryObject)item;
				// The object is serialized back to JSON and deserialized as a description, and the
				// result is turned into a tree so that embedded refs can be resolved from it.
				if (jda0.ContainsKey("type") || jda0.ContainsKey("refType"))
				{
					var result = ser.Deserialize(this.Context, jda0.ToJson());
					if (result != null)
					{
						var dv_ = result.Result;
						if (dv_ == null)
						{
							return null;
						}
						return DescriptionTreeBuilder.CreateTreeWithOptions(this.Context, dv_, this.PreserveKeyOrder);
					}
					return null;
				}
				else
				{
					// A plain object with any other known type is returned as the raw JSON object.
					if (knownType == TypeDescriptionWellKnownType.Point)
					{
						return DescriptionSerializer.ConvertObjToPoint(this.Context, jda0);
					}
					if (knownType == TypeDescriptionWellKnownType.Rect)
					{
						return DescriptionSerializer.ConvertObjToRect(this.Context, jda0);
					}
					if (knownType == TypeDescriptionWellKnownType.Size)
					{
						return DescriptionSerializer.ConvertObjToSize(this.Context, jda0);
					}
				}
			}
			else if (item is JsonDictionaryArray)
			{
				// The array's element type comes from the external type for arrays and from the
				// collection element type for collections.
				var jda0 = (JsonDictionaryArray)item;

				// With neither known type the elements are treated as strings.
				string eleType = "string";
				bool isCollection = false;

				if (knownType == TypeDescriptionWellKnownType.Array)
				{
					eleType = specificExternalType;
				}
				if (knownType == TypeDescriptionWellKnownType.Collection)
				{
					isCollection = true;
					eleType = collectionElementType;
				}

				Array arr = null;
				// Primitive element names give a typed array, such as double[] for "double".
				if (this.IsPrimitiveType(eleType))
				{
					arr = Array.CreateInstance(this.Context.GetPrimitiveType(eleType), jda0.Items.Length);
				}
				else
				{
					var typeDescType = this.Context.GetDescriptionObjectType(eleType);
					// An element type with no description object type gets a plain object[].
					if (typeDescType == null)
					{
						var type = this.Context.GetObjectType(eleType);
						arr = new object[jda0.Items.Length];
					}
					else
					{
						arr = Array.CreateInstance(typeDescType, jda0.Items.Length);
					}
				}


				TypeDescriptionWellKnownType eleWkt = TypeDescriptionWellKnownType.Unknown;
				string eleSpecificType = null;
				string eleSpecificExternalType = null;
				string eleCollectionElementType = null;
				// Works out the known type and type names each element is converted with.
				ExpandEleType(isCollection, eleType, specificType, specificExternalType,
						out eleWkt, out eleSpecificType, out eleSpecificExternalType, out eleCollectionElementType);

				if (jda0.Items != null)
				{
					// Each converted element is stored with SetValue, so it has to fit the array's
					// element type.
					for (int i = 0; i < jda0.Items.Length; i++)
					{
						JsonDictionaryItem item0 = jda0.Items[i];
						object val = ConvertArgValue(eleWkt, eleSpecificType, eleSpecificExternalType, eleCollectionElementType, item0, ser);
						arr.SetValue(val, i);
					}
				}
				return arr;
			}
			else if (item is JsonDictionaryValue)
			{
				// JSON numbers arrive as double, so an integer type needs an explicit narrowing
				// conversion.
				var jdv = (JsonDictionaryValue)item;
				if (jdv.Type == JsonDictionaryValueType.NumberValue)
				{
					switch (specificExternalType)
					{
						// JSON numbers arrive as double and are truncated toward zero for integer
						// parameters, for example 2.7 becomes 2.
						case "int": return (int)(double)jdv.Value;
						case "short": return (short)(double)jdv.Value;
						case "long": return (long)(double)jdv.Value;
						default: break;
					}
				}
				// DateTime.Parse throws FormatException for a string it cannot read.
				if (jdv.Type == JsonDictionaryValueType.StringValue)
				{
					switch (specificExternalType)
					{
						case "DateTime": return DateTime.Parse((string)jdv.Value);
						default: break;
					}
				}
				// Other values, such as booleans or doubles for "double", are returned exactly as
				// parsed.
				return jdv.Value;
			}
			// Values that are not JSON items, such as builder values, pass through unchanged.
			return item;
		}

		/// <summary>
		/// Collection elements become ExportedType named by the element type. Array elements are
		/// mapped by the array's external type: strings, numbers, or exported types for anything
		/// else.
		/// </summary>
		private void ExpandEleType(bool isCollection, string eleType, string specificType, string specificExternalType,
			 out TypeDescriptionWellKnownType eleWkt, out string eleSpecificType, out string eleSpecificExternalType, out string eleCollectionElementType)
		{
			// For collections only the element type name is carried forward, with no external
			// type.
			if (isCollection)
			{
				eleWkt = TypeDescriptionWellKnownType.ExportedType;
				eleSpecificType = eleType;
				eleSpecificExternalType = null;
				eleCollectionElementType = null;
			}
			else
			{
				eleCollectionElementType = null;

				eleWkt = TypeDescriptionWellKnownType.Unknown;
				eleSpecificType = null;
				eleSpecificExternalType = null;

				switch (specificExternalType)
				{
					// A string array whose specificType names another type yields ExportedType
					// elements with SpecificType "string", the shape used for enums carried as
					// strings. A plain string array yields String elements.
					case "string":
						if (specificType != null && specificType != "string")
						{
							eleWkt = TypeDescriptionWellKnownType.ExportedType;
							eleSpecificType = "string";
							eleSpecificExternalType = specificExternalType;
						}
						else
						{
							eleWkt = TypeDescriptionWellKnownType.String;
							eleSpecificType = null;
							eleSpecificExternalType = null;
						}
						break;
					case "double":
						eleWkt = TypeDescriptionWellKnownType.Number;
						eleSpecificType = "double";
						eleSpecificExternalType = "double";
						break;
					case "int":
						eleWkt = TypeDescriptionWellKnownType.Number;
						eleSpecificType = "int";
						eleSpecificExternalType = "int";
						break;
					case "long":
						eleWkt = TypeDescriptionWellKnownType.Number;
						// long and bool elements are both described as double numbers.
						eleSpecificType = "double";
						eleSpecificExternalType = "double";
						break;
					case "bool":
						eleWkt = TypeDescriptionWellKnownType.Number;
						eleSpecificType = "double";
						eleSpecificExternalType = "double";
						break;
					// Unrecognised external types are passed through unchanged as exported types.
					default:
						eleWkt = TypeDescriptionWellKnownType.ExportedType;
						eleSpecificType = specificType;
						eleSpecificExternalType = specificExternalType;
						break;
				}
			}
		}

		/// <summary>
		/// Creates and stores an empty state on first use, so it never returns null.
		/// </summary>
		internal ContainerState GetContainerState(Panel container)
		{
			if (!this._states.ContainsKey(container))
			{
				this._states.Add(container,
					new ContainerState() { Container = container });
			}

			var state = this._states[container];
			return state;
		}

		// For internal use to work synchronously needed in edge cases (e.g. list manipulation methods)
		private object ResolveRefValueImmediate(Panel container, string refName)
		{
			if (!this._states.ContainsKey(container))
			{
				this._states.Add(container,
					new ContainerState() { Container = container });
			}

			var state = this._states[container];
			// Used synchronously by the list-change messages. A name that no description
			// references falls back to system values only.
			var hasOwnRef_ = HasRef(refName);
			if (!hasOwnRef_)
			{
				if (this._systemValues.ContainsKey(refName))
				{
					return this._systemValues[refName];
				}

				return (object)null;
			}
			// GetRefValue prefers the user value over the system value of the same name.
			var r0 = GetRef(refName);
			return GetRefValue(r0);
			
		}

		/// <summary>
		/// Runs through OnUIThread and reports the ref's current value through onResolve. A name
		/// that no description refers to is looked up in system values. When it is missing there
		/// too, the lookup is retried once the container's actions have drained, and only an idle
		/// container answers null.
		/// </summary>
		public void ResolveRefValue(Panel container, string refName, Action<object> onResolve)
		{
			OnUIThread( container, () => {
				if (!this._states.ContainsKey(container))
				{
					this._states.Add(container,
						new ContainerState() { Container = container });
				}

				var state = this._states[container];
				// A name that a description refers to takes the GetRefValue path, so a user value
				// wins over a system value here.
				var hasOwnRef_ = HasRef(refName);
				if (!hasOwnRef_)
				{
					if (this._systemValues.ContainsKey(refName))
					{
						onResolve(this._systemValues[refName]);
						return;
					}

					// While actions are still running, the lookup is retried once the container is
					// idle. A value may appear as rendering completes.
					if (!IsIdle(container))
					{
						QueueForIdle(container, () =>
						{
							ResolveRefValue(container, refName, onResolve);
						});
						return;
					}

					onResolve((object)null);
					return;
				}
				// A known ref with no value yet resolves to null at once, without waiting for
				// idle.
				var r0 = GetRef(refName);
				var val0 = GetRefValue(r0);
				onResolve(val0);
			});
		}

		
		/// <summary>
		/// Answers with the last name the value was provided under, or null when the value is null
		/// or unknown.
		/// </summary>
		public void ResolveRefName(Panel container, object refValue, Action<string> onResolve)
		{
			OnUIThread(container, () =>
			{
				if (!this._states.ContainsKey(container))
				{
					this._states.Add(container,
						new ContainerState() { Container = container });
				}

				var state = this._states[container];
				if (refValue != null && this._refNameLookup.ContainsKey(refValue))
				{
					onResolve(this._refNameLookup[refValue]);
					return;
				}

				onResolve((string)null);
			});
		}

		/// <summary>
		/// Stores the value as a user value, runs through OnUIThread, and notifies every target
		/// bound to the ref.
		/// </summary>
		public void ProvideRefValue(Panel container, string refName, object value)
		{
			OnUIThread( container, () =>
			{
				if (!this._states.ContainsKey(container))
				{
					this._states.Add(container,
						new ContainerState() { Container = container });
				}

				var state = this._states[container];
				this.ProvideRefValueCore(container, refName, value, true);
			});
		}

		/// <summary>
		/// Removes the user value through OnUIThread. RemoveRefValueCore then notifies the ref and
		/// drops it when nothing refers to it.
		/// </summary>
		public void RemoveRefValue(Panel container, string refName)
		{
			OnUIThread( container, () =>
			{
				if (!this._states.ContainsKey(container))
				{
					this._states.Add(container,
						new ContainerState() { Container = container });
				}

				var state = this._states[container];
				this.RemoveRefValueCore(container, refName, true);
			});
		}

		/// <summary>
		/// Removes refs with a RefCount of 0. System refs are kept except during a container
		/// cleanup. Every cleanup listener is told the name of each ref removed.
		/// </summary>
		private void RemoveUnusedRefs(Panel container)
		{
			var state = this._states[container];
			// Names are collected first because RemoveRefValueCore removes entries from _refs, and
			// changing a dictionary while enumerating it throws.
			var toRemove = new List<string>();
			foreach (var name_ in this._refs.Keys)
			{
				if (this._refs[name_].RefCount == 0)
				{
					toRemove.Add(name_);
				}
			}
			for (int i = 0; i < toRemove.Count; i++)
			{
				// System refs are kept unless the container is being cleaned up. Namespacing is
				// turned off for the call because the names in _refs are already fully qualified.
				if (!this._systemValues.ContainsKey(toRemove[i]) || this._cleanup != null)
				{
					// A name found in neither table goes through the system branch of
					// RemoveRefValueCore, and that branch still notifies and drops the ref.
					var isUserValue = this._userValues.ContainsKey( toRemove[ i ] );
					var ns = this.ShouldNamespaceSystemRefValues;
					this.ShouldNamespaceSystemRefValues = false;
					this.RemoveRefValueCore( container, toRemove[ i ], isUserValue );
					this.ShouldNamespaceSystemRefValues = ns;
					// The listeners are called for each removed name, whether or not a value was
					// stored under it.
					if (_cleanupHandlers != null && _cleanupHandlers.Count > 0)
                    {
						for (int j = 0; j < _cleanupHandlers.Count; j++)
                        {
							_cleanupHandlers[j](container, toRemove[i]);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// The container is used only for the thread hop. Every user value is cleared, not only
		/// those used by this container.
		/// </summary>
		public void ClearRefValues(Panel container)
		{
			OnUIThread( container, () =>
			{
				if (!this._states.ContainsKey(container))
				{
					this._states.Add(container,
						new ContainerState() { Container = container });
				}

				var state = this._states[container];
				ClearUserRefValues();

			});
		}

		/// <summary>
		/// A container is idle only when no run is active or paused and no batch is left in its
		/// queue.
		/// </summary>
		private bool IsIdle(Panel container)
		{
			if (this._actionsRunning.ContainsKey(container))
			{
				if (this._actionsRunning[container] == true)
				{
					return false;
				}
			}

			// A batch that is empty but not yet dequeued still counts as pending. DoActions
			// dequeues such batches.
			if (this._queuedActions.ContainsKey(container))
			{
				if (this._queuedActions[container].Count > 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Runs through OnUIThread. The action runs at once when the container is idle, and
		/// otherwise waits in _idleActions until DoActions drains the queue.
		/// </summary>
		public void QueueForIdle(Panel container, Action action)
		{
			OnUIThread( container, () =>
			{
				if (IsIdle(container))
				{
					action();
				}
				else
				{
					if (!this._idleActions.ContainsKey(container))
					{
						this._idleActions[container] = new List<Action>();
					}

					this._idleActions[container].Add(action);
				}
			});
		}

		public void TryFlushIdleActions(Panel container)
		{
			if (IsIdle(container))
			{
				if (this._idleActions.ContainsKey(container))
				{
					// Works on a copy and clears the list first, because an action that queues
					// more idle work would otherwise add to the list while it is being enumerated.
					var arr = new List<Action>(this._idleActions[container]);
					this._idleActions[container].Clear();

					for (int i = 0; i < arr.Count; i++)
					{
						arr[i]();
					}
				}
			}
		}

		/// <summary>
		/// Each diff is queued as one batch. It runs at once unless another run is active or
		/// paused.
		/// </summary>
		private void RenderDiff(Panel container, List<DescriptionTreeAction> diff)
		{
			var state = this._states[container];

			ProcessActions(container, state, diff);
		}

		/// <summary>
		/// fromSleep set to true lets the run continue even though _actionsRunning is still true
		/// from the paused run.
		/// </summary>
		private void ResumeActions(Panel container, ContainerState state)
		{
			if (this.IsProceedOnErrorEnabled)
			{
				try
				{
					// Called from an adapter completion callback, so an error here is logged and
					// the running flag cleared, which lets later renders start new runs.
					DoActions(container, state, true);
				}
				catch (Exception ex)
				{
					LogError("error running actions: " + ex.ToString());
					this._actionsRunning[container] = false;
				}
			}
			else
			{
				DoActions(container, state, true);
			}
		}

		/// <summary>
		/// Starts a run for newly queued work. It returns at once when a run is already active or
		/// paused.
		/// </summary>
		private void TryActions(Panel container, ContainerState state)
		{
			if (this.IsProceedOnErrorEnabled)
			{
				try
				{
					DoActions(container, state, false);
				}
				catch (Exception ex)
				{
					LogError("error running actions: " + ex.ToString());
					// Clearing the flag after an error lets the next batch start a fresh run
					// instead of being blocked forever.
					this._actionsRunning[container] = false;
				}
			}
			else
			{
				DoActions(container, state, false);
			}
		}

		/// <summary>
		/// Runs the queued batches in order. A false result from an action means it is waiting on
		/// an asynchronous root operation, so the loop stops and _actionsRunning stays true until
		/// ResumeActions continues with fromSleep set.
		/// </summary>
		private void DoActions(Panel container, ContainerState state, bool fromSleep)
		{
			// Without fromSleep, an active or paused run makes this call return. The new batch
			// stays queued, and the running loop or the resume picks it up.
			if (!fromSleep && this._actionsRunning.ContainsKey(container))
			{
				if (this._actionsRunning[container])
				{
					return;
				}
			}

			// Set before any action runs, so a TryActions call made from inside an action does not
			// start a second run.
			this._actionsRunning[container] = true;
			var result = true;
			while ((this._queuedActions.ContainsKey(container) && this._queuedActions[container].Count > 0))
			{
				// Drops batches that are already exhausted, so the batch at the head is always the
				// one still in progress.
				while (this._queuedActions[container].Count > 0 && this._queuedActions[container].Peek().Count < 1)
				{
					this._queuedActions[container].Dequeue();
				}

				if (this._queuedActions[container].Count < 1)
				{
					break;
				}

				// The batch stays at the head while its actions are dequeued one by one, so a
				// pause leaves the remaining actions in place for ResumeActions.
				var actions = this._queuedActions[container].Peek();
				while (actions.Count > 0)
				{
					var action = actions.Dequeue();

					result = ProcessAction(container, state, action);

					// A false result comes from a root operation that the adapter completes later.
					// The action is already dequeued, and its callback resumes the queue.
					if (!result)
					{
						break;
					}
				}

				if (!result)
				{
					break;
				}
			}
			// _actionsRunning is cleared only when every batch has finished. A paused run keeps it
			// set, which stops TryActions from re-entering.
			if (result)
			{
				this._actionsRunning[container] = false;
			}
			// Deferred idle work, such as ResolveRefValue retries, runs only once the queue is
			// fully drained.
			if (IsIdle(container))
			{
				this.TryFlushIdleActions(container);
			}
		}

		/// <summary>
		/// Copies the diff into one batch queue in diff order and appends it after any batches
		/// still waiting.
		/// </summary>
		private void ProcessActions(Panel container, ContainerState state, List<DescriptionTreeAction> actions)
		{
			var queue0 = new Queue<DescriptionTreeAction>();
			for (int i = 0; i < actions.Count; i++)
			{
				queue0.Enqueue(actions[i]);
			}

			if (!this._queuedActions.ContainsKey(container))
			{
				this._queuedActions.Add(container, new Queue<Queue<DescriptionTreeAction>>());
			}

			this._queuedActions[container].Enqueue(queue0);
			TryActions(container, state);
		}

		/// <summary>
		/// Runs actions synchronously, outside the queue, ignoring their results. The callers pass
		/// ToActions output, which holds only UpdateProperty actions, and those always return true.
		/// </summary>
		private void ProcessActionsImmediate(Panel container, ContainerState state, List<DescriptionTreeAction> actions)
		{
			for (int i = 0; i < actions.Count; i++)
			{
				ProcessAction(container, state, actions[i]);
			}
		}

		/// <summary>
		/// Only root-level insert, remove, replace and clear actions can return false and pause the
		/// queue. Action types not listed count as done.
		/// </summary>
		private bool ProcessAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			switch (action.ActionType)
			{
				case DescriptionTreeActionType.ClearItems:
					return ProcessClearItemsAction(container, state, action);
				case DescriptionTreeActionType.InsertItem:
					return ProcessInsertItemAction(container, state, action);
				case DescriptionTreeActionType.RemoveItem:
					return ProcessRemoveItemAction(container, state, action);
				case DescriptionTreeActionType.ReplaceItem:
					return ProcessReplaceItemAction(container, state, action);
				case DescriptionTreeActionType.ResetProperty:
					return ProcessResetPropertyAction(container, state, action);
				case DescriptionTreeActionType.UpdateProperty:
					return ProcessUpdatePropertyAction(container, state, action);
			}
			return true;
		}

		private bool ProcessUpdatePropertyAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var target = GetTarget(container, state, action);
            UpdatePropertyOnTarget( container, state, action, target);
			return true;
		}

        /// <summary>
        /// The value is coerced by its known type and then passed through the platform transforms.
        /// The result is a single set, several sets, or a set claimed by a target-updating
        /// listener.
        /// </summary>
        private bool UpdatePropertyOnTarget(Panel container, ContainerState state, DescriptionTreeAction action, object target)
        {
            var val = GetCoercedValue(action, container, state);

			// A transform can rename the property or split it into several sets, as the check
			// below shows.
			val = Transformer.Transform(this.Platform, val, action);

			// Each set from a split uses its own property name and value, and the target-updating
			// listeners are not called for any of them.
			if (val is TypeDescriptionPropretyTransformsMultipleSets)
            {
				foreach (var info in ((TypeDescriptionPropretyTransformsMultipleSets)val).Actions)
                {
					UpdatePropertyOnTargetCore(container, state, action, target, info.PropertyName, info.NewValue);
				}
				return true;
			}

			var handled = false;
			// Every listener is called even after one returns true. Any true result skips the
			// adapter setter.
			if (_targetUpdatingHandlers != null && _targetUpdatingHandlers.Count > 0)
			{
				for (int i = 0; i < _targetUpdatingHandlers.Count; i++)
				{
					var handler0 = _targetUpdatingHandlers[i];
					string memberPath = GetPropertyPath(container, action);
					var rh = handler0.Invoke(memberPath, target, val);
					if (rh == true)
					{
						handled = true;
					}
				}
			}
			if (handled)
			{
				return true;
			}
			// The action's platform property name is used, so metadata renames apply here.
			return UpdatePropertyOnTargetCore(container, state, action, target, action.GetPlatformPropertyName(this.Platform), val);
		}
		
        private bool UpdatePropertyOnTargetCore(Panel container, ContainerState state, DescriptionTreeAction action, object target, string propertyName, object val)
        {
			bool skip = false;
			if (propertyName == "Type" || propertyName == "type")
			{
				bool isAlt = false;
				if (action.PropertyMetadata != null)
				{
					// "Type" names the description node itself and is not applied to the target.
					// It is kept only when an alternate property has been mapped onto that name.
					if (action.PropertyName.ToLower() != propertyName.ToLower())
					{
						isAlt = true;
					}
				}

				if (!isAlt)
				{
					skip = true;
				}
			}
            if (skip)
            {				
				return true;
			}
			// Collections are handed to the adapter to set or update as a whole. Every other value
			// goes through SetPropertyOnTarget, which handles refs.
			if (action.PropertyMetadata != null && action.PropertyMetadata.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				SetOrUpdateCollectionOnTarget(container, state, propertyName, action.PropertyMetadata, val, target);
			}
			else
			{
                SetPropertyOnTarget(container, state, propertyName, action.PropertyMetadata, val, action.OldValue, target);
			}

			return true;
        }

		/// <summary>
		/// Builds the dotted path of the property from the root, such as "Title" for a root
		/// property or "Axis.Label" for a nested node.
		/// </summary>
		private string GetPropertyPath(Panel container, DescriptionTreeAction action)
		{
			var targetNode = action.TargetNode;
			string path = "";
			// The container has to have a stored tree, because this indexer throws
			// KeyNotFoundException otherwise.
			if (targetNode != this._currentDescription[container])
			{
				path = GetPathToNode(container, targetNode);
			}
			if (path.Length > 0)
			{
				path += ".";
			}
			path += action.PropertyName;
			return path;
		}

		internal DescriptionTreeNode GetNode(Panel container, long id)
		{
			// Throws KeyNotFoundException when the container has no current description.
			var result = GetNodeHelper(_currentDescription[container], id);
			if (result.Item1)
			{
				return result.Item2;
			}
			return null;
		}

		/// <summary>
		/// Searches the tree saved by RenderCore, so old nodes can be found only during a render.
		/// </summary>
		internal DescriptionTreeNode GetOldNode(Panel container, long id)
		{
			if (this._currentOldTree != null)
			{
				var result = GetNodeHelper(this._currentOldTree, id);
				if (result.Item1)
				{
					return result.Item2;
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// Returns "" for the root node, for a null node, and for a node not found in the tree.
		/// </summary>
		private string GetPathToNode(Panel container, DescriptionTreeNode node)
		{
			if (node == null)
			{
				return "";
			}
			var result = GetPathToNodeHelper("", _currentDescription[container], node);
			if (result.Item1)
			{
				return result.Item2;
			}
			return "";
		}

		/// <summary>
		/// The starting node is compared by reference, and children by Id.
		/// </summary>
		private Tuple<bool, string> GetPathToNodeHelper([MutableParameter] string currPath, DescriptionTreeNode currNode, DescriptionTreeNode findNode)
		{
			if (currNode == findNode)
			{
				// Returns a dotted path, with collection indices in brackets, for example
				// "Series[2].Brush".
				return new Tuple<bool, string>(true, currPath);
			}
			if (currPath.Length > 0)
			{
				currPath = currPath + ".";
			}
			var items = currNode.Items();
			for (int i = 0; i < items.Count; i++)
			{
				var item = items[i];
				// Nodes held directly in a property extend the path with the property name. Nodes
				// inside collections extend it with the property name and an index.
				if (item.Value is DescriptionTreeNode)
				{
					if (((DescriptionTreeNode)item.Value).Id == findNode.Id)
					{
						currPath = currPath + item.PropertyName;
						return new Tuple<bool, string>(true, currPath);
					}
					string path0 = currPath + item.PropertyName;
					var result = GetPathToNodeHelper(path0, (DescriptionTreeNode)item.Value, findNode);
					if (result.Item1)
					{
						return result;
					}
				}
				// Only properties whose metadata says Collection are searched as arrays, so node
				// arrays under other known types are not walked.
				if (item.Metadata != null && item.Metadata.KnownType == TypeDescriptionWellKnownType.Collection)
				{
					var items0 = (object[])item.Value;
					for (int j = 0; j < items0.Length; j++)
					{

						if (items0[j] is DescriptionTreeNode)
						{
							DescriptionTreeNode node0 = (DescriptionTreeNode)items0[j];
							if (node0.Id == findNode.Id)
							{
								currPath = currPath + item.PropertyName + "[" + j + "]";
								return new Tuple<bool, string>(true, currPath);
							}
							string path0 = currPath + item.PropertyName + "[" + j + "]";
							var result = GetPathToNodeHelper(path0, node0, findNode);
							if (result.Item1)
							{
								return result;
							}
						}
					}
				}
			}
			return new Tuple<bool, string>(false, currPath);
		}

		/// <summary>
		/// Depth-first search by id, returning the first match found in property order. Item1
		/// reports whether a node was found.
		/// </summary>
		private Tuple<bool, DescriptionTreeNode> GetNodeHelper(DescriptionTreeNode currNode, long findID)
		{
			if (currNode.Id == findID)
			{
				return new Tuple<bool, DescriptionTreeNode>(true, currNode);
			}
			var items = currNode.Items();
			for (int i = 0; i < items.Count; i++)
			{
				var item = items[i];
				if (item.Value is DescriptionTreeNode)
				{
					if (((DescriptionTreeNode)item.Value).Id == findID)
					{
						return new Tuple<bool, DescriptionTreeNode>(true, (DescriptionTreeNode)item.Value);
					}
					var result = GetNodeHelper((DescriptionTreeNode)item.Value, findID);
					if (result.Item1)
					{
						return result;
					}
				}
				if (item.Metadata != null && item.Metadata.KnownType == TypeDescriptionWellKnownType.Collection)
				{
					var items0 = (object[])item.Value;
					for (int j = 0; j < items0.Length; j++)
					{

						if (items0[j] is DescriptionTreeNode)
						{
							DescriptionTreeNode node0 = (DescriptionTreeNode)items0[j];
							if (node0.Id == findID)
							{
								return new Tuple<bool, DescriptionTreeNode>(true, node0);
							}
							var result = GetNodeHelper(node0, findID);
							if (result.Item1)
							{
								return result;
							}
						}
					}
				}
			}
			return new Tuple<bool, DescriptionTreeNode>(false, null);
		}

		/// <summary>
		/// Listeners for this property name run before the adapter updates the collection, and the
		/// method always reports success.
		/// </summary>
		private bool SetOrUpdateCollectionOnTarget(Panel container, ContainerState state, string propertyName, TypeDescriptionMetadata propertyMetadata, object value, object target)
		{
			if (_updatingHandlers.ContainsKey(propertyName))
			{
				foreach (var handler in _updatingHandlers[propertyName])
				{
					handler(propertyName, target, value);
				}
			}
			Adapter.SetOrUpdateCollectionOnTarget(container, propertyName, propertyMetadata, this.Context, target, value);
			return true;
		}

		/// <summary>
		/// Dispatches on the property's known type. Without metadata the raw value is used.
		/// DataTemplate, IList and Void give null. Ref-typed properties become DescriptionRef
		/// objects that SetPropertyOnTarget binds.
		/// </summary>
		private object GetCoercedValue(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			if (action.PropertyMetadata == null)
			{
				return action.NewValue;
			}
			switch (action.PropertyMetadata.KnownType)
			{
				case TypeDescriptionWellKnownType.Array:
					return this.CoerceToArray(action, container, state);
				case TypeDescriptionWellKnownType.Boolean:
					return this.CoerceToBoolean(action);
				case TypeDescriptionWellKnownType.Brush:
					return this.CoerceToBrush(action);
				case TypeDescriptionWellKnownType.BrushCollection:
					return this.CoerceToBrushCollection(action);
                case TypeDescriptionWellKnownType.DoubleCollection:
                    return this.CoerceToDoubleCollection(action);
				case TypeDescriptionWellKnownType.Collection:
					return this.CoerceToArray(action, container, state);
				case TypeDescriptionWellKnownType.Color:
					return this.CoerceToColor(action);
				case TypeDescriptionWellKnownType.ColorCollection:
					return this.CoerceToColorCollection(action);
				// Data, event, method and template refs all become named DescriptionRef objects
				// through CreateRef.
				case TypeDescriptionWellKnownType.DataRef:
					return this.SetUpDataRef(action, state);
				case TypeDescriptionWellKnownType.TemplateRef:
					return this.SetUpTemplateRef(action, state);
				// These known types always set null.
				case TypeDescriptionWellKnownType.DataTemplate:
					return null;
				case TypeDescriptionWellKnownType.Date:
					return this.CoerceToDate(action);
				case TypeDescriptionWellKnownType.EventRef:
					return this.SetUpEventRef(action, state);
				case TypeDescriptionWellKnownType.ExportedType:
					return this.CoerceToExportedType(action, container, state);
				case TypeDescriptionWellKnownType.IList:
					return null;
				case TypeDescriptionWellKnownType.MethodRef:
					return this.SetUpMethodRef(action, state);
				case TypeDescriptionWellKnownType.Pixel:
					return this.CoerceToPixel(action);
				case TypeDescriptionWellKnownType.Number:
					return this.CoerceToNumber(action);
				case TypeDescriptionWellKnownType.PixelPoint:
					return this.CoerceToPixelPoint(action);
				case TypeDescriptionWellKnownType.Point:
					return this.CoerceToPoint(action);
				case TypeDescriptionWellKnownType.PixelRect:
					return this.CoerceToPixelRect(action);
				case TypeDescriptionWellKnownType.Rect:
					return this.CoerceToRect(action);
				case TypeDescriptionWellKnownType.PixelSize:
					return this.CoerceToPixelSize(action);
				case TypeDescriptionWellKnownType.Size:
					return this.CoerceToSize(action);
				case TypeDescriptionWellKnownType.String:
					return this.CoerceToString(action);
				case TypeDescriptionWellKnownType.TimeSpan:
					return this.CoerceToTimeSpan(action);
				case TypeDescriptionWellKnownType.Unknown:
					return this.CoerceUnknown(action, container, state);
				case TypeDescriptionWellKnownType.Void:
					return null;
			}
			return null;
		}

		private object CoerceUnknown(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			return this.CoerceUnknownValue( action.NewValue, action, container, state );
		}

		/// <summary>
		/// The method calls itself for each element of an array, so nested arrays are coerced at
		/// every depth.
		/// </summary>
		private object CoerceUnknownValue( [MutableParameter] object value, DescriptionTreeAction action, Panel container, ContainerState state )
        {
			// Values with an "@d:" prefix that parse as dates become DateTime. Arrays are coerced
			// element by element.
			DateTime v;
			if (value is string && ((string)value).StartsWith("@d:") && DateTime.TryParse( ((string)value).Substring(3), out v ) )
            {
				value = v;
            }
			// Arrays are cast to object[] and copied, so the action's own array is left unchanged.
			if (value is System.Array)
			{
				var arr = (object[])value;
				var arr0 = new object[arr.Length];
				for (int i = 0; i < arr.Length; i++)
				{
					object val_ = arr[i];
					var val00 = CoerceUnknownValue(val_, action, container, state);
					arr0[i] = val00;
				}
				value = arr0;
			}
            // Only EmbeddedRef nodes are resolved, through CreateObject. Other description nodes
            // are returned as they are.
            if (value is DescriptionTreeNode)
            {
				var dtn = (DescriptionTreeNode)value;
				if (dtn.Type == "EmbeddedRef")
                {
					return CreateObject(dtn.Type, value, container, state, false, action.TargetNode.Id, action.PropertyMetadata);
				}
            }
			return value;
		}

		internal virtual object CoerceToTimeSpan(DescriptionTreeAction action)
		{
			if (action.NewValue is int)
			{
                return TimeSpan.FromMilliseconds((int)action.NewValue);
			}
            // The incoming value must be an int or a double, in milliseconds. For example 1500
            // becomes 1.5 seconds.
            return TimeSpan.FromMilliseconds((double)action.NewValue);
		}

		/// <summary>
		/// Any non-null value becomes its string form, so the number 2 becomes "2".
		/// </summary>
		private object CoerceToString(DescriptionTreeAction action)
		{
			if (action.NewValue == null)
			{
				return null;
			}
			return action.NewValue.ToString();
		}

		/// <summary>
		/// A null description gives Size.Empty, whose width and height are negative infinity.
		/// </summary>
		internal virtual object CoerceToSize(DescriptionTreeAction action)
		{
			var dv = (SizeDescription)action.NewValue;
			if (dv == null)
			{
				return System.Windows.Size.Empty;
			}
			return new System.Windows.Size(dv.Width, dv.Height);
		}

		/// <summary>
		/// Both dimensions are converted to pixels before the Size is built.
		/// </summary>
		internal virtual object CoerceToPixelSize(DescriptionTreeAction action)
		{
			var dv0 = (SizeDescription)action.NewValue;
			SizeDescription dv = null;
			if (dv0 != null)
			{
				dv = new SizeDescription();
				dv.Width = ConvertToPixels(dv0.Width);
				dv.Height = ConvertToPixels(dv0.Height);
			}

			if (dv == null)
			{
				return System.Windows.Size.Empty;
			}
			return new System.Windows.Size(dv.Width, dv.Height);
		}

		/// <summary>
		/// A null description gives Rect.Empty, which WPF defines with infinite position and
		/// negative infinite size.
		/// </summary>
		internal virtual object CoerceToRect(DescriptionTreeAction action)
		{
			var dv = (RectDescription)action.NewValue;
			if (dv == null)
			{
				return System.Windows.Rect.Empty;
			}
			return new System.Windows.Rect(dv.Left, dv.Top, dv.Width, dv.Height);
		}

		internal virtual object CoerceToPixelRect(DescriptionTreeAction action)
		{
			var dv0 = (RectDescription)action.NewValue;
			RectDescription dv = null;
			if (dv0 != null)
			{
				dv = new RectDescription();
				dv.Left = ConvertToPixels(dv0.Left);
				dv.Top = ConvertToPixels(dv0.Top);
				dv.Width = ConvertToPixels(dv0.Width);
				dv.Height = ConvertToPixels(dv0.Height);
			}

			if (dv == null)
			{
				return System.Windows.Rect.Empty;
			}
			return new System.Windows.Rect(dv.Left, dv.Top, dv.Width, dv.Height);
		}

		internal virtual object CoerceToPoint(DescriptionTreeAction action)
		{
			var dv = (PointDescription)action.NewValue;
			if (dv == null)
			{
				// A null description gives a point with NaN coordinates.
				return new System.Windows.Point( double.NaN, double.NaN );
			}
			return new System.Windows.Point(dv.X, dv.Y);
		}

		/// <summary>
		/// Both coordinates are converted to pixels. A null description gives a NaN point.
		/// </summary>
		internal virtual object CoerceToPixelPoint(DescriptionTreeAction action)
		{
			var dv0 = (PointDescription)action.NewValue;
			PointDescription dv = null;
			if (dv0 != null)
			{
				dv = new PointDescription();
				dv.X = ConvertToPixels(dv0.X);
				dv.Y = ConvertToPixels(dv0.Y);
			}

			if (dv == null)
			{
				return new System.Windows.Point(double.NaN, double.NaN);
			}
			return new System.Windows.Point(dv.X, dv.Y);
		}

		private object CoerceToPixel(DescriptionTreeAction action)
		{

			if (action.NewValue == null)
			{
				if (action.PropertyMetadata != null)
				{
					if (action.PropertyMetadata.SpecificType == "double" ||
						action.PropertyMetadata.SpecificType == "float" ||
						action.PropertyMetadata.SpecificExternalType == "double" ||
						action.PropertyMetadata.SpecificExternalType == "float")
					{
						// A missing floating-point value becomes NaN. Other missing numbers become
						// 0.
						return double.NaN;
					}
				}

				return 0;
			}

			// The infinity markers are returned as double infinities without any pixel conversion.
			var val = action.NewValue;
			if (val is string)
			{
				var str = (string)val;
				if (str == "@dbl:INFINITY")
				{
					return double.PositiveInfinity;
				}
				if (str == "@dbl:-INFINITY")
				{
					return double.NegativeInfinity;
				}
			}
			if (val is int)
			{
				// Ints are widened to double first, so the integer cases below cast back from
				// double.
				val = (double)(int)val;
			}
			// Pixel conversion runs only for the listed external types. With no metadata, no
			// external type, or another external type, the value is returned unconverted.
			if (action.PropertyMetadata != null && action.PropertyMetadata.SpecificExternalType != null)
			{
				switch (action.PropertyMetadata.SpecificExternalType)
				{
					// For example a double 10 becomes ConvertToPixels(10).
					case "double":
						val = (double)ConvertToPixels((double)val);
						break;
					// Other external types leave the value as it is.
					default:
						break;
					case "int":
						{
							if (val is int)
							{
								val = (int)val;
							}
							else
							{
								val = (int)(double)val;
							}
							// An int 3 has been widened to 3.0, so it is cast back to int 3 before
							// its pixel conversion.
							val = (int)ConvertToPixels((int)val);
						}
						break;
					case "float":
						{
							if (val is float)
							{
								val = (float)val;
							}
							else
							{
								val = (float)(double)val;
							}
                            val = (float)ConvertToPixels((float)val);
                            break;
						}
					case "short":
						{
							if (val is short)
							{
								val = (short)val;
							}
							else
							{
								val = (short)(double)val;
							}
                            val = (short)ConvertToPixels((short)val);
                            break;
						}
					case "long":
						// val is usually a double at this point, so it is unboxed as a double and
						// then truncated.
						val = val is long ? (long)val : (long)(double)val;
                        val = (long)ConvertToPixels((long)val);
                        break;
					// The double is converted to decimal and back so that the pixel conversion
					// gets a double, and the result is stored as decimal.
					case "decimal":
						val = (decimal)(double)val;
                        val = (decimal)ConvertToPixels((double)(double)((decimal)val));
                        break;
				}
			}
			return val;
		}

		/// <summary>
		/// Handles numbers like CoerceToPixel without the pixel scaling. Nulls become NaN or 0, and
		/// the infinity markers become infinities. The value is narrowed to the external type, so
		/// 2.7 for "int" becomes 2.
		/// </summary>
		private object CoerceToNumber(DescriptionTreeAction action)
		{
			if (action.NewValue == null)
			{
				if (action.PropertyMetadata != null)
				{
					if (action.PropertyMetadata.SpecificType == "double" ||
						action.PropertyMetadata.SpecificType == "float" ||
						action.PropertyMetadata.SpecificExternalType == "double" ||
						action.PropertyMetadata.SpecificExternalType == "float")
					{
						return double.NaN;
					}
				}

				return 0;
			}

			var val = action.NewValue;
			if (val is string)
			{
				var str = (string)val;
				if (str == "@dbl:INFINITY")
				{
					return double.PositiveInfinity;
				}
				if (str == "@dbl:-INFINITY")
				{
					return double.NegativeInfinity;
				}
			}
			if (val is int)
			{
				val = (double)(int)val;
			}
			if (action.PropertyMetadata != null && action.PropertyMetadata.SpecificExternalType != null)
			{
				switch (action.PropertyMetadata.SpecificExternalType)
				{
					// In the default case ints were already widened to double, so external types
					// such as "double" keep the double.
					default:
						{
							if (val is int)
							{
								val = (int)val;
							}
							break;
						}
					// Truncation toward zero, as in the int case of CoerceToPixel.
					case "int":{
						if (val is int)
						{
							val = (int)val;
						}
						else
						{
							val = (int)(double)val;
						}
						}
						break;
					case "float":
						{
							if (val is float)
							{
								val = (float)val;
							}
							else
							{
								val = (float)(double)val;
							}
							break;
						}
					case "short":
						{
							if (val is short)
							{
								val = (short)val;
							}
							else
							{
								val = (short)(double)val;
							}							
							break;
						}
					case "long":
						// Same unboxing as in CoerceToPixel: a boxed double is unboxed as a double
						// and then truncated.
						val = val is long ? (long)val : (long)(double)val;
						break;
					// For example the double 0.1 becomes the decimal 0.1.
					case "decimal":
						val = (decimal)(double)val;
						break;
				}
			}
			return val;
		}

		/// <summary>
		/// One DescriptionRef per name. Later calls return the same instance, so every binding to a
		/// name shares its registered targets.
		/// </summary>
		internal DescriptionRef CreateRef(string name)
		{
			if (this._refs.ContainsKey(name))
			{
				return this._refs[name];
			}
			var dr = new DescriptionRef(name);
			this._refs.Add(name, dr);
			return dr;
		}

		/// <summary>
		/// The description value is the ref name. A null value leaves the property unbound.
		/// </summary>
		private object SetUpMethodRef(DescriptionTreeAction action, ContainerState state)
		{
			if (action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		/// <summary>
		/// The type comes from the metadata's specific type or, failing that, the external type,
		/// and a node's own "Type" overrides both.
		/// </summary>
		private object CoerceToExportedType(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			string specificType = action.PropertyMetadata.SpecificType;
			if (specificType == null)
			{
				specificType = action.PropertyMetadata.SpecificExternalType;
			}
			if (action.NewValue is DescriptionTreeNode)
			{
				DescriptionTreeNode dtn = (DescriptionTreeNode)action.NewValue;
				if (dtn.Has("Type"))
				{
					specificType = (string)dtn.Get("Type").Value;
				}
			}
			return CreateObject(specificType, action.NewValue, container, state, false, action.TargetNode.Id, action.PropertyMetadata);
		}

		/// <summary>
		/// Event refs are named refs like data refs. The handler value is provided under that name,
		/// for example by CreateHandler.
		/// </summary>
		private object SetUpEventRef(DescriptionTreeAction action, ContainerState state)
		{
			if (action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		private object CoerceToDate(DescriptionTreeAction action)
		{
			if (action.NewValue is string && ((string)action.NewValue).StartsWith("@d:"))
            {
				action.NewValue = ((string)action.NewValue).Substring(3);
            }
			DateTime v;
			if (action.NewValue is string && DateTime.TryParse((string)action.NewValue, out v))
			{
				action.NewValue = v;
			}
			// Throws an InvalidCastException for a null value or an unparseable string.
			return (DateTime)action.NewValue;
		}

		/// <summary>
		/// Same as the other ref set-ups: the value is the ref name.
		/// </summary>
		private object SetUpDataRef(DescriptionTreeAction action, ContainerState state)
		{
			if (action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		private object SetUpTemplateRef(DescriptionTreeAction action, ContainerState state)
		{
			if (action.NewValue != null)
			{
				return CreateRef((string)action.NewValue);
			}
			return null;
		}

		/// <summary>
		/// null becomes transparent. Any other value is parsed as a CSS color string.
		/// </summary>
		protected virtual object ToColor(string color)
		{
			if (color == null)
			{
				return System.Windows.Media.Colors.Transparent;
			}
			return Synetors.CSSColorUtil.StringToColor(color);
		}

		/// <summary>
		/// Each element has to be a string or null, and null elements become transparent.
		/// </summary>
		private object CoerceToColorCollection(DescriptionTreeAction action)
		{
			var arr = (object[])action.NewValue;
			if (arr == null)
			{
				return null;
			}
			object[] arr0 = new object[arr.Length];
			for (int i = 0; i < arr.Length; i++)
			{
				arr0[i] = ToColor((string)arr[i]);
			}
			// The context wraps the converted colors in its platform collection type.
			return Context.CreateColorCollection(arr0);
		}

		private object CoerceToColor(DescriptionTreeAction action)
		{
			return ToColor((string)action.NewValue);
		}

		private object CoerceToBrushCollection(DescriptionTreeAction action)
        {
			var arr = (object[])action.NewValue;
			if (arr == null)
			{
				return null;
			}
			object[] arr0 = new object[arr.Length];
			for (int i = 0; i < arr.Length; i++)
			{
				arr0[i] = ToBrush((string)arr[i]);
			}
			return Context.CreateBrushCollection(arr0);
		}

		/// <summary>
		/// Each element is unboxed as a double, so the elements have to be boxed doubles.
		/// </summary>
		private object CoerceToDoubleCollection(DescriptionTreeAction action)
		{
			var arr = (object[])action.NewValue;
			if (arr == null)
			{
				return null;
			}
			object[] arr0 = new object[arr.Length];
			for (int i = 0; i < arr.Length; i++)
			{
				arr0[i] = (double)arr[i];
			}
			return Context.CreateDoubleCollection(arr0);
		}

		/// <summary>
		/// null stays null, so a missing brush clears the property instead of becoming transparent.
		/// </summary>
		protected virtual object ToBrush(string v)
		{
			if (v == null)
			{
				return null;
			}
			return Synetors.CSSColorUtil.StringToBrush(v);
		}

		private object CoerceToBrush(DescriptionTreeAction action)
		{
			return ToBrush((string)action.NewValue);
		}

		/// <summary>
		/// The value has to be a boxed bool. Unboxing null throws NullReferenceException.
		/// </summary>
		private object CoerceToBoolean(DescriptionTreeAction action)
		{
			return (bool)action.NewValue;
		}

		/// <summary>
		/// Listeners are called in registration order on each non-split property update.
		/// </summary>
		public void AddTargetPropertyUpdatingListener(ComponentRendererTargetPropertyUpdatingHandler handler)
		{
			_targetUpdatingHandlers.Add(handler);
		}
		public void RemoveTargetPropertyUpdatingListener(ComponentRendererTargetPropertyUpdatingHandler handler)
		{
			_targetUpdatingHandlers.Remove(handler);
		} 

		/// <summary>
		/// The list for a property name is created on first registration, and the same handler can
		/// be added twice.
		/// </summary>
		public void AddPropertyUpdatingListener(string propertyName, ComponentRendererPropertyUpdatingHandler handler)
		{
			if (!_updatingHandlers.ContainsKey(propertyName))
			{
				_updatingHandlers.Add(propertyName, new List<ComponentRendererPropertyUpdatingHandler>());
			}
			_updatingHandlers[propertyName].Add(handler);
		}
		
		/// <summary>
		/// Lookup listeners are tried before the built-in uuid and name lookups.
		/// </summary>
		public void AddReferenceLookupListener(ComponentRendererReferenceLookupHandler handler)
		{
			this._lookupHandlers.Add(handler);
		}
		public void RemoveReferenceLookupListener(ComponentRendererReferenceLookupHandler handler)
		{
			this._lookupHandlers.Remove(handler);
		}

		public void AddReferenceReverseLookupListener(ComponentRendererReferenceReverseLookupHandler handler)
		{
			this._reverseLookupHandlers.Add(handler);
		}
		public void RemoveReferenceReverseLookupListener(ComponentRendererReferenceReverseLookupHandler handler)
		{
			this._reverseLookupHandlers.Remove(handler);
		}

		/// <summary>
		/// The key is removed once its last listener goes, so ContainsKey checks fail again for
		/// that property.
		/// </summary>
		public void RemovePropertyUpdatingListener(string propertyName, ComponentRendererPropertyUpdatingHandler handler)
		{
			if (_updatingHandlers.ContainsKey(propertyName))
			{
				_updatingHandlers[propertyName].Remove(handler);
				if (_updatingHandlers[propertyName].Count == 0)
				{
					_updatingHandlers.Remove(propertyName);
				}
			}
		}

		/// <summary>
		/// Only the last listener's result decides the namespace, because each call overwrites the
		/// previous one.
		/// </summary>
		public void AddNamespaceLookupListener(ComponentNamespaceLookupHandler handler)
		{
			this._namespaceLookupHandlers.Add(handler);
		}
		public void RemoveNamespaceLookupListener(ComponentNamespaceLookupHandler handler)
		{
			this._namespaceLookupHandlers.Remove(handler);
		}

		/// <summary>
		/// The list is created lazily, so RemoveCleanupListener has to handle a null list.
		/// </summary>
		public void AddCleanupListener(ComponentCleanupHandler handler)
		{
			if (this._cleanupHandlers == null)
            {
				this._cleanupHandlers = new List<ComponentCleanupHandler>();
            }
			this._cleanupHandlers.Add(handler);
		}
		public void RemoveCleanupListener(ComponentCleanupHandler handler)
		{
			if (this._cleanupHandlers != null)
			{
				this._cleanupHandlers.Remove(handler);
			}
		}

		/// <summary>
		/// Turns a description array into a typed array: each element is created through
		/// CreateObject with the element type, and the results are copied into an array of
		/// GetObjectTypeForArray(objType).
		/// </summary>
		private object CoerceToArray(DescriptionTreeAction action, Panel container, ContainerState state)
		{
			if (action.NewValue == null)
			{
				return null;
			}
			System.Collections.IList oldVal = (System.Collections.IList)action.NewValue;
			var objList = new List<object>();

			// The declared element type comes from the specific type, falling back to the external
			// type.
			string objType = action.PropertyMetadata.SpecificType;
			if (objType == null)
			{
				objType = action.PropertyMetadata.SpecificExternalType;
			}

			// Collections use CollectionElementType, falling back to the external type.
			if (action.PropertyMetadata.KnownType == TypeDescriptionWellKnownType.Collection)
			{
				objType = action.PropertyMetadata.CollectionElementType;
				if (objType == null)
				{
					objType = action.PropertyMetadata.SpecificExternalType;
				}
			}

			foreach (var obj in oldVal)
			{
				string objTy0 = objType;
				// A node's own "Type" decides which object is created for that element. The
				// array's element type is still taken from the declared type.
				if (obj is DescriptionTreeNode)
				{
					DescriptionTreeNode dtn = (DescriptionTreeNode)obj;
					if (dtn.Has("Type"))
					{
						objTy0 = (string)dtn.Get("Type").Value;
					}
				}

				var val = CreateObject(objTy0, obj, container, state, false, action.TargetNode.Id, action.PropertyMetadata);
				objList.Add(val);
			}

			// The typed array is built from the element type, and each entry is created through
			// CreateObject. A typed entry such as an enum is therefore coerced before it is
			// stored.
			var res = (System.Collections.IList)System.Activator.CreateInstance(GetObjectTypeForArray(objType).MakeArrayType(), new object[] { objList.Count });

			for (int i = 0; i < res.Count; i++)
			{
				res[i] = objList[i];
			}

			return res;
		}

		/// <summary>
		/// Five keyword names map directly to CLR types, and any other name is looked up in the
		/// context. A subclass can override this.
		/// </summary>
		protected virtual System.Type GetObjectTypeForArray(string specificType)
        {
			switch (specificType)
            {
				case "string":
					return typeof(string);
				case "double":
					return typeof(double);
				case "int":
					return typeof(int);
				case "object":
					return typeof(object);
				case "bool":
					return typeof(bool);
				default:
					return this.Context.GetObjectType(specificType);
            }
        }

        /// <summary>
        /// Sets one property, taking care of ref bindings. A null value unbinds the old named ref.
        /// A DescriptionRef is applied now when it has a value, or marked pending when it does not,
        /// and a change handler keeps the property following the ref. Any other value is set
        /// directly.
        /// </summary>
        internal void SetPropertyOnTarget(Panel container, ContainerState state, string propertyName, TypeDescriptionMetadata metadata, [MutableParameter] object value, object oldValue, object target)
		{
			// Unbinding happens only for ref-typed properties whose old value was a ref name known
			// in _refs.
			if (value == null)
			{
				if (oldValue != null)
				{
					if (metadata.KnownType == TypeDescriptionWellKnownType.DataRef ||
						metadata.KnownType == TypeDescriptionWellKnownType.EventRef ||
						metadata.KnownType == TypeDescriptionWellKnownType.MethodRef ||
						metadata.KnownType == TypeDescriptionWellKnownType.TemplateRef)
					{
						// oldValue is the ref name string from the previous description.
						if (oldValue != null && oldValue is string)
						{
							if (this.HasRef((string)oldValue))
							{
								this.GetRef((string)oldValue).UnregisterValueChanged(container, target, propertyName);
							}
						}
					}
				}
			}

			if (value is DescriptionRef)
			{
				var dr = (DescriptionRef)value;
				bool isSkip = false;

				// Comparing with the old ref decides whether the existing change handler can stay.
				if (oldValue != null && oldValue is string)
				{
					if (this.HasRef((string)oldValue))
					{
						DescriptionRef oldRef = this.GetRef((string)oldValue);
						// The same ref bound again keeps its existing registration. A different
						// ref is unregistered first, so the old value no longer writes to this
						// property.
						if (oldRef.Equals(value))
						{
							isSkip = true;
						}
						else
						{
							oldRef.UnregisterValueChanged(container, target, propertyName);
						}
					}
				}
				// A ref that has a value is applied at once, and a value that comes from the
				// system table marks the ref with HasSystemValue.
				if (HasRefValue((DescriptionRef)value))
				{
					var ref0 = (DescriptionRef)value;
					if (ref0.Name != null && ref0.Name.Length > 0 && this._systemValues.ContainsKey(ref0.Name))
					{
						ref0.HasSystemValue = true;
					}
					value = this.GetRefValue((DescriptionRef)value);
					this.SetPropertyValue(target, propertyName, metadata, value, oldValue, ref0);
				}
				else
				{
					// Without a value yet, the adapter is told the ref is pending. The handler
					// registered below applies the value once it is provided.
					Adapter.OnPendingRef(target, propertyName, metadata, ((DescriptionRef)value));
				}
				// The handler is created even when isSkip is true, but it is registered only when
				// it is not skipped.
				DescriptionRefValueChangedEventHandler handler0 = null;


				// The handler reads the ref's current value on every change, so a user value that
				// later hides a system value takes effect.
				handler0 = (rf, args) =>
				{
					var dr0 = (DescriptionRef)rf;
					if (dr0.Name != null && dr0.Name.Length > 0 && this._systemValues.ContainsKey(dr0.Name))
					{
						dr0.HasSystemValue = true;
					}
					object val0 = this.GetRefValue((DescriptionRef)rf);
					this.SetPropertyValue(target, propertyName, metadata, val0, args.OldValue, dr0);
				};
				// Registering for the same ref again is skipped, so one property never gets two
				// handlers from one ref.
				if (!isSkip)
				{
					dr.RegisterValueChanged(container, target, propertyName, handler0);

					if (value is DescriptionRef)
					{
						var dr0 = (DescriptionRef)value;
						if (dr0.Name != null && dr0.Name.Length > 0)
						{
							// External resolvers get a chance to supply the value at once when the
							// ref is first bound.
							var resolved = this.TryResolveReference(dr0.Name);
							if (resolved != null && resolved.Found)
							{
								var hr = resolved.ReferenceValue;
								this.ProvideRefValue(container, dr0.Name, hr);
							}
						}
					}
				}
				// Returning here keeps the DescriptionRef object itself from being written as the
				// property value below.
				return;
			}
			else
			{
				// Plain values go through the listeners and the adapter with no source ref.
				this.SetPropertyValue(target, propertyName, metadata, value, oldValue, null);
			}
		}

		/// <summary>
		/// Checks only the user table, and so ignores system values of the same name.
		/// </summary>
		internal bool HasUserRef(string name)
		{
			return this._userValues.ContainsKey(name);
		}

		/// <summary>
		/// When set, system ref names get the prefix from the namespace listener. For example the
		/// namespace "p1" and the name "chart" give "p1/chart".
		/// </summary>
		public bool ShouldNamespaceSystemRefValues { get; set; }

		/// <summary>
		/// User values and system values live in separate tables. GetRefValue prefers the user
		/// value when a name exists in both.
		/// </summary>
		[WeakAttribute]
		internal void ProvideRefValueCore(object container, [MutableParameter] string name, object value, bool isUserValue)
		{
			object oldValue = null;
			if (isUserValue)
			{
				if (this._userValues.ContainsKey(name))
				{
					oldValue = this._userValues[name];
				}
				// Stored before any lookup is updated, so the lookups below refer to the new
				// value.
				this._userValues[name] = value;
				if (value != null)
				{
					// The old value's reverse name is dropped first, so RetorneVoEmbeddedRef no
					// longer maps that object to this name.
					if (oldValue != null && _refNameLookup.ContainsKey(oldValue))
                    {
						_refNameLookup.Remove(oldValue);
					}
					// Replacing a user ref normally discards its item maps and date cache.
					// OnRefChangedMessage sets _skipRemoveItemMaps so that the maps it has just
					// rebuilt for the new value survive.
					if (oldValue != null && !_skipRemoveItemMaps && _itemMaps.ContainsKey(name))
                    {
						_itemMaps.Remove(name);
                    }
					if (oldValue != null && !_skipRemoveItemMaps && _reverseItemMaps.ContainsKey(name))
					{
						_reverseItemMaps.Remove(name);
					}
					if (oldValue != null && !_skipRemoveItemMaps && _dateCacheInfo.ContainsKey(name))
					{
						_dateCacheInfo.Remove(name);
					}

					// The last name wins when one object is provided under several names.
					this._refNameLookup[value] = name;
				}
			}
			else
			{
				// Only system values are namespaced, and user values always keep the exact name.
				if (this.ShouldNamespaceSystemRefValues)
				{
					string ns = "";
					// When several namespace handlers are registered, only the last handler's
					// result is used.
					if (_namespaceLookupHandlers != null && _namespaceLookupHandlers.Count > 0)
					{
						for (int i = 0; i < _namespaceLookupHandlers.Count; i++)
						{
							ns = _namespaceLookupHandlers[i](container);
						}
					}
					if (!string.IsNullOrEmpty(ns))
					{
						name = ns + "/" + name;
					}
				}

				if (this._systemValues.ContainsKey(name))
				{
					oldValue = this._systemValues[name];
				}
				// Unlike user values, replacing a system value leaves its item maps and date cache
				// in place.
				this._systemValues[name] = value;
				if (value != null)
				{
					this._refNameLookup[value] = name;
				}
				// Marks the ref so that bindings can tell its value comes from the system table.
				if (this._refs.ContainsKey(name))
				{
					this._refs[name].HasSystemValue = true;
				}
			}
			// Notification uses the possibly namespaced name, so refs have to be registered under
			// that full name to be notified.
			if (this._refs.ContainsKey(name))
			{
				this._refs[name].NotifyChanged(oldValue, value);
			}
		}

		[WeakAttribute]
		public void RemoveRefValueCore(object container, [MutableParameter] string name, bool isUserValue)
		{
			object oldValue = null;
			if (isUserValue)
			{
				if (this._userValues.ContainsKey(name))
				{
					oldValue = this._userValues[name];
				}

				// The user value is removed even when a system value of the same name exists, and
				// that system value then becomes the ref's value.
				this._userValues.Remove(name);
				if (oldValue != null && _refNameLookup.ContainsKey(oldValue))
				{
					_refNameLookup.Remove(oldValue);
				}
				if (oldValue != null && _itemMaps.ContainsKey(name))
				{
					_itemMaps.Remove(name);
				}
				if (oldValue != null && _reverseItemMaps.ContainsKey(name))
				{
					_reverseItemMaps.Remove(name);
				}
				if (oldValue != null && _dateCacheInfo.ContainsKey(name))
				{
					_dateCacheInfo.Remove(name);
				}
			}
			else
			{
				if (this.ShouldNamespaceSystemRefValues)
				{
					string ns = "";
					if (_namespaceLookupHandlers != null && _namespaceLookupHandlers.Count > 0)
					{
						for (int i = 0; i < _namespaceLookupHandlers.Count; i++)
						{
							ns = _namespaceLookupHandlers[i](container);
						}
					}
					if (!string.IsNullOrEmpty(ns))
					{
						name = ns + "/" + name;
					}
				}

				if (this._systemValues.ContainsKey(name))
				{
					oldValue = this._systemValues[name];
				}
				// System removals also clear the item maps and date cache when a value was
				// present.
				this._systemValues.Remove(name);
				if (oldValue != null && _refNameLookup.ContainsKey(oldValue))
				{
					_refNameLookup.Remove(oldValue);
				}
				if (oldValue != null && _itemMaps.ContainsKey(name))
				{
					_itemMaps.Remove(name);
				}
				if (oldValue != null && _reverseItemMaps.ContainsKey(name))
				{
					_reverseItemMaps.Remove(name);
				}
				if (oldValue != null && _dateCacheInfo.ContainsKey(name))
				{
					_dateCacheInfo.Remove(name);
				}
			}
			if (this._refs.ContainsKey(name))
			{
				// After removal the ref is notified with whatever value remains, for example a
				// system value under the same name. A ref is dropped only when nothing references
				// it.
				this._refs[name].NotifyChanged(oldValue, GetRefValue(this._refs[name]));
				if (this._refs[name].RefCount <= 0)
				{
					this._refs[name].UnregisterAll();
					this._refs.Remove(name);
				}
			}
		}

		/// <summary>
		/// Every user value is removed through RemoveRefValueCore, so every ref is notified and
		/// unreferenced refs are dropped.
		/// </summary>
		public void ClearUserRefValues()
		{
			var toRemove = new List<string>();
			foreach (var key in this._userValues.Keys)
			{
				toRemove.Add(key);
			}

			// Iterates over a copy of the keys, because each removal changes _userValues.
			foreach (var key in toRemove)
			{
				this.RemoveRefValueCore(null, key, true);
			}
		}

		/// <summary>
		/// True when either table holds the name, even when the stored value is null.
		/// </summary>
		internal bool HasRefValue(DescriptionRef r)
		{
			return this._userValues.ContainsKey(r.Name) || this._systemValues.ContainsKey(r.Name);
		}

		internal object GetRefValue(DescriptionRef r)
		{
			if (this._userValues.ContainsKey(r.Name))
			{
				return this._userValues[r.Name];
			}
			else if (this._systemValues.ContainsKey(r.Name))
			{
				return this._systemValues[r.Name];
			}
			return null;
		}

		public bool HasRef(string refName)
		{
			return this._refs.ContainsKey(refName);
		}

		/// <summary>
		/// Throws KeyNotFoundException for an unknown name, so callers check HasRef first.
		/// </summary>
		internal DescriptionRef GetRef(string refName)
		{
			return this._refs[refName];
		}

		/// <summary>
		/// Lists ref names that descriptions use but that have no user or system value yet.
		/// </summary>
		public string[] GetMissingRefs()
		{
			var missing = new List<string>();
			foreach (var rn in this._refs.Keys)
			{
				if (!this.HasRefValue(this._refs[rn]))
				{
					missing.Add(rn);
				}
			}
			return missing.ToArray();
		}

		/// <summary>
		/// Copies each registered target into a new info object, so the result does not change when
		/// bindings change later.
		/// </summary>
		public DescriptionRefTargetInfo[] GetRefChangeInfos(string refName)
		{
			var targets = new List<DescriptionRefTargetInfo>();
			if (this._refs.ContainsKey(refName))
			{
				foreach (var sourceInfo in this._refs[refName].ValueChangedTargets)
				{
					targets.Add(new DescriptionRefTargetInfo()
					{
						Container = sourceInfo.Container,
						PropertyName = sourceInfo.PropertyName,
						Target = sourceInfo.Target
					});
				}
			}
			return targets.ToArray();
		}

		/// <summary>
		/// Null when no component is registered under the node id. Callers pass that null target on
		/// to the adapter.
		/// </summary>
		private object GetTarget(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var target = state.GetComponent(action.TargetNode.Id);
			return target;
		}

		private bool ProcessResetPropertyAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var target = GetTarget(container, state, action);
			ResetPropertyOnTarget(container, state, action, target);
			return true;
		}

        /// <summary>
        /// The adapter resets the target's property by its platform name, so the property no longer
        /// holds a value set by the description.
        /// </summary>
        private bool ResetPropertyOnTarget(Panel container, ContainerState state, DescriptionTreeAction action, object target)
        {
			Adapter.ResetPropertyOnTarget(container, action.GetPlatformPropertyName(this.Platform), action.PropertyMetadata, target);
			return true;
		}

		/// <summary>
		/// A null TargetNode means the action concerns the container's root, not a collection.
		/// </summary>
		private bool ProcessReplaceItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if (action.TargetNode == null)
			{
				return ReplaceRootItem(container, state, action);
			}

			var target = GetTarget(container, state, action);
            ReplaceItemInCollection( container, state, action, target );
			return true;
		}

        /// <summary>
        /// Creates the new item, which registers it, replaces the item at NewIndex through the
        /// adapter, and destroys the old component afterwards.
        /// </summary>
        private void ReplaceItemInCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
        {
			var propName = action.GetPlatformPropertyName(this.Platform);

			// The element type comes from the collection element type, then the node's "Type",
			// then the external type.
			string specificType = action.PropertyMetadata.CollectionElementType;
			if (action.NewValue is DescriptionTreeNode)
			{
				DescriptionTreeNode dtn = (DescriptionTreeNode)action.NewValue;
				if (dtn.Has("Type"))
				{
					specificType = (string)dtn.Get("Type").Value;
				}
			}

			if (specificType == null)
			{
				specificType = action.PropertyMetadata.SpecificExternalType;
			}

			var val = CreateObject(specificType, action.NewValue, container, state, false, action.TargetNode.Id, action.PropertyMetadata);
			Adapter.ReplaceItemInCollection(propName, action.PropertyMetadata, target, action.NewIndex, val);

			// The old component is destroyed only after the replacement, so the collection never
			// has a gap at that index.
			if (action.OldValue != null)
			{

				if (action.OldValue is DescriptionTreeNode)
				{
					long id = ((DescriptionTreeNode)action.OldValue).Id;
					if (id >= 0)
					{
						var component = state.GetComponent(id);
						if (component != null)
						{
							DestroyObject(container, component, state);
						}
					}
				}
			}
		}

		/// <summary>
		/// Destroys the current root, asks the adapter to create a root of the node's type, then
		/// registers it with parent -1 and applies all its properties at once.
		/// </summary>
		private bool ReplaceRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var current = this.Adapter.GetRootObject(container);
			if (current != null)
			{
				DestroyObject(container, current, state);
			}

			if (action.NewValue is DescriptionTreeNode)
			{
				var node = (DescriptionTreeNode)action.NewValue;
				bool finished = false;
				// The callback may run at once or later. finished reports which happened: false
				// tells DoActions to pause, and the callback then resumes the queue when
				// resumeRequired is set.
				this.Adapter.ReplaceRootItem(container, node.Type, this.Context, (resumeRequired) =>
					{

						if (this.IsProceedOnErrorEnabled)
						{
							try
							{
								// The new root is read back from the adapter, because the adapter
								// created it.
								var newObj = this.Adapter.GetRootObject(container);
								state.AddComponent(container, node.Id, newObj, node, ProvideRefValueCore, -1);
								var breakdown = ToActions(node);
								ProcessActionsImmediate(container, state, breakdown);
							}
							catch (Exception ex)
							{
								LogError("error processing actions on resume: " + ex.ToString());
								this._actionsRunning[container] = false;
								finished = true;
								return;
							}
						}
						else
						{
							var newObj = this.Adapter.GetRootObject(container);
							state.AddComponent(container, node.Id, newObj, node, ProvideRefValueCore, -1);
							var breakdown = ToActions(node);
							ProcessActionsImmediate(container, state, breakdown);
						}

						finished = true;
						if (resumeRequired)
						{
							ResumeActions(container, state);
						}
					});
				// False when the adapter completes asynchronously, which suspends DoActions until
				// ResumeActions runs.
				return finished;
			}
			else
			{
				// A root replacement needs a description node. Any other value throws.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// With proceed-on-error, a failure is logged and the caller continues.
		/// </summary>
		internal void DestroyObject(Panel container, object current, ContainerState state)
		{
			if (this.IsProceedOnErrorEnabled)
			{
				try
				{
					DestroyObjectHelper(container, current, state);
				}
				catch (Exception ex)
				{
					LogError("error destroying object: " + ex.ToString());
				}
			}
			else
			{
				DestroyObjectHelper(container, current, state);
			}
		}

		internal void DestroyObjectHelper(Panel container, object current, ContainerState state)
		{
			// The id is read before cleanup, while the component is still registered.
			var id = GetComponentId(container, current, state); 

			if (this.IsProceedOnErrorEnabled)
			{
				try
				{
					// A cleanup failure logged here skips unregistering, so the component stays
					// tracked.
					this.CleanupMethods.Cleanup(container, this.Platform, current);
				}
				catch (Exception ex)
				{
					LogError("error cleaning up object object: " + ex.ToString());
					return;
				}
			}
			else
			{
				this.CleanupMethods.Cleanup(container, this.Platform, current);
			}

			// Every ref stops writing into the destroyed object before its id is released.
			foreach (var dr_ in this._refs.Values)
			{
				dr_.UnregisterAllValueChanged(current);
			}

			if (id != -1)
			{
				// An id of -1 means the object was not tracked, so there is nothing to remove.
				state.RemoveComponent(this, container, id, RemoveRefValueCore);
			}
		}

        /// <summary>
        /// Returns -1 for an untracked object, which DestroyObjectHelper checks.
        /// </summary>
        internal long GetComponentId(Panel container, object current, ContainerState state)
		{
			return state.GetComponentId(current);
		}

		/// <summary>
		/// A null TargetNode means the root item is removed.
		/// </summary>
		private bool ProcessRemoveItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if (action.TargetNode == null)
			{
				return RemoveRootItem(container, state, action);
			}

			var target = GetTarget(container, state, action);

            RemoveItemFromCollection(container, state, action,  target);
			return true;
		}

        private void RemoveItemFromCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
        {
			var propName = action.GetPlatformPropertyName(this.Platform);
			// Removes at OldIndex first, then destroys the component of the removed node when one
			// was tracked.
			Adapter.RemoveItemFromCollection(propName, action.PropertyMetadata, target, action.OldIndex);

			if (action.OldValue != null)
			{

				if (action.OldValue is DescriptionTreeNode)
				{
					long id = ((DescriptionTreeNode)action.OldValue).Id;
					if (id >= 0)
					{
						var component = state.GetComponent(id);
						if (component != null)
						{
							DestroyObject(container, component, state);
						}
					}
				}
			}
		}

		/// <summary>
		/// Destroys the current root and asks the adapter to clear it, returning false when the
		/// adapter completes later.
		/// </summary>
		private bool RemoveRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			var current = this.Adapter.GetRootObject(container);

			if (current != null)
			{
				DestroyObject(container, current, state);
			}
			// Same pause and resume contract as ReplaceRootItem: false pauses the action queue
			// until the callback resumes it.
			bool finished = false;
			this.Adapter.RemoveRootItem(container, this.Context, (resumeRequired) =>
				{
					finished = true;
					if (resumeRequired)
					{
						ResumeActions(container, state);
					}
				});

			return finished;

		}

		/// <summary>
		/// A null TargetNode means the root item is being created.
		/// </summary>
		private bool ProcessInsertItemAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if (action.TargetNode == null)
			{
				return AddRootItem(container, state, action);
			}

			var target = GetTarget(container, state, action);
			AddItemToCollection(container, state, action, target);
			return true;
		}

		private bool AddRootItem(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if (action.NewValue is DescriptionTreeNode)
			{
				var node = (DescriptionTreeNode)action.NewValue;
				bool finished = false;
				// The adapter's replace call creates the root. Nothing is destroyed first, because
				// an insert has no earlier root.
				this.Adapter.ReplaceRootItem(container, node.Type, this.Context, (resumeRequired) =>
					{

						if (this.IsProceedOnErrorEnabled)
						{
							try
							{
								var newObj = this.Adapter.GetRootObject(container);
								state.AddComponent(container, node.Id, newObj, node, ProvideRefValueCore, -1);
								var breakdown = ToActions(node);
								ProcessActionsImmediate(container, state, breakdown);
							}
							catch (Exception ex)
							{
								LogError("error resuming actions" + ex.ToString());
								this._actionsRunning[container] = false;
								finished = true;
								return;
							}
						}
						else
						{
							var newObj = this.Adapter.GetRootObject(container);
							state.AddComponent(container, node.Id, newObj, node, ProvideRefValueCore, -1);
							var breakdown = ToActions(node);
							ProcessActionsImmediate(container, state, breakdown);
						}
						
						finished = true;
						if (resumeRequired)
						{
								ResumeActions(container, state);
						}
					});
				return finished;
			}
			else
			{
				throw new NotSupportedException();
			}
		}

        /// <summary>
        /// Creates the new item, which registers and fills it, then inserts it at NewIndex through
        /// the adapter.
        /// </summary>
        private void AddItemToCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
        {
			var propName = action.GetPlatformPropertyName(this.Platform);

			string specificType = action.PropertyMetadata.CollectionElementType;
			if (action.NewValue is DescriptionTreeNode)
			{
				DescriptionTreeNode dtn = (DescriptionTreeNode)action.NewValue;
				if (dtn.Has("Type"))
				{
					specificType = (string)dtn.Get("Type").Value;
				}
			}

			if (specificType == null)
			{
				specificType = action.PropertyMetadata.SpecificExternalType;
			}

			// The item is fully built, with properties set, before the adapter inserts it.
			var val = CreateObject(specificType, action.NewValue, container, state, false, action.TargetNode.Id, action.PropertyMetadata);

			Adapter.AddItemToCollection(propName, action.PropertyMetadata, target, action.NewIndex, val);
		}

		/// <summary>
		/// Primitive types return the value unchanged. A named node first reuses the system value
		/// of that name, possibly namespaced, and otherwise the context creates a new object.
		/// EmbeddedRef nodes resolve to existing objects. Other nodes are registered and their
		/// properties applied at once. A string given for a non-string type becomes an enum value,
		/// and "object" types return the value unchanged.
		/// </summary>
		private object CreateObject(string type, object newValue, Panel container, [MutableParameter] ContainerState state, bool skipTracking, long parentId, TypeDescriptionMetadata metadata)
		{
			// Primitive names, such as "double" or "string", return the value without creating
			// anything.
			if (IsPrimitiveType(type))
			{
				return newValue;
			}
			object res = null;
			if (newValue != null && newValue is DescriptionTreeNode)
			{
				DescriptionTreeNode dtn = (DescriptionTreeNode)newValue;
				string name = null;
				if (dtn.Has("Name"))
				{
					name = (string)dtn.Get("Name").Value;
					if (!string.IsNullOrEmpty(name))
					{
						// The name is namespaced the same way ProvideRefValueCore namespaces
						// system refs, so it matches a stored system value.
						if (this.ShouldNamespaceSystemRefValues)
						{
							string ns = "";
							if (_namespaceLookupHandlers != null && _namespaceLookupHandlers.Count > 0)
							{
								for (int i = 0; i < _namespaceLookupHandlers.Count; i++)
								{
									ns = _namespaceLookupHandlers[i](container);
								}
							}
							if (!string.IsNullOrEmpty(ns))
							{
								name = ns + "/" + name;
							}
						}
						// A system value with this name is reused instead of creating a new
						// object.
						if (_systemValues.ContainsKey(name))
						{
							res = _systemValues[name];
						}
					}
				}

				// The context receives the possibly namespaced name when it creates the object.
				if (res == null)
				{
					res = this.Context.CreateObject(type, container, name);
				}
			}
			else if (newValue != null)
			{
				res = this.Context.CreateObject(type, container, null);
			}

			// A null value returns null after no object has been created.
			if (newValue == null)
			{

				return res;
			}


			if (newValue is DescriptionTreeNode)
			{
				DescriptionTreeNode newDesc = (DescriptionTreeNode)newValue;
				// Embedded refs return the resolved object and are never registered as components.
				if (newDesc.Type == "EmbeddedRef")
				{
					string refType = "uuid";
					string value = null;
					for (int i = 0; i < newDesc.Items().Count; i++)
					{
						if (newDesc.Items()[i].PropertyName == "RefType")
						{
							refType = (string)newDesc.Items()[i].Value;
						}
						if (newDesc.Items()[i].PropertyName == "Value")
						{
							value = (string)newDesc.Items()[i].Value;
						}
					}

					// A ref with no Value falls through to the type checks below and returns res,
					// which is null here.
					if (value != null)
					{
						for (int j = 0; j < this._lookupHandlers.Count; j++)
						{
							object v = this._lookupHandlers[j](container, refType, value);
							if (v != null)
							{
								return v;
							}
						}
						// Unlike ResolveEmbeddedRef, the "name" lookup here checks system values
						// only.
						if (refType == "uuid")
						{
							foreach (var key in _itemMaps.Keys)
							{
								var dic = _itemMaps[key];
								if (dic.ContainsKey(value))
								{
									return dic[value];
								}
							}
						}
						if (refType == "name")
						{
							var name = (string)value;
							if (this._systemValues.ContainsKey(name))
							{
								return this._systemValues[name];
							}
						}
						return null;
					}
				}
				else
				{
					// The state parameter is replaced only when a new state had to be created for
					// the container.
					if (!this._states.ContainsKey(container))
					{
						this._states.Add(container,
							new ContainerState() { Container = container });

						state = this._states[container];
					}
					// The component is registered before its property actions run, because those
					// actions find their target by this node id.
					state.AddComponent(container, newDesc.Id, res, newDesc, ProvideRefValueCore, parentId);
					var breakdown = ToActions(newDesc);
					ProcessActionsImmediate(container, state, breakdown);
					// The child is registered so that its own property actions can resolve it as a
					// target, then removed when tracking is not wanted.
					if (skipTracking)
					{
						state.RemoveComponent(this, container, newDesc.Id, this.RemoveRefValueCore);
					}
				}
			}

			// "object" and "Object" types return the value itself, not the created object.
			var alwaysObject = type == "object" || type == "Object";

			// A string given for a non-string, non-object type is treated as an enum name or value
			// and coerced through the context.
			if (!alwaysObject && newValue is string && type.ToLower() != "string")
            {
				return CoerceToEnum(type, (string)newValue, metadata);
			}

			if (alwaysObject)
            {
				return newValue;
            }

			return res;
		}

		/// <summary>
		/// Most types are listed under both the C# keyword and the CLR name, but "byte", "bool" and
		/// "DateTime" appear only in one spelling. So "Boolean" and "Byte" are not primitive here.
		/// </summary>
		private bool IsPrimitiveType(string type)
		{
			return
				type == "int" ||
				type == "Int32" ||
				type == "short" ||
				type == "Int16" ||
				type == "double" ||
				type == "Double" ||
				type == "float" ||
				type == "Float" ||
				type == "Single" ||
				type == "single" ||
				type == "DateTime" ||
				type == "decimal" ||
				type == "Decimal" ||
				type == "long" ||
				type == "Int64" ||
				type == "byte" ||
				type == "bool" ||
				type == "string" ||
				type == "String";
		}

		/// <summary>
		/// Passes the AllowEnumIntCoerce setting to the context, which decides whether numeric
		/// strings count as enum values.
		/// </summary>
		private object CoerceToEnum(string type, string newValue, TypeDescriptionMetadata metadata)
		{
			return this.Context.CoerceToEnum(type, newValue, metadata, AllowEnumIntCoerce());
		}

		/// <summary>
		/// Returns true here. A subclass can override it to turn off coercion from numeric strings.
		/// </summary>
		protected virtual bool AllowEnumIntCoerce()
        {
			return true;
        }

		/// <summary>
		/// Turns each property of a node into an UpdateProperty action targeting that node, in
		/// property order, except that MustBeFirst properties go to the front.
		/// </summary>
		private List<DescriptionTreeAction> ToActions(DescriptionTreeNode newValue)
		{
			var items = newValue.Items();
			var list = new List<DescriptionTreeAction>();
			for (int i = 0; i < items.Count; i++)
			{
				var action = new DescriptionTreeAction();
				action.ActionType = DescriptionTreeActionType.UpdateProperty;
				action.PropertyName = items[i].PropertyName;
				action.PropertyMetadata = items[i].Metadata;
				action.TargetNode = newValue;
				action.CurrentNode = newValue;
				action.NewValue = items[i].Value;
				// MustBeFirst properties move to the front of the list. When several are flagged,
				// their relative order is reversed, because each one is inserted at index 0.
				if (action.PropertyMetadata != null && action.PropertyMetadata.MustBeFirst)
				{
					list.Insert(0, action);
				}
				else
				{
					list.Add(action);
				}
			}
			return list;
		}

		/// <summary>
		/// A null TargetNode means clearing the container's root.
		/// </summary>
		private bool ProcessClearItemsAction(Panel container, ContainerState state, DescriptionTreeAction action)
		{
			if (action.TargetNode == null)
			{
				return ClearRootItems(container, state, action);
			}

			var target = GetTarget(container, state, action);
			ClearCollection(container, state, action, target);
			return true;
		}

		/// <summary>
		/// Clears the collection through the adapter, then destroys the tracked component of each
		/// old node.
		/// </summary>
		private void ClearCollection(Panel container, ContainerState state, DescriptionTreeAction action, object target)
		{
			var propName = action.GetPlatformPropertyName(this.Platform);
			Adapter.ClearCollection(target, propName, action.PropertyMetadata);

			// Only old values held as arrays are walked for components.
			if (action.OldValue != null && action.OldValue is System.Array)
			{
				var arr = (object[])action.OldValue;
				foreach (var v in arr)
				{
					if (v != null)
					{
						if (v is DescriptionTreeNode)
						{
							long id = ((DescriptionTreeNode)v).Id;
							if (id >= 0)
							{
								var component = state.GetComponent(id);
								if (component != null)
								{
									DestroyObject(container, component, state);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Listeners for the property name run first, with the new value, and cannot stop the set.
		/// </summary>
		private void SetPropertyValue(object target, string propertyName, TypeDescriptionMetadata metadata, object value, object oldValue, DescriptionRef sourceRef)
		{
			if (this._updatingHandlers.ContainsKey(propertyName))
			{
				foreach (var handler in _updatingHandlers[propertyName])
				{
					handler(propertyName, target, value);
				}
			}
			Adapter.SetPropertyValue(target, propertyName, metadata, value, oldValue, sourceRef);
		}

		private object GetPropertyValue(object target, string propertyName)
		{
			return Adapter.GetPropertyValue(target, propertyName);
		}

		/// <summary>
		/// Clearing the root clears the whole container.
		/// </summary>
		private bool ClearRootItems(Panel container, ContainerState state, DescriptionTreeAction action)
		{		
			return this.ClearContainer(container, state);
		}

		private bool ClearContainer(Panel container, ContainerState state)
		{
			// The root component is destroyed before the adapter clears the container.
			var obj = this.Adapter.GetRootObject(container);
			if (obj != null)
			{
				DestroyObject(container, obj, state);
			}
			// Same pause and resume contract as ReplaceRootItem.
			bool finished = false;
			this.Adapter.ClearContainer(container, this.Context, (resumeRequired) =>
				{
					finished = true;
					if (resumeRequired)
					{
						ResumeActions(container, state);
					}
				});
			return finished;
		}

		public void WaitForFlush(Panel cont, Action onFlush)
		{
			// Calls "flush" on the root component through ExecuteMethod and calls onFlush when it
			// completes.
			string methodName = "flush";
			if (this.IsProceedOnErrorEnabled)
			{
				try
				{
					var b0 = ComponentRendererMethodHelper.Call(methodName)
						.Return().AsVoid();
					this.ExecuteMethod(cont, b0.Build(), (res) =>
					{
						onFlush();
					});
				}
				catch (Exception ex)
				{
					LogError("error flushing container: " + ex.ToString());
					// onFlush is also called after a logged failure, so the caller's continuation
					// always runs.
					onFlush();
				}
			}
			else
			{

				var b0 = ComponentRendererMethodHelper.Call(methodName)
						.Return().AsVoid();
				this.ExecuteMethod(cont, b0.Build(), (res) =>
				{
					onFlush();
				});
			}
		}

		/// <summary>
		/// Fonts go into the process-wide FontRegistry, so every renderer sees them.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public void RegisterFont(string key, object font)
        {
			FontRegistry.Instance.RegisterFont(key, font);
        }
		/// <summary>
		/// Removes the font from the shared registry, for every renderer.
		/// </summary>
		[BlazorSuppressWidgetMember]
		public void RemoveFont(string key)
		{
			FontRegistry.Instance.RemoveFont(key);
		}
	}
}
