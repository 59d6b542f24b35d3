/*
 * Describes GridFilterDialogOpeningEventArgs to a TypeDescriptionContext through a one-entry map
 * whose "Column" value names DataGridColumn. On a context's first visit, EnsureMetadata also
 * registers the DataGridColumn description. Register then adds the factory and the map.
 */
using System.Collections.Generic;
using Synetors.Serialization;
namespace Synetors.Controls.Description
{
    public class GridFilterDialogOpeningEventArgsDescriptionMetadata
    {
        static GridFilterDialogOpeningEventArgsDescriptionMetadata()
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
// The mark is already set when this call runs, and the call is skipped when the context reports
// the map already.
DataGridColumnDescriptionMetadata.Register(context);

        }
        internal static void FillMetadata(Dictionary<string, string> metadata)
        {
            metadata["Column"] = "ExportedType:DataGridColumn";
        }
        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridFilterDialogOpeningEventArgs",() => { return new GridFilterDialogOpeningEventArgsDescription(); });
            context.Register("GridFilterDialogOpeningEventArgs",_metadata);
        }
    }
}
