/*
 * Represents one property of a source object as a row in a property grid, keeping its value,
 * editor value and UI flags in dependency properties. ResolvePropertyKind sorts the property into
 * one of three kinds: directly editable, an expandable object or a list. That kind decides which
 * editor ConnectEditor builds, which child rows OnIsExpandedChanged generates, and which reset,
 * add and remove actions are offered. Edits go from the Value and EditorValue change callbacks
 * through the binding adapter to the source. For other kinds a nested sink watches the source and
 * feeds changes back through SetValueInternal, whose ignore flags stop the value being written
 * back. A merged parent stands in for the same property on several objects and defers to its first
 * merged child.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Text;
namespace Synetors.Controls.Editors
{
	// <exclude/>
	public class PropertyGridPropertyItem : PropertyGridItem
	{

		#region Statics

		#region Public Properties/Dependency Properties

		#region CanAddEntryToList

		/// <summary>
		/// The key stays internal so only code in this assembly, through the internal setter of
		/// CanAddEntryToList, can write the value; outside code reads it through the public
		/// identifier. GetPropertyListType sets it to true only when the list is modifiable and an
		/// entry type could be resolved, and AddListEntry refuses to run while it is false.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey CanAddEntryToListPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"CanAddEntryToList",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);
		public static readonly System.Windows.DependencyProperty CanAddEntryToListProperty = CanAddEntryToListPropertyKey.DependencyProperty;

		#endregion // CanAddEntryToList

		#region CanCreateExpandableObjectInstance

		/// <summary>
		/// Written by UpdateCanCreateExpandableObjectInstance, which makes it true only for an
		/// expandable, writable property whose current value is null and whose declared type has a
		/// public parameterless constructor. CreateExpandableObjectInstance checks it before
		/// instantiating anything.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey CanCreateExpandableObjectInstancePropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"CanCreateExpandableObjectInstance",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);
		public static readonly System.Windows.DependencyProperty CanCreateExpandableObjectInstanceProperty = CanCreateExpandableObjectInstancePropertyKey.DependencyProperty;

		#endregion // CanCreateExpandableObjectInstance

		#region CanRemoveEntriesFromList

		/// <summary>
		/// GetPropertyListType sets this to the same result as the list modifiability check.
		/// CreatePropertyItemForListEntry copies it into each entry's IsRemoveableFromList, and
		/// RemoveFromList checks it on the parent before removing anything.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey CanRemoveEntriesFromListPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"CanRemoveEntriesFromList",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);
		public static readonly System.Windows.DependencyProperty CanRemoveEntriesFromListProperty = CanRemoveEntriesFromListPropertyKey.DependencyProperty;

		#endregion // CanRemoveEntriesFromList

		#region CanResetValue

		/// <summary>
		/// Recomputed by UpdateCanResetValue, which ResolvePropertyKind, ResetValue (before and
		/// after the reset), CreateExpandableObjectInstance and OnPropertyValueChanged call,
		/// because whether a reset would change anything depends on the current value.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey CanResetValuePropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
            "CanResetValue",
            typeof(bool),
            typeof(PropertyGridPropertyItem),
            Synetors.KnownBoxes.FalseBox, null
            );
		public static readonly System.Windows.DependencyProperty CanResetValueProperty = CanResetValuePropertyKey.DependencyProperty;

		#endregion // CanResetValue

		#region EditorValue

		#region EditorValueProperty

		/// <summary>
		/// Holds the value as the editor sees it. It is kept apart from Value so that
		/// SetValueInternal can update both without either change callback writing back to the
		/// source.
		/// </summary>
		public static readonly System.Windows.DependencyProperty EditorValueProperty =
			Synetors.DependencyPropertyUtilities.Register("EditorValue",
				typeof(object),
				typeof(PropertyGridPropertyItem),
				Synetors.DependencyPropertyUtilities.CreateMetadata(null, new System.Windows.PropertyChangedCallback(OnEditorValuePropertyChanged))
			);

		/// <summary>
		/// Writes an editor-side change to the source through the binding adapter. Nothing is
		/// written when SetEditorValueInternal has raised the ignore flag, when the item is
		/// read-only, or when no adapter exists; ConnectEditor creates one only for directly
		/// editable items. Unlike the Value callback, this one does not copy the new value back
		/// into Value.
		/// </summary>
		private static void OnEditorValuePropertyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			PropertyGridPropertyItem ins = o as PropertyGridPropertyItem;

			if (!ins._ignoreEditorValuePropertyChange)
			{
				if (!ins.IsReadOnly)
				{
					if (null != ins._bindingAdapter)
					{
						// The adapter records a failed write in _bindingException instead of
						// throwing, so the field is checked right after the push.
						ins._bindingAdapter.PushValueToSource(e.NewValue);

						if (null != ins._bindingAdapter._bindingException)
						{
							// we need to report the exception encountered attempting to set the property
							// in the normal notification manner.
							Exception ex = ins._bindingAdapter._bindingException;
							// The field is cleared before rethrowing so that the next push through
							// the adapter does not see the same stale exception and raise it
							// again.
							ins._bindingAdapter._bindingException = null;

							throw ex;
						}
					}
				}
			}
		}

		public object EditorValue
		{
			get
			{
				return this.GetValue(PropertyGridPropertyItem.EditorValueProperty);
			}
			set
			{
				this.SetValue(PropertyGridPropertyItem.EditorValueProperty, value);
			}
		}

		#endregion // EditorValueProperty

		#endregion // EditorValue

		#region ExpandableObjectValueDescription

		/// <summary>
		/// Defaults to null. UpdateExpandableObjectValueDescription fills it with the converter's
		/// string form of the value, and sets it back to null when the item is not expandable or
		/// the conversion throws.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey ExpandableObjectValueDescriptionPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"ExpandableObjectValueDescription",
			typeof(string),
			typeof(PropertyGridPropertyItem),
			null, null
			);
		public static readonly System.Windows.DependencyProperty ExpandableObjectValueDescriptionProperty = ExpandableObjectValueDescriptionPropertyKey.DependencyProperty;

		#endregion // ExpandableObjectValueDescription

		#region IsExpandableWithCustomEditor

		/// <summary>
		/// Set by UpdateIsExpandableWithCustomEditor: true when the item is expandable and a
		/// matching editor definition exists. While true, OnIsExpandedChanged and AddListEntry
		/// create no child rows, and IsDirectlyEditable reports true, so the custom editor gets a
		/// binding adapter.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey IsExpandableWithCustomEditorPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"IsExpandableWithCustomEditor",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);
		public static readonly System.Windows.DependencyProperty IsExpandableWithCustomEditorProperty = IsExpandableWithCustomEditorPropertyKey.DependencyProperty;

		#endregion // IsExpandableWithCustomEditor

		#region IsRemoveableFromList

		/// <exclude/>
		internal static readonly System.Windows.DependencyPropertyKey IsRemoveableFromListPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"IsRemoveableFromList",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);

		/// <exclude/>
		public static readonly System.Windows.DependencyProperty IsRemoveableFromListProperty = IsRemoveableFromListPropertyKey.DependencyProperty;

		#endregion // IsRemoveableFromList

		#region IsValueResetSupported

		/// <summary>
		/// Set by UpdateIsValueResetSupported from GetIsValueResetSupported, which also records the
		/// reset mode that ResetPropertyValueSafe later follows.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey IsValueResetSupportedPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"IsValueResetSupported",
			typeof(bool),
			typeof(PropertyGridPropertyItem),
			Synetors.KnownBoxes.FalseBox, null
			);
		public static readonly System.Windows.DependencyProperty IsValueResetSupportedProperty = IsValueResetSupportedPropertyKey.DependencyProperty;

		#endregion // IsValueResetSupported

		#region ListValueDescription

		/// <summary>
		/// Built by UpdateListValueDescription from a localized literal chosen by list flags, the
		/// generic argument text and a count suffix, or from the converter's string when the
		/// property declares a TypeConverterAttribute.
		/// </summary>
		internal static readonly System.Windows.DependencyPropertyKey ListValueDescriptionPropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"ListValueDescription",
			typeof(string),
			typeof(PropertyGridPropertyItem),
			null, null
			);
		public static readonly System.Windows.DependencyProperty ListValueDescriptionProperty = ListValueDescriptionPropertyKey.DependencyProperty;

		#endregion // ListValueDescription

		#region PropertyName

		/// <summary>
		/// The key is private, so only this class can rename an item: the constructor,
		/// InitializeFromMergedChildren and the index renumbering in OnListContentsChanged. The
		/// default is an empty string.
		/// </summary>
		private static readonly System.Windows.DependencyPropertyKey PropertyNamePropertyKey = Synetors.DependencyPropertyUtilities.RegisterReadOnly(
			"PropertyName",
			typeof(string),
			typeof(PropertyGridPropertyItem),
			string.Empty, null
			);
		public static readonly System.Windows.DependencyProperty PropertyNameProperty = PropertyNamePropertyKey.DependencyProperty;

		#endregion // PropertyName

		#region Value

		#region ValueProperty

		/// <summary>
		/// Holds the property's current value. Assigning it from outside writes to the source
		/// object; SetValueInternal assigns it without writing back.
		/// </summary>
		public static readonly System.Windows.DependencyProperty ValueProperty =
			Synetors.DependencyPropertyUtilities.Register("Value",
				typeof(object),
				typeof(PropertyGridPropertyItem),
				Synetors.DependencyPropertyUtilities.CreateMetadata(null, new System.Windows.PropertyChangedCallback(OnValuePropertyChanged))
			);

		/// <summary>
		/// Pushes a new Value to the source through the binding adapter under the same conditions
		/// as the EditorValue callback: no ignore flag, not read-only, adapter connected. Binding
		/// failures are rethrown the same way.
		/// </summary>
		private static void OnValuePropertyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
		{
			PropertyGridPropertyItem ins = o as PropertyGridPropertyItem;
			if (!ins._ignoreValuePropertyChange)
			{
				if (!ins.IsReadOnly)
				{
					if (null != ins._bindingAdapter)
					{
						ins._bindingAdapter.PushValueToSource(e.NewValue);

						if (null != ins._bindingAdapter._bindingException)
						{
							// we need to report the exception encountered attempting to set the property
							// in the normal notification manner.
							Exception ex = ins._bindingAdapter._bindingException;
							ins._bindingAdapter._bindingException = null;

							throw ex;
						}

						// After a successful push the editor value is mirrored.
						// SetEditorValueInternal raises its own ignore flag, so the EditorValue
						// callback does not push the same value a second time.
						ins.SetEditorValueInternal(e.NewValue);
					}
				}
			}
		}

		/// <summary>
		/// Returns the value of the property, alternately can be used to assign a new value to the property.
		/// </summary>
		public object Value
		{
			get
			{
				return this.GetValue(PropertyGridPropertyItem.ValueProperty);
			}
			set
			{
				this.SetValue(PropertyGridPropertyItem.ValueProperty, value);
			}
		}

		#endregion // ValueProperty 

		#endregion // Value 

		#endregion // Public Properties/Dependency Properties

		#endregion // Statics

		#region Members

		/// <summary>
		/// Stays null for a merged parent created without a source; the SourceObject getter then
		/// falls back to the first merged child's source.
		/// </summary>
		private object _sourceObject;

		private string _categoryName;

		private Type _propertyType;

		private bool _isReadOnly;

		/// <summary>
		/// Resolved lazily by the PropertyDescriptor getter. FromPropertyDescriptor and
		/// CreatePropertyItemForListEntry assign it up front, and Dispose clears it.
		/// </summary>
		private System.ComponentModel.PropertyDescriptor _propertyDescriptor;

		/// <summary>
		/// Cached from the descriptor's Converter on first use and cleared by Dispose.
		/// StandardValues reads this field directly, which works because AreStandardValuesSupported
		/// has already gone through the Converter getter.
		/// </summary>
		private System.ComponentModel.TypeConverter _typeConverter;

		/// <summary>
		/// The per-object items this item merges. It is created lazily by MergedChildren, so
		/// IsMergeParent tests the field itself to avoid allocating a list just to check.
		/// </summary>
		private List<PropertyGridPropertyItem> _mergedChildren;

		private bool _isMergable = true;

		/// <summary>
		/// int.MinValue means not yet computed. Once computed, int.MaxValue means no usable sort
		/// attribute was found.
		/// </summary>
		private int _sortOrder = int.MinValue;

		/// <summary>
		/// Non-null only between ConnectEditor and DisconnectEditor for a directly editable item.
		/// The change callbacks, PushValueToEditor and list-entry reads all depend on it.
		/// </summary>
		private PropertyGridEditorBindingAdapter _bindingAdapter;

		private PropertyGridTypeEditorBase _typeEditor;

		/// <summary>
		/// Null until ResolvePropertyKind runs. It is assigned once and not recomputed, even if the
		/// value later changes type.
		/// </summary>
		private PropertyKindEnum? _propertyKind;

		/// <summary>
		/// Flags from GetPropertyListType; null means the property is not a list, which is exactly
		/// what IsListTypeProperty tests.
		/// </summary>
		private ListType? _listType;

		/// <summary>
		/// Set only when the list is modifiable and GetCanCreateListEntry found a creatable element
		/// type. AddListEntry refuses to add while it is null.
		/// </summary>
		private Type _listEntryType;

		/// <summary>
		/// Replaced with a new descriptor each time GetPropertyListType classifies a list. Every
		/// entry item created while expanding receives a ListPropertyDescriptor registered with it.
		/// </summary>
		private ListTypeDescriptor _customListTypeDescriptor;

		private bool? _isAttachedProperty;

		/// <summary>
		/// Captured from the type editor in DisconnectEditor and handed back in ConnectEditor, so
		/// editor UI state survives an item being disconnected and reconnected.
		/// </summary>
		private object _editorElementState;

		/// <summary>
		/// Caches whether the converter offers standard values, so the converter is asked at most
		/// once.
		/// </summary>
		private bool? _areStandardValuesSupported;

		/// <summary>
		/// Cached standard value list. ReloadStandardValues nulls it so the next read asks the
		/// converter again.
		/// </summary>
		private List<object> _standardValues;

		private System.ComponentModel.DefaultValueAttribute _defaultValueAttribute;

		/// <summary>
		/// Chosen by GetIsValueResetSupported. It decides how GetCanResetValue evaluates and how
		/// ResetPropertyValueSafe resets.
		/// </summary>
		private ValueResetMode _valueResetMode;

		/// <summary>
		/// Cached by GetIsValueResetSupported so that GetCanResetValue does not search for the
		/// ShouldSerialize method each time.
		/// </summary>
		private bool _sourceObjectHasShouldSerializeMethod;

		/// <summary>
		/// Raised by SetValueInternal while it assigns Value, so OnValuePropertyChanged does not
		/// push the value back to the source.
		/// </summary>
		private bool _ignoreValuePropertyChange;

		private PropertyGridEditorDefinition _editorDefinition;

		/// <summary>
		/// Lets the EditorDefinition search run once even when it finds nothing, so a null result
		/// is cached as well.
		/// </summary>
		private bool _editorDefinitionsProcessed;

		private System.ComponentModel.ITypeDescriptorContext _typeDescriptorContext;

		/// <summary>
		/// Created by ConnectEditor for items that are not directly editable, so source-side
		/// changes still reach Value; disposed in Dispose.
		/// </summary>
		private NonEditablePropertyValueChangedSink _nonEditableSourceValueChangedSink;

		/// <summary>
		/// Raised by SetEditorValueInternal so that OnEditorValuePropertyChanged skips the push.
		/// </summary>
		private bool _ignoreEditorValuePropertyChange;

		#endregion // Members

		#region Constructors

		/// <summary>
		/// List entry items reuse this path and have IsListEntry switched on afterwards by
		/// CreatePropertyItemForListEntry.
		/// </summary>
		internal PropertyGridPropertyItem()
		{
			this.IsListEntry = false;
		}

		/// <summary>
		/// Instantiates a new instance of the PropertyGridPropertyItem class.
		/// </summary>
		public PropertyGridPropertyItem(
			object sourceObject,
			string propertyName,
			string categoryName,
			Type propertyType,
			bool isReadOnly,
			bool isTypeConverterCustomProperty) : this()
		{
			// The display name starts as the raw property name; FromPropertyDescriptor,
			// FromPropertyInfo and CreatePropertyItemForListEntry overwrite it with a friendlier
			// name when one exists.
			this.SourceObject = sourceObject;
			this.PropertyName = propertyName;
			this._categoryName = categoryName;
			this._propertyType = propertyType;
			this.IsReadOnly = isReadOnly;
			base.DisplayName = propertyName;
			this.IsTypeConverterCustomProperty = isTypeConverterCustomProperty;
		}

		#endregion //Constructors

		#region Base Overrides

		#region Dispose
		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		public override void Dispose()
		{
			// DisconnectEditor saves the editor state, disposes the type editor and drops the
			// binding adapter, so no further edits reach the source.
			base.Dispose();
			this.DisconnectEditor();

			// Merged children each own editors and listeners of their own, so each one is disposed
			// before the list is released.
			if (this.IsMergeParent)
			{
				// We need to go ahead and call Dispose on each of the merged children to allow
				// them to unhook themselves from events, etc.
				foreach (PropertyGridPropertyItem child in this.MergedChildren)
					child.Dispose();

				this.MergedChildren.Clear();
				// Nulling the field makes IsMergeParent false from now on, so SourceObject and
				// SortOrder stop deferring to children that have been disposed.
				this._mergedChildren = null;
			}

			// Both caches are dropped. A later read would resolve them again lazily through the
			// grid or TypeDescriptor.
			this._propertyDescriptor = null;
			this._typeConverter = null;

			if (null != this._nonEditableSourceValueChangedSink)
				this._nonEditableSourceValueChangedSink.Dispose();
		}
		#endregion //Dispose

		#region IsCompatibleWith
		/// <summary>
		/// Only a PropertyGridPropertyItemView can present this item, so the grid can reuse only
		/// that view type for it.
		/// </summary>
		internal override bool IsCompatibleWith(System.Windows.FrameworkElement element)
		{
			return element is Synetors.Controls.Editors.Primitives.PropertyGridPropertyItemView;
		}
		#endregion //IsCompatibleWith

		#region ItemType
		internal override ItemType ItemType
		{
			get { return Synetors.Controls.Editors.ItemType.Property; }
		}
		#endregion //ItemType

		#region OnIsExpandedChanged
		/// <summary>
		/// The kind is resolved first because an item can be expanded before ConnectEditor has run,
		/// and the switch below depends on it. Expanding generates child rows from the current
		/// value; collapsing removes every descendant row. The base class is notified last, after
		/// the flat list already matches the new state.
		/// </summary>
		protected override void OnIsExpandedChanged(bool newValue)
		{
			if (!this._propertyKind.HasValue)
				this.ResolvePropertyKind();
			XamPropertyGrid grid = this.PropertyGrid;
			switch (newValue)
			{
				case true:
					if (this._propertyKind.HasValue)
					{
						switch (this._propertyKind.Value)
						{
							case PropertyKindEnum.DirectlyEditable:
								// Don't need to do anything here as we don't expand
								break;
							case PropertyKindEnum.ExpandableObject:
								object expandableObject = this.GetPropertyValue();
								if (expandableObject != null && !this.IsExpandableWithCustomEditor)
								{
									// Child rows come from the grid's property generator applied
									// to the current value. Each child is parented here so that
									// nesting and value-change notifications flow back to this
									// item.
									List<PropertyGridPropertyItem> nestedItems = grid.PropertyGeneratorResolved.GenerateProperties(expandableObject, grid.GetCurrentGenerationOptions(false), this);
									if (nestedItems != null)
									{
										foreach (PropertyGridPropertyItem child in nestedItems)
										{
											child.ParentItem = this;
										}
										// Sorting happens before insertion so that the rows appear
										// in the flat list in the grid's sort order, placed
										// directly after this row one nesting level deeper.
										nestedItems.Sort(grid.PropertySortComparerResolved);
										grid.FlatItemList.InsertItemsAfterItem(this, nestedItems, this.NestingLevel + 1);
										ChildrenInternal.AddRange(nestedItems);
									}
								}
								break;
							case PropertyKindEnum.List:
								// The kind alone does not guarantee _listType is set, so it is
								// checked before _listType.Value is read below.
								if (this.IsListTypeProperty && this._listType.HasValue)
								{
									object value = this.GetPropertyValue();
									if (value != null && !this.IsExpandableWithCustomEditor)
									{
										// A list value that is an ICustomTypeDescriptor names its
										// own entries: each descriptor is one entry, labelled by
										// its display name or else its name. Other enumerables are
										// walked in order and labelled by position.
										System.ComponentModel.PropertyDescriptorCollection customTypeDescriptorProperties = GetCustomTypeDescriptorProperties(value);
										List<PropertyGridPropertyItem> nestedItems = new List<PropertyGridPropertyItem>();
										if (customTypeDescriptorProperties != null && customTypeDescriptorProperties.Count > 0)
										{
											foreach (System.ComponentModel.PropertyDescriptor property in customTypeDescriptorProperties)
											{
												object listEntry = property.GetValue(value);
												this.UpdatePropListFromListEntry(
													value,
													listEntry,
													this._listEntryType,
													!string.IsNullOrEmpty(property.DisplayName) ? property.DisplayName : property.Name,
													this,
													nestedItems,
													property);
											}
											// Only the descriptor-named entries are sorted;
											// index-named entries keep list order so that "[0]",
											// "[1]"… stay in sequence.
											nestedItems.Sort(grid.PropertySortComparerResolved);
										}
										else
										{
											IEnumerable nestedUnknownNameList = value as IEnumerable;
											if (nestedUnknownNameList != null)
											{
												// For example, a three-element list yields rows
												// named "[0]", "[1]" and "[2]".
												int i = 0;

												foreach (object listEntry in nestedUnknownNameList)
												{
													this.UpdatePropListFromListEntry(value, listEntry, this._listEntryType, this.GetPropertyNameFromListIndex(i), this, nestedItems, null);

													i++;
												}
											}
										}
										if (nestedItems.Count > 0)
										{
											grid.FlatItemList.InsertItemsAfterItem(this, nestedItems, this.NestingLevel + 1);
											ChildrenInternal.AddRange(nestedItems);
										}
									}
									// The description is refreshed even when no child rows were
									// built, for instance when the value is null or a custom
									// editor takes over.
									this.UpdateListValueDescription(this._listType.Value, this.GetPropertyValue());
								}
								break;
						}
					}
					break;
				case false:
					grid.OnItemCollapsed(this);

					// The count covers all descendants. For two children, one expanded with three
					// grandchildren, it returns 5, and five rows after this one are removed.
					int numRemoved = DisconnectEditorsAndClearChildrenList();
					grid.FlatItemList.RemoveItemsAfterItem(this, numRemoved);
					break;
			}
			base.OnIsExpandedChanged(newValue);
		}

		#endregion // OnIsExpandedChanged

		#endregion // Base Overrides

		#region Properties

		#region Public Properties


		#region CanAddEntryToList

		/// <summary>
		/// Gets whether this property context supports the ability to add new entries to a collection. Only valid for PropertyKind.List.
		/// </summary>
		public bool CanAddEntryToList
		{
			get { return (bool)this.GetValue(PropertyGridPropertyItem.CanAddEntryToListProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.CanAddEntryToListPropertyKey, value); }
		}
		#endregion //CanAddEntryToList	
    
		#region CanCreateExpandableObjectInstance

		/// <summary>
		/// When the property is null would it be possible to instantiate a new object instance. Only valid for PropertyKind.ExpandableObject.
		/// </summary>
		public bool CanCreateExpandableObjectInstance
		{
			get	{ return (bool)this.GetValue(PropertyGridPropertyItem.CanCreateExpandableObjectInstanceProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.CanCreateExpandableObjectInstancePropertyKey, value); }
		}
		#endregion //CanCreateExpandableObjectInstance	

		#region CanRemoveEntriesFromList

		/// <summary>
		/// Gets whether this property context supports removing entries from the collection on behalf of a single property. Only valid for PropertyKind.List.
		/// </summary>
		public bool CanRemoveEntriesFromList
		{
			get { return (bool)this.GetValue(PropertyGridPropertyItem.CanRemoveEntriesFromListProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.CanRemoveEntriesFromListPropertyKey, value); }
		}
		#endregion //CanRemoveEntriesFromList	

		#region CanResetValue

		/// <summary>
		/// Returns true or false depending on whether this property context supports resetting the property value
		/// </summary>
		public bool CanResetValue
		{
			get
            { 
                return (bool)this.GetValue( PropertyGridPropertyItem.CanResetValueProperty ); 
            }
			internal set 
            { 
                this.SetValue( PropertyGridPropertyItem.CanResetValuePropertyKey, value ); 
            }
		}
		#endregion //CanResetValue	

		#region CategoryName

		/// <summary>
		/// Gets the name of the category the property is a member of.
		/// </summary>
		public string CategoryName
		{
			get
            {
                return this._categoryName;
            }
			private set
			{
				this._categoryName = value;
			}
		}
		#endregion //CategoryName	

		#region ExpandableObjectValueDescription

		/// <summary>
		/// Returns the value description for the current PropertyItem in the case that it is an expandable object
		/// </summary>
		public string ExpandableObjectValueDescription
		{
			get { return (string)this.GetValue(PropertyGridPropertyItem.ExpandableObjectValueDescriptionProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.ExpandableObjectValueDescriptionPropertyKey, value); }
		}
		#endregion //ExpandableObjectValueDescription	

		#region IsExpandableWithCustomEditor
		/// <summary>
		/// Returns true of false depending on whether the resolved editor for an expandable object PropertyItem is customized.
		/// </summary>
		public bool IsExpandableWithCustomEditor
		{
			get { return (bool)this.GetValue(PropertyGridPropertyItem.IsExpandableWithCustomEditorProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.IsExpandableWithCustomEditorPropertyKey, value); }
		}
		#endregion //IsExpandableWithCustomEditor	

		#region IsMergable
		/// <summary>
		/// Gets/sets whether the current property item is a mergable one. This is used by a grid to know whether to
		/// create a single editor that applies to the property of the multireferenced objects or to create multiple
		/// editors, one per instance.
		/// </summary>
		public bool IsMergable
		{
			get { return this._isMergable; }
			set { this._isMergable = value; }
		}
		#endregion //IsMergable	
    
		#region IsReadOnly
		/// <summary>
		/// Returns true or false depending on whether a given property is Read-only.
		/// </summary>
		public bool IsReadOnly
		{
			get { return _isReadOnly; }
			private set { _isReadOnly = value; }
		}
		#endregion //IsReadOnly

		#region IsRemoveableFromList

		/// <summary>
		/// Gets whether individual items are removable from the current collection. Only valid for <see cref="ListEntry"/> property contexts.
		/// </summary>
		public Boolean IsRemoveableFromList
		{
			get { return (Boolean)this.GetValue(PropertyGridPropertyItem.IsRemoveableFromListProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.IsRemoveableFromListPropertyKey, value); }
		}
		#endregion //IsRemoveableFromList	

		#region IsValueResetSupported

		/// <summary>
		/// Returns true or false depending on whether this property context supports value reset operations
		/// </summary>
		public Boolean IsValueResetSupported
		{
			get { return (Boolean)this.GetValue(PropertyGridPropertyItem.IsValueResetSupportedProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.IsValueResetSupportedPropertyKey, value); }
		}
		#endregion //IsValueResetSupported	

		#region ListValueDescription

		/// <summary>
		/// Returns the value description for the current PropertyItem in the case that it is a ListType
		/// </summary>
		public string ListValueDescription
		{
			get { return (string)this.GetValue(PropertyGridPropertyItem.ListValueDescriptionProperty); }
			internal set { this.SetValue(PropertyGridPropertyItem.ListValueDescriptionPropertyKey, value); }
		}

		#endregion // ListValueDescription

		#region PropertyName
		/// <summary>
		/// Returns the name of the Property.
		/// </summary>
		public string PropertyName
		{
			get { return (string)this.GetValue(PropertyGridPropertyItem.PropertyNameProperty); }
			private set { this.SetValue(PropertyGridPropertyItem.PropertyNamePropertyKey, value); }
		}
		#endregion //Property Name

		#region PropertyType
		/// <summary>
		/// Returns the data type of the Property.
		/// </summary>
		public Type PropertyType
		{
			get { return this._propertyType; }
			private set { this._propertyType = value; }
		}
		#endregion //PropertyType	

		#region SortOrder

		/// <summary>
		/// Gets the value from the <see cref="PropertySortOrderAttribute"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">
		/// This is used by the default <see cref="PropertySortComparer"/> if the <see cref="XamPropertyGrid.SelectedPropertyItemsSource"/> 
		/// is set to <see cref="PropertyGridSortOrder.BySortOrder"/> (or <see cref="PropertyGridSortOrder.AlphabeticalByCategory"/>).
		/// </para>
		/// </remarks>
		/// <seealso cref="PropertySortOrderAttribute"/>
		public override int SortOrder
		{
			// A merged parent reports its first child's order, since the merge put items for the
			// same property together.
			get
			{
				// if this is a merged container then use the first child's value
				if (this.IsMergeParent)
				{
					// we're assuming the same reference values otherwise the merge wouldn't have succeeded. I think...
					return this.MergedChildren[0].SortOrder;
				}

				if (this._sortOrder != int.MinValue)
					return this._sortOrder;

				// Sort order is read from an attribute on the CLR property with the descriptor's
				// name on its component type. CustomAttributeData is used, so the attribute is
				// read without being constructed. A list entry's descriptor reports the parent's
				// source type and a name such as "[0]", so no property matches and the entry gets
				// int.MaxValue.
				System.ComponentModel.PropertyDescriptor property = this.PropertyDescriptor;

				var pi = property.ComponentType.GetProperty(property.Name);

				if (null == pi)
				{
					// couldn't find it? then assume unset
					this._sortOrder = int.MaxValue;
				}
				else
				{
					var attributes = System.Reflection.CustomAttributeData.GetCustomAttributes(pi);

					if (attributes == null || attributes.Count < 1)
					{
						// if no attributes then just default it
						this._sortOrder = int.MaxValue;
					}
					else
					{
						System.Reflection.CustomAttributeData attributeData = null; // in an attempt to reduce the iteration

						//To Keep Code Analysis Happy
						System.Reflection.CustomAttributeTypedArgument customSortOrder = default(System.Reflection.CustomAttributeTypedArgument);
						
						foreach (var att in attributes)
						{
							Type attType = att.Constructor.DeclaringType;
							// Matching is by simple type name, so an attribute named
							// PropertySortOrder or PropertySortOrderAttribute from any assembly
							// counts. It must have exactly one int constructor argument; for
							// example, PropertySortOrder(3) gives 3.
							if (attType.Name == "PropertySortOrder" || attType.Name == "PropertySortOrderAttribute")
							{
								if (att.ConstructorArguments.Count == 1)
								{
									customSortOrder = att.ConstructorArguments[0];
									if(customSortOrder.ArgumentType == typeof(int))
									{
										attributeData = att;
										break;
									}
								}
							}
						}

						// Attributes with the right name but the wrong argument shape fall through
						// to int.MaxValue, the same as having no attribute.
						if (attributeData != null)
						{
							this._sortOrder = (int)(customSortOrder.Value);
						}
						else
						{
							// otherwise default it
							this._sortOrder = int.MaxValue;
						}
					}
				}

				return this._sortOrder;
			}
		}

		#endregion // SortOrder 
        
		#endregion //Public Properties

		#region Internal Properties

		#region AreStandardValuesSupported

		/// <summary>
		/// Asked once and cached. Without a converter the answer is false. The converter gets this
		/// item's type descriptor context, so it can see the source instance and descriptor.
		/// </summary>
		internal bool AreStandardValuesSupported
		{
			get
			{
				if (!_areStandardValuesSupported.HasValue)
				{
					if (this.Converter == null)
						_areStandardValuesSupported = false;
					else
						_areStandardValuesSupported = this.Converter.GetStandardValuesSupported(TypeDescriptorContext);
				}
				return _areStandardValuesSupported.Value;
			}
		}

		#endregion // AreStandardValuesSupported

		#region CanEditObjectTypeAsString

		/// <summary>
		/// Set by CreateDefaultTypeEditor when an object-typed property such as Content, Tag,
		/// ToolTip or DataContext is given a text editor.
		/// </summary>
		internal bool CanEditObjectTypeAsString { get; private set; }

		#endregion // CanEditObjectTypeAsString

		#region Converter

		/// <summary>
		/// Reads the converter from the resolved descriptor on first use and keeps it until
		/// Dispose.
		/// </summary>
		internal System.ComponentModel.TypeConverter Converter
		{
			get
			{
				if (null == this._typeConverter)
				{
					this._typeConverter = this.PropertyDescriptor.Converter;
				}

				return this._typeConverter;
			}
		}

		#endregion // Converter

		#region IsAttachedProperty

		/// <summary>
		/// Computed from the property name once and cached. PropertyPathForBinding uses it to pick
		/// the binding path syntax.
		/// </summary>
		internal bool IsAttachedProperty
		{
			get
			{
				if (!_isAttachedProperty.HasValue)
					_isAttachedProperty = PropertyGridUtilities.GetIsAttachedPropertyName(this.PropertyName);
				return _isAttachedProperty.Value;
			}
		}

		#endregion // IsAttachedProperty

		#region IsDirectlyEditable

		/// <summary>
		/// False until the kind has been resolved. True for directly editable properties, and also
		/// for expandable ones handled by a custom editor, since those edit the value as a whole.
		/// </summary>
		internal bool IsDirectlyEditable
		{
			get
			{
				if (PropertyKind != null)
				{
					if (PropertyKind.Value == PropertyKindEnum.DirectlyEditable)
						return true;
					else if (this.IsExpandableWithCustomEditor)
						return true;
				}
				return false;
			}
		}

		#endregion // IsDirectlyEditable

		#region IsInEditMode

		/// <summary>
		/// Edit mode is inferred from keyboard focus on the editor element or any element inside
		/// it; ExitEditMode relies on this by moving focus to the grid.
		/// </summary>
		internal bool IsInEditMode
		{
			get
			{
				if (this.IsDirectlyEditable)
				{
					System.Windows.FrameworkElement editor = this.EditorElement;

					if (null != editor)
						return editor.IsKeyboardFocused || editor.IsKeyboardFocusWithin;
				}

				return false;
			}
		}

		#endregion // IsInEditMode

		#region IsListEntry

		/// <summary>
		/// Set only by CreatePropertyItemForListEntry. It makes GetPropertyValue read from the
		/// binding adapter, and RemoveFromList requires it.
		/// </summary>
		internal bool IsListEntry { get; private set; }

		#endregion // IsListEntry

		#region IsListModifiable

		/// <summary>
		/// Mirrors GetPropertyListType's modifiability result: an IList that is not read-only.
		/// </summary>
		internal bool IsListModifiable { get; private set; }

		#endregion // IsListModifiable

		#region IsListTypeProperty

		internal bool IsListTypeProperty
		{
			get { return _listType.HasValue; }
		}

		#endregion // IsListTypeProperty

		#region IsMergeParent

		internal bool IsMergeParent
		{
			get
			{
				// Tests the field rather than MergedChildren so that asking does not create an
				// empty list.
				return _mergedChildren != null && _mergedChildren.Count > 0;
			}
		}

		#endregion // IsMergeParent

		#region IsTypeConverterCustomProperty

		internal bool IsTypeConverterCustomProperty { get; private set; }

		#endregion // IsTypeConverterCustomProperty

		#region IsUsingCustomEditor

		internal bool IsUsingCustomEditor { get; private set; }

		#endregion // IsUsingCustomEditor

		#region MergedChildren

		internal List<PropertyGridPropertyItem> MergedChildren
		{
			// Lazily created with a small initial capacity, so callers can add children without
			// checking for null first.
			get
			{
				if (_mergedChildren == null)
					_mergedChildren = new List<PropertyGridPropertyItem>(5);

				return _mergedChildren;
			}
		}

		#endregion //MergedChildren

		#region PropertyDescriptor
		/// <summary>
		/// Gets/sets the property descriptor that is assoicated with this property
		/// </summary>
		internal System.ComponentModel.PropertyDescriptor PropertyDescriptor
		{
			// Without a grid the descriptor is looked up through TypeDescriptor on every read and
			// not cached. That way an item built before it joins a grid later picks up the grid's
			// own lookup, which is cached.
			get
			{
				if (null == this._propertyDescriptor)
				{
					if (null == this.PropertyGrid)
					{
						return System.ComponentModel.TypeDescriptor.GetProperties(this.SourceObject)[this.PropertyName];
					}
					else
					{
						this._propertyDescriptor = PropertyGrid.GetPropertyDescriptor(this.SourceObject, this.PropertyName);
					}
				}

				return this._propertyDescriptor;
			}
			set
			{
				this._propertyDescriptor = value;
			}
		}
		#endregion //PropertyDescriptor	

		#region PropertyKind

		internal PropertyKindEnum? PropertyKind
		{
			get { return this._propertyKind; }
		}

		#endregion // PropertyKind

		#region PropertyPathForBinding

		/// <summary>
		/// When IsAttachedProperty is true the name is wrapped in parentheses. For example, a name
		/// X.Y becomes the path (X.Y), the syntax WPF binding paths use for attached properties.
		/// </summary>
		internal System.Windows.PropertyPath PropertyPathForBinding
		{
			get
			{
				System.Windows.PropertyPath path;
				if (this.IsAttachedProperty)
					path = new System.Windows.PropertyPath("(" + this.PropertyName + ")");
				else
					path = new System.Windows.PropertyPath(this.PropertyName);
				return path;
			}
		} 

		#endregion // PropertyPathForBinding
        
		#region SourceObject
		/// <summary>
		/// Returns the object for which the Property belongs to in the grid.
		/// </summary>
		/// 
		internal object SourceObject
		{
			// A merged parent without its own source answers with its first child's source, so
			// contexts and bindings built from a parent still have a real object.
			get 
			{ 
				// If the source object is a merged parent, delegate to the first child.
				if (null == _sourceObject && this.IsMergeParent)
					return this.MergedChildren[0].SourceObject;

				return this._sourceObject; 
			}
			private set { this._sourceObject = value; }
		}
		#endregion //SourceObject	

		#region StandardValues

		/// <summary>
		/// Fetched once from the converter and cached; it stays null when standard values are not
		/// supported.
		/// </summary>
		internal List<object> StandardValues
		{
			get
			{
				if (null == this._standardValues && this.AreStandardValuesSupported)
					_standardValues = this._typeConverter.GetStandardValues(TypeDescriptorContext).Cast<object>().ToList();

				return _standardValues;
			}
		} 

		#endregion // StandardValues

		#region TypeEditor

		internal PropertyGridTypeEditorBase TypeEditor
		{
			get { return _typeEditor; }
		} 

		#endregion // TypeEditor

		#region EditorDefinition

		/// <summary>
		/// Scans the grid's EditorDefinitions once and keeps the first match, so the order of
		/// definitions decides ties. A definition needs at least a target type, target properties
		/// or a category, plus an edit or read-only template. The target type must equal
		/// PropertyType exactly; subclasses do not match. Categories compare lower-cased with the
		/// definition side trimmed. For example, a definition with category " Layout " and no
		/// target type matches every property whose category lower-cases to "layout".
		/// </summary>
		private PropertyGridEditorDefinition EditorDefinition
		{
			get
			{
				if (!this._editorDefinitionsProcessed)
				{
					PropertyGridEditorDefinitionCollection editorDefs = this.PropertyGrid.EditorDefinitions;

					if (null != editorDefs)
					{
						// Right now this method only deals with custom Templates, i.e. not Selectors
						string propertyCategory = string.IsNullOrEmpty(this.CategoryName) ? "" : this.CategoryName.ToLower();

						string propertyName = this.PropertyName.ToLower();
						foreach (PropertyGridEditorDefinition editorDef in editorDefs)
						{
							// ignore definitions that specify neither a target type, target properties nor a category
							if (null == editorDef.TargetType &&
								!(editorDef.TargetProperties != null && editorDef.TargetProperties.Count >= 1 || !string.IsNullOrEmpty(editorDef.Category)))
								continue;

							// ignote if it doesnt have an EditTemplate
							if (editorDef.EditTemplate == null && editorDef.ReadOnlyTemplate == null)
								continue;

							bool isCompatibleType =
								null == editorDef.TargetType ||	// no target type specified - all types match.
								editorDef.TargetType == this.PropertyType;

							bool isCompatibleCategory = true;
							string defCategory = string.IsNullOrEmpty(editorDef.Category) ? "" : editorDef.Category.Trim().ToLower();
							isCompatibleCategory =
								string.IsNullOrEmpty(defCategory) ||		// No category
								defCategory == propertyCategory;	// category match


							bool isCompatibleTargetProperties =
								GetIsPropNameCompatibleWithCustomTypeEditor(propertyName, editorDef);

							if (isCompatibleType && isCompatibleCategory && isCompatibleTargetProperties)
							{
								this._editorDefinition = editorDef;
								break;
							}
						}
					}
					// The flag is set even when no definition matched, so a null result is not
					// searched for again.
					this._editorDefinitionsProcessed = true;
				}

				return this._editorDefinition;
			}

		}

		#endregion // EditorDefinition

		#region EditorElement

		private System.Windows.FrameworkElement EditorElement
		{
			get
			{
				return null == _typeEditor ? null : _typeEditor.EditorElement;
			}
		}

		#endregion // EditorElement

		#region TypeDescriptorContext

		/// <summary>
		/// Created on first use and reused for every converter call made for this item.
		/// </summary>
		private System.ComponentModel.ITypeDescriptorContext TypeDescriptorContext
		{
			get
			{
				if (this._typeDescriptorContext == null)
					this._typeDescriptorContext = new PropertyItemTypeDescriptorContext(this);

				return this._typeDescriptorContext;
			}
		}

		#endregion // TypeDescriptorContext

		#endregion // Internal Properties

		#endregion //Properties

		#region Methods

		#region Public Methods

		/// <summary>
		/// Re-binds the values that should be offered to resolve an item in a <see cref="ListType"/> property.
		/// </summary>
		public void ReloadStandardValues() 
		{
			// Nothing is cached when standard values are unsupported, so there is nothing to
			// reload.
			if ( this.AreStandardValuesSupported == false )
				return;

			// clear the existing to force a re-evaluation
			this._standardValues = null;

			// A connected standard-values editor is asked to reset its items source, so it reads
			// the fresh list through StandardValues.
			var editor = this.TypeEditor as Synetors.Controls.Editors.Primitives.PropertyGridStandardValuesEditor;
			if (null != editor)
				editor.ResetItemsSource();
		}//end ReloadStandardValues

		#endregion // Public Methods

		#region Protected Methods

		/// <summary>
		/// Calculates whether or not the property is able to be reset to it's default value.
		/// </summary>
		protected virtual bool GetCanResetValue()
		{
			// In DefaultValue mode the value is resettable when it differs from the attribute's
			// default. For example, a default of 10 with a current 10 gives false and a current 12
			// gives true. A null default makes any non-null value resettable.
			if ( this._valueResetMode == ValueResetMode.DefaultValueAttribute &&
				this._defaultValueAttribute != null )
			{
				object defaultValue = this._defaultValueAttribute.Value;
				if ( defaultValue == null )
					return ( null != this.GetPropertyValue() );
				else
				{
					return defaultValue.Equals( this.GetPropertyValue() ) == false;
				}
			}
			else if ( this._valueResetMode == ValueResetMode.PropertyDescriptor )
			{
				// See if we can determine if we should render the property
				if ( this._sourceObjectHasShouldSerializeMethod )
				{
					// A public instance ShouldSerialize<Name> method is called with no arguments.
					// Only a bool result is trusted; any other result falls through to the
					// descriptor's CanResetValue.
					object result = SourceObject.GetType().InvokeMember(
						"ShouldSerialize" + PropertyName,
						System.Reflection.BindingFlags.InvokeMethod |
						System.Reflection.BindingFlags.Instance |
						System.Reflection.BindingFlags.Public,
						null, // We can set a Binder here but it's not yet available for SL
						SourceObject,
						null
					);
					if ( result != null && result.GetType() == typeof( bool ) )
						return (bool)result;
				}

				return this.PropertyDescriptor.CanResetValue( this.SourceObject );
			}

			return false;
		}

		/// <summary>
		/// Calculates whether or not the property supports resetting its value and caches how it can be reset.
		/// </summary>
		/// <remarks>
		/// <p class="body">Whether the source object has a "ShouldSerialize" + PropertyName method is cached as well so that
		/// GetCanResetValue does not need to locate the method each time it is called.
		/// </p></remarks>
		protected virtual bool GetIsValueResetSupported()
		{
			// Read-only properties, or ones without a descriptor or source, cannot be reset at
			// all, and the mode is set to None so ResetPropertyValueSafe does nothing.
			if ( this.IsReadOnly || this.PropertyDescriptor == null || this.SourceObject == null )
			{
				this._valueResetMode = ValueResetMode.None;
				return false;
			}

			// A public Reset<Name> method takes priority over a DefaultValueAttribute. For
			// example, a Width property with a ResetWidth method uses PropertyDescriptor mode even
			// if it also carries a default.
			if ( this.GetDoesObjectHaveResetMethodForProp( this.SourceObject, this.PropertyName ) )
			{
				this._valueResetMode = ValueResetMode.PropertyDescriptor;

				// Cache whether we want to call the ShouldSerialize if it exists
				this._sourceObjectHasShouldSerializeMethod = this.GetDoesObjectHaveShouldSerializeMethodForProp( this.SourceObject, this.PropertyName );

				return true;
			}

			System.ComponentModel.PropertyDescriptor pd = this.PropertyDescriptor;
			// The first DefaultValueAttribute found is cached for GetCanResetValue.
			// ResetPropertyValueSafe reads the attribute again from each merged child's
			// descriptor.
			this._defaultValueAttribute = pd.Attributes.OfType<System.ComponentModel.DefaultValueAttribute>()
                .FirstOrDefault<System.ComponentModel.DefaultValueAttribute>();
			if ( this._defaultValueAttribute != null )
			{
				this._valueResetMode = ValueResetMode.DefaultValueAttribute;
				return true;
			}
			
			this._valueResetMode = ValueResetMode.None;
			return false;
		}

		#region OnChildPropertyValueChanged

		/// <summary>
		/// Called by a child's OnPropertyValueChanged. A ListPropertyDescriptor may now report a
		/// different description or display name, and the parent's summary text depends on its
		/// children, so all three are refreshed.
		/// </summary>
		protected virtual void OnChildPropertyValueChanged()
		{
			this.UpdateDescription();
			this.UpdateDisplayName();

			// The HasValue test keeps an unresolved kind, whose GetValueOrDefault is the enum's
			// zero member, from being treated as a resolved one.
			if (this.PropertyKind.GetValueOrDefault() == PropertyKindEnum.List && this.PropertyKind != null)
			{
				this.UpdateListValueDescription(this._listType.Value, this.GetPropertyValue());
			}
			else if (this.PropertyKind.GetValueOrDefault() == PropertyKindEnum.ExpandableObject && this.PropertyKind != null)
			{
				this.UpdateExpandableObjectValueDescription(this.IsExpandableResolved, this.GetPropertyValue());
			}
		}

		#endregion // OnChildPropertyValueChanged

		#endregion // Protected Methods

		#region Private Methods

		#region ResetValue
		/// <summary>
		/// Calls into the property's reset members if it has any to reset the property to its default value
		/// </summary>
		protected internal virtual void ResetValue()
		{
			// CanResetValue is recomputed before checking it, because the value may have changed
			// since the flag was last set.
			if ( this.IsValueResetSupported == false )
				return;

			this.UpdateCanResetValue();

			if ( this.CanResetValue == false )
				return;

			System.ComponentModel.PropertyDescriptor pd = this.PropertyDescriptor;
			if ( pd == null || this.SourceObject == null )
				return;

			this.ResetPropertyValueSafe();

			this.UpdateCanResetValue();
			// After a reset an expandable object may now be null or a different instance, so it is
			// collapsed and its expandability and instance-creation flags are recomputed.
			if ( this.PropertyKind != null )
			{
				if ( this.PropertyKind.Value == PropertyKindEnum.ExpandableObject)
				{
					this.IsExpanded = false;
					this.UpdateIsExpandableResolved();
					this.UpdateCanCreateExpandableObjectInstance( this.IsExpandable );
				}
			}

		}
		#endregion //ResetValue

		#endregion // Private Methods

		#region Internal Methods

		#region AddListEntry

		/// <summary>
		/// Needs a list property that allows adding and a resolved entry type. A null list value is
		/// first replaced by a new instance of PropertyType, assigned through the descriptor; if
		/// the type is not an IList, or the assignment throws, nothing is added.
		/// </summary>
		internal bool AddListEntry()
		{
			if ( this.IsListTypeProperty == false || !this.CanAddEntryToList || this._listEntryType == null )
				return false;

			object value = this.GetPropertyValue();
			if ( value == null )
			{
				System.Collections.IList newv = Activator.CreateInstance( this.PropertyType ) as System.Collections.IList;
				if ( newv != null )
				{
					try
					{
						this.PropertyDescriptor.SetValue( this.SourceObject, newv );
					}
					catch ( Exception )
					{
						return false;
					}
					value = newv;
				}
				else
				{
					return false;
				}
			}

            object newEntry = null;
			Type command = this._listEntryType;

			try
			{
				// String has no parameterless constructor, so a string entry starts as an empty
				// string; other entry types are constructed with Activator.
				if ( command == typeof( string ) )
				{
					newEntry = "";
				}
				else
				{
					newEntry = Activator.CreateInstance( command );
				}

				( (System.Collections.IList)value ).Add( newEntry );
			}
			catch ( Exception ex )
			{
				// Creation or Add failures are shown to the user and reported as false, leaving
				// the list as it was before the failed step.
				System.Windows.MessageBox.Show(
					PropertyGridUtilities.GetString( "LE_ErrorCreatingListEntryMessage", ex.Message ),
					PropertyGridUtilities.GetString( "LE_ErrorCreatingListEntryTitle" ),
					System.Windows.MessageBoxButton.OK,
					System.Windows.MessageBoxImage.Hand );

				return false;
			}

			// A custom editor owns the whole list display, so no child row is built for it.
			if ( this.IsExpandableWithCustomEditor == false )
			{
				if ( this.IsExpanded )
				{
					PropertyGridPropertyItem newItem = null;
					// For ICustomTypeDescriptor lists the new entry's descriptor is found by
					// comparing references with the object just added.
					var customTypeDescriptorProperties = GetCustomTypeDescriptorProperties( value );
					if ( customTypeDescriptorProperties != null && customTypeDescriptorProperties.Count > 0 )
					{
						foreach ( System.ComponentModel.PropertyDescriptor property in customTypeDescriptorProperties )
						{
							object listEntry = property.GetValue( value );
							if ( listEntry == newEntry )
							{
								newItem = this.CreatePropertyItemForListEntry(
									value,
									newEntry,
									!string.IsNullOrEmpty( property.DisplayName ) ? property.DisplayName : property.Name,
									this._listEntryType,
									false,
									this,
									this._customListTypeDescriptor,
									property );
								break;
							}
						}
					}
					else
					{
						// The entry is named from the last index, since IList.Add is expected to
						// append. With three existing entries, Count becomes 4 and the new row is
						// named "[3]".
						int newIndex = ((System.Collections.IList)value).Count - 1;
						newItem = this.CreatePropertyItemForListEntry(
							value,
							newEntry,
							this.GetPropertyNameFromListIndex( newIndex ),
							this._listEntryType,
							false,
							this,
							this._customListTypeDescriptor, null );
					}

					List<PropertyGridPropertyItem> childList = this.ChildrenInternal;
					// The new row goes after the last descendant row, not after the last direct
					// child, so that it does not land inside an expanded entry's own rows.
					var lastChildItem = this.FindLastChildItem( childList );
					var itemsToAdd = new PropertyGridPropertyItem[] { newItem };
					this.PropertyGrid.FlatItemList.InsertItemsAfterItem( lastChildItem, itemsToAdd, this.NestingLevel + 1 );
					ChildrenInternal.AddRange( itemsToAdd );
				}
				else
				{
					// Expanding a collapsed list builds all entry rows, including the new one,
					// through OnIsExpandedChanged.
					this.IsExpanded = true;
				}
			}

			this.OnListContentsChanged();
			return true;
		}

		#endregion // AddListEntry
        
		#region ConnectEditor

		/// <summary>
		/// Builds the editor element for this item. A custom template from a matching editor
		/// definition is tried first; otherwise CreateDefaultTypeEditor chooses one by kind and
		/// type. Directly editable items get a binding adapter. Other kinds get their Value filled
		/// from the source and a sink that follows later source changes.
		/// </summary>
		internal System.Windows.FrameworkElement ConnectEditor()
		{
			// An existing element is reused only when both an editor and an adapter exist, which
			// is the case for connected, directly editable items.
			if ( null != _typeEditor && null != _bindingAdapter )
				return _typeEditor.EditorElement;


			this.IsUsingCustomEditor = false;
			this.ResolvePropertyKind();
			System.Windows.FrameworkElement element = this.GetEditorElementFromEditorDefinitions();
			if ( null != element )
			{
				this._typeEditor = new Synetors.Controls.Editors.Primitives.PropertyGridCustomEditor(element);
				this.IsUsingCustomEditor = true;
			}
			if ( null == this._typeEditor )
				this._typeEditor = this.CreateDefaultTypeEditor();

			// Initialize runs before the adapter is created, as the existing note says, and the
			// saved state is restored last, once the element is fully wired.
			if ( null != _typeEditor )
			{
				// Initialized here so the custom editor "DataContext" is set before the binding adapter is created and connected.
				_typeEditor.Initialize( this );

				// create a new binding adapter and connect it with its generated editor
				if ( this.IsDirectlyEditable )
				{
					// From here on, changes to Value and EditorValue reach the source through this
					// adapter.
					this._bindingAdapter = new PropertyGridEditorBindingAdapter(this._typeEditor);
					this._bindingAdapter.Connect();
				}
				else
				{
					// make sure we keep the value in sync
					this.Value = this.GetPropertyValue();

					// The sink is created once per item and kept across reconnects; Dispose
					// releases it.
					if ( null == _nonEditableSourceValueChangedSink )
						_nonEditableSourceValueChangedSink = new NonEditablePropertyValueChangedSink( this );
				}
				element = this._typeEditor.EditorElement;

				this._typeEditor.RestoreEditorState( this._editorElementState );
			}

			return element;
		}

		#endregion // ConnectEditor

		#region CreateExpandableObjectInstance

		/// <summary>
		/// Works only for an expandable-object item whose CanCreateExpandableObjectInstance is
		/// true. On success the flags are refreshed in order and the item is expanded to show the
		/// new object's properties. Any failure is shown in a message box and returns false.
		/// </summary>
		internal bool CreateExpandableObjectInstance()
		{
			if ( this.CanCreateExpandableObjectInstance == false )
				return false;
			if ( this.PropertyKind == null || this.PropertyKind.Value != PropertyKindEnum.ExpandableObject )
				return false;

			try
			{
				object instance = Activator.CreateInstance( this.PropertyType );
				if ( instance != null )
				{
					this.PropertyDescriptor.SetValue( this.SourceObject, instance );
					// With the value now non-null, instance creation is no longer offered, and
					// reset support and expandability have to be computed again.
					this.UpdateCanCreateExpandableObjectInstance( this.IsExpandable );
					this.UpdateIsValueResetSupported();
					this.UpdateCanResetValue();
					this.UpdateIsExpandableResolved();
					this.IsExpanded = true;
					this.UpdateExpandableObjectValueDescription( this.IsExpandableResolved, instance );

					return true;
				}
				else
				{
					System.Windows.MessageBox.Show(
						PropertyGridUtilities.GetString( "LE_UnableToCreateObjectInstanceMessage" ),
						PropertyGridUtilities.GetString( "LE_ErrorCreatingObjectInstanceTitle" ),
						System.Windows.MessageBoxButton.OK,
						System.Windows.MessageBoxImage.Exclamation );

					return false;
				}
			}
			catch ( Exception ex )
			{
				System.Windows.MessageBox.Show(
					PropertyGridUtilities.GetString( "LE_ErrorCreatingObjectInstanceMessage", ex.Message ),
					PropertyGridUtilities.GetString( "LE_ErrorCreatingObjectInstanceTitle" ),
					System.Windows.MessageBoxButton.OK,
					System.Windows.MessageBoxImage.Hand
				);

				return false;
			}
		}

		#endregion // CreateExpandableObjectInstance
        
		#region DisconnectEditor

		internal void DisconnectEditor()
		{
            // After the adapter is dropped, Value and EditorValue changes no longer reach the
            // source until ConnectEditor runs again.
            if ( null != _bindingAdapter )
            {
                _bindingAdapter.Disconnect();

                _bindingAdapter = null;
            }

            if ( null != _typeEditor )
            {
				// The editor's state is captured before disposal, so ConnectEditor can restore it
				// on the next connect.
				this._editorElementState = this._typeEditor.GetEditorState();
				_typeEditor.Dispose();
                _typeEditor = null;
            }
		}

		#endregion // DisconnectEditor

		#region EnterEditMode

		/// <summary>
		/// Only directly editable items have a focusable input editor; for other kinds this does
		/// nothing.
		/// </summary>
		internal void EnterEditMode()
		{
			if (this.IsDirectlyEditable)
			{
				System.Windows.FrameworkElement editor = this.EditorElement;

				if (null != editor)
				{
					editor.Focus();
				}
			}
		}

		#endregion // EnterEditMode

		#region ExitEditMode

		internal void ExitEditMode()
		{
			// Moving focus to the grid clears the editor's keyboard focus, which is exactly what
			// IsInEditMode tests.
			if (this.IsInEditMode)
				this.PropertyGrid.Focus();
		}

		#endregion // ExitEditMode

		#region FromPropertyDescriptor

		/// <summary>
		/// Everything is copied from the descriptor, and the descriptor itself is kept so no lookup
		/// by name is needed later. An empty display name falls back to the property name.
		/// </summary>
		internal static PropertyGridPropertyItem FromPropertyDescriptor(System.ComponentModel.PropertyDescriptor propertyDescriptor, object sourceObject, bool isTypeConverterCustomProperty)
		{
			PropertyGridPropertyItem propertyItem = new PropertyGridPropertyItem(
				sourceObject,
				propertyDescriptor.Name,
				propertyDescriptor.Category,
				propertyDescriptor.PropertyType,
				propertyDescriptor.IsReadOnly,
				isTypeConverterCustomProperty);

			propertyItem.Description = propertyDescriptor.Description;
			propertyItem.PropertyDescriptor = propertyDescriptor;

			string displayName = propertyDescriptor.DisplayName;
			if (string.IsNullOrEmpty(displayName))
				displayName = propertyItem.PropertyName;

			propertyItem.DisplayName = displayName;
			propertyItem.IsMergable = ReflectionExtensions.IsMergableAttributeValue(propertyDescriptor);

			return propertyItem;
		}

		#endregion // FromPropertyDescriptor

		#region FromPropertyInfo

		/// <summary>
		/// No descriptor is stored here, so the PropertyDescriptor getter later looks it up by name
		/// through the grid or TypeDescriptor. Items built this way are never marked as
		/// type-converter custom properties.
		/// </summary>
		internal static PropertyGridPropertyItem FromPropertyInfo(System.Reflection.PropertyInfo propertyInfo, object sourceObject)
		{
			PropertyGridPropertyItem propertyItem = new PropertyGridPropertyItem(
				sourceObject,
				propertyInfo.Name,
				ReflectionExtensions.CategoryNameAttributeValue(propertyInfo),
				propertyInfo.PropertyType,
				ReflectionExtensions.IsReadOnly(propertyInfo),
				false);

			propertyItem.Description = ReflectionExtensions.DescriptionAttributeValue(propertyInfo);

			string displayName = ReflectionExtensions.DisplayNameAttributeValue(propertyInfo);
			if (string.IsNullOrEmpty(displayName))
				displayName = propertyItem.PropertyName;

			propertyItem.DisplayName = displayName;
			propertyItem.IsMergable = ReflectionExtensions.IsMergableAttributeValue(propertyInfo);

			return propertyItem;
		}

		#endregion // FromPropertyInfo

		#region GetPropertyValue

		internal object GetPropertyValue()
		{
			object value = null;

			// A connected list entry reads its value through the adapter; every other item asks
			// the descriptor for the source's value.
			if (this.IsListEntry && null != this._bindingAdapter)
			{
				value = this._bindingAdapter.SourceObjectValue;
			}
			else
			{
				// Any exception, including one from a missing descriptor or a throwing getter, is
				// swallowed and the value reads as null.
				try
				{
					value = this.PropertyDescriptor.GetValue(this.SourceObject);
				}
				catch (Exception)
				{
				}
			}

			return value;
		}

		#endregion // GetPropertyValue

		#region InitializeFromMergedChildren

		/// <summary>
		/// Copies identity from the first merged child, so it has to run after the children have
		/// been added; without them it does nothing.
		/// </summary>
		internal void InitializeFromMergedChildren()
		{
			if (!this.IsMergeParent)
				return;

			PropertyGridPropertyItem firstChild = this.MergedChildren[0];

			this.CategoryName = firstChild.CategoryName;
			this.DisplayName = firstChild.DisplayName;
			this.PropertyName = firstChild.PropertyName;
			this.PropertyType = firstChild.PropertyType;
			this.IsReadOnly = firstChild.IsReadOnly;
			this.IsTypeConverterCustomProperty = firstChild.IsTypeConverterCustomProperty;
		}

		#endregion // InitializeFromMergedChildren

		#region OnPropertyValueChanged

		internal void OnPropertyValueChanged()
		{
			// For a list entry the descriptor's held value is refreshed first, so later reads
			// through it see the new entry.
			ListPropertyDescriptor listPropertyDescriptor = this.PropertyDescriptor as ListPropertyDescriptor;
			if (null != listPropertyDescriptor)
				listPropertyDescriptor.UpdateValue(this.GetPropertyValue());

			this.UpdateIsExpandableResolved();
			this.UpdateCanResetValue();
			this.UpdateExpandableObjectValueDescription(this.IsExpandableResolved, this.GetPropertyValue());

			// For list properties the description is built from Value, which callers such as the
			// sink set just before calling here. The list is then collapsed, because the existing
			// child rows describe the old contents.
			if (this.IsListTypeProperty)
			{
				this.UpdateListValueDescription(this._listType.Value, this.Value);
				this.IsExpanded = false;
				this.UpdateIsExpandableResolved();
				this.UpdateCanCreateExpandableObjectInstance(this.IsExpandable);
			}

			// The parent's summary text depends on this child's value, so it is refreshed too.
			PropertyGridPropertyItem parentItem = this.ParentItem as PropertyGridPropertyItem;
			if (null != parentItem)
				parentItem.OnChildPropertyValueChanged();
		}

		#endregion // OnPropertyValueChanged

		#region OnListContentsChanged

		internal void OnListContentsChanged()
		{
			if (!this.IsListTypeProperty)
				return;

			if (this.IsExpandableWithCustomEditor)
				return;

			// Only index-named entries are renumbered. Descriptor-named entries keep the names the
			// list's own descriptors gave them.
			System.ComponentModel.PropertyDescriptorCollection customTypeDescriptorProperties = this.GetCustomTypeDescriptorProperties(this.GetPropertyValue());
			if (customTypeDescriptorProperties == null || customTypeDescriptorProperties.Count < 1)
			{
				this.UpdateListValueDescription(this._listType.Value, this.GetPropertyValue());

				// renumber the remaining entries
				List<PropertyGridPropertyItem> children = this.ChildrenInternal;
				// For example, removing "[1]" from "[0]", "[1]", "[2]" leaves two rows that become
				// "[0]" and "[1]" again, with display names to match.
				for (int i = 0, count = children.Count; i < count; i++)
				{
					PropertyGridPropertyItem child = children[i];
					child.PropertyName = this.GetPropertyNameFromListIndex(i);
					child.DisplayName = child.PropertyName;
				}
			}

			this.UpdateIsExpandableResolved();
		}

		#endregion // OnListContentsChanged

		#region PushValueToEditor

		/// <summary>
		/// Ignored for read-only items and for items without a connected editor and adapter.
		/// </summary>
		internal void PushValueToEditor(object value, bool commitValue = false)
		{
			if (this.IsReadOnly)
				return;

			if (null == this._bindingAdapter || null == this._typeEditor)
				return;

			this._bindingAdapter.PushValueToEditor(value, commitValue);
		}

		#endregion // PushValueToEditor

		#region RemoveFromList

		internal bool RemoveFromList()
		{
			PropertyGridPropertyItem parentItem = this.ParentItem as PropertyGridPropertyItem;
			// Only a list entry can remove itself, and only when its parent is a list that allows
			// removal.
			if (null == parentItem || !parentItem.IsListTypeProperty || !parentItem.CanRemoveEntriesFromList || !this.IsListEntry)
				return false;

			System.Collections.IList list = parentItem.GetPropertyValue() as System.Collections.IList;
			if (list == null)
				return false;

			try
			{
				object value = this.GetPropertyValue();
				// Removal is by value through IList.Remove, which takes out the first equal
				// element. With duplicate values, the first equal entry leaves the list. A null
				// entry is not removed and the call returns false.
				if (value == null)
					return false;

				list.Remove(value);
			}
			catch (Exception ex)
			{
				System.Windows.MessageBox.Show(
					PropertyGridUtilities.GetString("LE_ErrorRemovingListEntryMessage", ex.Message),
					PropertyGridUtilities.GetString("LE_ErrorRemovingListEntryTitle"),
					System.Windows.MessageBoxButton.OK,
					System.Windows.MessageBoxImage.Hand);

				return false;
			}

			// Rows are touched only when the parent is expanded, because a collapsed parent has no
			// entry rows in the flat list.
			if (parentItem.IsExpanded)
			{
				FlatItemList flatItemList = this.PropertyGrid.FlatItemList;

				// This entry's own descendant rows are removed first, so that the single row
				// removed below is this entry itself.
				if (this.IsExpandable && this.IsExpanded)
				{
					int numRemoved = this.DisconnectEditorsAndClearChildrenList();
					flatItemList.RemoveItemsAfterItem(this, numRemoved);
				}

				this.DisconnectEditor();
				parentItem.ChildrenInternal.Remove(this);

				if (parentItem.ChildrenInternal.Count < 1)
					parentItem.IsExpanded = false;

				// The row is removed as the one after its previous neighbour, which locates it
				// without its own index.
				PropertyGridPropertyItem previousItem = flatItemList.GetAdjacentItem(true, this, false, null) as PropertyGridPropertyItem;
				flatItemList.RemoveItemsAfterItem(previousItem, 1);
			}

			// The parent renumbers the remaining entries and refreshes its description.
			parentItem.OnListContentsChanged();

			// The selection moves to the parent, so it does not stay on a row that has gone.
			if (this.IsSelected)
				parentItem.Select();

			return true;
		}

		#endregion // RemoveFromList

		#region ResolvePropertyKind

		/// <summary>
		/// Classifies the property once. The list check comes before the expandable-object check,
		/// so a collection class counts as a list. Any kind other than DirectlyEditable makes the
		/// item expandable. The reset, expandability and custom-editor flags are refreshed after
		/// the kind is set, because each of them reads it. Merged children are resolved the same
		/// way.
		/// </summary>
		internal void ResolvePropertyKind()
		{
			if (this._propertyKind.HasValue)
				return;

			this._propertyKind = PropertyKindEnum.DirectlyEditable;

			object value = this.GetPropertyValue();
			// GetPropertyListType also sets the list flags, the entry type and the list
			// description as a side effect.
			this._listType = this.GetPropertyListType(value);

			if (this._listType.HasValue)
				this._propertyKind = PropertyKindEnum.List;
			else if (this.GetIsPropertyExpandableObject(value))
				this._propertyKind = PropertyKindEnum.ExpandableObject;

			if (this._propertyKind != PropertyKindEnum.DirectlyEditable)
				this.IsExpandable = true;

			this.UpdateIsValueResetSupported();
			this.UpdateCanResetValue();
			this.UpdateIsExpandableResolved();
			this.UpdateIsExpandableWithCustomEditor();

			if (this.MergedChildren.Count > 0)
			{
				foreach (PropertyGridPropertyItem child in this.MergedChildren)
					child.ResolvePropertyKind();
			}
		}

		#endregion // ResolvePropertyKind

		#region SetEditorValueInternal

		internal void SetEditorValueInternal(object editorValue)
		{
			this._ignoreEditorValuePropertyChange = true;
			// The try/finally lowers the flag even if setting the property throws, so later editor
			// changes still push.
			try
			{
				this.EditorValue = editorValue;
			}
			finally
			{
				this._ignoreEditorValuePropertyChange = false;
			}
		}

		#endregion // SetEditorValueInternal

		#region SetValueInternal

		internal void SetValueInternal(object value)
		{
			// Value and EditorValue are both updated without either callback writing to the
			// source. The EditorValue update sits in finally so the editor follows even when the
			// Value assignment throws.
			this._ignoreValuePropertyChange = true;
			try
			{
				this.Value = value;
			}
			finally
			{
				this._ignoreValuePropertyChange = false;
				this.SetEditorValueInternal(value);
			}
		}

		#endregion // SetValueInternal

		#region GetCanCreateListEntry

		/// <summary>
		/// Works out what a new entry would be. It needs the Collection flag and an element type,
		/// taken from GetICollectionGenericType or else from a public instance property named Item
		/// or Items. Primitives and string are accepted directly; other types need a public
		/// parameterless constructor. For example, an element type without one yields false and no
		/// entry type.
		/// </summary>
		private bool GetCanCreateListEntry(Type propType, ListType listType, out Type entryType)
		{
			entryType = null;

			if ( listType.HasFlag( ListType.Collection ) == false )
				return false;

			var nestedType = propType.GetICollectionGenericType();
			if ( null == nestedType )
			{
				var pis = System.ComponentModel.TypeDescriptor.GetReflectionType(propType).GetProperties(
                          System.Reflection.BindingFlags.Public |
                          System.Reflection.BindingFlags.Instance);

				foreach ( var pi in pis )
				{
					if ( pi.Name.Equals( "Item" ) || pi.Name.Equals( "Items" ) )
					{
						Type underlyingType = pi.PropertyType;
						// A null base type rules out interfaces and object itself as an element
						// type found this way.
						Type baseType = underlyingType.BaseType;

						if ( null != baseType && baseType != underlyingType )
						{
							nestedType = underlyingType;
							break;
						}
					}
				}
			}

			if ( null == nestedType )
				return false;

			if ( nestedType.IsPrimitive || nestedType == typeof( string ) )
			{
				entryType = nestedType;
				return true;
			}

			if ( nestedType.HasPublicParameterlessConstructor() )
			{
				entryType = nestedType;
				return true;
			}

			return false;
		}

		#endregion // GetCanCreateListEntry

		#region GetCustomTypeDescriptorProperties

		/// <summary>
		/// Returns the list's own descriptors when it implements ICustomTypeDescriptor, and null
		/// otherwise, which tells callers to name entries by index. A null instance is rejected by
		/// ValidateNotNull.
		/// </summary>
		private System.ComponentModel.PropertyDescriptorCollection GetCustomTypeDescriptorProperties(object instance)
		{
			CoreUtilities.ValidateNotNull(instance, "instance");

			System.ComponentModel.ICustomTypeDescriptor ctd = instance as System.ComponentModel.ICustomTypeDescriptor;

			if(null != ctd)
				return ctd.GetProperties();

			return null;
		}

		#endregion // GetCustomTypeDescriptorProperties

		#region GetDoesObjectHaveMethodWithName
		/// <summary>
		/// Matching is by name only among public instance methods, so any overload with that name
		/// counts.
		/// </summary>
		private bool GetDoesObjectHaveMethodWithName( object obj, string methodName )
		{
			if ( obj == null ) 
				return false;

			return GetDoesTypeHaveMethodWithName( obj.GetType(), methodName );
		} 
		#endregion // GetDoesObjectHaveMethodWithName

		#region GetDoesObjectHaveResetMethodForProp
		private bool GetDoesObjectHaveResetMethodForProp( object obj, string propName )
		{
			if ( obj == null )
				return false;

			// For example, the property Width checks for a method named ResetWidth.
			return this.GetDoesObjectHaveMethodWithName( obj, "Reset" + propName );
		}
		#endregion // GetDoesObjectHaveResetMethodForProp	

		#region GetDoesObjectHaveShouldSerializeMethodForProp
		private bool GetDoesObjectHaveShouldSerializeMethodForProp( object obj, string propName )
		{
			if ( obj == null )
				return false;

			return this.GetDoesObjectHaveMethodWithName( obj, "ShouldSerialize" + propName );
		}
		#endregion // GetDoesObjectHaveShouldSerializeMethodForProp	

		#region GetDoesTypeHaveMethodWithName
		private bool GetDoesTypeHaveMethodWithName( Type type, string methodName )
		{
			if ( null == type )
				return false;

			// Scans the method list on every call; GetIsValueResetSupported caches what it needs.
			return type.GetMethods( System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public ).Any( m => { return m.Name == methodName; } );
		}
		#endregion // GetDoesTypeHaveMethodWithName	

		#region GetEditorElementFromEditorDefinitions

		/// <summary>
		/// Returns null when no definition matched or the matching definition has no template for
		/// this item's read-only state; ConnectEditor then uses the default editor.
		/// </summary>
		private System.Windows.FrameworkElement GetEditorElementFromEditorDefinitions()
		{
			if ( null != EditorDefinition )
				return this.LoadEditorDefinitionTemplate( EditorDefinition );

			return null;
		}

		#endregion // GetEditorElementFromEditorDefinitions

		#region GetIsListValueModifiable

		/// <summary>
		/// A non-null value is modifiable only if it is an IList that is not read-only. For a null
		/// value, a fresh instance of the declared type is created just to ask IsReadOnly; if that
		/// fails, the list counts as not modifiable.
		/// </summary>
		private bool GetIsListValueModifiable(Type listType, object listValue)
		{
			System.Collections.IList list = null;
			if ( listValue != null )
			{
				list = listValue as System.Collections.IList;
				if ( list == null )
					return false;
			}
			else
			{
				try
				{
					list = Activator.CreateInstance( listType ) as System.Collections.IList;
				}
				catch ( Exception )
				{	// Ignore.
				}
			}

			return list != null && !list.IsReadOnly;
		}

		#endregion // GetIsListValueModifiable

		#region GetIsPropertyExpandableObject

		private bool GetIsPropertyExpandableObject(object propertyValue)
		{
			// The runtime type of the value is used when there is one, so a value more derived
			// than the declared type is judged by its real type.
			Type type = propertyValue != null ? propertyValue.GetType() : this.PropertyType;

			if (type.IsPrimitive)
				return false;

			if ( SourceObject == null )
				return false;

			// Structs and other non-class types are expandable only when the converter supports
			// properties. Object, string, Color, FontFamily and Brush are excluded outright; Brush
			// also excludes any brush subtype when a value is present. Interfaces skip this
			// filter.
			bool hasCustomConverter = this.Converter != null && this.Converter.GetPropertiesSupported();
			// This will check to make sure we dont expand values that we know we cant expand - these are primitive type, brushees, color, fontfamily
			if ( !type.IsInterface &&
				(
				   (
				   !type.IsClass &&
				   !hasCustomConverter
				   )
				   ||
				  (type == typeof( object ) ||
				   type == typeof( string ) ||
				   type == typeof( String ) ||
				   type == typeof( System.Windows.Media.Color ) ||
				   ( propertyValue == null ? type == typeof( System.Windows.Media.Brush ) : typeof(System.Windows.Media.Brush).IsAssignableFrom(propertyValue.GetType()) ) ||
				   type == typeof( System.Windows.Media.FontFamily ))
				)
			)
			{
				return false;
			}

			bool isExpandableObject = false;
			var props = PropertyGridUtilities.GetPropertyInfoArray( type );
			// Any public property reported by GetPropertyInfoArray makes the type expandable.
			// Failing that, an ExpandableObjectConverter, and then any converter that supports
			// properties, also qualify.
			isExpandableObject = props.Count() > 0;



			// try to use the converter if it can convert to string later on 
			if ( isExpandableObject == false )
			{
				isExpandableObject = this.Converter is System.ComponentModel.ExpandableObjectConverter;
			}

			if ( isExpandableObject == false )
			{
				isExpandableObject = hasCustomConverter;
			}


			// Instance creation is offered from the candidate result before the null check below
			// demotes it. A null value that cannot be created therefore ends up neither expandable
			// nor creatable.
			this.UpdateCanCreateExpandableObjectInstance( isExpandableObject );

			// We have to check IsExpandable and the instantiatablity to determine whether we can consider this an expandable object.
			if ( isExpandableObject && propertyValue == null && CanCreateExpandableObjectInstance == false )
				isExpandableObject = false;

			// The description is refreshed here as a side effect, so it matches the classification
			// even before any editor connects.
			UpdateExpandableObjectValueDescription( isExpandableObject, this.GetPropertyValue() );

			return isExpandableObject;
		}

		#endregion // GetIsPropertyExpandableObject

		#region GetPropertyListType

		/// <summary>
		/// Returns list flags for the declared type, or null for non-lists. String, Color, Brush,
		/// ResourceDictionary and TriggerCollection are excluded outright. A type passing the
		/// ICollection, IList and IEnumerable checks gets all three flags, while one passing only
		/// IEnumerable gets Enumerable alone.
		/// </summary>
		private ListType? GetPropertyListType(object propertyValue)
		{
			ListType? listType = null;

			Type propType = this.PropertyType;

			// Make sure it is not a string or color not a list.
			if (propType == typeof(string) || propType == typeof(string) || propType == typeof(System.Windows.Media.Color) || propType == typeof(System.Windows.Media.Brush))
				return listType;

			if (propType == typeof(System.Windows.ResourceDictionary) || propType == typeof(System.Windows.TriggerCollection))
				return listType;

			// we dont support anything that isnt a ICollection at least
			if ( PropertyGridUtilities.GetDoesTypeImplementInterface( propType, "ICollection", true, true ) )
			{
				if ( listType.HasValue )
					listType = listType.Value | ListType.Collection;
				else
					listType = ListType.Collection;
			}

			if ( PropertyGridUtilities.GetDoesTypeImplementInterface( propType, "IList", true, true ) )
			{
				if ( listType.HasValue )
					listType = listType.Value | ListType.List;
				else
					listType = ListType.List;
			}

			if ( PropertyGridUtilities.GetDoesTypeImplementInterface( propType, "IEnumerable", true, true ) )
			{
				if ( listType.HasValue )
					listType = listType.Value | ListType.Enumerable;
				else
					listType = ListType.Enumerable;
			}

			// OK now that we have determined the type is a ListType, we will try to get the value we will need to bind the collection 
			if (listType.HasValue)
			{
				// Each classification starts a fresh descriptor container for the entry items
				// built afterwards.
				_customListTypeDescriptor = new ListTypeDescriptor();

				ListType valuetype = listType.Value;
				bool isModifiable = false;
				bool canCreateEntry = false;

				// Only IList types can be modifiable, since adding and removing go through the
				// IList members.
				if (valuetype.HasFlag(ListType.List))
				{
					isModifiable = this.GetIsListValueModifiable(propType, propertyValue);
				}
				else
				{
					isModifiable = false;
				}


				if ( isModifiable )
				{
					Type entryType = null;
					canCreateEntry = GetCanCreateListEntry( propType, valuetype, out entryType );
					if ( canCreateEntry )
					{
						this._listEntryType = entryType;
					}
				}

				// Removal needs only a modifiable list, while adding also needs a creatable entry
				// type; for example, an element type without a usable constructor allows removal
				// but not adding.
				IsListModifiable = isModifiable;
				CanAddEntryToList = isModifiable && canCreateEntry;
				CanRemoveEntriesFromList = isModifiable;

				UpdateListValueDescription(valuetype, propertyValue);
			}



			return listType;
		}

		#endregion // GetPropertyListType

		#region GetPropertyNameFromListIndex
		private string GetPropertyNameFromListIndex( int listIndex )
		{
			// For example, index 2 gives "[2]".
			return string.Format( "[{0}]", listIndex.ToString() );
		}
		#endregion //GetPropertyNameFromListIndex	

		#region GetIsPropNameCompatibleWithCustomTypeEditor
		/// <summary>
		/// A definition without target properties matches every name. Otherwise names compare
		/// trimmed and lower-cased against the already lower-cased property name, so " Width "
		/// matches Width.
		/// </summary>
		private bool GetIsPropNameCompatibleWithCustomTypeEditor( string propertyName, PropertyGridEditorDefinition customTypeEditor )
		{
			var targetProps = customTypeEditor.TargetProperties;
			if ( targetProps == null || targetProps.Count < 1 )
				return true;

			foreach ( string targetPropName in targetProps )
			{
				if ( targetPropName.Trim().ToLower() == propertyName )
					return true;
			}

			return false;
		}
		#endregion // GetIsPropNameCompatibleWithCustomTypeEditor

		#region LoadEditorDefinitionTemplate

		/// <summary>
		/// Read-only items use ReadOnlyTemplate and writable ones EditTemplate, with no fallback
		/// between them. For example, a read-only item whose definition has only an edit template
		/// gets null, and ConnectEditor builds the default editor instead.
		/// </summary>
		private System.Windows.FrameworkElement LoadEditorDefinitionTemplate(PropertyGridEditorDefinition editorDefinition)
		{
			System.Windows.FrameworkElement element = null;
			if ( null != editorDefinition )
			{
				if ( this.IsReadOnly && editorDefinition.ReadOnlyTemplate != null )
					element = editorDefinition.ReadOnlyTemplate.LoadContent() as System.Windows.FrameworkElement;
				else if ( !this.IsReadOnly && editorDefinition.EditTemplate != null )
					element = editorDefinition.EditTemplate.LoadContent() as System.Windows.FrameworkElement;
			}


			return element;
		}

		#endregion // LoadEditorDefinitionTemplate

		#region ResetPropertyValueSafe
		/// <summary>
		/// Resets the property on every merged child, or on this item alone, using this item's
		/// reset mode for all of them. Failures are written to debug output instead of being
		/// thrown. Each affected item has its descriptions refreshed and is collapsed.
		/// </summary>
		private void ResetPropertyValueSafe()
		{
			// determine all the places we need to reset the value 
			List<PropertyGridPropertyItem> list = new List<PropertyGridPropertyItem>( Math.Max( this.MergedChildren.Count, 1 ) );
			if ( this.IsMergeParent )
				list.AddRange( this.MergedChildren );
			else
				list.Add( this );

			foreach ( var propItem in list )
			{
				var propDescriptor = propItem.PropertyDescriptor;
				var sourceObject = propItem.SourceObject;
				var sourceType = sourceObject.GetType();

				switch ( this._valueResetMode )
				{
					case ValueResetMode.PropertyDescriptor:

						// Each child's own CanResetValue decides whether its source is reset. A
						// child's flag is set when ResolvePropertyKind reaches it through the
						// parent.
						if ( propItem.CanResetValue )
						{
							try
							{
								sourceType.InvokeMember(
									"Reset" + this.PropertyName,
									System.Reflection.BindingFlags.InvokeMethod |
									System.Reflection.BindingFlags.Instance |
									System.Reflection.BindingFlags.Public,
									null, // We can set a Binder here but it's not yet available for SL
									sourceObject,
									null
								);
							}
							catch ( Exception ex )
							{
								System.Diagnostics.Debug.WriteLine(
									"An exception was thrown when calling the reset method for the '" + this.PropertyName + "' property: " + ex.ToString() );
							}
							finally
							{
								// Sits in finally so the descriptions and the collapse happen even
								// when the Reset method throws.
								this.UpdateValueDescriptionsAndCollapseItem( propItem );
							}
						}

						break;
					case ValueResetMode.DefaultValueAttribute:

						// Get the value from the default value attribute
						var defaultValueAttribute = propDescriptor.Attributes.OfType<System.ComponentModel.DefaultValueAttribute>().FirstOrDefault();
						if ( defaultValueAttribute != null )
						{
							object defaultValue = defaultValueAttribute.Value;

							SetPropertyValueSafe( propItem, defaultValue );

							this.UpdateValueDescriptionsAndCollapseItem( propItem );
						}
						break;
				}

			} // foreach


			// A merged parent's editor is bound through its own adapter, not the children's, so it
			// is handed the new value explicitly.
			if ( this.IsMergeParent && null != this._bindingAdapter )
				this._bindingAdapter.PushValueToEditor(this.GetPropertyValue(), false);
		}
		#endregion // ResetPropertyValueSafe

		#region SetPropertyValueSafe

		/// <summary>
		/// Writes the value through the descriptor and logs any exception to debug output instead
		/// of throwing.
		/// </summary>
		private void SetPropertyValueSafe(PropertyGridPropertyItem propItem, object value)
		{
			try
			{
				propItem.PropertyDescriptor.SetValue( propItem.SourceObject, value );
			}
			catch ( Exception ex )
			{
				// Best attempt; Fail silently.
				System.Diagnostics.Debug.Write(
					string.Format( "<PropertyGridPropertyItem.SetPropertyValueSafe>\n{0}\n</PropertyGridPropertyItem.SetPropertyValueSafe>",
					ex.ToString() ) );
			}
		} 
		#endregion //SetPropertyValueSafe

		#region UpdateCanCreateExpandableObjectInstance

		private void UpdateCanCreateExpandableObjectInstance(bool isExpandable)
		{
			// Whether or not we can create an instance
			object value = this.GetPropertyValue();
			// All four must hold: the item is expandable, its current value is null, it is
			// writable, and its type has a public parameterless constructor for Activator to use.
			this.CanCreateExpandableObjectInstance = isExpandable && value == null && ! this.IsReadOnly && this.PropertyType.HasPublicParameterlessConstructor();
		}

		#endregion // UpdateCanCreateExpandableObjectInstance

		#region UpdateCanResetValue

		private void UpdateCanResetValue()
		{
			// GetCanResetValue is not consulted while resetting is unsupported.
			bool? canResetValue = null;

			if ( this.IsValueResetSupported == false )
				canResetValue = false;
			else
				canResetValue = this.GetCanResetValue();

			if ( canResetValue.HasValue == false )
				canResetValue = false;

			this.CanResetValue = canResetValue.Value;
		}

		#endregion // UpdateCanResetValue

		#region UpdateDescription

		/// <summary>
		/// A list entry's descriptor text wins when it is non-empty. Otherwise the descriptor's own
		/// description is used; an empty one leaves the current Description untouched.
		/// </summary>
		private void UpdateDescription()
		{
			if ( null != PropertyDescriptor )
			{
				var listPropertyDescriptor = PropertyDescriptor as ListPropertyDescriptor;
				if ( listPropertyDescriptor != null && !string.IsNullOrEmpty( listPropertyDescriptor.Description ) )
				{
					this.Description = listPropertyDescriptor.Description;
					return;
				}

				if ( !string.IsNullOrEmpty( PropertyDescriptor.Description ) )
					this.Description = PropertyDescriptor.Description;
			}
		}

		#endregion // UpdateDescription

		#region UpdateDisplayName

		/// <summary>
		/// Follows the same precedence as UpdateDescription, so an empty display name never
		/// replaces an existing one.
		/// </summary>
		private void UpdateDisplayName()
		{
			if ( null != PropertyDescriptor )
			{
				var listPropertyDescriptor = PropertyDescriptor as ListPropertyDescriptor;
				if ( listPropertyDescriptor != null && !string.IsNullOrEmpty( listPropertyDescriptor.DisplayName ) )
				{
					this.DisplayName = listPropertyDescriptor.DisplayName;
					return;
				}

				if ( !string.IsNullOrEmpty( PropertyDescriptor.DisplayName ) )
					this.DisplayName = PropertyDescriptor.DisplayName;
			}
		}

		#endregion // UpdateDisplayName

		#region UpdateExpandableObjectValueDescription

		private void UpdateExpandableObjectValueDescription(bool isExpandable, object expandableObjectPropertyValue = null)
		{
			// The description is the converter's string form of the value. It is null when the
			// item is not expandable, the converter cannot produce strings, or the conversion
			// throws.
			if (isExpandable && this.Converter.CanConvertTo( typeof(string) ))
			{
				try
				{
					this.ExpandableObjectValueDescription = this.Converter.ConvertToString(expandableObjectPropertyValue);
				}
				catch (Exception)
				{
					this.ExpandableObjectValueDescription = null;
				}
			}
			else
			{
				this.ExpandableObjectValueDescription = null;
			}
		}

		#endregion // UpdateExpandableObjectValueDescription

		#region UpdateIsExpandableResolved

		private void UpdateIsExpandableResolved()
		{
			// An expandable object shows an expander only with a non-null value and no custom
			// editor definition. The property is assigned only when the result actually changes.
			if ( this.PropertyKind.Value == PropertyKindEnum.ExpandableObject )
			{
				bool isExpandableResolved = this.IsExpandable && ( GetPropertyValue() != null ) && ( EditorDefinition == null );

				if ( this.IsExpandableResolved != isExpandableResolved )
					this.IsExpandableResolved = isExpandableResolved;
			}
			else if ( this.IsListTypeProperty )
			{
				// A list shows an expander only when it has entries; an empty list gives false.
				// Values that are not IList leave the flag as it was.
				var listValue = GetPropertyValue() as System.Collections.IList;
				if ( listValue != null )
				{
					this.IsExpandableResolved = ( listValue != null && this.IsExpandable && listValue.Count > 0 && this.EditorDefinition == null );
				}
			}
		}

		#endregion // UpdateIsExpandableResolved

		#region UpdateIsExpandableWithCustomEditor

		private void UpdateIsExpandableWithCustomEditor()
		{
			// Both conditions matter: a custom editor on a directly editable property does not
			// count as expandable.
			this.IsExpandableWithCustomEditor = ( this.IsExpandable && this.EditorDefinition != null );
		}

		#endregion // UpdateIsExpandableWithCustomEditor

		#region UpdateIsValueResetSupported

		private void UpdateIsValueResetSupported()
		{
			this.IsValueResetSupported = this.GetIsValueResetSupported();
		}

		#endregion // UpdateIsValueResetSupported

		#region UpdateListValueDescription
		/// <summary>
		/// When the property declares a TypeConverterAttribute and a value exists, the converter's
		/// string is used alone. Otherwise a literal is chosen by the most specific flag, List,
		/// then Collection, then Enumerable, and followed by the generic argument text. A count
		/// suffix is added for IList or ICollection values; for example, three elements end the
		/// text with ", " plus the count literal and ": 3".
		/// </summary>
		private void UpdateListValueDescription(ListType listType, object listPropertyValue = null)
		{
			string generic = PropertyGridUtilities.GetGenericTypeArgumentsAsString(this.PropertyType);
			string typeDescriptions = string.Empty;
			bool ignoreCollection = false;
			if (listPropertyValue != null && ReflectionExtensions.GetAttribute<System.ComponentModel.TypeConverterAttribute>( this.PropertyDescriptor ) != null && this.Converter.CanConvertTo( typeof( string ) ) ) 
			{
				typeDescriptions = this.Converter.ConvertToString(listPropertyValue);
				ignoreCollection = true;
			}
			else if (listType.HasFlag(ListType.List))
			{
				typeDescriptions = string.Format(PropertyGridUtilities.GetString("ListDescriptionLiteral_List") + "{0}", generic);
			}
			else if (listType.HasFlag(ListType.Collection))
			{
				typeDescriptions = string.Format(PropertyGridUtilities.GetString("ListDescriptionLiteral_Collection") + "{0}", generic);
			}
			else if (listType.HasFlag(ListType.Enumerable))
			{
				typeDescriptions = string.Format(PropertyGridUtilities.GetString("ListDescriptionLiteral_Enumerable") + "{0}", generic);
			}

			// A null argument means "read the current value", so a caller cannot force a
			// description without a count while the property has a value.
			if (listPropertyValue == null)
				listPropertyValue = this.GetPropertyValue();

			string genericCount = string.Empty;
			if (listPropertyValue != null && !ignoreCollection)
			{
				string ending = ", " + PropertyGridUtilities.GetString("ListDescriptionLiteral_Count") + ": {0}"; 
				if (listPropertyValue is System.Collections.IList)
				{
					// The ending of the string
					genericCount = string.Format(ending, ((System.Collections.IList)listPropertyValue).Count);
				}
				else if (listPropertyValue is System.Collections.ICollection)
				{
					genericCount = string.Format(ending, ((System.Collections.ICollection)listPropertyValue).Count);
				}
			}

			this.ListValueDescription = string.Format("{0}{1}", typeDescriptions, genericCount);
		}
		#endregion //UpdateListValueDescription

		#region UpdatePropListFromListEntry
		private void UpdatePropListFromListEntry(object list, object listEntry, Type listEntryType, string propertyName, PropertyGridPropertyItem parentListPropertyItem, List<PropertyGridPropertyItem> propList, System.ComponentModel.PropertyDescriptor underlyingCustomPropertyDescriptorForListEntry)
		{
			// The entry's runtime type wins. A null entry falls back to the list's entry type, and
			// to object when none was resolved.
			Type type = typeof( object );
			if ( listEntry != null )
			{
				type = listEntry.GetType();				
			}
			else if ( listEntryType != null )
			{
				type = listEntryType;
			}

			var child = this.CreatePropertyItemForListEntry(
				list,
				listEntry,
				propertyName,
				type,
				false,
				this,
				this._customListTypeDescriptor,
				underlyingCustomPropertyDescriptorForListEntry );

			propList.Add( child );
		}
		#endregion // UpdatePropListFromListEntry

		#region UpdateValueDescriptionsAndCollapseItem

		private void UpdateValueDescriptionsAndCollapseItem( PropertyGridPropertyItem propItem )
		{
			// The matching description is refreshed from the value just set, and an expanded item
			// is collapsed so that stale child rows go away.
			if ( propItem.PropertyKind.GetValueOrDefault() == PropertyKindEnum.ExpandableObject && propItem.PropertyKind != null )
			{
				propItem.UpdateExpandableObjectValueDescription( propItem.IsExpandableResolved, propItem.GetPropertyValue() );
			}
			else if ( propItem.PropertyKind.GetValueOrDefault() == PropertyKindEnum.List && propItem.PropertyKind != null )
			{
				propItem.UpdateListValueDescription( propItem._listType.Value, propItem.GetPropertyValue() );
			}

			if ( propItem.IsExpandable && propItem.IsExpanded )
				propItem.IsExpanded = false;
		}
		#endregion // UpdateValueDescriptionsAndCollapseItem

		#endregion // Internal Methods

		#region Private Methods

		#region CreateDefaultTypeEditor

		/// <summary>
		/// Checks run in order and the first match wins: expandable object, list, DateTime, Color,
		/// Brush, bool, enum or non-empty standard values, then font types. Brush is compared
		/// exactly, so a property declared as a brush subtype skips it. Then some object-typed
		/// element properties get a text editor, then strings and string-convertible types.
		/// Anything left is shown as read-only text.
		/// </summary>
		private PropertyGridTypeEditorBase CreateDefaultTypeEditor()
		{
			PropertyGridTypeEditorBase editor = null;
			Type propType = this.PropertyType;
			string propName = this.PropertyName;

			if (this._propertyKind.Value == PropertyKindEnum.ExpandableObject)
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridExpandableObjectEditor();
			else if (this._propertyKind.Value == PropertyKindEnum.List)
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridListEditor();
			else if (propType == typeof(DateTime) || propType == typeof(DateTime?))
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridDateTimeEditor();
			else if (propType == typeof(System.Windows.Media.Color))
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridColorEditor();
			else if (propType == typeof(System.Windows.Media.Brush))
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridBrushEditor();
			else if (propType == typeof(bool) || propType == typeof(bool?))
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridBooleanEditor();
			else if (propType.IsEnum || this.AreStandardValuesSupported && this.StandardValues.Count > 0)
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridStandardValuesEditor();
			else if (propType == typeof(System.Windows.Media.FontFamily) ||
				propType == typeof(System.Windows.FontWeight) ||
				propType == typeof(System.Windows.FontStyle) ||
				propType == typeof(System.Windows.FontStretch))
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridFontInfoEditor();

			if (null != editor)
				return editor;

			// some object typed properties of elements are edited as strings
			if (propName == "Content" &&
				(this.SourceObject is System.Windows.Controls.ContentControl || this.SourceObject is System.Windows.Controls.ContentPresenter))
			{
				// Marks that an object-typed value is being edited as text.
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor();
				this.CanEditObjectTypeAsString = true;
			}
			else if (propName == "Tag" && this.SourceObject is System.Windows.FrameworkElement)
			{
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor();
				this.CanEditObjectTypeAsString = true;
			}
			else if (propName == "ToolTip" && this.SourceObject is System.Windows.FrameworkElement)
			{
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor();
				this.CanEditObjectTypeAsString = true;
			}
			else if (propName == "DataContext" && this.SourceObject is System.Windows.FrameworkElement)
			{
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor();
				this.CanEditObjectTypeAsString = true;
			}
			else if (propType == typeof(string) || (this.Converter != null && this.Converter.CanConvertFrom(typeof(string))))
			{
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor();
			}
			else
			{
				// the value cannot be converted from a string so it can only be displayed
				editor = new Synetors.Controls.Editors.Primitives.PropertyGridTextEditor(true);
				// A value that cannot be parsed from text cannot be written back, so the item
				// becomes read-only. Recomputing reset support then gives None, because read-only
				// items cannot reset.
				this.IsReadOnly = true;
				this.UpdateIsValueResetSupported();
			}

			return editor;
		}

		#endregion // CreateDefaultTypeEditor

		#region CreatePropertyItemForListEntry

		/// <summary>
		/// Builds the row for one list entry. The list itself becomes the source object and the
		/// category is empty. IsReadOnly is replaced by the list's own IsReadOnly whenever the list
		/// is an IList. The entry's descriptor is a new ListPropertyDescriptor that holds the entry
		/// value, registered with the parent's list descriptor container.
		/// </summary>
		private PropertyGridPropertyItem CreatePropertyItemForListEntry(
			object list,
			object listEntry,
			string propName,
			Type listEntryType,
			bool isReadOnly,
			PropertyGridPropertyItem parentListItem,
			ListTypeDescriptor listTypeDescriptor,
			System.ComponentModel.PropertyDescriptor underlyingCustomPropertyDescriptorForListEntry)
		{
			PropertyGridPropertyItem entryItem = new PropertyGridPropertyItem(list, propName, string.Empty, listEntryType, isReadOnly, false);

			if (underlyingCustomPropertyDescriptorForListEntry != null && !string.IsNullOrEmpty(underlyingCustomPropertyDescriptorForListEntry.DisplayName))
				entryItem.DisplayName = underlyingCustomPropertyDescriptorForListEntry.DisplayName;
			else
				entryItem.DisplayName = entryItem.PropertyName;

			if (underlyingCustomPropertyDescriptorForListEntry != null && !string.IsNullOrEmpty(underlyingCustomPropertyDescriptorForListEntry.Description))
				entryItem.Description = underlyingCustomPropertyDescriptorForListEntry.Description;

			entryItem.IsListEntry = true;
			entryItem.ParentItem = parentListItem;
			// Removability comes from the parent list, so every entry of the same list agrees.
			entryItem.IsRemoveableFromList = parentListItem.CanRemoveEntriesFromList;

			System.Collections.IList entryList = list as System.Collections.IList;
			if (entryList != null)
				entryItem.IsReadOnly = entryList.IsReadOnly;

			entryItem._propertyDescriptor = listTypeDescriptor.AddProperty(entryItem.PropertyName, listEntry, listEntryType, entryItem, underlyingCustomPropertyDescriptorForListEntry);

			return entryItem;
		}

		#endregion // CreatePropertyItemForListEntry

		#region DisconnectEditorsAndClearChildrenList
		/// <summary>
		/// Walks depth first, disconnecting each child's editor and clearing each level. It returns
		/// the number of rows removed across the whole subtree, so callers can drop exactly that
		/// many rows after this one in the flat list.
		/// </summary>
		private int DisconnectEditorsAndClearChildrenList()
		{
			// We want to traverse the entire hierarchy and disconnect all editors there and clear the ChildrenList.

			int totalNum = 0;
			foreach ( PropertyGridPropertyItem child in ChildrenInternal )
			{
				child.DisconnectEditor();
				totalNum += child.DisconnectEditorsAndClearChildrenList();
			}

			int numDirectChildren = ChildrenInternal.Count;
			ChildrenInternal.Clear();

			return totalNum + numDirectChildren;
		}
		#endregion // DisconnectEditorsAndClearChildrenList

		#region FindLastChildItem
		/// <summary>
		/// Scans forward from this row while rows nest deeper. For example, with this row at index
		/// 4 on level 1, rows 5 and 6 on levels 2 and 3, and row 7 on level 1, it returns row 6. A
		/// row that is not a property item also ends the scan.
		/// </summary>
		private PropertyGridPropertyItem FindLastChildItem(List<PropertyGridPropertyItem> children)
		{
			FlatItemList flatItemList = this.PropertyGrid.FlatItemList;
			// Get the current item's index in the FlatItemList
			int currentIndexInFlatList = flatItemList.IndexOf(this);
			int nestingLevel = this.NestingLevel;
			PropertyGridPropertyItem lastItem = this;
			for ( int i = currentIndexInFlatList + 1; i < flatItemList.Count; i++ )
			{
				PropertyGridPropertyItem currentItem = flatItemList[i] as PropertyGridPropertyItem;
				if ( currentItem == null ||
					currentItem.NestingLevel <= nestingLevel ) // Stop when we get to the next item at the same nesting level
					break;
				lastItem = currentItem;
			}

			return lastItem;
		}
		#endregion //FindLastChildItem

		#endregion // Private Methods

		#endregion //Methods

		#region Classes

		#region Enums

		#region ValueResetMode
        /// <summary>
        /// How GetIsValueResetSupported found the property can be reset: not at all, by a
        /// DefaultValueAttribute, or by a public Reset method on the source.
        /// </summary>
        private enum ValueResetMode
        {
            None,

            DefaultValueAttribute,
            
			PropertyDescriptor
		} 
		#endregion //ValueResetMode	
    
		#endregion // Enums

		#region ListTypeDescriptor

		/// <summary>
		/// Collects the descriptors made for list entries in creation order. Attribute filters are
		/// ignored and no events are exposed.
		/// </summary>
		private class ListTypeDescriptor : System.ComponentModel.CustomTypeDescriptor
		{
			#region Member Variables

			private readonly System.Collections.Generic.ICollection<System.ComponentModel.PropertyDescriptor>
				_propertyDescriptors = new System.Collections.Generic.List<System.ComponentModel.PropertyDescriptor>();

			#endregion // Member Variables

			#region Constructor

			internal ListTypeDescriptor()
			{}

			#endregion // Constructor

			#region Base class overrides

			public override System.ComponentModel.PropertyDescriptorCollection GetProperties()
			{
				// Takes a snapshot array, so later additions do not change a collection already
				// handed out.
				return new System.ComponentModel.PropertyDescriptorCollection(_propertyDescriptors.ToArray());
			}

			public override System.ComponentModel.PropertyDescriptorCollection GetProperties(Attribute[] attributes)
			{
				return this.GetProperties();
			}

			public override System.ComponentModel.EventDescriptorCollection GetEvents()
			{
				return null;
			}

			public override System.ComponentModel.EventDescriptorCollection GetEvents(Attribute[] attributes)
			{
				return null;
			}

			#endregion // Base class overrides

			#region Public Methods

				#region AddProperty

			/// <summary>
			/// Appends a new descriptor for each call without checking for an existing one with the
			/// same name.
			/// </summary>
			public ListPropertyDescriptor AddProperty(
				string name,
				object value,
				Type type,
				PropertyGridPropertyItem underlyingPropertyItem,
				System.ComponentModel.PropertyDescriptor underlyingCustomPropertyDescriptorForListEntry)
			{
				var descriptor = new ListPropertyDescriptor( name, value, type, underlyingPropertyItem, underlyingCustomPropertyDescriptorForListEntry);

				_propertyDescriptors.Add(descriptor);

				return descriptor;
			}

			#endregion // AddProperty

			#endregion // Public Methods

		} // class ListTypeDescriptor

		#endregion // ListTypeDescriptor

		#region ListPropertyDescriptor

		/// <summary>
		/// Stands in for one list entry by holding the entry value itself. Reads return the stored
		/// value, and writes store it and forward it through the entry item's binding adapter. The
		/// component argument passed to these members is not used.
		/// </summary>
		private class ListPropertyDescriptor : System.ComponentModel.PropertyDescriptor
		{
			#region Member variables

			private object _value;
			private Type _type;
			private PropertyGridPropertyItem _underlyingPropertyItem;
			private System.ComponentModel.PropertyDescriptor _underlyingCustomPropertyDescriptorForListEntry;

			#endregion // Member variables

			#region Constructor

			public ListPropertyDescriptor(
				string name,
				object value,
				Type type,
				PropertyGridPropertyItem underlyingPropertyItem,
				System.ComponentModel.PropertyDescriptor underlyingCustomPropertyDescriptorForListEntry)
				: base(name, null)
			{
				_value = value;
				_type = type;
				_underlyingPropertyItem = underlyingPropertyItem;
				_underlyingCustomPropertyDescriptorForListEntry = underlyingCustomPropertyDescriptorForListEntry;
			}

			#endregion // Constructor

			public override string Description 
			{  
				// A custom descriptor from the list, when present, supplies the text even if it is
				// empty; otherwise the base implementation answers.
				get 
				{ 
					if (_underlyingCustomPropertyDescriptorForListEntry != null)
						return _underlyingCustomPropertyDescriptorForListEntry.Description;
					return base.Description; 
				} 
			}

			public override string DisplayName
			{
				get
				{
					if (_underlyingCustomPropertyDescriptorForListEntry != null)
						return _underlyingCustomPropertyDescriptorForListEntry.DisplayName;
					return base.DisplayName;
				}
			}

			/// <summary>
			/// Resettable when the stored value differs from its type's default. For example, an
			/// int entry holding 5 gives true and one holding 0 gives false; for reference types
			/// the default is null.
			/// </summary>
			public override bool CanResetValue( object component )
			{
				return !object.Equals( _value, GetDefaultValue() );
			}

			public override Type ComponentType
			{
				// Reports the type of the source object of the parent property item, whose
				// property holds the list. It throws when the entry has no property-item parent.
				get
				{
					var expectedParent = _underlyingPropertyItem.ParentItem as PropertyGridPropertyItem;
					if(expectedParent != null)
						return expectedParent.SourceObject.GetType();

					throw new System.InvalidOperationException("Synetors.Controls.Editors.ListPropertyDescriptor.ComponentType cannot find a valid parent property item that represents the containing list!");
				}
			}

			/// <summary>
			/// Returns the stored value for any component, so the value stays readable regardless
			/// of the object passed in.
			/// </summary>
			public override object GetValue( object component )
			{
				return _value;
			}

			public override bool IsReadOnly
			{
				// Always writable at this level; an entry's read-only state is kept on its
				// property item instead.
				get { return false; }
			}

			public override Type PropertyType
			{
				get { return _type; }
			}

			public override void ResetValue( object component )
			{
				SetValue( component, GetDefaultValue() );
			}

			public override void SetValue( object component, object value )
			{
				// The value is stored first so reads see it, then forwarded to the source when the
				// entry's editor has a connected adapter.
				_value = value;
				if ( _underlyingPropertyItem != null && _underlyingPropertyItem._bindingAdapter != null)
					_underlyingPropertyItem._bindingAdapter.PushValueToSource(value);
			}

			public override bool ShouldSerializeValue( object component )
			{
				// Entries are never reported as needing serialization.
				return false;
			}

			public override void AddValueChanged( object component, EventHandler handler )
			{
				base.AddValueChanged( component, handler );
			}

			private object GetDefaultValue()
			{
				object val;
				// Value types default to an instance made by Activator, or null if that throws;
				// reference types default to null.
				if ( _type.IsValueType )
				{
					try
					{
						val = Activator.CreateInstance( _type );
					}
					catch ( Exception )
					{
						val = null;
					}
				}
				else
				{
					return null;
				}
				return val;
			}

			/// <summary>
			/// Updates the stored value without pushing it anywhere. OnPropertyValueChanged uses it
			/// to catch up after the source changed.
			/// </summary>
			internal void UpdateValue( object value )
			{
				_value = value;
			}
		} // class ListPropertyDescriptor 

		#endregion // ListPropertyDescriptor

		#region PropertyItemTypeDescriptorContext

		/// <summary>
		/// A minimal context handed to the converter. It exposes the item's source object and
		/// descriptor, with no container or services, and a change notification that reports false.
		/// </summary>
		private class PropertyItemTypeDescriptorContext : IServiceProvider, System.ComponentModel.ITypeDescriptorContext
		{
			#region Member Variables

			private PropertyGridPropertyItem _propertyItem;

			#endregion // Member Variables

			#region Constructor

			internal PropertyItemTypeDescriptorContext(PropertyGridPropertyItem propertyItem)
			{
				CoreUtilities.ValidateNotNull(propertyItem, "propertyItem");
				_propertyItem = propertyItem;

			}

			#endregion // Constructor

			#region Public Properties

			/// <summary>
			/// Gets the container of this context; there is none.
			/// </summary>
			public System.ComponentModel.IContainer Container
			{
				get { return null; }
			}

			/// <summary>
			/// Gets the property editor's source object.
			/// </summary>
			public object Instance
			{
				// For a merged parent this resolves to the first child's source object.
				get { return _propertyItem.SourceObject; }
			}

			#endregion // Public Properties

			#region Public methods

			public void OnComponentChanged()
			{ }

			public bool OnComponentChanging()
			{
				return false;
			}


			public System.ComponentModel.PropertyDescriptor PropertyDescriptor
			{
				get { return _propertyItem.PropertyDescriptor; }
			}

			public object GetService(Type serviceType)
			{
				return null;
			}

			#endregion // Public methods
		} 

		#endregion // PropertyItemTypeDescriptorContext

		#region NonEditablePropertyValueChangedSink

		/// <summary>
		/// Follows the source property for items that are not directly editable and have no binding
		/// adapter. A source with INotifyPropertyChanged is subscribed to; otherwise a
		/// dependency-object source gets a one-way binding into SourcePropertyValue. A list value
		/// also gets its own collection or Count listener.
		/// </summary>
		private class NonEditablePropertyValueChangedSink : System.Windows.DependencyObject, IDisposable
		{
			#region Member Variables

			private PropertyGridPropertyItem _propertyItem;
			private bool _ignoreBoundPropertyValueChanged;

			private bool _listeningToPropertyValuePropertyChanged;
			private bool _listeningToCollectionChanged;
			private bool _listeningToListPropertyChanged;
			private object _listInstance;

			#endregion // Member Variables

			#region Constructor

			internal NonEditablePropertyValueChangedSink(PropertyGridPropertyItem propertyItem)
			{
				CoreUtilities.ValidateNotNull(propertyItem, "propertyItem");
				CoreUtilities.ValidateNotNull(propertyItem.SourceObject, "SourceObject");

				// A directly editable item leaves the sink inert, with no item stored and no
				// listeners attached.
				if (propertyItem.IsDirectlyEditable)
					return;

				_propertyItem = propertyItem;

				System.ComponentModel.INotifyPropertyChanged notifier = propertyItem.SourceObject as System.ComponentModel.INotifyPropertyChanged;
				if (null != notifier)
				{
					_listeningToPropertyValuePropertyChanged = true;
					notifier.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnPropertyValueChanged);
				}
				else if (propertyItem.SourceObject is System.Windows.DependencyObject)
				{
					System.Windows.Data.Binding binding = new System.Windows.Data.Binding();
					binding.Source = propertyItem.SourceObject;
					binding.Path = propertyItem.PropertyPathForBinding;
					binding.Mode = System.Windows.Data.BindingMode.OneWay;

					// Setting the binding transfers the current value at once, which would fire
					// the change callback; the flag skips that first notification.
					_ignoreBoundPropertyValueChanged = true;
					try
					{
						System.Windows.Data.BindingOperations.SetBinding(this, SourcePropertyValueProperty, binding);
					}
					finally
					{
						_ignoreBoundPropertyValueChanged = false;
					}
				}

				if (propertyItem.IsListTypeProperty)
					this.SetupListListener();
			}

			#endregion // Constructor

			#region SourcePropertyValue

			/// <summary>
			/// Identifies the <see cref="SourcePropertyValue"/> dependency property
			/// </summary>
			public static readonly System.Windows.DependencyProperty SourcePropertyValueProperty = System.Windows.DependencyProperty.Register("SourcePropertyValue",
				typeof(object), typeof(NonEditablePropertyValueChangedSink), new System.Windows.PropertyMetadata(null, OnSourcePropertyValuePropertyChanged));

			/// <summary>
			/// Copies the bound value into the item without writing it back, then runs the item's
			/// value-changed refresh.
			/// </summary>
			private static void OnSourcePropertyValuePropertyChanged(System.Windows.DependencyObject o, System.Windows.DependencyPropertyChangedEventArgs e)
			{
				NonEditablePropertyValueChangedSink ins = o as NonEditablePropertyValueChangedSink;

				if (!ins._ignoreBoundPropertyValueChanged)
				{
					var propertyItem = ins._propertyItem;
					// since we do not give a PropertyChanged event for this property updating the Value itself does the trick
					// without feedback issues
					propertyItem.SetValueInternal(e.NewValue);
					propertyItem.OnPropertyValueChanged();
				}
			}

			/// <summary>
			/// Contains the value of the property per the binding
			/// </summary>
			public object SourcePropertyValue
			{
				get { return this.GetValue(SourcePropertyValueProperty); }
				set { this.SetValue(SourcePropertyValueProperty, value); }
			}
			#endregion //SourcePropertyValue

			#region Methods

				#region DisconnectListListener

			/// <summary>
			/// Handlers are removed with newly built delegates, which compare equal to the ones
			/// added because they share target and method. The listening flags are cleared only
			/// once a removal has happened.
			/// </summary>
			private void DisconnectListListener()
			{
				if (null == _listInstance)
					return;

				if (_listeningToCollectionChanged)
				{
					System.Collections.Specialized.INotifyCollectionChanged notifier = _listInstance as System.Collections.Specialized.INotifyCollectionChanged;
					if (null != notifier)
					{
						notifier.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(OnCollectionChanged);
						_listeningToCollectionChanged = false;
					}
				}

				if (_listeningToListPropertyChanged)
				{
					System.ComponentModel.INotifyPropertyChanged notifier = _listInstance as System.ComponentModel.INotifyPropertyChanged;
					if (null != notifier)
					{
						notifier.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnListPropertyChanged);
						_listeningToListPropertyChanged = false;
					}
				}
			}
				#endregion // DisconnectListListener

			private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
			{
				this.ProcessListContentsChanged();
			}

			private void OnListPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
			{
				// Only Count changes are treated as content changes.
				if (e.PropertyName == "Count")
					this.ProcessListContentsChanged();
			}

			/// <summary>
			/// Reacts only to the watched property's name. The item's value is refreshed from the
			/// source first; an expanded item is then collapsed and expanded again so its child
			/// rows are rebuilt.
			/// </summary>
			private void OnPropertyValueChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
			{
				var propertyItem = _propertyItem;
				if (e.PropertyName == propertyItem.PropertyName)
				{
					propertyItem.SetValueInternal(propertyItem.GetPropertyValue());
					propertyItem.OnPropertyValueChanged();

					if (propertyItem.IsExpandableResolved)
					{
						//reset the IsExpanded so that the display name and value are updated
						if ( propertyItem.IsExpanded )
						{
							propertyItem.IsExpanded = false;
							propertyItem.IsExpanded = true;
						}

						propertyItem.UpdateExpandableObjectValueDescription(propertyItem.IsExpandableResolved, propertyItem.GetPropertyValue());
					}

					if (propertyItem.IsListTypeProperty)
					{
						// to get the listwatching proper
						this.SetupListListener();

						propertyItem.UpdateListValueDescription(propertyItem._listType.Value, propertyItem.GetPropertyValue());
					}
				}
			}

			/// <summary>
			/// Rebuilds visible entry rows by collapsing and re-expanding, then refreshes the count
			/// shown in the description.
			/// </summary>
			private void ProcessListContentsChanged()
			{
				var propertyItem = _propertyItem;

				if (propertyItem.IsExpanded)
				{
					propertyItem.IsExpanded = false;
					propertyItem.IsExpanded = true;
				}

				propertyItem.UpdateListValueDescription(propertyItem._listType.Value, propertyItem.GetPropertyValue());
			}


			/// <summary>
			/// Moves the list listener to the current value. INotifyCollectionChanged is preferred
			/// over INotifyPropertyChanged, and a list offering neither is not watched.
			/// </summary>
			private void SetupListListener()
			{
				// This method will watch for expanded, editable lists and apply CollectionChanged or 
				// PropertyChanged listeners 
				if (!_propertyItem.IsListTypeProperty)
					return;

				// make sure we dont have two listeners
				this.DisconnectListListener();

				object value = _propertyItem.GetPropertyValue();

				System.Collections.Specialized.INotifyCollectionChanged ncc = value as System.Collections.Specialized.INotifyCollectionChanged;

				if (ncc != null)
				{
					_listeningToCollectionChanged = true;
					_listInstance = value;
					ncc.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(OnCollectionChanged);
					return;
				}

				System.ComponentModel.INotifyPropertyChanged npc = value as System.ComponentModel.INotifyPropertyChanged;
				if (npc != null)
				{
					_listeningToListPropertyChanged = true;
					_listInstance = value;
					npc.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(OnListPropertyChanged);
					return;
				}
			}

			#endregion // Methods

			#region IDisposable implementation

			/// <summary>
			/// The binding is cleared under the ignore flag so that the value reset it causes does
			/// not reach the item. Both event subscriptions are then removed.
			/// </summary>
			public void Dispose()
			{
				// remove the binding
				_ignoreBoundPropertyValueChanged = true;
				try
				{
					System.Windows.Data.BindingOperations.ClearBinding(this, SourcePropertyValueProperty);
				}
				finally
				{
					_ignoreBoundPropertyValueChanged = false;
				}

				if(_listeningToPropertyValuePropertyChanged)
				{
					System.ComponentModel.INotifyPropertyChanged notifier = _propertyItem.SourceObject as System.ComponentModel.INotifyPropertyChanged;
					if (null != notifier)
					{
						notifier.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(OnPropertyValueChanged);
						_listeningToPropertyValuePropertyChanged = false;
					}
				}

				this.DisconnectListListener();
			}

			#endregion //IDisposable implementation
		}

		#endregion // NonEditablePropertyValueChangedSink

		#endregion

	}
}
