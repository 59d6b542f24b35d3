/*
 * Builds one string-to-string table that describes the "PieChartBase" type and hands it to a
 * TypeDescriptionContext. The table maps each property, enum, format-specifier collection and
 * event to an encoded type string. Register is the entry point: it calls EnsureMetadata, which
 * fills the static _metadata once per process through FillMetadata and then RegisterOtherMetadata.
 * The first time a given context sees that table, EnsureMetadata also registers the event-argument
 * description types the events refer to. The static table is shared by every context, so anything
 * written into it after the first fill is seen by all later callers.
 */
using Synetors.Shared;
using Synetors.Shared.Templating;
using System;
using System.Collections.Generic;
namespace Synetors.Controls.Description {
    public class PieChartBaseDescriptionMetadata {
        /// <summary>
        /// Created lazily by EnsureMetadata and never rebuilt. The same instance is both the table
        /// handed to context.Register and the marker a context uses to remember it has already
        /// handled this type.
        /// </summary>
        private static Dictionary<string, string> _metadata;
        /// <summary>
        /// Runs as the last step of FillMetadata, so any key it sets replaces an earlier entry with
        /// the same name. For example, DataSourceRef ends up with the value written here, not the
        /// one written at the top of FillMetadata.
        /// </summary>
        private static void RegisterOtherMetadata(Dictionary<string, string> metadata) {
            // As elsewhere, an optional parenthesized prefix lists per-target member names as
            // tag:name pairs, and the value kind follows it, here DataRef:String.
            metadata["TooltipTemplateRef"] = "(w:ToolTip)DataRef:String";
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource)DataRef:String";

            // The four font entries share one pattern: each target tag maps to a member name, and
            // targets that route through TextStyle also name the transform after a slash.
            metadata["FontFamily"] = "(w:FontFamily/FontFamilyTransform,s:TextStyle/FontFamilyTransform,xam:FontFamily,wf:FontFamily,web:TextStyle/FontFamilyTransform)String";
            metadata["FontSize"] = "(w:FontSize,s:TextStyle/FontSizeTransform,xam:FontSize,wf:FontSize,web:TextStyle/FontSizeTransform)Number:double";
            metadata["FontStyle"] = "(w:FontStyle/FontStyleTransform,s:TextStyle/FontStyleTransform,xam:FontStyle/FontStyleTransform,wf:FontStyle/FontStyleTransform,web:TextStyle/FontStyleTransform,k:FontStyle/FontStyleTransform)String";
            metadata["FontWeight"] = "(w:FontWeight/FontWeightTransform,s:TextStyle/FontWeightTransform,xam:FontStyle/FontWeightTransform,wf:FontStyle/FontWeightTransform,web:TextStyle/FontWeightTransform,k:FontStyle/FontWeightTransform)String";
            
    }
        /// <summary>
        /// Uses two separate guards. The null check builds the shared table once for the whole
        /// process, while HasMetadata and MarkSeen keep the event-argument types from being
        /// registered twice in the same context.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context) {
            // Make sure that the metadata is already set up before using it.
            if (_metadata == null) {
                _metadata = new Dictionary<string, string>();
                // The table is filled before it is checked against the context, so it is already
                // complete when it is first registered.
                FillMetadata(_metadata);

            }

            // A context that has already seen this table returns here. Register still calls
            // context.Register after this method on every call.
            if (context.HasMetadata(_metadata)) return;
            // The table is marked as seen before the argument types are registered. If one of
            // those registrations leads back here for the same context, it stops at the check
            // above.
            context.MarkSeen(_metadata);

