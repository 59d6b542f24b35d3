/*
 * Describes GridFilterDialogFilterChangeEventArgs to a TypeDescriptionContext through a one-entry
 * map whose "Filter" value names ColumnFilterCondition. On a context's first visit, EnsureMetadata
 * also registers the ColumnFilterCondition description. Register then adds a factory for an empty
 * description and the map.
 */
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class GridFilterDialogFilterChangeEventArgsDescriptionMetadata
    {
        static GridFilterDialogFilterChangeEventArgsDescriptionMetadata()
        {
        }
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }
            if (context.HasMetadata(_metadata)) {return;}
            context.MarkSeen(_metadata);
// This runs only when the check above did not return early, and after the mark is set. It
// registers the type that the "Filter" entry refers to.
ColumnFilterConditionDescriptionMetadata.Register(context);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["Filter"] = "ExportedType:ColumnFilterCondition";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridFilterDialogFilterChangeEventArgs",() => { return new GridFilterDialogFilterChangeEventArgsDescription(); });
            context.Register("GridFilterDialogFilterChangeEventArgs",_metadata);
        }
    }
}
