/*
 * Registers "StackedLineSeries" in a TypeDescriptionContext using a dictionary filled entirely by
 * HorizontalStackedSeriesBaseDescriptionMetadata.FillMetadata, with no entries of its own.
 * Register first registers that base type. It then builds this class's static dictionary on first
 * use, and only after that adds the StackedLineSeriesDescription factory and the dictionary.
 */
namespace Synetors.Controls.Description
{
    
    
    
    #pragma warning disable 108
    public class StackedLineSeriesDescriptionMetadata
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
        }
        
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            HorizontalStackedSeriesBaseDescriptionMetadata.FillMetadata(metadata);
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            // The base type is registered first. This class's dictionary is a separate instance
            // holding its own filled copy of the base entries.
            HorizontalStackedSeriesBaseDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StackedLineSeries", () => { return new StackedLineSeriesDescription(); });
            context.Register("StackedLineSeries", _metadata);
        }
    }
}
