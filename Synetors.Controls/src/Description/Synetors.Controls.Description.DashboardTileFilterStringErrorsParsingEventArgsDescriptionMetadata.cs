/*
 * Registers the metadata and a factory for the filter-string error event arguments under
 * DashboardTileFilterStringErrorsParsingEventArgs. The two-entry dictionary is built on the first
 * EnsureMetadata call and shared by every context that later registers it.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileFilterStringErrorsParsingEventArgsDescriptionMetadata
    {
        private static System.Collections.Generic.Dictionary<string, string> _metadata;
        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            // Because of this null check, FillMetadata runs only once per process. Later calls
            // reuse the same dictionary instance, so any change to it is seen by every context
            // that was given it.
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
            metadata["PropertyName"] = "String";
            metadata["Errors"] = "String";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileFilterStringErrorsParsingEventArgs", (() => {
                        return new DashboardTileFilterStringErrorsParsingEventArgsDescription();
                    }
                    )
                );
            context.Register("DashboardTileFilterStringErrorsParsingEventArgs", _metadata);
        }
        static DashboardTileFilterStringErrorsParsingEventArgsDescriptionMetadata()
        {
        }
    }
}
