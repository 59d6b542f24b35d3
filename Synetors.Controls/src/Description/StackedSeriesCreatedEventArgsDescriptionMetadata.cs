/*
 * Describes the argument object of the stacked series-created event as the type
 * "StackedSeriesCreatedEventArgs". A static dictionary, filled once, maps its properties to
 * descriptor strings. Register adds both a factory for StackedSeriesCreatedEventArgsDescription
 * and that dictionary to the context. StackedSeriesBaseDescriptionMetadata reaches this class from
 * its EnsureMetadata, which matches its SeriesCreatedRef@args entry.
 */
namespace Synetors.Controls.Description
{
    
    
    
    #pragma warning disable 108
    public class StackedSeriesCreatedEventArgsDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
        
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if ((null == _metadata))
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
            // Style metadata is registered here because the MarkerStyle entry uses the
            // "ExportedType:Style" descriptor. This call is skipped along with MarkSeen when
            // HasMetadata already reports this dictionary for the context.
            StyleDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["Brush"] = "Brush";
            metadata["LegendItemTemplateRef"] = "(w:LegendItemTemplate,p:LegendItemTemplate)DataRef::object";
            metadata["LegendItemBadgeTemplateRef"] = "(w:LegendItemBadgeTemplate,p:LegendItemBadgeTemplate)DataRef::object";
            metadata["LegendItemVisibility"] = "ExportedType:string:Visibility";
            metadata["LegendItemVisibility@names"] = "Visible;Collapsed";
            metadata["Outline"] = "Brush";
            metadata["DashArray"] = "DoubleCollection:double";
            metadata["Thickness"] = "Number:double";
            // TitleRef is a DataRef without the "::object" suffix that the template references in
            // this dictionary carry.
            metadata["TitleRef"] = "(w:Title,p:Title)DataRef";
            metadata["TransitionDuration"] = "Number:int";
            metadata["TransitionEasingFunctionRef"] = "(w:TransitionEasingFunction,p:TransitionEasingFunction)MethodRef";
            metadata["MarkerBrush"] = "Brush";
            metadata["MarkerOutline"] = "Brush";
            // "ExportedType:Style" has no string part and no "@names" key, unlike the named-value
            // entries such as MarkerType and LineCap.
            metadata["MarkerStyle"] = "ExportedType:Style";
            metadata["MarkerTemplateRef"] = "(w:MarkerTemplate,p:MarkerTemplate)DataRef::object";
            metadata["MarkerType"] = "ExportedType:string:MarkerType";
            metadata["MarkerType@names"] = "Unset;None;Automatic;Circle;Triangle;Pyramid;Square;Diamond;Pentagon;Hexagon;Tetragram;Pentagram;Hexagram;Hidden;Checkmark";
            metadata["MarkerThickness"] = "Number:double";
            metadata["LineCap"] = "ExportedType:string:PenLineCap";
            metadata["LineCap@names"] = "Flat;Square;Round;Triangle";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StackedSeriesCreatedEventArgs", () => { return new StackedSeriesCreatedEventArgsDescription(); });
            context.Register("StackedSeriesCreatedEventArgs", _metadata);
        }
    }
}
