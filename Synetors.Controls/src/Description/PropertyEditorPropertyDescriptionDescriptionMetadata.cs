/*
 * Builds the metadata for PropertyEditorPropertyDescriptionDescription, the recursive per-property
 * node whose Properties array holds more nodes of the same type. Register lazily fills one static
 * map and then calls EnsureMetadata. On a context's first visit, EnsureMetadata marks the map seen
 * and registers the description object metadata and four event-argument metadata classes. The
 * description object metadata calls back into this class's Register. That re-entry stops at the
 * HasMetadata check because MarkSeen has already run. Moving the MarkSeen call below the dependent
 * registrations would let the two classes call each other without end.
 */
namespace Synetors.Controls.Description
{
    using System.Collections.Generic;
    using Synetors.Controls.Interactions;
    using Synetors.Description;
    using Synetors.Controls.Layouts;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.ComponentModel;
    using System.Windows.Automation.Peers;
    using System.Runtime.CompilerServices;
    using Synetors;
    using Synetors.Controls.Schedules;
    using Synetors.Controls.Primitives;
    using Synetors.Controls.Charts;
    /// <summary>
    /// A metadata describing a PropertyEditorPropertyDescription.
    /// </summary>
    public class PropertyEditorPropertyDescriptionDescriptionMetadata
    {
        /// <summary>
        /// Shared across all contexts and filled only once.
        /// </summary>
        static Dictionary<string, string> _metadata;
		static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
            // This recursive path registers this type's constructor and map once before the outer
            // Register does the same, so on the first pass those two calls run twice for
            // PropertyEditorPropertyDescription.
            PropertyEditorDescriptionObjectDescriptionMetadata.Register(context);
            // Each of the four event-args types registered here is named by one of the "@args"
            // keys in FillMetadata.
            PropertyEditorPropertyDescriptionButtonClickEventArgsDescriptionMetadata.Register(context);
            PropertyEditorPropertyDescriptionChangedEventArgsDescriptionMetadata.Register(context);
            PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgsDescriptionMetadata.Register(context);
            PropertyEditorPropertyDescriptionCoercingValueEventArgsDescriptionMetadata.Register(context);
        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["PropertyPath"] = "String";
            metadata["Label"] = "String";
            metadata["Subtitle"] = "String";
            // [ValueType]
            metadata["ValueType"] = "ExportedType:string:PropertyEditorValueType";

            // Twenty-six semicolon-separated names allowed for ValueType. Because the property is
            // a plain string, its setter does not check them.
            metadata["ValueType@names"] = "Unhandled;Number;StringValue;Date;Brush;Color;BrushCollection;Boolean1;SubType;Collection;Array;Point;Size;Rect;ColorCollection;EnumValue;MethodRef;EventRef;DataRef;TimeSpan;Button;Slider;TemplateRef;DoubleCollection;Separator;Header"; // underlying type is string
            // [CoercedValueType]
            metadata["CoercedValueType"] = "ExportedType:string:PropertyEditorValueType";

            // This list repeats the ValueType names, so the two lists must change together.
            metadata["CoercedValueType@names"] = "Unhandled;Number;StringValue;Date;Brush;Color;BrushCollection;Boolean1;SubType;Collection;Array;Point;Size;Rect;ColorCollection;EnumValue;MethodRef;EventRef;DataRef;TimeSpan;Button;Slider;TemplateRef;DoubleCollection;Separator;Header"; // underlying type is string

            metadata["PropertyDescriptionType"] = "String";
            metadata["ShouldOverrideDefaultEditor"] = "Boolean";
            metadata["ElementDescriptionType"] = "String";
            metadata["DropDownNames"] = "Array:string";
            metadata["DropDownValues"] = "Array:string";
            // "Unknown" pairs with properties typed as object, whose values can be of any type or
            // null.
            metadata["PrimitiveValue"] = "Unknown";
            metadata["CoercedPrimitiveValue"] = "Unknown";
            metadata["Min"] = "Number:double";
            metadata["EditorWidth"] = "Number:double";
            metadata["LabelWidth"] = "Number:double";
            metadata["Max"] = "Number:double";
            metadata["Step"] = "Number:double";
            // The type name "PropertyEditorDescriptionObject" must match the key used by
            // PropertyEditorDescriptionObjectDescriptionMetadata.
            metadata["ComplexValue"] = "ExportedType:PropertyEditorDescriptionObject";
            metadata["CoercedComplexValue"] = "ExportedType:PropertyEditorDescriptionObject";
            // The collection form appears to repeat the element name around the collection type
            // name; both complex value arrays use the same pattern.
            metadata["ComplexValues"] = "Collection:PropertyEditorDescriptionObject:PropertyEditorDescriptionObjectCollection:PropertyEditorDescriptionObject";
            metadata["CoercedComplexValues"] = "Collection:PropertyEditorDescriptionObject:PropertyEditorDescriptionObjectCollection:PropertyEditorDescriptionObject";
            metadata["UseCoercedValue"] = "Boolean";
            // Sub-properties are nodes of this same type, so the description can nest to any
            // depth.
            metadata["Properties"] = "Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
            // The EventRef value holds a handler type name and a lower-case event name. The key
            // ends in "Ref", while the backing field is _buttonClicked.
            metadata["ButtonClickedRef"] = "EventRef:PropertyEditorPropertyDescriptionButtonClickEventHandler:buttonClicked";

            // The "@args" entry names the event-args type, which EnsureMetadata registers on first
            // visit.
            metadata["ButtonClickedRef@args"] = "PropertyEditorPropertyDescriptionButtonClickEventArgs";
            metadata["ChangedRef"] = "EventRef:PropertyEditorPropertyDescriptionChangedEventHandler:changed";

            metadata["ChangedRef@args"] = "PropertyEditorPropertyDescriptionChangedEventArgs";
            metadata["TargetPropertyUpdatingRef"] = "EventRef:PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventHandler:targetPropertyUpdating";

            metadata["TargetPropertyUpdatingRef@args"] = "PropertyEditorPropertyDescriptionTargetPropertyUpdatingEventArgs";
            metadata["CoercingValueRef"] = "EventRef:PropertyEditorPropertyDescriptionCoercingValueEventHandler:coercingValue";

            metadata["CoercingValueRef@args"] = "PropertyEditorPropertyDescriptionCoercingValueEventArgs";
        }
        /// <summary>registers the metadata in the given context.</summary>
		/// <param name="context">The context in which to make the registration.</param>
		/// <remarks>Calling this overload not only registers this metadata but also
		/// any metadata and dependent metadata referenced in this type along with
		/// corresponding registrations for the type description constructor to
		/// identify the type.</remarks>
		public static void Register(TypeDescriptionContext context)
        {
            // Fills _metadata and runs the dependent registrations, so the map is non-null for the
            // calls below.
            EnsureMetadata(context);

			context.RegisterDescriptionConstructor("PropertyEditorPropertyDescription", () => new PropertyEditorPropertyDescriptionDescription() );
			
			// The key equals the Type string of PropertyEditorPropertyDescriptionDescription.
			context.Register("PropertyEditorPropertyDescription", _metadata);
		}
    }
}
