/*
 * Builds a one-entry metadata table for the content-changing event arguments and registers it on a
 * TypeDescriptionContext, together with a factory for the description. Register must call
 * EnsureMetadata first: the static _metadata dictionary stays null until then, and one instance is
 * shared by every context.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileChangingContentEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new System.Collections.Generic.Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            // When the context reports that it already knows this dictionary, a repeat call stops
            // here and MarkSeen is not called again.
            if (context.HasMetadata(_metadata))
            {
                return;
            }
            context.MarkSeen(_metadata);
        }
        internal static void FillMetadata(System.Collections.Generic.Dictionary<string, string> metadata)
        {
            metadata["ContentJson"] = "String";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileChangingContentEventArgs", (() => {
                        return new DashboardTileChangingContentEventArgsDescription();
                    }
                    )
                );
            context.Register("DashboardTileChangingContentEventArgs", _metadata);
        }
        static DashboardTileChangingContentEventArgsDescriptionMetadata()
        {
        }
    }
}
