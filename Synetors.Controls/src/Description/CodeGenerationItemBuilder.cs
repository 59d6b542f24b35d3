/*
 * Collects the property values of one described object and later writes them out as generated code
 * through a CodeGeneratingComponentRendererCodeEmitter. The renderer adapter creates one builder
 * per object and feeds it values through SetPropertyValue, OnPendingRef and ResetPropertyValue. A
 * value can itself be a builder, so nested objects form a tree, and nested builders reach the
 * emitter as sub-property values. Emit resolves a name for the item, opens the type, writes simple
 * properties in a first pass and complex ones as sub-properties in a second, then closes the type.
 * Type names and package names come from the target platform and from special metadata entries in
 * the TypeDescriptionContext.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Description;

namespace Synetors.Controls.Description
{
	/// <summary>
	/// Component Builder
	/// </summary>
	internal class CodeGenerationItemBuilder
	{
		/// <summary>
		/// _context supplies metadata lookups by type and property name, _platform selects the
		/// naming rules, and _type is the description type name rather than the platform type name.
		/// </summary>
		TypeDescriptionContext _context;
		CodeGenerationTargetPlatforms _platform;
		string _type;
		/// <summary>
		/// Only passed on, unchanged, to builders created for nested properties.
		/// </summary>
		object _container;

		/// <summary>
		/// Returns the "name" value when present, else the "Name" value, else null; lowercase is
		/// checked last, so it wins when both are set. The stored value must be a string or the
		/// cast throws.
		/// </summary>
		public string GetNameIfPresent() {
			string localName = null;

			if (GetPropertyValue("Name") != null)
			{
				localName = (string)GetPropertyValue("Name");
			}

			if (GetPropertyValue("name") != null) {
			    localName = (string)GetPropertyValue("name");
			}

			if (localName != null)
			{
			    return localName;
			}
			return null;
		}

		/// <summary>
		/// _propertiesList records the order in which properties were first set, and that order
		/// becomes the emit order; _properties holds the current value of each. Every method here
		/// that adds or removes a key updates both, so they always hold the same names.
		/// </summary>
		List<string> _propertiesList = new List<string>();
		Dictionary<string, CodeGenerationItemBuilderPropertyInfo> _properties = new Dictionary<string, CodeGenerationItemBuilderPropertyInfo>();
		public CodeGenerationItemBuilder(CodeGenerationTargetPlatforms platform, string type, TypeDescriptionContext context, object container)
		{
			_platform = platform;
			_type = type;
			_context = context;
			_container = container;
		}

		/// <summary>
		/// Builds an empty builder for one segment of a dotted path. The child's type comes from
		/// this builder's metadata for the property, so that metadata must exist; platform, context
		/// and container are shared with the parent.
		/// </summary>
		internal CodeGenerationItemBuilder CreateSubObjectForProperty(string propertyName)
		{
			TypeDescriptionMetadata propertyMetadata = _context.GetMetadata(this._type, propertyName);
			return new CodeGenerationItemBuilder(_platform, GetTypeName(propertyMetadata), _context, _container);
		}

		/// <summary>
		/// Prefers the external type name and falls back to the specific type when no external name
		/// is set.
		/// </summary>
		internal string GetTypeName(TypeDescriptionMetadata metadata)
		{
			if (metadata.SpecificExternalType == null)
			{
				return metadata.SpecificType;
			}
			return metadata.SpecificExternalType;
		}

		/// <summary>
		/// Replacing an existing property keeps its original position: setting A, then B, then A
		/// again leaves the order A, B with A's newest value.
		/// </summary>
		public void SetPropertyValue(string propertyName, TypeDescriptionMetadata propertyMetadata, object value, DescriptionRef sourceRef)
		{
			if (!_properties.ContainsKey(propertyName))
			{
				_propertiesList.Add(propertyName);
			}

			_properties[propertyName] = new CodeGenerationItemBuilderPropertyInfo() { MetaData=propertyMetadata, Value = value, SourceRef=sourceRef };
		}

		/// <summary>
		/// Marks a property as filled from a reference. An existing value is kept while metadata
		/// and sourceRef are replaced; a new property gets a null value, so GetPropertyValue
		/// returns null until the property is set.
		/// </summary>
		public void OnPendingRef(string propertyName, TypeDescriptionMetadata propertyMetadata, DescriptionRef sourceRef)
		{
			object value = null;
			if (!_properties.ContainsKey(propertyName))
			{
				_propertiesList.Add(propertyName);
			}

			// Runs after the list update but before the dictionary write, so it still tells
			// whether the property existed beforehand.
			if (_properties.ContainsKey(propertyName))
			{
				value = _properties[propertyName].Value;
			}

			_properties[propertyName] = new CodeGenerationItemBuilderPropertyInfo() { MetaData = propertyMetadata, Value = value, SourceRef = sourceRef };
		}

		/// <summary>
		/// Removing the entry makes GetPropertyValue return null. It is also removed from
		/// _propertiesList, so if the property is set again later it moves to the end of the emit
		/// order.
		/// </summary>
		internal void ResetPropertyValue(string propertyName, TypeDescriptionMetadata propertyMetadata)
		{
			if (_properties.ContainsKey(propertyName))
			{
				_properties.Remove(propertyName);
				_propertiesList.Remove(propertyName);
			}
		}

		internal object GetPropertyValue(string propertyName)
		{
			if (_properties.ContainsKey(propertyName)) {
				return _properties[propertyName].Value;
			}
			return null;
		}

		/// <summary>
		/// Read only when Emit runs with isRoot true and the item has neither a "Name" nor a "name"
		/// property.
		/// </summary>
		public string SuggestedRootName { get; set; }

		/// <summary>
		/// A name pushed before BeginType is popped after EndType, so the emitter's current name
		/// covers the whole type. The package name is set only for the root item.
		/// </summary>
		internal void Emit(CodeGeneratingComponentRendererCodeEmitter emitter, bool isRoot)
		{
			string itemType = GetItemType();
			if (isRoot)
			{
				string packageName = GetPackageName();
				emitter.PackageName = packageName;
			}

			bool cameoName = false;
			bool autoName = false;

			// Name order: "Name", then "name", then the suggested root name, then a generated
			// name. Presence is tested with ContainsKey, so a stored null value still wins and is
			// pushed.
			if (_properties.ContainsKey("Name"))
			{
				cameoName = true;
				emitter.PushName((string)_properties["Name"].Value);
			} else if (_properties.ContainsKey("name")) {
				cameoName = true;
				emitter.PushName((string)_properties["name"].Value);
			} else if (isRoot && this.SuggestedRootName != null)
			{
				cameoName = true;
				emitter.PushName(this.SuggestedRootName);
			} else if (NeedsAutoName(_context, emitter)) {
				// no name exists. When a reference wants the name, we need to provide one.
				autoName = true;
				// The generated name is stored back as a property with null metadata, in the
				// casing the emitter uses, so the first pass emits it as a simple value. It stays
				// on the builder after Emit returns.
				emitter.PushAutoName(itemType);
				if (emitter.UsesCamelProperties) {
					this._propertiesList.Add("name");
					this._properties.Add("name", new CodeGenerationItemBuilderPropertyInfo() { Value = emitter.CurrentName});
				} else {
					this._propertiesList.Add("Name");
					this._properties.Add("Name", new CodeGenerationItemBuilderPropertyInfo() { Value = emitter.CurrentName});
				}
			}

			emitter.BeginType(GetPlatformItemType(), _type, _context);

			// Simple properties all come before sub-properties, each pass numbered from zero in
			// first-set order, and skipped properties use no index. Example: Width (Number),
			// Series (IList), Title (String) give EmitProperty 0 for Width and 1 for Title, then
			// EmitSubProperty 0 for Series and EndSubProperties(1).
			int i = 0;
			foreach (string prop in _propertiesList)
			{
				CodeGenerationItemBuilderPropertyInfo val = _properties[prop];

				if (emitter.ShouldSkipEmitProperty(prop, val, _context))
				{
					continue;
				}

				if (IsSimpleValue(emitter, prop, val))
				{
					emitter.EmitProperty(i, prop, val, _context);
					i++;
				} 
			}

			emitter.StartSubProperties();

			int subi = 0;
			// Uses the same skip test and the negated simplicity test, so each non-skipped
			// property goes to exactly one pass as long as the emitter answers the same way both
			// times.
			foreach (string prop in _propertiesList)
			{
				CodeGenerationItemBuilderPropertyInfo val = _properties[prop];

				if (emitter.ShouldSkipEmitProperty(prop, val, _context))
				{
					continue;
				}

				if (!IsSimpleValue(emitter, prop, val))
				{
					emitter.EmitSubProperty(subi, prop, val, _context);
					subi++;
				}
			}

			emitter.EndSubProperties(subi);
			
			emitter.EndType(itemType);

			// At most one flag is set, matching the branch that pushed a name; when neither is
			// set, nothing was pushed and nothing is popped.
			if (cameoName) 
			{
				emitter.PopName();
			}
			else if (autoName)
			{
				emitter.PopAutoName();
			}

		}

		/// <summary>
		/// React types with "__tagNameWC" metadata never get a generated name. Otherwise one is
		/// needed when the emitter always wants one, or when the emitter reports any property value
		/// as a binding.
		/// </summary>
		protected virtual bool NeedsAutoName(TypeDescriptionContext context, CodeGeneratingComponentRendererCodeEmitter emitter)
		{
			if (_platform == CodeGenerationTargetPlatforms.React && _context.GetMetadata(_type, "__tagNameWC") != null)
			{
				return false;
			}

			if (emitter.AlwaysNeedsAutoName)
			{
				return true;
			}

			foreach (string prop in _propertiesList) {
				CodeGenerationItemBuilderPropertyInfo val = _properties[prop];

				if (emitter.IsBinding(context, val))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// An array counts as simple when none of its elements is a nested builder, so an empty
		/// array is simple. The value must be an object[] for the cast to succeed.
		/// </summary>
		bool IsSimpleArrayType(CodeGenerationItemBuilderPropertyInfo val)
		{
			object[] objArr = (object[])val.Value;
			foreach (object objVal in objArr)
			{
				if (objVal is CodeGenerationItemBuilder)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Chooses the pass for a property: true means the emitter writes it inline, false means it
		/// becomes a sub-property. A null-metadata property named "name" in any casing is simple,
		/// which covers the generated name from Emit.
		/// </summary>
		bool IsSimpleValue(CodeGeneratingComponentRendererCodeEmitter emitter, string prop, CodeGenerationItemBuilderPropertyInfo val)
		{
			if (val.MetaData == null)
			{
				if (prop.ToLower() == "name")
				{
					return true;
				}
			}
			switch (val.MetaData.KnownType)
			{
			case TypeDescriptionWellKnownType.Array:
				// Outside code-behind output every array is simple; in code-behind output it
				// depends on whether the array holds builders.
				if (!emitter.IsCodeBehind)
				{
					return true;
				}
				return IsSimpleArrayType(val);
			case TypeDescriptionWellKnownType.Boolean:
				return true;
			// A null brush or a SolidColorBrush is simple; any other brush value becomes a
			// sub-property.
			case TypeDescriptionWellKnownType.Brush:
				{
					if (val.Value == null)
					{
						return true;
					}
					if (val.Value is System.Windows.Media.SolidColorBrush)
					{
						return true;
					}
					return false;
				}
			case TypeDescriptionWellKnownType.BrushCollection:
				return true;
			case TypeDescriptionWellKnownType.DoubleCollection:
				return true;
			case TypeDescriptionWellKnownType.Collection:
				if (emitter.MustSetInCode(_context, val))
				{
					return true;
				}
				return false;
			case TypeDescriptionWellKnownType.Color:
				return true;
			case TypeDescriptionWellKnownType.ColorCollection:
				return true;
			case TypeDescriptionWellKnownType.DataRef:
				return true;
			case TypeDescriptionWellKnownType.TemplateRef:
				return true;
			case TypeDescriptionWellKnownType.DataTemplate:
				return false;
			case TypeDescriptionWellKnownType.Date:
				return true;
			case TypeDescriptionWellKnownType.EventRef:
				return true;
			// An exported type is simple when the emitter must set it in code, when its external
			// type is "string", or when it comes from a reference; otherwise it becomes a
			// sub-property.
			case TypeDescriptionWellKnownType.ExportedType:
				if (emitter.MustSetInCode(_context, val))
				{
					return true;
				}
				if (val.MetaData.SpecificExternalType == "string")
				{
					return true;
				}
				if (val.SourceRef != null)
				{
					return true;
				}
				return false;
			case TypeDescriptionWellKnownType.IList:
				return false;
			case TypeDescriptionWellKnownType.MethodRef:
				return true;
			case TypeDescriptionWellKnownType.Number:
				return true;
			case TypeDescriptionWellKnownType.Pixel:
				return true;
			case TypeDescriptionWellKnownType.Point:
				return true;
			case TypeDescriptionWellKnownType.PixelPoint:
				return true;
			case TypeDescriptionWellKnownType.Rect:
				return true;
			case TypeDescriptionWellKnownType.PixelRect:
				return true;
			case TypeDescriptionWellKnownType.Size:
				return true;
			case TypeDescriptionWellKnownType.PixelSize:
				return true;
			case TypeDescriptionWellKnownType.String:
				return true;
			case TypeDescriptionWellKnownType.TimeSpan:
				return true;
			case TypeDescriptionWellKnownType.Unknown:
				return true;
			case TypeDescriptionWellKnownType.Void:
				return false;
			default:
				return false;
			}
		}

		internal string GetPlatformItemType()
		{
			return GetItemType();
		}

		/// <summary>
		/// Gives derived classes the raw description type name, as opposed to the platform name
		/// from GetItemType.
		/// </summary>
		protected string OriginalType
		{
			get
			{
				return _type;
			}
		}

		/// <summary>
		/// WPF and Windows Forms use the last segment of the "_qualifiedName" metadata with no
		/// prefix or suffix, so "A.B.Chart" gives "Chart"; without that metadata the raw type is
		/// returned unchanged.
		/// </summary>
		internal static string GetItemTypeHelper(CodeGenerationTargetPlatforms platform, string type, TypeDescriptionContext context, string componentPrefix, string componentSuffix)
		{
			// this would be a normal grid builder for generation on desktop

			if (platform == CodeGenerationTargetPlatforms.WPF || platform == CodeGenerationTargetPlatforms.WindowsForms)
			{
				// remove everything but last part of namespace
				TypeDescriptionMetadata refMetadata = context.GetMetadata(type, "_qualifiedName");
				if (refMetadata != null) {
					string refType = refMetadata.SpecificExternalType;
					// A name without dots is returned whole.
					int lastIndexOf = refType.LastIndexOf(".");
					if (lastIndexOf >= 0)
						return refType.Substring(lastIndexOf + 1);
					return refType;
				}
				return type;
			}

			// Web platforms prefer the "__qualifiedNameTS" name. In every remaining case the
			// prefix is added, and the suffix too unless "__skipSuffix" metadata exists; for
			// Angular, a type "Grid" without metadata becomes the Angular prefix followed by
			// "Grid" and "Component".
			if (
				platform == CodeGenerationTargetPlatforms.Blazor ||
				platform == CodeGenerationTargetPlatforms.React ||
				platform == CodeGenerationTargetPlatforms.Angular ||
				platform == CodeGenerationTargetPlatforms.WebComponents) {
				if (context.GetMetadata(type, "__qualifiedNameTS") != null)
				{
					TypeDescriptionMetadata meta = context.GetMetadata(type, "__qualifiedNameTS");
					if (context.GetMetadata(type, "__skipSuffix") != null)
					{
						return componentPrefix + meta.SpecificExternalType;
					}
					return componentPrefix + meta.SpecificExternalType + componentSuffix;
				}
			}

			if (context.GetMetadata(type, "__skipSuffix") != null)
			{
				return componentPrefix + type;
			}
			return componentPrefix + type + componentSuffix;
		}

		internal string GetItemType()
		{
			return GetItemTypeHelper(_platform, _type, _context, ComponentPrefix, ComponentSuffix);
		}

		/// <summary>
		/// A "_qualifiedName" with three or more segments wins: the second-to-last segment,
		/// lowercased, is the package, and "grids" maps to "data-grids". So
		/// "X.Controls.Grids.DataGrid" yields "data-grids" and "X.Charts.Legend" yields "charts".
		/// Shorter names fall through to the web package metadata, then the legend case, then
		/// "core".
		/// </summary>
		string GetPackageName()
		{
			// remove everything but last part of namespace
			TypeDescriptionMetadata nameMetadata = _context.GetMetadata(_type, "_qualifiedName");
			if (nameMetadata != null)
			{
				string[] typeParts = nameMetadata.SpecificExternalType.Split('.');

				if (typeParts.Length > 2)
				{
					if (typeParts[typeParts.Length - 2].ToLower() == "grids")
					{
						return "data-grids";
					}

					return typeParts[typeParts.Length - 2].ToLower();
				}
			}

			if (_platform == CodeGenerationTargetPlatforms.Angular ||
				_platform == CodeGenerationTargetPlatforms.WebComponents || 
				_platform == CodeGenerationTargetPlatforms.React || 
				_platform == CodeGenerationTargetPlatforms.Blazor)
			{
				nameMetadata = _context.GetMetadata(_type, "__packageNameWC");
				if (nameMetadata != null)
				{
					
					return nameMetadata.SpecificExternalType;
				}
			}

			if (_type == "Legend" || _type == "ItemLegend")
			{
				return "charts";
			}

			return "core";
		}

		/// <summary>
		/// Virtual, so derived builders can supply another prefix; platforms missing from the
		/// switch get an empty prefix.
		/// </summary>
		protected virtual string ComponentPrefix
		{
			get
			{
				switch (_platform)
				{
				case CodeGenerationTargetPlatforms.Angular:
					return "Igx";
				case CodeGenerationTargetPlatforms.React:
					return "Igr";
				case CodeGenerationTargetPlatforms.WebComponents:
					return "Igc";
				case CodeGenerationTargetPlatforms.WindowsForms:
					return "Ultra";
				case CodeGenerationTargetPlatforms.WPF:
					return "Xam";
				case CodeGenerationTargetPlatforms.GTK:
					return "Igg";
				case CodeGenerationTargetPlatforms.Blazor:
					return "Igb";
				case CodeGenerationTargetPlatforms.Kotlin:
					return "Iga";
				case CodeGenerationTargetPlatforms.Swift:
					return "Igs";
				}
				return "";
			}
		}

		/// <summary>
		/// Only Angular and WebComponents get "Component"; every other platform, including Blazor,
		/// which is not listed, gets an empty suffix.
		/// </summary>
		protected virtual string ComponentSuffix
		{
			get
			{
				switch (_platform)
				{
				case CodeGenerationTargetPlatforms.Angular:
					return "Component";
				case CodeGenerationTargetPlatforms.React:
					return "";
				case CodeGenerationTargetPlatforms.WebComponents:
					return "Component";

				case CodeGenerationTargetPlatforms.WindowsForms:
					return "";
				case CodeGenerationTargetPlatforms.WPF:
					return "";
				case CodeGenerationTargetPlatforms.GTK:
					return "";

				case CodeGenerationTargetPlatforms.Kotlin:
					return "";
				case CodeGenerationTargetPlatforms.Swift:
					return "";
				}
				return "";
			}
		}
	}
}
