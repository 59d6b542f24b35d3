/*
 * Registers the group description in two steps: first its sort base, then its own table and
 * factory under DashboardTileGroupDescription. FillMetadata copies every sort entry into the group
 * table before adding its own.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileGroupDescriptionDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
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
            DashboardTileSortDescriptionDescriptionMetadata.FillMetadata(metadata);
            // The sort FillMetadata has already written __marshalByValue as Boolean, so this
            // assignment overwrites it with the same value. The dictionary indexer replaces an
            // existing key rather than throwing, unlike Add.
            metadata["__marshalByValue"] = "Boolean";
        }
        public static void Register(TypeDescriptionContext context)
        {
            DashboardTileSortDescriptionDescriptionMetadata.Register(context);
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileGroupDescription", (() => {
                        return new DashboardTileGroupDescriptionDescription();
                    }
                    )
                );
            context.Register("DashboardTileGroupDescription", _metadata);
        }
        static DashboardTileGroupDescriptionDescriptionMetadata()
        {
        }
    }
}
