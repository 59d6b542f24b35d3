/*
 * Builds the 'PropertyEditor' metadata into one static dictionary on first use. FillMetadata
 * writes an entry for each client-named property of PropertyEditorDescription. It then calls
 * RegisterOtherMetadata for the qualified name and for the three properties that carry no
 * ClientNameAttribute. EnsureMetadata fills the dictionary once and records it as seen once per
 * context, and Register adds a factory and the dictionary to the context under 'PropertyEditor'.
 */
namespace Synetors.Controls.Description
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    using System.Collections.ObjectModel;
    
    public class PropertyEditorDescriptionMetadata{
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        /// <summary>
        /// Adds the entries for Width, Height and Background plus a '_qualifiedName' entry; none of
        /// these keys is written earlier in FillMetadata, so calling this last overrides nothing.
        /// </summary>
        private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["_qualifiedName"] = "String:Synetors.Controls.Grids.XamPropertyEditor";
            metadata["Width"] = "(w:Width/DimensionTransform,xam:Width/DimensionTransform,gtk:Width/DimensionTransform)String";
            metadata["Height"] = "(w:Height/DimensionTransform,xam:Height/DimensionTransform,gtk:Height/DimensionTransform)String";
            metadata["Background"] = "(wf:BackColor/ColorTransform)Brush";
        }
        
        private static void EnsureMetadata(TypeDescriptionContext context) {
            if (_metadata == null) {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // A context that already holds this dictionary returns at once, and the dictionary
            // itself is never rebuilt.
            if (context.HasMetadata(_metadata)) {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata) {
            // Both collection entries name the same element and collection types; ActualDataSource
            // also has a parenthesized prefix that names ActualProperties under three tags.
            metadata["ActualDataSource"] = "(w:ActualProperties,xam:ActualProperties,p:ActualProperties)Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
            metadata["Properties"] = "Collection:PropertyEditorPropertyDescription:PropertyEditorPropertyDescriptionCollection:PropertyEditorPropertyDescription";
            metadata["FilterPlaceholderText"] = "String";
            metadata["SearchInputType"] = "ExportedType:string:InputGroupDisplayType";
            // Four allowed names separated by semicolons, paired with the ExportedType entry
            // above; the same pattern follows for BaseTheme with seven names and for Density with
            // five.
            metadata["SearchInputType@names"] = "Line;Box;Border;Search";
            metadata["RowHeight"] = "Number:int";
            // Each font entry lists a mapping per tag, and some of them name CellTextStyle or
            // cellTextStyle with a transform after a slash instead of a separate property.
            metadata["CellFontFamily"] = "(w:CellFontFamily/FontFamilyTransform,s:CellTextStyle/FontFamilyTransform,xam:CellFontFamily,wf:CellFontFamily,web:cellTextStyle/FontFamilyTransform)String";
            metadata["CellFontSize"] = "(w:CellFontSize,s:CellTextStyle/FontSizeTransform,xam:CellFontSize,wf:CellFontSize,web:cellTextStyle/FontSizeTransform)Number:double";
            metadata["CellFontStyle"] = "(w:CellFontStyle/FontStyleTransform,p:CellFontStyle/FontStyleTransform,wf:CellTextStyle/FontStyleTransform,s:CellTextStyle/FontStyleTransform,web:cellTextStyle/FontStyleTransform)String";
            metadata["CellFontWeight"] = "(w:CellFontWeight/FontWeightTransform,p:CellFontWeight/FontWeightTransform,wf:CellTextStyle/FontWeightTransform,s:CellTextStyle/FontWeightTransform,web:cellTextStyle/FontWeightTransform)String";
            metadata["BaseTheme"] = "ExportedType:string:BaseControlTheme";
            metadata["BaseTheme@names"] = "Default;DenaliLight;MaterialLight;SlingshotLight;SlingshotDark;RevealLight;RevealDark";
            metadata["Density"] = "ExportedType:string:ControlDisplayDensity";
            metadata["Density@names"] = "Auto;Comfortable;Cosy;Compact;Minimal";
            // Each of the three '...Ref' entries pairs a DataRef type with a parenthesized prefix
            // that gives the name without the 'Ref' suffix.
            metadata["DescriptionContextRef"] = "(w:DescriptionContext,p:DescriptionContext)DataRef::object";
            metadata["ComponentRendererRef"] = "(w:ComponentRenderer,p:ComponentRenderer)DataRef::object";
            metadata["TargetRef"] = "(w:Target,p:Target)DataRef::object";
            metadata["DescriptionType"] = "String";
            metadata["IsHorizontal"] = "Boolean";
            metadata["IsWrappingEnabled"] = "Boolean";
            metadata["IsIndirectModeEnabled"] = "Boolean";
            metadata["BackgroundColor"] = "Brush";
            metadata["TextColor"] = "Brush";
            
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Un-obfuscated, pre-parsed [and cached] view of description metadata 'meta-information' 
        /// used during runtime to determine property, constructor, type information
        /// about 'PropertyEditor'.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("PropertyEditor", () => {return new PropertyEditorDescription();});
            context.Register("PropertyEditor", _metadata);
        }
    }
}
