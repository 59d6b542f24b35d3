/*
 * Builds the property metadata for the abstract "StackedSeriesBase" type. The dictionary starts
 * from every CategorySeries entry and adds the series collection, two Boolean flags and the
 * series-created event. Register registers CategorySeries first, then ensures and registers this
 * dictionary under the type name. It registers no description constructor, since the described
 * class is abstract.
 */
namespace Synetors.Controls.Description
{
    
    
    
    #pragma warning disable 108
    public class StackedSeriesBaseDescriptionMetadata
    {
        
        private static System.Collections.Generic.Dictionary<string, string> _metadata = null;
        
        /// <summary>
        /// Has an empty body, so it adds nothing. Because FillMetadata calls it last, any entry it
        /// wrote would replace an earlier entry with the same key.
        /// </summary>
        private static void RegisterOtherMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
        }
        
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
            StackedSeriesCreatedEventArgsDescriptionMetadata.Register(context);
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            CategorySeriesDescriptionMetadata.FillMetadata(metadata);
            // The Collection descriptor names StackedFragmentSeries as the element type, and that
            // type's metadata comes from StackedFragmentSeriesDescriptionMetadata.
            metadata["Series"] = "Collection:StackedFragmentSeries:StackedSeriesCollection:StackedFragmentSeries";
            metadata["AutoGenerateSeries"] = "Boolean";
            metadata["ReverseLegendOrder"] = "Boolean";
            metadata["SeriesCreatedRef"] = "EventRef:StackedSeriesCreatedEventHandler:seriesCreated";
            metadata["SeriesCreatedRef@args"] = "StackedSeriesCreatedEventArgs";
            RegisterOtherMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            CategorySeriesDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.Register("StackedSeriesBase", _metadata);
        }
    }
}
