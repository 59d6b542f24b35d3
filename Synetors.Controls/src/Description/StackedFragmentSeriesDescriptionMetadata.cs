/*
 * Builds and registers a type description for "StackedFragmentSeries". A static dictionary maps
 * each property name to a type descriptor string. Register feeds that dictionary, plus a factory
 * for StackedFragmentSeriesDescription, into the given TypeDescriptionContext. Register calls
 * EnsureMetadata first, which fills the dictionary on first use and asks the context whether it
 * already has this dictionary; if not, it marks the dictionary and registers the three
 * event-argument metadata types that the event entries refer to. Register then adds the
 * constructor and the dictionary under the same type name.
 */
namespace Synetors.Controls.Description
{
    
    
    
    
    #pragma warning disable 108
    public class StackedFragmentSeriesDescriptionMetadata
    {
        
        /// <summary>
        /// Shared by every context this class registers into. It stays null until the first
        /// EnsureMetadata call, and only EnsureMetadata assigns it, so once it is assigned later
        /// calls reuse the same instance instead of rebuilding it.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
        
        /// <summary>
        /// Uses two separate guards. The null check builds the dictionary once for the process,
        /// while HasMetadata decides per context whether the dependent registrations still need to
        /// run. A second Register call on the same context therefore skips the event-argument
        /// registrations but still reaches the constructor and Register calls in Register.
        /// </summary>
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((null == _metadata))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                // Filled right after creation and before any other use of _metadata in this
                // method, so HasMetadata, MarkSeen and the later context.Register receive it with
                // all entries already present.
                FillMetadata(_metadata);
            }
            // The dictionary instance itself, not the type name, is what the context checks.
            // Returning here skips MarkSeen and all three event-argument registrations below.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            // Marked before the dependent registrations run, so the marking is already in place in
            // the context while they execute.
            context.MarkSeen(_metadata);
            // These three registrations match the three EventRef entries whose @args keys name
            // AssigningCategoryStyleEventArgs, AssigningCategoryMarkerStyleEventArgs and
            // PropertyUpdatedEventArgs, so the context can describe each event's argument type.
            AssigningCategoryStyleEventArgsDescriptionMetadata.Register(context);
            AssigningCategoryMarkerStyleEventArgsDescriptionMetadata.Register(context);
            PropertyUpdatedEventArgsDescriptionMetadata.Register(context);
        }
        
        /// <summary>
        /// Writes entries through the indexer, so a key written twice keeps its last value instead
        /// of throwing. It neither clears the dictionary nor calls any base FillMetadata, so the
        /// dictionary gets only the keys listed here. Values take a few shapes: a plain type name
        /// such as "Brush" or "Boolean", a Kind:subtype pair such as "Number:double", or
        /// "ExportedType:string:Name" for a named set of values.
        /// </summary>
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            // A DataRef descriptor starts with a parenthesized, comma-separated list of
            // prefix:name pairs. Here the key DataSourceRef pairs with ItemsSource under some
            // prefixes and with DataSource under others, so the key and the names in the list need
            // not match.
            metadata["DataSourceRef"] = "(w:ItemsSource,xam:ItemsSource,s:DataSource,k:DataSource,wf:ItemsSource)DataRef::object";
            metadata["HighlightedDataSourceRef"] = "(w:HighlightedItemsSource,xam:HighlightedItemsSource,p:HighlightedItemsSource)DataRef::object";
            metadata["Brush"] = "Brush";
            // Most properties come in pairs: a settable name and an Actual-prefixed twin with the
            // same descriptor string. Changing one descriptor usually means changing its twin as
            // well.
            metadata["ActualBrush"] = "Brush";
            metadata["DashArray"] = "DoubleCollection:double";
            metadata["IsDropShadowEnabled"] = "Boolean";
            metadata["ActualIsDropShadowEnabled"] = "Boolean";
            metadata["ShadowBlur"] = "Number:double";
            metadata["ActualShadowBlur"] = "Number:double";
            metadata["ShadowColor"] = "Color";
            metadata["ActualShadowColor"] = "Color";
            metadata["UseSingleShadow"] = "Boolean";
            metadata["ActualUseSingleShadow"] = "Boolean";
            metadata["ShadowOffsetX"] = "Number:double";
            metadata["ActualShadowOffsetX"] = "Number:double";
            metadata["ShadowOffsetY"] = "Number:double";
            metadata["ActualShadowOffsetY"] = "Number:double";
            // Each "ExportedType:string:Name" entry is followed by a key with the "@names" suffix,
            // whose value lists the allowed names separated by semicolons. For LineCap that is
            // four names: Flat, Square, Round and Triangle.
            metadata["LineCap"] = "ExportedType:string:PenLineCap";
            metadata["LineCap@names"] = "Flat;Square;Round;Triangle";
            metadata["ActualLineCap"] = "ExportedType:string:PenLineCap";
            metadata["ActualLineCap@names"] = "Flat;Square;Round;Triangle";
            // Template references use the DataRef form ending in "::object", with the same name
            // under each listed prefix.
            metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,p:LegendItemBadgeTemplate)DataRef::object";
            metadata["ActualLegendItemBadgeTemplateRef"] = "(w:ActualLegendItemBadgeTemplate,p:ActualLegendItemBadgeTemplate)DataRef::object";
            metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,p:LegendItemTemplate)DataRef::object";
            metadata["ActualLegendItemTemplateRef"] = "(w:ActualLegendItemTemplate,p:ActualLegendItemTemplate)DataRef::object";
            metadata["LegendItemVisibility"] = "ExportedType:string:Visibility";
            metadata["LegendItemVisibility@names"] = "Visible;Collapsed";
            metadata["ActualLegendItemVisibility"] = "ExportedType:string:Visibility";
            metadata["ActualLegendItemVisibility@names"] = "Visible;Collapsed";
            metadata["LegendItemBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
            metadata["LegendItemBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
            metadata["LegendItemBadgeMode"] = "ExportedType:string:LegendItemBadgeMode";
            metadata["LegendItemBadgeMode@names"] = "Simplified;MatchSeries";
            metadata["ActualLegendItemBadgeShape"] = "ExportedType:string:LegendItemBadgeShape";
            metadata["ActualLegendItemBadgeShape@names"] = "Automatic;Circle;Line;Square;Marker;Bar;Column;Hidden";
            metadata["ActualLegendItemBadgeMode"] = "ExportedType:string:LegendItemBadgeMode";
            metadata["ActualLegendItemBadgeMode@names"] = "Simplified;MatchSeries";
            metadata["MarkerBrush"] = "Brush";
            metadata["ActualMarkerBrush"] = "Brush";
            metadata["MarkerOutline"] = "Brush";
            metadata["ActualMarkerOutline"] = "Brush";
            metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
            metadata["ActualMarkerTemplateRef"] = "(w:ActualMarkerTemplate,p:ActualMarkerTemplate)DataRef::object";
            metadata["MarkerType"] = "ExportedType:string:MarkerType";
            // The MarkerType list holds fifteen names, and the ActualMarkerType entry two lines
            // below repeats the same list word for word.
            metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["ActualMarkerType"] = "ExportedType:string:MarkerType";
            metadata["ActualMarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["MarkerFillMode"] = "ExportedType:string:MarkerFillMode";
            metadata["MarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
            metadata["ActualMarkerFillMode"] = "ExportedType:string:MarkerFillMode";
            metadata["ActualMarkerFillMode@names"] = "Auto;Normal;MatchMarkerOutline";
            metadata["MarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
            metadata["MarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
            metadata["ActualMarkerOutlineMode"] = "ExportedType:string:MarkerOutlineMode";
            metadata["ActualMarkerOutlineMode@names"] = "Auto;Normal;MatchMarkerBrush";
            // Opacities, shadow sizes, radii and thicknesses all use "Number:double".
            metadata["Opacity"] = "Number:double";
            metadata["ActualOpacity"] = "Number:double";
            metadata["Outline"] = "Brush";
            metadata["ActualOutline"] = "Brush";
            metadata["AreaFillOpacity"] = "Number:double";
            metadata["ActualAreaFillOpacity"] = "Number:double";
            metadata["MarkerFillOpacity"] = "Number:double";
            metadata["ActualMarkerFillOpacity"] = "Number:double";
            metadata["OutlineMode"] = "ExportedType:string:SeriesOutlineMode";
            metadata["OutlineMode@names"] = "Auto;Visible;Collapsed";
            metadata["ActualOutlineMode"] = "ExportedType:string:SeriesOutlineMode";
            metadata["ActualOutlineMode@names"] = "Auto;Visible;Collapsed";
            metadata["HighlightingFadeOpacity"] = "Number:double";
            metadata["ActualHighlightingFadeOpacity"] = "Number:double";
            metadata["ActualHighlightedValuesDisplayMode"] = "ExportedType:string:SeriesHighlightedValuesDisplayMode";
            metadata["ActualHighlightedValuesDisplayMode@names"] = "Auto;Hidden;Overlay";
            metadata["RadiusX"] = "Number:double";
            metadata["ActualRadiusX"] = "Number:double";
            metadata["ActualIsSplineShapePartOfRange"] = "Boolean";
            metadata["IsSplineShapePartOfRange"] = "Boolean";
            metadata["RadiusY"] = "Number:double";
            metadata["ActualRadiusY"] = "Number:double";
            metadata["Thickness"] = "Number:double";
            metadata["ActualThickness"] = "Number:double";
            metadata["MarkerThickness"] = "Number:double";
            metadata["ActualMarkerThickness"] = "Number:double";
            // Title's descriptor is the single word Unknown rather than a Kind:subtype pair or a
            // reference form.
            metadata["Title"] = "Unknown";
            // MethodRef descriptors use the same parenthesized prefix list as DataRef but have
            // nothing after the marker.
            metadata["TransitionEasingFunctionRef"] = "(w:TransitionEasingFunction,p:TransitionEasingFunction)MethodRef";
            // Durations are typed "Number:int", unlike the "Number:double" used for sizes and
            // opacities.
            metadata["TransitionDuration"] = "Number:int";
            metadata["TransitionInDuration"] = "Number:int";
            metadata["TransitionInEasingFunctionRef"] = "(w:TransitionInEasingFunction,p:TransitionInEasingFunction)MethodRef";
            metadata["TransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
            // This @names list holds 21 names, from Auto through FromParent. The
            // ActualTransitionInMode entry repeats the same 21 names in the same order.
            metadata["TransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
            metadata["IsTransitionInEnabled"] = "Boolean";
            metadata["TransitionInSpeedType"] = "ExportedType:string:TransitionInSpeedType";
            metadata["TransitionInSpeedType@names"] = "Auto;Normal;ValueScaled;IndexScaled;Random";
            metadata["ActualIsTransitionInEnabled"] = "Boolean";
            metadata["ActualTransitionInDuration"] = "Number:int";
            metadata["ActualTransitionInMode"] = "ExportedType:string:CategoryTransitionInMode";
            metadata["ActualTransitionInMode@names"] = "Auto;FromZero;SweepFromLeft;SweepFromRight;SweepFromTop;SweepFromBottom;SweepFromCenter;AccordionFromLeft;AccordionFromRight;AccordionFromTop;AccordionFromBottom;Expand;SweepFromCategoryAxisMinimum;SweepFromCategoryAxisMaximum;SweepFromValueAxisMinimum;SweepFromValueAxisMaximum;AccordionFromCategoryAxisMinimum;AccordionFromCategoryAxisMaximum;AccordionFromValueAxisMinimum;AccordionFromValueAxisMaximum;FromParent";
            metadata["ActualTransitionInSpeedType"] = "ExportedType:string:TransitionInSpeedType";
            metadata["ActualTransitionInSpeedType@names"] = "Auto;Normal;ValueScaled;IndexScaled;Random";
            metadata["ActualTransitionInEasingFunctionRef"] = "(w:ActualTransitionInEasingFunction,p:ActualTransitionInEasingFunction)MethodRef";
            metadata["ActualTransitionEasingFunctionRef"] = "(w:ActualTransitionEasingFunction,p:ActualTransitionEasingFunction)MethodRef";
            metadata["ActualTransitionDuration"] = "Number:int";
            metadata["ValueMemberPath"] = "String";
            metadata["ValueMemberAsLegendLabel"] = "String";
            metadata["ValueMemberAsLegendUnit"] = "String";
            metadata["ActualValueMemberAsLegendLabel"] = "String";
            metadata["ActualValueMemberAsLegendUnit"] = "String";
            metadata["DataLegendGroup"] = "String";
            metadata["HighlightedValuesDataLegendGroup"] = "String";
            metadata["ActualDataLegendGroup"] = "String";
            metadata["ActualHighlightedValuesDataLegendGroup"] = "String";
            metadata["Visibility"] = "ExportedType:string:Visibility";
            metadata["Visibility@names"] = "Visible;Collapsed";
            metadata["ActualVisibility"] = "ExportedType:string:Visibility";
            metadata["ActualVisibility@names"] = "Visible;Collapsed";
            // These two Boolean flags sit alongside the two style events further down, which carry
            // category style and category marker style arguments.
            metadata["IsCustomCategoryStyleAllowed"] = "Boolean";
            metadata["IsCustomCategoryMarkerStyleAllowed"] = "Boolean";
            metadata["ParentOrLocalBrush"] = "Brush";
            // An EventRef descriptor has two colon-separated parts after the marker: a handler
            // type name and a lower-camel-case event name. The paired "@args" key names the
            // argument type, which EnsureMetadata registers in the context.
            metadata["AssigningCategoryStyleRef"] = "EventRef:AssigningCategoryStyleEventHandler:assigningCategoryStyle";
            metadata["AssigningCategoryStyleRef@args"] = "AssigningCategoryStyleEventArgs";
            metadata["AssigningCategoryMarkerStyleRef"] = "EventRef:AssigningCategoryMarkerStyleEventHandler:assigningCategoryMarkerStyle";
            metadata["AssigningCategoryMarkerStyleRef@args"] = "AssigningCategoryMarkerStyleEventArgs";
            metadata["PropertyUpdatedRef"] = "EventRef:PropertyUpdatedEventHandler:propertyUpdated";
            metadata["PropertyUpdatedRef@args"] = "PropertyUpdatedEventArgs";
        }
        
        /// <summary>
        /// Entry point that StackedFragmentSeriesDescriptionModule.Register forwards to.
        /// EnsureMetadata must run first: until it does, _metadata is null, and context.Register
        /// would receive null.
        /// </summary>
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            // Registers a factory lambda that builds a new StackedFragmentSeriesDescription on
            // each call. It uses the same name string as the context.Register call on the next
            // line.
            context.RegisterDescriptionConstructor("StackedFragmentSeries", () => { return new StackedFragmentSeriesDescription(); });
            // Unlike the other series metadata classes in this namespace, this Register calls no
            // base metadata Register first, which matches FillMetadata making no base FillMetadata
            // call.
            context.Register("StackedFragmentSeries", _metadata);
        }
    }
}