            // register types of arguments:
            LabelClickEventArgsDescriptionMetadata.Register(context);
            // Together with the LabelClick call above, these seven calls cover every type named by
            // an "@args" entry in FillMetadata. A new event with a new args type needs a matching
            // call here.
            SelectedItemChangingEventArgsDescriptionMetadata.Register(context);
            SelectedItemsChangingEventArgsDescriptionMetadata.Register(context);
            SelectedItemChangedEventArgsDescriptionMetadata.Register(context);
            SelectedItemsChangedEventArgsDescriptionMetadata.Register(context);
            SliceClickEventArgsDescriptionMetadata.Register(context);
            SliceEventArgsDescriptionMetadata.Register(context);
        }
        /// <summary>
        /// Writes into whatever dictionary it is given, overwriting keys that are already present,
        /// and does nothing else. Because it is internal, it can fill a table other than _metadata.
        /// </summary>
        internal static void FillMetadata(Dictionary<string, string> metadata) {
            // Overwritten by RegisterOtherMetadata at the end of this method.
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,p:ItemsSource)DataRef::object";
            metadata["InnerExtent"] = "Number:double"; // native prop
            metadata["ValueMemberPath"] = "String"; // native prop
            metadata["LabelMemberPath"] = "String"; // native prop
            metadata["LegendLabelMemberPath"] = "String"; // native prop
            // Enum-valued properties use "ExportedType:string:<enum>" plus a sibling "<key>@names"
            // entry that lists the allowed names separated by semicolons. LabelsPosition, for
            // example, lists five names.
            metadata["LabelsPosition"] = "ExportedType:string:LabelsPosition"; // native prop
            metadata["LabelsPosition@names"] = "None;Center;InsideEnd;OutsideEnd;BestFit"; // LabelsPosition
            metadata["LabelOuterColor"] = "Brush"; // native prop
            metadata["LabelInnerColor"] = "Brush"; // native prop
            metadata["ActualLabelOuterColor"] = "Brush"; // native prop
            metadata["ActualLabelInnerColor"] = "Brush"; // native prop
            metadata["LeaderLineVisibility"] = "ExportedType:string:Visibility"; // native prop
            metadata["LeaderLineVisibility@names"] = "Visible;Collapsed"; // Visibility
            metadata["LeaderLineType"] = "ExportedType:string:LeaderLineType"; // native prop
            metadata["LeaderLineType@names"] = "Straight;Arc;Spline"; // LeaderLineType
            metadata["LeaderLineMargin"] = "Number:double"; // native prop
            metadata["OthersCategoryThreshold"] = "Number:double"; // native prop
            metadata["OthersCategoryType"] = "ExportedType:string:OthersCategoryType"; // native prop
            metadata["OthersCategoryType@names"] = "Number;Percent"; // OthersCategoryType
            metadata["OthersCategoryText"] = "String"; // native prop
            metadata["ExplodedRadius"] = "Number:double"; // native prop
            metadata["RadiusFactor"] = "Number:double"; // native prop
            metadata["AllowSliceSelection"] = "Boolean"; // native prop
            metadata["AllowSliceExplosion"] = "Boolean"; // native prop
            // Collection kinds read "Collection:<element>:<collection type>:<element type name>";
            // here the collection is an IndexCollection of Int32.
            metadata["ExplodedSlices"] = "Collection:int:IndexCollection:Int32"; // native prop
            metadata["LegendRef"] = "(w:Legend,p:Legend)DataRef::object";
            metadata["LabelExtent"] = "Number:double"; // native prop
            metadata["StartAngle"] = "Number:double"; // native prop
            metadata["SweepDirection"] = "ExportedType:string:SweepDirection"; // native prop
            metadata["SweepDirection@names"] = "Counterclockwise;Clockwise"; // SweepDirection
            // Entries like this map one flat property to a nested style member for one target
            // (OthersCategoryStyle.Fill) and to a same-named property for another.
            metadata["OthersCategoryFill"] = "(w:OthersCategoryStyle.Fill,p:OthersCategoryFill)String"; // native prop
            metadata["OthersCategoryStroke"] = "(w:OthersCategoryStyle.Stroke,p:OthersCategoryStroke)String"; // native prop
            metadata["OthersCategoryStrokeThickness"] = "(w:OthersCategoryStyle.StrokeThickness,p:OthersCategoryStrokeThickness)Number:double"; // native prop
            metadata["OthersCategoryOpacity"] = "(w:OthersCategoryStyle.Opacity,p:OthersCategoryOpacity)Number:double"; // native prop
            metadata["SelectedSliceFill"] = "(w:SelectedStyle.Fill,p:SelectedSliceFill)String"; // native prop
            metadata["SelectedSliceStroke"] = "(w:SelectedStyle.Stroke,p:SelectedSliceStroke)String"; // native prop
            metadata["SelectedSliceStrokeThickness"] = "(w:SelectedStyle.StrokeThickness,p:SelectedSliceStrokeThickness)Number:double"; // native prop
            metadata["SelectedSliceOpacity"] = "(w:SelectedStyle.Opacity,p:SelectedSliceOpacity)Number:double"; // native prop
            metadata["Brushes"] = "BrushCollection:string"; // native prop
            metadata["ActualBrushes"] = "BrushCollection:string"; // native prop
            metadata["Outlines"] = "BrushCollection:string"; // native prop
            metadata["ActualOutlines"] = "BrushCollection:string"; // native prop
            metadata["LabelFormat"] = "String"; // native prop
            metadata["LabelFormatSpecifiers"] = "(w:LabelFormatSpecifiers/ObjectArrayTransform,xam:LabelFormatSpecifiers/ObjectArrayTransform,wf:LabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier"; // native prop
            // Each "@mustSetInCode" entry names, separated by semicolons, the platforms for the
            // specifier collection above it. The same five-platform list repeats for all four
            // specifier collections.
            metadata["LabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["OthersLabelFormat"] = "String"; // native prop
            metadata["OthersLabelFormatSpecifiers"] = "(w:OthersLabelFormatSpecifiers/ObjectArrayTransform,xam:OthersLabelFormatSpecifiers/ObjectArrayTransform,wf:OthersLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier"; // native prop
            metadata["OthersLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendLabelFormat"] = "String"; // native prop
            metadata["LegendLabelFormatSpecifiers"] = "(w:LegendLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier"; // native prop
            metadata["LegendLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendOthersLabelFormat"] = "String"; // native prop
            metadata["LegendOthersLabelFormatSpecifiers"] = "(w:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform,xam:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform,wf:LegendOthersLabelFormatSpecifiers/ObjectArrayTransform)Collection:FormatSpecifier:FormatSpecifierCollection:FormatSpecifier"; // native prop
            metadata["LegendOthersLabelFormatSpecifiers@mustSetInCode"] = "WebComponents;Blazor;React;WPF;Angular";
            metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,p:LegendItemTemplate)DataRef::object"; // native prop
            metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,p:LegendItemBadgeTemplate)DataRef::object"; // native prop
            metadata["ActualLegendItemBadgeTemplateRef"] = "(w:ActualLegendItemBadgeTemplate,p:ActualLegendItemBadgeTemplate)DataRef::object"; // native prop
            metadata["IsDragInteractionEnabled"] = "Boolean"; // native prop
            metadata["IsSurfaceInteractionDisabled"] = "Boolean"; // native prop
            metadata["ShouldDisplayMockData"] = "Boolean"; // native prop
            metadata["ShouldUseSkeletonStyleForMockData"] = "Boolean"; // native prop
            metadata["LegendEmptyValuesMode"] = "ExportedType:string:LegendEmptyValuesMode"; // native prop
            metadata["LegendEmptyValuesMode@names"] = "AlwaysHidden;AlwaysVisible;ShowWhenNoOthersCategory"; // LegendEmptyValuesMode
            // Callback properties use the MethodRef kind instead of a value type.
            metadata["FormatLabelRef"] = "(w:FormatLabel,p:FormatLabel)MethodRef"; // native prop
            metadata["FormatLegendLabelRef"] = "(w:FormatLegendLabel,p:FormatLegendLabel)MethodRef"; // native prop
            metadata["PixelScalingRatio"] = "Number:double"; // native prop
            metadata["ActualPixelScalingRatio"] = "Number:double"; // native prop
            metadata["SelectionMode"] = "ExportedType:string:SliceSelectionMode"; // native prop
            metadata["SelectionMode@names"] = "Manual;Single;Multiple"; // SliceSelectionMode
            // SelectedItem has the kind "Unknown", while SelectedItems below is described as an
            // object collection.
            metadata["SelectedItem"] = "Unknown"; // native prop
            metadata["SelectedItems"] = "Collection:object:ObjectCollection:Object"; // native prop
            metadata["TextStyle"] = "String"; // native prop
            // Events are encoded as "EventRef:<handler type>:<client event name>" plus a
            // "<key>@args" entry that names the argument type, which EnsureMetadata registers.
            metadata["LabelClickRef"] = "EventRef:LabelClickEventHandler:labelClick"; // native event
            metadata["LabelClickRef@args"] = "LabelClickEventArgs"; // native event
            metadata["SelectedItemChangingRef"] = "EventRef:SelectedItemChangingEventHandler:selectedItemChanging"; // native event
            metadata["SelectedItemChangingRef@args"] = "SelectedItemChangingEventArgs"; // native event
            metadata["SelectedItemsChangingRef"] = "EventRef:SelectedItemsChangingEventHandler:selectedItemsChanging"; // native event
            metadata["SelectedItemsChangingRef@args"] = "SelectedItemsChangingEventArgs"; // native event
            metadata["SelectedItemChangedRef"] = "EventRef:SelectedItemChangedEventHandler:selectedItemChanged"; // native event
            metadata["SelectedItemChangedRef@args"] = "SelectedItemChangedEventArgs"; // native event
            metadata["SelectedItemsChangedRef"] = "EventRef:SelectedItemsChangedEventHandler:selectedItemsChanged"; // native event
            metadata["SelectedItemsChangedRef@args"] = "SelectedItemsChangedEventArgs"; // native event
            metadata["SliceClickRef"] = "EventRef:SliceClickEventHandler:sliceClick"; // native event
            metadata["SliceClickRef@args"] = "SliceClickEventArgs"; // native event
            // Enter, Leave and Hover share SliceEventHandler and SliceEventArgs, so one argument
            // registration covers all three.
            metadata["SliceEnterRef"] = "EventRef:SliceEventHandler:sliceEnter"; // native event
            metadata["SliceEnterRef@args"] = "SliceEventArgs"; // native event
            metadata["SliceLeaveRef"] = "EventRef:SliceEventHandler:sliceLeave"; // native event
            metadata["SliceLeaveRef@args"] = "SliceEventArgs"; // native event
            metadata["SliceHoverRef"] = "EventRef:SliceEventHandler:sliceHover"; // native event
            metadata["SliceHoverRef@args"] = "SliceEventArgs"; // native event

            // Keep this as the last step so its entries take precedence over same-named keys
            // written above.
            RegisterOtherMetadata(metadata);
        }

        /// <summary>
        /// Can be called repeatedly with the same context. The table is built once, and the
        /// argument types are registered once per context.
        /// </summary>
        public static void Register(TypeDescriptionContext context) {
            EnsureMetadata(context);
            // Registers the shared table under the name "PieChartBase" on every call, whether or
            // not the context had already seen it.
            context.Register("PieChartBase", _metadata);
        }
    }
}
