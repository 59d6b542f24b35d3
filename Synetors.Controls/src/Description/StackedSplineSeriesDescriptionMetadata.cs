/*
 * Registers "StackedSplineSeries": its dictionary copies all HorizontalStackedSeriesBase entries
 * and adds IsSplineShapePartOfRange as a Boolean. The base type's registration runs first, then
 * this dictionary is built once and checked per context, and finally the
 * StackedSplineSeriesDescription factory and the dictionary are registered under one name.
 */
namespace Synetors.Controls.Description
{
    
    
    
    #pragma warning disable 108
    public class StackedSplineSeriesDescriptionMetadata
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
            metadata["IsSplineShapePartOfRange"] = "Boolean";
        }
        
        public static void Register(TypeDescriptionContext context)
        {
            HorizontalStackedSeriesBaseDescriptionMetadata.Register(context);
            // Runs after the base Register, so this guard and marking concern only this class's
            // dictionary, which is a different instance from the base one.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("StackedSplineSeries", () => { return new StackedSplineSeriesDescription(); });
            context.Register("StackedSplineSeries", _metadata);
        }
    }
}
