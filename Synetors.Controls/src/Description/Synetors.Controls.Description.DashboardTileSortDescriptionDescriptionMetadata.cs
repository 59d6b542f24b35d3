/*
 * Builds the sort description's four-entry metadata table, including a names list for
 * SortDirection, and registers it with a factory under DashboardTileSortDescription. The group
 * description's metadata reuses this FillMetadata to seed its own table.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileSortDescriptionDescriptionMetadata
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
            metadata["__marshalByValue"] = "Boolean";
            metadata["Field"] = "String";
            metadata["SortDirection"] = "ExportedType:string:ListSortDirection";
            // The @names entry holds the allowed names as one semicolon-separated string, here two
            // of them: Ascending and Descending.
            metadata["SortDirection@names"] = "Ascending;Descending";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileSortDescription", (() => {
                        return new DashboardTileSortDescriptionDescription();
                    }
                    )
                );
            // Runs after EnsureMetadata, so _metadata is already filled when it is handed to the
            // context.
            context.Register("DashboardTileSortDescription", _metadata);
        }
        static DashboardTileSortDescriptionDescriptionMetadata()
        {
        }
    }
}
