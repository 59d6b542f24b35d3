/*
 * Builds one static dictionary of ring series property metadata and registers it with a
 * TypeDescriptionContext under "RingSeriesBase". Each entry maps a property name to a type string,
 * sometimes preceded by platform-prefixed mappings in parentheses. Register calls EnsureMetadata,
 * which fills the cache on first use through FillMetadata. FillMetadata writes the main entries
 * and then calls RegisterOtherMetadata, so later writes win on shared keys. Each context is
 * checked before the dependent PropertyUpdatedEventArgs metadata is registered.
 */
using System;
using System.Collections.Generic;
using Synetors.Controls.Charts;

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Registers description metadata for ring series.
    /// </summary>
    public class RingSeriesBaseDescriptionMetadata
    {
        /// <summary>
        /// Lazily created cache shared by every context; it stays null until the first
        /// EnsureMetadata call, and that same instance is then handed to each context.
        /// </summary>
        private static Dictionary<string, string> _metadata;

        /// <summary>
        /// Every key set here replaces any earlier entry for the same key; DataSourceRef, for
        /// example, ends up with the DataRef:String form rather than the DataRef::object form
        /// FillMetadata writes first.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata)
        {
            metadata["DataSourceRef"] = "(w:ItemsSource)DataRef:String";
            metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:TextStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:TextStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,xam:FontStyle/FontStyleTransform,p:FontStyle/FontStyleTransform,web:TextStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,s:TextStyle/FontWeightTransform,xam:FontStyle/FontWeightTransform,p:FontStyle/FontWeightTransform,web:TextStyle/FontWeightTransform)String";
        }

        /// <summary>
        /// Ensures that metadata has been registered.
        /// </summary>
        /// <param name="context">The type description context.</param>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // The cache is built only once, and later contexts reuse the filled dictionary instead
            // of rebuilding it.
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // A context that already reports this dictionary returns here, so the dependent
            // registration below is skipped for it.
            if (context.HasMetadata(_metadata))
                return;
            // Marking happens before the dependent registration, so the context already knows this
            // dictionary while PropertyUpdatedEventArgs metadata is being registered.
            context.MarkSeen(_metadata);
            
            // Registers metadata for the args type that the PropertyUpdatedRef@args entry names.
            PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
        }

        /// <summary>
        /// Fills the specified metadata dictionary with description metadata.  
        /// </summary>
        /// <param name="metadata">The metadata dictionary to fill.</param>
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            // Writes go through the indexer, so a dictionary that already holds a key gets that
            // entry replaced rather than an exception; this DataSourceRef value is itself replaced
            // at the end of the method.
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["ValueMemberPath"] = "String";
            metadata["LabelMemberPath"] = "String";
            metadata["LegendLabelMemberPath"] = "String";
            metadata["LabelsPosition"] = "ExportedType:string:LabelsPosition";
            // An "@names" key lists, separated by semicolons, the names accepted for the
            // ExportedType entry it follows; LabelsPosition here allows five.
            metadata["LabelsPosition@names"] = "None;Center;InsideEnd;OutsideEnd;BestFit";
            metadata["LeaderLineVisibility"] = "ExportedType:string:Visibility";
            metadata["LeaderLineVisibility@names"] = "Visible;Collapsed";
            metadata["LeaderLineFill"] = "(w:LeaderLineStyle.Fill,p:LeaderLineFill)String";
            metadata["LeaderLineStroke"] = "(w:LeaderLineStyle.Stroke,p:LeaderLineStroke)String";
            metadata["LeaderLineStrokeThickness"] = "(w:LeaderLineStyle.StrokeThickness,p:LeaderLineStrokeThickness)Number:double";
            metadata["LeaderLineOpacity"] = "(w:LeaderLineStyle.Opacity,p:LeaderLineOpacity)Number:double";
            metadata["LeaderLineType"] = "ExportedType:string:LeaderLineType";
            metadata["LeaderLineType@names"] = "Straight;Arc;Spline";
            metadata["LeaderLineMargin"] = "Number:double";
            metadata["OthersCategoryThreshold"] = "Number:double";
            metadata["OthersCategoryType"] = "ExportedType:string:OthersCategoryType";
            metadata["OthersCategoryType@names"] = "Number;Percent";
            metadata["OthersCategoryText"] = "String";
            metadata["LegendRef"] = "(w:Legend,p:Legend)DataRef::object";
            metadata["FormatLabelRef"] = "(w:FormatLabel,p:FormatLabel)MethodRef";
            metadata["FormatLegendLabelRef"] = "(w:FormatLegendLabel,p:FormatLegendLabel)MethodRef";
            metadata["LabelFormat"] = "String";
            metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            // An "@mustSetInCode" key holds a semicolon-separated list of platform names for the
            // collection entry just before it; the same five-name list repeats for each
            // FormatSpecifiers collection below.
            metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["OthersLabelFormat"] = "String";
            metadata["OthersLabelFormatSpecifiers"] = "(w:OthersLabelFormatSpecifiers/ObjectArrayTransform,xam:OthersLabelFormatSpecifiers/ObjectArrayTransform,wf:OthersLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["OthersLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendLabelFormat"] = "String";
            metadata["LegendLabelFormatSpecifiers"] = "(w:LegendLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["LegendLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendOthersLabelFormat"] = "String";
            metadata["LegendOthersLabelFormatSpecifiers"] = "(w:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier";
            metadata["LegendOthersLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LabelExtent"] = "Number:double";
            metadata["StartAngle"] = "Number:double";
            metadata["OthersCategoryFill"] = "(w:OthersCategoryStyle.Fill,p:OthersCategoryFill)String";
            metadata["OthersCategoryStroke"] = "(w:OthersCategoryStyle.Stroke,p:OthersCategoryStroke)String";
            metadata["OthersCategoryStrokeThickness"] = "(w:OthersCategoryStyle.StrokeThickness,p:OthersCategoryStrokeThickness)Number:double";
            metadata["OthersCategoryOpacity"] = "(w:OthersCategoryStyle.Opacity,p:OthersCategoryOpacity)Number:double";
            metadata["SelectedSliceFill"] = "(w:SelectedStyle.Fill,p:SelectedSliceFill)String";
            metadata["SelectedSliceStroke"] = "(w:SelectedStyle.Stroke,p:SelectedSliceStroke)String";
            metadata["SelectedSliceStrokeThickness"] = "(w:SelectedStyle.StrokeThickness,p:SelectedSliceStrokeThickness)Number:double";
            metadata["SelectedSliceOpacity"] = "(w:SelectedStyle.Opacity,p:SelectedSliceOpacity)Number:double";
            metadata["Brushes"] = "BrushCollection:string";
            metadata["Outlines"] = "BrushCollection:string";
            metadata["LabelOuterColor"] = "Brush";
            metadata["LabelInnerColor"] = "Brush";
            metadata["TextStyle"] = "String";
            metadata["IsSurfaceInteractionDisabled"] = "Boolean";
            metadata["RadiusFactor"] = "Number:double";
            // The event entry and its "@args" companion pair the handler with
            // PropertyUpdatedEventArgs, whose metadata EnsureMetadata registers separately.
            metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
            metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
            
            // Must stay after the entries above; moving it earlier would let the DataSourceRef
            // written above replace the one RegisterOtherMetadata sets.
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Registers the description for RingSeriesBase.
        /// </summary>
        /// <param name="context">The context to register with</param>
        static public void Register(TypeDescriptionContext context)
        {
            // EnsureMetadata guarantees _metadata is non-null before it is passed to the context.
            EnsureMetadata(context);
            // The same cached dictionary instance is registered with every context under the key
            // RingSeriesBase.
            context.Register("RingSeriesBase", _metadata);
        }
    }
}
