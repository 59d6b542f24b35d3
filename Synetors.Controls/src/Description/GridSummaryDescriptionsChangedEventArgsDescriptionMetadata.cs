using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for summary-changed payloads. It has one collection-typed key.
    /// </summary>
    public class GridSummaryDescriptionsChangedEventArgsDescriptionMetadata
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

            // The same context is not marked twice.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // Collection code: ColumnSummaryDescription elements held in a
            // ColumnSummaryDescriptionCollection.
            metadata["SummaryDescriptions"] = "Collection:ColumnSummaryDescription:ColumnSummaryDescriptionCollection:ColumnSummaryDescription";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // The factory and the metadata are stored under
            // "GridSummaryDescriptionsChangedEventArgs".
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridSummaryDescriptionsChangedEventArgs", () => new GridSummaryDescriptionsChangedEventArgsDescription());
            context.Register("GridSummaryDescriptionsChangedEventArgs", _metadata);
        }
    }
}
