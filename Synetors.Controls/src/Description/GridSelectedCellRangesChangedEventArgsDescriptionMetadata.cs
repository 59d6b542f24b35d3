using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for selected-range payloads. All four keys share one collection code, so the four
    /// arrays are read the same way.
    /// </summary>
    public class GridSelectedCellRangesChangedEventArgsDescriptionMetadata
    {
        #region Fields

        static Dictionary<string, string> _metadata = null;

        #endregion // Fields

        #region Methods
        /// <summary>
        /// Ensures that all the metadata for this control (DataType).
        /// </summary>
        /// <param name="context">A Description Context. If this metadata is present it will be marked, otherwise the metadata will be registered.</param>
        static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(_metadata);
            }

            // Once marked, this context skips the step. Its CellRange element type is not
            // registered here.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // Collection code: CellRange elements held in a GridSelectedCellsRangesCollection of
            // CellRange.
            metadata["CurrentRanges"] = "Collection:CellRange:GridSelectedCellRangesCollection:CellRange";
            metadata["AddedRanges"] = "Collection:CellRange:GridSelectedCellRangesCollection:CellRange";
            metadata["RemovedRanges"] = "Collection:CellRange:GridSelectedCellRangesCollection:CellRange";
            metadata["UpdatedRanges"] = "Collection:CellRange:GridSelectedCellRangesCollection:CellRange";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The guard runs before the factory and the metadata are stored.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridSelectedCellRangesChangedEventArgs", () => new GridSelectedCellRangesChangedEventArgsDescription());
            context.Register("GridSelectedCellRangesChangedEventArgs", _metadata);
        }
    }
}
