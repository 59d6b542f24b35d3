using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for selected-cells payloads. All three keys share the CellKey collection code.
    /// </summary>
    public class GridSelectedCellsChangedEventArgsDescriptionMetadata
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

            // This return makes repeated registration on one context a no-op for this step.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // Collection code: CellKey elements held in a GridSelectedCellsCollection of CellKey.
            metadata["CurrentCells"] = "Collection:CellKey:GridSelectedCellsCollection:CellKey";
            metadata["AddedCells"] = "Collection:CellKey:GridSelectedCellsCollection:CellKey";
            metadata["RemovedCells"] = "Collection:CellKey:GridSelectedCellsCollection:CellKey";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The factory and the metadata are stored under "GridSelectionChangedEventArgs"'s
            // sibling name, "GridSelectedCellsChangedEventArgs".
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridSelectedCellsChangedEventArgs", () => new GridSelectedCellsChangedEventArgsDescription());
            context.Register("GridSelectedCellsChangedEventArgs", _metadata);
        }
    }
}
