/*
 * Builds the ten-entry metadata table for DashboardTileCustomizationDescription and registers it,
 * with a factory, under the name DashboardTileCustomization. EnsureMetadata fills the static
 * dictionary only on its first call in the process, then asks the context whether it has already
 * seen that dictionary. Register relies on EnsureMetadata having run, so that _metadata is not
 * null when it is handed to the context.
 */
namespace Synetors.Controls.Description
{
    public class DashboardTileCustomizationDescriptionMetadata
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
            metadata["MatchType"] = "String";
            metadata["PropertyName"] = "String";
            metadata["PropertyValueRef"] = "(w:PropertyValue,p:PropertyValue)DataRef";
            metadata["IsCollectionInsertionAtEnd"] = "Boolean";
            metadata["IsCollectionInsertionAtStart"] = "Boolean";
            metadata["IsCollectionInsertionAtIndex"] = "Boolean";
            metadata["IsCollectionRemovaltIndex"] = "Boolean";
            // Int properties are described as Number:int and booleans as Boolean. Each key must
            // match the string the description's setter passes to MarkDirty.
            metadata["CollectionIndex"] = "Number:int";
            metadata["Order"] = "Number:int";
            metadata["MatchParentIndex"] = "Number:int";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("DashboardTileCustomization", (() => {
                        return new DashboardTileCustomizationDescription();
                    }
                    )
                );
            context.Register("DashboardTileCustomization", _metadata);
        }
        static DashboardTileCustomizationDescriptionMetadata()
        {
        }
    }
}
