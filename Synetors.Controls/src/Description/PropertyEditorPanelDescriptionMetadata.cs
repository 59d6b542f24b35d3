/*
 * Builds the string metadata map for PropertyEditorPanelDescription and registers it, together
 * with a constructor, under the type name "PropertyEditorPanel". One static dictionary is filled
 * the first time it is needed and shared by every context. EnsureMetadata then marks that
 * dictionary seen per context. Unlike the property metadata, this class registers no dependent
 * types. The PropertyEditorPropertyDescription entries its collections refer to are registered by
 * PropertyEditorPanelDescriptionModule, which calls the property description module before this
 * Register.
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
    /// A metadata describing a PropertyEditorPanel.
    /// </summary>
    public class PropertyEditorPanelDescriptionMetadata
    {
        /// <summary>
        /// Stays null until the first EnsureMetadata call. After that the same instance is reused
        /// for every context.
        /// </summary>
        static Dictionary<string, string> _metadata;
        /// <summary>
        /// Adds entries for members that have no ClientName: Width, Height, Background, plus a
        /// "_qualifiedName" key that is not a property at all. None of these keys is also set in
        /// FillMetadata.
        /// </summary>
        static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["_qualifiedName"] = "String:Synetors.Controls.Layouts.XamPropertyEditorPanel";
            metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
            metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
            metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
        }

		/// <summary>
		/// Runs two separate steps: a one-time fill of the static map, then a per-context seen
		/// check.
		/// </summary>
		static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();

                FillMetadata(_metadata);
            }

			// A context that already holds this map returns here without marking it again.
			if (context.HasMetadata(_metadata))
				return;

			context.MarkSeen(_metadata);
        }
        /// <summary>
        /// Each key must match the string that the matching property setter passes to MarkDirty,
        /// for example "RowHeight". Renaming one without the other splits them.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Some values begin with a parenthesized list of tag:Member entries, with an optional
            // /Transform after a slash, before the type code. Here the panel's ActualDataSource is
            // listed under the member name ActualProperties.
            metadata["ActualDataSource"] = "(w:ActualProperties,xam:ActualProperties,p:ActualProperties)Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
            metadata["Properties"] = "Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
            // The type code follows the field type: int for RowHeight, but double for
            // ActualRowHeight.
            metadata["RowHeight"] = "Number:int";
            // [UpdateMode]
            metadata["UpdateMode"] = "ExportedType:string:PropertyEditorPanelUpdateMode";

            // The "@names" key lists the allowed UpdateMode names, separated by semicolons.
            // UpdateMode is a plain string property, so its setter accepts any text.
            metadata["UpdateMode@names"] = "Auto;ComponentRendererOverlay;DataSeriesToDescriptionCustomizations"; // underlying type is string

            metadata["ActualRowHeight"] = "Number:double";
            metadata["CellFontFamily"] = "(w:CellFontFamily/FontFamilyTransform,s:CellTextStyle/FontFamilyTransform,xam:CellFontFamily,wf:CellFontFamily,web:cellTextStyle/FontFamilyTransform)String";
            metadata["CellFontSize"] = "(w:CellFontSize,s:CellTextStyle/FontSizeTransform,xam:CellFontSize,wf:CellFontSize,web:cellTextStyle/FontSizeTransform)Number:double";
            metadata["CellFontStyle"] = "(w:CellFontStyle/FontStyleTransform,p:CellFontStyle/FontStyleTransform,wf:CellTextStyle/FontStyleTransform,s:CellTextStyle/FontStyleTransform,web:cellTextStyle/FontStyleTransform)String";
            metadata["CellFontWeight"] = "(w:CellFontWeight/FontWeightTransform,p:CellFontWeight/FontWeightTransform,wf:CellTextStyle/FontWeightTransform,s:CellTextStyle/FontWeightTransform,web:cellTextStyle/FontWeightTransform)String";
            // These three refs are string properties in the description, yet their type code is
            // DataRef::object.
            metadata["DescriptionContextRef"] = "(w:DescriptionContext,p:DescriptionContext)DataRef::object";
            metadata["ComponentRendererRef"] = "(w:ComponentRenderer,p:ComponentRenderer)DataRef::object";
            metadata["TargetRef"] = "(w:Target,p:Target)DataRef::object";
            metadata["DescriptionType"] = "String";
            metadata["IsHorizontal"] = "Boolean";
            metadata["IsWrappingEnabled"] = "Boolean";
            metadata["IsIndirectModeEnabled"] = "Boolean";
            // BackgroundColor and TextColor are strings in the description but are typed as Brush
            // here.
            metadata["BackgroundColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            // Runs last, so the extra entries go in after all the ClientName properties.
            RegisterOtherMetadata(metadata);
        }
        /// <summary>registers the metadata in the given context.</summary>
		/// <param name="context">The context in which to make the registration.</param>
		/// <remarks>Calling this overload not only registers this metadata but also
		/// any metadata and dependent metadata referenced in this type along with
		/// corresponding registrations for the type description constructor to
		/// identify the type.</remarks>
		public static void Register(TypeDescriptionContext context)
        {
            // Must run first: on the very first call _metadata is still null until EnsureMetadata
            // fills it.
            EnsureMetadata(context);

			// The lambda builds a fresh PropertyEditorPanelDescription on every invocation.
			context.RegisterDescriptionConstructor("PropertyEditorPanel", () => new PropertyEditorPanelDescription() );
			
			// The key "PropertyEditorPanel" equals the value returned by the description's Type
			// property.
			context.Register("PropertyEditorPanel", _metadata);
		}
    }
}
