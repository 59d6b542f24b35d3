using System.Collections.Generic;

#region Synetors Namespaces 
using Synetors.Controls.Description;
#endregion // Synetors Namespaces

namespace Synetors.Controls.Description
{
    /// <summary>
    /// Metadata for grouping-changed payloads. Unlike the commit payloads, it registers no element
    /// type in EnsureMetadata.
    /// </summary>
    public class GridGroupDescriptionsChangedEventArgsDescriptionMetadata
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

            // Repeated Register calls on one context stop here after the first.
            if(context.HasMetadata(_metadata))
                return;

            context.MarkSeen(_metadata);

        }

        internal static void FillMetadata(Dictionary<string, string> metadata)
        {

            // Collection code: element type ColumnGroupDescription, held in a
            // ColumnGroupDescriptionCollection of ColumnGroupDescription items.
            metadata["GroupDescriptions"] = "Collection:ColumnGroupDescription:ColumnGroupDescriptionCollection:ColumnGroupDescription";
        }
        #endregion // Methods
        
        /// <summary>
        /// Registers this type (DataType) with a Description Context. If already registered the metadata will not be registered again to avoid overriding.
        /// </summary>
        /// <param name="context">The Description Context in which to register this DataType.</param>
        public static void Register(TypeDescriptionContext context)
        {
            // Register may be called more than once. The metadata guard only covers the
            // EnsureMetadata step.
            EnsureMetadata(context);
            context.RegisterDescriptionConstructor("GridGroupDescriptionsChangedEventArgs", () => new GridGroupDescriptionsChangedEventArgsDescription());
            context.Register("GridGroupDescriptionsChangedEventArgs", _metadata);
        }
    }
}
